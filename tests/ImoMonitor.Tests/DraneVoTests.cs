using System.Globalization;
using System.Threading;
using Renvirio.Common.Bu.DraneVo;
using Xunit;
using Double = Renvirio.Common.Bu.DraneVo.Double;
using Single = Renvirio.Common.Bu.DraneVo.Single;

namespace ImoMonitor.Tests
{
    public class DraneVoTests
    {
        [Fact]
        public void StartSynchrReturnsTheOutputAndExitCode()
        {
            Task.ReturnCode result = new Task("/bin/sh", "/tmp", "-c \"echo measured; echo twice; echo thrice; exit 3\"").StartSynchr("", "");

            Assert.True(result.Successful);
            Assert.Equal(3, result.ExitCode);
            Assert.Equal("measured\r\ntwice\r\nthrice\r\n", result.ErrorText);
        }

        [Fact]
        public void StartingAMissingProgramIsNotSuccessful()
        {
            Task.ReturnCode result = new Task("/no/such/program", "/tmp").StartSynchr("", "");

            Assert.False(result.Successful);
            Assert.Equal(-1, result.ExitCode);
            Assert.NotNull(result.Exception);
        }

        [Fact]
        public void NumbersUseAPointWhateverTheCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                double d;
                Single f;
                float g;
                Assert.True(Double.TryParse("1.25", out d));
                Assert.Equal(1.25, d);
                Assert.True(Single.TryParse("2.5", out f));
                Assert.Equal(2.5f, f.ToSingle());
                Assert.True(Single.TryParse("2.5", out g));
                Assert.Equal(2.5f, g);
                Assert.Equal("0.125", Double.ToString(0.125));
                Assert.Equal("3.50", Single.ToString(3.5f, "0.00"));
                Assert.Equal(0.5, (double)new RDouble("0.5"));
                Assert.False(Double.IsNumeric("1,5x"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
