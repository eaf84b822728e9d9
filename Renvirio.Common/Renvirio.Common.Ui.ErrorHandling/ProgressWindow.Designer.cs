namespace Renvirio.Common.Ui.ErrorHandling
{
   partial class ProgressWindow
   {
      private System.ComponentModel.IContainer components=null;

      protected override void Dispose(bool disposing)
      {
         if(disposing && (components!=null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Windows Form Designer generated code

      private void InitializeComponent()
      {
         this.uxLabelAction=new System.Windows.Forms.Label();
         this.uxLabelError=new System.Windows.Forms.Label();
         this.uxProgressBar=new System.Windows.Forms.ProgressBar();
         this.uxButtonCancel=new System.Windows.Forms.Button();
         this.SuspendLayout();
         // 
         // uxLabelAction
         // 
         this.uxLabelAction.Location=new System.Drawing.Point(12,9);
         this.uxLabelAction.Name="uxLabelAction";
         this.uxLabelAction.Size=new System.Drawing.Size(360,20);
         // 
         // uxProgressBar
         // 
         this.uxProgressBar.Location=new System.Drawing.Point(12,32);
         this.uxProgressBar.Name="uxProgressBar";
         this.uxProgressBar.Size=new System.Drawing.Size(360,23);
         // 
         // uxLabelError
         // 
         this.uxLabelError.ForeColor=System.Drawing.Color.Red;
         this.uxLabelError.Location=new System.Drawing.Point(12,58);
         this.uxLabelError.Name="uxLabelError";
         this.uxLabelError.Size=new System.Drawing.Size(360,20);
         // 
         // uxButtonCancel
         // 
         this.uxButtonCancel.Location=new System.Drawing.Point(297,81);
         this.uxButtonCancel.Name="uxButtonCancel";
         this.uxButtonCancel.Size=new System.Drawing.Size(75,23);
         this.uxButtonCancel.Text="Cancel";
         this.uxButtonCancel.Click+=new System.EventHandler(this.uxButtonCancel_Click);
         // 
         // ProgressWindow
         // 
         this.ClientSize=new System.Drawing.Size(384,112);
         this.ControlBox=false;
         this.Controls.Add(this.uxLabelAction);
         this.Controls.Add(this.uxProgressBar);
         this.Controls.Add(this.uxLabelError);
         this.Controls.Add(this.uxButtonCancel);
         this.FormBorderStyle=System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.Name="ProgressWindow";
         this.StartPosition=System.Windows.Forms.FormStartPosition.CenterScreen;
         this.ResumeLayout(false);
      }

      #endregion

      private System.Windows.Forms.Label uxLabelAction;
      private System.Windows.Forms.Label uxLabelError;
      private System.Windows.Forms.ProgressBar uxProgressBar;
      private System.Windows.Forms.Button uxButtonCancel;
   }
}
