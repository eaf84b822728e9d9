namespace Renvirio.Jaldeto.Tools.Ui.ImoMonitor
{
    partial class uxFormIfcCounters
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.uxLabelCounterNegative = new System.Windows.Forms.Label();
            this.uxTextBoxCounterNegative = new System.Windows.Forms.TextBox();
            this.uxLabelCounterPositive = new System.Windows.Forms.Label();
            this.uxTextBoxCounterPositive = new System.Windows.Forms.TextBox();
            this.uxButtonCountersOK = new System.Windows.Forms.Button();
            this.uxButtonCountersCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // uxLabelCounterNegative
            // 
            this.uxLabelCounterNegative.Location = new System.Drawing.Point(12, 15);
            this.uxLabelCounterNegative.Name = "uxLabelCounterNegative";
            this.uxLabelCounterNegative.Size = new System.Drawing.Size(150, 13);
            this.uxLabelCounterNegative.TabIndex = 0;
            this.uxLabelCounterNegative.Text = "@Negative counter";
            // 
            // uxTextBoxCounterNegative
            // 
            this.uxTextBoxCounterNegative.Location = new System.Drawing.Point(168, 12);
            this.uxTextBoxCounterNegative.Name = "uxTextBoxCounterNegative";
            this.uxTextBoxCounterNegative.Size = new System.Drawing.Size(120, 20);
            this.uxTextBoxCounterNegative.TabIndex = 1;
            // 
            // uxLabelCounterPositive
            // 
            this.uxLabelCounterPositive.Location = new System.Drawing.Point(12, 41);
            this.uxLabelCounterPositive.Name = "uxLabelCounterPositive";
            this.uxLabelCounterPositive.Size = new System.Drawing.Size(150, 13);
            this.uxLabelCounterPositive.TabIndex = 2;
            this.uxLabelCounterPositive.Text = "@Positive counter";
            // 
            // uxTextBoxCounterPositive
            // 
            this.uxTextBoxCounterPositive.Location = new System.Drawing.Point(168, 38);
            this.uxTextBoxCounterPositive.Name = "uxTextBoxCounterPositive";
            this.uxTextBoxCounterPositive.Size = new System.Drawing.Size(120, 20);
            this.uxTextBoxCounterPositive.TabIndex = 3;
            // 
            // uxButtonCountersOK
            // 
            this.uxButtonCountersOK.Location = new System.Drawing.Point(132, 70);
            this.uxButtonCountersOK.Name = "uxButtonCountersOK";
            this.uxButtonCountersOK.Size = new System.Drawing.Size(75, 23);
            this.uxButtonCountersOK.TabIndex = 4;
            this.uxButtonCountersOK.Text = "@OK";
            this.uxButtonCountersOK.Click += new System.EventHandler(this.uxButtonCountersOK_Click);
            // 
            // uxButtonCountersCancel
            // 
            this.uxButtonCountersCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxButtonCountersCancel.Location = new System.Drawing.Point(213, 70);
            this.uxButtonCountersCancel.Name = "uxButtonCountersCancel";
            this.uxButtonCountersCancel.Size = new System.Drawing.Size(75, 23);
            this.uxButtonCountersCancel.TabIndex = 5;
            this.uxButtonCountersCancel.Text = "@Cancel";
            // 
            // uxFormIfcCounters
            // 
            this.AcceptButton = this.uxButtonCountersOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.uxButtonCountersCancel;
            this.ClientSize = new System.Drawing.Size(300, 105);
            this.Controls.Add(this.uxLabelCounterNegative);
            this.Controls.Add(this.uxTextBoxCounterNegative);
            this.Controls.Add(this.uxLabelCounterPositive);
            this.Controls.Add(this.uxTextBoxCounterPositive);
            this.Controls.Add(this.uxButtonCountersOK);
            this.Controls.Add(this.uxButtonCountersCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "uxFormIfcCounters";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Counters";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label uxLabelCounterNegative;
        private System.Windows.Forms.TextBox uxTextBoxCounterNegative;
        private System.Windows.Forms.Label uxLabelCounterPositive;
        private System.Windows.Forms.TextBox uxTextBoxCounterPositive;
        private System.Windows.Forms.Button uxButtonCountersOK;
        private System.Windows.Forms.Button uxButtonCountersCancel;
    }
}
