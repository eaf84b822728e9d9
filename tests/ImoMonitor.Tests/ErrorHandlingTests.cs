/*
 * Tests the shared ErrorHandler.Instance: message and error logging, the error window, the
 * progress window, and the data-table view. LogText reads back what the handler has logged, so the
 * assertions can check the exact line prefixes.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Renvirio.Common.Ui.ErrorHandling;
using Xunit;

namespace ImoMonitor.Tests
{
    public class ErrorHandlingTests
    {
        private static string LogText()
        {
            // Single() requires exactly one .log file below Ui.LogDir. FileShare.ReadWrite lets
            // the open succeed while another handle keeps the file open for writing.
            string file = Directory.GetFiles(Ui.LogDir, "*.log", SearchOption.AllDirectories).Single();
            using (StreamReader reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return reader.ReadToEnd();
            }
        }

        [Fact]
        public void MessagesAndErrorsAreLoggedAndTheErrorWindowShowsTheError()
        {
            string shown = null;
            Ui.Run(() =>
            {
                ErrorHandler.Instance.LogMessage(ErrorSeverity.Error, "plain message");
                ErrorHandler.Instance.AdvancedErrorMessages = true;
                Ui.Answer(f => { shown = ((ErrorWindow)f).Message; f.Close(); });
                ErrorHandler.Instance.Error(17, "disk full");
                ErrorHandler.Instance.AdvancedErrorMessages = false;
            });

            Assert.Equal("disk full", shown);
            // ErrorRaised belongs to the shared instance, so it stays set after this test.
            Assert.True(ErrorHandler.Instance.ErrorRaised);
            string log = LogText();
            // A logged line starts with the code padded to five digits, followed by a severity
            // letter. A plain message has code 0 and gives "00000M", and Error(17, …) gives
            // "00017E".
            Assert.Contains("00000M plain message", log);
            Assert.Contains("00017E disk full", log);
        }

        [Fact]
        public void TheProgressWindowFollowsTheProgress()
        {
            Ui.Run(() =>
            {
                ErrorHandler.Instance.OpenProgressWindow("Reading", false, true);
                ProgressWindow window = Application.OpenForms.OfType<ProgressWindow>().Single();
                ErrorHandler.Instance.ProgressPercentage = 40;
                ErrorHandler.Instance.ProgressAction = "file 2 of 5";
                Assert.Equal("Reading", window.Text);
                Assert.Equal(40, ErrorHandler.Instance.ProgressPercentage);
                Assert.Equal("file 2 of 5", window.Action);
                Assert.False(ErrorHandler.Instance.ProgressCancelRequested);
                // Clicking the control named uxButtonCancel is what sets ProgressCancelRequested.
                Ui.Click(window, "uxButtonCancel");
                Assert.True(ErrorHandler.Instance.ProgressCancelRequested);

                ErrorHandler.Instance.CloseProgressWindow();
                Assert.Empty(Application.OpenForms.OfType<ProgressWindow>());
            });
        }

        [Fact]
        public void ShowDataTableShowsTheRowsInAGrid()
        {
            DataTable table = new DataTable("Samples");
            table.Columns.Add("Flow");
            table.Rows.Add("0.5");
            table.Rows.Add("0.7");
            int rows = 0;
            Ui.Run(() =>
            {
                // The grid's new-row placeholder is not counted, so the two table rows give 2.
                Ui.Answer(f => { rows = Ui.All(f).OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow); f.Close(); });
                ErrorHandler.Instance.ShowDataTable(table);
            });
            Assert.Equal(2, rows);
        }
    }
}
