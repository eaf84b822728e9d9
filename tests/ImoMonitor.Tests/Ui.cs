using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Renvirio.Common.Ui.ErrorHandling;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ImoMonitor.Tests
{
    /// <summary>
    /// Runs test code on one UI thread with a message loop, and answers the modal dialogs
    /// (message boxes, file dialogs, forms) that the code under test opens.
    /// </summary>
    public static class Ui
    {
        /// <summary>Folder of the test run's log file (ErrorHandler is initialised once per process).</summary>
        public static readonly string LogDir = NewDir();

        /// <summary>"caption: text" of every modal dialog seen, in order.</summary>
        public static readonly List<string> Shown = new List<string>();

        /// <summary>
        /// Consumed in order, one per newly seen modal form; with none queued the form is closed
        /// with OK.
        /// </summary>
        private static readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
        /// <summary>
        /// Keeps a dialog that is still open from being recorded and answered again on each 50 ms
        /// tick.
        /// </summary>
        private static readonly HashSet<Form> handled = new HashSet<Form>();
        /// <summary>
        /// Lazy, so the UI thread starts on the first Run and every test shares it.
        /// </summary>
        private static readonly Lazy<Form> host = new Lazy<Form>(StartUiThread);

        static Ui()
        {
            // Here so it runs once per process, before any test code can report an error.
            ErrorHandler.Instance.Init("ImoMonitorTests", LogDir + "/");
        }

        private static Form StartUiThread()
        {
            Form form = null;
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                form = new Form();
                // Creates the handle on this thread, so Invoke from test threads is sent to this
                // thread's loop.
                IntPtr handle = form.Handle;
                // A WinForms timer ticks inside nested modal loops too, so dialogs are answered
                // while ShowDialog blocks.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) => AnswerDialogs();
                timer.Start();
                ready.Set();
                // A loop with no main form; the thread is a background thread, so it does not keep
                // the process alive.
                Application.Run();
            });
            // WinForms and its file dialogs need an STA thread.
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            return form;
        }

        public static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "imotest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Runs the action on the UI thread; its exception fails the test.</summary>
        public static void Run(Action action)
        {
            Exception error = null;
            // Invoke blocks until the action ends; the exception is carried back to the test
            // thread.
            host.Value.Invoke((MethodInvoker)(() =>
            {
                try { action(); }
                catch (Exception e) { error = e; }
            }));
            if (error != null)
            {
                // Wrapped so the test message shows the type and the stack from the UI thread.
                throw new Exception(error.GetType().Name + ": " + error.Message + "\n" + error.StackTrace, error);
            }
        }

        /// <summary>Handles the next modal dialog; unexpected dialogs are closed with OK.</summary>
        public static void Answer(Action<Form> answer)
        {
            answers.Enqueue(answer);
        }

        public static void Reply(DialogResult result)
        {
            Answer(f => f.DialogResult = result);
        }

        /// <summary>Answers the next file dialog with the given file, as the user types it and clicks Open or Save.</summary>
        public static void ChooseFile(string path)
        {
            Answer(f =>
            {
                System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                // The dialog's private fields are read by reflection; if a field is absent, this
                // throws.
                FileDialog dialog = (FileDialog)f.GetType().GetField("owner", flags).GetValue(f);
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", flags).GetValue(dialog)).Text = path;
                ((Button)typeof(FileDialog).GetField("openSaveButton", flags).GetValue(dialog)).PerformClick();
            });
        }

        /// <summary>Clicks the named button.</summary>
        public static void Click(Control parent, string name)
        {
            Find<Button>(parent, name).PerformClick();
        }

        /// <summary>Clicks the named button as the user does: the focus moves to it first.</summary>
        public static void Press(Control parent, string name)
        {
            Button button = Find<Button>(parent, name);
            button.Focus();
            button.PerformClick();
        }

        public static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in All(c)) yield return child;
            }
        }

        /// <summary>Raises Leave, as when the user moves the focus away from the control after editing it.</summary>
        public static void Leave(Control control)
        {
            // OnLeave is protected; calling it raises Leave without moving the focus.
            typeof(Control).GetMethod("OnLeave", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all descendants; First throws if no control has the name.
            return (T)parent.Controls.Find(name, true).First();
        }

        /// <summary>Pumps messages (timers, dialogs) until the condition holds or the time is up.</summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds)
        {
            DateTime until = DateTime.Now.AddMilliseconds(milliseconds);
            // Checked once more after the loop, so the result reflects the final state.
            while (!condition() && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return condition();
        }

        public static string Last
        {
            // Empty string when no dialog has been seen.
            get { return Shown.Count > 0 ? Shown[Shown.Count - 1] : ""; }
        }

        private static void AnswerDialogs()
        {
            // Copied with ToList because answering can close forms while the list is walked.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !handled.Contains(f)).ToList())
            {
                handled.Add(form);
                // Null for forms without this field, which leaves "caption: " in Shown.
                object text = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(form);
                Shown.Add(form.Text + ": " + text);
                if (answers.Count > 0)
                {
                    answers.Dequeue()(form);
                }
                else
                {
                    form.DialogResult = DialogResult.OK;
                }
            }
        }
    }
}
