/*
 * Exposes backup product lookups from BackupProductDAL and derives the server update types that
 * products support. Update types are parsed per product from its ProductDescriptionSchema XML and
 * merged into one HashSet, either for the given products or for every listed product. It also
 * loads a product's property-definition XML and rewrites it before returning it as a string. The
 * rewrite adds time zone names from TimeZoneBLL as choices and a valid_propid attribute on each
 * property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DAL;
using Entities;
using System.Xml;
using BLL.Ticketing;
using BLL.Authentication;
using Common;

namespace BLL
{
    public class BackupProductBLL
    {
        /// <summary>
        /// Returns list of backup product
        /// </summary>
        public static List<BackupProduct> GetBackupProductList()
        {
            return BackupProductDAL.Instance.GetBackupProductList();
        }

        public static BackupProduct GetBackupProductById(int productId)
        {
            return BackupProductDAL.Instance.GetBackupProductById(productId);
        }

        public static BackupProduct GetBackupProductByServerId(int serverId)
        {
            return BackupProductDAL.Instance.GetBackupProductByServerId(serverId);
        }

        public static HashSet<string> GetServerUpdateTypesByProductId(int productId, BackupProduct product = null)
        {
            return BackupProductDAL.Instance.GetServerUpdateTypesByProductId(productId, product);
        }

        /// <summary>
        /// Returns the server update types allowed for the given product.
        /// </summary>
        /// <param name="product"></param>
        /// <returns></returns>
        public static HashSet<string> GetAllowedServerUpdateTypesByProductId(BackupProduct product)
        {
            return BackupProductDAL.Instance.GetAllowedServerUpdateTypesByProductId(product);
        }

        public static HashSet<string> ParseProductXMLToGetSupportedUpdateTypes(string productDescriptionXML)
        {
            return BackupProductDAL.Instance.ParseProductXMLToGetSupportedUpdateTypes(productDescriptionXML);
        }

        /// <summary>
        /// Return list of update options supported by the given products.
        /// </summary>
        /// <param name="list"></param>
        public static HashSet<string> GetServerUpdateTypesByProduct(params BackupProduct[] list)
        {
            // Returns null rather than an empty set when no products are given, so
            // GetAllPossibleTypesOfUpdate also returns null for an empty product list.
            if (list == null || list.Length == 0)
            {
                return null;
            }
            else
            {
                HashSet<string> retVal = new HashSet<string>();
                // UnionWith drops duplicates, so a type supported by several products appears once
                // in the result.
                for (int i = 0; i < list.Length; i++)
                {
                    retVal.UnionWith(ParseProductXMLToGetSupportedUpdateTypes(list[i].ProductDescriptionSchema));
                }
                return retVal;
            }
        }

        public static List<BackupProduct> GetBackupProductsByServerIds(params int[] list)
        {
            return BackupProductDAL.Instance.GetBackupProductsByServerIds(list);
        }

        public static string GetXMLPropertiesDefinitionByProductId(int productId)
        {
            XmlDocument xmlDoc = new XmlDocument();

            // A null or empty definition throws here instead of producing an empty document;
            // malformed XML throws from LoadXml.
            string contents = BackupProductDAL.Instance.GetXMLPropertiesDefinitionByProductId(productId);

            if (string.IsNullOrEmpty(contents))
            {
                throw new Exception("Null or empty schema xml");
            }
            
            xmlDoc.LoadXml(contents);

            // The preprocessing changes xmlDoc in place, so InnerXml returns the rewritten schema.
            DoServerPropertiesPreprocessing(xmlDoc);
            
            return xmlDoc.InnerXml;
        }

        /// <summary>
        /// Adds the time zones as choices of the time zone property and marks every property
        /// with a valid id (spaces replaced by underscores)
        /// </summary>
        /// <param name="xmlSchema"></param>
        public static void DoServerPropertiesPreprocessing(XmlDocument xmlSchema)
        {
            //find for Property with id "timezone"
            string[] propertyNames = { "timezone", "time zone" };
            string contentXPathExpr;
            XmlNode nodeTimeZone = null;
            for (int i = 0; i < propertyNames.Length; i++)
            {
                contentXPathExpr = "*/Property[@propid='" + propertyNames[i] + "']";
                nodeTimeZone = xmlSchema.SelectSingleNode(contentXPathExpr);
                if (nodeTimeZone != null)
                {
                    break;
                }
            }

            // Without a time zone property no choices are added, but the valid_propid marking
            // below still runs.
            if (nodeTimeZone != null)
            {
                // Every zone from GetTimeZoneList(false) is appended as a Choice element holding
                // its FullName, after any children the property already has.
                var tzs = TimeZoneBLL.GetTimeZoneList(false);
                for (int i = 0; i < tzs.Count; i++)
                {
                    var newChildNode = xmlSchema.CreateElement("Choice");
                    
                    newChildNode.InnerText = tzs[i].FullName;

                    nodeTimeZone.AppendChild(newChildNode);
                }
            }

            //mark some tags
            XmlNodeList names = xmlSchema.SelectNodes("*/Property");
            // Example: propid "time zone" gets valid_propid "time_zone". A Property without a
            // propid attribute makes the indexer return null, and reading Value then throws.
            foreach (XmlNode node in names)
            {
                XmlAttribute attr1 = xmlSchema.CreateAttribute("valid_propid");
                attr1.Value = node.Attributes["propid"].Value.Replace(' ', '_');
                node.Attributes.Append(attr1);
            }
        }

        /// <summary>
        /// Return superset of all possible types of server update options of all servers currently on boconfig
        /// </summary>
        /// <returns></returns>
        public static HashSet<string> GetAllPossibleTypesOfUpdate()
        {
            // Merges the update types of every product the DAL lists, giving the superset across
            // all of them.
            List<BackupProduct> products = GetBackupProductList();
            return GetServerUpdateTypesByProduct(products.ToArray());
        }

        public static BackupProduct GetBackupProductByName(string productName)
        {
            return BackupProductDAL.Instance.GetBackupProductByName(productName);
        }
    }
}
