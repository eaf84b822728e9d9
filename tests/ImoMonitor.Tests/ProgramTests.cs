/*
 * Checks the main window as a whole: its translated menus and title, the review of a measurement
 * file, storing settings on exit, and the about dialog. The review tests cover opening, editing,
 * saving, saving as and closing. Every test starts a fresh window with MainForm.Start inside
 * Ui.Run. File choices are set with Ui.ChooseFile before the menu click that asks for them.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Renvirio.Jaldeto.Common.Bu.Configuration;
using Renvirio.Jaldeto.Tools.Ui.ImoMonitor;
using Xunit;

namespace ImoMonitor.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void TheMainWindowOpensTranslated()
        {
            Ui.Run(() =>
            {
                uxFormMain form = MainForm.Start();

                // The top menus, a submenu item and the title must show their translated texts.
                Assert.Equal(new[] { "File", "Measurement", "IFC parameters", "Help" }, form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));
                Assert.Equal("Open...", MainForm.Menu(form, "uxFileOpen").Text);
                Assert.Equal("Gauss", MainForm.Menu(form, "uxMenuGaussMeasurement").Text);
                Assert.Equal("ImoMonitor", form.Text);
                form.Close();
            });
        }

        [Fact]
        public void AMeasurementFileIsOpenedSavedSavedAsAndClosed()
        {
            Ui.Run(() =>
            {
                uxFormMain form = MainForm.Start();
                // Three tab-separated rows whose third fields are 0.5, 0.75 and -0.25, so the
                // global minimum must be -0.25 and the maximum 0.75. The grid keeps cell text as
                // read, such as "0.75", and the measurement menu is disabled while a file is open.
                File.WriteAllLines("ImoMeas007.txt", new[] { "000001\t-1\t0.5\t0.25\t0", "000002\t-1\t0.75\t0.5\t0", "000003\t-1\t-0.25\t0.125\t1" });
                string file = Path.GetFullPath("ImoMeas007.txt");

                Ui.ChooseFile(file);
                MainForm.Click(form, "uxFileOpen");

                uxReview review = Ui.Find<uxReview>(form, "uxReview");
                DataGridView grid = Ui.Find<DataGridView>(review, "uxDataGridView");
                Assert.Equal(3, grid.Rows.Count);
                Assert.True(review.Visible);
                Assert.Equal("0.75", grid.Rows[1].Cells[2].Value);
                Assert.Equal(-0.25, RenvirioGlobal.minDataValue);
                Assert.Equal(0.75, RenvirioGlobal.maxDataValue);
                Assert.Equal("ImoMonitor - " + file, form.Text);
                Assert.False(MainForm.Menu(form, "uxMeasurementMenu").Enabled);

                // Editing the fifth cell of the second row and saving writes 5 as that line's last
                // field; Save As then copies the file unchanged.
                grid.Rows[1].Cells[4].Value = "5";
                MainForm.Click(form, "uxFileSave");
                Assert.Equal("000002\t-1\t0.75\t0.5\t5", File.ReadAllLines(file)[1]);

                Ui.ChooseFile(Path.GetFullPath("Copy.txt"));
                MainForm.Click(form, "uxFileSaveAs");
                Assert.Equal(File.ReadAllLines(file), File.ReadAllLines("Copy.txt"));

                // Closing empties and hides the review, resets the title and enables the
                // measurement menu again.
                MainForm.Click(form, "uxFileClose");
                Assert.Empty(grid.Rows);
                Assert.False(review.Visible);
                Assert.Equal("ImoMonitor", form.Text);
                Assert.True(MainForm.Menu(form, "uxMeasurementMenu").Enabled);
                form.Close();
            });
        }

        [Fact]
        public void ExitWritesTheSettings()
        {
            Ui.Run(() =>
            {
                uxFormMain form = MainForm.Start();
                MainForm.Click(form, "uxMenuFlowMeasurement");
                Ui.Find<TextBox>(form, "uxTextBoxFileName").Text = "ExitMeas";

                // Exit hides the window and stores the typed file name under Measurement_FileName
                // in the ImoMonitor settings.
                MainForm.Click(form, "uxFileExit");

                Assert.False(form.Visible);
                Assert.Equal("ExitMeas", new Settings("ImoMonitor").GetProperty("Measurement_FileName", ""));
            });
        }

        [Fact]
        public void HelpAboutShowsTheProgramAndVersion()
        {
            // Set in the about dialog's handler and checked only after Ui.Run has returned.
            string shown = null;
            Ui.Run(() =>
            {
                uxFormMain form = MainForm.Start();
                Ui.Answer(f => { shown = Ui.Find<Label>(f, "uxLabelAboutProgram").Text; Ui.Click(f, "uxButtonAboutOK"); });
                MainForm.Click(form, "uxHelpAboutMenu");
                form.Close();
            });
            Assert.Equal("ImoMonitor 1.0.0", shown);
        }
    }
}
