/*
 * Six per-player statuses, from awaiting update through updating to success or error.
 */
namespace Updater.Manager.Enums
{
    public enum UpdateStatus
    {
        AwaitingUpdate,
        Updating,
        Rebooting,
        StartingApps,
        Success,
        Error,
    }
}
