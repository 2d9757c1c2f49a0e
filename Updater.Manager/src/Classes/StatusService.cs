/*
 * Reports whether a player's application is up by requesting a page on port 25001. Any
 * WebException, including an HTTP error status, means NotRunning, and any response means Running.
 * Update logs are fetched through Utils.GetLogFile.
 */
using System.Net;
using Updater.Manager.Enums;
using Updater.Manager.Interfaces;
using Updater.Utilities;

namespace Updater.Manager.Classes
{
    public class StatusService : IStatusService
    {
        public ApplicationStatus GetPlayerStatus(string ip)
        {
            try
            {
                var request = WebRequest.Create(string.Format("http://{0}:25001/proxy/player/default/screenshot.html", ip));

                // The response is disposed at once, because only its arrival matters.
                using (var response = request.GetResponse())
                {
                }
            }
            catch (WebException)
            {
                return ApplicationStatus.NotRunning;
            }

            return ApplicationStatus.Running;
        }

        public string GetUpdateLog(string ip, string updateId, string password)
        {
            return Utils.GetLogFile(ip, updateId, password);
        }
    }
}
