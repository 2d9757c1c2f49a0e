namespace Updater.Manager.Settings
{
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    ///     The manager settings, stored in the Settings.xml file.
    /// </summary>
    public class ManagerSettings
    {
        #region Properties

        /// <summary>
        ///     Gets or sets CurrentIpListFileName.
        /// </summary>
        /// <value>CurrentIpListFileName.</value>
        public static string CurrentIpListFileName
        {
            // Every read goes to disk: the settings file is loaded again on each access, so
            // nothing is cached between calls.
            get
            {
                return GetCurrentIpListFileName();
            }
            set
            {
                SetCurrentIpListFileName(value);
            }
        }

        /// <summary>
        ///     Gets or sets CurrentIpListFolder.
        /// </summary>
        /// <value>CurrentIpListFolder.</value>
        public static string CurrentIpListFolder
        {
            get
            {
                return GetCurrentIpListFolder();
            }
            set
            {
                SetCurrentIpListFolder(value);
            }
        }

        /// <summary>
        ///     Gets or sets CurrentPasswordAlias.
        /// </summary>
        /// <value>CurrentPasswordAlias.</value>
        public static string CurrentPasswordAlias
        {
            get
            {
                return GetCurrentPasswordAlias();
            }
            set
            {
                SetCurrentPasswordAlias(value);
            }
        }

        /// <summary>
        ///     Gets CurrentIpListFilePath.
        /// </summary>
        /// <value>CurrentIpListFilePath.</value>
        public static string CurrentIpListPath
        {
            get
            {
                // If the file name is rooted, Path.Combine returns it and drops the folder. For
                // example, "C:\Lists" and "site.txt" give "C:\Lists\site.txt".
                return Path.Combine(CurrentIpListFolder, CurrentIpListFileName);
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        ///     Create the Settings.xml file.
        /// </summary>
        private static void CreateSettingsXml()
        {
            // All three nodes must be in this template. SetNodeValue only updates nodes that
            // already exist, so a node left out here could never be saved.
            const string XmlString =
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n<Settings>" +
                "\r\n    <CurrentIpListFileName></CurrentIpListFileName>" +
                "\r\n    <CurrentIpListFolder></CurrentIpListFolder>    " +
                "\r\n    <PasswordAlias></PasswordAlias>\r\n</Settings>\r\n";

            // This StreamWriter constructor writes UTF-8 without a byte order mark, which agrees
            // with the encoding in the declaration.
            using (var sw = new StreamWriter(SettingsPath()))
            {
                sw.Write(XmlString);
            }
        }

        /// <summary>
        ///     Gets CurrentIpListFileName from the Settings.xml file.
        /// </summary>
        /// <returns>The CurrentIpListFileName, or Empty String.</returns>
        private static string GetCurrentIpListFileName()
        {
            return GetNodeValue(GetSettingsXml(), "CurrentIpListFileName");
        }

        /// <summary>
        /// Gets the current ip list folder.
        /// </summary>
        /// <returns>The ip list folder path.</returns>
        private static string GetCurrentIpListFolder()
        {
            return GetNodeValue(GetSettingsXml(), "CurrentIpListFolder");
        }

        /// <summary>
        ///     Gets PasswordAlias from the Settings.xml file.
        /// </summary>
        /// <returns>The PasswordAlias, defaults to Inspired.</returns>
        private static string GetCurrentPasswordAlias()
        {
            var passwordAlias = GetNodeValue(GetSettingsXml(), "PasswordAlias");
            // Only an exact empty string falls back to the default. A missing node also comes back
            // empty, but whitespace is kept as the alias.
            if (passwordAlias == string.Empty)
            {
                passwordAlias = "Inspired";
            }

            return passwordAlias;
        }

        /// <summary>
        ///     Gets the node value, or empty string.
        /// </summary>
        /// <param name="xml">
        /// The Xml element containing the node.
        /// </param>
        /// <param name="nodeName">
        /// The name of the node.
        /// </param>
        /// <returns>
        /// The <see cref="string"/> value of the node.
        /// </returns>
        private static string GetNodeValue(XElement xml, string nodeName)
        {
            // Descendants searches at any depth, and if a name appears more than once the first
            // match wins.
            var node = xml.Descendants(nodeName).FirstOrDefault();
            if (node != null)
            {
                return node.Value;
            }

            return string.Empty;
        }

        /// <summary>
        ///     Returns the Settings.xml Xml.
        /// </summary>
        /// <returns>
        /// An <see cref="XElement"/>.
        /// </returns>
        private static XElement GetSettingsXml()
        {
            // The file is created on first use, so every getter and setter always has a file to
            // load. Only the file is written, so the folder in SettingsPath must already exist or
            // the StreamWriter throws.
            if (!File.Exists(SettingsPath()))
            {
                CreateSettingsXml();
            }

            return XElement.Load(SettingsPath());
        }

        /// <summary>
        ///     Sets the CurrentIpListFileName.
        /// </summary>
        /// <param name="value">
        /// The new CurrentIpListFileName.
        /// </param>
        private static void SetCurrentIpListFileName(string value)
        {
            // Each setter reads the whole file, changes one node and rewrites it, so setting
            // several values costs one full read and write each.
            var xml = GetSettingsXml();
            SetNodeValue(xml, "CurrentIpListFileName", value);
            xml.Save(SettingsPath());
        }

        /// <summary>
        ///     Sets the CurrentIpListFolder.
        /// </summary>
        /// <param name="value">
        /// The new CurrentIpListFolder.
        /// </param>
        private static void SetCurrentIpListFolder(string value)
        {
            var xml = GetSettingsXml();
            SetNodeValue(xml, "CurrentIpListFolder", value);
            xml.Save(SettingsPath());
        }

        /// <summary>
        ///     Sets the PasswordAlias.
        /// </summary>
        /// <param name="value">
        /// The new PasswordAlias.
        /// </param>
        private static void SetCurrentPasswordAlias(string value)
        {
            var xml = GetSettingsXml();
            SetNodeValue(xml, "PasswordAlias", value);
            xml.Save(SettingsPath());
        }

        /// <summary>
        ///     Sets a node value in the Xml.
        /// </summary>
        /// <param name="xml">
        /// The Xml element.
        /// </param>
        /// <param name="nodeName">
        /// The node name.
        /// </param>
        /// <param name="value">
        /// The node <see cref="string"/> value.
        /// </param>
        private static void SetNodeValue(XElement xml, string nodeName, string value)
        {
            // If the node is absent, the value is dropped and the caller still saves the file
            // unchanged, so later reads return empty.
            var node = xml.Descendants(nodeName).FirstOrDefault();
            if (node != null)
            {
                node.Value = value;
            }
        }

        /// <summary>
        /// Returns the settings path and file name.
        /// </summary>
        /// <returns>
        /// The Settings.xml file path and file name.
        /// </returns>
        private static string SettingsPath()
        {
            return @"C:\Data\Updater\Settings\Settings.xml";
        }

        #endregion
    }
}
