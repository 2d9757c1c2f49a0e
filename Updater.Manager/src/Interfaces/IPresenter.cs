/*
 * Declares the view-side operations on a list of players keyed by IP address string: adding and
 * removing entries, setting per-IP columns such as ping result, package ID, update status and
 * PowerShell status, highlighting and selecting rows, and enabling buttons. Queries return
 * PlayerList subsets (ready, updated, failed, selected, highlighted) or per-IP values, so callers
 * such as IUpdateMonitor.Run, which receives an IPresenter, can read table state back. Filter item
 * lists, FilterPlayers and DisplayMode hold the state for filtered and import views.
 * BeginPlayerUpdate/EndPlayerUpdate and SaveButtonEnabledStates/RestoreButtonEnabledStates are
 * named as paired calls.
 */
using System.Collections.Generic;
using Updater.Manager.Classes;
using Updater.Manager.Enums;

namespace Updater.Manager.Interfaces
{
    public interface IPresenter
    {
        void AddPlayer(string ipAddress);

        void AddPlayer(Player player);
        
        void ClearAllPlayerHighlights();

        void ClearPackageIdColumn();
        
        void ClearPingStatusColumn();

        void ClearUpdateStatusColumn();

        void DeleteAllPlayers();
        
        void DeleteNonUpdateableIpItems();

        void DeleteSelectedIps();

        void DisplayBuildNumber(string buildNumber);

        void DisplayUpdateException(string ip, string message);

        void DisplayUpdateStatus(string ip, string status);
        
        void HighlightOnePlayer(string ipAddress);

        void Initialize();

        void InvalidateIpList();
        
        void LaunchComponentVersionsDialog();
        
        void LaunchOptionsDialog();

        void HighlightAllIpAddresses();
        
        void HighlightIpAddress(string ip);

        void SetPackageId(string ip, string packageId);
        
        void SetPackageIdSuccess(string ip, PackageIdSuccess idSuccess);
        
        void SetPingResponse(string ip, PingResult pingResult);

        void SetPowershellStatus(string ipAddress, string powershellStatus);

        /// <summary>
        /// Same PlayerList-taking signature as IController.SetUpdateStatusToAwaitingUpdate.
        /// </summary>
        void SetUpdateStatusToAwaitingUpdate(PlayerList players);

        void ShowDefaultCursor();
        
        void ShowMessage(string text, string caption);

        void ShowWaitCursor();
        
        void UpdateColumnWidths();
        
        void UpdateCurrentIpListPath();

        void UpdateDeleteIpButtonState();
        
        void UpdatePingButtonEnabledState();
        
        void UpdateSaveEnabledState(bool isDirty);
        
        void UpdateSelectedUpdateDisplay();

        void UpdateUpdatePlayersButtonEnabledState();

        void UpdateUpdateAliasButtonState();

        void UpdatePasswordAliases();

        void BeginPlayerUpdate();

        void EndPlayerUpdate();

        void SelectAllIpAddresses();

        void DeselectAllIpAddresses();

        void SelectHighlightedIpAddresses();

        void DeselectHighlightedIpAddresses();
    
        void UpdateIpAddressFilterItems(List<string> items);

        void UpdateStoreNameFilterItems(List<string> items);

        void UpdatePlayerTypeFilterItems(List<string> items);

        void UpdatePackageIdFilterItems(List<string> items);
    
        void SetPlayers(PlayerList filterPlayers);

        void UpdateSelectedFilterItems(List<string> items);

        int PlayerCount
        {
            get;
        }

        void ShowValidateFailureList(PlayerList validateFailureList);

        UpdateFile UpdateFile
        {
            get;
            set;
        }

        void UpdateLogButtons();

        void ShowLogWindows(string logPath);

        void SaveButtonEnabledStates();

        void RestoreButtonEnabledStates();

        void DeleteLogFiles();

        /// <summary>
        /// Takes the same IP and status text as DisplayUpdateStatus.
        /// </summary>
        void InvokeDisplayUpdateStatus(string ip, string status);

        PlayerList FilterPlayers
        {
            get;
            set;
        }

        DisplayMode DisplayMode
        {
            get;
            set;
        }

        string GetLastIpAddress();
        
        string GetNextIpAddressAwaitingUpdate();

        string GetTargetPackageIds();

        string GetPackageId(string ip);

        string GetUpdateStatus(string ipAddress);

        string GetPowershellStatus(string ipAddress);

        bool HasIpAddresses();

        /// <summary>
        /// Takes the same modifier flag and key code that IController.ProcessIpListKeyUp receives.
        /// </summary>
        bool IsControlA(bool control, int code);

        /// <summary>
        /// Takes the same int key code as IsControlA, without the modifier flag.
        /// </summary>
        bool IsDeleteKey(int code);

        bool ListContainsIpAddress(string ip);

        bool PingIsSuccessful(string ip);

        /// <summary>
        /// Returns a bool, unlike the void IController.QuerySaveChanges.
        /// </summary>
        bool QuerySaveChanges();

        /// <summary>
        /// Returns a bool, while IModel.LoadIpList and IController.LoadIpList are void.
        /// </summary>
        bool LoadIpList();

        bool SaveIpListAs();

        PlayerList GetPlayers();

        PlayerList GetAllPlayersReadyForUpdate();

        PlayerList GetSuccessfullyUpdatedPlayers();

        PlayerList GetUnsuccessfullyUpdatedPlayers();

        PlayerList GetAllSelectedPlayers();

        PlayerList GetHighlightedPlayers();

        PingResult GetPingResponse(string ip);

        string IpEditText
        {
            get;
            set;
        }

        /// <summary>
        /// Both password properties are read-only, unlike the settable range IP properties.
        /// </summary>
        string AdminPassword
        {
            get;
        }

        string AdminPasswordAlias
        {
            get;
        }

        string RangeFromIp
        {
            get;
            set;
        }

        string RangeToIp
        {
            get;
            set;
        }

        /// <summary>
        /// Takes an IUpdateFileList and returns one UpdateFile.
        /// </summary>
        UpdateFile SelectUpdateFile(IUpdateFileList updateFileList);
    
        List<string> SelectedUpdateStatuses();
    }
}
