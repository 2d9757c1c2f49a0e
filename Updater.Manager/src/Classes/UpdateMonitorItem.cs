/*
 * Tracks one player's progress through an update: its status, reboot flags, error text and timing,
 * plus the password and alias used for it. Setting Status to a different value stamps the change
 * time, so TimeSinceStatusChanged measures time spent in the current state; assigning the same
 * value leaves the stamp alone.
 */
using System;
using Updater.Manager.Enums;

namespace Updater.Manager.Classes
{
    public class UpdateMonitorItem
    {
        UpdateStatus updateStatus;
        DateTime timeStatusChanged;

        public UpdateMonitorItem(string passwordAlias, string password)
        {
            PasswordAlias = passwordAlias;
            Password = password;
            Status = UpdateStatus.AwaitingUpdate;
            ReachedReboot = false;
            ErrorMessage = string.Empty;
            Timing = false;
            // TimingStart is set to the construction time even though Timing starts as false.
            TimingStart = DateTime.Now;
            PassedReboot = false;
            // Assigned after Status, so until the first real status change TimeSinceStatusChanged
            // counts from DateTime.MinValue and is very large.
            timeStatusChanged = DateTime.MinValue;
        }

        public string ErrorMessage
        {
            get; set;
        }

        public bool ReachedReboot
        {
            get;
            set;
        }

        public UpdateStatus Status
        {
            get
            {
                return updateStatus;
            }
            set
            {
                if (value != updateStatus)
                {
                    updateStatus = value;
                    timeStatusChanged = DateTime.Now;
                }
            }
        }

        public TimeSpan TimeSinceStatusChanged
        {
            get
            {
                return DateTime.Now - timeStatusChanged;
            }
        }

        public bool Timing
        {
            get;
            set;
        }

        public DateTime TimingStart
        {
            get;
            set;
        }

        public string Password { get; set; }

        public string PasswordAlias { get; set; }

        public bool PassedReboot { get; set; }
    }
}
