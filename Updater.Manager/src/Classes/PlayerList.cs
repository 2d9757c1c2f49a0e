/*
 * A list of Player objects with lookups and listings keyed by the address string.
 */
using System.Collections.Generic;

namespace Updater.Manager.Classes
{
    public class PlayerList : List<Player>
    {
        /// <summary>
        /// Returns the list itself, typed as a sequence, rather than a copy.
        /// </summary>
        public IEnumerable<Player> AsEnumerable()
        {
            return this;
        }

        public bool ContainsIpAddress(string ip)
        {
            return FindPlayer(ip) != null;
        }

        /// <summary>
        /// Scans the whole list, so when addresses are duplicated the last match is returned. The
        /// comparison is exact and case-sensitive, and null means no match.
        /// </summary>
        public Player FindPlayer(string ip)
        {
            Player playerFound = null;
            foreach (Player playerCurrent in this)
            {
                if (playerCurrent.IpAddress == ip)
                {
                    playerFound = playerCurrent;
                }
            }
            return playerFound;
        }

        /// <summary>
        /// First and last follow the list's current order, not address order; an empty list gives
        /// an empty string.
        /// </summary>
        public string GetFirstIpAddress()
        {
            var ipAddress = string.Empty;
            if (Count > 0)
            {
                ipAddress = this[0].IpAddress;
            }
            return ipAddress;
        }

        public string GetLastIpAddress()
        {
            var ipAddress = string.Empty;
            if (Count > 0)
            {
                ipAddress = this[Count-1].IpAddress;
            }
            return ipAddress;
        }

        public List<string> IpAddresses()
        {
            var list = new List<string>();
            foreach (var playerCurrent in this)
            {
                list.Add(playerCurrent.IpAddress);
            }
            return list;
        }
    }
}
