/*
 * Holds one plugin property as a propid/value pair and converts lists of them to and from XML. The
 * XML has a PluginProperties root with one Property element per item. For example, propid "a" with
 * value "1" becomes <PluginProperties><Property propid="a" value="1" /></PluginProperties>.
 */
using System.Xml;
using Selrifen.DataCollection.Connectors.Abstractions;

namespace Selrifen.DataCollection.Connectors
{
    /// <summary>
    /// Model to retain info of plugin properties
    /// </summary>
    public class ServerModelProperty : IServerModelProperty
    {
        public string propid { get; set; }
        public string value { get; set; }

        /// <summary>
        /// Items keep their list order as attributes on sibling elements. An empty list yields just
        /// the empty root element.
        /// </summary>
        public static string PropertiesToXml(List<ServerModelProperty> properties)
        {
            var doc = new XmlDocument();
            var node = doc.CreateElement("PluginProperties");
            doc.AppendChild(node);
            foreach (var property in properties)
            {
                var propNode = doc.CreateElement("Property");
                node.AppendChild(propNode);
                var propertyIdNode = doc.CreateAttribute("propid");
                propertyIdNode.Value = property.propid;
                propNode.Attributes.Append(propertyIdNode);
                var propertyValueNode = doc.CreateAttribute("value");
                propertyValueNode.Value = property.value;
                propNode.Attributes.Append(propertyValueNode);
            }
            // Returning the root's OuterXml gives a fragment with no XML declaration.
            return node.OuterXml;
        }

        public static List<ServerModelProperty> XmlToProperties(string xml)
        {
            var properties = new List<ServerModelProperty>();
            var doc = new XmlDocument();
            // Malformed or empty input throws XmlException here.
            doc.LoadXml(xml);
            // The "//Property" path matches Property elements at any depth, not only under
            // PluginProperties.
            var xProperties = doc.SelectNodes("//Property");
            if (xProperties != null)
            {
                foreach (XmlNode xProperty in xProperties)
                {
                    // A Property lacking either attribute makes the indexer return null, so
                    // reading Value throws NullReferenceException.
                    properties.Add(new ServerModelProperty
                    {
                        propid = xProperty.Attributes["propid"].Value,
                        value = xProperty.Attributes["value"].Value
                    });
                }
            }
            return properties;
        }
    }
}
