/*
 * Pings one IP address given as a string and returns a PingResult.
 */
using Updater.Manager.Enums;

namespace Updater.Manager.Interfaces
{
    public interface IPingService
    {
        PingResult Ping(string ip);
    }
}
