/*
 * Decides whether XML is well formed by reading it to the end and collecting any exception
 * messages; it returns true only when no message was collected. The argument is treated as a file
 * path when a file by that name exists, and as XML text otherwise. Errors raised while opening the
 * input and errors raised during reading are collected in the same way.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;

namespace Updater.Manager.Classes
{
    public static class XmlWellFormedChecker
    {
        public static bool IsWellFormed(string xml)
        {
            ArrayList errorMessages = new ArrayList();
            XmlReaderSettings settings = GetSettings();

            try
            {
                // File.Exists returns false, rather than throwing, for strings that are not valid
                // paths, so XML text falls through to the text reader.
                using (XmlReader reader = File.Exists(xml) ? GetXmlFileReader(xml, settings) : GetXmlTextReader(xml, settings))
                {
                    while (true)
                    {
                        try
                        {
                            // An exception from Read is recorded and the loop goes on to the next
                            // Read.
                            if (!reader.Read())
                            {
                                break;
                            }
                        }
                        catch (Exception e)
                        {
                            errorMessages.Add(e.Message);
                        }
                    }
                    reader.Close();
                }
            }
            catch (Exception e)
            {
                errorMessages.Add(e.Message);
            }
            return errorMessages.Count == 0;
        }

        private static XmlReader GetXmlFileReader(string path, XmlReaderSettings settings)
        {
            TextReader tr = new StreamReader(path);
            return XmlReader.Create(tr, settings);
        }

        /// <summary>
        /// The settings argument is not passed to Create here, so text input is read with default
        /// reader settings rather than those from GetSettings.
        /// </summary>
        private static XmlReader GetXmlTextReader(string xmlText, XmlReaderSettings settings)
        {
            // The text is read as characters, so no encoding turns any of them into '?'.
            return XmlReader.Create(new StringReader(xmlText));
        }


        /// <summary>
        /// Document conformance requires a single root element, and no schema validation is done.
        /// </summary>
        private static XmlReaderSettings GetSettings()
        {
            XmlReaderSettings settings = new XmlReaderSettings
                                         {
                                             CheckCharacters = true,
                                             CloseInput = true,
                                             ValidationType = ValidationType.None,
                                             ConformanceLevel = ConformanceLevel.Document
                                         };
            return settings;
        }
    }
}
