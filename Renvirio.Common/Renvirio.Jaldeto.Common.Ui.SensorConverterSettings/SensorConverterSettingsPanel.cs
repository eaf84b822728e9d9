using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Renvirio.Common.Ui.ErrorHandling;
using Renvirio.Jaldeto.Common.Bu.ScreenDefinition;

namespace Renvirio.Jaldeto.Common.Ui.SensorConverterSettings
{
	/// <summary>
	///   Shows the settings of a sensor converter on a screen built from a screen definition file:
	///   one tab page per section, one control per field.
	/// </summary>
	/// <remarks>
	///   Values, combo boxes and buttons are handled by the caller's handlers, as the screen definition
	///   classes call them; the data handler also names the screen to show (property "VNRO").
	/// </remarks>
	public partial class SensorConverterSettingsPanel : UserControl
	{
		/// <summary>
		/// One entry per tab page, in tab order; ProcessAllSections walks the sections in this
		/// order.
		/// </summary>
		private List<ScreenDefinitionSection> sections = new List<ScreenDefinitionSection>();

		public SensorConverterSettingsPanel()
		{
			InitializeComponent();
		}

		/// <summary>
		///   Builds the screen of the definition file, replacing the previous one.
		/// </summary>
		/// <param name="definitionFile">screen definition file</param>
		/// <param name="readOnly">show all fields read only</param>
		/// <param name="processButtons">button handler</param>
		/// <param name="processCombos">combo handler</param>
		/// <param name="processData">data handler</param>
		public void Init(string definitionFile, bool readOnly, EventHandler processButtons, EventHandler processCombos, EventHandler processData)
		{
			// Disposing a control removes it from its parent's Controls, so index 0 always holds
			// the next one; a foreach over Controls would fail as the collection changes.
			while (Controls.Count > 0)
			{
				Controls[0].Dispose();
			}
			sections.Clear();

			Reader reader = new Reader(definitionFile);
			// On a parse failure the panel stays empty and sections is already cleared, so
			// ProcessAllSections then returns true.
			if (!reader.ParsedOk)
			{
				ErrorHandler.Instance.Error("Can not parse screen definition file " + definitionFile);
				return;
			}
			reader.SetHandlers(processButtons, processCombos, processData);

			// The screen depends on the VNRO value, which only the data handler supplies; it must
			// fill vNumber.Value before SetVNumberType is called.
			ScreenDefinitionEventArgs vNumber = new ScreenDefinitionEventArgs();
			vNumber.PropRef = "VNRO";
			vNumber.Command = ScreenDefinitionEventArgs.CommandType.GetValue;
			processData(this, vNumber);
			// A refused VNRO value leaves the panel empty, as after a parse failure.
			if (!reader.SetVNumberType(vNumber.Value))
			{
				return;
			}

			TabControl tabControl = new TabControl();
			tabControl.Name = "uxTabControl";
			tabControl.Dock = DockStyle.Fill;
			Controls.Add(tabControl);
			for (int i = 0; i < reader.NrSections; i++)
			{
				ScreenDefinitionSection section = reader.GetSection(i, readOnly);
				TabPage page = new TabPage(section.Title);
				page.AutoScroll = true;
				tabControl.TabPages.Add(page);
				for (int j = 0; j < section.FieldCount; j++)
				{
					section.field[j].CreateControl(page.Controls, uxToolTip);
				}
				sections.Add(section);
			}
		}

		/// <summary>
		///   Validates every field and hands its value to the data handler, up to the first field that fails.
		/// </summary>
		/// <returns>true when all fields are valid</returns>
		public bool ProcessAllSections()
		{
			foreach (ScreenDefinitionSection section in sections)
			{
				if (!section.ProcessSection(null, true))
				{
					return false;
				}
			}
			return true;
		}
	}
}
