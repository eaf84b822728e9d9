namespace Renvirio.Jaldeto.Tools.Ui.ImoMonitor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    using Renvirio.Common.Ui.Localisation;
    using Renvirio.Jaldeto.Common.Bu.Configuration;
    using Renvirio.Jaldeto.Common.Bu.Imo;

    /// <summary>
    /// State and helpers shared by the screens of the ImoMonitor application: translation, settings,
    /// the IMO device, the NOVRAM dataset of the IFC and the minimum and maximum of the shown data.
    /// </summary>
    public static class RenvirioGlobal
    {
        #region Enums
        /// <summary>
        /// Units of the volume flow: the item ids of GEN_volume_unit in the NOVRAM configuration.
        /// </summary>
        public enum VolTimeUnit
        {
            /// <summary>
            /// The values double as indexes into volumeFactors, so a new unit needs its factor at
            /// the same position in that array.
            /// </summary>
            VTU_M3S = 0,
            VTU_M3MIN = 1,
            VTU_M3H = 2,
            VTU_LS = 3,
            VTU_LMIN = 4,
            VTU_LH = 5,
            VTU_USGPM = 6,
        }

        /// <summary>
        /// Units of the frequency output: the item ids of FRQ_F1_puls_time_volume_2 in the NOVRAM configuration,
        /// pulses per volume unit (0-2) or per time unit (8-10).
        /// </summary>
        public enum PulseTimeVol2
        {
            PM3 = 0,
            PL = 1,
            PUSG = 2,
            /// <summary>
            /// The jump from 2 to 8 follows the item ids, so these values must not be renumbered to
            /// close the gap.
            /// </summary>
            PS = 8,
            PMIN = 9,
            PH = 10,
        }
        #endregion Enums

        #region Fields
        public static UiTranslator translator;
        public static Settings appSettings;
        public static ImoUsbDrvWrapper imousb;
        public static NovramManager novram;
        public static NovramManager.ImoParam novramparm;
        public static Array novramArray;
        public static ImoUsbDrvWrapper.RetCode imousbRet;
        public static NovramManager.RetCode novramRet;
        public static NovramManager.RetCode novramRet1;
        public static NovramManager.IfcTypeDef ifcType;
        public static bool UseDebugLogging;

        /// <summary>
        /// Minimum and maximum of the data shown since the last reset.
        /// </summary>
        public static double minDataValue = double.MaxValue;
        /// <summary>
        /// These start values make the first value checked after a reset both the minimum and the
        /// maximum.
        /// </summary>
        public static double maxDataValue = double.MinValue;

        /// <summary>
        /// Each unit's amount of one m3/s, and each pulse unit's amount of one pulse per m3 or per second.
        /// </summary>
        private static readonly double[] volumeFactors = { 1, 60, 3600, 1000, 60000, 3600000, 15850.32 };
        /// <summary>
        /// Factors are the unit's size in m3 for the volume units and in seconds for the time
        /// units. A key missing here makes a conversion throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<PulseTimeVol2, double> pulseFactors = new Dictionary<PulseTimeVol2, double>
        {
            { PulseTimeVol2.PM3, 1 }, { PulseTimeVol2.PL, 0.001 }, { PulseTimeVol2.PUSG, 0.003785412 },
            { PulseTimeVol2.PS, 1 }, { PulseTimeVol2.PMIN, 60 }, { PulseTimeVol2.PH, 3600 },
        };
        #endregion Fields

        /// <summary>
        /// Reads the configuration, creates the translator and the settings and connects to the IMO.
        /// </summary>
        public static void Init()
        {
            // Init must run before any form is built, because the form constructors call
            // translator.Translate and would otherwise hit a null translator.
            Reader config = new Reader("ImoMonitor");
            translator = new UiTranslator("ImoMonitor", config.GetCommonProperty("UiLanguage"), config.GetCommonPath("LocalisationPath"));
            appSettings = new Settings("ImoMonitor");
            UseDebugLogging = config.GetBoolean("UseDebugLogging");

            imousb = new ImoUsbDrvWrapper();
            imousb.Connect();
            novram = new NovramManager();
            novramparm = new NovramManager.ImoParam();
            novramArray = new byte[232];
            ifcType = NovramManager.IfcTypeDef.NONE;
        }

        /// <summary>
        /// Shows the program name, the IFC type read and the current measurement file in the main window's title.
        /// </summary>
        public static void SetAppTitle()
        {
            string title = Application.ProductName;
            // An enum shows its member name; NONE means no IFC type has been read and leaves the
            // title short.
            if (ifcType != NovramManager.IfcTypeDef.NONE) title += " - " + ifcType;
            // An empty FileName means no measurement file is open; FileName must not be null,
            // since Length is read.
            if (RenvirioFile.FileName.Length > 0) title += " - " + RenvirioFile.FileName;

            // Every open main window gets the title; when none is open, nothing happens.
            foreach (uxFormMain form in Application.OpenForms.OfType<uxFormMain>())
            {
                form.Text = title;
            }
        }

        /// <summary>
        /// The screen definition node of the IFC type read.
        /// </summary>
        public static string GetVType()
        {
            // Gives the enum member's name, so renaming an IfcTypeDef member changes the node that
            // is looked up.
            return ifcType.ToString();
        }

        #region Minimum and maximum
        /// <summary>
        /// Takes the value into the minimum and maximum.
        /// </summary>
        /// <returns>true when the value is a new minimum or maximum</returns>
        public static bool CheckMinMax(double value)
        {
            // Both checks always run, so after a reset the first value sets the minimum and the
            // maximum and returns true. NaN fails both comparisons and is never taken.
            bool changed = false;
            if (value < minDataValue)
            {
                minDataValue = value;
                changed = true;
            }
            if (value > maxDataValue)
            {
                maxDataValue = value;
                changed = true;
            }
            return changed;
        }

        public static void ResetMinMax()
        {
            minDataValue = double.MaxValue;
            maxDataValue = double.MinValue;
        }
        #endregion Minimum and maximum

        #region Numbers
        /// <summary>
        /// Reads a number with a '.' as decimal separator, whatever the culture.
        /// </summary>
        public static bool StringToDouble(string text, out double value)
        {
            return Renvirio.Common.Bu.DraneVo.Double.TryParse(text, out value);
        }

        /// <summary>
        /// Reads the number of a text box; warns and focuses the text box when it holds none.
        /// </summary>
        public static bool CheckTextBoxForDouble(TextBox textBox, out double value)
        {
            if (!StringToDouble(textBox.Text, out value))
            {
                ShowWarningForCtrl(textBox, translator.GetText("MsgBx_NoNumber", "@Please enter a number!"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the whole number of a text box; warns and focuses the text box when it holds none.
        /// </summary>
        public static bool CheckTextBoxForInt(TextBox textBox, out int value)
        {
            // Unlike StringToDouble, this uses the current culture. Decimals and values beyond the
            // Int32 range fail.
            if (!int.TryParse(textBox.Text, out value))
            {
                ShowWarningForCtrl(textBox, translator.GetText("MsgBx_NoWholeNumber", "@Please enter a whole number!"));
                return false;
            }
            return true;
        }

        public static void ShowWarningForCtrl(Control control, string message)
        {
            MessageBox.Show(message, translator.GetText("MsgBx_Warning", "@Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // Focus comes after the modal box is closed, so the user lands on the field to
            // correct.
            control.Focus();
        }
        #endregion Numbers

        #region Units
        public static double ConvertVolume(VolTimeUnit from, VolTimeUnit to, double value)
        {
            // Example: 2 m3/min to l/s is 2 / 60 * 1000 = 33.33. Unit values outside 0 to 6 throw
            // IndexOutOfRangeException.
            return value / volumeFactors[(int)from] * volumeFactors[(int)to];
        }

        public static double ConvertPulseTimeVolume(PulseTimeVol2 from, PulseTimeVol2 to, double value)
        {
            // Meaningful only when both units are per volume or both are per time. Example: 5 per
            // litre is 5 / 0.001 * 1 = 5000 per m3; 2 per second is 2 / 1 * 60 = 120 per minute.
            return value / pulseFactors[from] * pulseFactors[to];
        }
        #endregion Units

        #region IMO measurement
        /// <summary>
        /// Starts a measurement with a FIFO buffer.
        /// </summary>
        /// <returns>true when the IMO started it</returns>
        public static bool imousbStartMeasurement()
        {
            // The buffer type is set before every start, so a start never runs with another type
            // left from earlier.
            imousb.BufferType = ImoUsbDrvWrapper.BufferTypeDef.BUF_FIFO;
            return imousb.StartMeasurement() == ImoUsbDrvWrapper.RetCode.RET_OK;
        }

        public static void imousbStopMeasurement()
        {
            imousb.StopMeasurement();
        }

        /// <summary>
        /// Reads the next sample of the measurement.
        /// </summary>
        /// <returns>true when a sample was read</returns>
        public static bool imousbReadSample(out double raw, out double avg, out int status)
        {
            ImoUsbDrvWrapper.ImoSample sample = new ImoUsbDrvWrapper.ImoSample();
            // The outputs are set even when GetSample fails, so callers must check the return
            // value before using them.
            bool read = imousb.GetSample(ref sample) == ImoUsbDrvWrapper.RetCode.RET_OK;
            raw = sample.FlowAdc;
            avg = sample.FlowTau;
            status = sample.Status;
            return read;
        }
        #endregion IMO measurement
    }
}
