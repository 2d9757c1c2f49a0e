/*
 * Takes raw XML text through Parse and offers an XElement Xml property.
 */
using System.Xml.Linq;

namespace Updater.Manager.Interfaces
{
    public interface IUpdateLog
    {
        XElement Xml {get;}

        void Parse(string xmlText);
    }
}
