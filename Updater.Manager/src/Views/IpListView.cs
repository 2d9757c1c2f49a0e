namespace Updater.Manager.Views
{
    /// <summary>
    /// The ip list columns.
    /// </summary>
    public static class IpListColumns
    {
        /// <summary>
        /// <see cref="int"/>, the check column index value.
        /// </summary>
        public static int Check = 0;

        /// <summary>
        /// <see cref="int"/>, the ip address column index value.
        /// </summary>
        public static int IpAddress = 1;

        /// <summary>
        /// <see cref="int"/>, the admin password column index value.
        /// </summary>
        public static int AdminPassword = 2;

        /// <summary>
        /// <see cref="int"/>, the ping status column index value.
        /// </summary>
        public static int PingStatus = 3;

        /// <summary>
        /// <see cref="int"/>, the package id column index value.
        /// </summary>
        public static int PackageId = 4;

        /// <summary>
        /// <see cref="int"/>, the update status column index value.
        /// </summary>
        public static int UpdateStatus = 5;

        /// <summary>
        /// <see cref="int"/>, the log column index value.
        /// </summary>
        public static int Log = 6;

        /// <summary>
        /// <see cref="int"/>, the description column index value.
        /// </summary>
        public static int Description = 7;

        /// <summary>
        /// <see cref="int"/>, the Store Name column index value.
        /// </summary>
        public static int StoreName = 8;

        /// <summary>
        /// <see cref="int"/>, the player type column index value.
        /// </summary>
        public static int PlayerType = 9;

        /// <summary>
        /// <see cref="int"/>, the notes column index value.
        /// </summary>
        public static int Notes = 10;
    }

    /// <summary>
    /// The ip list sorter.
    /// </summary>
    public class IpListSorter : System.Collections.IComparer
    {
        /// <summary>
        /// <see cref="System.Collections.CaseInsensitiveComparer"/>, a case insensitive comparer.
        /// </summary>
        private System.Collections.CaseInsensitiveComparer comparer;

        /// <summary>
        /// Initializes a new instance of the <see cref="IpListSorter"/> class.
        /// </summary>
        public IpListSorter()
        {
            // No order is applied until SortOrder is set.
            this.SortColumn = IpListColumns.Check;
            this.SortOrder = System.Windows.Forms.SortOrder.None;
            this.comparer = new System.Collections.CaseInsensitiveComparer();
        }

        /// <summary>
        ///     Gets or sets SortColumn.
        /// </summary>
        /// <value>SortColumn.</value>
        public int SortColumn { get; set; }

        /// <summary>
        ///     Gets or sets SortOrder.
        /// </summary>
        /// <value>SortOrder.</value>
        public System.Windows.Forms.SortOrder SortOrder { get; set; }

        /// <summary>
        /// The compare.
        /// </summary>
        /// <param name="x">
        /// The x.
        /// </param>
        /// <param name="y">
        /// The y.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        public int Compare(object x, object y)
        {
            // The casts throw if this comparer is given anything other than ListViewItems.
            var itemX = (System.Windows.Forms.ListViewItem)x;
            var itemY = (System.Windows.Forms.ListViewItem)y;

            // A row without a Tag compares equal to every other row, so only tagged rows are
            // really ordered.
            if (itemX.Tag == null || itemY.Tag == null)
            {
                return 0;
            }

            // Sort by the column, then by IpAddress
            int result = this.comparer.Compare(itemX.SubItems[this.SortColumn].Text, itemY.SubItems[this.SortColumn].Text);
            if (result == 0)
            {
                result = this.comparer.Compare(itemX.SubItems[IpListColumns.IpAddress].Text, itemY.SubItems[IpListColumns.IpAddress].Text);
            }

            if (this.SortOrder == System.Windows.Forms.SortOrder.Ascending)
            {
                return result;
            }

            if (this.SortOrder == System.Windows.Forms.SortOrder.Descending)
            {
                // Negating the result reverses the ascending order, including the IP tie-break.
                return -result;
            }

            // With SortOrder.None every pair compares equal, so the sort puts no order on the
            // rows.
            return 0;
        }
    }
}
