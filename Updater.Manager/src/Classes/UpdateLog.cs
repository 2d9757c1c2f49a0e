/*
 * Holds the last update-log XML that parsed; text that is not well formed is ignored and the
 * previous value kept, which starts as null.
 */
using System.Xml.Linq;
using Updater.Manager.Interfaces;

namespace Updater.Manager.Classes
{
    public class UpdateLog : IUpdateLog
    {
        XElement xml;

        public XElement Xml
        {
            get { return xml; }
        }

        public void Parse(string xmlText)
        {
            if (XmlWellFormedChecker.IsWellFormed(xmlText))
            {
                xml = XElement.Parse(xmlText);
            }
        }
    }
}
