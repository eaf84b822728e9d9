namespace Renvirio.Common.Ui.ErrorHandling
{
   partial class DataTableForm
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
         this.uxDataGridView=new System.Windows.Forms.DataGridView();
         ((System.ComponentModel.ISupportInitialize)(this.uxDataGridView)).BeginInit();
         this.SuspendLayout();
         // 
         // uxDataGridView
         // 
         this.uxDataGridView.Dock=System.Windows.Forms.DockStyle.Fill;
         this.uxDataGridView.Name="uxDataGridView";
         this.uxDataGridView.ReadOnly=true;
         // 
         // DataTableForm
         // 
         this.ClientSize=new System.Drawing.Size(600,400);
         this.Controls.Add(this.uxDataGridView);
         this.Name="DataTableForm";
         ((System.ComponentModel.ISupportInitialize)(this.uxDataGridView)).EndInit();
         this.ResumeLayout(false);
      }

      #endregion

      private System.Windows.Forms.DataGridView uxDataGridView;
   }
}
