/*
 * Loads and saves five-column, tab-separated text data and keeps the current path in the static
 * FileName. Every read and save method uses FileName, so SetFileName (or an assignment) has to
 * come first. Reading adds one grid row per line and feeds columns 2 and 3 as y values against
 * column 0 into two XYLists, while updating the global min/max. Saving writes either the grid
 * cells or rows built from four XYLists. User messages are translated through a UiTranslator
 * configured from the application's settings.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Renvirio.Jaldeto.Common.Bu.Configuration;
using Renvirio.Common.Ui.ErrorHandling;
using Renvirio.Common.Ui.Localisation;
using Renvirio.Jaldeto.Tools.Ui.ImoMonitor;

namespace Renvirio
{
    public class RenvirioFile
    {
         /// <summary>
         /// Configuration reader created once, when the class is first used. The translator below
         /// is initialised from it.
         /// </summary>
         static Reader appConfig = new Reader("ImoMonitor");
      
        static private UiTranslator translator = new UiTranslator("ImoMonitor",
                                                        appConfig.GetCommonProperty("UiLanguage"),
                                                        appConfig.GetCommonPath("LocalisationPath"));

      
         /// <summary>
         /// Path used by every read and save method. It stays empty until SetFileName succeeds or a
         /// caller assigns it.
         /// </summary>
         public static string FileName = "";



         /// <summary>
         /// Each line needs at least five tab-separated fields. A shorter line throws inside the
         /// try block and is logged, which ends the load with earlier rows kept. The file read
         /// itself is outside the try block, so I/O errors reach the caller.
         /// </summary>
         public static void ReadFileToDataGrid(DataGridView dataGrid, XYList dataListRaw, XYList dataListSmooth, ProgressBar pbar)
        {
            int n = 0;
            string[] dataStr = new string[5];
            double dValue = 0.0;
            double dValue2 = 0.0;
            double dValue3 = 0.0;
            string line;


            string[] fileStr  = File.ReadAllLines(FileName);
            
            // The progress bar advances by one per line up to the line count.
            pbar.Maximum = fileStr.Length;

            try
            {
                foreach (string str in fileStr)
                {
                    n++;
                    line = str;
                    dataStr = line.Split('\t');
                    dataGrid.Rows.Add(dataStr[0], dataStr[1], dataStr[2], dataStr[3], dataStr[4]);

                    // Column 0 is x, and columns 2 and 3 are the raw and smoothed y. Columns 1 and
                    // 4 only appear in the grid.
                    RenvirioGlobal.StringToDouble(dataStr[0], out dValue);
                    RenvirioGlobal.StringToDouble(dataStr[2], out dValue2);
                    RenvirioGlobal.StringToDouble(dataStr[3], out dValue3);

                    dataListRaw.AddPoint(dValue, dValue2);
                    dataListSmooth.AddPoint(dValue, dValue3);

                    RenvirioGlobal.CheckMinMax(dValue2);
                    RenvirioGlobal.CheckMinMax(dValue3);

                    pbar.Value = n;
                }

                // A flat data set is widened by ±1 so the axis range is not zero. For example, all
                // values of 5 give 4..6.
                if (RenvirioGlobal.maxDataValue == RenvirioGlobal.minDataValue)
                {
                    RenvirioGlobal.maxDataValue += 1;
                    RenvirioGlobal.minDataValue -= 1;
                }

            }
            catch (Exception ex)
            {
                ErrorHandler.Instance.LogMessage(ErrorSeverity.Error, ex.Message);
          	}
        }

        /// <summary>
        /// Overwrites FileName with the first five cells of each grid row. Each of those cells
        /// needs a non-null Value. The finally block closes the writer even when a row throws.
        /// </summary>
        public static void SaveDataGridToFile(DataGridView dataGrid)
        {
            string[] dataStr = new string[5];

            TextWriter tw = new StreamWriter(FileName);
            try
            {
                for (int n = 0; n < dataGrid.Rows.Count; n++)
                {
                    for (int m = 0; m < 5; m++)
                        dataStr[m] = dataGrid.Rows[n].Cells[m].Value.ToString();

                    tw.WriteLine("{0}\t{1}\t{2}\t{3}\t{4}", dataStr[0], dataStr[1], dataStr[2], dataStr[3], dataStr[4]);
                }
            }
            finally
            {
                tw.Close();
            }
        }

        public static void SaveDataListToFile(XYList xyListRaw, XYList xyListAvg, XYList xyListFunctionByte, XYList xyListStatusByte)
        {
            string[] dataStr = new string[5];

            TextWriter tw = new StreamWriter(FileName);

            for (int n = 0; n < xyListRaw.Count; n++)
            {
                // Column 0 is the 1-based row number padded to six digits (for example, 42 becomes
                // "000042"). The other three lists need at least as many points as xyListRaw.
                dataStr[0] = (n+1).ToString().Trim().PadLeft(6, '0');
                dataStr[1] = xyListFunctionByte.GetYPoint(n).ToString();
                dataStr[2] = xyListRaw.GetYPoint(n).ToString();
                dataStr[3] = xyListAvg.GetYPoint(n).ToString();
                dataStr[4] = xyListStatusByte.GetYPoint(n).ToString();

                tw.WriteLine("{0}\t{1}\t{2}\t{3}\t{4}", dataStr[0], dataStr[1], dataStr[2], dataStr[3], dataStr[4]);
            }
            tw.Close();
        }

        /// <summary>
        /// A blank name shows a warning and returns false. Otherwise a three-digit counter is
        /// appended and the first free name is taken, for example "run000.txt", then "run001.txt".
        /// When all 1000 names exist, a message is shown and FileName is left unchanged.
        /// </summary>
        public static bool SetFileName(string fName)
        {
            string szFileName, szMessage, szMessage2, szMessage3;

            if (fName.Trim().Length == 0)
            {
                szMessage = translator.GetText("MsgBx_File_NoFileName", "@Filename must be filled in!");
                szMessage3 = translator.GetText("MsgBx_Warning", "@Warning");
                MessageBox.Show(szMessage, szMessage3, MessageBoxButtons.OK);

                return false;
            }

            for (int n = 0; n < 1000; n++)
            {
                szFileName = fName + n.ToString().Trim().PadLeft(3, '0') + ".txt";
                if (!File.Exists(szFileName))
                {
                    FileName = szFileName;
                    return true;
                }
            }

            szMessage = translator.GetText("MsgBx_File_FileExists1", "@Already 1000 files exist with name: ");
            szMessage2 = translator.GetText("MsgBx_File_FileExists2", "@XXX.txt! Please use another one.");
            szMessage3 = translator.GetText("MsgBx_Warning", "@Warning");
            
            MessageBox.Show(szMessage + fName + szMessage2, szMessage3, MessageBoxButtons.OK);
            return false;


        }


        /// <summary>
        /// Makes the executable's folder the current directory, so relative file names resolve
        /// there.
        /// </summary>
        public static void SetDefaultDirectory()
        {
            
            Directory.SetCurrentDirectory(Path.GetDirectoryName(Application.ExecutablePath)); 
        }


    }
}
