/*
 * Reports whether a string loads as XML into an XmlDocument; blank input counts as invalid.
 */
using System.Xml;

namespace Veeam
{
    public static class XmlHelper
    {
        public static bool IsValidXml(string xmlString)
        {
            if (string.IsNullOrWhiteSpace(xmlString))
                return false;

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xmlString);
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }
    }
}
