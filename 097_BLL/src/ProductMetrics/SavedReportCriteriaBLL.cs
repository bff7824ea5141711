/*
 * Stores a saved report's criteria after building a second, reduced form of its criteria XML that
 * keeps only each criterion's name and how many values it holds. AddSavedReportCriteria builds
 * that summary first and then hands the whole entity to the DAL singleton, which returns the new
 * row's id.
 */
using BLL.ProductMetrics;
using DAL;
using DAL.ProductMetricsDAL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Xml;

namespace BLL.ProductMetrics
{
    public class SavedReportCriteriaBLL
    {
        public static Int32 AddSavedReportCriteria(Entities.ProductMetrics.SavedReportCriteria criteria)
        {
            // The summary is set on the entity before the DAL call so the insert sees it.
            criteria.CleanCriteriaXML = RemoveCustomerDataFromCriteria(criteria);

            SavedReportCriteriaDAL savedCriteriaDAL = SavedReportCriteriaDAL.Instance;
            Int32 newCriteriaId = savedCriteriaDAL.AddSavedReportCriteria(criteria);

            return newCriteriaId;
        }

        private static String RemoveCustomerDataFromCriteria(Entities.ProductMetrics.SavedReportCriteria criteria)
        {
            // Parse Criteria Set from Criteria XML data

            Dictionary<String, int> criteriaCounts = new Dictionary<String, int>();
            Dictionary<String, Entities.QueryCriteriaItem> criteriaSet = RuleCriteriaBLL.CriteriaFromXML(criteria.CriteriaXML);

            // Build XMLDocument

            XmlDocument xmld = new XmlDocument();

            // Root Element

            XmlDeclaration xmldecl = xmld.CreateXmlDeclaration("1.0", "UTF-8", null);
            XmlElement root = xmld.DocumentElement;
            xmld.InsertBefore(xmldecl, root);

            // Criteria Set Node

            XmlElement criteriaCountsNode = xmld.CreateElement(string.Empty, "CriteriaCounts", string.Empty);
            xmld.AppendChild(criteriaCountsNode);

            // Each criterion becomes one Criteria element, so a criterion named BackupClients
            // holding three values yields Name BackupClients and Count 3, and an empty criteria
            // set yields only the empty CriteriaCounts element.
            foreach (KeyValuePair<String, Entities.QueryCriteriaItem> criterion in criteriaSet)
            {
                String criterionName = criterion.Key;
                int criterionCount = criterion.Value.Values.Count;

                XmlNode newCriteria = criteriaCountsNode.AppendChild(xmld.CreateElement("Criteria"));
                newCriteria.Attributes.Append(xmld.CreateAttribute("Name")).Value = criterionName;
                newCriteria.Attributes.Append(xmld.CreateAttribute("Count")).Value = criterionCount.ToString();
            }

            // Only the CriteriaCounts element is serialized, so the criterion values themselves
            // never reach the returned string.
            String xmlString = xmld.DocumentElement.OuterXml;
            return xmlString;
        }
    }
}
