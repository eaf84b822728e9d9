namespace Renvirio.Jaldeto.Tools.Ui.ImoMonitor
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Review of a saved measurement file: its samples in a grid and its raw and smoothed flow in a graph.
    /// </summary>
    public partial class uxReview : UserControl
    {
        /// <summary>
        /// The data graph.
        /// </summary>
        private Graph grGraph = new Graph();

        /// <summary>
        /// The raw and the smoothed flow of the file.
        /// </summary>
        private XYList xyListRaw = new XYList();
        private XYList xyListSmooth = new XYList();

        /// <summary>
        /// Flag indicating that a file is shown.
        /// </summary>
        private bool IsFileOpen = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="uxReview"/> class.
        /// </summary>
        public uxReview()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Asks for a measurement file and shows it.
        /// </summary>
        /// <returns>false when no file was chosen</returns>
        public bool FileOpen()
        {
            uxOpenFileDialog.Filter = "ImoMeas|*.txt";
            if (uxOpenFileDialog.ShowDialog() != DialogResult.OK) return false;

            RenvirioFile.FileName = uxOpenFileDialog.FileName;
            // The range is reset before the file is read. The values taken after reading become
            // the Y range.
            RenvirioGlobal.ResetMinMax();
            RenvirioFile.ReadFileToDataGrid(uxDataGridView, xyListRaw, xyListSmooth, uxProgressBar);
            IsFileOpen = true;

            grGraph.dXmin = 0.0;
            // The X range ends at the last raw X value. An empty file gives 0..1.
            grGraph.dXmax = xyListRaw.Count > 0 ? xyListRaw.GetXPoint(xyListRaw.Count - 1) : 1.0;
            grGraph.dYmin[0] = RenvirioGlobal.minDataValue;
            grGraph.dYmax[0] = RenvirioGlobal.maxDataValue;
            RepaintGraph();
            RenvirioGlobal.SetAppTitle();
            return true;
        }

        /// <summary>
        /// Saves the grid to the file it was read from.
        /// </summary>
        public void FileSave()
        {
            if (IsFileOpen) RenvirioFile.SaveDataGridToFile(uxDataGridView);
        }

        /// <summary>
        /// Asks for a new file name and saves the grid to it.
        /// </summary>
        public void FileSaveAs()
        {
            uxSaveFileDialog.Filter = "ImoMeas|*.txt";
            if (IsFileOpen && uxSaveFileDialog.ShowDialog() == DialogResult.OK)
            {
                RenvirioFile.FileName = uxSaveFileDialog.FileName;
                RenvirioFile.SaveDataGridToFile(uxDataGridView);
                RenvirioGlobal.SetAppTitle();
            }
        }

        /// <summary>
        /// Empties the grid and the graph.
        /// </summary>
        public void FileClose()
        {
            if (IsFileOpen)
            {
                // The title only changes when a file was actually open.
                RenvirioFile.FileName = "";
                RenvirioGlobal.SetAppTitle();
            }
            IsFileOpen = false;
            uxDataGridView.Rows.Clear();
            xyListRaw.Clear();
            xyListSmooth.Clear();
            uxProgressBar.Value = 0;
            // The Paint handler draws nothing once IsFileOpen is false.
            uxPanelGraph.Invalidate();
        }

        /// <summary>
        /// Draws the raw (left axis) and the smoothed flow (right axis).
        /// </summary>
        private void RepaintGraph()
        {
            grGraph.szLabel = RenvirioGlobal.translator.GetText("Grph_Review_Name", "@Measurement");
            grGraph.grPanel = uxPanelGraph;
            grGraph.nXNumbers = 5;
            grGraph.nXTicks = 2;
            grGraph.nXdecimals = 0;
            grGraph.szXLabel = RenvirioGlobal.translator.GetText("Grph_Meas_Samples", "@Samples");

            // Both axes take axis 0's range, so the raw and the smoothed curve share one scale.
            for (int i = 0; i < 2; i++)
            {
                grGraph.bUseAxis[i] = true;
                grGraph.dYmin[i] = grGraph.dYmin[0];
                grGraph.dYmax[i] = grGraph.dYmax[0];
                grGraph.nYNumbers[i] = 11;
                grGraph.nYTicks[i] = 2;
                grGraph.nYdecimals[i] = 0;
                grGraph.szYUnit[i] = "m3/s";
                grGraph.pointType[i] = Graph.PointType.tpLine;
            }
            grGraph.YColor[0] = Color.Red;
            grGraph.YColor[1] = Color.Green;
            grGraph.szYLabel[0] = RenvirioGlobal.translator.GetText("Grph_Meas_Raw", "@Raw");
            grGraph.szYLabel[1] = RenvirioGlobal.translator.GetText("Grph_Meas_Avg", "@Avg");

            // Clears the panel and draws the axes before both lists are drawn in full.
            grGraph.InitGraph();
            grGraph.DrawGraph(0, xyListRaw);
            grGraph.DrawGraph(1, xyListSmooth);
        }

        /// <summary>
        /// Handle the Paint event to redraw the graph when needed.
        /// </summary>
        private void uxPanelGraph_Paint(object sender, PaintEventArgs e)
        {
            if (IsFileOpen) RepaintGraph();
        }
    }
}
