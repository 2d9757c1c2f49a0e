/*
 * Four outcomes returned by IPingService.Ping and stored per IP.
 */
namespace Updater.Manager.Enums
{
    public enum PingResult
    {
        Success,
        Failed,
        Unreachable,
        TimedOut,
    }
}
