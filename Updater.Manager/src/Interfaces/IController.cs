/*
 * Declares the commands a user interface drives: adding, deleting and importing IP entries,
 * loading and saving IP lists, checking and updating players, filtering, and showing logs. Most
 * members are void and take no arguments, so they act on state reached through the Presenter and
 * UpdateFile properties rather than on parameters. Each filter setter pairs the new filter text
 * with a doFilter flag, and FilterPlayers is a separate call.
 */
using Updater.Manager.Classes;

namespace Updater.Manager.Interfaces
{
    public interface IController
    {
        IPresenter Presenter
        {
            get;
        }

        void AddIpAddress();

        void AddNextIpAddress();

        void BuildIpAddressRange();

        /// <summary>
        /// The two flags choose whether a PowerShell check runs and whether update statuses are
        /// cleared.
        /// </summary>
        void CheckTargetPlayers(bool doPowershellCheck, bool doClearUpdateStatus);

        void DeleteIpEntries();

        void DeleteNonUpdateableIpItems();

        void DisplayComponentVersions();
        
        void InitializeUpdateFile();
        
        PlayerList GetPlayerList();

        void LoadPlayerList(PlayerList playerList);
        
        string NextIpAddressAwaitingUpdate();
        
        void PositionControlsAfterResize();

        bool ProcessIpEditKeyPress(char key);
        
        bool ProcessIpListKeyUp(bool control, int code);

        void QuerySaveChanges();

        void SaveIpList();
        
        void SelectUpdateFile();
        
        void SetUpdateStatusToAwaitingUpdate(PlayerList players);

        void ShowDefaultCursor();
        
        void ShowWaitCursor();
        
        void UpdateDeleteIpButtonState();
        
        void UpdateUpdateAliasButtonState();

        UpdateFile UpdateFile
        {
            get;
            set;
        }

        UpdateFile MostRecentUpdate();

        void UpdatePlayers();

        void LaunchOptionsDialog();

        void Save();
        
        void SaveIpListAs();

        void LoadIpList();
        
        void CreateNewIplist();

        void SwitchToImportDisplayMode();

        void SwitchToNormalDisplayMode();

        void ImportIpAddresses();

        void UpdatePasswordAliases();

        void BuildIpListPopupMenu(System.Windows.Forms.ToolStripItemCollection items);

        void StartFiltering();

        void UpdateFilterItems();

        /// <summary>
        /// The same text-plus-flag shape is shared by all five filter setters below.
        /// </summary>
        void UpdateIpAddressFilter(string ipAddressFilter, bool doFilter);

        void UpdateStoreNameFilter(string storeNameFilter, bool doFilter);

        void UpdatePlayerTypeFilter(string playerTypeFilter, bool doFilter);

        void UpdatePackageIdFilter(string packageIdFilter, bool doFilter);

        void UpdateSelectedFilter(string selectedFilter, bool doFilter);

        void ShowLogWindow(string logPath);

        void FilterPlayers();

        void GetLogFiles();
    }
}
