namespace Renvirio.Jaldeto.Tools.Ui.ImoMonitor {
    partial class uxFormMain : System.Windows.Forms.Form {
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(uxFormMain));
            this.uxMenuMain = new System.Windows.Forms.MenuStrip();
            this.uxFileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.uxFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.uxFileClose = new System.Windows.Forms.ToolStripMenuItem();
            this.uxFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.uxFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.uxFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.uxMeasurementMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.uxMenuFlowMeasurement = new System.Windows.Forms.ToolStripMenuItem();
            this.uxMenuGaussMeasurement = new System.Windows.Forms.ToolStripMenuItem();
            this.uxIFCParameterMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.uxHelpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.uxHelpAboutMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.uxReview = new uxReview();
            this.uxMenuMain.SuspendLayout();
            this.SuspendLayout(); 
            // uxMenuMain
            // 
            this.uxMenuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.uxFileMenu,this.uxMeasurementMenu, this.uxIFCParameterMenu, this.uxHelpMenu});
            resources.ApplyResources(this.uxMenuMain, "uxMenuMain");
            this.uxMenuMain.Name = "uxMenuMain";
            this.uxMenuMain.Click += new System.EventHandler(this.uxMenuMain_Click);
            // 
            // uxFileMenu
            // 
            this.uxFileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.uxFileOpen,this.uxFileClose,this.uxFileSave,this.uxFileSaveAs,this.uxFileExit });
            this.uxFileMenu.Name = "uxFileMenu";
            resources.ApplyResources(this.uxFileMenu, "uxFileMenu");
            // 
            // uxfileOpen
            // 
            this.uxFileOpen.Name = "uxFileOpen";
            resources.ApplyResources(this.uxFileOpen, "uxFileOpen");
            this.uxFileOpen.Click += new System.EventHandler(this.uxFileOpen_Click);
            // 
            // uxfileClose
            // 
            this.uxFileClose.Name = "uxFileClose";
            resources.ApplyResources(this.uxFileClose, "uxFileClose");
            this.uxFileClose.Click += new System.EventHandler(this.uxFileClose_Click);
            //
            // uxfileSave
            //
            this.uxFileSave.Name = "uxFileSave";
            resources.ApplyResources(this.uxFileSave, "uxFileSave");
            this.uxFileSave.Click += new System.EventHandler(this.uxFileSave_Click);
            //
            // uxFileSaveAs
            //
            this.uxFileSaveAs.Name = "uxFileSaveAs";
            resources.ApplyResources(this.uxFileSaveAs, "uxFileSaveAs");
            this.uxFileSaveAs.Click += new System.EventHandler(this.uxFileSaveAs_Click);
            // 
            // uxfileExit
            // 
            this.uxFileExit.Name = "uxFileExit";
            resources.ApplyResources(this.uxFileExit, "uxFileExit");
            this.uxFileExit.Click += new System.EventHandler(this.uxFileExit_Click);
            // 
            // uxMeasurementMenu
            // 
            this.uxMeasurementMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.uxMenuFlowMeasurement, this.uxMenuGaussMeasurement});
            this.uxMeasurementMenu.Name = "uxMeasurementMenu";
            resources.ApplyResources(this.uxMeasurementMenu, "uxMeasurementMenu");
            this.uxMeasurementMenu.Click += new System.EventHandler(this.measurementToolStripMenuItem_Click);
            // 
            // uxMenuFlowMeasurement
            // 
            this.uxMenuFlowMeasurement.Name = "uxMenuFlowMeasurement";
            resources.ApplyResources(this.uxMenuFlowMeasurement, "uxMenuFlowMeasurement");
            this.uxMenuFlowMeasurement.Click += new System.EventHandler(this.uxMenuFlowMeasurement_Click);
            // 
            // uxMenuGaussMeasurement
            // 
            this.uxMenuGaussMeasurement.Name = "uxMenuGaussMeasurement";
            resources.ApplyResources(this.uxMenuGaussMeasurement, "uxMenuGaussMeasurement");
            this.uxMenuGaussMeasurement.Click += new System.EventHandler(this.uxMenuGaussMeasurement_Click);
            // 
            // uxIFCParameterMenu
            // 
            this.uxIFCParameterMenu.Name = "uxIFCParameterMenu";
            resources.ApplyResources(this.uxIFCParameterMenu, "uxIFCParameterMenu");
            this.uxIFCParameterMenu.Click += new System.EventHandler(this.uxIFCParameterMenu_Click);
            // 
            // uxHelpMenu
            // 
            this.uxHelpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.uxHelpAboutMenu });
            this.uxHelpMenu.Name = "uxHelpMenu";
            resources.ApplyResources(this.uxHelpMenu, "uxHelpMenu");
            // 
            // uxHelpAboutMenu
            // 
            this.uxHelpAboutMenu.Name = "uxHelpAboutMenu";
            resources.ApplyResources(this.uxHelpAboutMenu, "uxHelpAboutMenu");
            this.uxHelpAboutMenu.Click += new System.EventHandler(this.uxHelpAboutMenu_Click);
            // 
            // uxReview
            // 
            resources.ApplyResources(this.uxReview, "uxReview");
            this.uxReview.Name = "uxReview";
            // 
            // uxFormMain

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxMenuMain);
            this.Controls.Add(this.uxReview);
            this.MainMenuStrip = this.uxMenuMain;
            this.Name = "uxFormMain";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.uxFormMain_FormClosed);
            this.Load += new System.EventHandler(this.uxFormMain_Load);
            this.uxMenuMain.ResumeLayout(false);
            this.uxMenuMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip uxMenuMain;
        private System.Windows.Forms.ToolStripMenuItem uxFileMenu;
        private System.Windows.Forms.ToolStripMenuItem uxFileOpen;
        private System.Windows.Forms.ToolStripMenuItem uxFileClose;
        private System.Windows.Forms.ToolStripMenuItem uxFileSave;
        private System.Windows.Forms.ToolStripMenuItem uxFileSaveAs;
        private System.Windows.Forms.ToolStripMenuItem uxFileExit;
        private System.Windows.Forms.ToolStripMenuItem uxMeasurementMenu;
        private uxIFCGeneral ucIFCGeneral = null;
        private uxMeasurement ucMeasurement = null;
        private uxMeasurementGauss ucMeasurementGauss = null;
        private uxReview uxReview;
        private System.Windows.Forms.ToolStripMenuItem uxMenuFlowMeasurement;
        private System.Windows.Forms.ToolStripMenuItem uxMenuGaussMeasurement;
        private System.Windows.Forms.ToolStripMenuItem uxIFCParameterMenu;
        private System.Windows.Forms.ToolStripMenuItem uxHelpMenu;
        private System.Windows.Forms.ToolStripMenuItem uxHelpAboutMenu;
    }
}
