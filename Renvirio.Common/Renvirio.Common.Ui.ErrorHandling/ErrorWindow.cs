namespace Renvirio.Common.Ui.ErrorHandling
{
   using System.Windows.Forms;

   /// <summary>
   /// Shows an error with its number and the path of its error file (advanced error messages).
   /// </summary>
   public partial class ErrorWindow : Form
   {
      private int errorNumber;

      public ErrorWindow()
      {
         InitializeComponent();
      }

      public string Message
      {
         get {return uxTextBoxMessage.Text;}
         set {uxTextBoxMessage.Text=value;}
      }

      public string DebugInfo
      {
         get {return uxLabelDebugInfo.Text;}
         set {uxLabelDebugInfo.Text=value;}
      }

      public int ErrorNumber
      {
         get {return errorNumber;}
         set
         {
            errorNumber=value;
            // The title follows the number, e.g. 42 gives "Error 42". The designer's "Error" title
            // stays until this is set.
            Text="Error "+errorNumber;
         }
      }
   }
}
