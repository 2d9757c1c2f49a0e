namespace Updater.Manager.App
{
    using System.IO;
    using System.Linq;
    using System.Xml.Serialization;

    using Updater.Manager.Classes;
    using Updater.Manager.Interfaces;
    using Updater.Manager.Settings;
    using Updater.Utilities;

    /// <summary>
    /// Defines the <see cref="Model" />.
    /// </summary>
    public class Model : IModel
    {
        #region Fields

        /// <summary>
        /// Defines the playerList.
        /// </summary>
        private PlayerList playerList;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Model"/> class.
        /// </summary>
        public Model()
        {
            // The list is loaded at construction, so playerList is never null afterwards: it holds
            // either the saved file's contents or an empty list.
            this.LoadIpList();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the PlayerList.
        /// </summary>
        public PlayerList PlayerList
        {
            get => this.playerList;
            set
            {
                // The setter keeps the same PlayerList instance and copies the items into it, so
                // references taken earlier from the getter see the new contents. The items are
                // taken out of value first, so the getter's own list can be assigned back.
                var players = value.ToList();
                this.playerList.Clear();
                foreach (var player in players)
                {
                    this.playerList.Add(player);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The LoadIpList.
        /// </summary>
        public void LoadIpList()
        {
            // A missing file is not an error; it starts an empty list.
            if (File.Exists(ManagerSettings.CurrentIpListPath))
            {
                using (var reader = new StreamReader(ManagerSettings.CurrentIpListPath))
                {
                    var xmlSerializer = new XmlSerializer(typeof(PlayerList));
                    this.playerList = (PlayerList)xmlSerializer.Deserialize(reader);
                }
            }
            else
            {
                this.playerList = new PlayerList();
            }
        }

        public void SaveIpList()
        {
            // The whole list overwrites the file at the current path.
            using (var writer = new StreamWriter(ManagerSettings.CurrentIpListPath))
            {
                var xmlSerializer = new XmlSerializer(typeof(PlayerList));
                xmlSerializer.Serialize(writer, this.playerList);
            }
        }

        public bool HasIpListChanged(PlayerList newIpList)
        {
            return Utils.CompareSequences(this.playerList.AsEnumerable(), newIpList.AsEnumerable()) != 0;
        }

        #endregion
    }
}
