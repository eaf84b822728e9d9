/*
 * Hosts the parameter screens for a converter dataset held in RenvirioGlobal.novram and moves that
 * dataset between the device over USB, a 232-byte .data file and the editing panels. A read from
 * the device or a file must succeed before the parameter and write buttons are enabled. The
 * settings panels call back into ProcessButtons, ProcessCombos and ProcessData. ProcessData turns
 * stored values into screen text using the ConvFact table, and converts them back only while the
 * OK handler runs. A timer-driven zero-point calibration averages live samples into GEN_null_flow,
 * and unit combos rescale their dependent fields as they change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using Renvirio.Common.Ui.Localisation;
using Renvirio.Common.Ui.ErrorHandling;
using Renvirio.Jaldeto.Common.Ui.SensorConverterSettings;
using Renvirio.Jaldeto.Common.Bu.Imo;
using static Renvirio.Jaldeto.Common.Bu.Imo.NovramManager;
using static Renvirio.Jaldeto.Common.Bu.Imo.ImoUsbDrvWrapper;
using Renvirio.Jaldeto.Common.Bu.ScreenDefinition;
using Renvirio.Jaldeto.Common.Bu.Configuration;
using NovramRetCode = Renvirio.Jaldeto.Common.Bu.Imo.NovramManager.RetCode;
using UsbRetCode = Renvirio.Jaldeto.Common.Bu.Imo.ImoUsbDrvWrapper.RetCode;

namespace Renvirio.Jaldeto.Tools.Ui.ImoMonitor
{
    public partial class uxIFCGeneral : UserControl
    {
        /// <summary>
        /// Records which settings panel is open, so the OK handler applies only that panel's
        /// values.
        /// </summary>
        private enum DynamicPanel
        {
            CP_GENERAL,
            CP_BATCH
        }

        /// <summary>
        /// The numbers are compared with the int SelectedValue of the FRQ_F1_fixed_range combo, so
        /// they must match the Id values of that combo's item list.
        /// </summary>
        private enum FreqRange
        {
            PULSEVOL = 0,
            PULSETIME = 1,
            HZ100 = 10,
            HZ1000 = 11
        }

        /// <summary>
        /// One row per parameter: name, the divisor that turns a stored value into its on-screen
        /// value, and the number of decimals shown (0 to 4, an index into the formats in
        /// NovramToScreen). For example, a stored CUR_I1_0_current of 1234 is shown as 1234 / 10 =
        /// "123.4", and GEN_size_DN stored as 50 is shown as 50 / 0.001 = "50000.0".
        /// </summary>
        private string[,] ConvFact = new string[31, 3] 
        {
            {"CUR_I1_0_current"                 ,"10"           ,"1"},  //0
            {"CUR_I1_100_current"               ,"10"           ,"1"},  //1
            {"CUR_I1_current_error"             ,"10"           ,"1"},  //2
            {"CUR_I1_max_current"               ,"10"           ,"1"},  //3
            {"CUR_I1_negative_flowrange"        ,"100"          ,"2"},  //4
            {"CUR_I1_smu_on"                    ,"10"           ,"1"},  //5
            {"CUR_I1_smu_off"                   ,"10"           ,"1"},  //6
            {"FRQ_F1_pulswidth"                 ,"100"          ,"2"},  //7
            {"FRQ_F1_smu_on"                    ,"10"           ,"1"},  //8
            {"FRQ_F1_smu_off"                   ,"10"           ,"1"},  //9
            {"GEN_filter_2_noise_level"         ,"10"           ,"1"},  //10
            {"GEN_gk_correction_25"             ,"10000"        ,"4"},  //11
            {"GEN_gk_correction_50"             ,"10000"        ,"4"},  //12
            {"GEN_gkl"                          ,"1"            ,"4"},  //13
            {"GEN_limit_count_filter"           ,"10"           ,"1"},  //14
            {"GEN_size_DN"                      ,"0.001"        ,"1"},  //15
            {"GEN_time_constant_tau"            ,"10"           ,"1"},  //16
            {"IND_max_limit_on"                 ,"100"          ,"2"},  //17
            {"IND_max_limit_off"                ,"100"          ,"2"},  //18
            {"BAT_fillingVolume"                ,"1000000"      ,"0"},  //19
            {"BAT_maxVolumeDelay"               ,"1000000"      ,"0"},  //20
            {"BAT_maxFillingVolume"             ,"1000000"      ,"0"},  //21
            {"BAT_maxFlowRange"                 ,"1000000"      ,"0"},  //22
            {"BAT_minFlowRange"                 ,"1000000"      ,"0"},  //23
            {"BAT_output1VolumeOn"              ,"1000000"      ,"0"},  //24
            {"BAT_output1VolumeOff"             ,"1000000"      ,"0"},  //25
            {"BAT_output2VolumeOn"              ,"1000000"      ,"0"},  //26
            {"BAT_output2VolumeOff"             ,"1000000"      ,"0"},  //27
            {"BAT_output3VolumeOn"              ,"1000000"      ,"0"},  //28
            {"BAT_output3VolumeOff"             ,"1000000"      ,"0"},  //29
            {""                                 ,"1"            ,"0"},  //30
        };

        /// <summary>
        /// Set by DetectProfibusTab to the batch panel's five-page tab control, and the page at
        /// index 4 is kept in profibus so it can be removed and added back.
        /// </summary>
        private TabControl BatchParms;
        private TabPage profibus;

        private DynamicPanel CurrentPanel = DynamicPanel.CP_GENERAL;

        /// <summary>
        /// The unit each field is currently shown in. ComboBoxChanged uses these as the "from" unit
        /// before storing the newly selected unit.
        /// </summary>
        private RenvirioGlobal.PulseTimeVol2 CurrentPTVol;
        private RenvirioGlobal.VolTimeUnit CurrentVTUnit;

        /// <summary>
        /// True only while the OK handler runs, so ProcessData writes SetValue results into the
        /// novram only during that span.
        /// </summary>
        private bool SaveToNovram = false;
        /// <summary>
        /// True while a panel is being initialised, so values pushed during construction do not
        /// start the cross-field adjustments in ComboBoxChanged.
        /// </summary>
        private bool BuildingScreen = false;
        private bool ComboChanged = false;

        /// <summary>
        /// Calibration state. The sample target and running sum are reset by StartCalibration,
        /// filled in by the timer tick and consumed by StopCalibration.
        /// </summary>
        private int CalMaxSamples = 0;
        private int CalSampleNr = 0;
        private double CalMeasSum = 0;
        private double CalZeroPoint = 0;
        #region Constructor
        /// <summary>
        /// The settings panel stays hidden until the Parameters button opens it.
        /// </summary>
        public uxIFCGeneral()
        {
            InitializeComponent();
            RenvirioGlobal.translator.Translate(this);
            uxSCSPanelGeneral.Visible = false;
        }
        #endregion Constructor

        #region Event Handlers
        /// <summary>
        /// The parameter and write buttons start disabled because no dataset has been loaded yet.
        /// </summary>
        private void uxIFCGeneral_Load(object sender, EventArgs e)
        {
            ShowButtonsAfterNovramLoad(false);
        }

        /// <summary>
        /// Hides this control and re-enables the first control named uxMenuMain found anywhere
        /// under the parent.
        /// </summary>
        private void uxButtonIFCClose_Click(object sender, EventArgs e)
        {
            this.Hide();
            Control[] ctrls = this.Parent.Controls.Find("uxMenuMain", true);
            ctrls[0].Enabled = true;
        }

        //==================================================
        //Buttons in SensorconverterSettingsControl popup
        //==================================================
        public void ProcessButtons(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            // The sender's Tag chooses the action. Any other Tag value is ignored.
            switch(btn.Tag.ToString())
            {
                case "Calculator":
                    StartCalculator();
                    break;
                case "Calibration":
                    StartCalibration();
                    break;
            }
        }
        //==================================================
        //Combos in SensorconverterSettingsControl popup
        //==================================================
        public void ProcessCombos(object sender, EventArgs e)
        {
            ComboBox cmb = (ComboBox)sender;
            ScreenDefinitionEventArgs se = (ScreenDefinitionEventArgs)e;

            // SeriesStart is left as the panel built it. Every other combo is rebound to the
            // parameter's item list.
            switch(se.PropRef)
            {
                case "SeriesStart":
                    return;
                default:
                    break;
            }

            // The combo is bound to the parameter's item table, showing the Display column and
            // using Id as the value. The current stored value is then selected.
            ImoParam par = new ImoParam();
            cmb.Items.Clear();
            RenvirioGlobal.novram.GetParam(se.PropRef, ref par);

            cmb.DataSource = par.ItemList.Table;
            cmb.DisplayMember = "Display";
            cmb.ValueMember = "Id";
            cmb.SelectedValue = par.Value;

            if (RenvirioGlobal.UseDebugLogging) ErrorHandler.Instance.LogMessage(9, "Parm:" + se.PropRef + " Value:" + par.ValueStr);
        }
        //==================================================
        //Parameters in SensorconverterSettingsControl popup
        //==================================================
        public void ProcessData(object sender, EventArgs ea)
        {
            ScreenDefinitionEventArgs s = (ScreenDefinitionEventArgs)ea;
            switch (s.Command)
            {
                // VNRO and VNRV are answered without touching the novram. Every other reference is
                // read from it and converted for display.
                case ScreenDefinitionEventArgs.CommandType.GetValue:
                    if (s.PropRef == "VNRO")
                        s.Value = RenvirioGlobal.GetVType();
                    else if (s.PropRef == "VNRV")
                        s.Value = "ALL";
                    else
                    {
                        s.DataType = "V_TEXT";
                        // novramparm is shared, so IsItemList is cleared first. Otherwise a flag
                        // left over from an earlier item-list parameter would make this one look
                        // like an index.
                        RenvirioGlobal.novramparm.IsItemList = false;
                        RenvirioGlobal.novram.GetParam(s.PropRef, ref RenvirioGlobal.novramparm);
                        if (RenvirioGlobal.novramparm.IsItemList) s.DataType = "INDEX"; //The ScreenDefinition does not recognize IndexedItemList so we simply tell it to expect an Index
                        s.Value = NovramToScreen(s.PropRef, RenvirioGlobal.novramparm.ValueStr);
                    }
                    break;

                // A value is stored only while SaveToNovram is set. Before it is stored, it is
                // scaled back into raw form by ScreenToNovram.
                case ScreenDefinitionEventArgs.CommandType.SetValue:
                    if (SaveToNovram)
                    {
                        ImoParam tmp = new ImoParam();
                        tmp.ValueStr = ScreenToNovram(s.PropRef, s.Value);
                        RenvirioGlobal.novram.SetParam(s.PropRef, tmp);
                    }
                    if (!BuildingScreen)
                    {
                        ComboBoxChanged(s.PropRef);
                    }
                    break;
            }
        }

        #endregion EventHandlers
        #region Private methods

        /// <summary>
        /// Keeps dependent fields consistent after a unit or range combo changes. It works only on
        /// control text and combo selections; the novram is written later, by the OK handler.
        /// </summary>
        private void ComboBoxChanged(string ctrl)
        {
            double val = 0;
            double newval = 0;

            if (ComboChanged) //this avoids double process of value when combo changed since focus leaves and this generates a new calc to be executed.
            {
                ComboChanged = false;
                return;
            }

            // Full scale is first converted out of the previous unit into m3/s, and only then is
            // CurrentVTUnit updated and the value converted into the new unit. Doing these steps
            // in a different order would convert with the wrong starting unit.
            if (ctrl == "GEN_volume_unit")
            {
                val = GetValueFromControl("GEN_full_scale");
                newval = RenvirioGlobal.ConvertVolume(CurrentVTUnit, RenvirioGlobal.VolTimeUnit.VTU_M3S, val);

                CurrentVTUnit = (RenvirioGlobal.VolTimeUnit)GetValueFromComboControl("GEN_volume_unit");
                newval = RenvirioGlobal.ConvertVolume(RenvirioGlobal.VolTimeUnit.VTU_M3S, CurrentVTUnit, newval);
                SetValueToControl("GEN_full_scale", newval);
            }

            // A volume-based pulse unit forces the PULSEVOL range, and PH or PMIN force PULSETIME.
            // PS switches the range to HZ1000 only if the range was PULSEVOL, and leaves any other
            // range as it is.
            if (ctrl == "FRQ_F1_puls_time_volume_2")
            {
                RenvirioGlobal.PulseTimeVol2 ptvol = (RenvirioGlobal.PulseTimeVol2)GetValueFromComboControl("FRQ_F1_puls_time_volume_2");
                if (ptvol == RenvirioGlobal.PulseTimeVol2.PM3 || ptvol == RenvirioGlobal.PulseTimeVol2.PL || ptvol == RenvirioGlobal.PulseTimeVol2.PUSG)
                {
                    SetValueToComboControl("FRQ_F1_fixed_range", (int)FreqRange.PULSEVOL);
                }
                if (ptvol == RenvirioGlobal.PulseTimeVol2.PH || ptvol == RenvirioGlobal.PulseTimeVol2.PMIN)
                {
                    SetValueToComboControl("FRQ_F1_fixed_range", (int)FreqRange.PULSETIME);
                }
                if (ptvol == RenvirioGlobal.PulseTimeVol2.PS)
                {
                    int fixedRange = GetValueFromComboControl("FRQ_F1_fixed_range");
                    if (fixedRange == (int)FreqRange.PULSEVOL)
                        SetValueToComboControl("FRQ_F1_fixed_range", (int)FreqRange.HZ1000);
                }

                // FRQ_F1_output is rescaled through PS as the common unit, using the same
                // old-unit-then-new-unit order as the volume branch above.
                val = GetValueFromControl("FRQ_F1_output");
                newval = RenvirioGlobal.ConvertPulseTimeVolume(CurrentPTVol, RenvirioGlobal.PulseTimeVol2.PS, val);

                CurrentPTVol = (RenvirioGlobal.PulseTimeVol2)GetValueFromComboControl("FRQ_F1_puls_time_volume_2");
                newval = RenvirioGlobal.ConvertPulseTimeVolume(RenvirioGlobal.PulseTimeVol2.PS, CurrentPTVol, newval);
                SetValueToControl("FRQ_F1_output", newval);
            }

            // This is the reverse mapping. The range picks a compatible pulse unit. The
            // fixed-frequency ranges also force PS, a pulse width of 0.05 and an output of 100 or
            // 1000.
            if (ctrl == "FRQ_F1_fixed_range")
            {
                int fixedRange = GetValueFromComboControl("FRQ_F1_fixed_range");
                RenvirioGlobal.PulseTimeVol2 ptvol = (RenvirioGlobal.PulseTimeVol2)GetValueFromComboControl("FRQ_F1_puls_time_volume_2");
                if (fixedRange == (int)FreqRange.PULSEVOL)
                {
                    if (ptvol == RenvirioGlobal.PulseTimeVol2.PH || ptvol == RenvirioGlobal.PulseTimeVol2.PMIN || ptvol == RenvirioGlobal.PulseTimeVol2.PS)
                        SetValueToComboControl("FRQ_F1_puls_time_volume_2", (int)RenvirioGlobal.PulseTimeVol2.PM3);
                }
                if (fixedRange == (int)FreqRange.PULSETIME)
                {
                    if (ptvol == RenvirioGlobal.PulseTimeVol2.PM3 || ptvol == RenvirioGlobal.PulseTimeVol2.PL || ptvol == RenvirioGlobal.PulseTimeVol2.PUSG)
                        SetValueToComboControl("FRQ_F1_puls_time_volume_2", (int)RenvirioGlobal.PulseTimeVol2.PS);
                }
                if (fixedRange == (int)FreqRange.HZ100 || fixedRange == (int)FreqRange.HZ1000)
                {
                    SetValueToComboControl("FRQ_F1_puls_time_volume_2", (int)RenvirioGlobal.PulseTimeVol2.PS);
                    SetValueToControl("FRQ_F1_pulswidth", 0.05);
                }
                if (fixedRange == (int)FreqRange.HZ100)
                    SetValueToControl("FRQ_F1_output", 100);
                if (fixedRange == (int)FreqRange.HZ1000)
                    SetValueToControl("FRQ_F1_output", 1000);
            }

        }

        /// <summary>
        /// Searches every nested control named uxTabControl. The last one found with exactly five
        /// pages becomes BatchParms, and its fifth page is cached.
        /// </summary>
        private void DetectProfibusTab()
        {
            Control[] ctrls = null;
            TabControl tab;
            ctrls = this.Controls.Find("uxTabControl",true);
            if (ctrls != null)
            {
                for (int i = 0; i < ctrls.Length; i++)
                {
                    tab = (TabControl)ctrls[i];
                    if (tab.TabCount == 5) //Find TabControl for Profibus
                        BatchParms = tab;
                }
                profibus = BatchParms.TabPages[4];
            }
        }

        /// <summary>
        /// The page count checks make repeated calls harmless. Adding the page back appends it as
        /// the fifth page when four remain.
        /// </summary>
        private void ShowProfibusTab(bool show)
        {
            if (show)
            {
                if (BatchParms.TabCount == 4)
                    BatchParms.TabPages.Add(profibus);
            }
            else
            {
                if (BatchParms.TabCount == 5)
                    BatchParms.TabPages.Remove(profibus);
            }
                
        }

        #region Calibration
        /// <summary>
        /// Reads the number of samples and the current null flow from the screen. The (int) cast
        /// truncates, so 10.7 becomes 10 samples. A count of zero or less only shows a warning.
        /// </summary>
        private void StartCalibration()
        {
            CalZeroPoint = 0;
            CalSampleNr = 0;
            CalMeasSum = 0;
            CalMaxSamples = (int)GetValueFromControl("DEV_zero_point_samples");
            CalZeroPoint = GetValueFromControl("GEN_null_flow");
            if (CalMaxSamples <= 0)
            {
                string txt = RenvirioGlobal.translator.GetText("MsgBx_IFC_StartCal", "@Number of measurements must be greater than zero!");
                string title = RenvirioGlobal.translator.GetText("MsgBx_Warning", "@Warning");
                MessageBox.Show(txt, title, MessageBoxButtons.OK);
            }
            else
            {
                // The progress panel and the 20 ms timer start only when the measurement actually
                // starts.
                if (RenvirioGlobal.imousbStartMeasurement())
                {
                    uxProgressBarCalibrate.Maximum = CalMaxSamples;
                    uxPanelCalibrate.Visible = true;
                    uxTimerCalibration.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Writes back the old zero point plus the mean of the collected samples. For example, an
        /// old null flow of 0.2 and four samples summing to 1.0 give 1.0 / 4 + 0.2 = 0.45.
        /// </summary>
        private void StopCalibration()
        {
            uxPanelCalibrate.Visible = false;
            uxTimerCalibration.Enabled = false;
            RenvirioGlobal.imousbStopMeasurement();
            double MeasAvg = ((CalMeasSum / CalSampleNr) + CalZeroPoint);
            SetValueToControl("GEN_null_flow", MeasAvg);
        }

        /// <summary>
        /// On each tick, every sample available now is read, not just one. The loop ends when a
        /// read returns nothing, or when the sample target is reached, in which case calibration
        /// stops.
        /// </summary>
        private void uxTimerCalibration_Tick(object sender, EventArgs e)
        {
            bool readsample = false;
            double MeasInFlowUnit = 0;
            double MeasOrgUnitsAndDecimal = 0;
            int MeasReading = 0;

            do
            {
                readsample = RenvirioGlobal.imousbReadSample(out MeasInFlowUnit, out MeasOrgUnitsAndDecimal, out MeasReading);
                if (readsample)
                {
                    CalSampleNr++;
                    CalMeasSum = CalMeasSum + MeasInFlowUnit;
                    uxProgressBarCalibrate.Value = CalSampleNr;
                }
                else
                    break;
                if (CalSampleNr == CalMaxSamples)
                {
                    StopCalibration();
                    break;
                }
            } while (readsample);
        }
        #endregion Calibration

        #region Get/Set to screen
        /// <summary>
        /// Finds the first control with this name at any depth and parses its text. If no control
        /// has that name, the result is 0.
        /// </summary>
        private double GetValueFromControl(string control)
        {
            double val = 0;
            Control[] ctrls = null;
            ctrls = this.Controls.Find(control, true);
            if (ctrls.Length > 0)
                RenvirioGlobal.StringToDouble(ctrls[0].Text, out val);
            return val;
        }

        /// <summary>
        /// The number is written with double.ToString, so it follows the current culture. The
        /// control is then given focus.
        /// </summary>
        private void SetValueToControl(string control, double value)
        {
            Control[] ctrls = null;
            ctrls = this.Controls.Find(control, true);
            if (ctrls.Length > 0)
            {
                ctrls[0].Text = value.ToString();
                ctrls[0].Focus();
            }
        }

        /// <summary>
        /// Reads the selected Id of a bound combo as an int. If no combo has that name, the result
        /// is 0.
        /// </summary>
        private int GetValueFromComboControl(string control)
        {
            int val = 0;
            Control[] ctrls = null;
            ctrls = this.Controls.Find(control, true);
            if (ctrls.Length > 0)
            {
                ComboBox cmb = (ComboBox)ctrls[0];
                val = (int)cmb.SelectedValue;
            }
            return val;
        }

        private void SetValueToComboControl(string control, int value)
        {
            Control[] ctrls = null;
            ctrls = this.Controls.Find(control, true);
            if (ctrls.Length > 0)
            {
                ComboBox cmb = (ComboBox)ctrls[0];
                cmb.SelectedValue = value;
            }
        }
        #endregion

        /// <summary>
        /// Empty references come back unchanged. Parameters found in ConvFact are divided by their
        /// factor and formatted to their decimals. All others pass through as stored, including
        /// GEN_full_scale, which the Parameters handler converts afterwards.
        /// </summary>
        private string NovramToScreen(string parm, string value)
        {
            string[] decimalFormats = { "{0}", "{0:0.0}", "{0:0.00}", "{0:0.000}", "{0:0.0000}" };
            string strval = value;

            switch (parm)
            {
                case "":
                    return strval;
                default:
                    break;
            }

            double convFactor;  //conversion factor.
            int decimals;       //numbers of decimals to round the value to.

            if (FindConvFact(parm, out convFactor, out decimals))
            {
                double val = 0;
                RenvirioGlobal.StringToDouble(value, out val);
                double calcval = val / convFactor;
                strval = String.Format(decimalFormats[decimals], calcval);
                if (RenvirioGlobal.UseDebugLogging)
                {
                    ErrorHandler.Instance.LogMessage(9, "Parm:" + parm + " Value In:" + value);
                    ErrorHandler.Instance.LogMessage(9, "Parm:" + parm + " Val1:" + val.ToString());
                    ErrorHandler.Instance.LogMessage(9, "Parm:" + parm + " Conf:" + convFactor.ToString());
                    ErrorHandler.Instance.LogMessage(9, "Parm:" + parm + " val calc:" + calcval.ToString());
                    ErrorHandler.Instance.LogMessage(9, "Parm:" + parm + " Result:" + strval);
                }
            }
            return strval;
        }

        /// <summary>
        /// The inverse of NovramToScreen, but with no rounding. For example, "12.5" for
        /// CUR_I1_0_current is stored as 12.5 × 10 = "125". Unlisted parameters are stored as
        /// typed.
        /// </summary>
        private string ScreenToNovram(string parm, string value)
        {
            string strval = value;
            double val = 0;
            double res;
            double convFactor = 0;
            int decimals = 0;

            switch (parm)
            {
                case "":
                    break;

                // Full scale is shown in the selected volume unit but stored in m3/s.
                // CurrentVTUnit is refreshed here from the combo, so the conversion uses the unit
                // currently shown.
                case "GEN_full_scale":
                    RenvirioGlobal.StringToDouble(value, out val); //Store full_scal in cube/sec
                    CurrentVTUnit = (RenvirioGlobal.VolTimeUnit)GetValueFromComboControl("GEN_volume_unit");
                    res = RenvirioGlobal.ConvertVolume(CurrentVTUnit, RenvirioGlobal.VolTimeUnit.VTU_M3S, val);
                    strval = res.ToString();
                    break;

                default:
                    if (FindConvFact(parm, out convFactor, out decimals))
                    {
                        RenvirioGlobal.StringToDouble(value, out val);
                        val = val * convFactor;
                        strval = val.ToString();
                    }
                    break;
            }
            return strval;
        }

        #region Read/Write param from/to IFC

        /// <summary>
        /// Reads the device dataset into the shared novramArray. Only if that succeeds are the
        /// novram manager initialised and loaded from the array. Success needs all three return
        /// codes to be OK.
        /// </summary>
        private void uxButtonIFCReadFromIFC_Click(object sender, EventArgs e)
        {
            string appFolder = Directory.GetCurrentDirectory();

            RenvirioGlobal.imousbRet = RenvirioGlobal.imousb.ReadConverterDataset(ref RenvirioGlobal.novramArray);
            if (RenvirioGlobal.imousbRet == UsbRetCode.RET_OK)
            {
                RenvirioGlobal.novramRet = RenvirioGlobal.novram.Init(appFolder,"uk");
                RenvirioGlobal.novramRet1 = RenvirioGlobal.novram.SetNovram(RenvirioGlobal.novramArray);
            }

            // The missing-config message is shown on its own, before the general failure message.
            if (RenvirioGlobal.novramRet1 == NovramRetCode.RET_CONFIG_FILE_NOT_FOUND)
            {
                MessageBox.Show("Config file not found!", "Error!", MessageBoxButtons.OK);
            }

            string txt;
            string title;

            if (RenvirioGlobal.imousbRet == UsbRetCode.RET_OK && RenvirioGlobal.novramRet == NovramRetCode.RET_OK && RenvirioGlobal.novramRet1 == NovramRetCode.RET_OK)
            {
                // After a successful load, the dataset's type is copied to the global state, the
                // title is refreshed, and the parameter and write buttons are enabled.
                RenvirioGlobal.ifcType = RenvirioGlobal.novram.IfcType;
                RenvirioGlobal.SetAppTitle();
                txt = RenvirioGlobal.translator.GetText("MsgBx_IFC_ReadIFC_OK", "@Data read from IFC!");
                title = RenvirioGlobal.translator.GetText("MsgBx_IFC_ReadIFC", "@Read IFC");
                MessageBox.Show(txt, title, MessageBoxButtons.OK);

                ShowButtonsAfterNovramLoad(true);
            }
            else
            {
                txt = RenvirioGlobal.translator.GetText("MsgBx_IFC_ReadIFC_NotOK", "@Data NOT read from IFC!");
                title = RenvirioGlobal.translator.GetText("MsgBx_IFC_ReadIFC", "@Read IFC");
                MessageBox.Show(txt, title, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Copies the manager's current values into novramArray, then sends that array to the
        /// device. The result counts as success only if both steps returned OK.
        /// </summary>
        private void uxButtonIFCWriteToIFC_Click(object sender, EventArgs e)
        {
            RenvirioGlobal.novramRet = RenvirioGlobal.novram.GetNovram(ref RenvirioGlobal.novramArray);
            RenvirioGlobal.imousbRet = RenvirioGlobal.imousb.WriteConverterDataset(RenvirioGlobal.novramArray);
            string txt;
            string title;

            if (RenvirioGlobal.novramRet == NovramRetCode.RET_OK && RenvirioGlobal.imousbRet == UsbRetCode.RET_OK)
            {
                txt = RenvirioGlobal.translator.GetText("MsgBx_IFC_WriteIFC_OK", "@Data written to IFC!");
                title = RenvirioGlobal.translator.GetText("MsgBx_IFC_WriteIFC", "@Write IFC");
                MessageBox.Show(txt, title, MessageBoxButtons.OK);
            }
            else
            {
                txt = RenvirioGlobal.translator.GetText("MsgBx_IFC_WriteIFC_NotOK", "@Data NOT written to IFC!");
                title = RenvirioGlobal.translator.GetText("MsgBx_IFC_WriteIFC", "@Write IFC");
                MessageBox.Show(txt, title, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// BuildingScreen is set around Init so values pushed while the panel is built skip
        /// ComboBoxChanged. After that, the current units are captured as the starting point for
        /// later changes.
        /// </summary>
        private void uxButtonIFCParms_Click(object sender, EventArgs e)
        {
            CurrentPanel = DynamicPanel.CP_GENERAL;
            BuildingScreen = true;
            uxSCSPanelGeneral.Init("IFCParms.xml", false, new EventHandler(ProcessButtons), new EventHandler(ProcessCombos), new EventHandler(ProcessData));
            uxSCSPanelGeneral.Visible = true;
            uxSCSPanelGeneral.Show();
            ShowButtonsForParameterScreen(true);
            BuildingScreen = false;

            CurrentVTUnit = (RenvirioGlobal.VolTimeUnit)GetValueFromComboControl("GEN_volume_unit");
            CurrentPTVol = (RenvirioGlobal.PulseTimeVol2)GetValueFromComboControl("FRQ_F1_puls_time_volume_2");
            // The control first holds the stored m3/s figure, because NovramToScreen passes full
            // scale through unchanged. It is converted here into the selected unit.
            double value = GetValueFromControl("GEN_full_scale");
            value = RenvirioGlobal.ConvertVolume(RenvirioGlobal.VolTimeUnit.VTU_M3S, CurrentVTUnit, value);
            SetValueToControl("GEN_full_scale", value);
        }

        /// <summary>
        /// Opens the batch panel the same way, then locates its five-page tab control.
        /// </summary>
        private void uxButtonIFCBatch_Click(object sender, EventArgs e)
        {
            CurrentPanel = DynamicPanel.CP_BATCH;
            BuildingScreen = true;
            uxSCSPanelBatchParms.Init("IFCParmsBatch.xml", false, new EventHandler(ProcessButtons), new EventHandler(ProcessCombos), new EventHandler(ProcessData));
            uxSCSPanelBatchParms.Visible = true;
            uxSCSPanelBatchParms.Show();
            ShowButtonsForParameterScreen(true);
            BuildingScreen = false;

            DetectProfibusTab();
        }

        /// <summary>
        /// Applies only the panel that is currently open, with SaveToNovram set so ProcessData
        /// stores each value. The flag is cleared again after both panels are hidden.
        /// </summary>
        private void uxButtonIFCOK_Click(object sender, EventArgs e)
        {
            SaveToNovram = true;
            if(CurrentPanel == DynamicPanel.CP_GENERAL)
            {
                uxSCSPanelGeneral.ProcessAllSections();
            }
            if (CurrentPanel == DynamicPanel.CP_BATCH)
                uxSCSPanelBatchParms.ProcessAllSections();
            ShowButtonsForParameterScreen(false);
            uxSCSPanelGeneral.Hide();
            uxSCSPanelBatchParms.Hide();
            SaveToNovram = false;
        }

        /// <summary>
        /// Closes the panels without processing them. SaveToNovram stays false, so nothing from the
        /// screen is stored through ProcessData.
        /// </summary>
        private void uxButtonIFCCancel_Click(object sender, EventArgs e)
        {
            ShowButtonsForParameterScreen(false);
            uxSCSPanelGeneral.Hide();
            uxSCSPanelBatchParms.Hide();
        }

        /// <summary>
        /// Writes exactly the first 232 entries of novramArray as bytes. FileMode.Create replaces
        /// an existing file. The default directory is reset whether or not the dialog was
        /// confirmed.
        /// </summary>
        private void uxButtonIFCWriteToFile_Click(object sender, EventArgs e)
        {
            uxSaveFileDlg.Filter = "IFCData|*.data";
            if (uxSaveFileDlg.ShowDialog() == DialogResult.OK)
            {
                RenvirioGlobal.novramRet = RenvirioGlobal.novram.GetNovram(ref RenvirioGlobal.novramArray);
                if (RenvirioGlobal.novramRet == NovramRetCode.RET_OK)
                {
                    FileStream fs = new FileStream(uxSaveFileDlg.FileName, FileMode.Create);
                    BinaryWriter bw = new BinaryWriter(fs);
                    for (int i = 0; i < 232; i++)
                    {
                        bw.Write((byte)RenvirioGlobal.novramArray.GetValue(i));
                    }
                    bw.Close();
                    fs.Close();
                }
                else
                {
                    MessageBox.Show("Error reading Novram");
                }
            }
            RenvirioFile.SetDefaultDirectory();
        }

        /// <summary>
        /// Copies the whole 232-byte buffer into novramArray even after a short read. The dataset
        /// is handed to the manager only when the single Read returned all 232 bytes.
        /// </summary>
        private void uxButtonIFCReadFromFile_Click(object sender, EventArgs e)
        {
            string appFolder = Directory.GetCurrentDirectory();
            string txt;
            string title;
            byte[] byteblob = new byte[232];
            uxOpenFileDlg.Filter = "IFCData|*.data";
            
            if (uxOpenFileDlg.ShowDialog() == DialogResult.OK)
            {
                FileStream fs = new FileStream(uxOpenFileDlg.FileName, FileMode.Open);
                BinaryReader br = new BinaryReader(fs);
                int count = br.Read(byteblob, 0, 232);
                for (int i = 0; i < 232; i++)
                {
                    RenvirioGlobal.novramArray.SetValue(byteblob[i], i);
                }
                br.Close();
                fs.Close();

                if (count == 232)
                {
                    RenvirioGlobal.novramRet = RenvirioGlobal.novram.Init(appFolder, "uk");
                    RenvirioGlobal.novramRet1 = RenvirioGlobal.novram.SetNovram(RenvirioGlobal.novramArray);
                }
                else RenvirioGlobal.novramRet = NovramRetCode.RET_ARRAYSIZE_ERROR;

                if (RenvirioGlobal.novramRet1 == NovramRetCode.RET_CONFIG_FILE_NOT_FOUND)
                    MessageBox.Show("Config file not found!", "Error!", MessageBoxButtons.OK);

                if (RenvirioGlobal.novramRet == NovramRetCode.RET_OK && RenvirioGlobal.novramRet1 == NovramRetCode.RET_OK)
                {
                    RenvirioGlobal.ifcType = RenvirioGlobal.novram.IfcType;
                    RenvirioGlobal.SetAppTitle();
                    txt = RenvirioGlobal.translator.GetText("MsgBx_IFC_DataRead_OK", "@Data read from file OK.");
                    title = RenvirioGlobal.translator.GetText("MsgBx_IFC_DataRead", "@Read file");
                    MessageBox.Show(txt, title);

                    ShowButtonsAfterNovramLoad(true);
                }
                else
                {
                    txt = RenvirioGlobal.translator.GetText("MsgBx_IFC_DataRead_NotOK", "@Data NOT read from file!");
                    title = RenvirioGlobal.translator.GetText("MsgBx_IFC_DataRead", "@Read file");
                    MessageBox.Show(txt, title);
                }
            }
            RenvirioFile.SetDefaultDirectory();
        }

        #endregion

        /// <summary>
        /// Switches between the main buttons and OK/Cancel, so no other action can run while a
        /// parameter screen is open. The Batch button is not part of this toggle.
        /// </summary>
        private void ShowButtonsForParameterScreen(bool ShowParmsButtons)
        {

            uxButtonIFCReadFromIFC.Enabled = !ShowParmsButtons;
            uxButtonIFCWriteToIFC.Enabled = !ShowParmsButtons;
            uxButtonIFCReadFromFile.Enabled = !ShowParmsButtons;
            uxButtonIFCWriteToFile.Enabled = !ShowParmsButtons;
            uxButtonIFCReset.Enabled = !ShowParmsButtons;
            uxButtonIFCCounters.Enabled = !ShowParmsButtons;
            uxButtonIFCParms.Enabled = !ShowParmsButtons;
            uxButtonIFCClose.Enabled = !ShowParmsButtons;

            uxButtonIFCOK.Enabled = ShowParmsButtons;
            uxButtonIFCCancel.Enabled = ShowParmsButtons;
        }

        /// <summary>
        /// Controls only the actions that need a loaded dataset: opening parameters and writing to
        /// the device or a file.
        /// </summary>
        private void ShowButtonsAfterNovramLoad(bool ShowButtons)
        {
            uxButtonIFCParms.Enabled = ShowButtons;
            uxButtonIFCWriteToIFC.Enabled = ShowButtons;
            uxButtonIFCWriteToFile.Enabled = ShowButtons;
        }

        /// <summary>
        /// Sends ColdStart over USB and reports the result.
        /// </summary>
        private void uxButtonResetIFC_Click(object sender, EventArgs e)
        {
            string txt;
            string title;

            RenvirioGlobal.imousbRet = RenvirioGlobal.imousb.ColdStart();
            if (RenvirioGlobal.imousbRet == UsbRetCode.RET_OK)
            {
                txt = RenvirioGlobal.translator.GetText("MsgBx_IFC_ResetIFC_OK", "@Reset OK!");
                title = RenvirioGlobal.translator.GetText("MsgBx_IFC_ResetIFC", "@Reset IFC");
                MessageBox.Show(txt, title, MessageBoxButtons.OK);
            }
            else
            {
                txt = RenvirioGlobal.translator.GetText("MsgBx_IFC_ResetIFC_NotOK", "@Reset NOT OK!");
                title = RenvirioGlobal.translator.GetText("MsgBx_IFC_ResetIFC", "@Reset IFC");
                MessageBox.Show(txt, title, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Shows the counters form modally and disposes it once it closes.
        /// </summary>
        private void uxButtonIFCCounters_Click(object sender, EventArgs e)
        {
            uxFormIfcCounters counters = new uxFormIfcCounters();
            counters.ShowDialog();
            counters.Dispose();
        }

        /// <summary>
        /// The calculator works in m3/s. Full scale is converted into m3/s for the calculator, and
        /// its result is converted back into the displayed unit, but only when the dialog returns
        /// OK.
        /// </summary>
        private void StartCalculator()
        {
            double val = 0;
            uxFormCalculator calc = new uxFormCalculator();
            val = GetValueFromControl("GEN_full_scale");
            calc.NominalSize = GetValueFromControl("GEN_size_DN");
            CurrentVTUnit = (RenvirioGlobal.VolTimeUnit)GetValueFromComboControl("GEN_volume_unit");
            calc.InputValue = RenvirioGlobal.ConvertVolume(CurrentVTUnit, RenvirioGlobal.VolTimeUnit.VTU_M3S, val);

            if (calc.ShowDialog() == DialogResult.OK)
            {
                val = RenvirioGlobal.ConvertVolume(RenvirioGlobal.VolTimeUnit.VTU_M3S, CurrentVTUnit, calc.InputValue);
                SetValueToControl("GEN_full_scale", val);
            }
        }

        /// <summary>
        /// Scans the 31 rows of ConvFact (93 entries / 3) and returns the first row whose name
        /// matches exactly. If none match, the method returns false and factor and decimals are 0.
        /// </summary>
        private bool FindConvFact(string parm, out double factor, out int decimals)
        {
            factor = 0;
            decimals = 0;
            string param;

            for (int i = 0; i < ConvFact.Length / 3; i++)
            {
                param = ConvFact[i, 0];
                if (param == parm)
                {
                    RenvirioGlobal.StringToDouble(ConvFact[i, 1], out factor);
                    decimals = Convert.ToInt32(ConvFact[i, 2]);
                    return true;
                }
            }
            return false;
        }
        #endregion Private methods
    }
}
