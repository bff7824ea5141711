/*
 * Stores rule criteria as XML and converts between that XML and a dictionary of QueryCriteriaItem
 * keyed by name. Get, Add and Update go through the data layer and use CriteriaFromXML and
 * CriteriaToXML, which RuleZoneCriteriaBLL also uses for zone criteria. Each XML Criteria element
 * holds one value. An item with several values is written as several elements and merged back into
 * one item on load.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using DAL;
using Entities;
using Common;

namespace BLL
{
    public class RuleCriteriaBLL
    {
        public static Dictionary<string, QueryCriteriaItem> Get(int id)
        {
            Entities.RuleCriteria criteria = RuleCriteriaDAL.Instance.GetById(id);

            // A missing row is logged and returns an empty dictionary instead of null.
            if (criteria == null)
            {
                Common.Log.Error(string.Format("Rule criteria not found for id:{0}", id.ToString()));
                return new Dictionary<string, QueryCriteriaItem>();
            }

            return CriteriaFromXML(criteria.CriteriaXML);
        }

        /// <summary>
        /// Returns the id that the data layer gives the new row.
        /// </summary>
        public static int Add(Dictionary<string, QueryCriteriaItem> criteria)
        {
            Entities.RuleCriteria ruleCriteria = new Entities.RuleCriteria();

            ruleCriteria.CriteriaXML = CriteriaToXML(criteria);
            return RuleCriteriaDAL.Instance.Add(ruleCriteria);
        }

        public static void Update(int id, Dictionary<string, QueryCriteriaItem> criteria)
        {
            // The row must already exist; its XML is replaced whole rather than merged.
            Entities.RuleCriteria ruleCriteria = RuleCriteriaDAL.Instance.GetById(id);
            ruleCriteria.CriteriaXML = CriteriaToXML(criteria);
            RuleCriteriaDAL.Instance.Update(ruleCriteria);
        }

        public static void Delete(int id)
        {
            RuleCriteriaDAL.Instance.Delete(id);
        }

        public static Dictionary<string, QueryCriteriaItem> CriteriaFromXML(string criteriaXML)
        {
            Dictionary<string, QueryCriteriaItem> dict = new Dictionary<string, QueryCriteriaItem>();

            XmlDocument document = new XmlDocument();
            // Malformed or empty XML makes LoadXml throw. Every element needs Type, Value and Name
            // attributes, because a missing one gives a null attribute whose Value is then read.
            document.LoadXml(criteriaXML);

            XmlNodeList xmlNodeList = document.SelectNodes("/CriteriaSet/Criteria");

            // Process All Selected Filters, Create necessary filter objects
            foreach (XmlNode node in xmlNodeList)
            {
                object value;
                switch (node.Attributes["Type"].Value)
                {
                    case "DateTime":
                        // Dates are parsed with the invariant culture to match how CriteriaToXML
                        // writes them.
                        value = DateTime.Parse(node.Attributes["Value"].Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;

                    case "Int32":
                        // A non-numeric value makes int.Parse throw and stops the whole load.
                        value = int.Parse(node.Attributes["Value"].Value);
                        break;

                    case "Boolean":
                        bool boolOut = false;
                        // A Boolean that cannot be parsed is logged and stored as false instead of
                        // failing the load.
                        if (!bool.TryParse(node.Attributes["Value"].Value, out boolOut))
                            BllTrace.TraceLog("Unable to parse Boolean critieria: " + (node.Attributes["Value"].Value ?? "NULL VALUE"));
                        value = boolOut;
                        break;

                    default:
                        // Any other type, including String, keeps the raw attribute text.
                        value = node.Attributes["Value"].Value;
                        break;
                }

                string displayValue = string.Empty;
                // Process display value
                if (node.Attributes["DisplayValue"] != null)
                {
                    displayValue = node.Attributes["DisplayValue"].Value;
                }

                // The key is Name, or Name plus a dot plus Qualifier when the qualifier is
                // non-empty. For example, Name=Zone with Qualifier=Primary gives the key
                // Zone.Primary, while item.Name stays Zone.
                string name = node.Attributes["Name"].Value;
                // qualify criteria by name as well as qualifier if there is one
                if (node.Attributes["Qualifier"] != null && !string.IsNullOrEmpty(node.Attributes["Qualifier"].Value))
                {
                    name += "." + node.Attributes["Qualifier"].Value;
                }

                // Later elements with the same key add their value and display value, but their
                // isNegated is not read, so the first element sets it.
                if (dict.ContainsKey(name))
                {
                    dict[name].Values.Add(value);
                    dict[name].DisplayValues.Add(displayValue);
                }
                else
                {
                    QueryCriteriaItem item = new QueryCriteriaItem();

                    item.Name = node.Attributes["Name"].Value;

                    // An empty qualifier is still copied onto the item, although it did not change
                    // the key.
                    if (node.Attributes["Qualifier"] != null)
                    {
                        item.Qualifier = node.Attributes["Qualifier"].Value;
                    }

                    item.Values.Add(value);
                    item.DisplayValues.Add(displayValue);

                    if (node.Attributes["isNegated"] != null)
                    {
                        // The check ignores case; any text other than true gives false.
                        item.IsNegated = node.Attributes["isNegated"].Value.ToLower() == "true";
                    }
                    
                    dict.Add(name, item);
                }
            }

            return dict;
        }

        /// <summary>
        /// Writes one Criteria element per non-null value, with Type taken from the value's runtime
        /// type name. Only DateTime, Int32 and Boolean are converted back on load; any other type
        /// returns as a string.
        /// </summary>
        public static string CriteriaToXML(Dictionary<string, QueryCriteriaItem> critieraDict)
        {
            XmlDocument document = new XmlDocument();
            XmlNode criteriaSetNode = document.AppendChild(document.CreateElement("CriteriaSet"));

            // process criteria
            foreach (var criteria in critieraDict)
            {
                for (int i = 0; i < criteria.Value.Values.Count; i++)
                {
                    // skip empty values
                    if (criteria.Value.Values[i] == null)
                    {
                        continue;
                    }

                    XmlNode criteriaNode = criteriaSetNode.AppendChild(document.CreateElement("Criteria"));
                    string typeName = criteria.Value.Values[i].GetType().Name;
                    string strValue = null;
                    // The item's Name is used before the dictionary key. A key like Zone.Primary
                    // is therefore written as Name=Zone plus a Qualifier attribute and reloads
                    // under the same key.
                    string name = string.IsNullOrEmpty(criteria.Value.Name) ? criteria.Key : criteria.Value.Name;


                    criteriaNode.Attributes.Append(document.CreateAttribute("Type")).Value = typeName;
                    criteriaNode.Attributes.Append(document.CreateAttribute("Name")).Value = name;
                    criteriaNode.Attributes.Append(document.CreateAttribute("Qualifier")).Value = criteria.Value.Qualifier;

                    // Set value
                    
                    if (typeName == "DateTime")
                    {
                        // The invariant culture keeps the text readable by CriteriaFromXML
                        // whatever the server's locale.
                        strValue = ((DateTime)criteria.Value.Values[i]).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else 
                    {
                        // Booleans become True or False, which bool.TryParse accepts on load.
                        strValue = criteria.Value.Values[i].ToString();
                    }

                    criteriaNode.Attributes.Append(document.CreateAttribute("Value")).Value = strValue;

                    // Set Optional Display value
                    if (i < criteria.Value.DisplayValues?.Count)
                    {
                        // DisplayValue is written only when a display value exists at the same
                        // index. A shorter or null DisplayValues list drops the attribute, and on
                        // load it comes back as an empty string.
                        criteriaNode.Attributes.Append(document.CreateAttribute("DisplayValue")).Value = criteria.Value.DisplayValues[i];
                    }

                    // isNegated is repeated on every element written for the item.
                    criteriaNode.Attributes.Append(document.CreateAttribute("isNegated")).Value = criteria.Value.IsNegated ? "true" : "false";
                }
            }
            
            // Returns only the root element's markup, with no XML declaration. An empty dictionary
            // gives an empty CriteriaSet element.
            return document.DocumentElement.OuterXml;
        }
    }
}
