/*
 * Tests the DraneVo Task wrapper by running /bin/sh commands, and the DraneVo number helpers under
 * a German culture. StartSynchr is checked for its exit code, its collected output, a child that
 * writes heavily to standard error, and a timeout. StartASynchr is checked for the TaskExited
 * event, including how often it fires when a timeout is followed by the real end of the run.
 * Starting a program that does not exist must fail with an exception and exit code -1.
 */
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
            // The echo lines go to standard output, yet they are expected in ErrorText, each
            // ending in "\r\n". The run exits with 3 and still counts as Successful, so Successful
            // does not mean a zero exit code.
            Task.ReturnCode result = new Task("/bin/sh", "/tmp", "-c \"echo measured; echo twice; echo thrice; exit 3\"").StartSynchr("", "");

            Assert.True(result.Successful);
            Assert.Equal(3, result.ExitCode);
            Assert.Equal("measured\r\ntwice\r\nthrice\r\n", result.ErrorText);

            result = null;
            // seq 20000 writes 108,894 bytes to standard error, which is more than a default 64
            // KiB Linux pipe buffer. Running on a background thread with a 20 s Join turns a
            // blocked pipe into a failed assertion instead of a hung test run.
            Thread run = new Thread(() => result = new Task("/bin/sh", "/tmp", "-c \"seq 20000 >&2; echo done\"").StartSynchr("", ""));
            run.IsBackground = true;
            run.Start();
            Assert.True(run.Join(20000), "a run that writes much to standard error hangs");
            Assert.Equal(0, result.ExitCode);
            Assert.Contains("\r\n20000\r\n", result.ErrorText);
            Assert.Contains("done\r\n", result.ErrorText);

            // The 500 ms limit ends the wait long before the 3 s sleep. This gives an unsuccessful
            // result whose ErrorText is exactly "Wait timeout".
            result = new Task("/bin/sh", "/tmp", "-c \"sleep 3; echo late\"").StartSynchr(500, "", "");
            Assert.False(result.Successful);
            Assert.Equal("Wait timeout", result.ErrorText);
        }

        [Fact]
        public void StartASynchrReportsTheExitOnceAndInTime()
        {
            int exits = 0;
            Task.ReturnCode result = null;
            ManualResetEvent exited = new ManualResetEvent(false);
            Task task = new Task("/bin/sh", "/tmp", "-c \"seq 20000 >&2; echo done\"");
            task.TaskExited += (sender, e) => { exits++; result = e.ReturnCode; exited.Set(); };
            Assert.True(task.StartASynchr("", "").Successful);
            Assert.True(exited.WaitOne(20000), "a run that writes much to standard error never ends");
            Assert.True(result.Successful);
            // Unlike StartSynchr at 381, the asynchronous result holds only the standard-output
            // line "done\r\n", not the standard-error lines.
            Assert.Equal("done\r\n", result.ErrorText);

            exited.Reset();
            task = new Task("/bin/sh", "/tmp", "-c \"echo begun; sleep 3; for i in 1 2 3 4 5 6 7 8; do echo tick; done; echo oops >&2\"");
            task.TaskExited += (sender, e) => { exits++; result = e.ReturnCode; exited.Set(); };
            task.StartASynchr(1000, "", "");
            Assert.True(exited.WaitOne(2500), "the timeout waits for the end of the run");
            Thread.Sleep(4000);
            // exits counts the events of both tasks, so a total of 2 means that the second task,
            // which times out after 1 s and ends for real about 3 s later, raised TaskExited only
            // once. The result kept is the timeout result.
            Assert.Equal(2, exits);
            Assert.False(result.Successful);
            Assert.StartsWith("Wait timeout exeded. ", result.ErrorText);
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
                // The trailing "x" makes the text non-numeric, whatever the comma would mean.
                Assert.False(Double.IsNumeric("1,5x"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
