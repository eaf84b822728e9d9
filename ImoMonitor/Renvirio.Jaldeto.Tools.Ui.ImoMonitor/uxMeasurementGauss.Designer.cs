namespace Renvirio.Jaldeto.Tools.Ui.ImoMonitor
{
    partial class uxMeasurementGauss
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.uxPanelFlow = new System.Windows.Forms.Panel();
            this.uxPanelGauss = new System.Windows.Forms.Panel();
            this.uxButtonGaussStart = new System.Windows.Forms.Button();
            this.uxButtonGaussStop = new System.Windows.Forms.Button();
            this.uxTextBoxMaxSamples = new System.Windows.Forms.TextBox();
            this.uxTextBoxYmin = new System.Windows.Forms.TextBox();
            this.uxTextBoxYmax = new System.Windows.Forms.TextBox();
            this.uxTextBoxGaussWidth = new System.Windows.Forms.TextBox();
            this.uxLabelGaussMaxSamples = new System.Windows.Forms.Label();
            this.uxLabelGaussYmin = new System.Windows.Forms.Label();
            this.uxLabelGaussYmax = new System.Windows.Forms.Label();
            this.uxLabelGaussWidth = new System.Windows.Forms.Label();
            this.uxToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.uxTimer = new System.Windows.Forms.Timer(this.components);
            this.uxLabelGaussSteps = new System.Windows.Forms.Label();
            this.uxTextBoxGaussSteps = new System.Windows.Forms.TextBox();
            this.uxButtonGaussClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // uxPanelFlow
            // 
            this.uxPanelFlow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.uxPanelFlow.Location = new System.Drawing.Point(118, 13);
            this.uxPanelFlow.Name = "uxPanelFlow";
            this.uxPanelFlow.Size = new System.Drawing.Size(558, 188);
            this.uxPanelFlow.TabIndex = 0;
            this.uxPanelFlow.Resize += new System.EventHandler(this.uxPanelFlow_Resize);
            this.uxPanelFlow.Paint += new System.Windows.Forms.PaintEventHandler(this.uxPanelFlow_Paint);
            // 
            // uxPanelGauss
            // 
            this.uxPanelGauss.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.uxPanelGauss.Location = new System.Drawing.Point(12, 325);
            this.uxPanelGauss.Name = "uxPanelGauss";
            this.uxPanelGauss.Size = new System.Drawing.Size(664, 94);
            this.uxPanelGauss.TabIndex = 1;
            this.uxPanelGauss.Resize += new System.EventHandler(this.uxPanelGauss_Resize);
            this.uxPanelGauss.Paint += new System.Windows.Forms.PaintEventHandler(this.uxPanelGauss_Paint);
            // 
            // uxButtonGaussStart
            // 
            this.uxButtonGaussStart.Location = new System.Drawing.Point(12, 13);
            this.uxButtonGaussStart.Name = "uxButtonGaussStart";
            this.uxButtonGaussStart.Size = new System.Drawing.Size(75, 23);
            this.uxButtonGaussStart.TabIndex = 2;
            this.uxButtonGaussStart.Text = "@Start";
            this.uxToolTip.SetToolTip(this.uxButtonGaussStart, "Start the Gauss measurement");
            this.uxButtonGaussStart.UseVisualStyleBackColor = true;
            this.uxButtonGaussStart.Click += new System.EventHandler(this.uxButtonStart_Click);
            // 
            // uxButtonGaussStop
            // 
            this.uxButtonGaussStop.Enabled = false;
            this.uxButtonGaussStop.Location = new System.Drawing.Point(12, 43);
            this.uxButtonGaussStop.Name = "uxButtonGaussStop";
            this.uxButtonGaussStop.Size = new System.Drawing.Size(75, 23);
            this.uxButtonGaussStop.TabIndex = 3;
            this.uxButtonGaussStop.Text = "@Stop";
            this.uxButtonGaussStop.UseVisualStyleBackColor = true;
            this.uxButtonGaussStop.Click += new System.EventHandler(this.uxButtonStop_Click);
            // 
            // uxTextBoxMaxSamples
            // 
            this.uxTextBoxMaxSamples.Location = new System.Drawing.Point(12, 116);
            this.uxTextBoxMaxSamples.Name = "uxTextBoxMaxSamples";
            this.uxTextBoxMaxSamples.Size = new System.Drawing.Size(100, 20);
            this.uxTextBoxMaxSamples.TabIndex = 4;
            // 
            // uxTextBoxYmin
            // 
            this.uxTextBoxYmin.Location = new System.Drawing.Point(12, 155);
            this.uxTextBoxYmin.Name = "uxTextBoxYmin";
            this.uxTextBoxYmin.Size = new System.Drawing.Size(100, 20);
            this.uxTextBoxYmin.TabIndex = 5;
            // 
            // uxTextBoxYmax
            // 
            this.uxTextBoxYmax.AcceptsReturn = true;
            this.uxTextBoxYmax.Location = new System.Drawing.Point(12, 194);
            this.uxTextBoxYmax.Name = "uxTextBoxYmax";
            this.uxTextBoxYmax.Size = new System.Drawing.Size(100, 20);
            this.uxTextBoxYmax.TabIndex = 6;
            // 
            // uxTextBoxGaussWidth
            // 
            this.uxTextBoxGaussWidth.Location = new System.Drawing.Point(12, 233);
            this.uxTextBoxGaussWidth.Name = "uxTextBoxGaussWidth";
            this.uxTextBoxGaussWidth.Size = new System.Drawing.Size(100, 20);
            this.uxTextBoxGaussWidth.TabIndex = 7;
            // 
            // uxLabelGaussMaxSamples
            // 
            this.uxLabelGaussMaxSamples.AutoSize = true;
            this.uxLabelGaussMaxSamples.Location = new System.Drawing.Point(12, 100);
            this.uxLabelGaussMaxSamples.Name = "uxLabelGaussMaxSamples";
            this.uxLabelGaussMaxSamples.Size = new System.Drawing.Size(81, 13);
            this.uxLabelGaussMaxSamples.TabIndex = 8;
            this.uxLabelGaussMaxSamples.Text = "@Max Samples";
            // 
            // uxLabelGaussYmin
            // 
            this.uxLabelGaussYmin.AutoSize = true;
            this.uxLabelGaussYmin.Location = new System.Drawing.Point(12, 139);
            this.uxLabelGaussYmin.Name = "uxLabelGaussYmin";
            this.uxLabelGaussYmin.Size = new System.Drawing.Size(44, 13);
            this.uxLabelGaussYmin.TabIndex = 9;
            this.uxLabelGaussYmin.Text = "@Y-min";
            // 
            // uxLabelGaussYmax
            // 
            this.uxLabelGaussYmax.AutoSize = true;
            this.uxLabelGaussYmax.Location = new System.Drawing.Point(12, 178);
            this.uxLabelGaussYmax.Name = "uxLabelGaussYmax";
            this.uxLabelGaussYmax.Size = new System.Drawing.Size(44, 13);
            this.uxLabelGaussYmax.TabIndex = 10;
            this.uxLabelGaussYmax.Text = "@Ymax";
            // 
            // uxLabelGaussWidth
            // 
            this.uxLabelGaussWidth.AutoSize = true;
            this.uxLabelGaussWidth.Location = new System.Drawing.Point(12, 217);
            this.uxLabelGaussWidth.Name = "uxLabelGaussWidth";
            this.uxLabelGaussWidth.Size = new System.Drawing.Size(90, 13);
            this.uxLabelGaussWidth.TabIndex = 11;
            this.uxLabelGaussWidth.Text = "@Gaussian width";
            // 
            // uxTimer
            // 
            this.uxTimer.Interval = 500;
            this.uxTimer.Tick += new System.EventHandler(this.uxTimer_Tick);
            // 
            // uxLabelGaussSteps
            // 
            this.uxLabelGaussSteps.AutoSize = true;
            this.uxLabelGaussSteps.Location = new System.Drawing.Point(12, 261);
            this.uxLabelGaussSteps.Name = "uxLabelGaussSteps";
            this.uxLabelGaussSteps.Size = new System.Drawing.Size(90, 13);
            this.uxLabelGaussSteps.TabIndex = 13;
            this.uxLabelGaussSteps.Text = "@Gaussian steps";
            // 
            // uxTextBoxGaussSteps
            // 
            this.uxTextBoxGaussSteps.Location = new System.Drawing.Point(12, 277);
            this.uxTextBoxGaussSteps.Name = "uxTextBoxGaussSteps";
            this.uxTextBoxGaussSteps.Size = new System.Drawing.Size(100, 20);
            this.uxTextBoxGaussSteps.TabIndex = 12;
            // 
            // uxButtonGaussClose
            // 
            this.uxButtonGaussClose.Location = new System.Drawing.Point(12, 72);
            this.uxButtonGaussClose.Name = "uxButtonGaussClose";
            this.uxButtonGaussClose.Size = new System.Drawing.Size(75, 23);
            this.uxButtonGaussClose.TabIndex = 14;
            this.uxButtonGaussClose.Text = "@Close";
            this.uxButtonGaussClose.UseVisualStyleBackColor = true;
            this.uxButtonGaussClose.Click += new System.EventHandler(this.uxButtonGaussClose_Click);
            // 
            // uxMeasurementGauss
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxButtonGaussClose);
            this.Controls.Add(this.uxLabelGaussSteps);
            this.Controls.Add(this.uxTextBoxGaussSteps);
            this.Controls.Add(this.uxLabelGaussWidth);
            this.Controls.Add(this.uxLabelGaussYmax);
            this.Controls.Add(this.uxLabelGaussYmin);
            this.Controls.Add(this.uxLabelGaussMaxSamples);
            this.Controls.Add(this.uxTextBoxGaussWidth);
            this.Controls.Add(this.uxTextBoxYmax);
            this.Controls.Add(this.uxTextBoxYmin);
            this.Controls.Add(this.uxTextBoxMaxSamples);
            this.Controls.Add(this.uxButtonGaussStop);
            this.Controls.Add(this.uxButtonGaussStart);
            this.Controls.Add(this.uxPanelGauss);
            this.Controls.Add(this.uxPanelFlow);
            this.Name = "uxMeasurementGauss";
            this.Size = new System.Drawing.Size(691, 432);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel uxPanelFlow;
        private System.Windows.Forms.Panel uxPanelGauss;
        private System.Windows.Forms.Button uxButtonGaussStart;
        private System.Windows.Forms.Button uxButtonGaussStop;
        private System.Windows.Forms.TextBox uxTextBoxMaxSamples;
        private System.Windows.Forms.TextBox uxTextBoxYmin;
        private System.Windows.Forms.TextBox uxTextBoxYmax;
        private System.Windows.Forms.TextBox uxTextBoxGaussWidth;
        private System.Windows.Forms.Label uxLabelGaussMaxSamples;
        private System.Windows.Forms.Label uxLabelGaussYmin;
        private System.Windows.Forms.Label uxLabelGaussYmax;
        private System.Windows.Forms.Label uxLabelGaussWidth;
        private System.Windows.Forms.ToolTip uxToolTip;
        private System.Windows.Forms.Timer uxTimer;
        private System.Windows.Forms.Label uxLabelGaussSteps;
        private System.Windows.Forms.TextBox uxTextBoxGaussSteps;
        private System.Windows.Forms.Button uxButtonGaussClose;
    }
}
