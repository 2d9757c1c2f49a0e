namespace Updater.Manager.Views
{
    partial class UpdateFileView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.OkButton = new System.Windows.Forms.Button();
            this.CancelButton = new System.Windows.Forms.Button();
            this.UpdateFileListBox = new Updater.Manager.Controls.UpdateFileListBox();
            this.SuspendLayout();
            // 
            // OkButton
            // 
            this.OkButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OkButton.Location = new System.Drawing.Point(326, 445);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 23);
            this.OkButton.TabIndex = 1;
            this.OkButton.Text = "OK";
            this.OkButton.UseVisualStyleBackColor = true;
            // 
            // CancelButton
            // 
            this.CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton.Location = new System.Drawing.Point(407, 445);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(75, 23);
            this.CancelButton.TabIndex = 2;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.UseVisualStyleBackColor = true;
            // 
            // UpdateFileListBox
            // 
            this.UpdateFileListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.UpdateFileListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.UpdateFileListBox.FormattingEnabled = true;
            this.UpdateFileListBox.Location = new System.Drawing.Point(3, 3);
            this.UpdateFileListBox.Name = "UpdateFileListBox";
            this.UpdateFileListBox.Size = new System.Drawing.Size(858, 436);
            this.UpdateFileListBox.TabIndex = 0;
            this.UpdateFileListBox.UpdateFileList = null;
            this.UpdateFileListBox.SelectedIndexChanged += new System.EventHandler(this.UpdateFileListBoxSelectedIndexChanged);
            this.UpdateFileListBox.DoubleClick += new System.EventHandler(this.UpdateFileListBoxDoubleClick);
            // 
            // UpdateFileView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(864, 474);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.UpdateFileListBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateFileView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select Update";
            this.Load += new System.EventHandler(this.UpdateFileViewLoad);
            this.Resize += new System.EventHandler(this.UpdateFileViewResize);
            this.ResumeLayout(false);

        }

        #endregion

        private Controls.UpdateFileListBox UpdateFileListBox;
        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.Button CancelButton;
    }
}
