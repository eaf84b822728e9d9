namespace Renvirio.Jaldeto.Tools.Ui.ImoMonitor
{
    partial class uxMeasurement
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
            this.components = new System.ComponentModel.Container();
            this.uxButtonMeasStart = new System.Windows.Forms.Button();
            this.uxButtonMeasStop = new System.Windows.Forms.Button();
            this.uxRadioButtonMeasManual = new System.Windows.Forms.RadioButton();
            this.uxRadioButtonMeasSingle = new System.Windows.Forms.RadioButton();
            this.uxRadioButtonMeasAutomatic = new System.Windows.Forms.RadioButton();
            this.uxPanelGraph = new System.Windows.Forms.Panel();
            this.uxLabelMeasAutoStop = new System.Windows.Forms.Label();
            this.uxLabelMeasAutoStart = new System.Windows.Forms.Label();
            this.uxTextBoxAutoStart = new System.Windows.Forms.TextBox();
            this.uxTextBoxAutoStop = new System.Windows.Forms.TextBox();
            this.uxTextBoxMaxMeasurements = new System.Windows.Forms.TextBox();
            this.uxLabelMeasMaxMeasurements = new System.Windows.Forms.Label();
            this.uxTextBoxFileName = new System.Windows.Forms.TextBox();
            this.uxLabelMeasFileName = new System.Windows.Forms.Label();
            this.uxValueMeasNr = new System.Windows.Forms.Label();
            this.uxValueMin = new System.Windows.Forms.Label();
            this.uxValueMax = new System.Windows.Forms.Label();
            this.uxValueMeas = new System.Windows.Forms.Label();
            this.uxTimerDemo = new System.Windows.Forms.Timer(this.components);
            this.uxLabelMeasSamples = new System.Windows.Forms.Label();
            this.uxLabelMeasValue = new System.Windows.Forms.Label();
            this.uxLabelMeasMin = new System.Windows.Forms.Label();
            this.uxLabelMeasMax = new System.Windows.Forms.Label();
            this.uxTimerMeas = new System.Windows.Forms.Timer(this.components);
            this.uxGroupBoxMeasGraphSettingsMeasurement = new System.Windows.Forms.GroupBox();
            this.uxButtonMeasApplyGraphSettings = new System.Windows.Forms.Button();
            this.uxTextBoxMeasurementYmax = new System.Windows.Forms.TextBox();
            this.uxLabelMeasYmax = new System.Windows.Forms.Label();
            this.uxTextBoxMeasurementYmin = new System.Windows.Forms.TextBox();
            this.uxLabelMeasYmin = new System.Windows.Forms.Label();
            this.uxButtonMeasResetMinMax = new System.Windows.Forms.Button();
            this.uxButtonMeasClose = new System.Windows.Forms.Button();
            this.uxGroupBoxMeasGraphSettingsMeasurement.SuspendLayout();
            this.SuspendLayout();
            // 
            // uxButtonMeasStart
            // 
            this.uxButtonMeasStart.Location = new System.Drawing.Point(13, 12);
            this.uxButtonMeasStart.Name = "uxButtonMeasStart";
            this.uxButtonMeasStart.Size = new System.Drawing.Size(75, 23);
            this.uxButtonMeasStart.TabIndex = 0;
            this.uxButtonMeasStart.Text = "@Start";
            this.uxButtonMeasStart.UseVisualStyleBackColor = true;
            this.uxButtonMeasStart.Click += new System.EventHandler(this.uxButtonStart_Click);
            // 
            // uxButtonMeasStop
            // 
            this.uxButtonMeasStop.Enabled = false;
            this.uxButtonMeasStop.Location = new System.Drawing.Point(13, 40);
            this.uxButtonMeasStop.Name = "uxButtonMeasStop";
            this.uxButtonMeasStop.Size = new System.Drawing.Size(75, 23);
            this.uxButtonMeasStop.TabIndex = 1;
            this.uxButtonMeasStop.Text = "@Stop";
            this.uxButtonMeasStop.UseVisualStyleBackColor = true;
            this.uxButtonMeasStop.Click += new System.EventHandler(this.uxButtonStop_Click);
            // 
            // uxRadioButtonMeasManual
            // 
            this.uxRadioButtonMeasManual.AutoSize = true;
            this.uxRadioButtonMeasManual.Location = new System.Drawing.Point(13, 96);
            this.uxRadioButtonMeasManual.Name = "uxRadioButtonMeasManual";
            this.uxRadioButtonMeasManual.Size = new System.Drawing.Size(71, 17);
            this.uxRadioButtonMeasManual.TabIndex = 2;
            this.uxRadioButtonMeasManual.TabStop = true;
            this.uxRadioButtonMeasManual.Text = "@Manual";
            this.uxRadioButtonMeasManual.UseVisualStyleBackColor = true;
            this.uxRadioButtonMeasManual.CheckedChanged += new System.EventHandler(this.uxRadioButtonManual_CheckedChanged);
            // 
            // uxRadioButtonMeasSingle
            // 
            this.uxRadioButtonMeasSingle.AutoSize = true;
            this.uxRadioButtonMeasSingle.Location = new System.Drawing.Point(13, 112);
            this.uxRadioButtonMeasSingle.Name = "uxRadioButtonMeasSingle";
            this.uxRadioButtonMeasSingle.Size = new System.Drawing.Size(65, 17);
            this.uxRadioButtonMeasSingle.TabIndex = 3;
            this.uxRadioButtonMeasSingle.TabStop = true;
            this.uxRadioButtonMeasSingle.Text = "@Single";
            this.uxRadioButtonMeasSingle.UseVisualStyleBackColor = true;
            this.uxRadioButtonMeasSingle.CheckedChanged += new System.EventHandler(this.uxRadioButtonSingle_CheckedChanged);
            // 
            // uxRadioButtonMeasAutomatic
            // 
            this.uxRadioButtonMeasAutomatic.AutoSize = true;
            this.uxRadioButtonMeasAutomatic.Location = new System.Drawing.Point(13, 128);
            this.uxRadioButtonMeasAutomatic.Name = "uxRadioButtonMeasAutomatic";
            this.uxRadioButtonMeasAutomatic.Size = new System.Drawing.Size(83, 17);
            this.uxRadioButtonMeasAutomatic.TabIndex = 4;
            this.uxRadioButtonMeasAutomatic.TabStop = true;
            this.uxRadioButtonMeasAutomatic.Text = "@Automatic";
            this.uxRadioButtonMeasAutomatic.UseVisualStyleBackColor = true;
            this.uxRadioButtonMeasAutomatic.CheckedChanged += new System.EventHandler(this.uxRadioButtonAutomatic_CheckedChanged);
            // 
            // uxPanelGraph
            // 
            this.uxPanelGraph.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.uxPanelGraph.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.uxPanelGraph.Location = new System.Drawing.Point(13, 150);
            this.uxPanelGraph.Name = "uxPanelGraph";
            this.uxPanelGraph.Size = new System.Drawing.Size(899, 354);
            this.uxPanelGraph.TabIndex = 5;
            this.uxPanelGraph.Paint += new System.Windows.Forms.PaintEventHandler(this.uxPanelGraph_Paint);
            // 
            // uxLabelMeasAutoStop
            // 
            this.uxLabelMeasAutoStop.AutoSize = true;
            this.uxLabelMeasAutoStop.Location = new System.Drawing.Point(128, 46);
            this.uxLabelMeasAutoStop.Name = "uxLabelMeasAutoStop";
            this.uxLabelMeasAutoStop.Size = new System.Drawing.Size(63, 13);
            this.uxLabelMeasAutoStop.TabIndex = 6;
            this.uxLabelMeasAutoStop.Text = "@Auto stop";
            // 
            // uxLabelMeasAutoStart
            // 
            this.uxLabelMeasAutoStart.AutoSize = true;
            this.uxLabelMeasAutoStart.Location = new System.Drawing.Point(128, 12);
            this.uxLabelMeasAutoStart.Name = "uxLabelMeasAutoStart";
            this.uxLabelMeasAutoStart.Size = new System.Drawing.Size(63, 13);
            this.uxLabelMeasAutoStart.TabIndex = 7;
            this.uxLabelMeasAutoStart.Text = "@Auto start";
            // 
            // uxTextBoxAutoStart
            // 
            this.uxTextBoxAutoStart.Location = new System.Drawing.Point(213, 9);
            this.uxTextBoxAutoStart.Name = "uxTextBoxAutoStart";
            this.uxTextBoxAutoStart.Size = new System.Drawing.Size(100, 20);
            this.uxTextBoxAutoStart.TabIndex = 8;
            // 
            // uxTextBoxAutoStop
            // 
            this.uxTextBoxAutoStop.BackColor = System.Drawing.SystemColors.Window;
            this.uxTextBoxAutoStop.Location = new System.Drawing.Point(213, 44);
            this.uxTextBoxAutoStop.Name = "uxTextBoxAutoStop";
            this.uxTextBoxAutoStop.Size = new System.Drawing.Size(100, 20);
            this.uxTextBoxAutoStop.TabIndex = 9;
            // 
            // uxTextBoxMaxMeasurements
            // 
            this.uxTextBoxMaxMeasurements.Location = new System.Drawing.Point(213, 80);
            this.uxTextBoxMaxMeasurements.Name = "uxTextBoxMaxMeasurements";
            this.uxTextBoxMaxMeasurements.Size = new System.Drawing.Size(100, 20);
            this.uxTextBoxMaxMeasurements.TabIndex = 11;
            // 
            // uxLabelMeasMaxMeasurements
            // 
            this.uxLabelMeasMaxMeasurements.AutoSize = true;
            this.uxLabelMeasMaxMeasurements.Location = new System.Drawing.Point(128, 82);
            this.uxLabelMeasMaxMeasurements.Name = "uxLabelMeasMaxMeasurements";
            this.uxLabelMeasMaxMeasurements.Size = new System.Drawing.Size(70, 13);
            this.uxLabelMeasMaxMeasurements.TabIndex = 10;
            this.uxLabelMeasMaxMeasurements.Text = "@Max Meas.";
            // 
            // uxTextBoxFileName
            // 
            this.uxTextBoxFileName.Location = new System.Drawing.Point(213, 115);
            this.uxTextBoxFileName.Name = "uxTextBoxFileName";
            this.uxTextBoxFileName.Size = new System.Drawing.Size(100, 20);
            this.uxTextBoxFileName.TabIndex = 13;
            // 
            // uxLabelMeasFileName
            // 
            this.uxLabelMeasFileName.AutoSize = true;
            this.uxLabelMeasFileName.Location = new System.Drawing.Point(128, 117);
            this.uxLabelMeasFileName.Name = "uxLabelMeasFileName";
            this.uxLabelMeasFileName.Size = new System.Drawing.Size(65, 13);
            this.uxLabelMeasFileName.TabIndex = 12;
            this.uxLabelMeasFileName.Text = "@File Name";
            // 
            // uxValueMeasNr
            // 
            this.uxValueMeasNr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.uxValueMeasNr.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uxValueMeasNr.Location = new System.Drawing.Point(822, 9);
            this.uxValueMeasNr.Name = "uxValueMeasNr";
            this.uxValueMeasNr.Size = new System.Drawing.Size(90, 26);
            this.uxValueMeasNr.TabIndex = 14;
            this.uxValueMeasNr.Text = "0";
            this.uxValueMeasNr.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // uxValueMin
            // 
            this.uxValueMin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.uxValueMin.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uxValueMin.Location = new System.Drawing.Point(747, 74);
            this.uxValueMin.Name = "uxValueMin";
            this.uxValueMin.Size = new System.Drawing.Size(165, 26);
            this.uxValueMin.TabIndex = 15;
            this.uxValueMin.Text = "0.0000000000";
            this.uxValueMin.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // uxValueMax
            // 
            this.uxValueMax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.uxValueMax.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uxValueMax.Location = new System.Drawing.Point(749, 104);
            this.uxValueMax.Name = "uxValueMax";
            this.uxValueMax.Size = new System.Drawing.Size(163, 26);
            this.uxValueMax.TabIndex = 16;
            this.uxValueMax.Text = "0.0000000000";
            this.uxValueMax.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.uxValueMax.Click += new System.EventHandler(this.uxValueAvg_Click);
            // 
            // uxValueMeas
            // 
            this.uxValueMeas.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.uxValueMeas.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uxValueMeas.Location = new System.Drawing.Point(750, 41);
            this.uxValueMeas.Name = "uxValueMeas";
            this.uxValueMeas.Size = new System.Drawing.Size(162, 26);
            this.uxValueMeas.TabIndex = 17;
            this.uxValueMeas.Text = "0.0000000000";
            this.uxValueMeas.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // uxTimerDemo
            // 
            this.uxTimerDemo.Interval = 20;
            this.uxTimerDemo.Tick += new System.EventHandler(this.uxTimerDemo_Tick);
            // 
            // uxLabelMeasSamples
            // 
            this.uxLabelMeasSamples.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.uxLabelMeasSamples.AutoSize = true;
            this.uxLabelMeasSamples.Location = new System.Drawing.Point(679, 18);
            this.uxLabelMeasSamples.Name = "uxLabelMeasSamples";
            this.uxLabelMeasSamples.Size = new System.Drawing.Size(58, 13);
            this.uxLabelMeasSamples.TabIndex = 18;
            this.uxLabelMeasSamples.Text = "@Samples";
            // 
            // uxLabelMeasValue
            // 
            this.uxLabelMeasValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.uxLabelMeasValue.AutoSize = true;
            this.uxLabelMeasValue.Location = new System.Drawing.Point(679, 50);
            this.uxLabelMeasValue.Name = "uxLabelMeasValue";
            this.uxLabelMeasValue.Size = new System.Drawing.Size(45, 13);
            this.uxLabelMeasValue.TabIndex = 19;
            this.uxLabelMeasValue.Text = "@Value";
            // 
            // uxLabelMeasMin
            // 
            this.uxLabelMeasMin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.uxLabelMeasMin.AutoSize = true;
            this.uxLabelMeasMin.Location = new System.Drawing.Point(679, 83);
            this.uxLabelMeasMin.Name = "uxLabelMeasMin";
            this.uxLabelMeasMin.Size = new System.Drawing.Size(35, 13);
            this.uxLabelMeasMin.TabIndex = 20;
            this.uxLabelMeasMin.Text = "@Min";
            // 
            // uxLabelMeasMax
            // 
            this.uxLabelMeasMax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.uxLabelMeasMax.AutoSize = true;
            this.uxLabelMeasMax.Location = new System.Drawing.Point(679, 113);
            this.uxLabelMeasMax.Name = "uxLabelMeasMax";
            this.uxLabelMeasMax.Size = new System.Drawing.Size(38, 13);
            this.uxLabelMeasMax.TabIndex = 21;
            this.uxLabelMeasMax.Text = "@Max";
            // 
            // uxTimerMeas
            // 
            this.uxTimerMeas.Tick += new System.EventHandler(this.uxTimerMeas_Tick);
            // 
            // uxGroupBoxMeasGraphSettingsMeasurement
            // 
            this.uxGroupBoxMeasGraphSettingsMeasurement.Controls.Add(this.uxButtonMeasApplyGraphSettings);
            this.uxGroupBoxMeasGraphSettingsMeasurement.Controls.Add(this.uxTextBoxMeasurementYmax);
            this.uxGroupBoxMeasGraphSettingsMeasurement.Controls.Add(this.uxLabelMeasYmax);
            this.uxGroupBoxMeasGraphSettingsMeasurement.Controls.Add(this.uxTextBoxMeasurementYmin);
            this.uxGroupBoxMeasGraphSettingsMeasurement.Controls.Add(this.uxLabelMeasYmin);
            this.uxGroupBoxMeasGraphSettingsMeasurement.Location = new System.Drawing.Point(329, 9);
            this.uxGroupBoxMeasGraphSettingsMeasurement.Name = "uxGroupBoxMeasGraphSettingsMeasurement";
            this.uxGroupBoxMeasGraphSettingsMeasurement.Size = new System.Drawing.Size(121, 126);
            this.uxGroupBoxMeasGraphSettingsMeasurement.TabIndex = 22;
            this.uxGroupBoxMeasGraphSettingsMeasurement.TabStop = false;
            this.uxGroupBoxMeasGraphSettingsMeasurement.Text = "@Graph settings";
            this.uxGroupBoxMeasGraphSettingsMeasurement.Enter += new System.EventHandler(this.uxGroupBoxGraphSettingsMeasurement_Enter);
            // 
            // uxButtonMeasApplyGraphSettings
            // 
            this.uxButtonMeasApplyGraphSettings.Location = new System.Drawing.Point(10, 100);
            this.uxButtonMeasApplyGraphSettings.Name = "uxButtonMeasApplyGraphSettings";
            this.uxButtonMeasApplyGraphSettings.Size = new System.Drawing.Size(100, 23);
            this.uxButtonMeasApplyGraphSettings.TabIndex = 12;
            this.uxButtonMeasApplyGraphSettings.Text = "@Apply changes";
            this.uxButtonMeasApplyGraphSettings.UseVisualStyleBackColor = true;
            this.uxButtonMeasApplyGraphSettings.Click += new System.EventHandler(this.uxButtonMeasurementApplyGraphSettings_Click);
            // 
            // uxTextBoxMeasurementYmax
            // 
            this.uxTextBoxMeasurementYmax.Location = new System.Drawing.Point(10, 74);
            this.uxTextBoxMeasurementYmax.Name = "uxTextBoxMeasurementYmax";
            this.uxTextBoxMeasurementYmax.Size = new System.Drawing.Size(100, 20);
            this.uxTextBoxMeasurementYmax.TabIndex = 11;
            // 
            // uxLabelMeasYmax
            // 
            this.uxLabelMeasYmax.AutoSize = true;
            this.uxLabelMeasYmax.Location = new System.Drawing.Point(7, 59);
            this.uxLabelMeasYmax.Name = "uxLabelMeasYmax";
            this.uxLabelMeasYmax.Size = new System.Drawing.Size(47, 13);
            this.uxLabelMeasYmax.TabIndex = 10;
            this.uxLabelMeasYmax.Text = "@Y-max";
            // 
            // uxTextBoxMeasurementYmin
            // 
            this.uxTextBoxMeasurementYmin.Location = new System.Drawing.Point(10, 35);
            this.uxTextBoxMeasurementYmin.Name = "uxTextBoxMeasurementYmin";
            this.uxTextBoxMeasurementYmin.Size = new System.Drawing.Size(100, 20);
            this.uxTextBoxMeasurementYmin.TabIndex = 9;
            // 
            // uxLabelMeasYmin
            // 
            this.uxLabelMeasYmin.AutoSize = true;
            this.uxLabelMeasYmin.Location = new System.Drawing.Point(7, 20);
            this.uxLabelMeasYmin.Name = "uxLabelMeasYmin";
            this.uxLabelMeasYmin.Size = new System.Drawing.Size(44, 13);
            this.uxLabelMeasYmin.TabIndex = 0;
            this.uxLabelMeasYmin.Text = "@Y-min";
            // 
            // uxButtonMeasResetMinMax
            // 
            this.uxButtonMeasResetMinMax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.uxButtonMeasResetMinMax.Location = new System.Drawing.Point(598, 80);
            this.uxButtonMeasResetMinMax.Name = "uxButtonMeasResetMinMax";
            this.uxButtonMeasResetMinMax.Size = new System.Drawing.Size(75, 46);
            this.uxButtonMeasResetMinMax.TabIndex = 23;
            this.uxButtonMeasResetMinMax.Text = "@Reset Min Max";
            this.uxButtonMeasResetMinMax.UseVisualStyleBackColor = true;
            this.uxButtonMeasResetMinMax.Click += new System.EventHandler(this.uxButtonMeasurementResetMinMax_Click);
            // 
            // uxButtonMeasClose
            // 
            this.uxButtonMeasClose.Location = new System.Drawing.Point(13, 68);
            this.uxButtonMeasClose.Name = "uxButtonMeasClose";
            this.uxButtonMeasClose.Size = new System.Drawing.Size(75, 23);
            this.uxButtonMeasClose.TabIndex = 24;
            this.uxButtonMeasClose.Text = "@Close";
            this.uxButtonMeasClose.UseVisualStyleBackColor = true;
            this.uxButtonMeasClose.Click += new System.EventHandler(this.uxButtonMeasurementClose_Click);
            // 
            // uxMeasurement
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxButtonMeasClose);
            this.Controls.Add(this.uxButtonMeasResetMinMax);
            this.Controls.Add(this.uxGroupBoxMeasGraphSettingsMeasurement);
            this.Controls.Add(this.uxLabelMeasMax);
            this.Controls.Add(this.uxLabelMeasMin);
            this.Controls.Add(this.uxLabelMeasValue);
            this.Controls.Add(this.uxLabelMeasSamples);
            this.Controls.Add(this.uxValueMeas);
            this.Controls.Add(this.uxValueMax);
            this.Controls.Add(this.uxValueMin);
            this.Controls.Add(this.uxValueMeasNr);
            this.Controls.Add(this.uxTextBoxFileName);
            this.Controls.Add(this.uxLabelMeasFileName);
            this.Controls.Add(this.uxTextBoxMaxMeasurements);
            this.Controls.Add(this.uxLabelMeasMaxMeasurements);
            this.Controls.Add(this.uxTextBoxAutoStop);
            this.Controls.Add(this.uxTextBoxAutoStart);
            this.Controls.Add(this.uxLabelMeasAutoStart);
            this.Controls.Add(this.uxLabelMeasAutoStop);
            this.Controls.Add(this.uxPanelGraph);
            this.Controls.Add(this.uxRadioButtonMeasAutomatic);
            this.Controls.Add(this.uxRadioButtonMeasSingle);
            this.Controls.Add(this.uxRadioButtonMeasManual);
            this.Controls.Add(this.uxButtonMeasStop);
            this.Controls.Add(this.uxButtonMeasStart);
            this.Name = "uxMeasurement";
            this.Size = new System.Drawing.Size(927, 517);
            this.Load += new System.EventHandler(this.uxMeasurement_Load);
            this.Resize += new System.EventHandler(this.uxMeasurement_Resize);
            this.uxGroupBoxMeasGraphSettingsMeasurement.ResumeLayout(false);
            this.uxGroupBoxMeasGraphSettingsMeasurement.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button uxButtonMeasStart;
        private System.Windows.Forms.Button uxButtonMeasStop;
        private System.Windows.Forms.RadioButton uxRadioButtonMeasManual;
        private System.Windows.Forms.RadioButton uxRadioButtonMeasSingle;
        private System.Windows.Forms.RadioButton uxRadioButtonMeasAutomatic;
        private System.Windows.Forms.Panel uxPanelGraph;
        private System.Windows.Forms.Label uxLabelMeasAutoStop;
        private System.Windows.Forms.Label uxLabelMeasAutoStart;
        private System.Windows.Forms.TextBox uxTextBoxAutoStart;
        private System.Windows.Forms.TextBox uxTextBoxAutoStop;
        private System.Windows.Forms.TextBox uxTextBoxMaxMeasurements;
        private System.Windows.Forms.Label uxLabelMeasMaxMeasurements;
        private System.Windows.Forms.TextBox uxTextBoxFileName;
        private System.Windows.Forms.Label uxLabelMeasFileName;
        private System.Windows.Forms.Label uxValueMeasNr;
        private System.Windows.Forms.Label uxValueMin;
        private System.Windows.Forms.Label uxValueMax;
        private System.Windows.Forms.Label uxValueMeas;
        private System.Windows.Forms.Timer uxTimerDemo;
        private System.Windows.Forms.Label uxLabelMeasSamples;
        private System.Windows.Forms.Label uxLabelMeasValue;
        private System.Windows.Forms.Label uxLabelMeasMin;
        private System.Windows.Forms.Label uxLabelMeasMax;
        private System.Windows.Forms.Timer uxTimerMeas;
        private System.Windows.Forms.GroupBox uxGroupBoxMeasGraphSettingsMeasurement;
        private System.Windows.Forms.Button uxButtonMeasApplyGraphSettings;
        private System.Windows.Forms.TextBox uxTextBoxMeasurementYmax;
        private System.Windows.Forms.Label uxLabelMeasYmax;
        private System.Windows.Forms.TextBox uxTextBoxMeasurementYmin;
        private System.Windows.Forms.Label uxLabelMeasYmin;
        private System.Windows.Forms.Button uxButtonMeasResetMinMax;
        private System.Windows.Forms.Button uxButtonMeasClose;
    }
}
