/*
 * Holds a PlayerList, loads and saves the IP list, and compares a candidate list for changes.
 */
using Updater.Manager.Classes;

namespace Updater.Manager.Interfaces
{
    public interface IModel
    {
        PlayerList PlayerList
        {
            get;
            set;
        }

        void LoadIpList();
        
        void SaveIpList();

        bool HasIpListChanged(PlayerList newIpList);
    }
}
