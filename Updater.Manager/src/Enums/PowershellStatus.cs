/*
 * Immutable result of a PowerShell check: whether PowerShell is installed and enabled, and whether
 * the state could not be determined, in which case ManagerUtils sets both of the other flags to
 * false.
 */
namespace Updater.Manager.Enums
{
    public class PowershellStatus
    {
        readonly bool installed;
        readonly bool enabled;
        readonly bool unknown;

        public PowershellStatus(bool installed, bool enabled, bool unknown)
        {
            this.installed = installed;
            this.enabled = enabled;
            this.unknown = unknown;
        }

        public bool Installed
        {
            get { return installed; }
        }

        public bool Enabled
        {
            get { return enabled; }
        }

        public bool Unknown
        {
            get { return unknown; }
        }
    }
}
