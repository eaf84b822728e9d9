namespace Renvirio.Jaldeto.Tools.Ui.ImoMonitor
{
    partial class FormHelpAbout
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
            this.uxLabelAboutProgram = new System.Windows.Forms.Label();
            this.uxLabelAboutText = new System.Windows.Forms.Label();
            this.uxButtonAboutOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // uxLabelAboutProgram
            // 
            this.uxLabelAboutProgram.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.uxLabelAboutProgram.Location = new System.Drawing.Point(12, 12);
            this.uxLabelAboutProgram.Name = "uxLabelAboutProgram";
            this.uxLabelAboutProgram.Size = new System.Drawing.Size(300, 23);
            this.uxLabelAboutProgram.TabIndex = 0;
            // 
            // uxLabelAboutText
            // 
            this.uxLabelAboutText.Location = new System.Drawing.Point(12, 40);
            this.uxLabelAboutText.Name = "uxLabelAboutText";
            this.uxLabelAboutText.Size = new System.Drawing.Size(300, 23);
            this.uxLabelAboutText.TabIndex = 1;
            this.uxLabelAboutText.Text = "@Monitor for the IMO USB interface of IFC flow converters";
            // 
            // uxButtonAboutOK
            // 
            this.uxButtonAboutOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.uxButtonAboutOK.Location = new System.Drawing.Point(237, 72);
            this.uxButtonAboutOK.Name = "uxButtonAboutOK";
            this.uxButtonAboutOK.Size = new System.Drawing.Size(75, 23);
            this.uxButtonAboutOK.TabIndex = 2;
            this.uxButtonAboutOK.Text = "@OK";
            // 
            // FormHelpAbout
            // 
            this.AcceptButton = this.uxButtonAboutOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(324, 107);
            this.Controls.Add(this.uxLabelAboutProgram);
            this.Controls.Add(this.uxLabelAboutText);
            this.Controls.Add(this.uxButtonAboutOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormHelpAbout";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About ImoMonitor";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label uxLabelAboutProgram;
        private System.Windows.Forms.Label uxLabelAboutText;
        private System.Windows.Forms.Button uxButtonAboutOK;
    }
}
