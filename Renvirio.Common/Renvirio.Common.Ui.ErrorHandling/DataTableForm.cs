namespace Renvirio.Common.Ui.ErrorHandling
{
   using System.Data;
   using System.Windows.Forms;

   /// <summary>
   /// Shows a data table in a grid.
   /// </summary>
   public partial class DataTableForm : Form
   {
      public DataTableForm(DataTable dt)
      {
         InitializeComponent();
         // The title shows the table's name; an unnamed table leaves it empty.
         Text=dt.TableName;
         uxDataGridView.DataSource=dt;
      }
   }
}
