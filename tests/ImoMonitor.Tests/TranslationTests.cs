/*
 * Checks the UI translator. Texts for language uk of the application App are read from App-uk.xml
 * in the given directory and put on controls and menu items by their Name, including nested menu
 * items. A Name with no entry keeps its text, and GetText returns the fallback for an unknown id.
 */
using System.IO;
using System.Windows.Forms;
using Renvirio.Common.Ui.Localisation;
using Xunit;

namespace ImoMonitor.Tests
{
    public class TranslationTests
    {
        [Fact]
        public void TheTranslatorReplacesControlAndMenuTexts()
        {
            // Ends in a slash because the test joins the directory to the file name by plain
            // concatenation.
            string dir = Ui.NewDir() + "/";
            File.WriteAllText(dir + "App-uk.xml",
                "<texts><text id=\"uxButtonGo\">Go</text><text id=\"uxMenuFile\">File</text><text id=\"uxMenuOpen\">Open...</text></texts>");
            Ui.Run(() =>
            {
                UiTranslator translator = new UiTranslator("App", "uk", dir);
                Form form = new Form();
                Button button = new Button { Name = "uxButtonGo", Text = "@Go" };
                Label label = new Label { Name = "uxLabelUnknown", Text = "@Unknown" };
                MenuStrip menu = new MenuStrip { Name = "uxMenu" };
                ToolStripMenuItem file = new ToolStripMenuItem { Name = "uxMenuFile", Text = "@File" };
                ToolStripMenuItem open = new ToolStripMenuItem { Name = "uxMenuOpen", Text = "@Open" };
                file.DropDownItems.Add(open);
                menu.Items.Add(file);
                form.Controls.AddRange(new Control[] { button, label, menu });

                translator.Translate(form);

                Assert.Equal("Go", button.Text);
                Assert.Equal("@Unknown", label.Text);
                Assert.Equal("File", file.Text);
                Assert.Equal("Open...", open.Text);
                Assert.Equal("fallback", translator.GetText("NoSuchId", "fallback"));
                form.Dispose();
            });
        }
    }
}
