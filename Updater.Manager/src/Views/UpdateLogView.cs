/*
 * Shows an update log as XML in a dialog, with checkbox buttons that narrow what is displayed.
 * Setting LogXml stores the text and renders at once; clicking a filter button makes it the only
 * checked one and renders again. Each render parses the stored text, removes every ID attribute,
 * strips the '@...=' part and last '}' from Actual attributes, then builds either the whole
 * document or a FilteredLog holding the parent elements of matching nodes, and hands that to the
 * browser control as an XmlDocument. Ip and UpdateId are only stored here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Updater.Manager.Interfaces;
using System.IO;
using Updater.Utilities;
using System.Xml.Linq;
using System.Xml;

namespace Updater.Manager.Views
{
    public partial class UpdateLogView : Form, IUpdateLogView
    {
        /// <summary>
        /// Raw log text; UpdateBrowser reparses it on every render, so each filter starts from the
        /// unedited log rather than from an earlier filtered result.
        /// </summary>
        string logXml;
        
        public UpdateLogView()
        {
            InitializeComponent();
        }

        public string Ip
        {
            get;
            set;
        }

        public string LogXml
        {
            get 
            {
                return this.logXml;
            }
            
            set
            {
                this.logXml = value;
                // Rendering happens inside the setter, so the value must be well-formed XML;
                // XDocument.Parse throws here otherwise, before ShowDialog is reached.
                this.UpdateBrowser();
            }
        }

        public string UpdateId
        {
            get;
            set;
        }

        void CloseButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Shared Click handler for all six filter checkboxes; the sender is cast to CheckBox, so
        /// only those controls may be wired to it.
        /// </summary>
        void Button_Click(object sender, EventArgs e)
        {
            this.UpdateButtonCheckState((CheckBox)sender);
            this.UpdateBrowser();
        }

        /// <summary>
        /// Makes the checkboxes behave like radio buttons: all six are cleared and only the clicked
        /// one is set, so clicking an already checked button leaves it checked instead of toggling
        /// it off.
        /// </summary>
        void UpdateButtonCheckState(CheckBox button)
        {
            this.EntireLogButton.Checked = false;
            this.ExceptionsButton.Checked = false;
            this.ExpectedFailuresButton.Checked = false;
            this.IsTrueFailuresButton.Checked = false;
            this.ChangedFilesButton.Checked = false;
            this.UnchangedFilesButton.Checked = false;
            button.Checked = true;
        }

        /// <summary>
        /// XDocument.Descendants includes the root element, so ID and Actual attributes on the root
        /// are handled too; only attributes change, so iterating while editing leaves the element
        /// tree intact.
        /// </summary>
        void UpdateBrowser()
        {
            XDocument xDoc = XDocument.Parse(this.logXml);

            foreach (XElement node in xDoc.Descendants())
            {
                // remove the 'ID' attribute
                XAttribute attribute = node.Attribute("ID");
                if (attribute != null)
                {
                    attribute.Remove();
                }

                // remove the 'value={...} from the 'Actual' attribute
                attribute = node.Attribute("Actual");
                if (attribute != null)
                {
                    attribute.Value = StripValueAttribute(attribute.Value);
                }
            }

            // The browser control takes an XmlDocument, so the filtered XDocument is serialized to
            // text and reloaded into the older DOM type.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(FilterXDoc(xDoc).ToString());
            this.Browser.XmlDocument = doc;
        }

        string StripValueAttribute(string attribute)
        {
            string strippedAttribute = String.Empty;

            int valueIndex = attribute.IndexOf('@');
            // Math.Max keeps the search start at 0 when there is no '@', because IndexOf with a
            // start of -1 would throw.
            int equalsSignIndex = attribute.IndexOf('=', Math.Max(valueIndex, 0));

            // Without an '@' and an '=' after it, the input comes back unchanged.
            if (valueIndex >= 0 &&
                equalsSignIndex >= 0)
            {
                // remove from '@' through the '='
                strippedAttribute = attribute.Remove(valueIndex, equalsSignIndex - valueIndex + 1);

                // remove the last '}' char, if there is one
                int lastIndexOfBrace = strippedAttribute.LastIndexOf('}');
                if (lastIndexOfBrace >= 0)
                {
                    strippedAttribute = strippedAttribute.Remove(lastIndexOfBrace);
                }
            }

            // make sure something gets returned
            if (strippedAttribute == String.Empty)
            {
                // For example 'x@v=7}' gives 'x7}' then 'x7', but '@=}' loses every character, so
                // the original '@=}' is returned instead.
                strippedAttribute = attribute;
            }
            
            return strippedAttribute;
        }

        /// <summary>
        /// EntireLog wins over every other button; otherwise the first checked of Exceptions,
        /// ExpectedFailures, IsTrueFailures and ChangedFiles decides, and UnchangedFiles is used as
        /// the fallback even when nothing is checked. On the whole-log path the new document with
        /// its declaration is discarded and the stripped input is returned.
        /// </summary>
        XDocument FilterXDoc(XDocument xDoc)
        {
            XDocument filteredDoc = new XDocument(new XDeclaration("1.0", "utf-8", "yes"));

            if (this.EntireLogButton.Checked)
            {
                filteredDoc = xDoc;
            }
            else
            {
                // Every filtered view is rooted at FilteredLog, which first gets an empty heading
                // element from the chosen filter and then the matched parents as its siblings.
                XElement logNode = new XElement("FilteredLog");
                filteredDoc.Add(logNode);

                if (this.ExceptionsButton.Checked)
                {
                    FilterExceptions(xDoc, logNode);
                }
                else if (this.ExpectedFailuresButton.Checked)
                {
                    FilterExpectedFailures(xDoc, logNode);
                }
                else if (this.IsTrueFailuresButton.Checked)
                {
                    FilterIsTrueFailures(xDoc, logNode);
                }
                else if (this.ChangedFilesButton.Checked)
                {
                    FilterChangedFiles(xDoc, logNode);
                }
                else
                {
                    FilterUnchangedFiles(xDoc, logNode);
                }
            }

            return filteredDoc;
        }

        static bool IsAssertion(XElement node)
        {
            return IsNodeOfType(node, "Assertion");
        }

        static bool IsException(XElement node)
        {
            return IsNodeOfType(node, "Exception");
        }

        static bool IsMessage(XElement node)
        {
            return IsNodeOfType(node, "Message");
        }

        /// <summary>
        /// Matches an exact, case-sensitive Type value; elements without a Type attribute never
        /// match.
        /// </summary>
        static bool IsNodeOfType(XElement node, string type)
        {
            bool isType = false;
            XAttribute typeAttribute = node.Attribute("Type");
            if (typeAttribute != null &&
                typeAttribute.Value == type)
            {
                isType = true;
            }
            return isType;
        }

        static XAttribute GetExpectedAttribute(XElement node)
        {
            return node.Attribute("Expected");
        }

        static XAttribute GetActualAttribute(XElement node)
        {
            return node.Attribute("Actual");
        }

        static XAttribute GetResultAttribute(XElement node)
        {
            return node.Attribute("Result");
        }

        static XAttribute GetMessageAttribute(XElement node)
        {
            return node.Attribute("Message");
        }

        /// <summary>
        /// Adds the parent of each Exception-type element, not the element itself. LINQ to XML
        /// clones an element that already has a parent when it is added, so the source stays intact
        /// during the loop, and two matches under one parent add that parent twice; a matching root
        /// has no parent, and adding null adds nothing.
        /// </summary>
        static void FilterExceptions(XDocument xDoc, XElement logNode)
        {
            XElement exceptionNode = new XElement("Exceptions");
            logNode.Add(exceptionNode);

            foreach (XElement node in xDoc.Descendants())
            {
                if (IsException(node))
                {
                    logNode.Add(node.Parent);
                }
            }
        }

        /// <summary>
        /// An assertion counts when both Expected and Actual exist and differ as plain strings;
        /// Actual has already been stripped by UpdateBrowser, so the comparison sees the stripped
        /// text.
        /// </summary>
        static void FilterExpectedFailures(XDocument xDoc, XElement logNode)
        {
            XElement expectedFailureNode = new XElement("ExpectedAssertionFailures");
            logNode.Add(expectedFailureNode);

            foreach (XElement node in xDoc.Descendants())
            {
                if (IsAssertion(node))
                {
                    XAttribute expectedAttribute = GetExpectedAttribute(node);
                    XAttribute actualAttribute = GetActualAttribute(node);
                    if (expectedAttribute != null &&
                        actualAttribute != null &&
                        expectedAttribute.Value != actualAttribute.Value)
                    {
                        logNode.Add(node.Parent);
                    }
                }
            }
        }

        /// <summary>
        /// Only a Result of exactly 'False' counts; 'false' or a missing Result does not.
        /// </summary>
        static void FilterIsTrueFailures(XDocument xDoc, XElement logNode)
        {
            XElement isTrueFailureNode = new XElement("IsTrueAssertionFailures");
            logNode.Add(isTrueFailureNode);

            foreach (XElement node in xDoc.Descendants())
            {
                if (IsAssertion(node))
                {
                    XAttribute resultAttribute = GetResultAttribute(node);
                    if (resultAttribute != null &&
                        resultAttribute.Value == "False")
                    {
                        logNode.Add(node.Parent);
                    }
                }
            }
        }

        /// <summary>
        /// Matches Message-type elements whose Message attribute is exactly 'File has changed'.
        /// </summary>
        static void FilterChangedFiles(XDocument xDoc, XElement logNode)
        {
            XElement changedFilesNode = new XElement("ChangedFiles");
            logNode.Add(changedFilesNode);

            foreach (XElement node in xDoc.Descendants())
            {
                if (IsMessage(node))
                {
                    XAttribute messageAttribute = GetMessageAttribute(node);
                    if (messageAttribute != null &&
                        messageAttribute.Value == "File has changed")
                    {
                        logNode.Add(node.Parent);
                    }
                }
            }
        }

        /// <summary>
        /// Same shape as FilterChangedFiles, matching the exact text 'File is unchanged' instead.
        /// </summary>
        static void FilterUnchangedFiles(XDocument xDoc, XElement logNode)
        {
            XElement unchangedFilesNode = new XElement("UnchangedFiles");
            logNode.Add(unchangedFilesNode);

            foreach (XElement node in xDoc.Descendants())
            {
                if (IsMessage(node))
                {
                    XAttribute messageAttribute = GetMessageAttribute(node);
                    if (messageAttribute != null &&
                        messageAttribute.Value == "File is unchanged")
                    {
                        logNode.Add(node.Parent);
                    }
                }
            }
        }
    }
}
