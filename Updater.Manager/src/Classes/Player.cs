using System;

namespace Updater.Manager.Classes
{
    public class Player : IComparable
    {
        public string Check { get; set; }
        public string IpAddress { get; set; }
        public string Password { get; set; }
        public string PasswordAlias { get; set; }
        public string VersionInfo { get; set; }
        public string Description { get; set; }
        public string StoreName { get; set; }
        public string PlayerType { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// Ip1 to Ip4 return the dotted parts of IpAddress, and each returns empty unless the
        /// address splits into exactly four parts; every access splits the string again.
        /// </summary>
        public string Ip1
        {
            get { return SplitIps().Length != 4 ? string.Empty : SplitIps()[0]; }
        }

        public string Ip2
        {
            get { return SplitIps().Length != 4 ? string.Empty : SplitIps()[1]; }
        }

        public string Ip3
        {
            get { return SplitIps().Length != 4 ? string.Empty : SplitIps()[2]; }
        }

        public string Ip4
        {
            get { return SplitIps().Length != 4 ? string.Empty : SplitIps()[3]; }
        }

        /// <summary>
        /// Throws when obj is not a Player.
        /// </summary>
        public int CompareTo(object obj)
        {
            return IpAddress.CompareTo(((Player)obj).IpAddress);
        }

        string[] SplitIps()
        {
            return IpAddress.Split('.');
        }
    }
}
