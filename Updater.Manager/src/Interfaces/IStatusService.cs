/*
 * Gets a player's running status by IP and fetches update log text.
 */
using Updater.Manager.Enums;

namespace Updater.Manager.Interfaces
{
    public interface IStatusService
    {
        ApplicationStatus GetPlayerStatus(string ip);

        string GetUpdateLog(string ip, string updateId, string password);
    }
}
