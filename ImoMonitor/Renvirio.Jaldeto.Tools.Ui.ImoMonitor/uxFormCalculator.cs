namespace Renvirio.Jaldeto.Tools.Ui.ImoMonitor
{
    using System;
    using System.Windows.Forms;

    using Double = Renvirio.Common.Bu.DraneVo.Double;

    /// <summary>
    /// Relates the flow to the velocity in a pipe of the nominal size: the user changes either, OK returns the flow.
    /// </summary>
    public partial class uxFormCalculator : Form
    {
        /// <summary>
        /// Flag set while the calculator writes a result, so that it does not calculate back.
        /// </summary>
        private bool IsCalculating = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="uxFormCalculator"/> class.
        /// </summary>
        public uxFormCalculator()
        {
            InitializeComponent();
            RenvirioGlobal.translator.Translate(this);
        }

        /// <summary>
        /// Nominal size (DN) of the pipe in mm.
        /// </summary>
        public double NominalSize
        {
            get { return Value(uxTextBoxCalcSize); }
            set { uxTextBoxCalcSize.Text = Double.ToString(value); }
        }

        /// <summary>
        /// Flow in m3/s.
        /// </summary>
        public double InputValue
        {
            get { return Value(uxTextBoxCalcFlow); }
            set { uxTextBoxCalcFlow.Text = Double.ToString(value); }
        }

        /// <summary>
        /// Cross section of the pipe in m2.
        /// </summary>
        private double Area
        {
            // Example: a size of 100 mm gives pi * 0.1^2 / 4 = 0.007854 m2. A size of 0 gives an
            // area of 0.
            get { return Math.PI * Math.Pow(NominalSize / 1000.0, 2) / 4.0; }
        }

        private static double Value(TextBox textBox)
        {
            double value;
            RenvirioGlobal.StringToDouble(textBox.Text, out value);
            return value;
        }

        /// <summary>
        /// A new flow or size gives a new velocity.
        /// </summary>
        private void uxTextBoxCalcFlow_TextChanged(object sender, EventArgs e)
        {
            // The size box is wired to this handler too. An area of 0 is skipped because dividing
            // by it would write Infinity or NaN.
            if (IsCalculating || Area == 0) return;
            IsCalculating = true;
            // Example: 0.01 m3/s in a 100 mm pipe gives 0.01 / 0.007854 = 1.273 m/s.
            uxTextBoxCalcVelocity.Text = Double.ToString(InputValue / Area, "0.000");
            IsCalculating = false;
        }

        /// <summary>
        /// A new velocity gives a new flow.
        /// </summary>
        private void uxTextBoxCalcVelocity_TextChanged(object sender, EventArgs e)
        {
            if (IsCalculating) return;
            IsCalculating = true;
            // Setting InputValue fires the flow box's TextChanged. IsCalculating stops that
            // handler from rewriting the velocity the user is typing.
            InputValue = Value(uxTextBoxCalcVelocity) * Area;
            IsCalculating = false;
        }

        /// <summary>
        /// Closes the calculator when the flow is a number.
        /// </summary>
        private void uxButtonCalcOK_Click(object sender, EventArgs e)
        {
            double flow;
            if (RenvirioGlobal.CheckTextBoxForDouble(uxTextBoxCalcFlow, out flow))
            {
                // Setting DialogResult closes the modal dialog; the caller then reads InputValue.
                DialogResult = DialogResult.OK;
            }
        }
    }
}
