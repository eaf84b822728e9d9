/*
 * Drives the IFC parameter screen of ImoMonitor through its controls, the way a user would. Each
 * test opens the main window, picks the IFC menu and reads the device's dataset with OpenIfc, then
 * works the screen and closes the form. Results are checked on the screen and also in the global
 * parameter store through Param. The store keeps its own units, so the same value reads 0.01 in
 * the store and 10 on a screen set to l/s. The device's dataset is the file ImoDataset.bin in the
 * working directory: writing to the IFC changes that file, and editing the file changes what the
 * next read gets.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Renvirio.Jaldeto.Common.Bu.Imo;
using Renvirio.Jaldeto.Tools.Ui.ImoMonitor;
using Xunit;

namespace ImoMonitor.Tests
{
    public class IfcTests
    {
        /// <summary>The main window with the IFC screen open, the device's dataset read, as the user gets there.</summary>
        private static uxIFCGeneral OpenIfc(out uxFormMain form)
        {
            form = MainForm.Start();
            MainForm.Click(form, "uxIFCParameterMenu");
            uxIFCGeneral ifc = Ui.Find<uxIFCGeneral>(form, "uxIFCGeneral");
            Ui.Click(ifc, "uxButtonIFCReadFromIFC");
            return ifc;
        }

        /// <summary>
        /// Reads one parameter by its label from the global store and returns its text in the
        /// store's units, not the units the screen shows. For example, GEN_size_DN reads 0.05 here
        /// while its box shows 50.0.
        /// </summary>
        private static string Param(string label)
        {
            NovramManager.ImoParam param = new NovramManager.ImoParam();
            RenvirioGlobal.novram.GetParam(label, ref param);
            return param.ValueStr;
        }

        /// <summary>
        /// Finds a text box by name, sets its text and then leaves the box, as a user tabbing on to
        /// the next field would.
        /// </summary>
        private static void Edit(Control parent, string name, string text)
        {
            TextBox box = Ui.Find<TextBox>(parent, name);
            box.Text = text;
            Ui.Leave(box);
        }

        [Fact]
        public void ReadFromIfcDecodesTheDatasetOfTheDevice()
        {
            Ui.Run(() =>
            {
                uxFormMain form;
                uxIFCGeneral ifc = OpenIfc(out form);

                // After the first read, the status line reports success, the title carries IFC010,
                // and both the parameter button and the write button become usable.
                Assert.Equal("Read IFC: Data read from IFC!", Ui.Last);
                Assert.Equal("ImoMonitor - IFC010", form.Text);
                Assert.True(Ui.Find<Button>(ifc, "uxButtonIFCParms").Enabled);
                Assert.True(Ui.Find<Button>(ifc, "uxButtonIFCWriteToIFC").Enabled);
                Assert.Equal("0.01", Param("GEN_full_scale"));

                // Changes one byte of the device's dataset. With that change, the next read shows
                // a missing config file error followed by a "not read" message, and the last two
                // messages are checked in that order.
                byte[] ifc090 = File.ReadAllBytes("ImoDataset.bin");
                ifc090[222] = 0x10;
                File.WriteAllBytes("ImoDataset.bin", ifc090);
                Ui.Click(ifc, "uxButtonIFCReadFromIFC");
                Assert.Equal(new[] { "Error!: Config file not found!", "Read IFC: Data NOT read from IFC!" }, Ui.Shown.Skip(Ui.Shown.Count - 2));
                form.Close();
            });
        }

        [Fact]
        public void TheParameterScreenShowsConvertsAndSavesTheValues()
        {
            Ui.Run(() =>
            {
                uxFormMain form;
                uxIFCGeneral ifc = OpenIfc(out form);
                Ui.Click(ifc, "uxButtonIFCParms");

                // The parameter screen builds four tabs. Its boxes show converted values, such as
                // 50.0 for the stored size 0.05 and 10 l/s for the stored full scale 0.01. Reading
                // from the IFC stays disabled while the screen is open.
                Assert.Equal(new[] { "General", "Zero point", "Current output", "Frequency output" }, Ui.Find<TabControl>(ifc, "uxTabControl").TabPages.Cast<TabPage>().Select(p => p.Text));
                Assert.Equal("50.0", Ui.Find<TextBox>(ifc, "GEN_size_DN").Text);
                Assert.Equal("4.0", Ui.Find<TextBox>(ifc, "CUR_I1_0_current").Text);
                Assert.Equal("l/s", Ui.Find<ComboBox>(ifc, "GEN_volume_unit").Text);
                Assert.Equal(10.0, double.Parse(Ui.Find<TextBox>(ifc, "GEN_full_scale").Text), 4);
                Assert.False(Ui.Find<Button>(ifc, "uxButtonIFCReadFromIFC").Enabled);

                // Switching the unit to m3/h converts only the shown full scale, 0.01 × 3600 = 36;
                // the stored value is still 0.01 after OK.
                Ui.Find<ComboBox>(ifc, "GEN_volume_unit").SelectedValue = (int)RenvirioGlobal.VolTimeUnit.VTU_M3H;
                Assert.Equal(36.0, double.Parse(Ui.Find<TextBox>(ifc, "GEN_full_scale").Text), 4);

                TabControl tabs = Ui.Find<TabControl>(ifc, "uxTabControl");
                // Tab 3 holds the frequency output. The pulses combo follows the fixed range:
                // range 0 sets it to 0, and range 10 sets it to PS with output 100 and pulse width
                // 0.05.
                tabs.SelectedIndex = 3;
                ComboBox range = Ui.Find<ComboBox>(ifc, "FRQ_F1_fixed_range");
                ComboBox pulses = Ui.Find<ComboBox>(ifc, "FRQ_F1_puls_time_volume_2");
                range.SelectedValue = 0;
                Assert.Equal(0, pulses.SelectedValue);
                range.SelectedValue = 10;
                Assert.Equal((int)RenvirioGlobal.PulseTimeVol2.PS, pulses.SelectedValue);
                Assert.Equal("100", Ui.Find<TextBox>(ifc, "FRQ_F1_output").Text);
                Assert.Equal("0.05", Ui.Find<TextBox>(ifc, "FRQ_F1_pulswidth").Text);

                // OK writes the screen back to the store. The unit is stored as index 2, the full
                // scale stays 0.01 in stored units, and the pulse width 0.05 is stored as the raw
                // 5.
                Ui.Press(ifc, "uxButtonIFCOK");
                Assert.Equal("2", Param("GEN_volume_unit"));
                Assert.Equal(0.01, double.Parse(Param("GEN_full_scale")), 6);
                Assert.Equal("10", Param("FRQ_F1_fixed_range"));
                Assert.Equal("8", Param("FRQ_F1_puls_time_volume_2"));
                Assert.Equal("100", Param("FRQ_F1_output"));
                Assert.Equal("5", Param("FRQ_F1_pulswidth"));

                // Reopening the screen, editing the size and pressing Cancel leaves the stored
                // 0.05 untouched and makes reading from the IFC usable again.
                Ui.Click(ifc, "uxButtonIFCParms");
                Edit(ifc, "GEN_size_DN", "80");
                Ui.Press(ifc, "uxButtonIFCCancel");
                Assert.Equal("0.05", Param("GEN_size_DN"));
                Assert.True(Ui.Find<Button>(ifc, "uxButtonIFCReadFromIFC").Enabled);
                form.Close();
            });
        }

        [Fact]
        public void TheEditedDatasetIsWrittenToTheIfcAndToAFileAndReadBack()
        {
            Ui.Run(() =>
            {
                uxFormMain form;
                uxIFCGeneral ifc = OpenIfc(out form);
                // Kept so the current directory can be set back after each file choice, since the
                // relative file names below rely on it.
                string dir = Directory.GetCurrentDirectory();
                Ui.Click(ifc, "uxButtonIFCParms");
                Edit(ifc, "CUR_I1_0_current", "3.5");
                Ui.Press(ifc, "uxButtonIFCOK");

                // Writing to the IFC stores the edited 3.5 in ImoDataset.bin as the 16-bit number
                // 35 at offset 28.
                Ui.Click(ifc, "uxButtonIFCWriteToIFC");
                Assert.Equal("Write IFC: Data written to IFC!", Ui.Last);
                Assert.Equal(35, BitConverter.ToInt16(File.ReadAllBytes("ImoDataset.bin"), 28));

                // The path is given before the click so the file choice the button asks for gets
                // it. The saved file must then match the device's dataset byte for byte.
                Ui.ChooseFile(Path.Combine(dir, "Saved.data"));
                Ui.Click(ifc, "uxButtonIFCWriteToFile");
                Directory.SetCurrentDirectory(dir);
                Assert.Equal(File.ReadAllBytes("ImoDataset.bin"), File.ReadAllBytes("Saved.data"));

                // A copy with byte 28 set to 50 is read back from file. Afterwards the store shows
                // 50 for the current parameter, and the global array holds exactly the file's
                // bytes.
                byte[] other = File.ReadAllBytes("Saved.data");
                other[28] = 50;
                File.WriteAllBytes("Other.data", other);
                Ui.ChooseFile(Path.Combine(dir, "Other.data"));
                Ui.Click(ifc, "uxButtonIFCReadFromFile");
                Directory.SetCurrentDirectory(dir);
                Assert.Equal("Read file: Data read from file OK.", Ui.Last);
                Assert.Equal("50", Param("CUR_I1_0_current"));
                Assert.Equal(other, (byte[])RenvirioGlobal.novramArray);
                form.Close();
            });
        }

        [Fact]
        public void TheCalculatorPutsTheFlowOfTheVelocityBackAsFullScale()
        {
            Ui.Run(() =>
            {
                uxFormMain form;
                uxIFCGeneral ifc = OpenIfc(out form);
                Ui.Click(ifc, "uxButtonIFCParms");
                // Captured inside the calculator dialog's handler and checked after the dialog has
                // closed.
                string size = null;
                Ui.Answer(f =>
                {
                    size = Ui.Find<TextBox>(f, "uxTextBoxCalcSize").Text;
                    // The calculator opens with velocity = full scale / pipe area, using the
                    // stored size 0.05 even though the screen shows 50: 0.01 / (π × 0.05² / 4) ≈
                    // 0.01 / 0.0019635 ≈ 5.093.
                    Assert.Equal(0.01 / (Math.PI * 0.05 * 0.05 / 4), double.Parse(Ui.Find<TextBox>(f, "uxTextBoxCalcVelocity").Text), 3);
                    Ui.Find<TextBox>(f, "uxTextBoxCalcVelocity").Text = "2";
                    Ui.Click(f, "uxButtonCalcOK");
                });
                Ui.All(ifc).OfType<Button>().Single(b => "Calculator".Equals(b.Tag)).PerformClick();

                Assert.Equal("50", size);
                // Entering velocity 2 puts its flow back as full scale: 2 × 0.0019635 ≈ 0.003927
                // in stored units, shown × 1000 in l/s as about 3.927.
                Assert.Equal(2 * Math.PI * 0.05 * 0.05 / 4 * 1000, double.Parse(Ui.Find<TextBox>(ifc, "GEN_full_scale").Text), 6);
                form.Close();
            });
        }

        [Fact]
        public void CalibrationSetsTheZeroPointToTheAverageOfTheSamples()
        {
            Ui.Run(() =>
            {
                uxFormMain form;
                uxIFCGeneral ifc = OpenIfc(out form);
                // Twenty device samples for calibration: ten with 0.0002 and ten with 0.0004 in
                // the first column, which average 0.0003.
                File.WriteAllLines("ImoSamples.txt", Enumerable.Repeat("0.0002\t0\t0", 10).Concat(Enumerable.Repeat("0.0004\t0\t0", 10)));
                Ui.Click(ifc, "uxButtonIFCParms");
                Ui.Find<TabControl>(ifc, "uxTabControl").SelectedIndex = 1;
                Button calibration = Ui.All(ifc).OfType<Button>().Single(b => "Calibration".Equals(b.Tag));
                // With zero samples, calibration only warns. With 20 samples, the calibrate panel
                // shows while the run is going and hides within 5 s.
                Ui.Find<TextBox>(ifc, "GEN_null_flow").Text = "0.001";
                Ui.Find<TextBox>(ifc, "DEV_zero_point_samples").Text = "0";
                calibration.PerformClick();
                Assert.Equal("Warning: Number of measurements must be greater than zero!", Ui.Last);

                Ui.Find<TextBox>(ifc, "DEV_zero_point_samples").Text = "20";
                calibration.PerformClick();
                Assert.True(Ui.Find<Panel>(ifc, "uxPanelCalibrate").Visible);
                Assert.True(Ui.WaitFor(() => !Ui.Find<Panel>(ifc, "uxPanelCalibrate").Visible, 5000));
                // The result 0.0013 is the 0.001 entered plus the 0.0003 average of the samples.
                Assert.Equal(0.0013, double.Parse(Ui.Find<TextBox>(ifc, "GEN_null_flow").Text), 7);
                form.Close();
            });
        }

        [Fact]
        public void ResetAndCountersReachTheDevice()
        {
            Ui.Run(() =>
            {
                uxFormMain form;
                uxIFCGeneral ifc = OpenIfc(out form);
                Ui.Click(ifc, "uxButtonIFCReset");
                Assert.Equal("Reset IFC: Reset OK!", Ui.Last);

                // The device's total counters are preset to 12.5 and 3000, and the counter dialog
                // must show them. After the negative counter is changed to 20 and OK is pressed,
                // the device reads back 20 and the unchanged 3000.
                RenvirioGlobal.imousb.WriteTotalCounter(12.5, 3000);
                string shown = null;
                Ui.Answer(f =>
                {
                    shown = Ui.Find<TextBox>(f, "uxTextBoxCounterNegative").Text + " " + Ui.Find<TextBox>(f, "uxTextBoxCounterPositive").Text;
                    Ui.Find<TextBox>(f, "uxTextBoxCounterNegative").Text = "20";
                    Ui.Click(f, "uxButtonCountersOK");
                });
                Ui.Click(ifc, "uxButtonIFCCounters");

                Assert.Equal("12.5 3000", shown);
                double negative = 0, positive = 0;
                RenvirioGlobal.imousb.ReadTotalCounter(ref negative, ref positive);
                Assert.Equal(new[] { 20.0, 3000.0 }, new[] { negative, positive });
                form.Close();
            });
        }
    }
}
