/*
 * Tests ImoUsbDrvWrapper and NovramManager against the data files that Files.ProgramDir copies
 * into a fresh working directory. One test reads the 232-byte dataset, decodes and changes
 * parameters, then writes the image back and reads it again. Another plays samples from
 * ImoSamples.txt, first as a FIFO and then by index. The last two tests check the total counters
 * and the refusal of short, all-zero or unknown datasets.
 */
using System;
using System.IO;
using System.Threading;
using Renvirio.Jaldeto.Common.Bu.Imo;
using Xunit;
using UsbRetCode = Renvirio.Jaldeto.Common.Bu.Imo.ImoUsbDrvWrapper.RetCode;
using NovramRetCode = Renvirio.Jaldeto.Common.Bu.Imo.NovramManager.RetCode;

namespace ImoMonitor.Tests
{
    public class HardwareTests
    {
        [Fact]
        public void TheDatasetIsReadDecodedChangedAndWrittenBack()
        {
            string dir = Files.ProgramDir();
            ImoUsbDrvWrapper imo = new ImoUsbDrvWrapper();
            Assert.Equal(UsbRetCode.RET_OK, imo.Connect());
            Assert.True(imo.IsConnected);
            // 232 bytes is the image size the NOVRAM code works with. Both test 757 and the stub's
            // memorySize expect it.
            Array dataset = new byte[232];
            Assert.Equal(UsbRetCode.RET_OK, imo.ReadConverterDataset(ref dataset));

            NovramManager novram = new NovramManager();
            Assert.Equal(NovramRetCode.RET_OK, novram.Init(dir, "uk"));
            Assert.Equal(NovramRetCode.RET_OK, novram.SetNovram(dataset));
            Assert.Equal(NovramManager.IfcTypeDef.IFC010, novram.IfcType);

            NovramManager.ImoParam scale = new NovramManager.ImoParam();
            Assert.Equal(NovramRetCode.RET_OK, novram.GetParam("GEN_full_scale", ref scale));
            Assert.Equal("float", scale.Type);
            Assert.Equal(0.01f, (float)scale.Value);
            NovramManager.ImoParam unit = new NovramManager.ImoParam();
            Assert.Equal(NovramRetCode.RET_OK, novram.GetParam("GEN_volume_unit", ref unit));
            Assert.True(unit.IsItemList);
            // The selected item of GEN_volume_unit is id 3, with factor 1000, among seven items.
            // Table row 3 shows "l/s".
            Assert.Equal("3", unit.ValueStr);
            Assert.Equal(1000f, unit.ItemFactor);
            Assert.Equal(7, unit.ItemList.Table.Rows.Count);
            Assert.Equal("l/s", unit.ItemList.Table.Rows[3]["Display"]);

            Assert.Equal(NovramRetCode.RET_OK, novram.SetParam("GEN_full_scale", new NovramManager.ImoParam { Value = 0.02f }));
            Assert.Equal(NovramRetCode.RET_OK, novram.SetParam("FRQ_F1_puls_time_volume_2", new NovramManager.ImoParam { ValueStr = "9" }));
            // "many" is not a number, so this SetParam is refused with RET_INVALID_STRING.
            Assert.Equal(NovramRetCode.RET_INVALID_STRING, novram.SetParam("DEV_zero_point_samples", new NovramManager.ImoParam { ValueStr = "many" }));
            Array changed = new byte[232];
            Assert.Equal(NovramRetCode.RET_OK, novram.GetNovram(ref changed));
            // GEN_full_scale occupies the first four bytes as a little-endian single, so the new
            // 0.02 must appear there byte for byte.
            Assert.Equal(BitConverter.GetBytes(0.02f), new ArraySegment<byte>((byte[])changed, 0, 4));
            // After the two accepted SetParam calls, byte 56 must read 0x93.
            Assert.Equal(0x93, ((byte[])changed)[56]);

            Assert.Equal(UsbRetCode.RET_OK, imo.WriteConverterDataset(changed));
            Array again = new byte[232];
            Assert.Equal(UsbRetCode.RET_OK, imo.ReadConverterDataset(ref again));
            // A dataset read after a write must equal the image that was written.
            Assert.Equal((byte[])changed, (byte[])again);
        }

        [Fact]
        public void AMeasurementHandsOutTheSamplesInOrder()
        {
            Files.ProgramDir();
            // Each line holds tab-separated ADC value, tau value and status. The third line has no
            // status. The expected timestamps 0 and 0.01 do not come from the file, so they step
            // by 0.01 per sample.
            File.WriteAllText("ImoSamples.txt", "0.5\t0.25\t0\n-0.125\t0.0625\t2\n1e-3\t0.001\n");
            ImoUsbDrvWrapper imo = new ImoUsbDrvWrapper();
            imo.BufferType = ImoUsbDrvWrapper.BufferTypeDef.BUF_FIFO;
            Assert.Equal(UsbRetCode.RET_OK, imo.StartMeasurement());
            Thread.Sleep(100);

            ImoUsbDrvWrapper.ImoSample sample = new ImoUsbDrvWrapper.ImoSample();
            Assert.Equal(UsbRetCode.RET_OK, imo.GetSample(ref sample));
            Assert.Equal(new object[] { 0.5f, 0.25f, 0.0, 0 }, new object[] { sample.FlowAdc, sample.FlowTau, sample.TimeStamp, sample.Status });
            Assert.Equal(UsbRetCode.RET_OK, imo.GetSample(ref sample));
            Assert.Equal(new object[] { -0.125f, 0.0625f, 0.01, 2 }, new object[] { sample.FlowAdc, sample.FlowTau, sample.TimeStamp, sample.Status });
            Assert.Equal(UsbRetCode.RET_OK, imo.GetSample(ref sample));
            Assert.Equal(0.001f, sample.FlowAdc);
            // After all three samples have been taken, the FIFO reports RET_BUFFER_EMPTY.
            Assert.Equal(UsbRetCode.RET_BUFFER_EMPTY, imo.GetSample(ref sample));
            Assert.Equal(UsbRetCode.RET_OK, imo.StopMeasurement());

            imo.BufferType = ImoUsbDrvWrapper.BufferTypeDef.BUF_SINGLE;
            // In BUF_SINGLE mode only the indexed GetSample works. Index 1 gives the second sample
            // (-0.125), so indexes start at 0, and index 3 is out of range for three samples.
            Assert.Equal(UsbRetCode.RET_INVALID_BUFFER_TYPE, imo.GetSample(ref sample));
            Assert.Equal(UsbRetCode.RET_OK, imo.GetSample(1, ref sample));
            Assert.Equal(-0.125f, sample.FlowAdc);
            Assert.Equal(UsbRetCode.RET_OUT_OF_RANGE, imo.GetSample(3, ref sample));
        }

        [Fact]
        public void TheTotalCountersKeepWhatIsWritten()
        {
            ImoUsbDrvWrapper imo = new ImoUsbDrvWrapper();
            double negative = 0, positive = 0;

            // The first argument is read back as the negative counter and the second as the
            // positive one.
            Assert.Equal(UsbRetCode.RET_OK, imo.WriteTotalCounter(12.5, 3000));
            Assert.Equal(UsbRetCode.RET_OK, imo.ReadTotalCounter(ref negative, ref positive));
            Assert.Equal(12.5, negative);
            Assert.Equal(3000, positive);
        }

        [Fact]
        public void WrongDatasetsAreRefused()
        {
            string dir = Files.ProgramDir();
            ImoUsbDrvWrapper imo = new ImoUsbDrvWrapper();
            NovramManager novram = new NovramManager();
            novram.Init(dir, "uk");
            Array shortSet = new byte[10];

            // A 10-byte array is refused by both transfer directions for its length, and by
            // SetNovram for its size.
            Assert.Equal(UsbRetCode.RET_INVALID_PARAM_LENGTH, imo.ReadConverterDataset(ref shortSet));
            Assert.Equal(UsbRetCode.RET_INVALID_PARAM_LENGTH, imo.WriteConverterDataset(shortSet));
            Assert.Equal(NovramRetCode.RET_ARRAYSIZE_ERROR, novram.SetNovram(shortSet));

            // An all-zero image is refused on write. Once ImoDataset.bin in the working directory
            // holds only zeros, the read reports RET_DATASET_EMPTY too.
            Assert.Equal(UsbRetCode.RET_DATASET_EMPTY, imo.WriteConverterDataset(new byte[232]));
            File.WriteAllBytes("ImoDataset.bin", new byte[232]);
            Array empty = new byte[232];
            Assert.Equal(UsbRetCode.RET_DATASET_EMPTY, imo.ReadConverterDataset(ref empty));

            // The untouched dataset is read from the build directory, because the copy in the
            // working directory was zeroed at 762.
            byte[] ifc090 = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ImoDataset.bin"));
            ifc090[222] = 0x10;
            // With 0x10 at byte 222, NovramManager looks for ImoMonIFC090.uk. The language "uk"
            // comes from Init. That file does not exist, so SetNovram fails with
            // RET_CONFIG_FILE_NOT_FOUND.
            Assert.Equal(NovramRetCode.RET_CONFIG_FILE_NOT_FOUND, novram.SetNovram(ifc090));
            Assert.Equal("ImoMonIFC090.uk", novram.ConfigFile);
        }
    }
}
