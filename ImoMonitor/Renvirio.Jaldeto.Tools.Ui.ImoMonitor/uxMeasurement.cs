namespace Renvirio.Jaldeto.Tools.Ui.ImoMonitor
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.IO;

    using Renvirio.Jaldeto.Common.Bu.Configuration;

    /// <summary>
    /// Measurement tab control of the ImoMonitor application.
    /// </summary>
    public partial class uxMeasurement : UserControl
    {
        /// <summary>
        /// The type of the measurement.
        /// </summary>
        private MeasType MeasureType = MeasType.mtManual;

        /// <summary>
        /// Measurement count.
        /// </summary>
        private int MeasCount = 0;

        /// <summary>
        /// Number of measurement samples where the NovRamAutoStart condition was met.
        /// </summary>
        private int StartCount = 0;

        /// <summary>
        /// Number of measurement samples where the NovRamAutoStop condition was met.
        /// </summary>
        private int StopCount = 0;
        private int FinishCount = 0;

        /// <summary>
        /// Number of measurement samples for an automatic measurement.
        /// </summary>
        private int maxSamples = 0;

        /// <summary>
        /// Automatic start value.
        /// </summary>
        private double autoStart;
        /// <summary>
        /// Automatic stop value.
        /// </summary>
        private double autoStop;

        /// <summary>
        /// Flag indicating that the application is doing an automatic measurement or is waiting to start.
        /// </summary>
        private bool IsMeasuring = false;

        /// <summary>
        /// Flag indicating that the application is doing an automatic measurement or is waiting to end.
        /// </summary>
        private bool IsFinishing = false;

        /// <summary>
        /// Flag indicating wether or not the application is in demo mode. In demo mode a stream of imo data is read from a text
        /// file to emulate a running imo.
        /// </summary>
        private bool IsDemo = false;

        /// <summary>
        /// Internal field for automatic start. For detecting two consecutive readings above the start value for an automatic
        /// measurement.
        /// </summary>
        private double aStart = double.MinValue;

        /// <summary>
        /// Internal field for automatic stop. For detecting two consecutive readings below the stop value for an automatic
        /// measurement.
        /// </summary>
        private double aStop = double.MaxValue;

        /// <summary>
        /// Stream reader for a file with data to emulate a running imo.
        /// </summary>
        private TextReader demoReader;

        /// <summary>
        /// The data graph.
        /// </summary>
        private Graph grGraph = new Graph();

        /// <summary>
        /// The raw XY-list.
        /// </summary>
        private XYList xyListRaw = new XYList();

        /// <summary>
        /// The Average XY-list.
        /// </summary>
        private XYList xyListAvg = new XYList();

        /// <summary>
        /// The function byte XY-list. Only used when recording a measurement.
        /// </summary>
        private XYList xyListFunctionByte = new XYList();

        /// <summary>
        /// The status byte XY-list. Only used when recording a measurement.
        /// </summary>
        private XYList xyListStatusByte = new XYList();

        /// <summary>
        /// Initializes a new instance of the <see cref="uxMeasurement"/> class.
        /// </summary>
        public uxMeasurement()
        {
            // Dit is het intialisatie deel van het UserControl
            InitializeComponent();

            // Vertaal de controls indien nodig.
            RenvirioGlobal.translator.Translate(this);

            // Lees de opgeslagen instellingen en initialiseer op basis van deze instellingen.
            ReadSettings();
            
            // Initialiseer de grafiek.
            grGraph.dYmin[0] = -0.01;
            // Initial Y range of plus or minus 0.01 and an X window of 3000 samples. CheckValues
            // later overwrites the Y range from the text boxes.
            grGraph.dYmax[0] = 0.01;
            grGraph.dXmin = 0.0;
            grGraph.dXmax = 3000.0;
            RepaintGraph();
        }

        #region Event Handling
        /// <summary>
        /// Click handler of the maximum value label.
        /// </summary>
        /// <param name="sender">The instance firing the event.</param>
        /// <param name="e">A <see cref="System.EventArgs"/> that contains no event data.</param>
        private void uxValueAvg_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Start a new measurement. The graph is reset and made ready for a new graph.
        /// </summary>
        /// <param name="sender">The instance firing the event.</param>
        /// <param name="e">A <see cref="System.EventArgs"/> that contains no event data.</param>
        private void uxButtonStart_Click(object sender, EventArgs e)
        {
            StartMeasurement();
        }

        /// <summary>
        /// Stop the current measurement.
        /// </summary>
        /// <param name="sender">The instance firing the event.</param>
        /// <param name="e">A <see cref="System.EventArgs"/> that contains no event data.</param>
        private void uxButtonStop_Click(object sender, EventArgs e)
        {
            StopMeasurement();
        }

        /// <summary>
        /// Handle the Paint event to redraw the graph when needed.
        /// </summary>
        /// <param name="sender">The instance firing the event.</param>
        /// <param name="e">A <see cref="System.Windows.Forms.PaintEventArgs"/> that contains no event data.</param>
        private void uxPanelGraph_Paint(object sender, PaintEventArgs e)
        {
            if (grGraph != null) RepaintGraph();
        }
        
        /// <summary>
        /// Re-sizing the panel also re-size the graph but needs a repaint.
        /// </summary>
        /// <param name="sender">The instance firing the event.</param>
        /// <param name="e">A <see cref="System.EventArgs"/> that contains no event data.</param>
        private void uxMeasurement_Resize(object sender, EventArgs e)
        {
            if (grGraph != null) RepaintGraph();

            // The graph occupies the complete window, adjust the panel to the new size it occupies.
            uxPanelGraph.Height = Height - 165;
            uxPanelGraph.Width = Width - 30;
        }
        
        /// <summary>
        /// Reading the Demo file.
        /// </summary>
        /// <param name="sender">The instance firing the event.</param>
        /// <param name="e">A <see cref="System.EventArgs"/> that contains no event data.</param>
        private void uxTimerDemo_Tick(object sender, EventArgs e)
        {
            string[] fields = new string[5];

            try
            {
                // In demo mode MeasCount counts timer ticks, including ticks whose line fails to
                // parse.
                MeasCount++;
                // Each demo line holds tab-separated fields: X value, function byte, raw, average
                // and status byte, in that order.
                string line = demoReader.ReadLine();
                fields = line.Split('\t');
                // Demo mode uses the X value from the file, not MeasCount, as the X coordinate.
                xyListFunctionByte.AddPoint(Convert.ToDouble(fields[0]), Convert.ToDouble(fields[1]));
                xyListStatusByte.AddPoint(Convert.ToDouble(fields[0]), Convert.ToDouble(fields[4]));

                // Nieuw datapunt RAW meting verstrekt.
                grGraph.DrawNewPoint(0, Convert.ToDouble(fields[0]), Convert.ToDouble(fields[2]), xyListRaw);

                // Nieuw datapunt AVG meting versterkt.
                grGraph.DrawNewPoint(1, Convert.ToDouble(fields[0]), Convert.ToDouble(fields[3]), xyListAvg);

                // The minimum and maximum follow the raw value only.
                if (RenvirioGlobal.CheckMinMax(Convert.ToDouble(fields[2])))
                {
                    // There is a new maximum and/or minimum value
                    UpdateMinMaxValues();
                }
            }
            catch (Exception)
            {
            }
            UpdateValues(Convert.ToDouble(fields[2]));
        }
                
        /// <summary>
        /// Measurement timer tick to read the available IMO samples.
        /// </summary>
        /// <param name="sender">The instance firing the event.</param>
        /// <param name="e">A <see cref="System.EventArgs"/> that contains no event data.</param>
        private void uxTimerMeas_Tick(object sender, EventArgs e)
        {
            // Haal een meet sample door IMO
            ReadMeasurementData();
        }

        #endregion Event Handling

        #region Radio Buttons
        /// <summary>
        /// Select the manual measurement mode.
        /// </summary>
        /// <param name="sender">The instance firing the event.</param>
        /// <param name="e">A <see cref="System.EventArgs"/> that contains no event data.</param>
        private void uxRadioButtonManual_CheckedChanged(object sender, EventArgs e)
        {
            CheckRadioButtons();
        }
        
        /// <summary>
        /// Select the single measurement mode.
        /// </summary>
        /// <param name="sender">The instance firing the event.</param>
        /// <param name="e">A <see cref="System.EventArgs"/> that contains no event data.</param>
        private void uxRadioButtonSingle_CheckedChanged(object sender, EventArgs e)
        {
            CheckRadioButtons();
        }

        /// <summary>
        /// Select the automatic measurement mode.
        /// </summary>
        /// <param name="sender">The instance firing the event.</param>
        /// <param name="e">A <see cref="System.EventArgs"/> that contains no event data.</param>
        private void uxRadioButtonAutomatic_CheckedChanged(object sender, EventArgs e)
        {
            CheckRadioButtons();
        }

        #endregion Radio Buttons
        
        #region Helper Functions

        /// <summary>
        /// Enable/disable the measurement controls.
        /// </summary>
        private void EnableControls(bool bEnable)
        {
            uxButtonMeasStart.Enabled = bEnable;
            // Stop is always the inverse of Start, so only one of them can be used at a time.
            uxButtonMeasStop.Enabled = !bEnable;
            uxButtonMeasClose.Enabled = bEnable;
            uxRadioButtonMeasAutomatic.Enabled = bEnable;
            uxRadioButtonMeasManual.Enabled = bEnable;
            uxRadioButtonMeasSingle.Enabled = bEnable;
            uxTextBoxAutoStart.Enabled = bEnable;
            uxTextBoxAutoStop.Enabled = bEnable;
            uxTextBoxMaxMeasurements.Enabled = bEnable;
            uxTextBoxFileName.Enabled = bEnable;
        }

        /// <summary>
        /// Enable/disable all radio button related controls.
        /// </summary>
        private void EnableRadioControls(bool bEnable)
        {
            uxTextBoxAutoStart.Enabled = bEnable;
            uxLabelMeasAutoStart.Enabled = bEnable;
            uxTextBoxAutoStop.Enabled = bEnable;
            uxLabelMeasAutoStop.Enabled = bEnable;
            uxTextBoxMaxMeasurements.Enabled = bEnable;
            uxLabelMeasMaxMeasurements.Enabled = bEnable;
        }

        /// <summary>
        /// Repaint the (RAW) graph based on the current data.
        /// </summary>
        private void RepaintGraph()
        {
            // Haal de nieuwe gegevens op.
            InitGraph();

            // Force an immediate repaint of the whole graph.
            grGraph.DrawGraph(0, xyListRaw);
            grGraph.DrawGraph(1, xyListAvg);
        }

        /// <summary>
        /// Initialize the graph data
        /// </summary>
        /// <remarks>
        /// If 'bUseAxis' is set to true, two Y-Axis are shown. One on the left-side of the graph, the other of
        /// the right-side of the graph.
        /// </remarks>
        private void InitGraph()
        {
            // Naam, paneel en X-as instellingen.
            grGraph.szLabel = RenvirioGlobal.translator.GetText("Grph_Meas_Name", "@Name of the graph");
            // The panel is assigned on every call so the graph follows the panel's current size
            // after a resize.
            grGraph.grPanel = uxPanelGraph;
            grGraph.nXNumbers = 5;
            grGraph.nXTicks = 2;
            grGraph.nXdecimals = 0;
            grGraph.dXgrid = 250.0;
            grGraph.szXLabel = RenvirioGlobal.translator.GetText("Grph_Meas_Samples", "@Samples");
            grGraph.szXUnit = "";

            // Left Y-axis --------------
            int i = 0;
            grGraph.bUseAxis[i] = true;
            grGraph.nYNumbers[i] = 0;
            grGraph.nYTicks[i] = 1;
            grGraph.YColor[i] = Color.Red;
            grGraph.nYdecimals[i] = 0;
            grGraph.szYLabel[i] = RenvirioGlobal.translator.GetText("Grph_Meas_Raw", "@Raw");
            grGraph.szYUnit[i] = "m3/s";
            grGraph.pointType[i] = Graph.PointType.tpLine;

            // Right Y-axis --------------
            i = 1;
            grGraph.bUseAxis[i] = true;
            // The right axis copies the left Y range, so raw and average share one scale.
            // CheckValues sets that range in index 0.
            grGraph.dYmin[i] = grGraph.dYmin[0];
            grGraph.dYmax[i] = grGraph.dYmax[0];
            grGraph.nYNumbers[i] = 11;
            grGraph.nYTicks[i] = 2;
            grGraph.YColor[i] = Color.Green;
            grGraph.nYdecimals[i] = 0;
            grGraph.szYLabel[i] = RenvirioGlobal.translator.GetText("Grph_Meas_Avg", "@Avg");
            grGraph.szYUnit[i] = "m3/s";
            grGraph.pointType[i] = Graph.PointType.tpLine;

            // do final initializations and check for errors
            grGraph.InitGraph();
        }

        /// <summary>
        /// The form is resized or new data is handed over so we need to update the display.
        /// </summary>
        /// <param name="raw">The raw measurement.</param>
        private void UpdateValues(double raw)
        {
            uxValueMeasNr.Text = MeasCount.ToString();
            uxValueMeas.Text = raw.ToString();
        }

        /// <summary>
        /// The form is resized or new data is handed over so we need to update the display.        
        /// </summary>
        private void UpdateMinMaxValues()
        {
            uxValueMin.Text = RenvirioGlobal.minDataValue.ToString();
            uxValueMax.Text = RenvirioGlobal.maxDataValue.ToString();
        }

        /// <summary>
        /// Enable the threshold controls for the single and automatic modes, disable them for the manual mode.
        /// </summary>
        private void CheckRadioButtons()
        {
            // Manual mode uses no thresholds or sample limit, so those fields are disabled.
            if (uxRadioButtonMeasManual.Checked) {
                EnableRadioControls(false);
            }
            if (uxRadioButtonMeasSingle.Checked) {
                EnableRadioControls(true);
            }
            if (uxRadioButtonMeasAutomatic.Checked) {
                EnableRadioControls(true);
            }
        }

        /// <summary>
        /// Initialize the graph settings and retrieve the previous saved settings.
        /// </summary>
        private void ReadSettings()
        {
            // Create a settings instance specifying the application specific settings file.
            RenvirioGlobal.appSettings = new Settings("ImoMonitor");

            // Fill the UI with the values that were read from the settings file.
            uxRadioButtonMeasManual.Checked = RenvirioGlobal.appSettings.GetBoolean("Measurement_Manual", true);
            // Setting Checked on a WinForms radio button unchecks its siblings in the same
            // container. If several stored flags are true, the last one set wins.
            uxRadioButtonMeasSingle.Checked = RenvirioGlobal.appSettings.GetBoolean("Measurement_Single", false);
            uxRadioButtonMeasAutomatic.Checked = RenvirioGlobal.appSettings.GetBoolean("Measurement_Automatic", false);
            // Defaults are kept as text and only parsed by CheckValues when a measurement starts
            // or the graph settings are applied.
            uxTextBoxFileName.Text = RenvirioGlobal.appSettings.GetProperty("Measurement_FileName", "ImoMeas");
            uxTextBoxAutoStart.Text = RenvirioGlobal.appSettings.GetProperty("Measurement_AutoStart", "0.002");
            uxTextBoxAutoStop.Text = RenvirioGlobal.appSettings.GetProperty("Measurement_AutoStop", "0.001");
            uxTextBoxMaxMeasurements.Text = RenvirioGlobal.appSettings.GetProperty("Measurement_MaxSamples", "5000");
            uxTextBoxMeasurementYmin.Text = RenvirioGlobal.appSettings.GetProperty("Measurement_Ymin", "-1");
            uxTextBoxMeasurementYmax.Text = RenvirioGlobal.appSettings.GetProperty("Measurement_Ymax", "1");
        }

        /// <summary>
        /// Write the settings made in the UI to the settings file.
        /// </summary>
        public void WriteSettings()
        {
            // The text box contents are stored as typed, whether or not they passed validation.
            RenvirioGlobal.appSettings.SetBoolean("Measurement_Manual", uxRadioButtonMeasManual.Checked);
            RenvirioGlobal.appSettings.SetBoolean("Measurement_Single", uxRadioButtonMeasSingle.Checked);
            RenvirioGlobal.appSettings.SetBoolean("Measurement_Automatic", uxRadioButtonMeasAutomatic.Checked);
            RenvirioGlobal.appSettings.SetProperty("Measurement_FileName", uxTextBoxFileName.Text);
            RenvirioGlobal.appSettings.SetProperty("Measurement_AutoStart", uxTextBoxAutoStart.Text);
            RenvirioGlobal.appSettings.SetProperty("Measurement_AutoStop", uxTextBoxAutoStop.Text);
            RenvirioGlobal.appSettings.SetProperty("Measurement_MaxSamples", uxTextBoxMaxMeasurements.Text);
            RenvirioGlobal.appSettings.SetProperty("Measurement_Ymin", uxTextBoxMeasurementYmin.Text);
            RenvirioGlobal.appSettings.SetProperty("Measurement_Ymax", uxTextBoxMeasurementYmax.Text);
        }

        /// <summary>
        /// Called by the measurement timer to read all samples that are available.
        /// </summary>
        private void ReadMeasurementData()
        {
            bool bPlotPoint;

            // Values that are read from the usb (from Imo)
            bool bIsNewData = false;
            double raw = 0;
            double avg = 0;
            // imousbReadSample supplies no function byte, so every live sample records -1 in the
            // function byte list.
            double functionByte = -1;
            int statusByte = 0;

            // Drains every sample the device has buffered on each timer tick. The loop ends only
            // when imousbReadSample reports no new data, or when a single measurement is stopped.
            while (true)
            {
                bPlotPoint = false;

                // Haal de actuele IMO gegevens op deze CPU cyclus
                bIsNewData = RenvirioGlobal.imousbReadSample(out raw, out avg, out statusByte);

                // Is er een nieuwe meting ontvangen?
                if (bIsNewData) {
                    // Manual mode records every sample, with no start or stop condition.
                    if (MeasureType == MeasType.mtManual) bPlotPoint = true;
                    if ((MeasureType == MeasType.mtSingle) || (MeasureType == MeasType.mtAuto)) {
                        // Tot de start van een measurement worden de datapunten alleen gelezen
                        // voor de sensor converter om op een stabiele situatie te komen.
                        if (!IsMeasuring) {
                            // Before the start condition, readings are shown on screen but not
                            // recorded, so the sensor converter can settle.
                            UpdateValues(raw);

                            // Auto start, wacht tot aan start voorwaarde is voldaan.
                            if (raw > autoStart) {
                                // Start detection: a reading above autoStart counts only if it is
                                // not lower than the previous counted reading. A drop, even one
                                // still above autoStart, clears the count. Example with autoStart
                                // 0.002: 0.003 then 0.004 gives StartCount 1, then 2, and the
                                // measurement starts. 0.003 then 0.0025 resets the count to 0.
                                if (raw >= aStart) {
                                    // Waarde is nogmaals gelijk of hoger dan de start waarde.
                                    StartCount++;
                                    aStart = raw;
                                }
                                else {
                                    // Waarde is gedaald onder de start waarde, reset de teller.
                                    StartCount = 0;
                                    // MinValue makes the next reading above autoStart count as a
                                    // new first reading.
                                    aStart = double.MinValue;
                                }
                                // Check if we have two reading higher than the start value,
                                if (StartCount >= 2) {
                                    System.Console.Beep();
                                    IsMeasuring = true;
                                    bPlotPoint = true;
                                }
                            }
                        }
                        // This is not an else of the block above. The sample that set IsMeasuring
                        // is checked against the stop condition in the same pass. autoStart must
                        // exceed autoStop, so that sample always lands in the reset branch below.
                        if (IsMeasuring) {
                            if (IsFinishing) {
                                bPlotPoint = true;
                                FinishCount++;
                            }
                            else {
                                bPlotPoint = true;
                                if (raw < autoStop) {
                                    // Stop detection mirrors start detection. Readings below
                                    // autoStop must not rise. Example with autoStop 0.001: 0.0008
                                    // then 0.0005 gives StopCount 2 and enters the finishing
                                    // phase.
                                    if (raw <= aStop) {
                                        // Waarde is nogmaals gelijk of onder de stop waarde.
                                        StopCount++;
                                        aStop = raw;
                                    }
                                    else {
                                        // Waarde is weer opgeklommen tot boven de stop waarde, reset de teller.
                                        StopCount = 0;
                                        // MaxValue makes the next reading below autoStop count as
                                        // a new first reading.
                                        aStop = double.MaxValue;
                                    }
                                    // Wacht met stoppen metingen tot een aantal samples achter elkaar de stop waarde onderschreven.
                                    if (StopCount >= 2) {
                                        System.Console.Beep();
                                        // After the stop condition, recording goes on in the
                                        // finishing phase until FinishCount reaches 100 more
                                        // plotted samples.
                                        IsFinishing = true;
                                        FinishCount = 0;
                                    }
                                }
                                else {
                                    // A reading at or above autoStop breaks the stop run
                                    // completely.
                                    StopCount = 0;
                                    aStop = double.MaxValue;
                                }
                            }
                        }
                    }

                    // De meting vereist het tonen van de waarde.
                    if (bPlotPoint) {
                        // MeasCount is the X coordinate. It counts only plotted samples, so
                        // samples read while waiting for the start condition take no X position.
                        MeasCount++;

                        // Verschaf het nieuwe datapunt RAW meting.
                        xyListRaw.AddPoint(MeasCount, raw);

                        // Verschaf het nieuwe datapunt AVG meting.
                        xyListAvg.AddPoint(MeasCount, avg);

                        // Verschaf het nieuwe datapunt functie byte.
                        xyListFunctionByte.AddPoint(MeasCount, functionByte);

                        // Verschaf het nieuwe datapunt status byte.
                        xyListStatusByte.AddPoint(MeasCount, statusByte);

                        if (RenvirioGlobal.CheckMinMax(raw)) UpdateMinMaxValues();

                        // Update the screen every now and then.
                        if ((MeasCount % 10) == 0) {
                            // Toon de laatste meetwaarde.
                            UpdateValues(raw);

                            // Nieuw datapunt RAW meting verstrekt.
                            grGraph.DrawNewGraph(0, xyListRaw);

                            // Nieuw datapunt AVG meting versterkt.
                            grGraph.DrawNewGraph(1, xyListAvg);
                        }

                        // If we ran out of pixels, we move the whole graph to the left and continue.
                        if (MeasCount > grGraph.dXmax) {
                            // Force an immediate repaint of the whole graph.
                            grGraph.PageRight(MeasCount);
                            // PageRight shifts the X window. The whole graph must then be redrawn,
                            // because incremental drawing only adds to the existing picture.
                            RepaintGraph();
                        }

                        // The sample limit ends a single measurement even if the stop condition
                        // was never met. Return is needed so no further samples are drained after
                        // the timer is stopped. In automatic mode the same limit saves and
                        // restarts instead.
                        if ((MeasCount >= maxSamples) && MeasureType == MeasType.mtSingle) {
                            StopMeasurement();
                            return;
                        }
                        
                        // if in the middle of a measurement : stop and save it
                        if ((MeasCount >= maxSamples) && MeasureType == MeasType.mtAuto) {
                            // Save the data to a file.
                            RenvirioFile.SaveDataListToFile(xyListRaw, xyListAvg, xyListFunctionByte, xyListStatusByte);

                            // Start a new measurement.
                            StartMeasurement();
                        }
                    }

                    // End of the measurement.
                    if (FinishCount >= 100) {
                        // Deze measurement is klaar
                        IsMeasuring = false;

                        // Reached 100 samples after the stop condition. Manual mode never gets
                        // here, because IsFinishing is only set for single and automatic modes.
                        if (MeasureType == MeasType.mtSingle) {
                            StopMeasurement();
                            return;
                        }
                        // Automatic mode saves without asking and rearms itself. The loop keeps
                        // draining samples, and the next one is treated as waiting for the start
                        // condition.
                        if (MeasureType == MeasType.mtAuto) {
                            // Save the data to a file.
                            RenvirioFile.SaveDataListToFile(xyListRaw, xyListAvg, xyListFunctionByte, xyListStatusByte);

                            // Start a new measurement.
                            StartMeasurement();
                        }
                    }
                }
                else return;
            }
        }

        /// <summary>
        /// Start a new measurement. The graph is reset and made ready for a new graph.
        /// </summary>
        private void StartMeasurement()
        {
            // CheckValues also loads autoStart, autoStop, maxSamples and the Y range. A failure
            // leaves the running state and graph untouched.
            if (!CheckValues()) return;

            // Set the name of the file the measurement is stored in.
            if (!RenvirioFile.SetFileName(uxTextBoxFileName.Text))
                return;

            RenvirioGlobal.SetAppTitle();

            // Tear down the current graph
            xyListRaw.Clear();
            xyListAvg.Clear();
            xyListFunctionByte.Clear();
            xyListStatusByte.Clear();
            // Puts back the initial 0 to 3000 sample window, which PageRight may have shifted
            // during the previous run.
            grGraph.dXmin = 0.0;
            grGraph.dXmax = 3000.0;

            // Setup the new graph
            InitGraph();

            // Initialize the mode parameters
            if (uxRadioButtonMeasManual.Checked) {
                IsMeasuring = true;
                MeasureType = MeasType.mtManual;
            }
            if (uxRadioButtonMeasSingle.Checked) {
                IsMeasuring = false;
                MeasureType = MeasType.mtSingle;
            }
            if (uxRadioButtonMeasAutomatic.Checked) {
                IsMeasuring = false;
                MeasureType = MeasType.mtAuto;
            }

            // We start a measurement so disable the start button to prevent mis actions..
            EnableControls(false);

            // Count the measurements.
            MeasCount = 0;
            StartCount = 0;
            StopCount = 0;
            FinishCount = 0;

            // Reset the algorithm variables.
            aStart = Double.MinValue;
            aStop = Double.MaxValue;

            // Reset the minimum and maximum values.
            RenvirioGlobal.ResetMinMax();

            // Initialize the instance variables.
            IsMeasuring = false;
            // Both flags start cleared here for every mode.
            IsFinishing = false;

            // Start the actual measurement.
            if (IsDemo) {
                // Closes the reader of a previous run before reopening the demo file, which is
                // read from the current working directory.
                if (demoReader != null) demoReader.Close();
                demoReader = new StreamReader("Demo.txt");
                uxTimerDemo.Enabled = true;
            }
            else {
                // The device is started before the timer is enabled, so the first tick can already
                // find samples.
                RenvirioGlobal.imousbStartMeasurement();
                uxTimerMeas.Enabled = true;
            }
        }
        
        /// <summary>
        /// Stop the current measurement.
        /// </summary>
        private void StopMeasurement()
        {
            // The measurement stops so enable the start button again.
            EnableControls(true);

            // Stop the timer that is sampling the measurements.
            if (IsDemo) {
                uxTimerDemo.Enabled = false;
            }
            else {
                // StopMeasurement is also called from inside ReadMeasurementData, so turning off
                // the timer here stops further ticks.
                RenvirioGlobal.imousbStopMeasurement();
                uxTimerMeas.Enabled = false;
            }

            // If there is new data, ask the user if she may store the data.
            if (xyListRaw.Count > 0) {
                // The save question is only asked when something was recorded.
                string msg = RenvirioGlobal.translator.GetText("MsgBx_MeasurementSaveYesNo", "@Save measurement?");
                string cap = RenvirioGlobal.translator.GetText("MsgBx_MeasurementSaveYesNoTitle", "@Save");

                // The message box is modal. Sampling is already stopped, so no ticks are processed
                // while it is open.
                if (MessageBox.Show(msg, cap, MessageBoxButtons.YesNo) == DialogResult.Yes) {
                    // Save the data to a file.
                    RenvirioFile.SaveDataListToFile(xyListRaw, xyListAvg, xyListFunctionByte, xyListStatusByte);

                    msg = RenvirioGlobal.translator.GetText("MsgBx_MeasurementFinished", "@Measurement finished and saved!");
                    MessageBox.Show(msg);
                }
            }
        }

        /// <summary>
        /// Loaded.
        /// </summary>
        /// <param name="sender">The instance firing the event.</param>
        /// <param name="e">A <see cref="System.EventArgs"/> that contains no event data.</param>
        private void uxMeasurement_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Enter for the graph settings group box.
        /// </summary>
        /// <param name="sender">The instance firing the event.</param>
        /// <param name="e">A <see cref="System.EventArgs"/> that contains no event data.</param>
        private void uxGroupBoxGraphSettingsMeasurement_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Apply the graph settings. The graph will be repainted with the new settings.
        /// </summary>
        /// <param name="sender">The instance firing the event.</param>
        /// <param name="e">A <see cref="System.EventArgs"/> that contains no event data.</param>
        private void uxButtonMeasurementApplyGraphSettings_Click(object sender, EventArgs e)
        {
            // The repaint runs even when validation fails. It then uses the previous Y range.
            CheckValues();
            RepaintGraph();
        }

        /// <summary>
        /// Reset the minimum and maximum values so that in a new measurement new minimum and maximum values will be
        /// determined.
        /// </summary>
        /// <param name="sender">The instance firing the event.</param>
        /// <param name="e">A <see cref="System.EventArgs"/> that contains no event data.</param>
        private void uxButtonMeasurementResetMinMax_Click(object sender, EventArgs e)
        {
            // Starting from MaxValue and MinValue (the most negative double) makes the first value
            // checked become both minimum and maximum.
            RenvirioGlobal.minDataValue = double.MaxValue;
            RenvirioGlobal.maxDataValue = double.MinValue;
        }
        
        /// <summary>
        /// Close the measurement tab and return to the menu.
        /// </summary>
        /// <param name="sender">The instance firing the event.</param>
        /// <param name="e">A <see cref="System.EventArgs"/> that contains no event data.</param>
        private void uxButtonMeasurementClose_Click(object sender, EventArgs e)
        {
            this.Hide();
            // Find searches the parent's whole control tree. The menu is disabled while this tab
            // is open and is re-enabled here.
            Control[] ctrls = this.Parent.Controls.Find("uxMenuMain", true);
            ctrls[0].Enabled = true;
        }

        /// <summary>
        /// Check if the input fields contain valid values.
        /// </summary>
        /// <remarks>
        /// Ymin and Ymax must not be the same value.
        /// </remarks>
        private bool CheckValues()
        {
            double d_min = 0.0, d_max = 0.0;

            if (!RenvirioGlobal.CheckTextBoxForDouble(uxTextBoxAutoStart, out autoStart)) return false;
            if (!RenvirioGlobal.CheckTextBoxForDouble(uxTextBoxAutoStop, out autoStop)) return false;
            // maxSamples must be at least 50.
            if (!RenvirioGlobal.CheckTextBoxForInt(uxTextBoxMaxMeasurements, out maxSamples)) return false;
            if (!RenvirioGlobal.CheckTextBoxForDouble(uxTextBoxMeasurementYmin, out d_min)) return false;
            if (!RenvirioGlobal.CheckTextBoxForDouble(uxTextBoxMeasurementYmax, out d_max)) return false;

            // There is a lower limit on the number of samples
            if (maxSamples < 50) {
                string szMsg = RenvirioGlobal.translator.GetText("MsgBx_Measurement_MaxSamples", "@Number of samples must be > 50!");
                RenvirioGlobal.ShowWarningForCtrl(uxTextBoxMaxMeasurements, szMsg);
                return false;
            }

            // Start and stop thresholds are only compared outside manual mode, because manual mode
            // ignores them.
            if (!uxRadioButtonMeasManual.Checked) {
                // The auto start value must be larger than the auto stop value.

                if (autoStart <= autoStop) {
                    string szMsg = RenvirioGlobal.translator.GetText("MsgBx_Measurement_StartStop", "@Start value must be greater than the stop value!");
                    RenvirioGlobal.ShowWarningForCtrl(uxTextBoxAutoStart, szMsg);
                    return false;
                }
            }

            // Ymin and Ymax must not be the same.
            if (d_min == d_max) {
                string szMsg = RenvirioGlobal.translator.GetText("MsgBx_Measurement_YminYmax", "@Ymin and Ymax can NOT be the same value!");
                RenvirioGlobal.ShowWarningForCtrl(uxTextBoxMeasurementYmax, szMsg);
                return false;
            }
            else {
                // The Y range is applied only when every field is valid. Ymin above Ymax is
                // accepted; only equal values are rejected.
                grGraph.dYmin[0] = d_min;
                grGraph.dYmax[0] = d_max;
                return true;
            }
        }
        #endregion Helper Functions

        /// <summary>
        /// The measurement modes.
        /// </summary>
        private enum MeasType
        {
            /// <summary>
            /// The numeric values are fixed explicitly for each mode.
            /// </summary>
            mtManual = 0,
            mtSingle = 1,
            mtAuto = 2,
        }
    }
}
