/*
 * Groups a Windows Forms control with a column, row, DockStyle and ListViewItem.
 */
using System.Windows.Forms;


namespace Updater.Manager.Controls
{
    public struct EmbeddedControl
    {
        public Control Control;
        public int Column;
        public int Row;
        public DockStyle Dock;
        public ListViewItem Item;
    }
}
