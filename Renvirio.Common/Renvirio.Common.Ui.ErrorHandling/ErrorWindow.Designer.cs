namespace Renvirio.Common.Ui.ErrorHandling
{
   partial class ErrorWindow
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
         this.uxTextBoxMessage=new System.Windows.Forms.TextBox();
         this.uxLabelDebugInfo=new System.Windows.Forms.Label();
         this.uxButtonOK=new System.Windows.Forms.Button();
         this.SuspendLayout();
         // 
         // uxTextBoxMessage
         // 
         this.uxTextBoxMessage.Location=new System.Drawing.Point(12,12);
         this.uxTextBoxMessage.Multiline=true;
         this.uxTextBoxMessage.Name="uxTextBoxMessage";
         this.uxTextBoxMessage.ReadOnly=true;
         this.uxTextBoxMessage.ScrollBars=System.Windows.Forms.ScrollBars.Vertical;
         this.uxTextBoxMessage.Size=new System.Drawing.Size(400,100);
         // 
         // uxLabelDebugInfo
         // 
         this.uxLabelDebugInfo.Location=new System.Drawing.Point(12,118);
         this.uxLabelDebugInfo.Name="uxLabelDebugInfo";
         this.uxLabelDebugInfo.Size=new System.Drawing.Size(400,30);
         // 
         // uxButtonOK
         // 
         this.uxButtonOK.DialogResult=System.Windows.Forms.DialogResult.OK;
         this.uxButtonOK.Location=new System.Drawing.Point(337,151);
         this.uxButtonOK.Name="uxButtonOK";
         this.uxButtonOK.Size=new System.Drawing.Size(75,23);
         this.uxButtonOK.Text="OK";
         // 
         // ErrorWindow
         // 
         this.AcceptButton=this.uxButtonOK;
         this.ClientSize=new System.Drawing.Size(424,186);
         this.Controls.Add(this.uxTextBoxMessage);
         this.Controls.Add(this.uxLabelDebugInfo);
         this.Controls.Add(this.uxButtonOK);
         this.FormBorderStyle=System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.Name="ErrorWindow";
         this.StartPosition=System.Windows.Forms.FormStartPosition.CenterScreen;
         this.Text="Error";
         this.ResumeLayout(false);
         this.PerformLayout();
      }

      #endregion

      private System.Windows.Forms.TextBox uxTextBoxMessage;
      private System.Windows.Forms.Label uxLabelDebugInfo;
      private System.Windows.Forms.Button uxButtonOK;
   }
}
