/*
 * Polls a set of players during an update and decides for each whether it is still updating,
 * rebooting, starting applications, finished or failed. Run builds a per-player UpdateMonitorItem
 * dictionary keyed by IP address on its first call after Initialize. It keeps that dictionary
 * across later calls, so timers and the reboot flag carry over between polls. Each poll checks
 * every player with the strategy chosen by the completion stage, sends a status line to the
 * presenter, and returns the players not yet in Success or Error. The status service and update
 * log arrive through Unity injection methods and must be set before the reboot stage runs or a log
 * is fetched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Unity;
using Updater.Manager.Enums;
using Updater.Manager.Interfaces;
using Updater.Manager.Properties;
using Updater.Utilities;

namespace Updater.Manager.Classes
{
    public class UpdateMonitor : IUpdateMonitor
    {
        /// <summary>
        /// Stored by each Run call and read by DisplayUpdateStatus, so status can only be displayed
        /// after Run has set it.
        /// </summary>
        private IPresenter presenter;
        private IStatusService statusService;
        /// <summary>
        /// Null until the first Run after Initialize; it then holds state for every player in that
        /// first list, including players left out of later lists.
        /// </summary>
        private Dictionary<string, UpdateMonitorItem> dictionary;
        private IUpdateLog updateLog;

        /// <summary>
        /// Unity calls this when it builds the monitor; GetUpdateStatus and
        /// UpdateLogFileForOnePlayer depend on this service.
        /// </summary>
        [InjectionMethod]
        public void InjectStatusService(IStatusService statusService)
        {
            this.statusService = statusService;
        }

        [InjectionMethod]
        public void InjectUpdateLog(IUpdateLog updateLog)
        {
            this.updateLog = updateLog;
        }

        public void Initialize()
        {
            // Clearing the dictionary makes the next Run rebuild it from its list, which drops all
            // timers, reboot flags and statuses.
            dictionary = null;
        }

        public PlayerList Run(PlayerList playerList, string updateId, IPresenter presenter, UpdateCompleteStage completeStage)
        {
            this.presenter = presenter;
            if (dictionary == null)
            {
                // ToDictionary throws if two players share an IP address. The alias and password
                // are kept so the remaining list can be rebuilt from the dictionary alone.
                dictionary = playerList.ToDictionary(player => player.IpAddress, player => new UpdateMonitorItem(player.PasswordAlias, player.Password));
            }
            Options options = new Options();
            foreach (Player player in playerList)
            {
                presenter.ClearAllPlayerHighlights();
                presenter.HighlightOnePlayer(player.IpAddress);
                switch (completeStage)
                {
                    case UpdateCompleteStage.Reboot:
                        RunForReboot(presenter, options, player);
                        break;
                    case UpdateCompleteStage.ResultVersion:
                        RunForResultVersion(presenter, player);
                        break;
                    case UpdateCompleteStage.Timed:
                        RunForTimedResult(presenter, player);
                    break;
                }
            }
            // Built from the dictionary rather than the passed list, so any first-list player in a
            // non-final state is returned even if the caller left it out this time.
            PlayerList remainingPlayerList = new PlayerList();
            remainingPlayerList.AddRange(dictionary.Where(pair => pair.Value.Status != UpdateStatus.Success
                && pair.Value.Status != UpdateStatus.Error)
                .Select(pair => new Player { IpAddress = pair.Key, Password = pair.Value.Password, PasswordAlias = pair.Value.PasswordAlias }));
            return remainingPlayerList;
        }

        private void RunForReboot(IPresenter presenter, Options options, Player player)
        {
            // The indexer throws KeyNotFoundException for a player that was not in the list that
            // built the dictionary.
            UpdateMonitorItem updateMonitorItem = dictionary[player.IpAddress];
            string errorMessage;
            updateMonitorItem.Status = GetUpdateStatus(player.IpAddress, updateMonitorItem, out errorMessage);
            updateMonitorItem.ErrorMessage = errorMessage;
            string message = string.Empty;
            if (updateMonitorItem.Status == UpdateStatus.Rebooting)
            {
                // The start time is set once per item, so later Rebooting polls measure from the
                // first one. For example, with a PingTimeout of 120, a player still unreachable
                // 125 s after first going down becomes Error.
                if (!updateMonitorItem.Timing)
                {
                    updateMonitorItem.TimingStart = DateTime.Now;
                    updateMonitorItem.Timing = true;
                }
                TimeSpan elapsed = DateTime.Now - updateMonitorItem.TimingStart;
                message = ". Please Wait. Elapsed: " + elapsed.TotalSeconds.ToString() + " Secs";
                if (elapsed.TotalSeconds > options.PingTimeout)
                {
                    updateMonitorItem.Status = UpdateStatus.Error;
                    updateMonitorItem.ErrorMessage = "Ping Timeout exceeded";
                }
            }
            else
            {
                // A StatusTimeout of zero or less turns this check off. Otherwise, an item whose
                // status has not changed for longer than the timeout becomes Error.
                int timeout = options.StatusTimeout;
                if (timeout > 0)
                {
                    message = ". Please Wait. Elapsed: " + updateMonitorItem.TimeSinceStatusChanged.TotalSeconds.ToString() + " Secs";
                    if (updateMonitorItem.TimeSinceStatusChanged.TotalSeconds > timeout)
                    {
                        updateMonitorItem.Status = UpdateStatus.Error;
                        updateMonitorItem.ErrorMessage = string.Format("{0} seconds timeout", timeout);
                    }
                }
            }
            // An error message, from a caught exception or a timeout above, replaces the
            // elapsed-time text so the Error line shows the cause.
            if (updateMonitorItem.ErrorMessage != string.Empty)
            {
                message = updateMonitorItem.ErrorMessage;
            }
            DisplayUpdateStatus(player.IpAddress, updateMonitorItem.Status, message);
        }

        private void RunForResultVersion(IPresenter presenter, Player player)
        {
            UpdateMonitorItem updateMonitorItem = dictionary[player.IpAddress];
            // An empty trigger is treated as not finished, so the player stays Updating without
            // its version being read.
            string updateTrigger = Utils.GetVersionTrigger(player.IpAddress, player.Password);
            if (updateTrigger != string.Empty)
            {
                string comparisonVersion = presenter.UpdateFile.ManifestResultVersion;
                string playerVersion = ManagerUtils.GetCallabexVersionResultVersion(player.IpAddress, player.Password);
                // This is a prefix match: a manifest result version "2.1" accepts a player
                // reporting "2.1.5".
                if (playerVersion.StartsWith(comparisonVersion))
                {
                    updateMonitorItem.Status = UpdateStatus.Success;
                }
                else
                {
                    updateMonitorItem.Status = UpdateStatus.Updating;
                }
            }
            else
            {
                updateMonitorItem.Status = UpdateStatus.Updating;
            }
            updateMonitorItem.ErrorMessage = string.Empty;
            DisplayUpdateStatus(player.IpAddress, updateMonitorItem.Status, updateMonitorItem.ErrorMessage);
        }

        private void RunForTimedResult(IPresenter presenter, Player player)
        {
            UpdateMonitorItem updateMonitorItem = dictionary[player.IpAddress];
            if (!updateMonitorItem.Timing)
            {
                updateMonitorItem.TimingStart = DateTime.Now;
                updateMonitorItem.Timing = true;
            }
            // Success here depends on time alone: it is declared once more than 60 seconds have
            // passed since this player's first timed poll.
            if ((DateTime.Now - updateMonitorItem.TimingStart).TotalSeconds > 60.0)
            {
                updateMonitorItem.Status = UpdateStatus.Success;
            }
            else
            {
                updateMonitorItem.Status = UpdateStatus.Updating;
            }
            updateMonitorItem.ErrorMessage = string.Empty;
            DisplayUpdateStatus(player.IpAddress, updateMonitorItem.Status, updateMonitorItem.ErrorMessage);
        }
        /// <summary>
        /// Only Updating and Error show the detail text. The other statuses show just their
        /// resource string, so elapsed-time text passed with them is not displayed.
        /// </summary>
        private void DisplayUpdateStatus(string ip, UpdateStatus status, string detail)
        {
            string message = string.Empty;
            switch (status)
            {
                case UpdateStatus.AwaitingUpdate:
                    message = Resources.AwaitingUpdate;
                    break;
                case UpdateStatus.Updating:
                    // When detail is empty, the Trim below removes the trailing space.
                    message = Resources.Updating + ' ' + detail;
                    break;
                case UpdateStatus.Error:
                    message = Resources.Error + " - " + detail;
                    break;
                case UpdateStatus.Rebooting:
                    message = Resources.Rebooting;
                    break;
                case UpdateStatus.StartingApps:
                    message = Resources.StartingApplications;
                    break;
                case UpdateStatus.Success:
                    message = Resources.Success;
                    break;
            }
            message = message.Trim();
            presenter.DisplayUpdateStatus(ip, message);
        }

        /// <summary>
        /// The ping result decides the phase. Once a ping fails, ReachedReboot stays set, and a
        /// later successful ping asks the status service about applications: NotRunning gives
        /// StartingApps, anything else gives Success. A failed ping gives Rebooting, and a
        /// successful ping before any failure means the player is still Updating. Any exception
        /// becomes Error with its message.
        /// </summary>
        private UpdateStatus GetUpdateStatus(string ip, UpdateMonitorItem monitorItem, out string errorMessage)
        {
            try
            {
                errorMessage = string.Empty;
                PingService pingService = new PingService();
                PingResult pingResult = pingService.Ping(ip);
                if (monitorItem.ReachedReboot && pingResult == PingResult.Success)
                {
                    ApplicationStatus status = statusService.GetPlayerStatus(ip);
                    return status == ApplicationStatus.NotRunning ? UpdateStatus.StartingApps : UpdateStatus.Success;
                }
                if (pingResult != PingResult.Success)
                {
                    monitorItem.ReachedReboot = true;
                    return UpdateStatus.Rebooting;
                }
                return UpdateStatus.Updating;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return UpdateStatus.Error;
            }
        }

        /// <summary>
        /// Fetches the player's log for the presenter's update ID and writes it to a per-update,
        /// per-player file; StreamWriter replaces any existing file. The text goes to the update
        /// log only if it is well-formed XML, so malformed text is saved but not parsed.
        /// </summary>
        public void UpdateLogFileForOnePlayer(IPresenter presenter, Player player)
        {
            string updateLogText = statusService.GetUpdateLog(player.IpAddress, presenter.UpdateFile.UpdateId, player.Password);
            if (!Directory.Exists(Utils.LogPath()))
            {
                Directory.CreateDirectory(Utils.LogPath());
            }
            using (StreamWriter sw = new StreamWriter(Utils.LogPath(presenter.UpdateFile.UpdateId, player.IpAddress)))
            {
                sw.Write(updateLogText);
            }
            if (XmlWellFormedChecker.IsWellFormed(updateLogText))
            {
                updateLog.Parse(updateLogText);
            }
            // Blocks the calling thread for half a second after each player.
            Thread.Sleep(500);
        }
    }
}
