using System;
using System.Drawing;
using System.Windows.Forms;
using Updater.Manager.Classes;

namespace Updater.Manager.Forms
{
    /// <summary>
    /// Edits the timeouts of the update monitor and the active admin password. OK saves them to the
    /// options, Cancel leaves them.
    /// </summary>
    public class OptionsView : Form
    {
        private readonly Options options;

        internal NumericUpDown PingTimeoutEdit;
        internal NumericUpDown StatusTimeoutEdit;
        internal TextBox ActiveAdminPasswordEdit;
        internal Button OkButton;
        internal Button CancelOptionsButton;

        public OptionsView(Options options)
        {
            this.options = options;
            InitializeComponent();
            // Setting Value outside 0 to 86400 throws, so the stored timeouts must lie in that
            // range.
            PingTimeoutEdit.Value = options.PingTimeout;
            StatusTimeoutEdit.Value = options.StatusTimeout;
            ActiveAdminPasswordEdit.Text = options.ActiveAdminPassword;
        }

        /// <summary>
        /// Runs before the OK button's DialogResult closes the form. Cancel has no handler, so
        /// nothing is written.
        /// </summary>
        private void OkButtonClick(object sender, EventArgs e)
        {
            options.PingTimeout = (int)PingTimeoutEdit.Value;
            options.StatusTimeout = (int)StatusTimeoutEdit.Value;
            options.ActiveAdminPassword = ActiveAdminPasswordEdit.Text;
        }

        private void InitializeComponent()
        {
            PingTimeoutEdit = new NumericUpDown { Location = new Point(170, 12), Maximum = 86400, Width = 80 };
            StatusTimeoutEdit = new NumericUpDown { Location = new Point(170, 40), Maximum = 86400, Width = 80 };
            ActiveAdminPasswordEdit = new TextBox { Location = new Point(170, 68), Width = 150, UseSystemPasswordChar = true };
            OkButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(90, 104) };
            CancelOptionsButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(175, 104) };
            OkButton.Click += OkButtonClick;

            Controls.Add(new Label { Text = "Ping timeout (seconds)", Location = new Point(12, 14), AutoSize = true });
            Controls.Add(new Label { Text = "Status timeout (seconds)", Location = new Point(12, 42), AutoSize = true });
            Controls.Add(new Label { Text = "Active admin password", Location = new Point(12, 70), AutoSize = true });
            Controls.AddRange(new Control[] { PingTimeoutEdit, StatusTimeoutEdit, ActiveAdminPasswordEdit, OkButton, CancelOptionsButton });

            AcceptButton = OkButton;
            CancelButton = CancelOptionsButton;
            ClientSize = new Size(340, 140);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Options";
        }
    }
}
