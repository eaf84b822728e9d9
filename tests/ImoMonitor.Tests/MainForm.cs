using System.Linq;
using System.Windows.Forms;
using Renvirio.Jaldeto.Tools.Ui.ImoMonitor;

namespace ImoMonitor.Tests
{
    /// <summary>ImoMonitor's main window as the program starts it, in a working directory of its own.</summary>
    public static class MainForm
    {
        /// <summary>Copies the program's data files to a new working directory and opens the main window there, as a fresh start.</summary>
        public static uxFormMain Start()
        {
            Files.ProgramDir();
            // An empty file name makes the window start with no file, so the title is plain
            // "ImoMonitor".
            Renvirio.RenvirioFile.FileName = "";
            uxFormMain form = new uxFormMain();
            form.Show();
            return form;
        }

        public static ToolStripMenuItem Menu(Form form, string name)
        {
            // Single throws if the name is missing or appears twice anywhere in the menu tree.
            return Items(form.MainMenuStrip.Items).Single(i => i.Name == name);
        }

        private static System.Collections.Generic.IEnumerable<ToolStripMenuItem> Items(ToolStripItemCollection items)
        {
            // Depth first, parents before their children. Separators and other non-menu items are
            // skipped.
            foreach (ToolStripMenuItem item in items.OfType<ToolStripMenuItem>())
            {
                yield return item;
                foreach (ToolStripMenuItem child in Items(item.DropDownItems)) yield return child;
            }
        }

        public static void Click(Form form, string menu)
        {
            Menu(form, menu).PerformClick();
        }
    }
}
