namespace Renvirio.Jaldeto.Tools.Ui.ImoMonitor
{
    using System;
    using System.Windows.Forms;

    static class Program
    {
        /// <summary>
        /// The main entry point of the ImoMonitor application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before the first window is created; otherwise WinForms throws an
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new uxFormMain());
        }
    }
}
