namespace Updater.Manager.Views
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using CommonTools;

    /// <summary>
    /// The component versions view.
    /// </summary>
    public partial class ComponentVersionsView
    {
        /// <summary>
        /// The components.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// The component tree.
        /// </summary>
        private TreeListView ComponentTree;

        /// <summary>
        /// The copy executable button.
        /// </summary>
        private System.Windows.Forms.Button CopyExecutableButton;

        /// <summary>
        /// The copy all button.
        /// </summary>
        private Button CopyAllButton;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// Boolean flag indicating whether managed resources should be disposed.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ComponentTree = new TreeListView();
            this.CopyExecutableButton = new System.Windows.Forms.Button();
            this.CopyAllButton = new System.Windows.Forms.Button();
            ((ISupportInitialize)(this.ComponentTree)).BeginInit();
            this.SuspendLayout();
            // 
            // ComponentTree
            // 
            this.ComponentTree.Images = null;
            this.ComponentTree.Location = new Point(8, 8);
            this.ComponentTree.Name = "ComponentTree";
            this.ComponentTree.Size = new Size(474, 451);
            this.ComponentTree.TabIndex = 0;
            this.ComponentTree.Text = "ComponentTree";
            // 
            // CopyExecutableButton
            // 
            this.CopyExecutableButton.Anchor = AnchorStyles.Bottom;
            this.CopyExecutableButton.Location = new Point(74, 465);
            this.CopyExecutableButton.Name = "CopyExecutableButton";
            this.CopyExecutableButton.Size = new Size(150, 23);
            this.CopyExecutableButton.TabIndex = 1;
            this.CopyExecutableButton.Text = "Copy Executable Details";
            this.CopyExecutableButton.UseVisualStyleBackColor = true;
            this.CopyExecutableButton.Click += new System.EventHandler(this.CopyExecutableButton_Click);
            // 
            // CopyAllButton
            // 
            this.CopyAllButton.Anchor = AnchorStyles.Bottom;
            this.CopyAllButton.Location = new Point(249, 465);
            this.CopyAllButton.Name = "CopyAllButton";
            this.CopyAllButton.Size = new Size(150, 23);
            this.CopyAllButton.TabIndex = 2;
            this.CopyAllButton.Text = "Copy All Details";
            this.CopyAllButton.UseVisualStyleBackColor = true;
            this.CopyAllButton.Click += new System.EventHandler(this.CopyAllButtonClick);
            // 
            // ComponentVersionsView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(489, 494);
            this.Controls.Add(this.CopyAllButton);
            this.Controls.Add(this.CopyExecutableButton);
            this.Controls.Add(this.ComponentTree);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ComponentVersionsView";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Component Versions";
            this.Load += new System.EventHandler(this.ComponentVersionsViewLoad);
            this.Resize += new System.EventHandler(this.ComponentVersionsViewResize);
            ((ISupportInitialize)(this.ComponentTree)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
