// Stand-in for the third-party tree-list control that the Component Versions window uses (no
// registry serves it). Only the members that window calls: a details list with the columns it is
// given, each top node on a row of its own and its child nodes indented below it.
namespace CommonTools
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class TreeListColumn : ColumnHeader
    {
        public TreeListColumn(string fieldName, string caption, int width)
        {
            this.Name = fieldName;
            this.Text = caption;
            this.Width = width;
        }
    }

    public class Node
    {
        private object[] data = new object[0];

        public Node()
        {
        }

        public Node(string text)
        {
            this.data = new object[] { text };
        }

        public List<Node> Nodes { get; } = new List<Node>();

        public bool HasChildren => this.Nodes.Count > 0;

        public object this[int index] => index < this.data.Length ? this.data[index] : null;

        public void SetData(object[] data)
        {
            this.data = data;
        }
    }

    public class TreeListView : ListView, ISupportInitialize
    {
        public TreeListView()
        {
            this.View = View.Details;
            this.FullRowSelect = true;
        }

        public List<Node> Nodes { get; } = new List<Node>();

        public ImageList Images
        {
            get => this.SmallImageList;
            set => this.SmallImageList = value;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// Shows the nodes added since BeginUpdate.
        /// </summary>
        public new void EndUpdate()
        {
            this.Items.Clear();
            foreach (var node in this.Nodes)
            {
                this.AddRow(node, string.Empty);
                foreach (var child in node.Nodes)
                {
                    this.AddRow(child, "    ");
                }
            }
            base.EndUpdate();
        }

        private void AddRow(Node node, string indent)
        {
            var item = new ListViewItem(indent + node[0]);
            for (var column = 1; column < this.Columns.Count; column++)
            {
                item.SubItems.Add(node[column]?.ToString() ?? string.Empty);
            }
            this.Items.Add(item);
        }
    }
}
