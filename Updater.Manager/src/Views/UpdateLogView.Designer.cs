using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Updater.Manager.Controls;
using Updater.Manager.Interfaces;

namespace Updater.Manager.Views
{
    partial class UpdateLogView
    {
        private IContainer components = null;
        private Updater.Manager.Xml.XmlBrowser Browser;
        private System.Windows.Forms.Panel ButtonPanel;
        private System.Windows.Forms.CheckBox UnchangedFilesButton;
        private System.Windows.Forms.CheckBox ChangedFilesButton;
        private System.Windows.Forms.CheckBox IsTrueFailuresButton;
        private System.Windows.Forms.CheckBox EntireLogButton;
        private System.Windows.Forms.CheckBox ExpectedFailuresButton;
        private System.Windows.Forms.Button CloseButton;
        private CheckBox ExceptionsButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ButtonPanel = new System.Windows.Forms.Panel();
            this.CloseButton = new System.Windows.Forms.Button();
            this.ExpectedFailuresButton = new System.Windows.Forms.CheckBox();
            this.UnchangedFilesButton = new System.Windows.Forms.CheckBox();
            this.ChangedFilesButton = new System.Windows.Forms.CheckBox();
            this.IsTrueFailuresButton = new System.Windows.Forms.CheckBox();
            this.EntireLogButton = new System.Windows.Forms.CheckBox();
            this.Browser = new Updater.Manager.Xml.XmlBrowser();
            this.ExceptionsButton = new System.Windows.Forms.CheckBox();
            this.ButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ButtonPanel
            // 
            this.ButtonPanel.Controls.Add(this.ExceptionsButton);
            this.ButtonPanel.Controls.Add(this.CloseButton);
            this.ButtonPanel.Controls.Add(this.ExpectedFailuresButton);
            this.ButtonPanel.Controls.Add(this.UnchangedFilesButton);
            this.ButtonPanel.Controls.Add(this.ChangedFilesButton);
            this.ButtonPanel.Controls.Add(this.IsTrueFailuresButton);
            this.ButtonPanel.Controls.Add(this.EntireLogButton);
            this.ButtonPanel.Location = new System.Drawing.Point(0, 0);
            this.ButtonPanel.Name = "ButtonPanel";
            this.ButtonPanel.Size = new System.Drawing.Size(1001, 37);
            this.ButtonPanel.TabIndex = 0;
            // 
            // CloseButton
            // 
            this.CloseButton.Location = new System.Drawing.Point(737, 7);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(75, 23);
            this.CloseButton.TabIndex = 7;
            this.CloseButton.Text = "Close";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // ExpectedFailuresButton
            // 
            this.ExpectedFailuresButton.Location = new System.Drawing.Point(186, 7);
            this.ExpectedFailuresButton.Name = "ExpectedFailuresButton";
            this.ExpectedFailuresButton.Size = new System.Drawing.Size(169, 23);
            this.ExpectedFailuresButton.TabIndex = 3;
            this.ExpectedFailuresButton.Text = "\'Expected\' Assertion Failures";
            this.ExpectedFailuresButton.UseVisualStyleBackColor = true;
            this.ExpectedFailuresButton.Click += new System.EventHandler(this.Button_Click);
            // 
            // UnchangedFilesButton
            // 
            this.UnchangedFilesButton.Location = new System.Drawing.Point(618, 7);
            this.UnchangedFilesButton.Name = "UnchangedFilesButton";
            this.UnchangedFilesButton.Size = new System.Drawing.Size(113, 23);
            this.UnchangedFilesButton.TabIndex = 6;
            this.UnchangedFilesButton.Text = "Unchanged Files";
            this.UnchangedFilesButton.UseVisualStyleBackColor = true;
            this.UnchangedFilesButton.Click += new System.EventHandler(this.Button_Click);
            // 
            // ChangedFilesButton
            // 
            this.ChangedFilesButton.Location = new System.Drawing.Point(517, 7);
            this.ChangedFilesButton.Name = "ChangedFilesButton";
            this.ChangedFilesButton.Size = new System.Drawing.Size(95, 23);
            this.ChangedFilesButton.TabIndex = 5;
            this.ChangedFilesButton.Text = "Changed Files";
            this.ChangedFilesButton.UseVisualStyleBackColor = true;
            this.ChangedFilesButton.Click += new System.EventHandler(this.Button_Click);
            // 
            // IsTrueFailuresButton
            // 
            this.IsTrueFailuresButton.Location = new System.Drawing.Point(361, 7);
            this.IsTrueFailuresButton.Name = "IsTrueFailuresButton";
            this.IsTrueFailuresButton.Size = new System.Drawing.Size(150, 23);
            this.IsTrueFailuresButton.TabIndex = 4;
            this.IsTrueFailuresButton.Text = "\'IsTrue\' Assertion Failures";
            this.IsTrueFailuresButton.UseVisualStyleBackColor = true;
            this.IsTrueFailuresButton.Click += new System.EventHandler(this.Button_Click);
            // 
            // EntireLogButton
            // 
            this.EntireLogButton.Checked = true;
            this.EntireLogButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.EntireLogButton.Location = new System.Drawing.Point(6, 7);
            this.EntireLogButton.Name = "EntireLogButton";
            this.EntireLogButton.Size = new System.Drawing.Size(82, 23);
            this.EntireLogButton.TabIndex = 1;
            this.EntireLogButton.Text = "Entire Log";
            this.EntireLogButton.UseVisualStyleBackColor = true;
            this.EntireLogButton.Click += new System.EventHandler(this.Button_Click);
            // 
            // Browser
            // 
            this.Browser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Browser.Location = new System.Drawing.Point(0, 38);
            this.Browser.MinimumSize = new System.Drawing.Size(20, 20);
            this.Browser.Name = "Browser";
            this.Browser.Size = new System.Drawing.Size(1001, 410);
            this.Browser.TabIndex = 8;
            this.Browser.XmlDocument = null;
            this.Browser.XmlDocumentTransformType = Updater.Manager.Xml.XmlBrowser.XslTransformType.XSL;
            this.Browser.XmlText = "";
            // 
            // ExceptionsButton
            // 
            this.ExceptionsButton.Location = new System.Drawing.Point(94, 7);
            this.ExceptionsButton.Name = "ExceptionsButton";
            this.ExceptionsButton.Size = new System.Drawing.Size(86, 23);
            this.ExceptionsButton.TabIndex = 2;
            this.ExceptionsButton.Text = "Exceptions";
            this.ExceptionsButton.UseVisualStyleBackColor = true;
            this.ExceptionsButton.Click += new System.EventHandler(this.Button_Click);
            // 
            // UpdateLogView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1001, 448);
            this.Controls.Add(this.ButtonPanel);
            this.Controls.Add(this.Browser);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateLogView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Update Log Viewer";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #region IUpdateLogView Members

        DialogResult IUpdateLogView.ShowDialog()
        {
            return base.ShowDialog();
        }

        #endregion
    }
}
