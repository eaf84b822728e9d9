namespace Renvirio.Jaldeto.Tools.Ui.ImoMonitor
{
    partial class uxReview
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.uxDataGridView = new System.Windows.Forms.DataGridView();
            this.uxColumnSample = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.uxColumnFunction = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.uxColumnRaw = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.uxColumnAvg = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.uxColumnStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.uxPanelGraph = new System.Windows.Forms.Panel();
            this.uxProgressBar = new System.Windows.Forms.ProgressBar();
            this.uxOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.uxSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.uxDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // uxDataGridView
            // 
            this.uxDataGridView.AllowUserToAddRows = false;
            this.uxDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.uxColumnSample,
            this.uxColumnFunction,
            this.uxColumnRaw,
            this.uxColumnAvg,
            this.uxColumnStatus});
            this.uxDataGridView.Dock = System.Windows.Forms.DockStyle.Left;
            this.uxDataGridView.Name = "uxDataGridView";
            this.uxDataGridView.Size = new System.Drawing.Size(400, 477);
            this.uxDataGridView.TabIndex = 0;
            // 
            // uxColumnSample
            // 
            this.uxColumnSample.HeaderText = "Sample";
            this.uxColumnSample.Name = "uxColumnSample";
            // 
            // uxColumnFunction
            // 
            this.uxColumnFunction.HeaderText = "Function";
            this.uxColumnFunction.Name = "uxColumnFunction";
            // 
            // uxColumnRaw
            // 
            this.uxColumnRaw.HeaderText = "Raw";
            this.uxColumnRaw.Name = "uxColumnRaw";
            // 
            // uxColumnAvg
            // 
            this.uxColumnAvg.HeaderText = "Avg";
            this.uxColumnAvg.Name = "uxColumnAvg";
            // 
            // uxColumnStatus
            // 
            this.uxColumnStatus.HeaderText = "Status";
            this.uxColumnStatus.Name = "uxColumnStatus";
            // 
            // uxPanelGraph
            // 
            this.uxPanelGraph.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.uxPanelGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxPanelGraph.Name = "uxPanelGraph";
            this.uxPanelGraph.TabIndex = 1;
            this.uxPanelGraph.Paint += new System.Windows.Forms.PaintEventHandler(this.uxPanelGraph_Paint);
            // 
            // uxProgressBar
            // 
            this.uxProgressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.uxProgressBar.Name = "uxProgressBar";
            this.uxProgressBar.Size = new System.Drawing.Size(900, 23);
            this.uxProgressBar.TabIndex = 2;
            // 
            // uxReview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxPanelGraph);
            this.Controls.Add(this.uxDataGridView);
            this.Controls.Add(this.uxProgressBar);
            this.Name = "uxReview";
            this.Size = new System.Drawing.Size(900, 500);
            this.Visible = false;
            ((System.ComponentModel.ISupportInitialize)(this.uxDataGridView)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.DataGridView uxDataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn uxColumnSample;
        private System.Windows.Forms.DataGridViewTextBoxColumn uxColumnFunction;
        private System.Windows.Forms.DataGridViewTextBoxColumn uxColumnRaw;
        private System.Windows.Forms.DataGridViewTextBoxColumn uxColumnAvg;
        private System.Windows.Forms.DataGridViewTextBoxColumn uxColumnStatus;
        private System.Windows.Forms.Panel uxPanelGraph;
        private System.Windows.Forms.ProgressBar uxProgressBar;
        private System.Windows.Forms.OpenFileDialog uxOpenFileDialog;
        private System.Windows.Forms.SaveFileDialog uxSaveFileDialog;
    }
}
