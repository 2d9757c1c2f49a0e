/*
 * Builds a list of update packages from a folder: every .exe file in it is opened as a zip
 * archive, and where the archive holds a PackageManifest.xml entry, that manifest's fields become
 * one UpdateFile. UpdateFileList does all the reading in its constructor, so the list is complete
 * once it is constructed and is not refreshed later. A missing manifest element becomes an empty
 * string, a completion stage that fails to parse becomes Reboot, and only the text "true" in any
 * letter case turns on PowershellNeeded.
 */
namespace Updater.Manager.Classes
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    using ICSharpCode.SharpZipLib.Zip;

    using global::Updater.Manager.Enums;
    using global::Updater.Manager.Interfaces;
    using global::Updater.Manager.Properties;

    /// <summary>
    /// Defines the <see cref="UpdateFile" />.
    /// </summary>
    public class UpdateFile
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateFile"/> class.
        /// </summary>
        /// <param name="updateId">The updateId<see cref="string"/>.</param>
        /// <param name="type">The type<see cref="string"/>.</param>
        /// <param name="description">The description<see cref="string"/>.</param>
        public UpdateFile(string updateId, string type, string description, string targetPackageIDs, string updateCompleteStage, string manifestResultVersion, bool powershellNeeded)
        {
            this.UpdateId = updateId;
            this.Type = type;
            this.Description = description;
            this.TargetPackageIDs = targetPackageIDs;
            // The stage text is converted to the enum once, here, rather than kept as a string;
            // text that fails to parse ends up as Reboot through GetUpdateCompleteStage.
            this.UpdateCompleteStage = this.GetUpdateCompleteStage(updateCompleteStage);
            this.ManifestResultVersion = manifestResultVersion;
            this.PowershellNeeded = powershellNeeded;
        }

        private UpdateCompleteStage GetUpdateCompleteStage(string stage)
        {
            // Any exception from parsing is swallowed and the stage defaults to Reboot, so a
            // manifest value that fails to parse never stops the list from being built.
            try
            {
                return Enum<UpdateCompleteStage>.Parse(stage);
            }
            catch (Exception)
            {
                return UpdateCompleteStage.Reboot;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the Description.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// Gets the Type.
        /// </summary>
        public string Type { get; private set; }

        /// <summary>
        /// Gets the UpdateId.
        /// </summary>
        public string UpdateId { get; private set; }
        public string TargetPackageIDs { get; set; }
        public UpdateCompleteStage UpdateCompleteStage { get; set; }
        public string ManifestResultVersion { get; set; }
        public bool PowershellNeeded { get; private set; }

        #endregion
    }

    /// <summary>
    /// Defines the <see cref="UpdateFileList" />.
    /// </summary>
    public class UpdateFileList : List<UpdateFile>, IUpdateFileList
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateFileList"/> class.
        /// </summary>
        /// <param name="filePath">The filePath<see cref="string"/>.</param>
        public UpdateFileList(string filePath)
        {
            this.FilePath = filePath;
            // The folder is read immediately; any I/O, zip or XML exception raised inside
            // BuildList propagates out of this constructor.
            this.BuildList();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the FilePath.
        /// </summary>
        public string FilePath { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// The MostRecentUpdate.
        /// </summary>
        /// <returns>The <see cref="UpdateFile"/>.</returns>
        public UpdateFile MostRecentUpdate()
        {
            // Returns the first entry in build order, which is the order in which
            // Directory.GetFiles returned the .exe paths; returns null when no archive in the
            // folder had a manifest.
            if (this.Count == 0)
            {
                return null;
            }

            return this[0];
        }

        /// <summary>
        /// The BuildList.
        /// </summary>
        private void BuildList()
        {
            // Only the top folder is searched, not its subfolders, and each .exe found is read as
            // a zip archive.
            var filePaths = Directory.GetFiles(this.FilePath, "*.exe");
            foreach (var filePath in filePaths)
            {
                ZipFile zipFile = new ZipFile(filePath);
                // An archive without a manifest entry adds nothing to the list but is still closed
                // below.
                ZipEntry xmlFile = this.FindZipEntry(zipFile, "PackageManifest.xml");
                if (xmlFile != null)
                {
                    var inputStream = zipFile.GetInputStream(xmlFile);
                    // Disposing the reader also closes the entry's input stream before the archive
                    // itself is closed.
                    using (StreamReader reader = new StreamReader(inputStream))
                    {
                        var contents = reader.ReadToEnd();
                        // The text is parsed once as XML for the field lookups, and the same raw
                        // text is passed separately to GetResultVersion.
                        var document = XElement.Parse(contents);
                        
                        var manifestResultVersion = ManagerUtils.GetResultVersion(contents);
                        
                        // Each field comes from the first element of that name found anywhere in
                        // the manifest, at any depth, and a missing element gives an empty string.
                        this.Add(new UpdateFile(
                            GetNodeValue(document.Descendants("UpdateID").FirstOrDefault()),
                            GetNodeValue(document.Descendants("Type").FirstOrDefault()),
                            GetNodeValue(document.Descendants("Description").FirstOrDefault()),
                            GetNodeValue(document.Descendants("TargetPackageIDs").FirstOrDefault()),
                            GetNodeValue(document.Descendants("UpdateCompleteStage").FirstOrDefault()),
                            manifestResultVersion,
                            GetNodeValueBool(document.Descendants("PowershellNeeded").FirstOrDefault())
                            ));
                    }
                }

                zipFile.Close();
            }
        }

        /// <summary>
        /// Scans the entries in archive order and returns the first whose name ends with fileName,
        /// so a manifest inside a folder of the archive also matches; returns null when no entry
        /// matches.
        /// </summary>
        private ZipEntry FindZipEntry(ZipFile zipFile, string fileName)
        {
            ZipEntry result = null;

            for (int i = 0; i < zipFile.Count; i++)
            {
                ZipEntry entry = zipFile[i];
                if (entry.Name.EndsWith(fileName))
                {
                    result = entry;
                    break;
                }
            }
            return result;
        }

        private static bool GetNodeValueBool(XElement node)
        {
            string value = GetNodeValue(node);

            // Matches "true" without regard to case, so "True" and "TRUE" give true, while "1",
            // "yes", text with surrounding spaces or a missing element give false.
            return value.ToLower() == "true";
        }

        private static string GetNodeValue(XElement node)
        {
            // A missing element becomes an empty string, so UpdateFile receives no null from these
            // lookups.
            if (node is null)
            {
                return string.Empty;
            }

            // Value joins the text of the element and all of its descendants.
            return node.Value;
        }

        #endregion
    }
}
