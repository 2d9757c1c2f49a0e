/*
 * Dialog contract: callers set LogXml, UpdateId and Ip and call ShowDialog, getting a WinForms
 * DialogResult.
 */
using System.Windows.Forms;
namespace Updater.Manager.Interfaces
{
    public interface IUpdateLogView
    {
        string LogXml
        {
            set;
            get;
        }

        string UpdateId
        {
            get;
            set;
        }

        string Ip
        {
            get;
            set;
        }

        DialogResult ShowDialog();
    }
}
