/*
 * Loads id-to-text pairs from a per-language XML file, found by folder path, application name and
 * language code, and applies them to Windows Forms controls, menus and tooltips by looking each
 * one up under its Name. The constructor reads the file at once. Translate walks a control tree
 * and replaces each named control's text, keeping the current text when an id has no entry.
 * AddLanguageMenu adds a menu item for each matching file on disk; clicking one rereads that
 * language's file and then calls the handler given there.
 */
using System;
using System.IO;
using System.Windows.Forms;

using System.Collections.Generic;
using System.Linq;

using System.Xml;

using Renvirio.Common.Ui.ErrorHandling;

namespace Renvirio.Common.Ui.Localisation
{




	/// <summary>
	/// UiTranslator
	/// </summary>
	public class UiTranslator
	{
		/// <summary>
		/// Maps each element's id attribute to its inner text; emptied and refilled by every Parse.
		/// </summary>
		private Dictionary<string, string> text;
		private ErrorHandler errHandler;

		private string translationFilesPath;
		private string applicationName;
		private string languageId;

		/// <summary>
		/// Set by AddLanguageMenu before any item that calls it exists.
		/// </summary>
		private EventHandler translationHandler;

		public UiTranslator(string appName, string language, string translationPath)
		{
			applicationName = appName;
			languageId = language;
			translationFilesPath = translationPath;

			text = new Dictionary<string, string>();

			errHandler = ErrorHandler.Instance;

			Parse();
		}

		private void Parse()
		{
			// Joined by plain concatenation, so translationPath needs its trailing separator; e.g.
			// "lang\" + "App" + "-" + "nl" gives "lang\App-nl.xml".
			string file = translationFilesPath + applicationName + "-" + languageId + ".xml";

			// Cleared first so a failed load keeps no entries from the previous language.
			text.Clear();

			try
			{
				XmlDocument document = new XmlDocument();
				using (XmlTextReader reader = new XmlTextReader(file))
				{
					reader.XmlResolver = null;
					reader.EntityHandling = EntityHandling.ExpandEntities;

					document.Load(reader);
				}

				// Only direct children of the root that carry an id count; a repeated id makes Add
				// throw, and the catch keeps the entries read before it.
				foreach (XmlNode node in document.DocumentElement.ChildNodes)
				{
					XmlNode attribute = node.Attributes?.GetNamedItem("id");
					if (attribute != null)
					{
						text.Add(attribute.Value, node.InnerText);
					}
				}
			}

			catch (Exception e)
			{
				// Errors are logged, not rethrown, so construction still succeeds and lookups fall
				// back to defaults.
				errHandler.LogMessage(ErrorSeverity.Error, "Can not read translation file " + file + " : " + e.Message);
			}
		}

		private void SelectLanguageHandler(object sender, EventArgs e)
		{
			ToolStripItem item = (ToolStripItem)sender;
			// The Tag holds the language code stored by AddLanguageMenu.
			languageId = (string)(item.Tag);

			Parse();

			// The file is reloaded before the callback so that the caller's retranslation sees the
			// new text.
			translationHandler(sender, e);
		}

		public void AddLanguageMenu(ToolStripMenuItem menu, EventHandler translateHandler)
		{
			string[] files = GetAvailableLanguages();

			translationHandler = translateHandler;

			foreach (string s in files)
			{
				ToolStripItem i = new ToolStripMenuItem();
				i.Text = GetLanguageName(s);
				i.Tag = s;
				i.Click += new EventHandler(SelectLanguageHandler);
				menu.DropDownItems.Add(i);
			}
		}

		public string[] GetAvailableLanguages()
		{
			// GetFiles returns full paths; each is cut to the text between its last '-' and last
			// '.', e.g. "...\App-de.xml" becomes "de".
			string[] languages = Directory.GetFiles(translationFilesPath, applicationName + "-*.xml");

			for (int i = 0; i < languages.Length; i++)
			{
				int start = languages[i].LastIndexOf('-');
				int end = languages[i].LastIndexOf('.');
				if (start != -1 && end != -1)
				{
					languages[i] = languages[i].Substring(start + 1, end - start - 1);
				}
			}

			return languages;
		}

		public static string GetLanguageName(string language)
		{
			// The two arrays pair by index, so "de" maps to "German"; unknown codes are returned
			// unchanged.
			string[] languageCodes = { "uk", "nl", "de", "fr", "cn", "jp" };
			string[] languageNames = { "English", "Dutch", "German", "French", "Chinese", "Japanese" };

			int i = 0;
			string l = language;

			foreach (string s in languageCodes)
			{
				if (language.Equals(s))
				{
					l = languageNames[i];
				}
				i++;
			}

			return l;
		}

		private bool TranslateToolStripMenuItem(ToolStripMenuItem menu)
		{
			bool b = true;

			foreach (ToolStripItem item in menu.DropDownItems)
			{
				if (item is ToolStripMenuItem)
				{
					ToolStripMenuItem subMenu = (ToolStripMenuItem)item;

					// Items with no Name are skipped along with their submenus.
					if (subMenu.Name.Length > 0)
					{
						subMenu.Text = GetText(subMenu.Name, subMenu.Text);
						if (subMenu.HasDropDownItems)
						{
							TranslateToolStripMenuItem(subMenu);
						}
					}
				}
			}

			return b;
		}

		private bool TranslateMenuStrip(MenuStrip menu)
		{
			bool b = true;

			foreach (ToolStripMenuItem item in menu.Items.OfType<ToolStripMenuItem>())
			{
				if (item.Name.Length > 0)
				{
					item.Text = GetText(item.Name, item.Text);
					if (item.HasDropDownItems)
					{
						TranslateToolStripMenuItem(item);
					}
				}
			}

			return b;
		}

		public bool Translate(Control form, ToolTip toolTip)
		{
			bool b = true;

			// Logging stays off for the whole recursive walk.
			errHandler.SuspendLogging = true;
			b = TranslateControl(form, toolTip);
			errHandler.SuspendLogging = false;

			return b;
		}

		public bool Translate(Control form)
		{
			return Translate(form, null);
		}

		private bool TranslateControl(Control parent, ToolTip toolTip)
		{
			bool b = true;

			foreach (Control child in parent.Controls)
			{
				// Unnamed controls are skipped together with their children.
				if (child.Name.Length > 0)
				{
					child.Text = GetText(child.Name, child.Text);

					// The match is on the exact type name, so subclasses take the default branch;
					// the children of a DataGridView are not walked.
					switch (child.GetType().ToString())
					{
						case "System.Windows.Forms.MenuStrip":
							TranslateMenuStrip((MenuStrip)(child));
							break;

						case "System.Windows.Forms.DataGridView":
							break;

						default:
							if (child.Controls != null)
							{
								if (child.Controls.Count > 0)
								{
									TranslateControl(child, toolTip);
								}
							}
							break;
					}

					if (toolTip != null)
					{
						// The tooltip id is the Name plus "ToolTip", with the current tooltip as
						// the fallback.
						toolTip.SetToolTip(child, GetText(child.Name + "ToolTip", toolTip.GetToolTip(child)));
					}
				}
			}
			return b;
		}

		public string GetText(string id, string defaultText)
		{
			string t;

			// A missing id returns defaultText as given, even when that is null.
			if (!text.TryGetValue(id, out t))
			{
				t = defaultText;
			}

			return t;
		}

	}
}
