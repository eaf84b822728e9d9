namespace Renvirio.Jaldeto.Tools.Ui.ImoMonitor
{
    using System.Windows.Forms;

    /// <summary>
    /// Help > About: the program name and version.
    /// </summary>
    public partial class FormHelpAbout : Form
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FormHelpAbout"/> class.
        /// </summary>
        public FormHelpAbout()
        {
            InitializeComponent();
            RenvirioGlobal.translator.Translate(this);
            // The label has no designer text. It is set after Translate, so the product name and
            // version from the assembly attributes are what it shows.
            uxLabelAboutProgram.Text = Application.ProductName + " " + Application.ProductVersion;
        }
    }
}
