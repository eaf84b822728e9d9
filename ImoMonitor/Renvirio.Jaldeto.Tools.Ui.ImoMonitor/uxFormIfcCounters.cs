namespace Renvirio.Jaldeto.Tools.Ui.ImoMonitor
{
    using System;
    using System.Windows.Forms;

    using Double = Renvirio.Common.Bu.DraneVo.Double;

    /// <summary>
    /// The total counters of the IFC (in 0.001 m3): shows the device's values and writes edited values back.
    /// </summary>
    public partial class uxFormIfcCounters : Form
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="uxFormIfcCounters"/> class with the device's counters.
        /// </summary>
        public uxFormIfcCounters()
        {
            InitializeComponent();
            RenvirioGlobal.translator.Translate(this);

            double negative = 0, positive = 0;
            // The return code goes to RenvirioGlobal.imousbRet, not checked here; the boxes show
            // whatever the call left, starting from 0.
            RenvirioGlobal.imousbRet = RenvirioGlobal.imousb.ReadTotalCounter(ref negative, ref positive);
            uxTextBoxCounterNegative.Text = Double.ToString(negative);
            uxTextBoxCounterPositive.Text = Double.ToString(positive);
        }

        /// <summary>
        /// Writes the counters to the device and closes the dialog.
        /// </summary>
        /// <param name="sender">The instance firing the event.</param>
        /// <param name="e">A <see cref="System.EventArgs"/> that contains no event data.</param>
        private void uxButtonCountersOK_Click(object sender, EventArgs e)
        {
            double negative, positive;
            // Both counters are parsed before anything is written, so the device never gets only
            // one of them.
            if (!RenvirioGlobal.CheckTextBoxForDouble(uxTextBoxCounterNegative, out negative)) return;
            if (!RenvirioGlobal.CheckTextBoxForDouble(uxTextBoxCounterPositive, out positive)) return;

            // The dialog closes whatever the write returns; the result is kept in
            // RenvirioGlobal.imousbRet.
            RenvirioGlobal.imousbRet = RenvirioGlobal.imousb.WriteTotalCounter(negative, positive);
            DialogResult = DialogResult.OK;
        }
    }
}
