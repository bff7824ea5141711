/*
 * Defines query criteria names that don't follow the usual naming pattern, and lazily builds
 * lookup tables that translate a criterion between its forms: datasource property names, criteria
 * names, "gc_Param" parameter names and Default* names. The string constants feed the tables, so a
 * table's key or value changes whenever its constant does. Each table property fills its
 * dictionary on first read, keeps it in a static field and returns that same instance afterwards.
 * Two string arrays close the class: the list names needing conversion to a delimited form, and
 * the subset delimited by new lines.
 */
using System.Collections.Generic;

namespace Common.Constants
{
    /// <summary>
    /// All members are static or const, so the class is used without an instance; the getters hand
    /// out their cached static dictionaries, so an entry added or removed by one caller is seen by
    /// every later caller in the process.
    /// </summary>
    public class IrregularQueryCriteria
    {
        // These are query criteria that didn't fit the "zQC + criteriaName" pattern
        // Backup Level
        public const string BackupLevels = "gc_qcBackupLevels";
        /// <summary>
        /// The constants come in two shapes: most are "gc_qc" list names, while Clients, JobGroups,
        /// Pricelists, Products, Servers and SlaProfiles hold id-style strings such as "client_id",
        /// and Search and SearchScope hold plain words.
        /// </summary>
        public const string BackupLevelNames = "gc_qcBackupLevelNames";
        public const string BCReportColumns = "gc_qcBCReportColumns";
        public const string ClientNames = "gc_qcClientNames";
        public const string ClientPriorities = "gc_qcClientPriorities";
        public const string ClientPriorityNames = "gc_qcClientPriorityNames";
        /// <summary>
        /// Backup clients to include in report results.
        /// </summary>
        public const string Clients = "client_id";
        public const string DeviceNames = "gc_qcDeviceNames";
        public const string JobGroups = "backupgroup_id";
        public const string JobGroupNames = "gc_qcJobGroupNames";
        public const string Levels = "gc_qcLevels";
        public const string LevelNames = "gc_qcLevelNames";
        /// <summary>
        /// The ids of any libraries to be included in report filtering.
        /// </summary>
        public const string Libraries = "gc_qcLibraries";
        /// <summary>
        /// The libraries entry in QueryCriteriaQCNames maps to the literal "library_id", not to
        /// this constant, so the two tables use different strings here.
        /// </summary>
        public const string LibraryNames = "gc_qcLibraryNames";
        public const string MediaNames = "gc_qcMediaNames";
        public const string MediaServers = "gc_qcMediaServers";
        public const string MediaServerNames = "gc_qcMediaServerNames";
        /// <summary>
        /// The Nbu and Tsm constants that follow appear in no dictionary in this class; they take
        /// part only as list names.
        /// </summary>
        public const string NbuPolicies = "gc_qcNbuPolicies";
        public const string NbuPolicyClients = "gc_qcNbuPolicyClients";
        public const string NbuPolicyNames = "gc_qcNbuPolicyNames";
        public const string NbuPolicySchedules = "gc_qcNbuPolicySchedules";
        public const string NbuPolicySLPs = "gc_qcNbuPolicySLPs";
        public const string NbuPolicyStorageGroups = "gc_qcNbuPolicyStorageGroups";
        public const string NbuPolicyStorageUnits = "gc_qcNbuPolicyStorageUnits";
        public const string NbuPolicyTypes = "gc_qcNbuPolicyTypes";
        public const string NegatedZones = "gc_qcNegatedZones";
        public const string NegatedZoneTypes = "gc_qcNegatedZoneTypes";
        public const string OwnerNames = "gc_qcOwnerNames";
        public const string Owners = "gc_qcOwners";
        /// <summary>
        /// The pricelist(s) to include when referencing the Billing smart table.
        /// </summary>
        public const string Pricelists = "pricelist_id";
        /// <summary>
        /// The backup product types to include in report results.
        /// </summary>
        public const string Products = "product_id";
        /// <summary>
        /// ProductNames holds "gc_qcProducts", while Products is "product_id"; gc_ParamProductNames
        /// in QueryCriteriaQCNames maps to a third string, "productnames".
        /// </summary>
        public const string ProductNames = "gc_qcProducts";
        /// <summary>
        /// Searched for in Billing Report filtering. 
        /// </summary>
        public const string Search = "search";
        /// <summary>
        /// Search and SearchScope are reused as the values for gc_ParamSearch and
        /// gc_ParamSearchScope, so renaming either string changes those mappings.
        /// </summary>
        public const string SearchScope = "searchscope";
        /// <summary>
        /// The backup servers to include in report results.
        /// </summary>
        public const string Servers = "server_id";
        public const string ServerNames = "gc_qcServerNames";
        /// <summary>
        /// The SLA profiles to use when generating a chart for an SLA trend report.
        /// </summary>
        public const string SlaProfiles = "slaprofile_id";
        public const string TsmPolicyAdminSchedules = "gc_qcTsmPolicyAdminSchedules";
        public const string TsmPolicyClientSchedules = "gc_qcTsmPolicyClientSchedules";
        public const string TsmPolicyDomains = "gc_qcTsmPolicyDomains";
        public const string TsmPolicyDomainNames = "gc_qcTsmPolicyDomainNames";
        public const string TsmPolicyMgmtClasses = "gc_qcTsmPolicyMgmtClasses";
        public const string TsmPolicyNodes = "gc_qcTsmPolicyNodes";
        public const string TsmPolicyOptionSets = "gc_qcTsmPolicyOptionSets";
        public const string UnassignedZoneTypes = "gc_qcUnassignedZoneTypes";
        /// <summary>
        /// Media units to be inlcuded in report filtering.
        /// </summary>
        public const string Zones = "gc_qcZones";
        public const string ZoneNames = "gc_qcZoneNames";
        public const string ZoneTypes = "gc_qcZoneTypes";

        // zQC = z + qCNames (some use query criteria caption names such as QCLevel which should be LevelID)
        private static Dictionary<string, string> zQCToQC;
        /// <summary>
        /// Maps datasource property names used for custom query criteria to the names used in the query criteria.
        /// </summary>
        public static Dictionary<string, string> ZQCToQC
        {
            // Builds the table only on first read: while the static field is null it creates and
            // fills a new dictionary, and every later read returns the stored one.
            get
            {
                if (zQCToQC == null)
                {
                    // Uses the default string comparer, so keys match case-sensitively:
                    // "client_id" is found, "Client_ID" is not.
                    zQCToQC = new Dictionary<string, string>();
                    // These ten pairs must stay the exact reverse of the ten in QCToZQC. For
                    // example, ZQCToQC["client_id"] gives "BackupClients", and
                    // QCToZQC["BackupClients"] gives back "client_id". Add throws on a duplicate
                    // key, so two constants sharing a value would make the first read fail.
                    zQCToQC.Add(IrregularQueryCriteria.BackupLevels, "BackupLevels");
                    // Keys come from the constants, so the key here is "client_id", while
                    // BackupLevels, Libraries, MediaServers and Zones give "gc_qc" keys; a lookup
                    // must use whichever form the constant holds.
                    zQCToQC.Add(IrregularQueryCriteria.Clients, "BackupClients");
                    zQCToQC.Add(IrregularQueryCriteria.JobGroups, "JobGroups");
                    zQCToQC.Add(IrregularQueryCriteria.Libraries, "MediaLibraries");
                    zQCToQC.Add(IrregularQueryCriteria.MediaServers, "MediaServers");
                    zQCToQC.Add(IrregularQueryCriteria.Pricelists, "PriceLists");
                    zQCToQC.Add(IrregularQueryCriteria.Products, "BackupProducts");
                    zQCToQC.Add(IrregularQueryCriteria.Servers, "BackupServers");
                    zQCToQC.Add(IrregularQueryCriteria.SlaProfiles, "SLAProfiles");
                    zQCToQC.Add(IrregularQueryCriteria.Zones, "Zones");
                }
                // Returns the shared instance itself, so callers see and affect the same
                // dictionary.
                return zQCToQC;
            }
        }

        /// <summary>
        /// Separate cache for the reverse table; it is built independently, so reading one table
        /// does not fill the other.
        /// </summary>
        private static Dictionary<string, string> qCToZQC;
        /// <summary>
        /// Inverse of ZQCToQC
        /// </summary>
        public static Dictionary<string, string> QCToZQC
        {
            get
            {
                // Same first-read pattern as ZQCToQC: filled once while null, then reused.
                if (qCToZQC == null)
                {
                    // Lists the same ten pairs as the forward table, ordered by criteria name
                    // instead; adding a criterion means adding it to both getters.
                    qCToZQC = new Dictionary<string, string>();
                    // The unqualified Clients here is the same constant as
                    // IrregularQueryCriteria.Clients, so both spellings resolve to "client_id".
                    qCToZQC.Add("BackupClients", Clients);
                    qCToZQC.Add("BackupLevels", BackupLevels);
                    qCToZQC.Add("BackupProducts", IrregularQueryCriteria.Products);
                    qCToZQC.Add("BackupServers", Servers);
                    qCToZQC.Add("JobGroups", JobGroups);
                    qCToZQC.Add("MediaLibraries", IrregularQueryCriteria.Libraries);
                    qCToZQC.Add("MediaServers", IrregularQueryCriteria.MediaServers);
                    qCToZQC.Add("PriceLists", IrregularQueryCriteria.Pricelists);
                    qCToZQC.Add("SLAProfiles", IrregularQueryCriteria.SlaProfiles);
                    qCToZQC.Add("Zones", IrregularQueryCriteria.Zones);
                }
                return qCToZQC;
            }
        }

        // Marker to fool the ability to re-create polymorphic structures from Java to .NET.
        // It is absolutely not a genuine value.
        public const string IsNegated = "##_N_O_T___I_N_##";

        /// <summary>
        /// Backing field for the gc_Param table; it stays null until the getter first runs.
        /// </summary>
        private static Dictionary<string, string> queryCriteriaQCNames;
        /// <summary>
        /// Contains the names used for query criteria.
        /// </summary>
        public static Dictionary<string, string> QueryCriteriaQCNames
        {
            get
            {
                if (queryCriteriaQCNames == null)
                {
                    // 100 is only a starting capacity; the dictionary grows if more entries are
                    // added.
                    queryCriteriaQCNames = new Dictionary<string, string>(100);
                    // Keys are "gc_Param" parameter names and values are criteria names. Most
                    // values are lowercase literals, but some keep mixed case, such as
                    // "CFOPercentChange" and "TrendsGroupBy"; they are stored exactly as written.
                    queryCriteriaQCNames.Add("gc_ParamAlwaysGreenMask", "alwaysgreenmask");
                    queryCriteriaQCNames.Add("gc_ParamAlwaysRedMask", "alwaysredmask");
                    queryCriteriaQCNames.Add("gc_ParamBCColumns", "backupclientcolumns");
                    queryCriteriaQCNames.Add("gc_ParamBCReportSortedColumn", "backupclientsortedcolumn");
                    queryCriteriaQCNames.Add("gc_ParamBillingReportType", "billingreporttype");
                    queryCriteriaQCNames.Add("gc_ParamBillingMask", "billingmask");
                    queryCriteriaQCNames.Add("gc_ParamBillingCriteria", "billingzerobytes");
                    queryCriteriaQCNames.Add("gc_ParamBillingUnexpiredReport", "calchargesfor");
                    queryCriteriaQCNames.Add("gc_ParamCalUnits", "reportcalunits");
                    queryCriteriaQCNames.Add("gc_ParamCFOPercentChange", "CFOPercentChange");
                    queryCriteriaQCNames.Add("gc_ParamChartLayoutStyle", "chartlayoutstyle");
                    queryCriteriaQCNames.Add("gc_ParamChartProps", "chartproperties");
                    queryCriteriaQCNames.Add("gc_ParamChartWidthHeight", "chartwidthheight");
                    // This value comes from a constant, so it is "client_id"; gc_ParamGroups,
                    // gc_ParamProducts, gc_ParamSearch, gc_ParamSearchScope, gc_ParamServers,
                    // gc_ParamSlaProfile and gc_ParamPricelist likewise take their values from
                    // constants.
                    queryCriteriaQCNames.Add("gc_ParamClients", Clients);
                    queryCriteriaQCNames.Add("gc_ParamDivisor", "divisor"); // Media Report 
                    queryCriteriaQCNames.Add("gc_ParamElementsToInclude", "ElementsToInclude"); // Trends
                    queryCriteriaQCNames.Add("gc_ParamFlexAutoTotal", "flexautototal");
                    queryCriteriaQCNames.Add("gc_ParamReportOutputFileType", "reportoutputfiletype");
                    queryCriteriaQCNames.Add("gc_ParamGroupBy", "groupby");
                    queryCriteriaQCNames.Add("gc_ParamGroups", IrregularQueryCriteria.JobGroups);
                    queryCriteriaQCNames.Add("gc_ParamHigherEndSpeed", "higherendspeed");
                    queryCriteriaQCNames.Add("gc_ParamIgnoreSeconds", "ignoreseconds");
                    queryCriteriaQCNames.Add("gc_ParamIgnoreUntil", "ignoreuntil");
                    queryCriteriaQCNames.Add("gc_ParamIncludeUncertainBytes", "includeuncertainbytes");
                    queryCriteriaQCNames.Add("gc_ParamIntervalCount", "numberofintervals"); // Trends
                    // Literal value: gc_ParamLevels maps to "level_id", not to the Levels constant
                    // "gc_qcLevels"; the libraries, media, media servers, owners and zones entries
                    // below also use literal id strings.
                    queryCriteriaQCNames.Add("gc_ParamLevels", "level_id");
                    queryCriteriaQCNames.Add("gc_ParamLevelNames", "canonicallevelname");
                    queryCriteriaQCNames.Add("gc_ParamLibraries", "library_id");
                    queryCriteriaQCNames.Add("gc_ParamLinesPerPage", "linesperpage");
                    queryCriteriaQCNames.Add("gc_ParamLoadReportType", "loadreporttype");
                    queryCriteriaQCNames.Add("gc_ParamLowerEndSpeed", "lowerendspeed");
                    queryCriteriaQCNames.Add("gc_ParamMaxTargetnameLength", "maxtargetlength");
                    queryCriteriaQCNames.Add("gc_ParamMedia", "media_id");
                    queryCriteriaQCNames.Add("gc_ParamMediaServers", "mediaserver_id");
                    queryCriteriaQCNames.Add("gc_ParamMediaUtilGroupBy", "mediautilgroupby");
                    // Key text is matched exactly, so lookups must use it as spelled, with
                    // "gc_Params" here and "gc_ParamSfSf" in gc_ParamSfSfHighlightVisited further
                    // down.
                    queryCriteriaQCNames.Add("gc_ParamsMetricMeasured", "MetricMeasured"); // Trends
                    queryCriteriaQCNames.Add("gc_ParamNormalized", "normalized");
                    queryCriteriaQCNames.Add("gc_ParamNumDays", "numberofdays"); // Trends
                    queryCriteriaQCNames.Add("gc_ParamOmitIgnoredItems", "omitignoreditems");
                    queryCriteriaQCNames.Add("gc_ParamOmitInactiveItemAge", "OmitInactiveItemAge");
                    queryCriteriaQCNames.Add("gc_ParamOmitServerErrors", "itservererrors");
                    queryCriteriaQCNames.Add("gc_ParamOrphanDisplayMode", "orphanDisplayMode");
                    queryCriteriaQCNames.Add("gc_ParamOwners", "owner_id");
                    queryCriteriaQCNames.Add("gc_ParamPriorities", "priority");
                    queryCriteriaQCNames.Add("gc_ParamProducts", IrregularQueryCriteria.Products);
                    queryCriteriaQCNames.Add("gc_ParamRsHiddenReports", "rshiddenreports");
                    queryCriteriaQCNames.Add("gc_ParamSearch", IrregularQueryCriteria.Search);
                    queryCriteriaQCNames.Add("gc_ParamSearchScope", IrregularQueryCriteria.SearchScope);
                    queryCriteriaQCNames.Add("gc_ParamSecondsPerInterval", "secondsperinterval");
                    queryCriteriaQCNames.Add("gc_ParamSelectByGroupDate", "selectbygroupdate");
                    queryCriteriaQCNames.Add("gc_ParamServers", IrregularQueryCriteria.Servers);
                    queryCriteriaQCNames.Add("gc_ParamSfDateOrderDesc", "sfdateorderdesc");
                    queryCriteriaQCNames.Add("gc_ParamSfDetailLevel", "sfdetaillevel");
                    queryCriteriaQCNames.Add("gc_ParamSfFailuresOnlyDays", "sffailuresonlydays");
                    queryCriteriaQCNames.Add("gc_ParamSfGroupBy", "sfgroupby");
                    queryCriteriaQCNames.Add("gc_ParamSfGroupBy2", "sfgroupby2");
                    queryCriteriaQCNames.Add("gc_ParamSfGroupBy3a", "sfgroupby3a");
                    queryCriteriaQCNames.Add("gc_ParamSfGroupBy3b", "sfgroupby3b");
                    queryCriteriaQCNames.Add("gc_ParamSfGroupBy3c", "sfgroupby3c");
                    queryCriteriaQCNames.Add("gc_ParamSfGroupBy1Caption", "sfgroupby1caption");
                    queryCriteriaQCNames.Add("gc_ParamSfGroupBy2Caption", "sfgroupby2caption");
                    queryCriteriaQCNames.Add("gc_ParamSfGroupBy3Caption", "sfgroupby3caption");
                    queryCriteriaQCNames.Add("gc_ParamSfHtmlTree", "sfhtmltree");
                    queryCriteriaQCNames.Add("gc_ParamSfIncludeInactiveItems", "sfincludeinactiveitems");
                    // This one line adds two entries, for gc_ParamSfIndicateOrangeStatus and
                    // gc_ParamSfNoDrillDown.
                    queryCriteriaQCNames.Add("gc_ParamSfIndicateOrangeStatus", "sfindicateorangestatus"); queryCriteriaQCNames.Add("gc_ParamSfNoDrillDown", "sfnodrilldown");
                    queryCriteriaQCNames.Add("gc_ParamSfOnlyNotifyOnError", "sfonlynotifyonerror");
                    queryCriteriaQCNames.Add("gc_ParamSfOnlyShowErrors", "sfonlyshowerrors");
                    queryCriteriaQCNames.Add("gc_ParamSfOnlyUseLastAttempt", "sfonlyuselastattmpt");
                    queryCriteriaQCNames.Add("gc_ParamSfOnlyUseBestAttempt", "sfonlyusebestattmpt");
                    queryCriteriaQCNames.Add("gc_ParamSfSfHighlightVisited", "sfhighlightvisited");
                    queryCriteriaQCNames.Add("gc_ParamSfDetailOmitServerMsgs", "sfdetailomitservermsgs");
                    queryCriteriaQCNames.Add("gc_ParamSfShowServerUpdateAge", "sfshowserverupdateage");
                    queryCriteriaQCNames.Add("gc_ParamSfRepeatDateHeading", "sfrepeatdateheading");
                    queryCriteriaQCNames.Add("gc_ParamSfTreatManualBackupAs", "sftreatmanualbackupas");
                    queryCriteriaQCNames.Add("gc_ParamSfZeroBytesOk", "sfzerobytesok");
                    queryCriteriaQCNames.Add("gc_ParamSlaShowFinal", "slashowfinalcompliance");
                    queryCriteriaQCNames.Add("gc_ParamSlaTrendsShowInitial", "slatrendsshowInitial");
                    queryCriteriaQCNames.Add("gc_ParamSlaTrendsShowFinal", "slatrendsshowfinal");
                    queryCriteriaQCNames.Add("gc_ParamSlaTrendsShowGoal", "slatrendsshowgoal");
                    queryCriteriaQCNames.Add("gc_ParamSlaTrendsShowIdeal", "slatrendsshowideal");
                    queryCriteriaQCNames.Add("gc_ParamSpeedOption", "speedoption");
                    queryCriteriaQCNames.Add("gc_ParamSummaryLevel", "summarylevel");
                    queryCriteriaQCNames.Add("gc_ParamTargets", "targetname");
                    queryCriteriaQCNames.Add("gc_ParamTargetNameIn", "targetnamein");
                    queryCriteriaQCNames.Add("gc_ParamTargetNameLike", "targetnamelike");
                    queryCriteriaQCNames.Add("gc_ParamTrendsGroupBy", "TrendsGroupBy");
                    queryCriteriaQCNames.Add("gc_ParamTsReportHours", "tsreporthours");
                    queryCriteriaQCNames.Add("gc_ParamTsErrorSensitivityMask", "tserrorsensitivitymask");
                    queryCriteriaQCNames.Add("gc_ParamTsOnlyConsiderLastAttempt", "tsonlyconsiderlastattempt");
                    queryCriteriaQCNames.Add("gc_ParamZones", "zone_id");
                    queryCriteriaQCNames.Add("gc_ParamZoneTypes", "zonetypes");
                    queryCriteriaQCNames.Add("gc_ParamNegatedZoneTypes", "negatedzonetypes");
                    queryCriteriaQCNames.Add("gc_ParamNegatedZones", "negatedzones");
                    queryCriteriaQCNames.Add("gc_ParamUnassignedZoneTypes", "unassignedzonetypes");
                    queryCriteriaQCNames.Add("gc_ParamAssignedZoneTypes", "assignedzonetypes");
                    // Singular keys that map to the same "slaprofile_id" and "pricelist_id"
                    // strings used as keys in ZQCToQC, so those strings link the two tables.
                    queryCriteriaQCNames.Add("gc_ParamSlaProfile", IrregularQueryCriteria.SlaProfiles);
                    queryCriteriaQCNames.Add("gc_ParamPricelist", IrregularQueryCriteria.Pricelists);
                    queryCriteriaQCNames.Add("gc_ParamProductNames", "productnames");
                }
                // Returns the shared cached dictionary, not a copy.
                return queryCriteriaQCNames;
            }
        }

        /// <summary>
        /// Backing field for the small table of Default* names, null until first read.
        /// </summary>
        private static Dictionary<string, string> queryCriteriaUserFriendlyNames;
        /// <summary>
        /// Contains the names used for query criteria.
        /// </summary>
        public static Dictionary<string, string> QueryCriteriaUserFriendlyNames
        {
            get
            {
                if (queryCriteriaUserFriendlyNames == null)
                {
                    // The capacity of 4 equals the four entries added below, so the table fills
                    // without resizing.
                    queryCriteriaUserFriendlyNames = new Dictionary<string, string>(4);
                    // Keys are Default* names and values are criteria names; "DefaultDUSid" maps
                    // to "hostnode_id", the same string as ServerProperties.DUSId.
                    queryCriteriaUserFriendlyNames.Add("DefaultStartDate", "reportstartdatetime");
                    queryCriteriaUserFriendlyNames.Add("DefaultEndDate", "reportenddatetime");
                    queryCriteriaUserFriendlyNames.Add("DefaultDUSid", "hostnode_id");
                    queryCriteriaUserFriendlyNames.Add("DefaultDateRangeType", "daterangetype");
                }
                return queryCriteriaUserFriendlyNames;
            }
        }

        // These are the query criteria lists that need a translation from some number of Query Criteria
        // into some delineator structure prescribed by storedproc gs_import_query_criteria  
        public static string[] QueryCriteriaLists = 
            new string[] {
                "gc_qcServers",
                "gc_qcClients",
                "gc_qcOwners",
                "gc_qcZones",
                "gc_qcJobGroups",
                "gc_qcClientPriorities",
                "gc_qcLevels",
                "gc_qcBackupLevels",
                "gc_qcProducts",
                "gc_qcMediaServers",
                "gc_qcLibraries",
                "gc_qcServerNames",
                "gc_qcClientNames",
                "gc_qcOwnerNames",
                "gc_qcZoneNames",
                "gc_qcJobGroupNames",
                "gc_qcClientPriorityNames",
                "gc_qcLevelNames",
                "gc_qcBackupLevelNames",
                "gc_qcMediaServerNames",
                "gc_qcLibraryNames",
                "gc_qcDeviceNames",
                "gc_qcMediaNames",
                "gc_qcBCReportColumns",
                "gc_qcSlaProfiles",
                "gc_qcPricelists",
                "gc_qcZoneTypes",
                "gc_qcNegatedZoneTypes",
                "gc_qcNegatedZones",
                "gc_qcUnassignedZoneTypes",
                "gc_qcBCReportColumns",

                "gc_qcNbuPolicies",
                "gc_qcNbuPolicyNames",
                "gc_qcNbuPolicyTypes",
                "gc_qcNbuPolicyClients",
                "gc_qcNbuPolicySchedules",
                "gc_qcNbuPolicyStorageUnits",
                "gc_qcNbuPolicyStorageGroups",
                "gc_qcNbuPolicySLPs",

                "gc_qcTsmPolicyDomains",
                "gc_qcTsmPolicyDomainNames",
                "gc_qcTsmPolicyClientSchedules",
                "gc_qcTsmPolicyAdminSchedules",
                "gc_qcTsmPolicyNodes",
                "gc_qcTsmPolicyMgmtClasses",
                "gc_qcTsmPolicyOptionSets"
            };

        // These Query Criteria lists are delimited with a "new line" rather than a ',' character
        public static string[] QueryCriteriaNewLines = new string[] { "gc_qcNbuPolicyTypes" };
    }
}
