namespace Updater.Manager.Controls
{
    using System.Windows.Forms;

    /// <summary>
    /// Defines the <see cref="ListViewEx" />, the list of players.
    /// </summary>
    public class ListViewEx : ListView
    {
    }
}
