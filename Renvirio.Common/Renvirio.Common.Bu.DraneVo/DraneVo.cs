/*
 * Runs external programs and reports their output and exit status, exchanges length-prefixed text
 * messages over Win32 named pipes, and wraps float and double values so they always parse and
 * print with a US-style decimal point. Task starts a child process with redirected output,
 * optionally under another account. StartSynchr polls the child on the calling thread and returns
 * the outcome. StartASynchr returns once the child has started, and a background thread then
 * reports progress and completion through the TaskProgress and TaskExited events. RNamedPipes
 * calls the kernel32 imports declared in Win32Kernel to create, connect and frame pipe traffic.
 * Single, RSingle, Double and RDouble convert implicitly to the primitive types and to one
 * another.
 */
using System;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Security;

namespace Renvirio.Common.Bu.DraneVo
{
    /// <summary>
    /// Event payload that carries a message, an exception, or both. A field the chosen constructor
    /// does not set stays at its default: an empty message or a null exception.
    /// </summary>
    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(string message, Exception ex)
        {
            this.message = message;
            this.ex = ex;
        }

        public ExceptionEventArgs(string message)
        {
            this.message = message;
        }

        public ExceptionEventArgs(Exception ex)
        {
            this.ex = ex;
        }

        /// <summary>
        /// Stays empty when only an exception is supplied, so readers never get null from Message.
        /// </summary>
        private string message = "";

        public string Message
        {
            get { return message; }
        }

        private Exception ex = null;

        public Exception Exception
        {
            get { return ex; }
        }
    }

    /// <summary>
    /// Wraps one external program launch. A Task keeps its process, output buffers and timing
    /// counters in instance fields, so each instance is meant to run one process at a time;
    /// starting again replaces the previous process object.
    /// </summary>
    public class Task
    {
        /// <summary>
        /// The task string becomes the process FileName, and workingDir and arguments are copied as
        /// given into StartInfo when a start method runs.
        /// </summary>
        public Task(string task, string workingDir, string arguments)
        {
            this.task = task;
            this.workingDir = workingDir;
            this.arguments = arguments;
        }

        /// <summary>
        /// Uses an empty argument string, so the program starts with no command-line arguments.
        /// </summary>
        public Task(string task, string workingDir)
        {
            this.task = task;
            this.workingDir = workingDir;
            this.arguments = "";
        }

        /// <summary>
        /// Handler signature for TaskExited. The sender is the Task itself.
        /// </summary>
        public delegate void Task_Exited(Task sender, Task.TaskExitedEventArgs e);

        /// <summary>
        /// Outcome of a start or run. Failures from this class always use ExitCode -1 and a
        /// non-null Exception. On a completed run, ErrorText holds the captured output rather than
        /// an error.
        /// </summary>
        public class ReturnCode
        {
            private System.Exception exception;

            private bool successful;

            private int exitCode;

            private string errorText;

            public ReturnCode(System.Exception exception, bool successful, int exitCode, string errorText)
            {
                this.exception = exception;
                this.successful = successful;
                this.exitCode = exitCode;
                this.errorText = errorText;
            }

            public System.Exception Exception
            {
                get { return exception; }
                set { exception = value; }
            }

            public bool Successful
            {
                get { return successful; }
                set { successful = value; }
            }

            public int ExitCode
            {
                get { return exitCode; }
                set { exitCode = value; }
            }

            /// <summary>
            /// Read-only, unlike the other properties. Depending on the path, it holds a fixed
            /// status text, the exception message, or all captured output.
            /// </summary>
            public string ErrorText
            {
                get { return errorText; }
            }
        }

        #region TaskExited

        /// <summary>
        /// Payload for TaskExited that wraps the ReturnCode describing how the run ended.
        /// </summary>
        public class TaskExitedEventArgs : EventArgs
        {
            public TaskExitedEventArgs(Task.ReturnCode returnCode)
            {
                this.returnCode = returnCode;
            }

            private Task.ReturnCode returnCode;

            public Task.ReturnCode ReturnCode
            {
                get { return returnCode; }
            }
        }

        /// <summary>
        /// StartSynchr raises this only when starting fails or throws. The asynchronous path also
        /// raises it from the worker thread on exit or timeout. Handlers may therefore run on a
        /// thread other than the caller's.
        /// </summary>
        public event Task_Exited TaskExited;

        #endregion TaskExited

        #region TaskProgress

        public delegate void Task_Progress(Task sender, Task.TaskProgresEventArgs e);

        /// <summary>
        /// Progress payload. StdOut is the whole text captured so far, not only the newest line, so
        /// handlers can replace a display rather than append to it.
        /// </summary>
        public class TaskProgresEventArgs : EventArgs
        {
            internal TaskProgresEventArgs(string stdOut, int timeRunning, int maxTimeToWait)
            {
                this.stdOut = stdOut;
                this.timeRunning = timeRunning;
                this.maxTimeToWait = maxTimeToWait;
            }

            private string stdOut;

            public string StdOut
            {
                get { return stdOut; }
            }

            /// <summary>
            /// Milliseconds counted by the polling loops. The counter adds a fixed step per poll
            /// even when the wait returned early, so it is an estimate of elapsed time.
            /// </summary>
            private int timeRunning;

            public int TimeRunning
            {
                get { return timeRunning; }
            }

            /// <summary>
            /// Exposed as MaxRunningTime. A value of 0 means no limit was set.
            /// </summary>
            private int maxTimeToWait;

            public int MaxRunningTime
            {
                get { return maxTimeToWait; }
            }
        }

        /// <summary>
        /// Raised for each captured line in StartSynchr and for each poll in the asynchronous
        /// thread. Handlers should be quick because they run inside the polling loop.
        /// </summary>
        public event Task_Progress TaskProgress;

        #endregion TaskProgress

        #region Synchr

        /// <summary>
        /// The current child process. The start methods, Kill and AsynchrThread all share it.
        /// </summary>
        private Process proc = null;

        private string task = null;

        private string workingDir = null;

        private string arguments = null;

        /// <summary>
        /// Loop flag for the polling loops. StartASynchr sets it to true before starting the worker
        /// thread, so the thread's second loop sees it set.
        /// </summary>
        private bool running = true;

        private int maxTimeToWaitInMilliSecs = 0;

        /// <summary>
        /// Accumulated wait in milliseconds. Each start resets it to 0 before polling begins.
        /// </summary>
        private int waited = 0;

        /// <summary>
        /// Receives stdout lines. StartSynchr also appends stderr lines here, so the output text
        /// mixes both streams.
        /// </summary>
        private StringBuilder stdOut = null;

        private StreamReader procStdOut;

        private StreamReader procStdErr;

        /// <summary>
        /// Used only by the asynchronous path, where stderr arrives through events on another
        /// thread. Both the append and the reads lock on this builder.
        /// </summary>
        private StringBuilder stdErr = null;

        /// <summary>
        /// Runs with no time limit: a maxTimeToWait of 0 disables the timeout check.
        /// </summary>
        public Task.ReturnCode StartSynchr(string userName, string password)
        {
            return StartSynchr(0, userName, password);
        }

        /// <summary>
        /// Blocks the caller until the child exits or the limit is reached. The method polls in 250
        /// ms steps, gathers stdout and stderr lines into one buffer, and returns a ReturnCode
        /// instead of throwing.
        /// </summary>
        public Task.ReturnCode StartSynchr(int maxTimeToWaitInMilliSecs, string userName, string password)
        {
            // Default result. It is replaced on every path the loop can end on: exit, timeout,
            // start failure or exception.
            Task.ReturnCode result = new Task.ReturnCode(null, true, 0, "Process executed successful.");
            try
            {
                this.maxTimeToWaitInMilliSecs = maxTimeToWaitInMilliSecs;
                running = false;
                waited = 0;
                proc = new Process();
                proc.StartInfo.FileName = task;
                proc.StartInfo.WorkingDirectory = workingDir;
                proc.StartInfo.Arguments = arguments;
                proc.StartInfo.CreateNoWindow = false;
                proc.EnableRaisingEvents = true;
                // An empty userName runs the child as the current user. A null userName throws
                // here and is returned through the catch block as a failed ReturnCode.
                if (userName.Length > 0)
                {
                    proc.StartInfo.UserName = userName;
                    proc.StartInfo.Password = ConvertToSecureString(password);
                }

                // Redirecting the standard streams and supplying UserName both require
                // UseShellExecute to be false.
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.RedirectStandardOutput = true;
                proc.StartInfo.RedirectStandardInput = true;
                proc.StartInfo.RedirectStandardError = true;
                
                stdOut = new StringBuilder("");
                if (proc.Start())
                {
                    procStdOut = proc.StandardOutput;
                    procStdErr = proc.StandardError;

                    running = true;
                    // One read is kept pending on each stream so that output from either stream is
                    // picked up without blocking on the other.
                    var outLine = procStdOut.ReadLineAsync();
                    var errLine = procStdErr.ReadLineAsync();

                    while (running)
                    {
                        // Takes only the lines that have already arrived, so the loop never waits
                        // here. A completed read with a null result means that stream reached its
                        // end, and draining stops.
                        while (outLine.IsCompleted && outLine.Result != null)
                        {
                            stdOut.Append(outLine.Result + "\r\n");
                            outLine = procStdOut.ReadLineAsync();
                            if (TaskProgress != null)
                            {
                                TaskProgress(this, new TaskProgresEventArgs(stdOut.ToString(), waited, maxTimeToWaitInMilliSecs));
                            }
                        }

                        // Stderr lines go into the same builder as stdout. Their order relative to
                        // stdout follows the polling order, not the order the child wrote them.
                        while (errLine.IsCompleted && errLine.Result != null)
                        {
                            stdOut.Append(errLine.Result + "\r\n");
                            errLine = procStdErr.ReadLineAsync();
                            if (TaskProgress != null)
                            {
                                TaskProgress(this, new TaskProgresEventArgs(stdOut.ToString(), waited, maxTimeToWaitInMilliSecs));
                            }
                        }

                        // After exit, the loops below wait on Result for each remaining line until
                        // both streams return null, so no output written before exit is lost.
                        if (proc.HasExited)
                        {
                            running = false;
                            for (; outLine.Result != null; outLine = procStdOut.ReadLineAsync())
                                stdOut.Append(outLine.Result + "\r\n");
                            for (; errLine.Result != null; errLine = procStdErr.ReadLineAsync())
                                stdOut.Append(errLine.Result + "\r\n");
                            // Reports Successful = true whatever exit code the child returned.
                            // Callers must check ExitCode themselves.
                            result = new ReturnCode(null, true, proc.ExitCode, stdOut.ToString());
                        }

                        if (running)
                        {
                            // Example: with a limit of 1000 the check fires after the fourth 250
                            // ms step, when waited reaches 1000. Because WaitForExit can return
                            // early, the real time may be shorter or longer.
                            proc.WaitForExit(250);
                            waited = waited + 250;
                            if (maxTimeToWaitInMilliSecs > 0)
                                if (waited >= maxTimeToWaitInMilliSecs)
                                {
                                    running = false;
                                    // On timeout the child is not stopped and TaskExited is not
                                    // raised. The caller only gets this return value and can call
                                    // Kill if needed.
                                    result = new ReturnCode(new Exception("Wait timeout"), false, -1, "Wait timeout");
                                }
                        }
                    }

                }
                else
                {
                    // Process.Start returned false, so no process was started; the failure is
                    // reported both by return value and by event.
                    result = new ReturnCode(new Exception("Could not start task"), false, -1, "Error occured while starting task");
                    if (TaskExited != null)
                    {
                        TaskExited(this, new TaskExitedEventArgs(result));
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception from setup, start or polling ends up here. The exception is kept
                // in the result, and ErrorText gets a fixed text.
                result = new ReturnCode(e, false, -1, "Exception occured");
                if (TaskExited != null)
                {
                    TaskExited(this, new TaskExitedEventArgs(result));
                }
            }

            return result;
        }

        #endregion Synchr

        #region Asynchr

        /// <summary>
        /// Starts with no time limit.
        /// </summary>
        public Task.ReturnCode StartASynchr(string userName, string password)
        {
            return StartASynchr(0 , userName, password);
        }

        /// <summary>
        /// Starts the child and returns at once. A successful result here only means the process
        /// launched. The worker thread later reports the real outcome through TaskExited and
        /// reports intermediate output through TaskProgress.
        /// </summary>
        public Task.ReturnCode StartASynchr(int maxTimeToWaitInMilliSecs, string userName, string password)
        {
            this.maxTimeToWaitInMilliSecs = maxTimeToWaitInMilliSecs;
            Task.ReturnCode result = new Task.ReturnCode(null, true, 0, "Process started successful.");
            try
            {
                waited = 0;
                proc = new Process();
                // Loads the profile of the account the child runs under. This matters mainly when
                // UserName is set.
                proc.StartInfo.LoadUserProfile = true;
                proc.StartInfo.FileName = task;
                proc.StartInfo.WorkingDirectory = workingDir;
                proc.StartInfo.Arguments = arguments;
                if (userName.Length > 0)
                {
                    proc.StartInfo.UserName = userName;
                    proc.StartInfo.Password = ConvertToSecureString(password);
                }
                proc.StartInfo.CreateNoWindow = false;
                proc.EnableRaisingEvents = true;
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.RedirectStandardOutput = true;
                proc.StartInfo.RedirectStandardInput = true;
                proc.StartInfo.RedirectStandardError = true;

                stdOut = new StringBuilder("");

                if (proc.Start())
                {
                    procStdOut = proc.StandardOutput;
                    stdErr = new StringBuilder("");
                    // Stderr is collected by the Process event callbacks on other threads, hence
                    // the lock. Null data marks the end of the stream and is skipped.
                    proc.ErrorDataReceived += (sender, e) => { if (e.Data != null) lock (stdErr) stdErr.Append(e.Data + "\r\n"); };
                    proc.BeginErrorReadLine();

                    // The thread is created before the first progress event, but is only started
                    // after running is set, so AsynchrThread never sees a stale false.
                    Thread thread = new Thread(new ThreadStart(AsynchrThread));
                    if (TaskProgress != null)
                    {
                        // Initial progress notice sent from the caller's thread before any output
                        // exists, with TimeRunning 0.
                        TaskProgress(this, new TaskProgresEventArgs(task + " started ... ", 0, maxTimeToWaitInMilliSecs));
                    }
                    running = true;
                    thread.Start();
                }
                else
                {
                    result = new ReturnCode(new Exception("Could not start task"), false, -1, "Error occured while starting task");
                    if (TaskExited != null)
                    {
                        TaskExited(this, new TaskExitedEventArgs(result));
                    }
                }
            }
            catch (Exception e)
            {
                // Unlike StartSynchr, ErrorText here carries the exception message itself.
                result = new ReturnCode(e, false, -1, e.Message);
                if (TaskExited != null)
                {
                    TaskExited(this, new TaskExitedEventArgs(result));
                }
            }

            return result;
        }

        /// <summary>
        /// Stops the current child. It must only be called after a start method has created proc,
        /// or it throws.
        /// </summary>
        public void Kill()
        {
            proc.Kill();
        }

        /// <summary>
        /// Worker loop for StartASynchr. The first phase reads stdout until its end or a timeout.
        /// The second phase waits for the process to exit, or times out, and then raises
        /// TaskExited. All events raised here run on this background thread.
        /// </summary>
        private void AsynchrThread()
        {
            var outLine = procStdOut.ReadLineAsync();
            // Keeps going while a read is still pending or the last completed read returned a
            // line. It stops once a completed read returns null, which means stdout has closed.
            while (!outLine.IsCompleted || outLine.Result != null)
            {
                if (outLine.IsCompleted)
                {
                    stdOut.Append(outLine.Result + "\r\n");
                    outLine = procStdOut.ReadLineAsync();
                }
                // Fires on every 250 ms poll, even when no new line arrived, so handlers can see
                // TimeRunning advance.
                if (TaskProgress != null)
                {
                    TaskProgress(this, new TaskProgresEventArgs(stdOut.ToString(), waited, maxTimeToWaitInMilliSecs));
                }

                // The step is counted as 250 ms whether or not the wait returned early. Example:
                // with a 2000 ms limit, the eighth poll brings waited to 2000 and triggers the
                // timeout.
                proc.WaitForExit(250);
                waited = waited + 250;
                if (maxTimeToWaitInMilliSecs > 0)
                    if (waited >= maxTimeToWaitInMilliSecs)
                    {
                        running = false;
                        // Stderr is merged and the final events are sent only when a TaskExited
                        // handler is attached. Without one, the thread just stops silently.
                        if (TaskExited != null)
                        {
                            lock (stdErr)
                            {
                                stdOut.Append(stdErr.ToString());
                            }
                            if (TaskProgress != null)
                            {
                                TaskProgress(this, new TaskProgresEventArgs(stdOut.ToString(), waited, maxTimeToWaitInMilliSecs));
                            }
                            TaskExited(this, new TaskExitedEventArgs(new ReturnCode(new Exception("Wait timeout"), false, -1, "Wait timeout exeded. " + stdOut.ToString())));
                        }
                        // Leaves the read loop. Because running is now false, the second phase is
                        // skipped and the thread ends.
                        break;
                    }
            }

            // Reached after stdout has ended. The loop now only waits for the process to exit,
            // stepping 1000 ms per poll.
            while (running)
            {
                if (proc.HasExited)
                {
                    running = false;
                    if (TaskExited != null)
                    {
                        // On normal exit the result holds only the stdout text. Stderr collected
                        // in stdErr is not merged on this path.
                        TaskExited(this, new TaskExitedEventArgs(new ReturnCode(null, true, proc.ExitCode, stdOut.ToString())));
                    }
                }

                if (running)
                {
                    // Reads any remaining stdout lines synchronously before the progress report.
                    while (!procStdOut.EndOfStream)
                    {
                        stdOut.Append(procStdOut.ReadLine() + "\r\n");
                    }
                    if (TaskProgress != null)
                    {
                        TaskProgress(this, new TaskProgresEventArgs(stdOut.ToString(), waited, maxTimeToWaitInMilliSecs));
                    }
    
                    // Coarser 1000 ms step than the first phase. Each poll adds 1000 to waited, so
                    // the timeout is checked with one-second resolution here.
                    proc.WaitForExit(1000);
                    waited = waited + 1000;

                    if (maxTimeToWaitInMilliSecs > 0)
                        if (waited >= maxTimeToWaitInMilliSecs)
                        {
                            // Timeout in the second phase. Stderr is merged into the output for
                            // the final progress and exit events, and the child is left running.
                            running = false;
                            lock (stdErr)
                            {
                                stdOut.Append(stdErr.ToString());
                            }
                            if (TaskProgress != null)
                            {
                                TaskProgress(this, new TaskProgresEventArgs(stdOut.ToString(), waited, maxTimeToWaitInMilliSecs));
                            }
                            if (TaskExited != null)
                            {
                                TaskExited(this, new TaskExitedEventArgs(new ReturnCode(new Exception("Wait timeout"), false, -1, "Wait timeout exeded. " + stdOut.ToString())));
                            }
                        }
                }
            }
           
        }

        #endregion Asynchr

        /// <summary>
        /// Copies the password one character at a time into a SecureString, as Process requires. A
        /// null password throws and is handled by the calling method's catch block.
        /// </summary>
        private SecureString ConvertToSecureString(string str)
        {
            SecureString sstr = new SecureString();
            foreach (char c in str)
            {
                sstr.AppendChar(c);
            }
            return sstr;
        }
    }

    /// <summary>
    /// Thin wrapper over one named-pipe handle. The server side calls CreateDuplexNamedPipe, then
    /// Connect. The client side calls CreateFile. Both then exchange messages through Write and
    /// Read on the shared FileStream.
    /// </summary>
    public class RNamedPipes
    {
        /// <summary>
        /// Raw handle stored as an int. -1 is the invalid-handle value returned by CreateNamedPipe
        /// and CreateFile on failure.
        /// </summary>
        protected int handle = -1;
        /// <summary>
        /// Pipe buffer size in bytes. Write also derives its maximum message length from this
        /// value.
        /// </summary>
        protected const int maxBufferSize = 131072;

        /// <summary>
        /// Stream over the pipe handle, created by Connect or CreateFile. Write and Read throw
        /// inside their try blocks if it is still null.
        /// </summary>
        protected FileStream fs = null;

        /// <summary>
        /// Creates a single-instance, message-type, blocking duplex pipe with 131072-byte in and
        /// out buffers. Returns whether a valid handle came back; Marshal.GetLastWin32Error, via
        /// GetLastError below, gives the reason on failure.
        /// </summary>
        public bool CreateDuplexNamedPipe(string name)
        {
            try
            {
                handle = Win32Kernel.CreateNamedPipe(name,
                    Win32Kernel.PIPE_ACCESS_DUPLEX,
                    Win32Kernel.PIPE_TYPE_MESSAGE | Win32Kernel.PIPE_WAIT | Win32Kernel.PIPE_ACCEPT_REMOTE_CLIENTS,
                    1,
                    maxBufferSize,
                    maxBufferSize,
                    0,
                    UIntPtr.Zero
                    );
            }
            catch
            {
                // Any failure in this class is signalled audibly by a one-second 1000 Hz beep,
                // except Write's ten-millisecond beep, and then through the return value.
                Win32Kernel.Beep(1000, 1000);
            }
            return handle != -1;
        }

        /// <summary>
        /// Returns the error code saved by the most recent kernel32 import declared with
        /// SetLastError. It is only meaningful when called right after the failing call on the same
        /// thread.
        /// </summary>
        public string GetLastError()
        {
            string ret = "";
            try
            {
                ret = "GetLastError code " + Marshal.GetLastWin32Error().ToString();
            }
            catch (Exception ex)
            {
                ret = "GetLastError catched : " + ex.Message;
            }
            return ret;
        }

        /// <summary>
        /// Blocks until a client opens the pipe, because it waits synchronously with no overlapped
        /// structure. On success it wraps the handle in a FileStream for Read and Write.
        /// </summary>
        public bool Connect()
        {
            bool ret = false;
            try
            {
                ret = Win32Kernel.ConnectNamedPipe(handle, UIntPtr.Zero);
                if (!ret)
                {
                    int code = Marshal.GetLastWin32Error();
                    // Error 535 means a client connected between pipe creation and this call. The
                    // pipe is usable, so this counts as success.
                    if (code == Win32Kernel.ERROR_PIPE_CONNECTED)
                    {
                        ret = true;
                    }
                }
                if (ret)
                {
                    // ownsHandle is false, so disposing the stream does not close the pipe. Close
                    // must be called to release the handle.
                    fs = new FileStream((IntPtr)handle, FileAccess.ReadWrite, false);
                    if (fs == null)
                    {
                        ret = false;
                    }
                }
            }
            catch
            {
                Win32Kernel.Beep(1000, 1000);
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Closes the raw handle. CloseHandle returns nonzero on success, which maps to true.
        /// </summary>
        public bool Close()
        {
            bool ret = false;
            try
            {
                ret = Win32Kernel.CloseHandle(handle) > 0;
            }
            catch
            {
                Win32Kernel.Beep(1000, 1000);
            }
            return ret;
        }

        /// <summary>
        /// Server-side disconnect of the current client. A later Connect creates a new FileStream
        /// over the same handle.
        /// </summary>
        public bool Disconnect()
        {
            bool ret = true;
            try
            {
                ret = Win32Kernel.DisconnectNamedPipe(handle);
            }
            catch
            {
                Win32Kernel.Beep(1000, 1000);
            }
            return ret;
        }

        /// <summary>
        /// Client side: opens an existing pipe by name for reading and writing and wraps it in a
        /// FileStream. The server must already have created the pipe.
        /// </summary>
        public bool CreateFile(string name)
        {
            try
            {
                // A share mode of 0 requests exclusive access to the opened handle.
                handle = Win32Kernel.CreateFile(name,
                    Win32Kernel.GENERIC_READ | Win32Kernel.GENERIC_WRITE,
                    0,
                    UIntPtr.Zero,
                    Win32Kernel.OPEN_EXISTING,
                    0,
                    0
                );
                if (handle != -1)
                {
                    fs = new FileStream((IntPtr)handle, FileAccess.ReadWrite, false);
                }
            }
            catch
            {
                Win32Kernel.Beep(1000, 1000);
            }
            return this.fs != null;
        }

        /// <summary>
        /// Sends one framed message: a two-byte little-endian character count followed by each
        /// UTF-16 code unit as two bytes. Strings over 65535 characters are cut to that length, and
        /// a short beep sounds. Returns false if anything throws, for example on a null string or
        /// before a connection exists.
        /// </summary>
        public bool Write (string stringToWrite)
        {
            bool success = false;
            try
            {
                int toWrite = maxBufferSize / 2 - 1; // Each character could be 2 bytes so only write half the max size, and the length must fit in 2 bytes
                if (stringToWrite.Length <= toWrite)
                {
                    toWrite = stringToWrite.Length;
                }
                else
                {
                    Win32Kernel.Beep(1000, 10);
                }
                // Example: "Hi" is sent as 02 00 48 00 69 00, which is 2 + 2×2 bytes. The largest
                // message is 2 + 2×65535 = 131072 bytes, exactly the pipe buffer size.
                fs.WriteByte((byte)(toWrite & 0xff));
                fs.WriteByte((byte)((toWrite >> 8) & 0xff));
                for (int i = 0; i < toWrite; i++)
                {
                    // Low byte first, then high byte. Read rebuilds each character in this order.
                    fs.WriteByte((byte)(stringToWrite[i]));
                    fs.WriteByte((byte)(stringToWrite[i] >> 8));
                }
                // The bytes are written one by one into the FileStream buffer, and Flush pushes
                // the whole message to the pipe.
                fs.Flush();
                success = true;
            }
            catch
            {
                Win32Kernel.Beep(1000, 10);
            }
            return success;
        }

        /// <summary>
        /// Reads one message in Write's format, blocking until the bytes arrive. It returns null if
        /// an exception occurs.
        /// </summary>
        public string Read()
        {
            string ret = null;
            StringBuilder sb = new StringBuilder();
            try
            {
                // At end of stream ReadByte returns -1, giving -1 + 256×(-1) = -257. The loop then
                // does not run and an empty string is returned.
                int toRead = fs.ReadByte() + 256 * fs.ReadByte();
                for (int i = 0; i < toRead; i++)
                {
                    int l = fs.ReadByte();
                    int u = fs.ReadByte();
                    // Rebuilds the character as high×256 + low. For example, bytes 48 00 give
                    // 0x0048.
                    char c = (char)(u * 256 + l);
                    sb.Append(c);
                }
                ret = sb.ToString();
            }
            catch
            {

            }
            return ret;
        }
    }

    /// <summary>
    /// P/Invoke declarations and constants for kernel32 calls used by RNamedPipes. Handles are
    /// passed as int, matching the handle field there.
    /// </summary>
    internal class Win32Kernel
    {

        #region Constants
        public const uint PIPE_ACCESS_INBOUND = 0x00000001;
        public const uint PIPE_ACCESS_OUTBOUND = 0x00000002;
        public const uint PIPE_ACCESS_DUPLEX = 0x00000003;

        public const uint FILE_FLAG_FIRST_PIPE_INSTANCE = 0x00080000;

        public const uint FILE_FLAG_WRITE_THROUGH = 0x80000000;
        public const uint FILE_FLAG_OVERLAPPED = 0x40000000;

        public const uint WRITE_DAC = 0x00040000;
        public const uint WRITE_OWNER = 0x00080000;
        public const uint ACCESS_SYSTEM_SECURITY = 0x01000000;

        public const uint PIPE_TYPE_BYTE = 0x00000000;
        public const uint PIPE_TYPE_MESSAGE = 0x00000004;

        public const uint PIPE_READ_MODE_BYTE = 0x00000000;
        public const uint PIPE_READ_MODE_MESSAGE = 0x00000002;

        public const uint PIPE_WAIT = 0x00000000;
        public const uint PIPE_NO_WAIT = 0x00000001;

        public const uint PIPE_ACCEPT_REMOTE_CLIENTS = 0x00000000;
        public const uint PIPE_REJECT_REMOTE_CLIENTS = 0x00000008;

        public const uint FILE_READ_ATTRIBUTES = (0x0080);
        public const uint FILE_READ_DATA = (0x0001);
        public const uint FILE_READ_EA = (0x0008);
        public const uint STANDARD_RIGHTS_READ = (0x00020000);
        public const uint SYNCHRONIZE = (0x00100000);

        public const uint FILE_APPEND_DATA = (0x0004);
        public const uint FILE_WRITE_ATTRIBUTES = (0x0100);
        public const uint FILE_WRITE_DATA = (0x0002);
        public const uint FILE_WRITE_EA = (0x0010);
        public const uint STANDARD_RIGHTS_WRITE = (0x00020000);

        /// <summary>
        /// Built here from individual file access rights rather than the single generic access bit.
        /// The same is done for GENERIC_WRITE below.
        /// </summary>
        public const uint GENERIC_READ      = FILE_READ_ATTRIBUTES | FILE_READ_DATA | FILE_READ_EA | STANDARD_RIGHTS_READ | SYNCHRONIZE;
        public const uint GENERIC_WRITE     = FILE_APPEND_DATA | FILE_WRITE_ATTRIBUTES | FILE_WRITE_DATA | FILE_WRITE_EA | STANDARD_RIGHTS_WRITE | SYNCHRONIZE;


        public const uint OPEN_EXISTING = 3;

        /// <summary>
        /// The error code that Connect treats as an already-connected client rather than a failure.
        /// </summary>
        public const uint ERROR_PIPE_CONNECTED = 535;
        #endregion Constants

        /// <summary>
        /// Sequential layout for passing to native code. nLength fills itself with the marshalled
        /// size of this class.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class LPSECURITY_ATTRIBUTES
        {
            public int nLength = Marshal.SizeOf(typeof(LPSECURITY_ATTRIBUTES));
            public long lpSecurityDescriptor;
            public bool bInheritHandle;
        }

        [DllImport("kernel32.dll")]
        public static extern bool Beep(
        uint dwFreq, // sound frequency, in hertz
        uint dwDuration // sound duration, in milliseconds
        );


        /// <summary>
        /// CharSet.Unicode marshals the pipe name as UTF-16. SetLastError makes the failure code
        /// available to Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern int CreateNamedPipe(
           String lpName,
           UInt32 dwOpenMode,
           UInt32 dwPipeMode,
           UInt32 nMaxInstances,
           UInt32 nOutBufferSize,
           UInt32 nInBufferSize,
           UInt32 nDefaultTimeOut,
           UIntPtr lpSecurityAttributes);


        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool ConnectNamedPipe(
           int hNamedPipe,
           UIntPtr lpOverlapped);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int CloseHandle(
           int handle);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool DisconnectNamedPipe(
           int handle);

        /// <summary>
        /// No CharSet is given, so the name uses the default ANSI marshalling, unlike
        /// CreateNamedPipe.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int CreateFile (
            string lpName,
            uint dwDesiredAccess,
            uint dwShareMode,
            UIntPtr lpSecurityAttributes,
            uint dwCreationDisposition,
            uint dwFlagsAndAttributes,
            int hTemplateFile
        );
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int GetLastError();
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern UIntPtr CreateSharedMemory(uint maxSize, uint initialSize);
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern UIntPtr AllocateSharedMemory(UIntPtr sharedMem, uint size);
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int DeleteSharedMemory(UIntPtr sharedMem);
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern void FreeSharedMemory(UIntPtr sharedMem, UIntPtr memory);
    }




    /// <summary>
    /// Serializable float wrapper that always parses and prints with en-US number formatting,
    /// whatever the thread culture. It converts implicitly to and from float and implicitly to
    /// RSingle.
    /// </summary>
    [Serializable]
    public class Single
    {
        public Single(string singleString)
        {
            s = Parse(singleString);
        }

        public Single(float sng)
        {
            s = sng;
        }

        public override string ToString()
        {
            // The second argument false ignores user overrides of the en-US culture, so the output
            // always uses '.' as the decimal separator.
            return s.ToString(new CultureInfo("en-US", false).NumberFormat);
        }

        public float ToSingle()
        {
            return s;
        }

        /// <summary>
        /// Converting a null Single throws, because the value is read through the instance.
        /// </summary>
        public static implicit operator RSingle(Single sng)
        {
            return new RSingle(sng);
        }

        public static implicit operator float(Single sng)
        {
            return sng.ToSingle();
        }

        public static implicit operator Single(float sng)
        {
            return new Single(sng);
        }

        /// <summary>
        /// The wrapped value. It is a public field, so it is serialized and can be changed
        /// directly.
        /// </summary>
        public float s;

        /// <summary>
        /// Throws on text that is not a valid number. It uses the default float style, so "1,234.5"
        /// parses as 1234.5.
        /// </summary>
        public static float Parse(string theSingle)
        {
            return float.Parse(theSingle, new CultureInfo("en-US", false).NumberFormat);
        }

        public static bool TryParse(string theSingle, out float sng)
        {
            // NumberStyles.Any also accepts currency symbols, surrounding whitespace, exponents
            // and parentheses, so "(5)" yields -5.
            return float.TryParse(theSingle, NumberStyles.Any, new CultureInfo("en-US", false).NumberFormat, out sng);
        }


        public static bool TryParse(string theSingle, out Single sng)
        {
            float tmp = 0;
            bool ret = float.TryParse(theSingle, NumberStyles.Any, new CultureInfo("en-US", false).NumberFormat, out tmp);
            if (ret == true)
            {
                sng = new Single(tmp);
            }
            else
            {
                // On failure the out value is NaN, created through the implicit float conversion,
                // and not a null reference.
                sng = float.NaN; 
            }
            return ret;
        }

        /// <summary>
        /// Checks the text as a double, not a float, so it reports whether the text is numeric at
        /// all, not whether it fits in a float.
        /// </summary>
        public static bool IsNumeric(string number)
        {
            
            double v;

            return double.TryParse(number, NumberStyles.Any, new CultureInfo("en-US", false).NumberFormat, out v); 
        }

        public static string ToString(float theSingle)
        {
            return theSingle.ToString(new CultureInfo("en-US", false).NumberFormat);
        }

        public static string ToString(float theSingle, string format)
        {
            return theSingle.ToString(format, new CultureInfo("en-US", false).NumberFormat);
        }
    }

    /// <summary>
    /// Float wrapper like Single. It adds a parameterless constructor, construction from double and
    /// RDouble, and format-string output.
    /// </summary>
    [Serializable]
    public class RSingle
    {
        
        /// <summary>
        /// Leaves s at 0.
        /// </summary>
        public RSingle()
        {
        }

        public RSingle(string singleString)
        {
            s = Parse(singleString);
        }

        public RSingle(float sng)
        {
            s = sng;
        }

        /// <summary>
        /// Narrows to float, so precision is lost. For example, the double 0.1 is stored as the
        /// nearest float, about 0.100000001.
        /// </summary>
        public RSingle(double dbl)
        {
            s = (float)dbl;
        }

        public override string ToString()
        {
            return s.ToString(new CultureInfo("en-US", false).NumberFormat);
        }

        public string ToString(string format)
        {
            return s.ToString(format, new CultureInfo("en-US", false).NumberFormat);
        }


        public float ToSingle()
        {
            return s;
        }

        public static implicit operator float(RSingle sng)
        {
            return sng.ToSingle();
        }

        public static implicit operator RSingle(float sng)
        {
            return new RSingle(sng);
        }

        public static implicit operator RSingle(double dbl)
        {
            return new RSingle(dbl);
        }

        public static implicit operator Single(RSingle sng)
        {
            return new Single(sng.ToSingle());
        }

        /// <summary>
        /// Narrows the double value to float in the same way as the double constructor.
        /// </summary>
        public static implicit operator RSingle(RDouble dbl)
        {
            return new RSingle((float)dbl.ToDouble());
        }

        public float s;

        public static float Parse(string theSingle)
        {
            return float.Parse(theSingle, new CultureInfo("en-US", false).NumberFormat);
        }

        public static bool TryParse(string theSingle, out float sng)
        {
            return float.TryParse(theSingle, NumberStyles.Any, new CultureInfo("en-US", false).NumberFormat, out sng);
        }

        public static bool TryParse(string theSingle, out RSingle sng)
        {
            float tmp = 0;
            bool ret = float.TryParse(theSingle, NumberStyles.Any, new CultureInfo("en-US", false).NumberFormat, out tmp);
            if (ret == true)
            {
                sng = new RSingle(tmp);
            }
            else
            {
                // Failed parses yield an RSingle holding NaN.
                sng = float.NaN;
            }
            return ret;
        }

        public static bool IsNumeric(string number)
        {

            double v;

            return double.TryParse(number, NumberStyles.Any, new CultureInfo("en-US", false).NumberFormat, out v);
        }

        public static string ToString(float theSingle)
        {
            return theSingle.ToString(new CultureInfo("en-US", false).NumberFormat);
        }

        public static string ToString(float theSingle, string format)
        {
            return theSingle.ToString(format, new CultureInfo("en-US", false).NumberFormat);
        }

    }

    /// <summary>
    /// Serializable double wrapper with en-US parsing and formatting. It converts implicitly to and
    /// from double and to RDouble.
    /// </summary>
    [Serializable]
    public class Double
    {
        public Double(string doubleString)
        {
            d = Parse(doubleString);
        }

        public Double(double dbl)
        {
            d = dbl;
        }

        public override string ToString()
        {
            return d.ToString(new CultureInfo("en-US", false).NumberFormat);
        }

        public double ToDouble()
        {
            return d;
        }

        public static implicit operator double(Double d)
        {
            return d.ToDouble();
        }

        public static implicit operator Double(double dbl)
        {
            return new Double(dbl);
        }

        public static implicit operator RDouble(Double dbl)
        {
            return new RDouble(dbl.ToDouble());
        }

        private double d;

        public static double Parse(string theDouble)
        {
            return double.Parse(theDouble, new CultureInfo("en-US", false).NumberFormat);
        }

        public static bool TryParse(string theSingle, out double dbl)
        {
            return double.TryParse(theSingle, NumberStyles.Any, new CultureInfo("en-US", false).NumberFormat, out dbl);
        }

        public static bool TryParse(string theSingle, out Double dbl)
        {
            double tmp = 0;
            bool ret = double.TryParse(theSingle, NumberStyles.Any, new CultureInfo("en-US", false).NumberFormat, out tmp);
            if (ret == true)
            {
                dbl = new Double(tmp);
            }
            else
            {
                // Failed parses give NaN through the implicit double conversion.
                dbl = double.NaN;
            }
            return ret;
        }

        public static bool IsNumeric(string number)
        {

            double v;

            return double.TryParse(number, NumberStyles.Any, new CultureInfo("en-US", false).NumberFormat, out v);
        }

        public static string ToString(double theDouble)
        {
            return theDouble.ToString(new CultureInfo("en-US", false).NumberFormat);
        }

        public static string ToString(double theDouble, string format)
        {
            return theDouble.ToString(format, new CultureInfo("en-US", false).NumberFormat);
        }
    }

    /// <summary>
    /// Double wrapper like Double. It adds format-string output and conversions from RSingle.
    /// </summary>
    [Serializable]
    public class RDouble
    {
        public RDouble(string doubleString)
        {
            d = Parse(doubleString);
        }

        public RDouble(double dbl)
        {
            d = dbl;
        }

        public override string ToString()
        {
            return d.ToString(new CultureInfo("en-US", false).NumberFormat);
        }

        public string ToString(string format)
        {
            return d.ToString(format, new CultureInfo("en-US", false).NumberFormat);
        }

        public double ToDouble()
        {
            return d;
        }

        public static implicit operator double(RDouble dbl)
        {
            return dbl.ToDouble();
        }

        public static implicit operator RDouble(double dbl)
        {
            return new RDouble(dbl);
        }

        public static implicit operator Double(RDouble dbl)
        {
            return new Double(dbl.ToDouble());
        }

        /// <summary>
        /// Widening from float keeps the float's exact value. For example, 0.1f becomes about
        /// 0.100000001490116 as a double, not 0.1.
        /// </summary>
        public static implicit operator RDouble(RSingle sng)
        {
            return new RDouble(sng.ToSingle());
        }

        private double d;

        public static double Parse(string theDouble)
        {
            return double.Parse(theDouble, new CultureInfo("en-US", false).NumberFormat);
        }

        public static bool TryParse(string theSingle, out double dbl)
        {
            return double.TryParse(theSingle, NumberStyles.Any, new CultureInfo("en-US", false).NumberFormat, out dbl);
        }

        public static bool TryParse(string theSingle, out RDouble dbl)
        {
            double tmp = 0;
            bool ret = double.TryParse(theSingle, NumberStyles.Any, new CultureInfo("en-US", false).NumberFormat, out tmp);
            if (ret == true)
            {
                dbl = new RDouble(tmp);
            }
            else
            {
                dbl = double.NaN;
            }
            return ret;
        }

        public static bool IsNumeric(string number)
        {

            double v;

            return double.TryParse(number, NumberStyles.Any, new CultureInfo("en-US", false).NumberFormat, out v);
        }

        public static string ToString(double theDouble)
        {
            return theDouble.ToString(new CultureInfo("en-US", false).NumberFormat);
        }

        public static string ToString(double theDouble, string format)
        {
            return theDouble.ToString(format, new CultureInfo("en-US", false).NumberFormat);
        }
    }

    /// <summary>
    /// Helper that switches number formatting for the calling thread.
    /// </summary>
    public class NumberFormat
    {
        /// <summary>
        /// Sets the calling thread's culture to en-US with '.' and ',' forced as separators. Other
        /// threads, including those created later, keep their own culture.
        /// </summary>
        public static void UseUSDecimalPoint()
        {
            CultureInfo us = new CultureInfo("en-US");
            us.NumberFormat.NumberDecimalSeparator = ".";
            us.NumberFormat.NumberGroupSeparator = ",";
            System.Threading.Thread.CurrentThread.CurrentCulture = us;
        }
    }
}
