namespace Renvirio.Jaldeto.Tools.Ui.ImoMonitor
{
    partial class uxFormCalculator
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
            this.uxLabelCalcSize = new System.Windows.Forms.Label();
            this.uxTextBoxCalcSize = new System.Windows.Forms.TextBox();
            this.uxLabelCalcFlow = new System.Windows.Forms.Label();
            this.uxTextBoxCalcFlow = new System.Windows.Forms.TextBox();
            this.uxLabelCalcVelocity = new System.Windows.Forms.Label();
            this.uxTextBoxCalcVelocity = new System.Windows.Forms.TextBox();
            this.uxButtonCalcOK = new System.Windows.Forms.Button();
            this.uxButtonCalcCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // uxLabelCalcSize
            // 
            this.uxLabelCalcSize.Location = new System.Drawing.Point(12, 15);
            this.uxLabelCalcSize.Name = "uxLabelCalcSize";
            this.uxLabelCalcSize.Size = new System.Drawing.Size(150, 13);
            this.uxLabelCalcSize.TabIndex = 0;
            this.uxLabelCalcSize.Text = "@Nominal size (mm)";
            // 
            // uxTextBoxCalcSize
            // 
            this.uxTextBoxCalcSize.Location = new System.Drawing.Point(168, 12);
            this.uxTextBoxCalcSize.Name = "uxTextBoxCalcSize";
            this.uxTextBoxCalcSize.Size = new System.Drawing.Size(120, 20);
            this.uxTextBoxCalcSize.TabIndex = 1;
            this.uxTextBoxCalcSize.TextChanged += new System.EventHandler(this.uxTextBoxCalcFlow_TextChanged);
            // 
            // uxLabelCalcFlow
            // 
            this.uxLabelCalcFlow.Location = new System.Drawing.Point(12, 41);
            this.uxLabelCalcFlow.Name = "uxLabelCalcFlow";
            this.uxLabelCalcFlow.Size = new System.Drawing.Size(150, 13);
            this.uxLabelCalcFlow.TabIndex = 2;
            this.uxLabelCalcFlow.Text = "@Flow (m3/s)";
            // 
            // uxTextBoxCalcFlow
            // 
            this.uxTextBoxCalcFlow.Location = new System.Drawing.Point(168, 38);
            this.uxTextBoxCalcFlow.Name = "uxTextBoxCalcFlow";
            this.uxTextBoxCalcFlow.Size = new System.Drawing.Size(120, 20);
            this.uxTextBoxCalcFlow.TabIndex = 3;
            this.uxTextBoxCalcFlow.TextChanged += new System.EventHandler(this.uxTextBoxCalcFlow_TextChanged);
            // 
            // uxLabelCalcVelocity
            // 
            this.uxLabelCalcVelocity.Location = new System.Drawing.Point(12, 67);
            this.uxLabelCalcVelocity.Name = "uxLabelCalcVelocity";
            this.uxLabelCalcVelocity.Size = new System.Drawing.Size(150, 13);
            this.uxLabelCalcVelocity.TabIndex = 4;
            this.uxLabelCalcVelocity.Text = "@Velocity (m/s)";
            // 
            // uxTextBoxCalcVelocity
            // 
            this.uxTextBoxCalcVelocity.Location = new System.Drawing.Point(168, 64);
            this.uxTextBoxCalcVelocity.Name = "uxTextBoxCalcVelocity";
            this.uxTextBoxCalcVelocity.Size = new System.Drawing.Size(120, 20);
            this.uxTextBoxCalcVelocity.TabIndex = 5;
            this.uxTextBoxCalcVelocity.TextChanged += new System.EventHandler(this.uxTextBoxCalcVelocity_TextChanged);
            // 
            // uxButtonCalcOK
            // 
            this.uxButtonCalcOK.Location = new System.Drawing.Point(132, 96);
            this.uxButtonCalcOK.Name = "uxButtonCalcOK";
            this.uxButtonCalcOK.Size = new System.Drawing.Size(75, 23);
            this.uxButtonCalcOK.TabIndex = 6;
            this.uxButtonCalcOK.Text = "@OK";
            this.uxButtonCalcOK.Click += new System.EventHandler(this.uxButtonCalcOK_Click);
            // 
            // uxButtonCalcCancel
            // 
            this.uxButtonCalcCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxButtonCalcCancel.Location = new System.Drawing.Point(213, 96);
            this.uxButtonCalcCancel.Name = "uxButtonCalcCancel";
            this.uxButtonCalcCancel.Size = new System.Drawing.Size(75, 23);
            this.uxButtonCalcCancel.TabIndex = 7;
            this.uxButtonCalcCancel.Text = "@Cancel";
            // 
            // uxFormCalculator
            // 
            this.AcceptButton = this.uxButtonCalcOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.uxButtonCalcCancel;
            this.ClientSize = new System.Drawing.Size(300, 131);
            this.Controls.Add(this.uxLabelCalcSize);
            this.Controls.Add(this.uxTextBoxCalcSize);
            this.Controls.Add(this.uxLabelCalcFlow);
            this.Controls.Add(this.uxTextBoxCalcFlow);
            this.Controls.Add(this.uxLabelCalcVelocity);
            this.Controls.Add(this.uxTextBoxCalcVelocity);
            this.Controls.Add(this.uxButtonCalcOK);
            this.Controls.Add(this.uxButtonCalcCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "uxFormCalculator";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Calculator";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label uxLabelCalcSize;
        private System.Windows.Forms.TextBox uxTextBoxCalcSize;
        private System.Windows.Forms.Label uxLabelCalcFlow;
        private System.Windows.Forms.TextBox uxTextBoxCalcFlow;
        private System.Windows.Forms.Label uxLabelCalcVelocity;
        private System.Windows.Forms.TextBox uxTextBoxCalcVelocity;
        private System.Windows.Forms.Button uxButtonCalcOK;
        private System.Windows.Forms.Button uxButtonCalcCancel;
    }
}
