// Stand-in for the COM driver ImoUsbDrv.CImoDrvClass of the IMO USB device, which cannot be had here.
// It behaves like a connected IMO: the converter dataset lives in a file (IMO_DATASET, else ImoDataset.bin
// in the working directory) and the measurement samples come from a text file (IMO_SAMPLES, else
// ImoSamples.txt): one sample a line, flow and averaged flow tab-separated, an optional status.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace ImoUsbDrv
{
    public class CImoDrvClass
    {
        private const int RET_NOT_OK = 0;
        private const int RET_OK = 1;
        private const int RET_BUFFER_EMPTY = 0xF2;
        private const int samplesPerSecond = 100;

        private bool connected = false;
        private bool recording = false;
        private DateTime recordStart;
        private DateTime recordStop;
        private List<float[]> samples = new List<float[]>();
        private int samplesRead = 0;
        private int flowIndex = 0;
        private double negativeTotal = 0;
        private double positiveTotal = 0;

        public int RecordMode { get; set; }

        public int RecordSize { get; set; }

        public int DrvConnect(int port, int mode)
        {
            connected = true;
            return RET_OK;
        }

        public int DrvDisconnect()
        {
            connected = false;
            return RET_OK;
        }

        /// <summary>Bit 0 is set while no device is connected.</summary>
        public int CommInfo
        {
            get { return connected ? 0 : 1; }
        }

        public int DeviceStartup()
        {
            return RET_OK;
        }

        public int DeviceReset()
        {
            return RET_OK;
        }

        public int FirmwareDownload(string binFile)
        {
            return File.Exists(binFile) ? RET_OK : RET_NOT_OK;
        }

        #region Converter dataset

        private static string DatasetFile
        {
            get { return Environment.GetEnvironmentVariable("IMO_DATASET") ?? "ImoDataset.bin"; }
        }

        public int ReadGPara(ref object dataSet)
        {
            if (!File.Exists(DatasetFile))
            {
                return RET_NOT_OK;
            }
            byte[] bytes = File.ReadAllBytes(DatasetFile);
            Array target = (Array)dataSet;
            Array.Copy(bytes, target, Math.Min(bytes.Length, target.Length));
            return RET_OK;
        }

        public int WriteGPara(object dataSet)
        {
            Array source = (Array)dataSet;
            byte[] bytes = new byte[source.Length];
            Array.Copy(source, bytes, bytes.Length);
            File.WriteAllBytes(DatasetFile, bytes);
            return RET_OK;
        }

        #endregion

        #region Measurement

        private static string SamplesFile
        {
            get { return Environment.GetEnvironmentVariable("IMO_SAMPLES") ?? "ImoSamples.txt"; }
        }

        public int StartRecord()
        {
            samples.Clear();
            if (!File.Exists(SamplesFile))
            {
                return RET_NOT_OK;
            }
            foreach (string line in File.ReadAllLines(SamplesFile))
            {
                string[] items = line.Split('\t');
                if (items.Length >= 2)
                {
                    samples.Add(new float[] {
                        float.Parse(items[0], CultureInfo.InvariantCulture),
                        float.Parse(items[1], CultureInfo.InvariantCulture),
                        items.Length > 2 ? float.Parse(items[2], CultureInfo.InvariantCulture) : 0 });
                }
            }
            samplesRead = 0;
            recordStart = DateTime.Now;
            recording = true;
            return RET_OK;
        }

        public int StopRecord()
        {
            recordStop = DateTime.Now;
            recording = false;
            return RET_OK;
        }

        /// <summary>Samples that have arrived since StartRecord, at a fixed rate until the file ends.</summary>
        public int Progress
        {
            get
            {
                double seconds = ((recording ? DateTime.Now : recordStop) - recordStart).TotalSeconds;
                return (int)Math.Min(samples.Count, Math.Max(0, seconds * samplesPerSecond));
            }
        }

        public int RecordCount
        {
            get { return Progress; }
        }

        /// <summary>Samples waiting to be read with ReadMData.</summary>
        public int RecordIndex
        {
            get { return Progress - samplesRead; }
        }

        public int ReadMData(ref float flow, ref float averagedFlow, ref double timeStamp, ref byte status)
        {
            if (RecordIndex <= 0)
            {
                return RET_BUFFER_EMPTY;
            }
            flow = samples[samplesRead][0];
            averagedFlow = samples[samplesRead][1];
            status = (byte)samples[samplesRead][2];
            timeStamp = (double)samplesRead / samplesPerSecond;
            samplesRead++;
            return RET_OK;
        }

        public int FlowIndex
        {
            set { flowIndex = value; }
        }

        public float FlowAdc
        {
            get { return samples[flowIndex][0]; }
        }

        public float FlowTau
        {
            get { return samples[flowIndex][1]; }
        }

        public double FlowTime
        {
            get { return (double)flowIndex / samplesPerSecond; }
        }

        public int FlowStat
        {
            get { return (int)samples[flowIndex][2]; }
        }

        #endregion

        #region Total counters

        public int ReadTotals(ref double negativeCounter, ref double positiveCounter)
        {
            negativeCounter = negativeTotal;
            positiveCounter = positiveTotal;
            return RET_OK;
        }

        public int WriteTotals(double negativeCounter, double positiveCounter)
        {
            negativeTotal = negativeCounter;
            positiveTotal = positiveCounter;
            return RET_OK;
        }

        #endregion
    }
}
