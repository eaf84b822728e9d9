using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Threading;

namespace Renvirio.Common.Ui.LogFile
{
    /// <summary>
    /// Methods for writing a log to a disk file
    /// </summary>
    public class Writer 
    {
        private string logFilename;
        private StreamWriter stream;
        private bool useListener;
        private Exception exception = null;
        private int suspendLogging;
        private bool suspendAllowed;
        private StringBuilder suspendedLog;

        private Renvirio.Common.Bu.DraneVo.IoMutex mutex;

        private bool useMutex = true;

        /// <summary>
        /// Function to create a new log file instance
        /// </summary>
        public Writer()
        {
        }

        /// <summary>
        /// Method to open the log file
        /// </summary>
        /// <param name="filename">Name of the file which contains the stored log messages</param>
        public Writer(string filename)
        {
            Open(filename, false);
        }

        public Writer(string filename, bool useListener)
        {
            Open(filename, useListener);
        }

        /// <summary>
        /// Constructor with option of not using mutex locking when outputing messages.  This
        /// option can be used for log files that are owned by a single application.
        /// </summary>
        /// <param name="filename">Name of the file will contain the log messages.</param>
        /// <param name="useListener"></param>
        public Writer(string filename, bool useListener, bool useMutex)
        {
            // Set before Open, because Open already writes the startup lines through Lock.
            this.useMutex = useMutex;
            Open(filename, useListener);
        }


        /// <summary>
        /// Gets the last exception that may have been thrown by the last method called
        /// </summary>
        public Exception LastException
        {
            // Holds the most recent failure; a successful call never clears it.
            get
            {
                return exception;
            }
        }

		private void Lock()
        {
            if (useMutex)
            {
                mutex.Lock();
            }
        }

        private void Unlock()
        {
            if (useMutex)
            {
                mutex.UnLock();
            }
        }


        private void LogError(string msg)
        {
        }

        /// <summary>
        /// Allow/disallow suspended messages
        /// </summary>
        public bool SuspendAllowed
        {
            // Turning this off only stops new increments; a suspension already counted lasts until
            // matching false sets.
            set
            {
                Lock();

                //
                // Make sure to write out any still suspended messages. 
                //
                WriteSuspendedLog();

                suspendAllowed = value;

                Unlock();
            }
        }

        /// <summary>
        /// Suspension nests as a counter. Each true adds one, but only while suspension is allowed.
        /// Each false removes one and never goes below zero. Example: true, true, false leaves the
        /// log suspended, and the second false writes the buffer out.
        /// </summary>
        public bool SuspendLogging
        {
            get
            {
                bool suspended = false;

                Lock();

                if (suspendLogging > 0)
                {
                    suspended = true;
                }

                Unlock();

                return suspended;
            }

            set
            {
                Lock();

                if (value && suspendAllowed)
                {
                    suspendLogging++;
                }
                else if (!value && suspendLogging > 0)
                {
                    suspendLogging--;
                }

                if (suspendLogging == 0)
                {
                    WriteSuspendedLog();
                }

                Unlock();
            }
        }


        /// <summary>
        /// Method to open a disk file used for storing test log messages
        /// </summary>
        /// <param name="filename">Name of the file which contains the stored log messages</param>
        public void Open(string filename, bool useListener)
        {
            try
            {
                mutex = new Renvirio.Common.Bu.DraneVo.IoMutex();

                this.useListener = useListener;

                suspendedLog = new StringBuilder();
                suspendLogging = 0;
                suspendAllowed = true;

                logFilename = filename;

                stream = new StreamWriter(logFilename, true);

                Output(9, "########################Program startup########################", false);
                Output(9, Environment.UserDomainName + "\\" + Environment.UserName + " @ " + Environment.MachineName, false);
                Output(9, Environment.OSVersion.ToString() + " .NET Framework " + Environment.Version.ToString(), false);
            }
            catch (Exception ex)
            {
                // If the file could not be opened, the stream stays null and every later Output
                // fails inside its try, replacing LastException.
                exception = ex;
                LogError("Error in Open() : " + ex.Message);
            }
        }

        private void WriteSuspendedLog()
        {
            if (suspendedLog.Length > 0)
            {
                stream.Write(suspendedLog);
                // Cleared before the Output call below, because Output calls back into this
                // method; the empty buffer ends that recursion instead of writing the lines twice.
                suspendedLog.Length = 0;
                Output(9, "Suspended log written to disk", false);
            }
        }

        /// <summary>
        /// Method to clear the listener of the log
        /// </summary>
        public void Clear()
        {
            Lock();

            try
            {
                if (useListener)
                {
                    LogFileListener.Clear();
                }

            }
            catch (Exception ex)
            {
                exception = ex;
            }
            finally
            {
                Unlock();
            }
        }

        /// <summary>
        /// Method to add (e.g. APPEND) a record to an existing log file
        /// </summary>
        /// <param name="level">test class level</param>
        /// <param name="text">text to be written to the file (indented to the current level)</param>
        /// <param name="isError">marks this record as an error</param>
        public void Output(
            int level,
            string text,
            bool isError)
        {
            Lock();

            try
            {
                DateTime now = DateTime.Now;
                string errorOrMessage;
                string timeStamp;

                //
                // We do our own timestamp to have a consistent string size. 
                //
                if (isError)
                    errorOrMessage = "E";
                else
                    errorOrMessage = "M";

                // Fixed-width stamp: the sortable "s" pattern gives 19 characters, plus a dot and
                // three-digit milliseconds, 23 in all. The level pads to five digits, so level 9
                // with isError gives "00009E".
                timeStamp = now.ToString("s") + "." + now.Millisecond.ToString("000");

                //
                // Remove CRLFs so that each line is unique
                //
                text = text.Replace('\r', ' ');
                // A null text throws here; it is stored in LastException and nothing reaches the
                // file or the listener.
                text = text.Replace('\n', ' ');

                if (suspendLogging > 0)
                {
                    //
                    // Put into a suspended log
                    //
                    suspendedLog.Append(timeStamp);
                    suspendedLog.Append(" ");
                    suspendedLog.Append(level.ToString("00000"));
                    suspendedLog.Append(errorOrMessage);
                    // Buffered lines carry " *" before the text where direct lines have a single
                    // space, so lines written late from the buffer can be told apart in the file.
                    suspendedLog.Append(" *");
                    suspendedLog.AppendLine(text);
                }
                else
                {
                    // Buffered lines go out ahead of this one so the file stays in time order.
                    WriteSuspendedLog(); 

                    stream.WriteLine(timeStamp + " " + level.ToString("00000") + errorOrMessage + " " + text);
                    stream.Flush();
                }

                if (useListener)
                {
                    LogFileListener.Output(level, text, isError);
                }
            }
            catch (Exception ex)
            {
                LogError("Error in Output() : " + ex.Message);
                exception = ex;
            }
            finally
            {
                Unlock();
            }

        }
    }

    /// <summary>
    /// Used for an optional callback function
    /// </summary>
    public abstract class LogFileListener
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public LogFileListener()
        {
            // The most recently constructed listener replaces any earlier one; the static calls do
            // nothing until one exists.
            instance = this;
        }

        public static void Output(int level, string text, bool isError)
        {
            if (instance != null)
            {
                instance.ListenerOutput(level, text, isError);
            }
        }

        public static void Clear()
        {
            if (instance != null)
            {
                instance.ListenerClear();
            }
        }

        public abstract void ListenerOutput(int level, string text, bool isError);
        public abstract void ListenerClear();

        static LogFileListener instance = null;

    }
}
