namespace Updater.Manager.Xml
{
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Xsl;

    using Updater.Manager.Properties;

    /// <summary>
    /// Defines the <see cref="XmlBrowser" />, a browser that shows the xml it is given as html.
    /// </summary>
    public class XmlBrowser : WebBrowser
    {
        #region Fields

        /// <summary>
        /// Defines the xmlDocument.
        /// </summary>
        private XmlDocument xmlDocument;

        /// <summary>
        /// Defines the xmlText.
        /// </summary>
        private string xmlText = string.Empty;

        #endregion

        #region Enums

        /// <summary>
        /// The stylesheets the xml can be shown through.
        /// </summary>
        public enum XslTransformType
        {
            XSL,
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the XmlDocument, showing it.
        /// </summary>
        public XmlDocument XmlDocument
        {
            get => this.xmlDocument;
            set
            {
                this.xmlDocument = value;
                if (value != null)
                {
                    this.Display(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the XmlDocumentTransformType.
        /// </summary>
        public XslTransformType XmlDocumentTransformType { get; set; }

        /// <summary>
        /// Gets or sets the XmlText, showing it.
        /// </summary>
        public string XmlText
        {
            get => this.xmlText;
            set
            {
                this.xmlText = value;
                if (!string.IsNullOrEmpty(value))
                {
                    var document = new XmlDocument();
                    document.LoadXml(value);
                    this.Display(document);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Transforms the document to html through the chosen stylesheet.
        /// </summary>
        /// <param name="document">The document<see cref="XmlDocument"/>.</param>
        private void Display(XmlDocument document)
        {
            // XSL, the only transform type, is the XMLToHTML stylesheet.
            var transform = new XslCompiledTransform();
            using (var reader = XmlReader.Create(new StringReader(Resources.XMLToHTML)))
            {
                transform.Load(reader);
            }

            using (var writer = new StringWriter())
            {
                transform.Transform(document, null, writer);
                this.DocumentText = writer.ToString();
            }
        }

        #endregion
    }
}
