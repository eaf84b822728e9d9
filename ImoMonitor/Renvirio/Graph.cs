/*
 * Draws a chart straight onto a WinForms Panel. The chart has a title, an x axis along the bottom,
 * up to four y axes (0 and 1 on the left axis line, 2 and 3 on the right), optional grid lines,
 * and markers for points held in XYList series. Callers set the public fields and then call
 * InitGraph. InitGraph creates the shared pen, the panel Graphics and the x number format that
 * every later drawing call relies on, clears the panel and draws the axes. CalcXpos and CalcYpos
 * map data values to pixels inside a 50-pixel margin, and every drawing method goes through them.
 * The step, page and zoom methods only change dXmin and dXmax, so the caller must redraw
 * afterwards.
 */
using System.Drawing;
using System.Windows.Forms;


namespace Renvirio
{
    class Graph
    {
        /// <summary>
        /// Margin in pixels on every side of the plot area. The literal 100 used elsewhere is twice
        /// this margin, so the plot spans Width - 100 by Height - 100 pixels.
        /// </summary>
        const int nOffset = 50;

        /// <summary>
        /// Panel that is drawn on. It must be assigned before InitGraph, because otherwise no
        /// Graphics is created for the drawing methods to use.
        /// </summary>
        public Panel grPanel;
        /// <summary>
        /// Marker style for each y axis. DrawPoint derives the marker size from the ordinal, so the
        /// order matters: each group of three (Rect, Plus, Mult, Dot) yields sizes 1, 2 and 3.
        /// </summary>
        public enum PointType
        {
            tpRect1, tpRect2, tpRect3, tpLine, tpPlus1, tpPlus2, tpPlus3,
            tpMult1, tpMult2, tpMult3, tpDot1, tpDot2, tpDot3, tpPixel
        }



 
    //***************
    // Variables
    //***************
        Color DefColor = Color.Black;

        /// <summary>
        /// Title drawn centred near the top of the panel, at y = 25.
        /// </summary>
        public string szLabel = "";
        /// <summary>
        /// Number formats indexed by nXdecimals and nYdecimals, so both must be 0, 1 or 2.
        /// </summary>
        private string[] szDecFormat = { "{0}", "{0:0.0}", "{0:0.00}" };


        /// <summary>
        /// Selects which of the four y axes are drawn. Indexes 0 and 1 share the left axis line,
        /// and 2 and 3 share the right one.
        /// </summary>
        public bool[] bUseAxis = new bool[4];

        /// <summary>
        /// Each x tick label shows (value + dXoffset) * dXmult. A multiplier of zero or less is
        /// treated as 1.
        /// </summary>
        public double dXmult = 1.0;
        public double dXoffset = 0.0;

        /// <summary>
        /// Number of labelled x ticks, spread evenly across the plot. It needs to be at least 2,
        /// because the tick positions divide by nXNumbers - 1.
        /// </summary>
        public int nXNumbers;
        public int nXdecimals;
        /// <summary>
        /// Number of short ticks between neighbouring labelled x ticks.
        /// </summary>
        public int nXTicks;

        public string szXLabel = "";
        public string szXUnit = "";

        /// <summary>
        /// Spacing of the vertical grid lines in x units. A value of zero or less draws no vertical
        /// grid.
        /// </summary>
        public double dXgrid;
        /// <summary>
        /// Visible x range. CalcXpos clamps values to it, and DrawPoint skips any point outside it.
        /// </summary>
        public double dXmin, dXmax;
        /// <summary>
        /// Ascending window widths that ZoomIn and ZoomOut snap the x range to.
        /// </summary>
        private double[] dZoomX = { 0, 50, 100, 200, 500, 1000, 2000, 5000, 10000, 20000, 50000 };


        /// <summary>
        /// Per-axis settings indexed 0..3, matching bUseAxis. nYNumbers needs to be at least 2 for
        /// every used axis, because tick positions divide by nYNumbers - 1.
        /// </summary>
        public int[] nYNumbers = new int[4];
        public int[] nYdecimals = new int[4];
        public int[] nYTicks = new int[4];

        /// <summary>
        /// An axis range may be stored reversed (dYmin &gt; dYmax). CalcYpos and the horizontal
        /// grid both handle that order.
        /// </summary>
        public double[] dYmin = new double[4];
        public double[] dYmax = new double[4];
        /// <summary>
        /// Spacing of the horizontal grid lines, measured on axis 0's scale. A value of zero or
        /// less disables them.
        /// </summary>
        public double dYgrid;

        public string[] szYLabel = { "", "", "", "" };
        public string[] szYUnit = { "", "", "", "" };

        public Color BackGroundColor = Color.Ivory;
        public Color[] YColor = { Color.Black, Color.Black, Color.Black, Color.Black };
        /// <summary>
        /// Marker style used by DrawPoint for each axis.
        /// </summary>
        public PointType[] pointType = new PointType[4];
   



        /// <summary>
        /// Graphics created from the panel by InitGraph and shared by every drawing method.
        /// </summary>
        Graphics gr;

        /// <summary>
        /// Format string picked from nXdecimals during InitGraph, so a later change to nXdecimals
        /// only takes effect after another InitGraph.
        /// </summary>
        string szXdecimals;
        /// <summary>
        /// Shared pen. Drawing methods set its colour before they draw.
        /// </summary>
        Pen myPen;
        /// <summary>
        /// Per-axis count of the points DrawNewGraph has already drawn.
        /// </summary>
        int[] nOldDrawCount = new int[4];



    //***************
    // Functions
    //***************
        public bool InitGraph()
        {
            // Disposes the pen from any earlier call before creating a new one, so InitGraph can
            // be called repeatedly.
            if (myPen != null) myPen.Dispose();
            myPen = new Pen(Color.Black);
            szXdecimals = szDecFormat[nXdecimals];

            // Without a panel, only the pen and the format are prepared and nothing is drawn. The
            // method still returns true.
            if (grPanel == null)
                return true;

   
            // Replaces the Graphics from any earlier call, so the new one is tied to the panel as
            // it is now.
            if (gr != null) gr.Dispose();
            gr = grPanel.CreateGraphics();

            // Clears first so the axes are drawn on a fresh background. Data has to be drawn after
            // this call.
            ClearGraph();

            
            DrawAxis();

            return true;
        }

        /// <summary>
        /// Draws the title, the grid, the x axis with its numbers, minor ticks and label, and then
        /// each y axis that is enabled. Font and brush are created here and disposed at the end.
        /// The method returns true when it completes.
        /// </summary>
        public bool DrawAxis()
        {
            // Direction sign for the horizontal grid. It becomes -1 when axis 0's range is
            // reversed.
            int d = 1;
            // Labelled ticks are 8 pixels long and minor ticks 4 pixels.
            int nTickLength = 8;
            int nGridTickLength = 4;

            Color axisColor = Color.Black;
            Color gridColor = Color.LightGray;

            myPen.Color = axisColor;

            Font font1 = new Font("Arial", 10);
            SolidBrush br = new SolidBrush(Color.Black);

            int yp, xp;
            int nLength, nHeight;
            int nStart;

            int nEnd, nStep, nStartS, nStepS, nNr;
            double dStep;
            double dValue;
            string szStr;
            int[] axisStrPos = new int[4];   // Start/end value strings
            int[] axisStrPos2 = new int[4];  // End value string axis y-label
            // For each y axis, these hold the x where its minor ticks end, the x of its axis line,
            // and the x where its labelled ticks end.
            int[] tickEnd = new int[4];
            int[] tickDelimiter = new int[4];
            int[] labelTickEnd = new int[4];

            ///-----------------------------------------
            // Draw manual x - axis           
            ///-----------------------------------------

            nLength = (int)gr.MeasureString(szLabel, font1).Width;
            xp = grPanel.Width/2 - nLength/ 2;
            yp = 25;
            gr.DrawString(szLabel, font1, br, xp, yp);

                myPen.Color = gridColor;
                if (dXgrid > 0.0)
                {
                    // Example: x range 0..100 with a grid of 20 gives nNr = 6, so lines are drawn
                    // at 0, 20, …, 120. The value 120 is clamped by CalcXpos onto the right edge.
                    nNr = (int)((dXmax - dXmin) / dXgrid + 1);
                    for (int l = 0; l <= nNr; l++)
                    {
                        dValue = dXmin + l * dXgrid;
                        Point p1 = new Point(CalcXpos(dValue), CalcYpos(0, dYmin[0]));
                        Point p2 = new Point(CalcXpos(dValue), CalcYpos(0, dYmax[0]));
                        gr.DrawLine(myPen, p1, p2);
                    }
                }


                if (dYgrid > 0.0)
                {
                    // Example of a reversed range: dYmin 10, dYmax 0 and grid 2 give nNr = -4.
                    // That becomes 6 with d = -1, so lines run at 10, 8, …, -2, and -2 is clamped
                    // to the bottom of the plot.
                    nNr = (int)((dYmax[0] - dYmin[0])/dYgrid) + 1;
                    
                    if (nNr < 0)
                    {
                        nNr *= -1;
                        nNr += 2;
                        d = -1;
                    }

                    for (int l = 0; l <= nNr; l++)
                    {
                        dValue = dYmin[0] + l * dYgrid * d;
                        Point p1 = new Point(CalcXpos(dXmin), CalcYpos(0, dValue));
                        Point p2 = new Point(CalcXpos(dXmax), CalcYpos(0, dValue));
                        gr.DrawLine(myPen, p1, p2);
                    }
                }




            myPen.Color = axisColor;
            
             // X   
            yp = grPanel.Height - nOffset;
            // X axis line at Height - 50, running from the left margin to the right margin.
            gr.DrawLine(myPen, nOffset, yp, grPanel.Width - nOffset, yp);
            // Plot width in pixels. It is reused later as the plot height for the y axes.
            nEnd = grPanel.Width - 100;

            // Labelled tick positions use integer arithmetic. For example, Width 600 gives nEnd
            // 500, and nXNumbers 6 then gives ticks at 50, 150, …, 550.
            for (int k = 0; k < nXNumbers; k++)
            {
                Point p1 = new Point(nOffset + k * nEnd / (nXNumbers - 1), yp);
                Point p2 = new Point(nOffset + k * nEnd / (nXNumbers - 1),  yp + nTickLength);
                gr.DrawLine(myPen, p1, p2);
            }

            int nJ = 0;

            for (int k = nJ; k < nXNumbers; k++)
            {            
                double mult = 1.0;

                if (dXmult > 0.0)
                    mult = dXmult;


                // The value is interpolated across the range, then shifted and scaled. For
                // example, range 0..100 with nXNumbers 6 gives 40 at k = 2 (offset 0, multiplier
                // 1).
                dStep = (dXmin + (dXmax - dXmin) / (nXNumbers - 1) * k + dXoffset)*mult; 
                szStr = string.Format(szXdecimals, dStep);
              
                nLength = (int)gr.MeasureString(szStr, font1).Width;
                
                // Centres the number under its tick.
                xp = nOffset + k * nEnd / (nXNumbers - 1) - nLength / 2;
                     
                gr.DrawString(szStr, font1, br, xp, yp + nTickLength + 2);
            }

            // Minor tick count. For example, 6 labelled ticks with nXTicks 1 give 10 intervals, a
            // tick every 50 pixels for nEnd 500. The loop stops before the right end, where a
            // labelled tick already stands.
            nStart = (nXNumbers - 1) * (nXTicks + 1);
            for (int k = 0; k < nStart; k++)
            {
                Point p1 = new Point(nOffset + k * nEnd / (nStart), yp);
                Point p2 = new Point(nOffset + k * nEnd / (nStart), yp + nGridTickLength);
                gr.DrawLine(myPen, p1, p2);
            }


            string szT = szXLabel;
            // The unit is shown in parentheses only when it is non-empty. The label sits 25 pixels
            // above the bottom edge.
            if (szXUnit.Length > 0)
                szT = szXLabel + " (" + szXUnit + ")";

            nLength = (int)gr.MeasureString(szT, font1).Width;
            xp = grPanel.Width / 2 - nLength / 2;
            yp = grPanel.Height - 25;
            gr.DrawString(szT, font1, br, xp, yp);



            /// Manual y-axes

            int yTop = nOffset;

            // Geometry for each y axis. Axis 0 sits outside the left line and axis 1 inside it;
            // axis 2 sits inside the right line and axis 3 outside it. tickDelimiter is the line's
            // x, labelTickEnd and tickEnd are where the long and short ticks end, and axisStrPos
            // anchors the numbers.
            tickDelimiter[0] = nOffset;
            labelTickEnd[0] = tickDelimiter[0] - nTickLength;
            axisStrPos[0] = labelTickEnd[0] - 4;
            tickEnd[0] = tickDelimiter[0] - nGridTickLength;


            tickDelimiter[1] = tickDelimiter[0];
            labelTickEnd[1] = tickDelimiter[0] + nTickLength;
            axisStrPos[1] = labelTickEnd[1] + 4;
            tickEnd[1] = tickDelimiter[0] + nGridTickLength;


            tickDelimiter[2] = grPanel.Width - nOffset;
            labelTickEnd[2] = tickDelimiter[2] - nTickLength;
            axisStrPos[2] = labelTickEnd[2] - 4;
            tickEnd[2] = tickDelimiter[2] - nGridTickLength;

            tickDelimiter[3] = tickDelimiter[2];
            labelTickEnd[3] = tickDelimiter[2] + nTickLength;
            axisStrPos[3] = labelTickEnd[3] + 4;
            tickEnd[3] = tickDelimiter[2] + nGridTickLength;


            myPen.Color = axisColor;
            // The left line is drawn once when either axis 0 or axis 1 is used. The right line is
            // drawn the same way for axes 2 and 3.
            if (bUseAxis[0] || bUseAxis[1])
            {
                Point p1 = new Point(nOffset, nOffset);
                Point p2 = new Point(nOffset, grPanel.Height - nOffset);
                gr.DrawLine(myPen, p1, p2);
            }

            if (bUseAxis[2] || bUseAxis[3])
            {
                Point p1 = new Point(grPanel.Width - nOffset, nOffset);
                Point p2 = new Point(grPanel.Width - nOffset, grPanel.Height - nOffset);
                gr.DrawLine(myPen, p1, p2);
            }

            int i = 0;
            
            for (i = 0; i <= 3; i++)
            {
               // Plot height in pixels. Ticks run from yTop downward.
               nEnd = grPanel.Height - 100;

                if (bUseAxis[i])
                {
                    axisColor = YColor[i];

                    for (int k = 0; k < nYNumbers[i]; k++)
                    {
                        Point p1 = new Point(tickDelimiter[i], yTop + k * nEnd / (nYNumbers[i] - 1));
                        Point p2 = new Point(labelTickEnd[i], yTop + k * nEnd / (nYNumbers[i] - 1));
                        gr.DrawLine(myPen, p1, p2);
                    }

                    // The axis colour is applied through the brush, so each axis's numbers and
                    // labels are drawn in YColor[i].
                    br.Color = axisColor;





                    for (int k = 0; k < nYNumbers[i]; k++)
                    {
                        dStep = 0.0;
                        if (nYNumbers[i] == 1)
                            MessageBox.Show("nYNumber can NOT be 1.", "Warning", MessageBoxButtons.OK);
                        if (nYNumbers[i] != 1)
                            dStep = (dYmax[i] - (dYmax[i] - dYmin[i]) / (nYNumbers[i] - 1) * k);
                        

                        szStr = string.Format(szDecFormat[nYdecimals[i]], dStep);
                        nLength = (int)gr.MeasureString(szStr, font1).Width;
                        nHeight = (int)gr.MeasureString(szStr, font1).Height;

                        if (nYNumbers[i] != 1)
                            xp = yTop + k * nEnd / (nYNumbers[i] - 1) - nHeight / 2;


                        // Take care of overlapping axes number
                        if((k != nYNumbers[i] - 1) || (i != 1 && i !=2))
                        {
                            // Axes 0 and 2 right-align their numbers so they end at axisStrPos.
                            // Axes 1 and 3 start their numbers 4 pixels past it. For axes 1 and 2,
                            // the bottom number (last k) is not drawn.
                            if (i == 0 || i == 2)
                            gr.DrawString(szStr, font1, br, axisStrPos[i] - nLength, xp);
                        
                           else if (i == 1 || i == 3)
                           gr.DrawString(szStr, font1, br, axisStrPos[i] + 4, xp);

                         }

                    }

                    // Unlike on the x axis, both ends get a minor tick. For example, 6 numbers
                    // with nYTicks 1 give 11 ticks.
                    nStart = (nYNumbers[i] - 1) * (nYTicks[i] + 1);
                    for (int k = 0; k <= nStart; k++)
                    {
                        Point p1 = new Point(tickDelimiter[i], yTop + k * nEnd / (nStart));
                        Point p2 = new Point(tickEnd[i], yTop + k * nEnd / (nStart));
                        gr.DrawLine(myPen, p1, p2);
                    }



                    nLength = (int)gr.MeasureString(szYLabel[i], font1).Width;
                    nHeight = (int)gr.MeasureString(szYLabel[i], font1).Height;

                    szT = "(" + szYUnit[i] + ")";
                    nStart = (int)gr.MeasureString(szT, font1).Width;
                    nStartS = (int)gr.MeasureString(szT, font1).Height;

                    nStepS = 25;

                    // The label and unit are centred 25 pixels from the axis line: outward for
                    // axes 0 and 3, inward for axes 1 and 2.
                    if (i <= 1)
                    {
                        if (i == 0)
                            nStepS = -25;

                        xp = nOffset - nLength / 2 + nStepS;

                        axisStrPos2[i] = nOffset - nStart / 2 + nStepS;

                    }
                    else
                    {
                        nStepS = 25;
                        if (i ==2)
                            nStepS = -25;
                        xp = grPanel.Width - nOffset - nLength / 2 + nStepS;

                        axisStrPos2[i] = grPanel.Width -nOffset - nStart / 2 + nStepS;


                    }

                    // The label is centred at about y = 18 and the unit below it at about y = 32,
                    // both above the plot area.
                    yp = 25 - nHeight / 2 - 7;
                    nStep = 25 - nStartS / 2 + 7;
                    gr.DrawString(szYLabel[i], font1, br, xp, yp);
                    // The unit is drawn only when it is non-empty.
                    if (szYUnit[i].Length > 0)
                        gr.DrawString(szT, font1, br, axisStrPos2[i], nStep);

                }
            }

            font1.Dispose();
            br.Dispose();
            return true;
        }

        /// <summary>
        /// Fills the whole panel with the background colour. It needs the Graphics created by
        /// InitGraph.
        /// </summary>
        public void ClearGraph()
        {
            gr.Clear(BackGroundColor);
        }

        /// <summary>
        /// Clamped form used by the grid and axis drawing.
        /// </summary>
        public int CalcXpos(double dValue)
        {
            return CalcXpos(dValue, true);
        }

        /// <summary>
        /// Maps x linearly so that dXmin lands on pixel 50 and dXmax on Width - 50. For example,
        /// Width 600 and range 0..100 put 25 at 50 + 500 * 0.25 = 175. A zero-width range puts
        /// every value at 50. Unclamped values may fall outside the plot.
        /// </summary>
        public int CalcXpos(double dValue, bool bUseCeiling)
        {
            double dYpos = 0.0;
            if (bUseCeiling)
            {
                if (dValue > dXmax)
                    dValue = dXmax;
                if (dValue < dXmin)
                    dValue = dXmin;
            }
            
            
            if ((dXmax - dXmin) != 0.0)
                dYpos = (dValue - dXmin) / (dXmax - dXmin);

            dYpos = nOffset + (grPanel.Width-100) * dYpos;


            return (int)dYpos;
            
        }

        public int CalcYpos(int nAxis, double dValue)
        {
            return CalcYpos(nAxis, dValue, true);
        }

        /// <summary>
        /// Maps y so that dYmax lands at the top (50) and dYmin at the bottom (Height - 50). For
        /// example, Height 400 and range 0..10 put 5 at 350 - 300 * 0.5 = 200. dYmin and dYmax must
        /// differ.
        /// </summary>
        public int CalcYpos(int nAxis, double dValue, bool bUseCeiling)
        {
            if (bUseCeiling)
            {
                // Clamping respects whichever order the range is stored in.
                if (dYmax[nAxis] > dYmin[nAxis])
                {
                    if (dValue > dYmax[nAxis])
                        dValue = dYmax[nAxis];
                    if (dValue < dYmin[nAxis])
                        dValue = dYmin[nAxis];
                }
                else
                {
                    if (dValue < dYmax[nAxis])
                        dValue = dYmax[nAxis];
                    if (dValue > dYmin[nAxis])
                        dValue = dYmin[nAxis];
                }
            }

            double dDiff = (dValue - dYmin[nAxis]) / (dYmax[nAxis] - dYmin[nAxis]);
            dDiff = (grPanel.Height - nOffset) - (grPanel.Height - 100) * dDiff;

            return (int)dDiff;
            
        }

        /// <summary>
        /// Draws every point of the list in the axis colour. Indices are passed to DrawPoint
        /// 1-based. nOldDrawCount is left unchanged.
        /// </summary>
        public void DrawGraph(int nYaxis, XYList dataList)
        {
            myPen.Color = YColor[nYaxis];
            int nCount = dataList.Count;

            if (nCount > 0)
            {
                for (int i = 1; i <= nCount; i++)
                {
                    DrawPoint(nYaxis, i, dataList);
                }
            }
        }
        /// <summary>
        /// Draws only the points added since the last call for this axis. For example, a stored
        /// count of 10 and a list of 14 draw points 11..14. If the list is not longer, nothing is
        /// drawn and the stored count is reset to the list size.
        /// </summary>
        public void DrawNewGraph(int nYaxis, XYList dataList)
        {
            myPen.Color = YColor[nYaxis];
            int nCount = dataList.Count;

            int nDiff = nCount - nOldDrawCount[nYaxis];
            if (nDiff > 0)
            {
                for (int i = nOldDrawCount[nYaxis] + 1; i <= nCount; i++)
                {
                    DrawPoint(nYaxis, i, dataList);
                }
            }
            nOldDrawCount[nYaxis] = nCount;
        }

        /// <summary>
        /// nIndex is 1-based. Points outside the x range are skipped, but y is not clamped, so
        /// markers can land outside the plot vertically.
        /// </summary>
        public void DrawPoint(int nYaxis, int nIndex, XYList dataList)
        {
            int x1, y1, x2, y2, nCount;
            int nRadius = 1;
            PointType nType;
            Point p1, p2;
            double dX, dY;

            dX = dataList.GetXPoint(nIndex-1);
            dY = dataList.GetYPoint(nIndex-1);

            if (dX > dXmax || dX < dXmin)
                return;


            x1 = CalcXpos(dX, false);
            y1 = CalcYpos(nYaxis, dY, false);

            nType = pointType[nYaxis];
   
            switch (nType)
            {
                case PointType.tpRect1:
                case PointType.tpRect2:
                case PointType.tpRect3:
                    // Ordinals 0..2 give radius 1..3, so the square sides are 2, 4 and 6 pixels.
                    nRadius = (int)nType + 1;
                    gr.DrawRectangle(myPen, x1 - nRadius, y1 - nRadius, nRadius * 2, nRadius * 2);
                    break;
 
                case PointType.tpPlus1:
                case PointType.tpPlus2:
                case PointType.tpPlus3:
                    // Ordinals 4..6 give arm lengths 1..3.
                    nRadius = (int)nType - 4 + 1;
                    p1 = new Point(x1 - nRadius, y1);
                    p2 = new Point(x1 + nRadius, y1);
                    gr.DrawLine(myPen, p1, p2);

                    p1 = new Point(x1, y1 - nRadius);
                    p2 = new Point(x1, y1 + nRadius);
                    gr.DrawLine(myPen, p1, p2);
                    break;

                case PointType.tpMult1:
                case PointType.tpMult2:
                case PointType.tpMult3:
                    // Ordinals 7..9 give half-diagonals 1..3.
                    nRadius = (int)nType - 7 + 1;
                    p1 = new Point(x1 - nRadius, y1 - nRadius);
                    p2 = new Point(x1 + nRadius, y1 + nRadius);
                    gr.DrawLine(myPen, p1, p2);

                    p1 = new Point(x1 - nRadius, y1 + nRadius);
                    p2 = new Point(x1 + nRadius, y1 - nRadius);
                    gr.DrawLine(myPen, p1, p2);
                    break;

                case PointType.tpDot1:
                case PointType.tpDot2:
                case PointType.tpDot3:
                    // Ordinals 10..12 give circle radii 1..3.
                    nRadius = (int)nType - 10 + 1;
                    gr.DrawEllipse(myPen, x1 - nRadius, y1 - nRadius, nRadius * 2, nRadius * 2);
                    break;

                case PointType.tpPixel:
                    // Draws a one-pixel segment as the smallest mark.
                    p1 = new Point(x1, y1);
                    p2 = new Point(x1 + 1, y1);
                    gr.DrawLine(myPen, p1, p2);

                    break;

                case PointType.tpLine:
                    // Joins the previous point to this one, so the first point draws nothing. The
                    // previous x goes through the clamped CalcXpos, while neither y is clamped.
                    nCount = dataList.Count;
                    if (nCount > 1 && nIndex > 1)
                    {
                        x2 = CalcXpos(dataList.GetXPoint(nIndex - 2));
                        y2 = CalcYpos(nYaxis, dataList.GetYPoint(nIndex - 2), false);
                        gr.DrawLine(myPen, x2, y2, x1, y1);
                    }
                    break;
            }
        }

        /// <summary>
        /// Appends the point and draws it as the list's last element. nOldDrawCount is not updated,
        /// so a later DrawNewGraph on the same axis draws this point again.
        /// </summary>
        public void DrawNewPoint(int nYaxis, double dX, double dY, XYList dataList)
        {
            myPen.Color = YColor[nYaxis];

            dataList.AddPoint(dX, dY);

            int nCount = dataList.Count;

            DrawPoint(nYaxis, nCount, dataList);
        }

        /// <summary>
        /// Shifts the window left by one x unit unless dXmin is already at or below zero.
        /// </summary>
        public void StepLeft()
        {
            if (dXmin <= 0)
                return;

            dXmin--;
            dXmax--;
        }

        /// <summary>
        /// Shifts the window right by one x unit unless dXmax has already reached dMaxValue.
        /// </summary>
        public void StepRight(double dMaxValue)
        {
            if (dXmax >= dMaxValue)
                return;
            dXmin++;
            dXmax++;
        }

        /// <summary>
        /// Shifts by half the window width. If that would reach zero or below, the window is pinned
        /// to start at 0 with its width kept. For example, 40..140 becomes 0..100.
        /// </summary>
        public void PageLeft()
        {
            double diff = (dXmax - dXmin) / 2.0;

            if (dXmin - diff <= 0)
            {
                dXmax -= dXmin;
                dXmin = 0.0;
            }
            else
            {
                dXmin -= diff;
                dXmax -= diff;
            }
        }

        /// <summary>
        /// Moves by half the width whenever dXmax is still below dMaxValue, even if the move passes
        /// it. For example, 0..100 with a maximum of 120 becomes 50..150.
        /// </summary>
        public void PageRight(double dMaxValue)
        {
            double diff = (dXmax - dXmin) / 2.0;
            if (dXmax >= dMaxValue)
                return;

            dXmin += diff;
            dXmax += diff;
        }

        /// <summary>
        /// Picks the largest dZoomX width strictly below the current width. For example, a width of
        /// 300 gives 200, which keeps a start of 0 or is centred on the midpoint otherwise. At
        /// width 50 or less that width is 0, and the restore below leaves the range unchanged.
        /// </summary>
        public void ZoomIn()
        {
            double d = 0.0;
            double dif = dXmax - dXmin;
            double mid = (dXmin + dXmax) / 2.0;
            double restoreMin = dXmin;
            double restoreMax = dXmax;
 
            double nx;
            foreach (double n in dZoomX)
            {
                nx = n;
                if (dif > nx)
                    d = nx;
            }
            if (dXmin == 0.0)
            {
                dXmax = d;
            }
            else
            {
                dXmin = mid - d / 2.0;
                dXmax = mid + d / 2.0;
            }
            if (dXmin == dXmax)
            {
                dXmin = restoreMin;
                dXmax = restoreMax;
            }
        }

        /// <summary>
        /// Picks the first dZoomX width larger than the current one. When none exists (a width of
        /// 50000 or more), the window becomes 0..dMaxMeas.
        /// </summary>
        public void ZoomOut(double dMaxMeas)
        {
            double d = 0.0;
            double dif = dXmax - dXmin;
            double mid = (dXmin + dXmax) / 2.0;
            double restoreMin = dXmin;
            double restoreMax = dXmax;

            double nx;

            foreach (double n in dZoomX)
            {
                nx = n;
                if (dif < nx)
                {
                    d = nx;
                    break;
                }
            }
            if (d == 0.0)
            {
                dXmin = 0.0;
                dXmax = dMaxMeas;
            }
            else
            {
                if (dXmin == 0.0)
                {
                    dXmax = d;
                } 
                else
                {
                    dXmin = mid - d / 2.0;
                    dXmax = mid + d / 2.0;
                }
                // Keeps the window within 0..dMaxMeas. For example, a width of 200 around 500 with
                // dMaxMeas 550 zooms to 500, giving 250..750, which is then shifted to 50..550.
                if (dXmax > dMaxMeas)
                {
                    dXmin = dMaxMeas - d;
                    dXmax = dMaxMeas;
                }
                if (dXmin < 0.0)
                {
                    dXmin = 0.0;
                    dXmax = d;
                }
                if (dXmin == 0.0 && dXmax > dMaxMeas)
                    dXmax = dMaxMeas;

                // A window that collapsed to zero width is put back to its previous range.
                if (dXmin == dXmax)
                {
                    dXmin = restoreMin;
                    dXmax = restoreMax;
                }
            }
        }




    }
}
