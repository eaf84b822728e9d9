/*
 * Runs a live flow measurement as a user control: raw samples are plotted in the upper panel and,
 * after each full block of samples, a bell curve computed from their spread is drawn in the lower
 * panel. Start validates the text boxes through CheckValues, which copies the limits into the two
 * Graph objects, then clears the data and turns on the timer. Each timer tick either reads a batch
 * of lines from a demo file or drains all pending samples from the device, updating running sums.
 * Settings are loaded from the application settings at construction and written back only when
 * WriteSettings is called.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Renvirio.Common.Ui.ErrorHandling;
using Renvirio.Jaldeto.Common.Ui.SensorConverterSettings;

namespace Renvirio.Jaldeto.Tools.Ui.ImoMonitor
{
    public partial class uxMeasurementGauss : UserControl
    {
        /// <summary>
        /// The upper graph plots raw samples against sample count; its dXmax also sets the block
        /// length after which the bell curve is redrawn and the counters reset.
        /// </summary>
        Graph flowGraph = new Graph();
        Graph gaussGraph = new Graph();
        /// <summary>
        /// Raw points of the current block; cleared at start and whenever a block completes.
        /// </summary>
        XYList xyListRaw = new XYList();
        XYList xyListGauss = new XYList();

        bool IsDemo = false;
        TextReader demoReader;
        /// <summary>
        /// Running state of the current block: MeasCount counts samples, MeasSum sums raw values
        /// and EpsilonSum sums squared deviations from the running mean. These three are reset
        /// together, while GaussSpread keeps its last computed value and GaussSteps is set only by
        /// CheckValues.
        /// </summary>
        int MeasCount = 0;
        int GaussSteps = 0;
        double MeasSum = 0;
        double EpsilonSum = 0;
        double GaussSpread = 0;

        private enum Warning
        {
            Show,
            Hide,
        };

        /// <summary>
        /// InitializeComponent must run first because translation, ReadSettings and SetToolTips all
        /// touch the designer controls. The graph limits set here equal the settings defaults (1000
        /// samples, ±0.0001, width 0.01), so the empty graphs match the default text box values
        /// until a Start applies the actual ones.
        /// </summary>
        public uxMeasurementGauss()
        {
            InitializeComponent();
            RenvirioGlobal.translator.Translate(this);
            ReadSettings();
            SetToolTips(true);

            flowGraph.dXmax = 1000;
            flowGraph.dYmin[0] = -0.0001;
            flowGraph.dYmax[0] = 0.0001;
            gaussGraph.dXmin = -0.01;
            gaussGraph.dXmax = 0.01;

            RepaintFlowGraph();
            RepaintGaussGraph();
        }

        private void RepaintFlowGraph()
        {
            InitFlowGraph();
            flowGraph.DrawGraph(0, xyListRaw);
        }

        private void RepaintGaussGraph()
        {
            InitGaussGraph();
            gaussGraph.DrawGraph(0, xyListGauss);
        }

        /// <summary>
        /// Rebuilds all flow graph settings except dXmax and the axis 0 Y range, which come from
        /// the constructor or CheckValues. Axis 1 copies axis 0's limits, so it follows any new Y
        /// range on the next repaint.
        /// </summary>
        private void InitFlowGraph()
        {
            flowGraph.szLabel = RenvirioGlobal.translator.GetText("Grph_Gauss_Flow_Name", "@Flow");
            flowGraph.grPanel = uxPanelFlow;
            flowGraph.nXNumbers = 5;
            flowGraph.nXTicks = 4;
            flowGraph.nXdecimals = 0;
            flowGraph.dXmin = 0;
            flowGraph.szXLabel = RenvirioGlobal.translator.GetText("Grph_Gauss_Flow_Samples", "@Samples");
            flowGraph.szXUnit = "";

            int axis = 0;
            flowGraph.bUseAxis[axis] = true;
            flowGraph.nYNumbers[axis] = 0;
            flowGraph.nYTicks[axis] = 1;
            flowGraph.YColor[axis] = Color.Red;
            flowGraph.nYdecimals[axis] = 0;
            flowGraph.szYLabel[axis] = RenvirioGlobal.translator.GetText("Grph_Gauss_Flow_Raw", "@Raw");
            flowGraph.szYUnit[axis] = "m3/s";
            flowGraph.pointType[axis] = Graph.PointType.tpLine;

            axis = 1;
            flowGraph.bUseAxis[axis] = true;
            flowGraph.dYmin[axis] = flowGraph.dYmin[0];
            flowGraph.dYmax[axis] = flowGraph.dYmax[0];
            flowGraph.nYNumbers[axis] = 11;
            flowGraph.nYTicks[axis] = 2;
            flowGraph.YColor[axis] = Color.Green;
            flowGraph.nYdecimals[axis] = 0;
            flowGraph.szYLabel[axis] = "";
            flowGraph.szYUnit[axis] = "";
            flowGraph.pointType[axis] = Graph.PointType.tpLine;

            flowGraph.InitGraph();
        }

        /// <summary>
        /// The X range is left to CheckValues. The Y range is fixed at 0 to 1, which holds every
        /// value DrawGaussGraph computes, since it yields either 0 or exp of a non-positive number.
        /// </summary>
        private void InitGaussGraph()
        {
            gaussGraph.szLabel = RenvirioGlobal.translator.GetText("Grph_Gauss_Gauss_Name", "@Gauss");
            gaussGraph.grPanel = uxPanelGauss;
            gaussGraph.nXNumbers = 5;
            gaussGraph.nXTicks = 4;
            gaussGraph.nXdecimals = 0;
            gaussGraph.szXLabel = RenvirioGlobal.translator.GetText("Grph_Gauss_Gauss_Samples", "@Samples");
            gaussGraph.szXUnit = "";

            int axis = 0;
            gaussGraph.bUseAxis[axis] = true;
            gaussGraph.dYmin[axis] = 0;
            gaussGraph.dYmax[axis] = 1;
            gaussGraph.nYNumbers[axis] = 3;
            gaussGraph.nYTicks[axis] = 1;
            gaussGraph.YColor[axis] = Color.Red;
            gaussGraph.nYdecimals[axis] = 0;
            gaussGraph.szYLabel[axis] = "";
            gaussGraph.szYUnit[axis] = "";
            gaussGraph.pointType[axis] = Graph.PointType.tpLine;

            gaussGraph.InitGraph();
        }
        
        /// <summary>
        /// Every paint reinitialises and redraws the whole graph from the stored points.
        /// </summary>
        private void uxPanelFlow_Paint(object sender, PaintEventArgs e)
        {
            if (flowGraph != null) RepaintFlowGraph();
        }

        /// <summary>
        /// The panel height tracks half the control height minus 20 pixels; for a 432 pixel high
        /// control that is 196.
        /// </summary>
        private void uxPanelFlow_Resize(object sender, EventArgs e)
        {
            if (flowGraph != null) RepaintFlowGraph();
            uxPanelFlow.Height = this.Height / 2 - 20;
        }

        private void uxPanelGauss_Paint(object sender, PaintEventArgs e)
        {
            if (gaussGraph != null) RepaintGaussGraph();
        }

        /// <summary>
        /// Keeps the lower panel 13 pixels below the upper one and the same height, so the two
        /// panels split the control vertically.
        /// </summary>
        private void uxPanelGauss_Resize(object sender, EventArgs e)
        {
            if (gaussGraph != null) RepaintGaussGraph();
            uxPanelGauss.Top = uxPanelFlow.Bottom + 13;
            uxPanelGauss.Height = this.Height / 2 - 20;
        }
        
        /// <summary>
        /// Fills the text boxes from stored settings, falling back to the listed defaults; nothing
        /// is validated or applied to the graphs here.
        /// </summary>
        private void ReadSettings() 
        {
            uxTextBoxMaxSamples.Text = RenvirioGlobal.appSettings.GetProperty("Measurement_Gauss_MaxSamples", "1000");
            uxTextBoxYmin.Text = RenvirioGlobal.appSettings.GetProperty("Measurement_Gauss_Ymin", "-0.0001");
            uxTextBoxYmax.Text = RenvirioGlobal.appSettings.GetProperty("Measurement_Gauss_Ymax", "0.0001");
            uxTextBoxGaussWidth.Text = RenvirioGlobal.appSettings.GetProperty("Measurement_Gauss_GaussWidth", "0.01");
            uxTextBoxGaussSteps.Text = RenvirioGlobal.appSettings.GetProperty("Measurement_Gauss_GaussSteps", "20");            
        }

        /// <summary>
        /// Stores the text box contents unvalidated under the same keys ReadSettings reads.
        /// </summary>
        public void WriteSettings()
        {
            RenvirioGlobal.appSettings.SetProperty("Measurement_Gauss_MaxSamples", uxTextBoxMaxSamples.Text);
            RenvirioGlobal.appSettings.SetProperty("Measurement_Gauss_Ymin", uxTextBoxYmin.Text);
            RenvirioGlobal.appSettings.SetProperty("Measurement_Gauss_Ymax", uxTextBoxYmax.Text);
            RenvirioGlobal.appSettings.SetProperty("Measurement_Gauss_GaussWidth", uxTextBoxGaussWidth.Text);
            RenvirioGlobal.appSettings.SetProperty("Measurement_Gauss_GaussSteps", uxTextBoxGaussSteps.Text);
        }

        /// <summary>
        /// false puts the control in its running state: Start becomes Restart, Stop is enabled and
        /// Close is disabled; true restores the idle state.
        /// </summary>
        private void EnableControls(bool bEnable)
        {
            SetToolTips(bEnable);
            if(!bEnable)
                uxButtonGaussStart.Text = RenvirioGlobal.translator.GetText("Btn_MeasGauss_ReStart", "@Restart");
            else
                uxButtonGaussStart.Text = RenvirioGlobal.translator.GetText("uxButtonStart", "@Start");
                
            uxButtonGaussStop.Enabled = !bEnable;
            uxButtonGaussClose.Enabled = bEnable;
        }

        private void uxButtonStart_Click(object sender, EventArgs e)
        {
            StartMeasurement();
        }
                        
        private void uxButtonStop_Click(object sender, EventArgs e)
        {
            StopMeasurement();
        }
        
        /// <summary>
        /// The tooltip follows the same running (false) or idle (true) state as EnableControls.
        /// </summary>
        private void SetToolTips(bool bEnable)
        {
            if (!bEnable)
                uxToolTip.SetToolTip(this.uxButtonGaussStart, RenvirioGlobal.translator.GetText("Btn_MeasGauss_ReStart_tt", "@Restart the measurement with the new settings"));
            else
                uxToolTip.SetToolTip(this.uxButtonGaussStart, RenvirioGlobal.translator.GetText("Btn_MeasGauss_Start_tt", "@Start the measurement"));
        }
        
        /// <summary>
        /// On validation failure nothing changes and a measurement already running continues.
        /// Otherwise the graphs are reinitialised with the new limits and the block state cleared,
        /// so pressing Restart while running starts a fresh block with the new settings. In demo
        /// mode any previous reader is closed before DemoGauss.txt is reopened from its start,
        /// relative to the current directory.
        /// </summary>
        private void StartMeasurement()
        {
            if (!CheckValues()) return;

            InitFlowGraph();
            InitGaussGraph();
            xyListRaw.Clear();
            xyListGauss.Clear();
            MeasCount = 0;
            MeasSum = 0;
            EpsilonSum = 0;
            EnableControls(false);
            uxTimer.Enabled = true;

            if (IsDemo)
            {
                if (demoReader != null) demoReader.Close();
                demoReader = new StreamReader("DemoGauss.txt");
            }
            else
            {
                RenvirioGlobal.imousbStartMeasurement();
                uxTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Turns the timer off so no further ticks read data; the plotted points stay visible until
        /// the next start.
        /// </summary>
        private void StopMeasurement()
        {
            EnableControls(true);
            uxTimer.Enabled = false;

            if (IsDemo)
            {
                demoReader.Close();
            }
            else
            {
                RenvirioGlobal.imousbStopMeasurement();
            }
        }
        
        /// <summary>
        /// Runs every 500 ms while the timer is enabled.
        /// </summary>
        private void uxTimer_Tick(object sender, EventArgs e)
        {
            string[] items = new string[5];

            if (IsDemo)
            {
                try
                {
                    string s;
                    // Reads up to 25 tab-separated lines per tick, using column 0 as X and column
                    // 2 as Y after commas are turned into points. MeasCount is raised before each
                    // read, and any exception, including the one from reading past the end of the
                    // file, ends the batch silently.
                    for (int ii = 0; ii <= 24; ii++)
                    {
                        MeasCount++;
                        s = demoReader.ReadLine().Replace(',','.');
                        items = s.Split('\t');
                        xyListRaw.AddPoint(Convert.ToDouble(items[0]), Convert.ToDouble(items[2]));
                    }
                }
                catch (Exception)
                {
                }
            }
            else ReadMeasurementData();

            // Redraws the flow graph only when the count is a multiple of 25, e.g. after 25, 50 or
            // 75 samples.
            if (decimal.Remainder(MeasCount, 25) == 0)
                flowGraph.DrawNewGraph(0, xyListRaw);
        }

        /// <summary>
        /// Drains every sample the device has ready in one call, leaving the loop as soon as
        /// imousbReadSample returns false.
        /// </summary>
        private void ReadMeasurementData()
        {
            bool bResult = false;
            double raw = 0;
            double norm = 0;
            double epsilon = 0;
            int flowsign = 0;
            for (; ; )
            {
                bResult = RenvirioGlobal.imousbReadSample(out raw, out norm, out flowsign);
                if (bResult)
                {
                    MeasCount++;
                    xyListRaw.AddPoint(MeasCount, raw);
                    MeasSum += raw;

                    // The deviation uses the running mean that already includes the current
                    // sample: with raw values 1, 2, 3 the third sample gives mean 2, epsilon 1 and
                    // GaussSpread = 1 / 3 / 2 ≈ 0.167. Samples one and two enter MeasSum only, not
                    // EpsilonSum.
                    if (MeasCount > 2)
                    {
                        epsilon = raw - (MeasSum / MeasCount);
                        EpsilonSum += epsilon * epsilon;
                        GaussSpread = EpsilonSum / MeasCount / (MeasCount - 1);
                    }

                    // Redraws every fifth sample rather than on each one.
                    if (decimal.Remainder(MeasCount, 5) == 0)
                    {
                        flowGraph.DrawNewGraph(0, xyListRaw);
                    }

                    // A full block of MaxSamples samples draws the bell curve from the current
                    // GaussSpread, then starts a new block with empty data and zeroed sums;
                    // GaussSpread itself is kept.
                    if (MeasCount >= flowGraph.dXmax)
                    {
                        DrawGaussGraph();
                        xyListRaw.Clear();
                        RepaintFlowGraph();
                        MeasCount = 0;
                        MeasSum = 0;
                        EpsilonSum = 0;
                    }
                }
                else return;
            }
        }

        /// <summary>
        /// Samples exp(-x² / 20000 / GaussSpread) at gaussSteps evenly spaced X values, starting
        /// one step above dXmin and ending at dXmax. With width 0.01 and 20 steps the step is
        /// 0.001, so X runs from -0.009 to 0.01. A zero GaussSpread, as before any block has
        /// produced one, gives a flat line at 0.
        /// </summary>
        private void DrawGaussGraph()
        {
            int gaussSteps = GaussSteps;
            double xValue = 0, yValue = 0;
            // At least two steps are used; GaussSteps is still 0 if CheckValues has not yet
            // succeeded.
            if (gaussSteps <= 1) gaussSteps = 2;

            xyListGauss.Clear();
            for (int ii = 1; ii <= gaussSteps; ii++)
            {
                xValue = gaussGraph.dXmin + ((gaussGraph.dXmax - gaussGraph.dXmin) / gaussSteps * ii);
                if (GaussSpread != 0) 
                    yValue = Math.Exp(-((xValue * xValue) / 20000.0 / GaussSpread));
                else 
                    yValue = 0;
                gaussGraph.DrawNewPoint(0, xValue, yValue, xyListGauss);
            }
            RepaintGaussGraph();
        }

        /// <summary>
        /// Hides this control and re-enables the first control named uxMenuMain found anywhere
        /// under the parent; Parent must be set and such a control must exist, or this throws.
        /// </summary>
        private void uxButtonGaussClose_Click(object sender, EventArgs e)
        {
            Hide();
            Control[] cntrl = Parent.Controls.Find("uxMenuMain", true);
            cntrl[0].Enabled = true;
        }
        
        /// <summary>
        /// Parses all five boxes first, stopping at the first one that fails, then checks the
        /// ranges in order. Each passing range check writes its value into the graphs or GaussSteps
        /// at once, so a later failure leaves earlier values applied. The local GaussSteps shadows
        /// the field, which is why the field is assigned through this.
        /// </summary>
        private bool CheckValues()
        {
            double Ymin = 0, Ymax = 0, GaussWidth = 0;
            int MaxSamples = 0, GaussSteps = 0;
            string msg;

            if (!RenvirioGlobal.CheckTextBoxForInt(uxTextBoxMaxSamples, out MaxSamples)) return false;
            else if (!RenvirioGlobal.CheckTextBoxForDouble(uxTextBoxYmin, out Ymin)) return false;
            else if (!RenvirioGlobal.CheckTextBoxForDouble(uxTextBoxYmax, out Ymax)) return false;
            else if (!RenvirioGlobal.CheckTextBoxForDouble(uxTextBoxGaussWidth, out GaussWidth)) return false;
            else if (!RenvirioGlobal.CheckTextBoxForInt(uxTextBoxGaussSteps, out GaussSteps)) return false;
            
            if (MaxSamples < 50)
            {
                msg = RenvirioGlobal.translator.GetText("MsgBx_MeasurementGauss_MaxSamples", "@Number of samples must be > 50!");
                RenvirioGlobal.ShowWarningForCtrl(uxTextBoxMaxSamples, msg);
                return false;
            }
            else flowGraph.dXmax = MaxSamples;

            if (GaussWidth <= 0)
            {
                msg = RenvirioGlobal.translator.GetText("MsgBx_MeasurementGauss_Width", "@Gauss width must be > 0!");
                RenvirioGlobal.ShowWarningForCtrl(uxTextBoxGaussWidth, msg);
                return false;
            }
            else
            {
                gaussGraph.dXmin = GaussWidth * -1;
                gaussGraph.dXmax = GaussWidth;
            }

            if (GaussSteps < 10)
            {
                msg = RenvirioGlobal.translator.GetText("MsgBx_MeasurementGauss_Steps", "@Gauss steps must be >= 10!");
                RenvirioGlobal.ShowWarningForCtrl(uxTextBoxGaussSteps, msg);
                return false;
            }
            else this.GaussSteps = GaussSteps;

            // Equal limits would give the flow graph a zero-height Y range, so they are rejected
            // here.
            if (Ymin == Ymax)
            {
                msg = RenvirioGlobal.translator.GetText("MsgBx_Measurement_YminYmax", "@Ymin and Ymax can NOT be the same value!");
                RenvirioGlobal.ShowWarningForCtrl(uxTextBoxYmax, msg);
                return false;
            }
            else
            {
                flowGraph.dYmin[0] = Ymin;
                flowGraph.dYmax[0] = Ymax;
            }
            
            return true;
        }      
    }
}
