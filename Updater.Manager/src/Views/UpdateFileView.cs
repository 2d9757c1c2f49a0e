/*
 * Dialog for choosing one update file from a list. Assigning UpdateFileList preselects the first
 * entry, later selection changes replace it, double-clicking an entry acts as OK, and the buttons
 * are re-centred on load and resize.
 */
using System;
using System.Windows.Forms;
using Updater.Manager.Classes;
using Updater.Manager.Interfaces;

namespace Updater.Manager.Views
{
    public partial class UpdateFileView : Form
    {
        private UpdateFile updateFile;

        public UpdateFileView()
        {
            InitializeComponent();
        }

        public UpdateFile UpdateFile
        {
            get { return updateFile; }
        }

        public IUpdateFileList UpdateFileList
        {
            get
            {
                return UpdateFileListBox.UpdateFileList;
            }
            set
            {
                UpdateFileListBox.UpdateFileList = value;
                // Preselecting entry 0 gives UpdateFile a value even if the user never changes the
                // selection.
                updateFile = UpdateFileListBox.UpdateFileList[0];
            }
        }

        private void UpdateButtonLocations()
        {
            // Centres the two 75-pixel buttons around mid-width with a 4-pixel gap; for example, a
            // Width of 880 puts OK at 363 and Cancel at 442.
            OkButton.Left = (Width / 2) - OkButton.Width - 2;
            CancelButton.Left = (Width / 2) + 2;
        }

        private void UpdateFileListBoxDoubleClick(object sender, EventArgs e)
        {
            OkButton.PerformClick();
        }

        private void UpdateFileListBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and in that case the previous choice
            // is kept.
            if (UpdateFileListBox.SelectedIndex >= 0
                && UpdateFileListBox.SelectedIndex < UpdateFileListBox.Items.Count)
            {
                updateFile = UpdateFileListBox.UpdateFileList[UpdateFileListBox.SelectedIndex];
            }
        }

        private void UpdateFileViewLoad(object sender, EventArgs e)
        {
            UpdateButtonLocations();
        }

        private void UpdateFileViewResize(object sender, EventArgs e)
        {
            UpdateButtonLocations();
        }
    }
}
