/*
 * Three stage choices passed to IUpdateMonitor.Run as completeStage.
 */
namespace Updater.Manager.Enums
{
    public enum UpdateCompleteStage
    {
        Reboot,
        ResultVersion,
        Timed,
    }
}
