namespace Updater.Manager.Views
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using CommonTools;
    using Updater.Utilities;

    /// <summary>
    /// The component versions view.
    /// </summary>
    public partial class ComponentVersionsView : Form
    {
        /// <summary>
        /// The update id.
        /// </summary>
        private string updateId;

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentVersionsView"/> class.
        /// </summary>
        public ComponentVersionsView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the UpdateId.
        /// </summary>
        /// <value>
        /// The update id.
        /// </value>
        public string UpdateId
        {
            get
            {
                return this.updateId;
            }

            set
            {
                this.updateId = value;
            }
        }

        /// <summary>
        /// Component versions view load.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void ComponentVersionsViewLoad(object sender, EventArgs e)
        {
            this.LoadComponents();
            this.ComponentTree.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        }

        /// <summary>
        /// Load the components to the tree list view.
        /// </summary>
        private void LoadComponents()
        {
            // UpdateId must be set before the form loads. For an id of "42" this reads
            // "<app>\Updates\42\Files", and Directory.GetDirectories throws if that folder does
            // not exist.
            var filesPath = Path.Combine(Utils.AppPath() + "\\Updates", this.updateId + "\\Files");
            var components = Directory.GetDirectories(filesPath);
            this.ComponentTree.BeginUpdate();

            // The columns are added here rather than in the designer, so this must run only once
            // per form instance.
            this.ComponentTree.Columns.Add(new TreeListColumn("ComponentName", "Component Name", 300));
            this.ComponentTree.Columns.Add(new TreeListColumn("BuildNumber", "Build Number", 120));
            foreach (var component in components)
            {
                // Stripping the parent path plus its backslash leaves only the folder name, so
                // "...\Files\Client" becomes "Client".
                var componentNode = new Node(component.Replace(filesPath + "\\", string.Empty));
                var files = Directory.GetFiles(component);
                foreach (var file in files)
                {
                    var fileNode = new Node();
                    var fileName = Path.GetFileName(file);
                    // FileVersion is null for a file with no version resource, and its cell then
                    // shows nothing.
                    var fileInfo = FileVersionInfo.GetVersionInfo(file);
                    fileNode.SetData(new object[] { fileName, fileInfo.FileVersion });
                    componentNode.Nodes.Add(fileNode);
                }

                this.ComponentTree.Nodes.Add(componentNode);
            }

            this.ComponentTree.EndUpdate();
        }

        /// <summary>
        /// Component versions view resize.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void ComponentVersionsViewResize(object sender, EventArgs e)
        {
            this.UpdateButtonLocations();
        }

        /// <summary>
        /// Updates the button locations.
        /// </summary>
        private void UpdateButtonLocations()
        {
            // This centres the two buttons on the form's outer width with an 8 pixel gap between
            // them. For example, a width of 505 gives 252, so the left edges are 98 and 256.
            this.CopyExecutableButton.Left = this.Width / 2 - this.CopyExecutableButton.Width - 4;
            this.CopyAllButton.Left = (this.Width / 2) + 4;
        }

        /// <summary>
        /// Copy button click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void CopyExecutableButton_Click(object sender, EventArgs e)
        {
            const string Separator = "\t";

            var text = new StringBuilder();
            foreach (Node node in this.ComponentTree.Nodes)
            {
                text.AppendLine(node[0] + Separator + node[1]);

                foreach (Node childNode in node.Nodes)
                {
                    if (childNode[0].ToString().EndsWith(".exe"))
                    {
                        text.AppendLine(Separator + childNode[0] + Separator + childNode[1]);
                    }
                }
            }

            // With no components the text is empty, and Clipboard.SetText rejects an empty string.
            if (text.Length > 0)
            {
                Clipboard.SetText(text.ToString());
            }
        }

        /// <summary>
        /// The copy all button click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void CopyAllButtonClick(object sender, EventArgs e)
        {
            const string Separator = "\t";

            var text = new StringBuilder();
            if (this.ComponentTree.Nodes.Count > 0)
            {
                foreach (Node node in this.ComponentTree.Nodes)
                {
                    var line = string.Empty;
                    // A component with no files starts with the same leading tab as the file rows
                    // below.
                    if (!node.HasChildren)
                    {
                        line += Separator;
                    }

                    line += node[0] + Separator + node[1];
                    text.AppendLine(line);

                    foreach (Node childNode in node.Nodes)
                    {
                        text.AppendLine(Separator + childNode[0] + Separator + childNode[1]);
                    }
                }
            }

            // With no components the text is empty, and Clipboard.SetText rejects an empty string.
            if (text.Length > 0)
            {
                Clipboard.SetText(text.ToString());
            }
        }
    }
}
