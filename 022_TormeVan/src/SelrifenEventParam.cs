/*
 * Holds an event's named string parameters and converts them to and from XML as a Row element with
 * one Param child per entry, each carrying ID and Value attributes. SelrifenEventParamEditServers
 * reads a server id and a command from the same dictionary. That dictionary is either parsed from
 * XML through the base constructor or taken over from an existing SelrifenEventParam.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace TormeVan
{
    public class SelrifenEventParam
    {
        protected Dictionary<string, string> parameters;

        public SelrifenEventParam()
        {
            parameters = new Dictionary<string, string>();
        }

        public Dictionary<string, string> Parameters
        {
            get { return this.parameters; }
        }

        public XmlNode GetNode(XmlDocument doc)
        {
            // Param children follow the dictionary's enumeration order, and the returned element
            // is not appended to doc.
            XmlNode node = doc.CreateElement("Row");
            foreach (KeyValuePair<string, string> parameter in this.parameters)
            {
                XmlElement parameterNode = doc.CreateElement("Param");
                parameterNode.SetAttribute("ID", parameter.Key);
                parameterNode.SetAttribute("Value", parameter.Value);
                node.AppendChild(parameterNode);
            }
            return node;
        }

        public SelrifenEventParam(XmlNode node)
            : this()
        {
            // Every child is expected to carry ID and Value attributes. A repeated ID overwrites
            // the earlier value rather than throwing.
            foreach (XmlNode parameterNode in node.ChildNodes)
            {
                this.parameters[parameterNode.Attributes["ID"].Value] =
                    parameterNode.Attributes["Value"].Value;
            }
        }
    }

    public class SelrifenEventParamEditServers : SelrifenEventParam
    {
        const string serverId = "ServerId";
        const string comandType = "CommandType";
                
        public SelrifenEventParamEditServers(int id)
        {
            if (parameters.ContainsKey(serverId))
            {
                parameters[serverId] = id.ToString();
            }
            else
            {
                parameters.Add(serverId, id.ToString());
            }
        }

        public int? ServerId
        {
            get 
            {
                int id = 0;
                // Returns null when the key is missing or the value is not an integer, so "12"
                // gives 12 and "abc" gives null.
                if (parameters.ContainsKey(serverId)
                    && int.TryParse(parameters[serverId], out id))
                {
                    return id;
                }
                else
                {
                    return null;
                }
            }
        }

        public string Command
        {
            get
            {
                // A missing CommandType reads as an empty string, not null.
                if (parameters.ContainsKey(comandType))
                {
                    return parameters[comandType];
                }
                else
                {
                    return String.Empty;
                }
            }
        }

        public SelrifenEventParamEditServers(XmlNode node)
            : base(node)
        { }

        public SelrifenEventParamEditServers(SelrifenEventParam param)
        {
            // The incoming dictionary is shared by reference, so later changes made through either
            // object show in both.
            parameters = param.Parameters;
        }
    }
}
