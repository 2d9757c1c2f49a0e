/*
 * Exposes the manager's settings as properties backed by values under one key in the current
 * user's registry hive. Every get and set opens the key afresh, so the instance caches nothing.
 * Each getter writes its built-in default into the registry when the value is missing and then
 * reads it back, so the first read persists the default. When the key cannot be opened, the same
 * default is returned without being written. The value names come from Properties.Resources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using Updater.Manager.Enums;

namespace Updater.Manager.Classes
{
    public class Options
    {
        public string ActiveAdminPassword
        {
            get { return GetActiveAdminPassword(); }
            set { SetActiveAdminPassword(value); }
        }

        /// <summary>
        /// Read-only: the list is built anew from one '|'-separated registry string on every
        /// access, so editing the returned list does not change the stored value.
        /// </summary>
        public List<string> AdminPasswords
        {
            get { return GetAdminPasswords(); }
        }

        public int PingTimeout
        {
            get { return GetPingTimeout(); }
            set { SetPingTimeout(value); }
        }

        public int StatusTimeout
        {
            get { return GetStatusTimeout(); }
            set { SetStatusTimeout(value); }
        }

        /// <summary>
        /// Relative to HKEY_CURRENT_USER; CreateSubKey opens the key, or creates it when it is
        /// absent.
        /// </summary>
        const string RegKeyName = @"SOFTWARE\CALLABEX\Inspired Signage\PlayerUpdateManager";

        static string GetActiveAdminPassword()
        {
            using (RegistryKey regKeyTop = Registry.CurrentUser.CreateSubKey(RegKeyName))
            {
                if (regKeyTop != null)
                {
                    if (regKeyTop.GetValue(Properties.Resources.ActiveAdminPassword) == null)
                    {
                        regKeyTop.SetValue(Properties.Resources.ActiveAdminPassword, "<ACTIVE_ADMIN_PASSWORD>", RegistryValueKind.String);
                    }
                    // The cast needs a string-kind value; SetActiveAdminPassword writes that kind.
                    return (string)regKeyTop.GetValue(Properties.Resources.ActiveAdminPassword);
                }
                return "<DEFAULT_ADMIN_PASSWORD>";
            }
        }

        static List<string> GetAdminPasswords()
        {
            using (RegistryKey regKeyTop = Registry.CurrentUser.CreateSubKey(RegKeyName))
            {
                if (regKeyTop != null)
                {
                    if (regKeyTop.GetValue(Properties.Resources.AdminPasswords) == null)
                    {
                        regKeyTop.SetValue(Properties.Resources.AdminPasswords, "<ADMIN_PASSWORD_1>|<ADMIN_PASSWORD_2>|<ADMIN_PASSWORD_3>|<ADMIN_PASSWORD_4>", RegistryValueKind.String);
                    }
                    string valueString = (string)regKeyTop.GetValue(Properties.Resources.AdminPasswords);
                    // RemoveEmptyEntries drops blank parts, so "a||b|" yields two entries.
                    return valueString.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                }
                string value = "<ADMIN_PASSWORD_1>|<ADMIN_PASSWORD_2>|<ADMIN_PASSWORD_3>|<ADMIN_PASSWORD_4>";
                return value.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            }
        }

        static int GetPingTimeout()
        {
            using (RegistryKey regKeyTop = Registry.CurrentUser.CreateSubKey(RegKeyName))
            {
                if (regKeyTop != null)
                {
                    if (regKeyTop.GetValue(Properties.Resources.PingTimeout) == null)
                    {
                        regKeyTop.SetValue(Properties.Resources.PingTimeout, 180, RegistryValueKind.DWord);
                    }
                    // The int cast works because the value is stored as a DWORD, which is also the
                    // kind that SetPingTimeout writes.
                    return (int)regKeyTop.GetValue(Properties.Resources.PingTimeout);
                }
                return 180;
            }
        }

        static int GetStatusTimeout()
        {
            using (RegistryKey regKeyTop = Registry.CurrentUser.CreateSubKey(RegKeyName))
            {
                if (regKeyTop != null)
                {
                    if (regKeyTop.GetValue(Properties.Resources.StatusTimeout) == null)
                    {
                        regKeyTop.SetValue(Properties.Resources.StatusTimeout, 800, RegistryValueKind.DWord);
                    }
                    return (int)regKeyTop.GetValue(Properties.Resources.StatusTimeout);
                }
                return 800;
            }
        }

        /// <summary>
        /// The setters do nothing when the key cannot be opened, and they store any value given
        /// without a range check.
        /// </summary>
        static void SetActiveAdminPassword(string value)
        {
            using (RegistryKey regKeyTop = Registry.CurrentUser.CreateSubKey(RegKeyName))
            {
                if (regKeyTop != null)
                {
                    regKeyTop.SetValue(Properties.Resources.ActiveAdminPassword, value, RegistryValueKind.String);
                }
            }
        }

        static void SetPingTimeout(int value)
        {
            using (RegistryKey regKeyTop = Registry.CurrentUser.CreateSubKey(RegKeyName))
            {
                if (regKeyTop != null)
                {
                    regKeyTop.SetValue(Properties.Resources.PingTimeout, value, RegistryValueKind.DWord);
                }
            }
        }

        static void SetStatusTimeout(int value)
        {
            using (RegistryKey regKeyTop = Registry.CurrentUser.CreateSubKey(RegKeyName))
            {
                if (regKeyTop != null)
                {
                    regKeyTop.SetValue(Properties.Resources.StatusTimeout, value, RegistryValueKind.DWord);
                }
            }
        }
    }
}
