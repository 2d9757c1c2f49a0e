/*
 * Two-state value telling whether an application is running or not.
 */
namespace Updater.Manager.Enums
{
    public enum ApplicationStatus
    {
        Running,
        NotRunning,
    }
}
