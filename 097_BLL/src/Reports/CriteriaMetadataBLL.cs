/*
 * Reads per-criterion metadata XML, loaded by name through the DAL, to answer which lookup values
 * and qualifiers a criterion offers, and adjusts criteria dictionaries before they reach queries.
 * A criterion whose metadata has a DataInterface reference gets its values from a stored procedure
 * named there, scoped by user security and unzoned-client visibility; otherwise the values come
 * from a static Values list inside the XML. An unknown criterion name raises an exception from the
 * shared loader.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Principal;
using System.Xml;

using Entities;
using Entities.Reports;

using DAL.ReportDAL;
using Entities.Licensing;
using Selrifen.Licensing;
using System.Linq;

namespace BLL.Reports
{
    public class CriteriaMetadataBLL
    {
        /// <summary>
        /// Returns null when the metadata has neither a DataInterface reference nor a Values list,
        /// and an empty list when the Values list holds no usable entries.
        /// </summary>
        public static List<LookupItem> GetCriteriaLookupItems(string criteriaName, string qualifier, string filter, Dictionary<string, QueryCriteriaItem> scopingCriteria, WindowsIdentity securityContext, bool unzonedClientsVisible)
        {
            XmlDocument xmlCriteria = GetCriteriaXML(criteriaName);

            // Try to find the DataInterface node
            XmlNode dataInterfaceNode = xmlCriteria.SelectSingleNode("*/Reference/DataInterface");
            // The leading asterisk in the path matches whatever the root element is, so a
            // DataInterface under a Reference directly below the root selects the stored-procedure
            // branch.
            if (dataInterfaceNode != null)
            {
                // Make sure we have something for the vars parameter
                if (scopingCriteria == null)
                {
                    // A caller-supplied dictionary is changed in place: the UserSid and
                    // ShowUnzonedClients entries added below overwrite any entries of the same
                    // name.
                    scopingCriteria = new Dictionary<string, QueryCriteriaItem>();
                }
                
                // Scope by the user's SID and groups when zone security is enforced
                if (ReportBLL.EnforceZoneSid(securityContext))
                {
                    var userCriteria = new QueryCriteriaItem();
                    userCriteria.Name = "UserSid";
                    // With no identity or a system identity, UserSid is still added but carries no
                    // values.
                    if (securityContext != null && !securityContext.IsSystem)
                    {
                        userCriteria.Values.Add(securityContext.User.Value);
                        var securityCttx = new ReportSecurityContext(securityContext);
                        var groups = securityCttx.Groups;
                        // Group entries follow the user's own SID in the value list.
                        if (groups != null) userCriteria.Values.AddRange(groups.ConvertAll<object>(item => item));
                    }
                    scopingCriteria["UserSid"] = userCriteria;
                }

                // A DerivedReportGuid attribute skips the query: the result is a single item with
                // Id -1000 whose Name is the GUID.
                if (dataInterfaceNode.Attributes["DerivedReportGuid"] != null)
                {
                    string filterGuid = dataInterfaceNode.Attributes["DerivedReportGuid"].Value;

                    return new List<LookupItem>
                    {
                        new LookupItem {Id = -1000, Name = filterGuid}
                    };
                }

                AddCriteriaForShowingUnzonedClients(scopingCriteria, unzonedClientsVisible);
                string storedProcName = dataInterfaceNode.Attributes["StoredProcName"].Value;
                // The stored procedure named in the metadata receives the qualifier, the filter
                // and the scoping criteria.
                return CriteriaMetadataDAL.Instance.GetCriteriaLookupItems(storedProcName, qualifier, filter, scopingCriteria);
            }

            XmlNode valuesNode = xmlCriteria.SelectSingleNode("*/Values");
            if (valuesNode == null)
            {
                return null;
            }

            var criteriaItems = new List<LookupItem>();
            XmlAttribute idAttr, nameAttr;
            int id = 0;
            foreach (XmlNode valueNode in valuesNode.ChildNodes)
            {
                idAttr = valueNode.Attributes["Id"];
                nameAttr = valueNode.Attributes["Name"];

                // Entries with a missing or non-integer Id are skipped, and a missing Name falls
                // back to the id text, so Id 7 without a Name becomes item 7 named "7".
                if (idAttr != null && Int32.TryParse(idAttr.Value, out id))
                    criteriaItems.Add(new LookupItem {Id = id, Name = nameAttr != null ? nameAttr.Value : id.ToString()});
            }
            return criteriaItems;
        }

        public static List<string> GetCriteriaQualifiers(string criteriaName)
        {
            var criteriaQualifiers = new List<string>();

            XmlDocument xmlCriteria = GetCriteriaXML(criteriaName);
            XmlNode qualifiersNode = xmlCriteria.SelectSingleNode("*/Reference/Qualifiers");

            // Without a Qualifiers reference the result is an empty list, not null.
            if (qualifiersNode != null)
            {
                string storedProcName = qualifiersNode.Attributes["StoredProcName"].Value;
                criteriaQualifiers = CriteriaMetadataDAL.Instance.GetCriteriaQualifiers(storedProcName);
            }

            return criteriaQualifiers;
        }

        private static CriteriaMetadata GetCriteriaByName(string criteriaName)
        {
            CriteriaMetadata criteria = CriteriaMetadataDAL.Instance.GetCriteriaByName(criteriaName);
            // The resource message is formatted with the requested name.
            if (criteria == null) throw new Exception(string.Format(Selrifen.Reporting.Resources.ErrorMessage_RFX_Criteria_Missing, criteriaName));
            return criteria;
        }

        private static XmlDocument GetCriteriaXML(string criteriaName)
        {
            CriteriaMetadata criteria = GetCriteriaByName(criteriaName);
            var xmlCriteria = new XmlDocument();
            // LoadXml throws on malformed metadata, so a broken entry fails both lookups for that
            // criterion.
            xmlCriteria.LoadXml(criteria.CriteriaXml);
            return xmlCriteria;
        }

        public static void AddCriteriaForShowingUnzonedClients(Dictionary<string, QueryCriteriaItem> criteria, bool unzonedClientsVisible)
        {
            string criteriaName = "ShowUnzonedClients";
            var showUnzonedClientsCriteria = new QueryCriteriaItem {Name = criteriaName};
            showUnzonedClientsCriteria.Values.Add(unzonedClientsVisible);
            // Indexer assignment replaces an existing entry instead of throwing on a duplicate
            // key; the single value is the boolean itself.
            criteria[criteriaName] = showUnzonedClientsCriteria;
        }

        public static void SetCriteriaForV2LicenseSecurityModule(Dictionary<string, QueryCriteriaItem> criteria)
        {
            // Acts only when the caller's criteria already contain IsSecurityModuleEnabled;
            // otherwise the dictionary is left untouched.
            if (criteria.ContainsKey("IsSecurityModuleEnabled"))
            {
                List<Entities.License> licenses = GeneralSettingsBLL.GetProductLicenses();
                var licensekeys = new ArrayList();
                if (licenses != null)
                {
                    foreach (var license in licenses)
                    {
                        // Empty product keys are not passed to LicenseModules.Get.
                        if (!string.IsNullOrEmpty(license.ProductKey))
                        {
                            licensekeys.Add(license.ProductKey);
                        }
                    }
                }
                LicenseModules licenseModules = LicenseModules.Get(licensekeys, string.Empty);
                // The flag is true when any product key parses to a non-null key whose SKU is not
                // a V2 SKU, or when the collected keys grant MOD_SECURITY; a set of only V2 keys
                // without that module yields false.
                bool isV2Enabled = licenses.Select(license => LicenseKey.FromString(license.ProductKey)).Any(key => key != null && !LicenseModules.IsLicenseV2(key.Sku)) || licenseModules.HasModule("MOD_SECURITY");
                // The criterion's values are replaced by that one boolean.
                criteria["IsSecurityModuleEnabled"].Values = new List<object>() { isV2Enabled };
            }
        }
    }
}
