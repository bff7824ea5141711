/*
 * Provides the business-layer entry points for reports. Most methods pass straight through to
 * ReportDAL, or build a ReportDataProcessor for each call from a report GUID or id, a criteria
 * dictionary, a zone-visibility flag and a security context. Export preparation collects
 * formatting, time zone, criteria metadata and either chart output or a data stream into an
 * AdditionalInfoExportReport. It also opens a usage-metrics row that the caller later closes
 * through SetReportDataMetricsEndTime. Criteria sets are deduplicated by hashing the saved-report
 * id, name and criteria XML, then looking the hash up before a new row is inserted. The license
 * and usage rollup refreshes metrics, exports each rollup report to CSV or PDF, zips them in
 * memory, and either returns the archive or mails it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Security;
using System.Security.Principal;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;

using AppServer.DataContracts;
using AppServer.FaultContracts;
using Selrifen.Reporting.ReportExporting;
using BLL.Arbitration;
using BLL.Group;
using BLL.Jobs;
using BLL.Licensing;
using BLL.Mailing;
using BLL.ProductMetrics;
using BLL.Reports.InstanceMethods;
using Common;
using Common.Enums;
using Common.Product;
using Common.Security;
using DAL.AppConfig;
using DAL.ProductMetricsDAL;
using DAL.ReportDAL;
using Entities;
using Entities.Enums;
using Entities.Extensions;
using Entities.ProductMetrics;
using Entities.Reports;

namespace BLL.Reports
{
    public class ReportBLL
    {
        /// <summary>
        /// This method will check if a given report has a criteria in its metadata xml
        /// e.g. it checks if the InternalBinding report definition has a GroupBy criteria or not
        /// </summary>
        /// <param name="reportDerivedTypeId">The report derived type ID</param>
        /// <param name="criteriaName">The criteria we want to check if there</param>
        /// <returns></returns>
        public static bool HasCriteria(int reportDerivedTypeId, string criteriaName)
        {
            // Load the Report Object XML from DB
            Report r = ReportDAL.Instance.GetReportById(reportDerivedTypeId);
            // The report returned by the DAL is used without a null check, so an unknown derived
            // type id fails here rather than returning false.
            string xmlReportObject = r.SharedMetadataXml;

            // Parse the XML string that we read from the table
            // In order to get a list of all <Criteria> elements
            XmlDocument doc = new XmlDocument();
            // Malformed metadata raises an XmlException from LoadXml, which propagates to the
            // caller.
            doc.LoadXml(xmlReportObject);
            // GetElementsByTagName matches Criteria elements at any depth, in document order, by
            // exact case-sensitive element name; only the attribute value below is compared
            // case-insensitively.
            XmlNodeList xnl = doc.GetElementsByTagName("Criteria");

            bool retVal = false;
            // Loop over the <Criteria> list and look for the criterion we are testing against
            foreach (XmlNode xmlNode in xnl)
            {
                // Elements without attributes, or without a CriteriaName attribute, are skipped
                // rather than treated as a mismatch.
                if (xmlNode.Attributes != null)
                {
                    XmlAttribute attrCriteriaName = xmlNode.Attributes["CriteriaName"];
                    if (attrCriteriaName != null)
                    {
                        string tmp = attrCriteriaName != null ? attrCriteriaName.Value : "";
                        // Both sides are lower-cased, so for example "groupby" matches
                        // CriteriaName="GroupBy"; the first match ends the loop.
                        if (tmp.ToLower() == criteriaName.ToLower())
                        {
                            retVal = true;
                            break;
                        }
                    }
                }
            }
            // False when no Criteria element carries a matching name, including when the metadata
            // has no Criteria elements at all.
            return retVal;
        }

        /// <summary>
        /// Resolves the saved report to its derived report type, then checks that type's shared
        /// metadata through HasCriteria.
        /// </summary>
        public static bool HasCriteriaBySavedReportId(int savedReportId, string criteriaName)
        {
            DataSet ds = SavedReportBLL.GetSavedReportByIdAsDataSet(savedReportId);
            // An unknown saved report id throws a plain Exception naming the id, rather than
            // returning false.
            if (ds.Tables[0].Rows.Count == 0)
            {
                throw new Exception(string.Format("There is no saved report with the ID: {0}", savedReportId));
            }
            // The column is read as text and parsed, so a null or non-numeric value throws a
            // FormatException.
            int reportDerivedTypeId = int.Parse(ds.Tables[0].Rows[0]["reportderivedtype_id"].ToString());
            return HasCriteria(reportDerivedTypeId, criteriaName);
        }

        /// <summary>
        /// Returns true when zone restrictions must be applied to the current caller, and false
        /// when the caller sees data unrestricted.
        /// </summary>
        public static bool EnforceZoneSid(WindowsIdentity securityContext)
        {
            // Without a logical user SID and without a WindowsIdentity we're in system context
            // (scheduler, service), so no zone enforcement applies.
            string logicalUserSid = CallerIdentity.GetLogicalUserSid();
            if (string.IsNullOrWhiteSpace(logicalUserSid) && securityContext == null)
            {
                Log.Info("EnforceZoneSid: no logical SID and no WindowsIdentity; treating as system/unrestricted (no zone enforcement).");
                return false;
            }

            // The role comes from the identity's group memberships; Administrator is exempt at
            // every enforcement level.
            string role = GroupBLL.GetMostPrivilegedRoleForCurrentUser(securityContext);
            string zoneEnforcementLevel = ZoneBLL.GetZoneEnforcementLevel();
            // A blank or missing enforcement level disables enforcement for every role.
            if (string.IsNullOrWhiteSpace(zoneEnforcementLevel) || role == "Administrator")
                return false;

            // Level labels are compared exactly and case-sensitively. For example, level "Standard
            // Users Only" with role "Restricted User" gives true, while any role other than those
            // two gives false.
            switch (zoneEnforcementLevel)
            {
                case "Operators and Standard Users":
                    // Every role except Administrator is enforced at this level.
                    return true;
                case "No Users":
                    return false;
                case "Standard Users Only":
                    return role == "Standard User" || role == "Restricted User";
                // Under this level, only Restricted users are enforced.
                case "Restricted Users Only":
                    return role == "Restricted User";
                default:
                    // An unrecognised level is logged and treated as no enforcement rather than
                    // failing the request.
                    Log.Warn("Unknown Zone Enforcement Level configuration '" + zoneEnforcementLevel + "'. Zone Enforcement Level not applied. ");
                    return false;
            }
        }

        public static List<Report> GetReportListByReportTypeId(int reportTypeId)
        {
            return ReportDAL.Instance.GetReportListByReportTypeId(reportTypeId);
        }

        /// <summary>
        /// Builds the report-type list for a dashboard customization screen, each type carrying the
        /// caller's visible saved reports, and sorts the result by report name.
        /// </summary>
        public static List<Entities.Dashboards.ReportTypeDTO> GetDashboardCustomizationsReportTypesWithSavedReportsRelated(string sid, string rolename, int idDashboard)
        {
            var resultlist = new List<Entities.Dashboards.ReportTypeDTO>();
            var dahboardCustomization = DashboardCustomizationBLL.GetDashboardCustomizationDTO(sid, idDashboard);
            // A customization without a Dashboard yields false, so no zone-criteria filtering is
            // applied below.
            bool isHealthCheckAndPremium = dahboardCustomization.Dashboard?.type_dashboard == EnumDashboardCustomizationTypeDashboard.HealthCheck.ToString();

            // The dashboard name is fixed here; idDashboard only affects the customization lookup
            // above, not which report types are listed.
            DataSet ds = GetReportListByDashboardNameAsDataSet("HealthCheckDashboardView", rolename);
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                var rt = new Entities.Dashboards.ReportTypeDTO();
                rt.ReportName = row["reportdisplaytype"].ToString();
                rt.ReportDerivedTypeId = int.Parse(row["reportderivedtype_id"].ToString());

                // The stored GUID text is upper-cased before comparison, so lower-case values in
                // the row still match this literal.
                if ("96281148-1096-471A-8049-69175A04D829".Equals(row["reportderivedtype_guid"].ToString().ToUpper()))
                {
                    var backupAnomalyDetectionParam = ConfigParamBLL.GetConfigParam("BackupAnomalyDetection");
                    // This one report type is hidden only when the BackupAnomalyDetection
                    // parameter reads "false" in any letter case; any other value keeps it.
                    if (backupAnomalyDetectionParam.ToUpper().Equals("FALSE"))
                    {
                        continue;
                    }
                }

                // bool.Parse accepts only "True" or "False" in any case, so other column text
                // throws.
                bool hasZoneCriteria = bool.Parse(row["hasZoneCriteria"].ToString());
                // On a HealthCheck dashboard, only report types that carry zone criteria are
                // listed.
                if (isHealthCheckAndPremium == true && hasZoneCriteria == false)
                {
                    continue;
                }

                rt.IsStorageReport = bool.Parse(row["isStorageReport"].ToString());

                // Saved reports are filtered by sid and role and then ordered by name, so each
                // type's list is alphabetical.
                var savedrepPorReportes = SavedReportBLL.GetSavedReportsByTypeGUID(Guid.Parse(row["reportderivedtype_guid"].ToString()), sid, rolename).OrderBy(t => t.savedreport_name).ToList();

                foreach (var savedrep in savedrepPorReportes)
                {
                    var savedrepdto = new Entities.Dashboards.SavedReportDTO();
                    savedrepdto.SavedReportName = savedrep.savedreport_name;
                    savedrepdto.SavedReportId = savedrep.savedreport_id;
                    rt.SavedReports.Add(savedrepdto);
                }

                resultlist.Add(rt);
            }

            // Report types are returned ordered by display name, independent of the order the DAL
            // returned them in.
            resultlist = resultlist?.OrderBy(x => x.ReportName).ToList() ?? new List<Entities.Dashboards.ReportTypeDTO>();

            return resultlist;
        }

        public static List<Report> GetReportListByDashboardName(string name, string role)
        {
            return ReportDAL.Instance.GetReportListByDashboardName(name, role);
        }

        public static DataSet GetReportListByDashboardNameAsDataSet(string name, string role)
        {
            return ReportDAL.Instance.GetReportListByDashboardNameAsDataSet(name, role);
        }

        public static bool IsReportTabularType(Guid reportGuid)
        {
            return ReportDAL.Instance.IsReportTabularType(reportGuid);
        }       

        /// <summary>
        /// Builds the light export info from four configuration values: licensed company name,
        /// database build label, sender address and sender display name.
        /// </summary>
        public static AdditionalInfoExportReport GetAdditionalInfoExportReport(WindowsIdentity identity, ReportSecurityContext rsc)
        {
            AdditionalInfoExportReport additionalInfo = new AdditionalInfoExportReport(
                    ConfigParamBLL.GetConfigParam("LicensedCompanyName"),
                    ConfigParamBLL.GetDatabaseBuildLabelString(),
                    ConfigParamBLL.GetConfigParam("EmailFromEmail"),
                    ConfigParamBLL.GetConfigParam("EmailFromName"));
            return additionalInfo;
        }

        /// <summary>
        /// Gathers everything an export needs: formatting patterns, time zone, criteria metadata
        /// and lookups, and either chart output or a data stream when loadReportData is set. It
        /// also prunes the OBLADEX cache. Callers must pass the returned reportDataMetricsId to
        /// SetReportDataMetricsEndTime.
        /// </summary>
        public static AdditionalInfoExportReport GetAdditionalInfoExportReport(SavedReport savedRep, WindowsIdentity identity, ReportSecurityContext rsc, bool unzonedClientsVisible, EReportDataActionType requestor, bool loadReportData, ServiceSecurityContext serviceContext = null)
        {
            // Enrichment runs first and mutates savedRep.criteria, so the time zone, criteria XML
            // and criteria hash below all include the added items.
            EnrichLicensingTabularExportCriteria(savedRep);

            string timezonename = TimeZoneBLL.TimeZoneName(savedRep.criteria, false);
            int timezoneid = TimeZoneBLL.GetTimeZoneID(savedRep.criteria);
            // This XML is built from the full criteria set, while the display metadata below uses
            // the filtered set.
            string inputCriteria = RuleCriteriaBLL.CriteriaToXML(savedRep.criteria);
            Report reportMetadata = GetReportById(savedRep.reportderivedtype_id);
            ReportBaseType rbtMetadata = ReportBaseTypeBLL.GetReportBaseTypeById(reportMetadata.ReportBaseTypeId);
            var configParamExportHighCharts = ConfigParamBLL.GetConfigParam("HighChartsExport");
            // Only "TRUE" in any letter case enables HighCharts rendering; null or any other value
            // selects the legacy chart path.
            bool isExportHighCharts = "TRUE".Equals(configParamExportHighCharts, StringComparison.InvariantCultureIgnoreCase);

            // Keys listed in ExcludedCriteriasToReport are removed so that internal switches are
            // not shown as criteria in the exported report.
            var cleanedCriteria = removeCriteriaToNotShowOnReport(savedRep.criteria);
            List<CriteriaMetadata> criteriaMetadataList = getCriteriaMetadataList(cleanedCriteria);
            Dictionary<string, List<LookupItem>> lookupItemsList = GetLookupItemsList(cleanedCriteria);

            // The saved report's id and name are part of the hash input, so identical criteria
            // under two saved reports map to separate criteria rows.
            SavedReportCriteria reportCriteria = CheckCriteria(inputCriteria, new string[] { savedRep.savedreport_id.ToString(), savedRep.savedreport_name });
            ReportExecutionData reportData = new ReportExecutionData();

            // Scheduled generation skips the user and start time; if data is loaded below, the
            // usage row is still inserted, carrying only the criteria id from this method.
            if (!requestor.Equals(EReportDataActionType.GenerateScheduledReport))
            {
                string logicalUserSid = Common.Security.CallerIdentity.GetLogicalUserSid();
                reportData = new ReportExecutionData();
                if (!string.IsNullOrWhiteSpace(logicalUserSid))
                {
                    reportData.User = logicalUserSid;
                }
                else
                {
                    WindowsIdentity secondaryIdentity = null;
                    // User fallback order: logical user SID, then the explicitly passed service
                    // context's Windows identity, then the current WCF context's Windows identity.
                    if (serviceContext?.PrimaryIdentity is WindowsIdentity service && service.User != null)
                        secondaryIdentity = service;
                    else if (ServiceSecurityContext.Current?.PrimaryIdentity is WindowsIdentity ctx && ctx.User != null)
                        secondaryIdentity = ctx;
                    // Stays null when none of the three sources yields a SID.
                    reportData.User = secondaryIdentity?.User?.Value;
                }
                try
                {
                    reportData.DerivedReportGuid = savedRep.reportderivedtype_guid;
                    reportData.StartTime = DateTime.UtcNow;
                    reportData.ActionType = requestor;
                }
                catch (Exception e)
                {
                    Log.Error($"AddReportDataEntry failed to add Report Usage entry with exception: {e.Message}");
                }
            }

            string chartContent = string.Empty;
            string reportPNGImage = string.Empty;
            ReportData rdLegacy = null;
            Stream reportStream = null;
            // Stays 0 unless the usage row is inserted below; 0 is the value
            // SetReportDataMetricsEndTime skips.
            int id = 0; // used to call the db method to update the end_time column for that corresponding report

            // Chart base types always load their data, whatever the caller passed for
            // loadReportData; names are compared lower-cased.
            switch (rbtMetadata.Name.ToLower())
            {
                case "mschart":
                case "mspiechart":
                case "msbarchart":
                case "mslinechart":
                case "msscatterchart":
                    loadReportData = true;
                    break;
            }

            if (loadReportData)
            {
                try
                {
                    reportData.CriteriaId = reportCriteria.CriteriaId;
                    // If the insert fails, the error is logged and the export continues with id
                    // left at 0.
                    id = ReportExecutionDataBLL.AddReportDataEntry(reportData);
                }
                catch (Exception e)
                {
                    Log.Error($"AddReportDataEntry failed to add Report Usage entry with exception: {e.Message}");
                }
                switch (rbtMetadata.Name.ToLower())
                {
                    case "mschart":
                    case "mspiechart":
                    case "msbarchart":
                    case "mslinechart":
                    case "msscatterchart":
                        if (isExportHighCharts)
                        {
                            // The chart data is produced as HighCharts content and then rendered
                            // to a PNG string, which is passed on as the report image.
                            chartContent = HighChartsBLL.GetHighChartsData(savedRep, unzonedClientsVisible, rsc, identity);
                            reportPNGImage = HighChartsBLL.RenderChart(chartContent, 800);
                        }
                        else
                        {
                            // Legacy chart data is fetched synchronously; GetData supplies its own
                            // cancel event because none is passed.
                            rdLegacy = GetData(reportMetadata.GUID, null, savedRep.criteria, unzonedClientsVisible, rsc, identity, null);
                        }
                        break;
                    case "masterdetailtabularreport":
                    default:
                        // Blocks on the async stream with a fresh operation GUID. ExportReport is
                        // not one of the action types GetReportDataStreamAsync records, so this
                        // path adds no second usage row.
                        reportStream = GetReportDataStreamAsync(reportMetadata.GUID, savedRep.criteria, Guid.NewGuid(), unzonedClientsVisible, rsc, identity, EReportDataActionType.ExportReport, new string[] { savedRep.savedreport_id.ToString(), savedRep.savedreport_name }).GetAwaiter().GetResult();
                        break;
                }
            }

                // Cache pruning runs on every call when a cache path is configured, whether or not
                // report data was loaded.
                var cachePath = ConfigParamBLL.GetConfigParam("ObladexCachePath");
                var pruneCacheFilesRetentionDays = ConfigParamBLL.GetConfigParam("ObladexCacheRetentionDays");
                if (!string.IsNullOrEmpty(cachePath))
                {
                    SavedReportBLL.PruneSavedReportCacheEntries();
                    // A missing or non-numeric retention value leaves the parsed days at 0.
                    int.TryParse(pruneCacheFilesRetentionDays, out int pruneCacheFilesRetentionDaysAsInt);
                    SavedReportBLL.PruneCacheFiles("OBLADEX", cachePath, pruneCacheFilesRetentionDaysAsInt);
                }
            


            // Arguments are positional and must stay in the constructor's order; the stream,
            // legacy data, PNG image and metrics id are filled only on the branches above and are
            // otherwise null, empty or 0.
            AdditionalInfoExportReport additionalInfo = new AdditionalInfoExportReport(savedRep,
                    UIMetadataBLL.GetGeneralDateTimePatternLongTime(),
                    UIMetadataBLL.GetShortDatePattern(),
                    TimeZoneBLL.CurrentTimeStamp(timezonename, timezoneid),
                    timezonename,
                    timezoneid,
                    TimeZoneBLL.GetTimeZoneById(timezoneid),
                    TryParseHexToInt(ConfigParamBLL.GetConfigParam("CustomFailureErrorCodeWithIcon")),
                    inputCriteria,
                    reportCriteria,
                    criteriaMetadataList,
                    lookupItemsList,
                    ReportAuxiliaryBLL.GetErrorSets(),
                    string.Empty,
                    string.Empty,
                    cachePath,
                    pruneCacheFilesRetentionDays,
                    reportMetadata,
                    rbtMetadata,
                    isExportHighCharts,
                    null,
                    null,
                    ConfigParamBLL.GetConfigFlagViaCache("Use2020ReportIcons"),
                    ConfigParamBLL.GetConfigFlagViaCache("Use2020ReportExportFormat"),
                    ConfigParamBLL.GetConfigFlagViaCache("Use2020ReportExportPDF"),
                    ConfigParamBLL.GetConfigFlagViaCache("Use2020ReportExportText"),
                    ConfigParamBLL.GetConfigParam("MaxImagesInExportEmbeddedHtml"),
                    GetReportDerivedTypes(),
                    ReportBaseTypeBLL.GetAllReportBaseTypes(),
                    reportStream,
                    null,
                    reportPNGImage,
                    rdLegacy,
                    id,
                    ImageBLL.GetImage(ImageBLL.ImageType.ExportLogo),
                    ImageBLL.GetImage(ImageBLL.ImageType.CustomFailureIcon),
                    ConfigParamBLL.GetConfigFlagViaCache("UseNewLookInEmailAndExports"));

            return additionalInfo;
        }

        /// <summary>
        /// Mutates the saved report's criteria dictionary in place, and only for one derived report
        /// type.
        /// </summary>
        private static void EnrichLicensingTabularExportCriteria(SavedReport savedRep)
        {
            if (savedRep?.criteria == null)
                return;

            // Only applies to the Tabular License Count report
            if (!string.Equals(savedRep.reportderivedtype_guid.ToString(),
                               "8FB8E891-4421-4EA3-BF10-1C10833978A9",
                               StringComparison.OrdinalIgnoreCase))
                return;

            // Licensed units and product version are added for every saved report of this type;
            // SQL Server version is added only for the saved report matched below.
            LicensedUnitsCriteria.AddLicensedUnitsToQueryCriteriaItem(savedRep.criteria);
            SelrifenApplicationVersionCriteria.AddSelrifenProductVersionToQueryCriteriaItem(savedRep.criteria);

            // Only add SQL Server version for the master–detail SQL Server tabular rollup
            if (savedRep.savedreport_guid != Guid.Empty &&
                savedRep.savedreport_guid == new Guid("12DC9BCF-BDE1-4EE1-8D46-7907771868CB"))
            {
                SQLServerVersionCriteria.AddSQLServerVersionCriteriaItem(savedRep.criteria);
            }
        }

        /// <summary>
        /// Closes a usage row opened by GetAdditionalInfoExportReport. Id 0 means no row was opened
        /// and is ignored, and any failure is logged and swallowed so the export result is
        /// unaffected.
        /// </summary>
        public static void SetReportDataMetricsEndTime(int reportDataMetricsId)
        {
            try
            {
                if (reportDataMetricsId != 0)
                {
                    ReportExecutionDataBLL.SetReportDataEntryEndTime(reportDataMetricsId, DateTime.UtcNow);
                }
            }
            catch (Exception e)
            {
                Log.Error($"SetReportDataEntryEndTime failed to set Report Usage end time with exception: {e.Message}");
            }
        }

        /// <summary>
        /// Parses text as hexadecimal: "1A" gives 26 and "FFFFFFFF" gives -1. "0x1A", null and
        /// empty text give null, because HexNumber does not accept the 0x prefix.
        /// </summary>
        private static int? TryParseHexToInt(string hexString)
        {
            if (int.TryParse(hexString, NumberStyles.HexNumber, null, out int intValue))
            {
                return intValue;
            }
            // Return null if parsing fails
            return null;
        }

        /// <summary>
        /// Builds one lookup list per criteria key; a key whose lookup fails is logged and left out
        /// instead of aborting the whole export.
        /// </summary>
        public static Dictionary<string, List<LookupItem>> GetLookupItemsList(Dictionary<string, QueryCriteriaItem> criteria)
        {
            var lookupItemsList = new Dictionary<string, List<LookupItem>>();
            foreach (KeyValuePair<string, QueryCriteriaItem> kvp in criteria)
            {
                try
                {
                    // The two fixed-color error-set keys get no lookup list.
                    if (kvp.Key != "ErrorSet_AlwaysGreen" && kvp.Key != "ErrorSet_AlwaysRed")
                    {
                        // Dictionary.Add cannot meet a duplicate here because the keys come from
                        // another dictionary.
                        lookupItemsList.Add(kvp.Key, CriteriaMetadataBLL.GetCriteriaLookupItems(kvp.Key, kvp.Value.Qualifier, string.Empty, null, null, true));
                    }
                }
                catch (Exception exc)
                {
                    Log.Error("ReportBLL -> GetLookupItemsList - failed to get GetCriteriaLookupItems for " + kvp.Key + ": " + exc.Message);
                }
            }
            return lookupItemsList;
        }

        /// <summary>
        /// Keys that have no stored criteria metadata are skipped silently, so the result can be
        /// shorter than the input.
        /// </summary>
        public static List<CriteriaMetadata> getCriteriaMetadataList(Dictionary<string, QueryCriteriaItem> criteria)
        {
            var criteriaMetadataList = new List<CriteriaMetadata>();
            foreach (KeyValuePair<string, QueryCriteriaItem> kvp in criteria)
            {
                CriteriaMetadata criteriaMetadata = CriteriaMetadataDAL.Instance.GetCriteriaByName(kvp.Key);
                if (criteriaMetadata != null)
                {
                    criteriaMetadataList.Add(criteriaMetadata);
                }
            }
            return criteriaMetadataList;
        }

        public static Dictionary<string, QueryCriteriaItem> removeCriteriaToNotShowOnReport(Dictionary<string, QueryCriteriaItem> criteria)
        {
            // Null input returns null. Keys are matched exactly and case-sensitively against the
            // exclusion list, and the result is a new dictionary that shares the original values.
            return criteria?.Where(kvp => !ExcludedCriteriasToReport.Contains(kvp.Key)).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
        }

        /// <summary>
        /// Criteria names hidden from exported reports; entries must match criteria keys exactly,
        /// including case and spaces such as "Anomaly Type".
        /// </summary>
        public static readonly List<string> ExcludedCriteriasToReport = new List<string>()
                    {
                        "alert_id",
                        "BackupTrendsUnits",
                        "BarReportStyles",
                        "CanonicalLevels",
                        "CacheGuid",
                        "DateRangeType",
                        "DisallowedReports",
                        "DurationDays",
                        "DurationHours",
                        "EndBackupDay",
                        "FromBackupDay",
                        "FromDatetime",
                        "FromDateWithoutTime",
                        "GroupBy",
                        "IncludeErrorCodes",
                        "PersonalizationSid",
                        "Role",
                        "ShowUnzonedClients",
                        "Sid",
                        "StartBackupDay",
                        "TextBoxCriteria",
                        "TimeZone",
                        "ToBackupDay",
                        "ToDatetime",
                        "ToDateWithoutTime",
                        "TrendsShow",
                        "UpdateTypes",
                        "UserSid",
                        "ViewState",
                        "ViewStateDetail",
                        "WithoutBackupDayShifting",
                        "ZUserId",
                        "ErrorSet_UseGlobalDefault",
                        "IncludeIgnoredItems",
                        "ZeroBytes",
                        "TimeEnable",
                        "CountMissingBackups",
                        "ClientFilter",
                        "ExcludeClientFilter",
                        "BackupGroupFilter",
                        "ExcludeBackupGroupFilter",
                        "TargetFilter",
                        "ExcludeTargetFilter",
                        "SplitZoneType",
                        "JobDate",
                        "backup_id",
                        "IncludeJobMessages",
                        "IncludeZoneType",
                        "IncludeSlaProfiles",
                        "AssetFilter",
                        "ServerFilter",
                        "IncludeZoneColumn",
                        "IncludeIgnoredClients",
                        "CMDBCoverage",
                        "CmdbProtectedAssetReport",
                        "IncludeSlaImpacted",
                        "IncludeMediaVolumes",
                        "IncludeVMachines",
                        "IncludeTicketIdentifiers",
                        "IncludeAnnotationDetails",
                        "IncludeBackuplogExtension",
                        "DisplayInBackupServerTime",
                        "DpmRpReport",
                        "NoAttemptAsFailure",
                        "PartialsAsSuccess",
                        "ShowAllTargets",
                        "AnyFailures",
                        "IncludeDisregardedInventory",
                        "IncludeZone",
                        "ParentReport",
                        "VmId",
                        "IncludeInactiveIncidents",
                        "IncludeDisabledCollections",
                        "IncludeDisabledSchedules",
                        "ScheduleFilter",
                        "DcsFilter",
                        "NameFilter",
                        "FqNameFilter",
                        "DescriptionFilter",
                        "RuleNameFilter",
                        "DurationLimit",
                        "UseLegacyIncidentsReport",
                        "ShowServerPropertyReport",
                        "DefaultMc",
                        "IsVeeamPolicyAudit",
                        "IsTabular",
                        "InProgressJobs",
                        "DPMShowDaysWithNoRPasFailure",
                        "ProductId",
                        "serverversion",
                        "hostnode_id",
                        "JobLocalDate",
                        "SeriesName",
                        "Anomaly Type",
                        "IncludeAll",
                        "LicensedUnits",
                        "IsSecurityModuleEnabled",
                        "HighlightColumn",
                        "HighlightCssClass"
                    };

        /// <summary>
        /// Resolves the caller's most privileged role from the identity and lists the dashboard's
        /// reports for that role.
        /// </summary>
        public static List<Report> GetReportListByDashboardName(string name, WindowsIdentity securityContext)
        {
            var role = GroupBLL.GetMostPrivilegedRoleForCurrentUser(securityContext);
            return ReportDAL.Instance.GetReportListByDashboardName(name, role);
        }

        public static List<Report> GetReportDerivedTypes()
        {
            return ReportDAL.Instance.GetReportDerivedTypes();
        }

        public static Report GetReportByGUID(Guid reportGUID)
        {
            return ReportDAL.Instance.GetReportByGUID(reportGUID);
        }

        /// <summary>
        /// Creates a processor for this call only and returns its groups; nothing is cached in this
        /// class.
        /// </summary>
        public static ReportGroups GetCachedReportGroups(Guid reportGUID, Dictionary<string, QueryCriteriaItem> criteria, bool unzonedClientsVisible, Entities.Reports.ReportSecurityContext rsc, WindowsIdentity personalizationSecurityContext)
        {
            ReportDataProcessor rdp = new ReportDataProcessor(reportGUID, criteria, unzonedClientsVisible, rsc, personalizationSecurityContext);

            return rdp.GetGroups();
        }

        public static List<int> GetCachedReportAnnotations(Guid cacheGuid)
        {
            return ReportDAL.Instance.GetCachedReportAnnotations(cacheGuid);
        }

        public static Dictionary<int, string> GetErrorSets()
        {
            return ReportDAL.Instance.GetErrorSets();
        }

        public static List<string> GetCachedReportSlaImpacts(Guid cacheGuid)
        {
            return ReportDAL.Instance.GetCachedReportSlaImpacts(cacheGuid);
        }

        public static ReportData GetData(Guid reportGUID, AutoResetEvent cancelEvent, Dictionary<string, QueryCriteriaItem> criteria, bool unzonedClientsVisible, Entities.Reports.ReportSecurityContext rsc, WindowsIdentity personalizationSecurityContext, ChartOptions chartOptions = null)
        {
            ReportDataProcessor rdp = new ReportDataProcessor(reportGUID, criteria, unzonedClientsVisible, rsc, personalizationSecurityContext);
            // The processor always receives a non-null cancel event, even when the caller has
            // none.
            if (cancelEvent == null)
            {
                cancelEvent = new AutoResetEvent(false);
            }
            rdp._cancelEvent = cancelEvent;

            return rdp.GetData(null, false, chartOptions);
        }

        /// <summary>
        /// Streams report data for one operation, recording usage only for run and scheduled
        /// requests, and records the last accessed report for Restricted Users.
        /// </summary>
        public static async Task<Stream> GetReportDataStreamAsync(Guid reportGuid, Dictionary<string, QueryCriteriaItem> criteria, Guid operationGuid, bool unzonedClientsVisible, Entities.Reports.ReportSecurityContext rsc, WindowsIdentity identity, EReportDataActionType requestor, string[] savedReport, string reportInterfacePostfix = null)
        {
            bool addReportDataEntry = false;
            int id = 0; // used to call the db method to update the end_time column for that corresponding report

            try
            {
                // Only GenerateScheduledReport and RunReport open a usage row; exports and other
                // actions produce the stream without one.
                if (requestor.Equals(EReportDataActionType.GenerateScheduledReport))
                {
                    addReportDataEntry = true;
                }
                else if (requestor.Equals(EReportDataActionType.RunReport))
                {
                    addReportDataEntry = true;
                }

                if (addReportDataEntry)
                {
                    ReportExecutionData reportData = new ReportExecutionData();
                    // Dates are removed before hashing, so repeated runs of a saved report over
                    // different time windows reuse one criteria row.
                    SavedReportCriteria reportCriteria = CheckCriteria(PrepareCriteria(criteria), savedReport);
                    // This path uses the effective user SID, unlike the export path, which prefers
                    // the logical SID.
                    reportData.User = CallerIdentity.GetEffectiveUserSid();
                    reportData.CriteriaId = reportCriteria.CriteriaId;
                    reportData.DerivedReportGuid = reportGuid;
                    reportData.OperationGuid = operationGuid;
                    reportData.StartTime = DateTime.UtcNow;
                    reportData.ActionType = requestor;
                    // Any failure while building or inserting the row is caught below, leaving id
                    // at 0 so no end time is written.
                    id = ReportExecutionDataBLL.AddReportDataEntry(reportData);
                }
            }
            catch (Exception e)
            {
                Log.Error($"AddReportDataEntry failed to add Report Usage entry with exception: {e.Message}");
            }

            ReportDataProcessor rdp = new ReportDataProcessor(reportGuid, criteria, unzonedClientsVisible, rsc, identity, reportInterfacePostfix);

            // The stream is produced even if usage recording failed above.
            Stream reportStream = await rdp.GetReportDataStreamAsync(operationGuid);
            try
            {
                // The end time is written only after the stream has been obtained, so the row
                // covers the whole data fetch.
                if (addReportDataEntry && id != 0)
                {
                    ReportExecutionDataBLL.SetReportDataEntryEndTime(id, DateTime.UtcNow);
                }
            }
            catch (Exception e)
            {
                Log.Error($"SetReportDataEntryEndTime failed to set Report Usage end time with exception: {e.Message}");
            }

            string role = GroupBLL.GetMostPrivilegedRoleForCurrentUser(identity);
            // Only Restricted Users have their last accessed report GUID updated.
            if (role == "Restricted User")
            {
                GroupBLL.UpdateUserLastAccessedReportGuid(CallerIdentity.GetEffectiveUserSid(), reportGuid);
            }
            return reportStream;
        }

        public static Dictionary<string, QueryCriteriaItem> GetReportCriteriaDates(Guid reportGUID, AutoResetEvent cancelEvent, Dictionary<string, QueryCriteriaItem> criteria, bool unzonedClientsVisible, Entities.Reports.ReportSecurityContext rsc, WindowsIdentity personalizationSecurityContext)
        {
            // Processor construction is what determines the dates; this method returns only the
            // From and To datetime items the processor holds afterwards.
            ReportDataProcessor rdp = new ReportDataProcessor(reportGUID, criteria, unzonedClientsVisible, rsc, personalizationSecurityContext);
            if (cancelEvent == null)
            {
                cancelEvent = new AutoResetEvent(false);
            }
            rdp._cancelEvent = cancelEvent;
            var result = new Dictionary<string, QueryCriteriaItem>();
            if (rdp?._criteria != null)
            {
                if (rdp._criteria.ContainsKey("FromDatetime")) result.Add("FromDatetime", rdp._criteria["FromDatetime"]);
                if (rdp._criteria.ContainsKey("ToDatetime")) result.Add("ToDatetime", rdp._criteria["ToDatetime"]);
            }
            return result;
        }

        public static string PrepareCriteria(Dictionary<string, QueryCriteriaItem> criteria)
        {
            // A shallow copy is taken so the caller's dictionary keeps its date entries; null
            // criteria throws from ToDictionary.
            Dictionary<string, QueryCriteriaItem> workingCopy = criteria.ToDictionary(entry => entry.Key, entry => entry.Value);
            if (workingCopy.ContainsKey("FromDatetime"))
            {
                workingCopy.Remove("FromDatetime");
            }
            if (workingCopy.ContainsKey("ToDatetime"))
            {
                workingCopy.Remove("ToDatetime");
            }
            return RuleCriteriaBLL.CriteriaToXML(workingCopy);
        }

        /// <summary>
        /// Finds or creates the stored criteria row for a criteria XML plus saved-report id and
        /// name, identified by the hash of their concatenation.
        /// </summary>
        public static SavedReportCriteria CheckCriteria(string criteria, string[] savedReportIDandName)
        {
            var id = "0";
            var name = "";
            // Id and name are read only when exactly two elements are given; otherwise they
            // default to "0" and "", as they also do for an empty id or null name.
            if (savedReportIDandName != null && savedReportIDandName.Length == 2)
            {
                id = string.IsNullOrEmpty(savedReportIDandName[0]) ? "0" : savedReportIDandName[0];
                name = savedReportIDandName[1] == null ? "" : savedReportIDandName[1];
            }
            // For example, id "42", name "Weekly" and criteria "<c/>" concatenate to
            // "42Weekly<c/>" before hashing.
            var _criteria = $"{id}{name}{criteria}";
            String hashString = HashCriteria(_criteria);
            SavedReportCriteria reportCriteria = SavedReportCriteriaDAL.Instance.GetSavedReportCriteriaByHash(hashString);
            // A hash that is not found creates a new row, and the id returned by the insert
            // becomes CriteriaId.
            if (reportCriteria == null)
            {
                reportCriteria = new SavedReportCriteria
                {
                    CriteriaHash = hashString,
                    CriteriaXML = criteria,
                    SavedReportName = name
                };
                reportCriteria.CriteriaId = BLL.ProductMetrics.SavedReportCriteriaBLL.AddSavedReportCriteria(reportCriteria);
            }
            return reportCriteria;
        }


        /// <summary>
        /// Builds the rollup zip without criteria pages and returns it directly instead of mailing
        /// it.
        /// </summary>
        public static System.IO.Stream ExportLicenseAndUsageRollup(string filetypes, ReportSecurityContext securityContext, WindowsIdentity identity, ServiceSecurityContext serviceContext, AdditionalInfoExportReport additionalInfo)
        {
            return GenerateLicenseAndUsageRollup(filetypes, securityContext, identity, serviceContext, false, additionalInfo);
        }

        public static void EmailLicenseAndUsageRollup(string attachments, string addresses, bool includeCriteria, bool includeReportDescription, ReportSecurityContext securityContext, WindowsIdentity identity, ServiceSecurityContext serviceContext, string subject, string messageBody, AdditionalInfoExportReport additionalInfo)
        {
            var companyName = additionalInfo.companyName;
            string defaultSubject = "License Count and Metrics Rollup for " + companyName;
            // An empty or null subject is replaced by "License Count and Metrics Rollup for "
            // followed by the company name.
            subject = string.IsNullOrEmpty(subject) ? defaultSubject : subject;

            string filetypes = attachments;
            // A substring test on the attachment list chooses the mode: "pdf,csv" mails the single
            // saved report, while "mru,csv" builds and mails the rollup zip.
            if (!filetypes.Contains("mru"))
            {
                // This is the same saved-report GUID that EnrichLicensingTabularExportCriteria
                // checks before adding SQL Server version criteria.
                SavedReport reportSingle = SavedReportBLL.GetSavedReportByGuid(new Guid("12DC9BCF-BDE1-4EE1-8D46-7907771868CB"), null);
                LicensedUnitsCriteria.AddLicensedUnitsToQueryCriteriaItem(reportSingle.criteria);
                SQLServerVersionCriteria.AddSQLServerVersionCriteriaItem(reportSingle.criteria);
                SelrifenApplicationVersionCriteria.AddSelrifenProductVersionToQueryCriteriaItem(reportSingle.criteria);
                // Addresses may be separated by commas or semicolons. An empty segment, such as
                // one left by a trailing separator, is dropped.
                Entities.EmailMessage message = new Entities.EmailMessage(reportSingle.savedreport_name, subject, messageBody, attachments, false, addresses.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries));
                // The enriched criteria are passed to the mailer along with the saved report's
                // description and the zip size limit.
                MailingBLL.MailReportDetailed(reportSingle.reportderivedtype_guid, reportSingle.criteria, message, includeCriteria, includeReportDescription, reportSingle.savedreport_description, securityContext, identity, false, -1, EReportDataActionType.GenerateEmailAttachment, serviceContext, EZipEmailFileLimits.Over_5000_MB);
            }
            else
            {
                MailMessage mailMessage = new MailMessage();

                foreach (string toAddress in addresses.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // MailAddressCollection.Add parses each address and throws on a malformed one.
                    mailMessage.To.Add(toAddress);
                }
                // The rollup zip is built before the sender is validated, so a bad sender still
                // pays for the full rollup.
                MemoryStream rollupReportStream = GenerateLicenseAndUsageRollup(attachments, securityContext, identity, serviceContext, includeCriteria, additionalInfo);
                System.Net.Mime.ContentType contentType = new System.Net.Mime.ContentType();
                contentType.MediaType = "application/zip";
                string fileName = "{0}_Usage_Statistics_&_License_Report_{1}.zip";
                // The file name uses local time in MMddyyyy_HHmmssfff form, so names sort within a
                // year and differ down to milliseconds.
                string date = DateTime.Now.ToString("MMddyyyy_HHmmssfff");
                var dbVersion = additionalInfo.dbVersion;
                mailMessage.Attachments.Add(new System.Net.Mail.Attachment(rollupReportStream, string.Format(fileName, companyName, date), contentType.MediaType));
                try
                {
                    var smtpMailAccount = additionalInfo.emailFromEmail;
                    var smtpMailDisplayName = additionalInfo.emailFromName;
                    // A null or empty sender raises an ArgumentException, which is logged and
                    // rethrown. A malformed address raises a FormatException, which is not caught
                    // here.
                    mailMessage.From = new MailAddress(smtpMailAccount, smtpMailDisplayName, System.Text.Encoding.UTF8);
                }
                catch (System.ArgumentException exc)
                {
                    Log.Error($"EmailLicenseAndUsageRollup failed because Sender credentials have not been properly configured in Email settings. Exception details: {exc.Message}");
                    throw;
                }
                mailMessage.Subject = subject;
                // The body always ends with the default subject line and the database schema
                // version, whatever body the caller supplied.
                mailMessage.Body = messageBody + "\n" + defaultSubject + ".\nCurrent DB Schema version: " + dbVersion;
                mailMessage.SubjectEncoding = System.Text.Encoding.UTF8;
                MailingBLL.MailLicenseCountAndMetricsRollup(mailMessage);
            }
        }

        /// <summary>
        /// Builds an in-memory zip that holds one CSV per rollup report, plus a PDF license count
        /// when any licensing report exists.
        /// </summary>
        public static MemoryStream GenerateLicenseAndUsageRollup(string attachments, ReportSecurityContext securityContext, WindowsIdentity identity, ServiceSecurityContext serviceContext, bool includeCriteria, AdditionalInfoExportReport additionalInfo)
        {
            var companyName = additionalInfo.companyName;
            // USAGE STATS REPORTS
            ReportDAL.RollupMetricsData();

            // COLLECT populated from .CSV files and/or .Rdlc
            Dictionary<string, Stream> rollupReports = new Dictionary<string, Stream>();
            // Maps each rollup report name to its derived report type id, which drives the loop
            // below.
            Dictionary<string, int> allRollupReports = DAL.ReportDAL.ReportDAL.GetUsageRollupReportInfo();

            // LICENSE STATS REPORTS
            Stream licenseStream = null;
            foreach (KeyValuePair<string, int> rollupReport in allRollupReports)
            {
                // Each rollup report is exported through a temporary saved report with an empty
                // GUID and empty criteria.
                SavedReport savedRep = new SavedReport
                {
                    savedreport_guid = default(Guid),
                    savedreport_name = rollupReport.Key,
                    criteria = new Dictionary<string, QueryCriteriaItem>(),
                    reportderivedtype_id = rollupReport.Value
                };
                savedRep.includeCriteria = includeCriteria;
                // Reports are treated as licensing reports by name, and only those receive the
                // licensing criteria items.
                if (IsLicenseReport(rollupReport.Key))
                {
                    LicensedUnitsCriteria.AddLicensedUnitsToQueryCriteriaItem(savedRep.criteria);
                    LicensedUnitsCriteria.AddLicensedStorageTBToQueryCriteriaItem(savedRep.criteria);
                    SQLServerVersionCriteria.AddSQLServerVersionCriteriaItem(savedRep.criteria);
                    SelrifenApplicationVersionCriteria.AddSelrifenProductVersionToQueryCriteriaItem(savedRep.criteria);
                }

                // Each call opens a usage row with loadReportData true; the row is closed at the
                // end of this iteration.
                AdditionalInfoExportReport additionalInfoExportReport = GetAdditionalInfoExportReport(savedRep, identity, securityContext, false, EReportDataActionType.GenerateEmailAttachment, true, serviceContext);
                if (IsLicenseReport(rollupReport.Key))
                {
                    // License CSV is produced only when the attachment list contains "csv"; the
                    // PDF below is produced regardless.
                    if (attachments.Contains("csv"))
                    {
                        // Currently will produce in either PDF or CSV
                        System.IO.Stream reportStreamCSV = Export.ExportMetricsRollupReport(savedRep, "csv", additionalInfoExportReport);
                        // Dictionary keys must be unique; a second licensing report that also
                        // exports CSV would produce the same name and make Add throw.
                        rollupReports.Add(string.Format("{0} License Count", companyName) + ".csv", reportStreamCSV);
                    }
                    // SavedReport is a class here, so savedRepPDF is the same object and sees the
                    // GUID assignment on the next line.
                    SavedReport savedRepPDF = savedRep;
                    savedRep.reportderivedtype_guid = new Guid("8FB8E891-4421-4EA3-BF10-1C10833978A9");
                    var exporter = ReportExporter.Create(new SavedReport[] { savedRepPDF }, "pdf", (SQLiteConnection)null, additionalInfoExportReport, EReportDataActionType.GenerateEmailAttachment, false, null, null);
                    // licenseStream is replaced on each licensing report, so only the last one's
                    // PDF goes into the zip.
                    licenseStream = exporter.Export((ServiceSecurityContext)null);
                }
                else
                {
                    // Non-licensing reports are always exported as CSV, whatever the attachment
                    // list says.
                    System.IO.Stream reportStreamCSV = Export.ExportMetricsRollupReport(savedRep, "csv", additionalInfoExportReport);
                    rollupReports.Add(rollupReport.Key + ".csv", reportStreamCSV);
                }

                SetReportDataMetricsEndTime(additionalInfoExportReport.reportDataMetricsId);
            }


            // ADD REPORTS TO STREAM
            using (Stream rollupReportStreamCSV = new MemoryStream())
            {
                // leaveOpen is true so the memory stream survives the archive's disposal, which
                // writes the zip directory; the stream is read only after this block ends.
                using (System.IO.Compression.ZipArchive archive = new System.IO.Compression.ZipArchive(rollupReportStreamCSV, System.IO.Compression.ZipArchiveMode.Create, true))
                {
                    foreach (KeyValuePair<string, Stream> kvp in rollupReports)
                    {
                        var entry = archive.CreateEntry(kvp.Key, System.IO.Compression.CompressionLevel.Optimal);
                        using (Stream entryStream = entry.Open())
                        {
                            using (StreamWriter writer = new StreamWriter(entryStream))
                            {
                                // CSV content is read as text and written back through a
                                // StreamWriter, so it is re-encoded rather than copied byte for
                                // byte.
                                StreamReader reader = new StreamReader(kvp.Value);
                                var csvFileContent = reader.ReadToEnd();
                                writer.Write(csvFileContent);
                            }
                        }
                    }
                    if (licenseStream != null)
                    {
                        // The PDF entry uses the default compression level, unlike the CSV
                        // entries, which request Optimal.
                        var entryPdf = archive.CreateEntry(string.Format("{0} License Count.pdf", companyName));
                        using (Stream entryStream = entryPdf.Open())
                        {
                            using (BinaryWriter writer = new BinaryWriter(entryStream))
                            {
                                BinaryReader pdfReader = new BinaryReader(licenseStream);
                                MemoryStream pdfStream = new MemoryStream();
                                // Copies from licenseStream's current position, so the exporter is
                                // expected to return the stream positioned at its start.
                                licenseStream.CopyTo(pdfStream);
                                writer.Write(pdfStream.ToArray());
                            }
                        }
                    }
                }
                // A separate output stream is returned because the using block disposes
                // rollupReportStreamCSV on exit.
                MemoryStream outputRollupReportStream = new MemoryStream();
                rollupReportStreamCSV.Seek(0, SeekOrigin.Begin);
                rollupReportStreamCSV.CopyToAsync(outputRollupReportStream);
                outputRollupReportStream.Seek(0, SeekOrigin.Begin);
                return outputRollupReportStream;
            }
        }

        /// <summary>
        /// Produces a lowercase hex digest of the ASCII bytes of the text; the 16-byte MD5 result
        /// becomes 32 characters.
        /// </summary>
        public static string HashCriteria(string criteria)
        {
            byte[] input = System.Text.Encoding.ASCII.GetBytes(criteria);
            byte[] hash = ComputeHash(input);

            System.Text.StringBuilder sb = new System.Text.StringBuilder(hash.Length * 2);
            // The "x2" format pads each byte to two digits, so byte 0x0A becomes "0a".
            foreach (byte b in hash) sb.AppendFormat("{0:x2}", b);
            return sb.ToString();
        }

        private static bool IsLicenseReport(string reportName)
        {
            // The match is case-sensitive and anywhere in the name, so "Licensing Summary" matches
            // but "licensing summary" does not.
            return reportName.Contains("Licensing");
        }

        private static byte[] ComputeHash(byte[] input)
        {
            // Uses the BouncyCastle MD5 digest: all input is fed in one update and then finalised
            // into a 16-byte array.
            var digest = new Org.BouncyCastle.Crypto.Digests.MD5Digest();
            digest.BlockUpdate(input, 0, input.Length);
            var result = new byte[digest.GetDigestSize()];
            digest.DoFinal(result, 0);
            return result;
        }

        /// <summary>
        /// Returns the DAL's result for cancelling the operation with this GUID.
        /// </summary>
        public static bool CancelReport(Guid operationGuid)
        {
            return ReportDAL.Instance.CancelReport(operationGuid);
        }

        public static ReportData GetData(int derivedreport_id, Dictionary<string, QueryCriteriaItem> criteria, bool unzonedClientsVisible, ReportSecurityContext rsc, WindowsIdentity personalizationSecurityContext)
        {
            // This overload selects the report by derived type id, and unlike the GUID overload it
            // assigns no cancel event.
            ReportDataProcessor rdp = new ReportDataProcessor(derivedreport_id, criteria, unzonedClientsVisible, rsc, personalizationSecurityContext);
            return rdp.GetData(null, false);
        }

        public static DataSet TransformBarDataSet(DataSet dataset, Guid reportGuid, Dictionary<string, QueryCriteriaItem> criteria, bool unzonedClientsVisible, ReportSecurityContext rsc, WindowsIdentity identity)
        {
            ReportDataProcessor rdp = new ReportDataProcessor(reportGuid, criteria, unzonedClientsVisible, rsc, identity);
            // The supplied DataSet is passed into the processor with the second argument true, and
            // only the DataSet of the resulting ReportData is returned.
            return rdp.GetData(dataset, true).DataSet;
        }

        public static Report GetReportById(int reportId)
        {
            return ReportDAL.Instance.GetReportById(reportId);
        }

        public static int GetBaseTypeIdByDerivedType(int derivedtypeId)
        {
            return ReportDAL.Instance.GetBaseTypeIdByDerivedType(derivedtypeId);
        }

        public static Dictionary<string, QueryCriteriaItem> ProcessCriteria(Guid reportGUID, Dictionary<string, QueryCriteriaItem> criteria, bool unzonedClientsVisible, Entities.Reports.ReportSecurityContext rsc, WindowsIdentity personalizationSecurityContext)
        {
            // The returned reference is the dictionary passed in, so any change it carries comes
            // from constructing the processor.
            ReportDataProcessor rdp = new ReportDataProcessor(reportGUID, criteria, unzonedClientsVisible, rsc, personalizationSecurityContext);

            return criteria;
        }

        public static void SetCustomerViewForReporting(string customView)
        {
            var result = ReportDAL.Instance.SetCustomerViewForReporting(customView);
            // A non-zero DAL result is logged as an error and not thrown, so callers cannot detect
            // the failure.
            if (result != 0)
            {
                Log.Error("SetCustomerViewForReporting failed!");
            }
        }
    }
}
