/*
 * Manages user-defined SQL report types: listing, fetching, deleting and saving them through the
 * DAL, with each call scoped by the user's SID and by the most privileged role GroupBLL resolves
 * from the security context. Saving also derives the report's criteria UI and default criteria
 * from its SQL: a metadata template holds the full set of criteria controls and a criteria
 * template holds default values, and both are pruned to the criteria names the SQL references
 * before the DAL stores them with the report. Optional sum columns add footer-sum column entries
 * to the metadata.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;
using Entities.Reports;
using DAL.ReportDAL;
using BLL.Group;
using System.Security.Cryptography.X509Certificates;
using System.Linq;
using System.Xml.XPath;
using Common;

namespace BLL.Reports
{
    public class CustomReportTypeBLL
    {
        /// <summary>
        /// The role is resolved on each call, so the DAL filters the list by both SID and role.
        /// </summary>
        public static List<CustomReportTypeRaw> GetCustomReportTypesList(string userSid, WindowsIdentity securityContext) {
            string roleEnforced = GroupBLL.GetMostPrivilegedRoleForCurrentUser(securityContext);
            return CustomReportTypeDAL.Instance.GetCustomReportTypesList(userSid, roleEnforced);
        }

        private static CustomReportType GetCustomReportTypeByRawReport(CustomReportTypeRaw customReportTypeRaw) {
            CustomReportType customReportType = new CustomReportType(customReportTypeRaw);
            return customReportType;
        }

        /// <summary>
        /// Throws when the DAL returns nothing for this id under the user's SID and role, naming
        /// the id, user and role in the message.
        /// </summary>
        public static CustomReportType GetCustomReportTypeById(int customreporttype_id, string userSid, WindowsIdentity securityContext) {
            string roleEnforced = GroupBLL.GetMostPrivilegedRoleForCurrentUser(securityContext);
            CustomReportTypeRaw customReportTypeRaw = CustomReportTypeDAL.Instance.GetCustomReportTypeById(customreporttype_id, userSid, roleEnforced);
            if (customReportTypeRaw == null) {
                throw new Exception("Unable to find custom SQL report id:" + customreporttype_id.ToString() + " for user:" + userSid + " role: " + roleEnforced);
            }
            // The raw row is turned into a CustomReportType through its constructor.
            return GetCustomReportTypeByRawReport(customReportTypeRaw);
        }

        public static Common.Enums.EDBResult DeleteCustomReportTypes(string userSid, WindowsIdentity securityContext, params int[] customreporttype_ids) {
           string roleEnforced = GroupBLL.GetMostPrivilegedRoleForCurrentUser(securityContext);
            // Takes any number of ids in one call and returns the DAL's result code unchanged.
            return CustomReportTypeDAL.Instance.DeleteCustomReportTypes(userSid, roleEnforced, customreporttype_ids);
        }

        /// <summary>
        /// Template of the full set of criteria controls for a custom report, with the
        /// ReportWizardBasic view and an empty ColumnsSettings node that sum columns are appended
        /// to; saving removes the controls whose criteria the SQL does not use.
        /// </summary>
        private static readonly string DefaultCustomMetadata = @"
            <root>
              <ReportTitle Title=""Custom Report"" />
              <CriteriaShema NewCriteriaDesign=""true"">
                    <CriteriaControl ControlName=""DateTimePickerFromToDurationCriteriaControl"" Title=""Date Range"">
                        <Criteria ControlPropertyName=""FromDatetime"" CriteriaName=""FromDatetime""></Criteria>
                        <Criteria ControlPropertyName=""ToDatetime"" CriteriaName=""ToDatetime""></Criteria>
                        <Criteria ControlPropertyName=""DurationDays"" CriteriaName=""DurationDays""></Criteria>
                        <Criteria ControlPropertyName=""DurationHours"" CriteriaName=""DurationHours""></Criteria>
                        <Criteria ControlPropertyName=""DateRangeType"" CriteriaName=""DateRangeType""></Criteria>
                        <Criteria ControlPropertyName=""TimeEnable"" CriteriaName=""TimeEnable""></Criteria>
                        <Criteria ControlPropertyName=""TimeZone"" CriteriaName=""TimeZone"" BackupServerTimeOnly=""1"" IncludeBackupServerTimezone=""0""></Criteria>
                    </CriteriaControl>
                    <CriteriaControl ControlName=""ListCriteriaControl"" Title=""Backup Products"">
                        <Criteria ControlPropertyName=""Value"" CriteriaName=""BackupProducts""></Criteria>
                    </CriteriaControl>
                    <CriteriaControl ControlName=""ListCriteriaControl"" Title=""Backup Levels"">
                        <Criteria ControlPropertyName=""Value"" CriteriaName=""BackupLevels""></Criteria>
                        <Criteria ControlPropertyName=""Dependencies"" CriteriaName=""BackupProducts""></Criteria>
                    </CriteriaControl>
                    <CriteriaControl ControlName=""ListCriteriaControl"" Title=""Backup Servers"">
                        <Criteria ControlPropertyName=""Value"" CriteriaName=""BackupServers""></Criteria>
                        <Criteria ControlPropertyName=""Dependencies"" CriteriaName=""BackupProducts""></Criteria>
                    </CriteriaControl>
                    <CriteriaControl ControlName=""ListCriteriaControl"" Title=""Backup Clients"">
                        <Criteria ControlPropertyName=""Value"" CriteriaName=""BackupClients""></Criteria>
                        <Criteria ControlPropertyName=""Dependencies"" CriteriaName=""BackupProducts,BackupServers,SLAProfiles""></Criteria>
                    </CriteriaControl>
                    <CriteriaControl ControlName=""ListCriteriaControl"" Title=""Assets"">
                        <Criteria ControlPropertyName=""Value"" CriteriaName=""Assets""></Criteria>
                        <Criteria ControlPropertyName=""Dependencies"" CriteriaName=""BackupProducts,BackupServers,BackupClients""></Criteria>
                    </CriteriaControl>

                    <CriteriaControl ControlName=""EditBoxCriteriaControl"" Title=""Backup Policies""  >
                        <Criteria ControlPropertyName = ""Value"" CriteriaName=""BackupPolicyFilter""/>
                        <Criteria ControlPropertyName = ""ExcludeValue"" CriteriaName=""ExcludeBackupPolicyFilter""/>
                    </CriteriaControl>
          
                    <CriteriaControl ControlName=""ListCriteriaControl"" Title=""Job Groups"">
                        <Criteria ControlPropertyName=""Value"" CriteriaName=""JobGroups""></Criteria>
                    </CriteriaControl>
                    <CriteriaControl ControlName=""ListCriteriaControl"" Title=""Media Servers"">
                        <Criteria ControlPropertyName=""Value"" CriteriaName=""MediaServers""></Criteria>
                        <Criteria ControlPropertyName=""Dependencies"" CriteriaName=""BackupProducts,BackupServers,BackupClients""></Criteria>
                    </CriteriaControl>
                    <CriteriaControl ControlName=""ListCriteriaControl"" Title=""Media Libraries"">
                        <Criteria ControlPropertyName=""Value"" CriteriaName=""MediaLibraries""></Criteria>
                        <Criteria ControlPropertyName=""Dependencies"" CriteriaName=""BackupProducts,BackupServers,BackupClients""></Criteria>
                    </CriteriaControl>        
                    <CriteriaControl ControlName=""ListCriteriaControl"" Title=""Zones"">
                        <Criteria ControlPropertyName=""Value"" CriteriaName=""Zones""></Criteria>
                    </CriteriaControl>
                    <CriteriaControl ControlName=""ListCriteriaControl"" Title=""SLA Profiles"">
                        <Criteria ControlPropertyName=""Value"" CriteriaName=""SLAProfiles""></Criteria>
                    </CriteriaControl>
                    <CriteriaControl ControlName=""ListCriteriaControl"" Title=""Price Lists"">
                        <Criteria ControlPropertyName=""Value"" CriteriaName=""PriceLists""></Criteria>
                    </CriteriaControl>
                    <CriteriaControl ControlName=""RadioButtonSelectorControl"" Title=""Backup Attempts"">
                        <Criteria ControlPropertyName=""Value"" CriteriaName=""Attempt"" DefaultValue=""1""></Criteria>
                    </CriteriaControl>
                    <CriteriaControl ControlName=""CheckboxCriteriaControl"" Title=""Include Ignored Items"">
                        <Criteria ControlPropertyName=""Value"" CriteriaName=""IncludeIgnoredItems""></Criteria>
                    </CriteriaControl>
                    <CriteriaControl ControlName=""TextBoxCriteriaControl"" Title=""Edit SQL"">
                        <Criteria ControlPropertyName=""Value"" CriteriaName=""TextBoxCriteria""></Criteria>
                    </CriteriaControl>
              </CriteriaShema>
              <AdditionalSettings ViewName=""ReportWizardBasic"">
                <ColumnsSettings Dynamic=""true"" groupContainer=""#ShowHideLink"" HiddenColumnsByDefault=""false"">
                </ColumnsSettings>
              </AdditionalSettings>
            </root>";

        /// <summary>
        /// Default criteria values such as DurationDays 31 and DurationHours 24; when saving,
        /// entries the SQL does not reference are dropped, apart from date range criteria in the
        /// case handled below.
        /// </summary>
        private static readonly string DefaultCustomCriteria = @"
            <SavedReportData>
              <CriteriaSet>
                <Criteria Type=""Int32"" Name=""DurationDays"" Qualifier="""" Value=""31"" isNegated=""false"" />
                <Criteria Type=""Int32"" Name=""DurationHours"" Qualifier="""" Value=""24"" isNegated=""false"" />
                <Criteria Type=""String"" Name=""DateRangeType"" Qualifier="""" Value=""PredefinedToday"" isNegated=""false"" />
                <Criteria Type=""Int32"" Name=""TimeZone"" Value=""200"" />
                <Criteria Type=""Boolean"" Name=""IncludeIgnoredItems"" Value=""False"" />
                <Criteria Type=""Int32"" Name=""Attempt"" Value=""1"" />
              </CriteriaSet>
              <Annotation />
              <Email_addresses />
            </SavedReportData>";

        /// <summary>
        /// Returns the DAL's pair of id and result code, and on result code 0 also writes the id
        /// back into newReport.
        /// </summary>
        public static KeyValuePair<int, Common.Enums.EDBResult> SaveCustomReportType(CustomReportType newReport, string userSid, string userName, WindowsIdentity securityContext, bool overwrite)
        {
            // Check for errors in user input
            if (string.IsNullOrEmpty(newReport.customreporttype_name))
            {
                // Missing name or SQL is rejected with a readable message before any role lookup
                // or DAL call.
                throw new Exception("Please provide a name for the report. ");
            }
            if (string.IsNullOrEmpty(newReport.customreporttype_sql))
            {
                throw new Exception("Please provide SQL for the report. ");
            }

            CustomReportTypeRaw reportRow;
            string roleEnforced = GroupBLL.GetMostPrivilegedRoleForCurrentUser(securityContext);
            // Id 0 marks a new report, which gets a fresh row with the supplied creation date; any
            // other id loads the stored row under the user's SID and role so its other fields are
            // kept.
            if (newReport.customreporttype_id == 0)
            {
                reportRow = new CustomReportTypeRaw();
                reportRow.datereportcreated = newReport.datereportcreated;
                reportRow.customreporttype_id = newReport.customreporttype_id;
            }
            else
            {
                reportRow = CustomReportTypeDAL.Instance.GetCustomReportTypeById(newReport.customreporttype_id, userSid, roleEnforced);
            }
            // These fields are copied in both cases, while an existing report keeps its stored
            // creation date.
            reportRow.datereportupdated = newReport.datereportupdated;
            reportRow.customreporttype_name = newReport.customreporttype_name;
            reportRow.customreporttype_sql = newReport.customreporttype_sql;
            reportRow.accessSettings = newReport.accessSettings;

            System.Xml.Linq.XElement metadata = System.Xml.Linq.XElement.Parse(DefaultCustomMetadata);
            // With sum columns, the template is rebuilt as an XmlDocument so Column elements can
            // be appended and then converted back to an XElement; without them metadata stays the
            // parsed template.
            if (newReport.customreporttype_sum_columns != null)
            {
                // create sum columns in report metadata
                System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
                xmlDocument.LoadXml(DefaultCustomMetadata);
                System.Xml.XmlNode columnsSettings = xmlDocument.SelectSingleNode("root/AdditionalSettings/ColumnsSettings");
                List<string> sumColumnArray = new List<string>();
                // Names are split on commas, trimmed and emptied entries dropped, so " Size,
                // ,Count" gives Size and Count, each becoming a Column with that name and footerOp
                // sum under ColumnsSettings.
                foreach (string sumComlunaName in newReport.customreporttype_sum_columns.Split(','))
                {
                    if (!string.IsNullOrEmpty(sumComlunaName.Trim()))
                    {
                        sumColumnArray.Add(sumComlunaName.Trim());
                    }
                }
                foreach (string sumColumnXName in sumColumnArray)
                {
                    System.Xml.XmlNode newElement = xmlDocument.CreateNode(System.Xml.XmlNodeType.Element, "Column", null);
                    System.Xml.XmlAttribute newAttribute = xmlDocument.CreateAttribute("name");
                    newAttribute.Value = sumColumnXName;
                    System.Xml.XmlAttribute newsSumAttribute = xmlDocument.CreateAttribute("footerOp");
                    newsSumAttribute.Value = "sum";
                    newElement.Attributes.Append(newAttribute);
                    newElement.Attributes.Append(newsSumAttribute);
                    columnsSettings.AppendChild(newElement);
                }
                // Reading through XmlNodeReader turns the edited document into the XElement the
                // pruning below works on.
                System.Xml.XmlNodeReader xmlReader = new System.Xml.XmlNodeReader(xmlDocument);
                metadata = System.Xml.Linq.XElement.Load(xmlReader);
            }

            // remove rows and criteria controls that contain variable that is not used in SQL
            string sql = string.Equals(ConfigParamBLL.GetConfigParam("Support$InCustomReports", false), "TRUE", System.StringComparison.OrdinalIgnoreCase) ? Common.CustomReportUtil.ProcessDollarValue(reportRow.customreporttype_sql) : reportRow.customreporttype_sql;
            // When the config flag reads TRUE in any letter case, the SQL goes through
            // ProcessDollarValue before analysis only, leaving reportRow's SQL unchanged; the set
            // of criteria names found in it drives all pruning below.
            HashSet<string> sqlVars = Common.CustomReportUtil.GetCriteriaNames(sql);
            bool includesServerTime = Common.CustomReportUtil.IncludeBackupServerTime(sql);
            bool includesTimeControls = Common.CustomReportUtil.IncludeTimeControls(sql);
            bool enableTimeZone = Common.CustomReportUtil.EnableTimeZone(sql);
            bool hasDateRangeSettings = Common.CustomReportUtil.HasDateRangeCriteria(sql);
            System.Xml.Linq.XElement criteria = System.Xml.Linq.XElement.Parse(DefaultCustomCriteria);
            // ToArray snapshots the elements so removing controls and criteria inside the loops
            // does not disturb enumeration.
            foreach (System.Xml.Linq.XElement ccEl in metadata.XPathSelectElements("CriteriaShema/CriteriaControl").ToArray())
            {
                bool hasCriterias = false;
                foreach (System.Xml.Linq.XElement crEl in ccEl.XPathSelectElements("Criteria").ToArray())
                {
                    System.Xml.Linq.XAttribute prop = crEl.Attribute("ControlPropertyName");
                    // Only date-time picker criteria that the SQL does not reference are adjusted
                    // here.
                    if (ccEl.Attribute("ControlName").Value.ToString().Contains("DateTimePicker") && !sqlVars.Contains(crEl.Attribute(XCriteriaName).Value))
                    {
                        if (prop.Value == "TimeZone")
                        {
                            // An unreferenced TimeZone criterion has IncludeBackupServerTimezone
                            // set to 1.
                            crEl.Attribute("IncludeBackupServerTimezone").Value = "1";
                        }
                        if (prop.Value == "TimeEnable")
                        {
                            if (!includesTimeControls)
                            {
                                // When the SQL has no time controls, TimeEnable is removed and an
                                // IncludeTimeSelector attribute on the control, if present, is set
                                // to False.
                                crEl.Remove();
                                var timeSelector = ccEl.Attribute("IncludeTimeSelector");
                                if (timeSelector != null)
                                {
                                    ccEl.Attribute("IncludeTimeSelector").Value = "False";
                                }
                            }
                        }
                    }
                    // keep the control if any of its non-dependency criteria is used in SQL
                    if (!"Dependencies".Equals(prop?.Value) && sqlVars.Contains(crEl.Attribute(XCriteriaName).Value))
                    {
                        // Dependencies entries only name other criteria, so they never keep a
                        // control: with SQL using only BackupServers, the Backup Servers control
                        // stays, while Backup Levels, whose Value is BackupLevels, is removed even
                        // though its dependency names BackupProducts.
                        hasCriterias = true;
                    }
                }
                // A control with no referenced criterion is removed from the metadata.
                if (!hasCriterias) ccEl.Remove();
            }

            // remove criteria from default criteria object if they are not used in sql
            foreach (System.Xml.Linq.XElement crEl in criteria.XPathSelectElements("CriteriaSet/Criteria").ToArray())
            {
                // Default criteria are matched on their Name attribute, whereas controls are
                // matched on CriteriaName.
                if (!sqlVars.Contains(crEl.Attribute(XNameAttr).Value))
                {
                    // When the SQL has date range criteria, defaults named in DATE_RANGE_CRITERIA
                    // are kept even if the SQL does not name them.
                    if (hasDateRangeSettings && Common.CustomReportUtil.DATE_RANGE_CRITERIA.Contains(crEl.Attribute(XNameAttr).Value)) continue;
                    crEl.Remove();
                }
            }

            // The DAL receives the pruned metadata and criteria together with the overwrite flag.
            var reportSaveResult = CustomReportTypeDAL.Instance.SaveCustomReportType(reportRow, userSid, userName, roleEnforced, overwrite, metadata, criteria);
            if ((int) reportSaveResult.Value == 0)
            {
                // Only result code 0 copies reportRow's id into newReport, so the caller's object
                // carries it.
                newReport.customreporttype_id = reportRow.customreporttype_id;
            }
            return reportSaveResult;
        }

        /// <summary>
        /// Cached XName values for the CriteriaName and Name attribute lookups in the pruning
        /// loops.
        /// </summary>
        private static readonly System.Xml.Linq.XName XCriteriaName = System.Xml.Linq.XName.Get("CriteriaName");
        private static readonly System.Xml.Linq.XName XNameAttr = System.Xml.Linq.XName.Get("Name");
    }
}
