namespace Renvirio.Common.Ui.ErrorHandling
{
   using System;
   using System.Windows.Forms;

   /// <summary>
   /// Shows the progress of a long action: its title, the current action, an error
   /// line and a percentage or marquee bar; optionally a Cancel button.
   /// </summary>
   public partial class ProgressWindow : Form
   {
      private bool cancelRequested=false;

      public ProgressWindow(bool showCancel)
      {
         InitializeComponent();
         uxButtonCancel.Visible=showCancel;
      }

      public string Action
      {
         get {return uxLabelAction.Text;}
         set {uxLabelAction.Text=value;}
      }

      public string Error
      {
         get {return uxLabelError.Text;}
         set {uxLabelError.Text=value;}
      }

      public bool Marquee
      {
         get {return uxProgressBar.Style==ProgressBarStyle.Marquee;}
         set {uxProgressBar.Style=value ? ProgressBarStyle.Marquee : ProgressBarStyle.Blocks;}
      }

      public double Percentage
      {
         get {return uxProgressBar.Value;}
         // Clamped because ProgressBar.Value throws outside 0..100, the default range. Fractions
         // are truncated, e.g. 42.9 shows 42.
         set {uxProgressBar.Value=(int)Math.Max(0,Math.Min(100,value));}
      }

      public bool CancelRequested
      {
         get {return cancelRequested;}
      }

      private void uxButtonCancel_Click(object sender,EventArgs e)
      {
         // This only sets a flag, which is never reset. The running action must poll
         // CancelRequested.
         cancelRequested=true;
      }
   }
}
