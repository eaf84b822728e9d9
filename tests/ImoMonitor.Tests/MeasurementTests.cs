/*
 * Runs the flow and Gauss measurements of ImoMonitor through the main window's controls, against
 * samples the device takes from ImoSamples.txt. OpenFlowMeasurement starts the window, writes
 * WriteFlow's profile and opens the flow measurement. It then fills in the mode, the start and
 * stop thresholds, the sample limit, the file name and the graph range. The tests check the
 * counted samples, the numbered files ImoMeas000.txt onward, the title naming the current file,
 * and the warnings for bad settings.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Renvirio;
using Renvirio.Jaldeto.Tools.Ui.ImoMonitor;
using Xunit;

namespace ImoMonitor.Tests
{
    public class MeasurementTests
    {
        /// <summary>
        /// Samples for the device stand-in: still, a rise above the start value, a hold, a fall below the
        /// stop value and still again.
        /// </summary>
        private static void WriteFlow()
        {
            // The profile is 30 zeros, a rise from 0.001 to 0.005, 20 holds at 0.005, a fall
            // through 0.004 down to 0.0006, and 120 zeros. That makes 181 samples, the first
            // non-zero one being sample 31.
            double[] flow = Enumerable.Repeat(0.0, 30)
                .Concat(new[] { 0.001, 0.002, 0.003, 0.004, 0.005 })
                .Concat(Enumerable.Repeat(0.005, 20))
                .Concat(new[] { 0.004, 0.003, 0.002, 0.001, 0.0008, 0.0006 })
                .Concat(Enumerable.Repeat(0.0, 120)).ToArray();
            // Each line holds flow, 0.001 and 0, separated by tabs. The invariant culture keeps
            // the decimal point whatever the machine's culture is.
            File.WriteAllLines("ImoSamples.txt", flow.Select(f => f.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t0.001\t0"));
        }

        /// <summary>
        /// The mode argument names the radio button to check. The start, stop and samples values go
        /// into the boxes as given, unchecked, so BadSettingsWarnAndDoNotStart can pass invalid
        /// ones.
        /// </summary>
        private static uxFormMain OpenFlowMeasurement(string mode, string start, string stop, string samples)
        {
            uxFormMain form = MainForm.Start();
            WriteFlow();
            MainForm.Click(form, "uxMenuFlowMeasurement");
            Ui.Find<RadioButton>(form, mode).Checked = true;
            Ui.Find<TextBox>(form, "uxTextBoxAutoStart").Text = start;
            Ui.Find<TextBox>(form, "uxTextBoxAutoStop").Text = stop;
            Ui.Find<TextBox>(form, "uxTextBoxMaxMeasurements").Text = samples;
            Ui.Find<TextBox>(form, "uxTextBoxFileName").Text = "ImoMeas";
            Ui.Find<TextBox>(form, "uxTextBoxMeasurementYmin").Text = "-0.01";
            Ui.Find<TextBox>(form, "uxTextBoxMeasurementYmax").Text = "0.01";
            return form;
        }

        [Fact]
        public void AManualMeasurementCountsGraphsAndSavesTheSamples()
        {
            Ui.Run(() =>
            {
                uxFormMain form = OpenFlowMeasurement("uxRadioButtonMeasManual", "0.002", "0.001", "5000");
                Ui.Click(form, "uxButtonMeasStart");
                Assert.Equal("ImoMonitor - ImoMeas000.txt", form.Text);
                // Manual mode records until Stop. Waiting for at least 60 counted samples takes
                // the run past the rise at sample 31.
                Assert.True(Ui.WaitFor(() => int.Parse(Ui.Find<Label>(form, "uxValueMeasNr").Text) >= 60, 5000));

                // The Yes reply is set up before Stop so the question raised on stopping is
                // answered and the file gets saved.
                Ui.Reply(DialogResult.Yes);
                Ui.Click(form, "uxButtonMeasStop");

                Assert.Equal(": Measurement finished and saved!", Ui.Last);
                string[] lines = File.ReadAllLines("ImoMeas000.txt");
                Assert.True(lines.Length >= 60);
                Assert.StartsWith("000031\t-1\t0.001", lines[30]);
                Assert.Equal(0.005, double.Parse(Ui.Find<Label>(form, "uxValueMax").Text), 6);
                form.Close();
            });
        }

        [Fact]
        public void ASingleMeasurementRecordsFromTheStartToTheStopThreshold()
        {
            Ui.Run(() =>
            {
                uxFormMain form = OpenFlowMeasurement("uxRadioButtonMeasSingle", "0.0025", "0.001", "5000");
                // The Yes reply is given before Start because a single run ends by itself once the
                // flow falls below the stop value.
                Ui.Reply(DialogResult.Yes);
                Ui.Click(form, "uxButtonMeasStart");

                Assert.True(Ui.WaitFor(() => File.Exists("ImoMeas000.txt"), 5000));
                string[] lines = File.ReadAllLines("ImoMeas000.txt");
                // Recording starts at 0.004, so the file holds 2 samples of the rise (0.004 and
                // 0.005), the 20 held values, the 6 falling ones and 100 more, giving 128 lines.
                Assert.Equal(2 + 20 + 6 + 100, lines.Length);
                Assert.StartsWith("000001\t-1\t0.004", lines[0]);
                Assert.True(Ui.Find<Button>(form, "uxButtonMeasStart").Enabled);
                form.Close();
            });
        }

        [Fact]
        public void AnAutomaticMeasurementSavesEachRunAndStartsTheNext()
        {
            Ui.Run(() =>
            {
                uxFormMain form = OpenFlowMeasurement("uxRadioButtonMeasAutomatic", "0.0025", "0.001", "5000");
                Ui.Click(form, "uxButtonMeasStart");

                // Once the first run's file appears, the title already names ImoMeas001.txt for
                // the next run. Stopping that run before it triggers writes no second file, and
                // the first file holds the same 128 lines as a single run.
                Assert.True(Ui.WaitFor(() => File.Exists("ImoMeas000.txt"), 5000));
                Assert.Equal("ImoMonitor - ImoMeas001.txt", form.Text);
                Ui.Click(form, "uxButtonMeasStop");

                Assert.Equal(128, File.ReadAllLines("ImoMeas000.txt").Length);
                Assert.False(File.Exists("ImoMeas001.txt"));
                form.Close();
            });
        }

        [Fact]
        public void BadSettingsWarnAndDoNotStart()
        {
            Ui.Run(() =>
            {
                // Each setting in turn stops the start with a warning: a non-numeric start value,
                // then a sample limit of 10 (which is not above 50), then in single mode a stop
                // value of 0.003 above the start of 0.002.
                uxFormMain form = OpenFlowMeasurement("uxRadioButtonMeasManual", "abc", "0.001", "5000");
                Ui.Click(form, "uxButtonMeasStart");
                Assert.Equal("Warning: Please enter a number!", Ui.Last);

                Ui.Find<TextBox>(form, "uxTextBoxAutoStart").Text = "0.002";
                Ui.Find<TextBox>(form, "uxTextBoxMaxMeasurements").Text = "10";
                Ui.Click(form, "uxButtonMeasStart");
                Assert.Equal("Warning: Number of samples must be > 50!", Ui.Last);

                Ui.Find<TextBox>(form, "uxTextBoxMaxMeasurements").Text = "500";
                Ui.Find<RadioButton>(form, "uxRadioButtonMeasSingle").Checked = true;
                Ui.Find<TextBox>(form, "uxTextBoxAutoStop").Text = "0.003";
                Ui.Click(form, "uxButtonMeasStart");
                Assert.Equal("Warning: Start value must be greater than the stop value!", Ui.Last);
                Assert.True(Ui.Find<Button>(form, "uxButtonMeasStart").Enabled);
                form.Close();
            });
        }

        [Fact]
        public void TheGaussMeasurementDrawsTheCurveAfterTheSetNumberOfSamples()
        {
            Ui.Run(() =>
            {
                uxFormMain form = MainForm.Start();
                MainForm.Click(form, "uxMenuGaussMeasurement");
                uxMeasurementGauss gauss = Ui.Find<uxMeasurementGauss>(form, "uxMeasurementGauss");
                // Gauss steps below 10 only warn. With 20 steps and 50 samples, the curve fills to
                // 20 points with the last at x 0.01, and the Start button turns into Restart.
                Ui.Find<TextBox>(gauss, "uxTextBoxMaxSamples").Text = "50";
                Ui.Find<TextBox>(gauss, "uxTextBoxGaussSteps").Text = "5";
                Ui.Click(gauss, "uxButtonGaussStart");
                Assert.Equal("Warning: Gauss steps must be >= 10!", Ui.Last);

                Ui.Find<TextBox>(gauss, "uxTextBoxGaussSteps").Text = "20";
                Ui.Click(gauss, "uxButtonGaussStart");
                // The curve is read from the form's non-public field xyListGauss by reflection.
                XYList curve = (XYList)typeof(uxMeasurementGauss).GetField("xyListGauss", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(gauss);
                Assert.True(Ui.WaitFor(() => curve.Count == 20, 5000));
                Assert.Equal(0.01, curve.GetXPoint(19), 6);
                Assert.Equal("Restart", Ui.Find<Button>(gauss, "uxButtonGaussStart").Text);

                // Stop and close bring back the main window with its menu enabled again.
                Ui.Click(gauss, "uxButtonGaussStop");
                Ui.Click(gauss, "uxButtonGaussClose");
                Assert.True(form.MainMenuStrip.Enabled);
                form.Close();
            });
        }
    }
}
