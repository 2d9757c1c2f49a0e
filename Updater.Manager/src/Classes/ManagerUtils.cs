/*
 * Reads a player's version-info XML, fetched through Utils.GetVersionInfoFile by address and
 * password, and reduces it either to a version string for display or to a PowerShell status. Both
 * fetchers treat the literal text "Cannot Init" as a failed fetch and an empty result as no data.
 * The default namespace declaration is cut out of the text before parsing, so element lookups can
 * use plain local names.
 */
using System.Linq;
using System.Xml.Linq;
using Updater.Manager.Enums;
using Updater.Utilities;

namespace Updater.Manager.Classes
{
    public class ManagerUtils
    {
        /// <summary>
        /// Passes "Cannot Init" through unchanged, returns empty for an empty file, and otherwise
        /// formats the version through GetResultVersion.
        /// </summary>
        public static string GetCallabexVersionResultVersion(string ip, string password)
        {
            string xmlText = Utils.GetVersionInfoFile(ip, password);
            if (xmlText == "Cannot Init")
            {
                return xmlText;
            }
            return xmlText != string.Empty ? GetResultVersion(xmlText) : string.Empty;
        }

        public static string GetResultVersion(string xmlText)
        {
            string xmlNamespaceRemovedText = xmlText.Replace("xmlns=\"http://schemas.callabex.com/inspiredsignage/versioninfo/1.0\"", string.Empty);
            var versionInfoXml = XElement.Parse(xmlNamespaceRemovedText);
            // A Version element is preferred, with Release as the fallback; if neither exists,
            // xElement stays null and GetNodeValue returns empty for every part.
            XElement xElement = versionInfoXml.Descendants("Version").FirstOrDefault();
            if (xElement == null)
            {
                xElement = versionInfoXml.Descendants("Release").FirstOrDefault();
            }
            string packageIDString = GetNodeValue(xElement, "PackageID");
            string majorString = GetNodeValue(xElement, "Major");
            string minorString = GetNodeValue(xElement, "Minor");
            string revisionString = GetNodeValue(xElement, "Revision");

            // Example: PackageID "P", Major 2, Minor 5 and no Revision build "P 2.5.", and the
            // trailing dot is then trimmed to "P 2.5". With every part empty the result is a
            // single space, which is not trimmed.
            string resultString = packageIDString + " ";
            if (majorString != string.Empty)
            {
                resultString = resultString + majorString + ".";
            }
            if (minorString != string.Empty)
            {
                resultString = resultString + minorString + ".";
            }
            if (revisionString != string.Empty)
            {
                resultString = resultString + revisionString + ".";
            }

            if (resultString[resultString.Length - 1] == '.')
            {
                resultString = resultString.Remove(resultString.Length - 1, 1);
            }

            // A Patches element whose AfterRelease attribute is "true", in any case, appends "+",
            // giving for example "P 2.5+".
            XElement patches = versionInfoXml.Descendants("Patches").FirstOrDefault();
            if (patches != null)
            {
                XAttribute attribute = patches.Attribute("AfterRelease");
                if (attribute != null)
                {
                    if (attribute.Value.ToLower() == "true")
                    {
                        resultString += "+";
                    }
                }
            }
            return resultString;
        }

        public static PowershellStatus GetPowershellStatus(string ip, string password)
        {
            string xmlText = Utils.GetVersionInfoFile(ip, password);
            // This removes the namespace together with its leading space; the "Cannot Init" marker
            // is not affected, so the check after it still works.
            xmlText = xmlText.Replace(" xmlns=\"http://schemas.callabex.com/inspiredsignage/versioninfo/1.0\"", "");
            if (xmlText == "Cannot Init")
            {
                return new PowershellStatus(false, false, true);
            }
            if (xmlText != string.Empty)
            {
                var versionInfoXml = XElement.Parse(xmlText);
                // Descendants() with no name yields the first element below the root in document
                // order, and only that element's direct children are searched for the two flags.
                XElement xElement = versionInfoXml.Descendants().FirstOrDefault();
                if (xElement != null)
                {
                    bool installed = false;
                    bool enabled = false;

                    foreach (XElement node in xElement.Elements())
                    {
                        if (node.Name == "PowershellInstalled")
                        {
                            // Only the exact lowercase text "true" counts; "True" or "1" reads as
                            // false.
                            installed = node.Value == "true";
                        }
                        if (node.Name == "PowershellEnabled")
                        {
                            enabled = node.Value == "true";
                        }
                    }
                    return new PowershellStatus(installed, enabled, false);
                }
            }
            // Unknown is true only when the fetch failed, the file was empty, or the root had no
            // child element.
            return new PowershellStatus(false, false, true);
        }

        /// <summary>
        /// Takes the text of the first descendant named nodeName, including any nested text; when
        /// that text is empty it falls back to the element's Value attribute, and it returns empty
        /// when the element is missing or both sources are empty.
        /// </summary>
        static string GetNodeValue(XElement xml, string nodeName)
        {
            string resultString = string.Empty;

            if (xml != null)
            {
                XElement node = xml.Descendants(nodeName).FirstOrDefault();
                if (node != null)
                {
                    if (!string.IsNullOrEmpty(node.Value))
                    {
                        resultString = node.Value;
                    }
                    else
                    {
                        XAttribute xAttribute = node.Attribute("Value");
                        if (xAttribute != null)
                        {
                            resultString = xAttribute.Value;
                        }
                    }
                }

            }
            return resultString;
        }
    }
}
