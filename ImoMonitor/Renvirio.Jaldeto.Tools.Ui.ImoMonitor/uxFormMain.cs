/*
 * Hosts the review panel and three panels created on first use, switching between them by showing,
 * docking to fill and bringing one to the front. Opening a file disables the Measurement and IFC
 * parameter menus while the review panel is in front. Showing a measurement or parameter panel
 * disables the whole menu bar. Exiting closes the review file and writes settings only for the
 * measurement panels that were ever created.
 */
using Renvirio.Jaldeto.Common.Ui.SensorConverterSettings;
using System;
using System.Windows.Forms;

namespace Renvirio.Jaldeto.Tools.Ui.ImoMonitor {
    public partial class uxFormMain : Form {
        public uxFormMain() {
            InitializeComponent();
        }

        /// <summary>
        /// Runs after InitializeComponent, so the translation reaches every control the designer
        /// created.
        /// </summary>
        private void uxFormMain_Load(object sender, EventArgs e) {
            RenvirioGlobal.Init();
            this.WindowState = FormWindowState.Maximized;
            RenvirioGlobal.translator.Translate(this);
            RenvirioGlobal.SetAppTitle();
        }

        private void uxFileOpen_Click(object sender, EventArgs e) {
            // Any current file is closed first, so only one file is under review at a time.
            uxReview.FileClose();
            uxMeasurementMenu.Enabled = false;
            uxIFCParameterMenu.Enabled = false;

            uxReview.BringToFront();
            uxReview.Show();
            uxReview.Dock = DockStyle.Fill;

            // When FileOpen returns false, the menu and visibility changes made above are undone.
            if (!uxReview.FileOpen()) {
                uxMeasurementMenu.Enabled = true;
                uxIFCParameterMenu.Enabled = true;
                uxReview.Hide();
            }

        }

        private void uxFileClose_Click(object sender, EventArgs e) {
            uxMeasurementMenu.Enabled = true;
            uxIFCParameterMenu.Enabled = true;
            uxReview.FileClose();
            uxReview.Hide();
        }

        private void uxFileSave_Click(object sender, EventArgs e) {
            uxReview.FileSave(); 
        }

        private void uxFileExit_Click(object sender, EventArgs e) {
            uxReview.FileClose();
            // A null panel was never opened, so it has no settings to write.
            if (ucMeasurement != null) ucMeasurement.WriteSettings();
            if (ucMeasurementGauss != null) ucMeasurementGauss.WriteSettings();
            Close();
        }

        private void uxFileSaveAs_Click(object sender, EventArgs e) {
            uxReview.FileSaveAs();
        }

        private void measurementToolStripMenuItem_Click(object sender, EventArgs e) {

        }
         
        /// <summary>
        /// Only the File menu is affected; the other menus keep their own enabled state.
        /// </summary>
        public void EnableFileMenu(bool bEnable) {
            uxFileMenu.Enabled = bEnable;
        }

        private void uxMenuFlowMeasurement_Click(object sender, EventArgs e) {

            // The panel is created once and then reused, so its state carries over between visits.
            if (ucMeasurement == null) {
                ucMeasurement = new uxMeasurement();
                this.Controls.Add(ucMeasurement);
            }

            ucMeasurement.Show();
            ucMeasurement.BringToFront();
            ucMeasurement.Dock = DockStyle.Fill;

            // This disables the whole menu bar, not only the submenus.
            this.uxMenuMain.Enabled = false;
        }

        private void uxMenuGaussMeasurement_Click(object sender, EventArgs e) {

            if (ucMeasurementGauss == null) {
                ucMeasurementGauss = new uxMeasurementGauss();
                this.Controls.Add(ucMeasurementGauss);
            }

            ucMeasurementGauss.Show();
            ucMeasurementGauss.BringToFront();
            ucMeasurementGauss.Dock = DockStyle.Fill;

            this.uxMenuMain.Enabled = false;
        }

        private void uxIFCParameterMenu_Click(object sender, EventArgs e) {

            if (ucIFCGeneral == null) {
                ucIFCGeneral = new uxIFCGeneral();
                this.Controls.Add(ucIFCGeneral);
            }

            ucIFCGeneral.Show();
            ucIFCGeneral.BringToFront();
            ucIFCGeneral.Dock = DockStyle.Fill;

            this.uxMenuMain.Enabled = false;
        }

        private void uxMenuMain_Click(object sender, EventArgs e) {

        }

        private void uxHelpAboutMenu_Click(object sender, EventArgs e) {

            FormHelpAbout fAbout = new FormHelpAbout();
            fAbout.ShowDialog();
        }

        private void uxFormMain_FormClosed(object sender, FormClosedEventArgs e) {
            // Exit reaches this handler through Close, so on that path FileClose runs twice.
            uxReview.FileClose();
        }
    }
}
