namespace Renvirio.Jaldeto.Tools.Ui.ImoMonitor
{
    partial class uxIFCGeneral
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.uxButtonIFCOK = new System.Windows.Forms.Button();
            this.uxTimerCalibration = new System.Windows.Forms.Timer(this.components);
            this.uxPanelCalibrate = new System.Windows.Forms.Panel();
            this.uxLabelCalibrate = new System.Windows.Forms.Label();
            this.uxProgressBarCalibrate = new System.Windows.Forms.ProgressBar();
            this.uxButtonIFCReadFromIFC = new System.Windows.Forms.Button();
            this.uxButtonIFCWriteToIFC = new System.Windows.Forms.Button();
            this.uxButtonIFCReadFromFile = new System.Windows.Forms.Button();
            this.uxButtonIFCWriteToFile = new System.Windows.Forms.Button();
            this.uxButtonIFCReset = new System.Windows.Forms.Button();
            this.uxButtonIFCCounters = new System.Windows.Forms.Button();
            this.uxButtonIFCClose = new System.Windows.Forms.Button();
            this.uxButtonIFCCancel = new System.Windows.Forms.Button();
            this.uxButtonIFCParms = new System.Windows.Forms.Button();
            this.uxButtonIFCBatch = new System.Windows.Forms.Button();
            this.uxOpenFileDlg = new System.Windows.Forms.OpenFileDialog();
            this.uxSaveFileDlg = new System.Windows.Forms.SaveFileDialog();
            this.uxSCSPanelBatchParms = new Renvirio.Jaldeto.Common.Ui.SensorConverterSettings.SensorConverterSettingsPanel();
            this.uxSCSPanelGeneral = new Renvirio.Jaldeto.Common.Ui.SensorConverterSettings.SensorConverterSettingsPanel();
            this.uxPanelCalibrate.SuspendLayout();
            this.SuspendLayout();
            // 
            // uxButtonIFCOK
            // 
            this.uxButtonIFCOK.Enabled = false;
            this.uxButtonIFCOK.Location = new System.Drawing.Point(553, 15);
            this.uxButtonIFCOK.Name = "uxButtonIFCOK";
            this.uxButtonIFCOK.Size = new System.Drawing.Size(102, 23);
            this.uxButtonIFCOK.TabIndex = 2;
            this.uxButtonIFCOK.Text = "@OK";
            this.uxButtonIFCOK.UseVisualStyleBackColor = true;
            this.uxButtonIFCOK.Click += new System.EventHandler(this.uxButtonIFCOK_Click);
            // 
            // uxTimerCalibration
            // 
            this.uxTimerCalibration.Interval = 20;
            this.uxTimerCalibration.Tick += new System.EventHandler(this.uxTimerCalibration_Tick);
            // 
            // uxPanelCalibrate
            // 
            this.uxPanelCalibrate.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.uxPanelCalibrate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.uxPanelCalibrate.Controls.Add(this.uxLabelCalibrate);
            this.uxPanelCalibrate.Controls.Add(this.uxProgressBarCalibrate);
            this.uxPanelCalibrate.Location = new System.Drawing.Point(296, 61);
            this.uxPanelCalibrate.Name = "uxPanelCalibrate";
            this.uxPanelCalibrate.Size = new System.Drawing.Size(200, 67);
            this.uxPanelCalibrate.TabIndex = 3;
            this.uxPanelCalibrate.Visible = false;
            // 
            // uxLabelCalibrate
            // 
            this.uxLabelCalibrate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uxLabelCalibrate.Location = new System.Drawing.Point(3, 8);
            this.uxLabelCalibrate.Name = "uxLabelCalibrate";
            this.uxLabelCalibrate.Size = new System.Drawing.Size(189, 23);
            this.uxLabelCalibrate.TabIndex = 1;
            this.uxLabelCalibrate.Text = "@Calibrating - Please wait";
            this.uxLabelCalibrate.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // uxProgressBarCalibrate
            // 
            this.uxProgressBarCalibrate.Location = new System.Drawing.Point(3, 34);
            this.uxProgressBarCalibrate.Name = "uxProgressBarCalibrate";
            this.uxProgressBarCalibrate.Size = new System.Drawing.Size(189, 23);
            this.uxProgressBarCalibrate.TabIndex = 0;
            // 
            // uxButtonIFCReadFromIFC
            // 
            this.uxButtonIFCReadFromIFC.Location = new System.Drawing.Point(13, 15);
            this.uxButtonIFCReadFromIFC.Name = "uxButtonIFCReadFromIFC";
            this.uxButtonIFCReadFromIFC.Size = new System.Drawing.Size(102, 23);
            this.uxButtonIFCReadFromIFC.TabIndex = 4;
            this.uxButtonIFCReadFromIFC.Text = "@Read from IFC";
            this.uxButtonIFCReadFromIFC.UseVisualStyleBackColor = true;
            this.uxButtonIFCReadFromIFC.Click += new System.EventHandler(this.uxButtonIFCReadFromIFC_Click);
            // 
            // uxButtonIFCWriteToIFC
            // 
            this.uxButtonIFCWriteToIFC.Location = new System.Drawing.Point(13, 44);
            this.uxButtonIFCWriteToIFC.Name = "uxButtonIFCWriteToIFC";
            this.uxButtonIFCWriteToIFC.Size = new System.Drawing.Size(102, 23);
            this.uxButtonIFCWriteToIFC.TabIndex = 5;
            this.uxButtonIFCWriteToIFC.Text = "@Write to IFC";
            this.uxButtonIFCWriteToIFC.UseVisualStyleBackColor = true;
            this.uxButtonIFCWriteToIFC.Click += new System.EventHandler(this.uxButtonIFCWriteToIFC_Click);
            // 
            // uxButtonIFCReadFromFile
            // 
            this.uxButtonIFCReadFromFile.Location = new System.Drawing.Point(121, 15);
            this.uxButtonIFCReadFromFile.Name = "uxButtonIFCReadFromFile";
            this.uxButtonIFCReadFromFile.Size = new System.Drawing.Size(102, 23);
            this.uxButtonIFCReadFromFile.TabIndex = 6;
            this.uxButtonIFCReadFromFile.Text = "@Read from File";
            this.uxButtonIFCReadFromFile.UseVisualStyleBackColor = true;
            this.uxButtonIFCReadFromFile.Click += new System.EventHandler(this.uxButtonIFCReadFromFile_Click);
            // 
            // uxButtonIFCWriteToFile
            // 
            this.uxButtonIFCWriteToFile.Location = new System.Drawing.Point(121, 44);
            this.uxButtonIFCWriteToFile.Name = "uxButtonIFCWriteToFile";
            this.uxButtonIFCWriteToFile.Size = new System.Drawing.Size(102, 23);
            this.uxButtonIFCWriteToFile.TabIndex = 7;
            this.uxButtonIFCWriteToFile.Text = "@Write to file";
            this.uxButtonIFCWriteToFile.UseVisualStyleBackColor = true;
            this.uxButtonIFCWriteToFile.Click += new System.EventHandler(this.uxButtonIFCWriteToFile_Click);
            // 
            // uxButtonIFCReset
            // 
            this.uxButtonIFCReset.Location = new System.Drawing.Point(337, 15);
            this.uxButtonIFCReset.Name = "uxButtonIFCReset";
            this.uxButtonIFCReset.Size = new System.Drawing.Size(102, 23);
            this.uxButtonIFCReset.TabIndex = 8;
            this.uxButtonIFCReset.Text = "@Reset IFC";
            this.uxButtonIFCReset.UseVisualStyleBackColor = true;
            this.uxButtonIFCReset.Click += new System.EventHandler(this.uxButtonResetIFC_Click);
            // 
            // uxButtonIFCCounters
            // 
            this.uxButtonIFCCounters.Location = new System.Drawing.Point(337, 44);
            this.uxButtonIFCCounters.Name = "uxButtonIFCCounters";
            this.uxButtonIFCCounters.Size = new System.Drawing.Size(102, 23);
            this.uxButtonIFCCounters.TabIndex = 9;
            this.uxButtonIFCCounters.Text = "@Counters";
            this.uxButtonIFCCounters.UseVisualStyleBackColor = true;
            this.uxButtonIFCCounters.Click += new System.EventHandler(this.uxButtonIFCCounters_Click);
            // 
            // uxButtonIFCClose
            // 
            this.uxButtonIFCClose.Location = new System.Drawing.Point(445, 15);
            this.uxButtonIFCClose.Name = "uxButtonIFCClose";
            this.uxButtonIFCClose.Size = new System.Drawing.Size(102, 23);
            this.uxButtonIFCClose.TabIndex = 10;
            this.uxButtonIFCClose.Text = "@Close";
            this.uxButtonIFCClose.UseVisualStyleBackColor = true;
            this.uxButtonIFCClose.Click += new System.EventHandler(this.uxButtonIFCClose_Click);
            // 
            // uxButtonIFCCancel
            // 
            this.uxButtonIFCCancel.Enabled = false;
            this.uxButtonIFCCancel.Location = new System.Drawing.Point(553, 44);
            this.uxButtonIFCCancel.Name = "uxButtonIFCCancel";
            this.uxButtonIFCCancel.Size = new System.Drawing.Size(102, 23);
            this.uxButtonIFCCancel.TabIndex = 11;
            this.uxButtonIFCCancel.Text = "@Cancel";
            this.uxButtonIFCCancel.UseVisualStyleBackColor = true;
            this.uxButtonIFCCancel.Click += new System.EventHandler(this.uxButtonIFCCancel_Click);
            // 
            // uxButtonIFCParms
            // 
            this.uxButtonIFCParms.Location = new System.Drawing.Point(229, 15);
            this.uxButtonIFCParms.Name = "uxButtonIFCParms";
            this.uxButtonIFCParms.Size = new System.Drawing.Size(102, 23);
            this.uxButtonIFCParms.TabIndex = 12;
            this.uxButtonIFCParms.Text = "@Parameters";
            this.uxButtonIFCParms.UseVisualStyleBackColor = true;
            this.uxButtonIFCParms.Click += new System.EventHandler(this.uxButtonIFCParms_Click);
            // 
            // uxButtonIFCBatch
            // 
            this.uxButtonIFCBatch.Location = new System.Drawing.Point(229, 44);
            this.uxButtonIFCBatch.Name = "uxButtonIFCBatch";
            this.uxButtonIFCBatch.Size = new System.Drawing.Size(102, 23);
            this.uxButtonIFCBatch.TabIndex = 13;
            this.uxButtonIFCBatch.Text = "@Batch control";
            this.uxButtonIFCBatch.UseVisualStyleBackColor = true;
            this.uxButtonIFCBatch.Visible = false;
            this.uxButtonIFCBatch.Click += new System.EventHandler(this.uxButtonIFCBatch_Click);
            // 
            // uxSCSPanelBatchParms
            // 
            this.uxSCSPanelBatchParms.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxSCSPanelBatchParms.Location = new System.Drawing.Point(0, 125);
            this.uxSCSPanelBatchParms.Name = "uxSCSPanelBatchParms";
            this.uxSCSPanelBatchParms.Size = new System.Drawing.Size(745, 514);
            this.uxSCSPanelBatchParms.TabIndex = 14;
            this.uxSCSPanelBatchParms.Visible = false;
            // 
            // uxSCSPanelGeneral
            // 
            this.uxSCSPanelGeneral.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxSCSPanelGeneral.Location = new System.Drawing.Point(0, 88);
            this.uxSCSPanelGeneral.Name = "uxSCSPanelGeneral";
            this.uxSCSPanelGeneral.Size = new System.Drawing.Size(745, 502);
            this.uxSCSPanelGeneral.TabIndex = 1;
            this.uxSCSPanelGeneral.Visible = false;
            // 
            // uxIFCGeneral
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxSCSPanelBatchParms);
            this.Controls.Add(this.uxButtonIFCBatch);
            this.Controls.Add(this.uxButtonIFCParms);
            this.Controls.Add(this.uxButtonIFCCancel);
            this.Controls.Add(this.uxButtonIFCClose);
            this.Controls.Add(this.uxButtonIFCCounters);
            this.Controls.Add(this.uxButtonIFCReset);
            this.Controls.Add(this.uxButtonIFCWriteToFile);
            this.Controls.Add(this.uxButtonIFCReadFromFile);
            this.Controls.Add(this.uxButtonIFCWriteToIFC);
            this.Controls.Add(this.uxButtonIFCReadFromIFC);
            this.Controls.Add(this.uxPanelCalibrate);
            this.Controls.Add(this.uxButtonIFCOK);
            this.Controls.Add(this.uxSCSPanelGeneral);
            this.Name = "uxIFCGeneral";
            this.Size = new System.Drawing.Size(745, 590);
            this.Load += new System.EventHandler(this.uxIFCGeneral_Load);
            this.uxPanelCalibrate.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Renvirio.Jaldeto.Common.Ui.SensorConverterSettings.SensorConverterSettingsPanel uxSCSPanelGeneral;
        private System.Windows.Forms.Button uxButtonIFCOK;
        private System.Windows.Forms.Timer uxTimerCalibration;
        private System.Windows.Forms.Panel uxPanelCalibrate;
        private System.Windows.Forms.ProgressBar uxProgressBarCalibrate;
        private System.Windows.Forms.Label uxLabelCalibrate;
        private System.Windows.Forms.Button uxButtonIFCReadFromIFC;
        private System.Windows.Forms.Button uxButtonIFCWriteToIFC;
        private System.Windows.Forms.Button uxButtonIFCReadFromFile;
        private System.Windows.Forms.Button uxButtonIFCWriteToFile;
        private System.Windows.Forms.Button uxButtonIFCReset;
        private System.Windows.Forms.Button uxButtonIFCCounters;
        private System.Windows.Forms.Button uxButtonIFCClose;
        private System.Windows.Forms.Button uxButtonIFCCancel;
        private System.Windows.Forms.Button uxButtonIFCParms;
        private System.Windows.Forms.Button uxButtonIFCBatch;
        private System.Windows.Forms.OpenFileDialog uxOpenFileDlg;
        private System.Windows.Forms.SaveFileDialog uxSaveFileDlg;
        private Renvirio.Jaldeto.Common.Ui.SensorConverterSettings.SensorConverterSettingsPanel uxSCSPanelBatchParms;
    }
}
