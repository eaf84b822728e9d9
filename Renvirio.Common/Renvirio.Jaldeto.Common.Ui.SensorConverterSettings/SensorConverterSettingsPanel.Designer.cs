namespace Renvirio.Jaldeto.Common.Ui.SensorConverterSettings
{
	partial class SensorConverterSettingsPanel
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
			this.uxToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// SensorConverterSettingsPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "SensorConverterSettingsPanel";
			this.Size = new System.Drawing.Size(745, 502);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.ToolTip uxToolTip;
	}
}
