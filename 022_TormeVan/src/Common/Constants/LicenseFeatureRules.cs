/*
 * Collects feature identifiers as string constants in a nested static class, reached as
 * LicenseFeatureRules.LicenseFeatureConstants.Name. Every value spells its identifier exactly,
 * except HealthCheck. C# identifiers cannot contain spaces and must be unique within a class, so
 * no two constants here share a value. Being const, each value is copied into calling assemblies
 * at compile time. Changing one therefore needs every assembly that uses it to be recompiled, or
 * those assemblies keep comparing against the old text.
 */
namespace TormeVan.Common.Constants
{
    /// <summary>
    /// Holds no members of its own; the nested class carries all the constants, so callers must
    /// name both levels.
    /// </summary>
    public static class LicenseFeatureRules
    {
        public static class LicenseFeatureConstants
        {
            /// <summary>
            /// These dashboard and anomaly keys sit outside any prefix group. The two anomaly
            /// entries differ only by the Chart suffix, so they are separate values and an equality
            /// match on one never matches the other.
            /// </summary>
            public const string HealthCheckDashboard = "HealthCheckDashboard";
            public const string NewDashboard = "NewDashboard";
            public const string BackupAnomalyDetectionChart = "BackupAnomalyDetectionChart";
            public const string BackupAnomalyDetection = "BackupAnomalyDetection";
            public const string AIMissedBackups = "AIMissedBackups";
            public const string KnowledgeAnnotations = "KnowledgeAnnotations";
            public const string AlertsReport = "AlertsReport";
            /// <summary>
            /// The value is "Health Check" with a space, unlike the identifier. Text compared
            /// against this constant must carry the space, and a string built from the identifier,
            /// for example with nameof, yields "HealthCheck" and will not match.
            /// </summary>
            public const string HealthCheck = "Health Check";
            public const string ExecutiveSummary = "ExecutiveSummary";
            public const string ExecutiveSummaryTabular = "ExecutiveSummaryTabular";
            public const string ExecutiveSummaryTrend = "ExecutiveSummaryTrend";
            /// <summary>
            /// Keys from here to HealthCheckRestoreFailures mostly share the HealthCheck prefix,
            /// with a few differently named keys interleaved. Position in the class means nothing
            /// to the compiler, so this grouping holds only in reading order.
            /// </summary>
            public const string HealthCheckBackupHealth = "HealthCheckBackupHealth";
            public const string HealthCheckBackupTrends = "HealthCheckBackupTrends";
            public const string HealthCheckRestoreHealth = "HealthCheckRestoreHealth";
            public const string HealthCheckRestoreActivity = "HealthCheckRestoreActivity";
            public const string HealthCheckJobTrends = "HealthCheckJobTrends";
            public const string HealthCheckInProgressTrends = "HealthCheckInProgressTrends";
            public const string HealthCheckInProgressJobs = "HealthCheckInProgressJobs";
            public const string HealthCheckBackupActivity = "HealthCheckBackupActivity";
            public const string ClientProtectionReport = "ClientProtectionReport";
            public const string AvamarGarbageCollection = "AvamarGarbageCollection";
            public const string HealthCheckImmutableEncryptedBackups = "HealthCheckImmutableEncryptedBackups";
            public const string HealthCheckBackupHealthTrends = "HealthCheckBackupHealthTrends";
            public const string HealthProtectedBytes = "HealthProtectedBytes";
            /// <summary>
            /// InTable and Trends variants are independent strings: HealthCheckBackupTrends and
            /// HealthCheckBackupTrendsInTable differ only by a suffix, so a set holding one does
            /// not contain the other under equality.
            /// </summary>
            public const string HealthCheckBackupTrendsInTable = "HealthCheckBackupTrendsInTable";
            public const string HealthCheckBackupDurationTrends = "HealthCheckBackupDurationTrends";
            public const string HealthCheckOrphans = "HealthCheckOrphans";
            public const string HealthCheckDPMRecoveryPointSummary = "HealthCheckDPMRecoveryPointSummary";
            public const string HealthCheckDPMRecoveryPointStatus = "HealthCheckDPMRecoveryPointStatus";
            public const string HealthCheckRestorePointFiles = "HealthCheckRestorePointFiles";
            public const string BackupByteVariance = "BackupByteVariance";
            public const string HealthCheckConsecutiveFailures = "HealthCheckConsecutiveFailures";
            public const string HealthCheckFailureTrends = "HealthCheckFailureTrends";
            public const string HealthCheckBackupFailures = "HealthCheckBackupFailures";
            public const string HealthCheckBackupErrorTrends = "HealthCheckBackupErrorTrends";
            public const string HealthCheckStrikes = "HealthCheckStrikes";
            public const string HealthCheckRestoreFailures = "HealthCheckRestoreFailures";
            /// <summary>
            /// The three Largest keys differ only in their final word. Under ordinal comparison,
            /// casing must match too: "largestclients" does not equal LargestClients.
            /// </summary>
            public const string LargestClients = "LargestClients";
            public const string LargestServers = "LargestServers";
            public const string LargestTargets = "LargestTargets";
            /// <summary>
            /// Storage begins a run of storage and occupancy keys reaching to
            /// StorageAnomalyDetection. Many come in pairs where a Tabular or InTable suffix marks
            /// a second value, for example DDCapacityByServer and DDCapacityByServerTabular.
            /// </summary>
            public const string Storage = "Storage";
            public const string StorageOccupancyTrends = "StorageOccupancyTrends";
            public const string StorageOccupancyTrendsInTable = "StorageOccupancyTrendsInTable";
            public const string StorageOccupancyTrendsDetails = "StorageOccupancyTrendsDetails";
            public const string PoolUtilizationTrends = "PoolUtilizationTrends";
            public const string StorageOccupancyServers = "StorageOccupancyServers";
            public const string StorageOccupancyClients = "StorageOccupancyClients";
            public const string StorageOccupancyCapacityForecasting = "StorageOccupancyCapacityForecasting";
            public const string StorageBackupMediaTrends = "StorageBackupMediaTrends";
            public const string StorageMostUsedVolumes = "StorageMostUsedVolumes";
            public const string StorageDriveUtilization = "StorageDriveUtilization";
            public const string StorageDedupCompression = "StorageDedupCompression";
            /// <summary>
            /// From here to the last TrendsTabular entry, several prefixes repeat a LineChart,
            /// Trends, TrendsTabular pattern. Each variant is its own constant, so a new prefix in
            /// that shape needs one constant per variant.
            /// </summary>
            public const string OccupancyLineChart = "OccupancyLineChart";
            public const string DDCapacityByServer = "DDCapacityByServer";
            public const string DDCapacityByServerTabular = "DDCapacityByServerTabular";
            public const string MtreeTrends = "MtreeTrends";
            public const string MtreeTrendsTabular = "MtreeTrendsTabular";
            public const string DdFileSystem = "DdFileSystem";
            public const string StoreOnceLineChart = "StoreOnceLineChart";
            public const string StoreOnceTrends = "StoreOnceTrends";
            public const string StoreOnceTrendsTabular = "StoreOnceTrendsTabular";
            public const string VASTCapacityByServer = "VASTCapacityByServer";
            public const string VASTCapacityByServerTabular = "VASTCapacityByServerTabular";
            public const string VASTLineChart = "VASTLineChart";
            public const string VASTTrends = "VASTTrends";
            public const string VASTTrendsTabular = "VASTTrendsTabular";
            /// <summary>
            /// Occupancy-prefixed keys pair a base entry with a Trends entry, for example
            /// OccupancyLog and OccupancyLogTrends. The Buckets and NewStorage keys follow a
            /// current, detail and trends triple.
            /// </summary>
            public const string OccupancySnapshots = "OccupancySnapshots";
            public const string CurrentBucketsUtilization = "CurrentBucketsUtilization";
            public const string BucketsUtilizationDetail = "BucketsUtilizationDetail";
            public const string BucketsUtilizationTrends = "BucketsUtilizationTrends";
            public const string OccupancyFilespaces = "OccupancyFilespaces";
            public const string OccupancyStoragePools = "OccupancyStoragePools";
            public const string OccupancyLicensing = "OccupancyLicensing";
            public const string OccupancyLicensingTrends = "OccupancyLicensingTrends";
            public const string OccupancyTapes = "OccupancyTapes";
            public const string OccupancyTapesTrends = "OccupancyTapesTrends";
            public const string OccupancyLog = "OccupancyLog";
            public const string OccupancyLogTrends = "OccupancyLogTrends";
            public const string OccupancyDBspace = "OccupancyDBspace";
            public const string OccupancyDBspaceTrends = "OccupancyDBspaceTrends";
            public const string OccupancyCohesityStorageDomains = "OccupancyCohesityStorageDomains";
            public const string NewStorageCurrentUtilization = "NewStorageCurrentUtilization";
            public const string NewStorageUtilizationDetail = "NewStorageUtilizationDetail";
            public const string NewStorageUtilizationTrends = "NewStorageUtilizationTrends";
            public const string StorageForecastingUtilizationTrends = "StorageForecastingUtilizationTrends";
            public const string VeeamBackupRepositories = "VeeamBackupRepositories";
            public const string CloudBackupStorageCost = "CloudBackupStorageCost";
            public const string StorageAnomalyDetectionChart = "StorageAnomalyDetectionChart";
            public const string StorageAnomalyDetection = "StorageAnomalyDetection";
            /// <summary>
            /// This key and those after it with the same prefix begin with a lowercase letter in
            /// both identifier and value, so ordinal comparisons need that exact casing.
            /// </summary>
            public const string vCenter = "vCenter";
            public const string vCenterVMTrends = "vCenterVMTrends";
            public const string vCenterVMBackupActivity = "vCenterVMBackupActivity";
            public const string vCenterVMBackupHealth = "vCenterVMBackupHealth";
            public const string vCenterVMBackupFailures = "vCenterVMBackupFailures";
            public const string vCenterVMRecoveryPoints = "vCenterVMRecoveryPoints";
            public const string vCenterWorstPerformingVMClients = "vCenterWorstPerformingVMClients";
            public const string vCenterTopDatastoreUsage = "vCenterTopDatastoreUsage";
            public const string vCenterVMDatastoreUsageTrends = "vCenterVMDatastoreUsageTrends";
            public const string vCenterDatastoreUsageTrendsDrillDown = "vCenterDatastoreUsageTrendsDrillDown";
            public const string vCenterVMConfiguration = "vCenterVMConfiguration";
            public const string vCenterVMConfigurationDetail = "vCenterVMConfigurationDetail";
            public const string vCenterVMwareEnvironment = "vCenterVMwareEnvironment";
            public const string vCenterVMProtectionAnalysis = "vCenterVMProtectionAnalysis";
            /// <summary>
            /// Policies starts a policy group. Several sub-keys put an uppercase abbreviation
            /// before Configuration or Clients, giving parallel configuration and clients pairs as
            /// distinct values.
            /// </summary>
            public const string Policies = "Policies";
            public const string PoliciesPolicyConfiguration = "PoliciesPolicyConfiguration";
            public const string PoliciesPolicyClients = "PoliciesPolicyClients";
            public const string PoliciesTSMConfiguration = "PoliciesTSMConfiguration";
            public const string PoliciesTSMClients = "PoliciesTSMClients";
            public const string PoliciesNBUConfiguration = "PoliciesNBUConfiguration";
            public const string PoliciesNBUClients = "PoliciesNBUClients";
            public const string PoliciesNBUSLPConfiguration = "PoliciesNBUSLPConfiguration";
            public const string PoliciesNBUSLP = "PoliciesNBUSLP";
            public const string PoliciesNBUSLPTrends = "PoliciesNBUSLPTrends";
            public const string PoliciesChangeAnalysis = "PoliciesChangeAnalysis";
            public const string BackupPolicyCompliance = "BackupPolicyCompliance";
            /// <summary>
            /// The bare SLA value is a prefix of the four keys after it. Code matching with
            /// StartsWith rather than equality would treat all five as one family, while equality
            /// keeps them apart.
            /// </summary>
            public const string SLA = "SLA";
            public const string SLAImpacts = "SLAImpacts";
            public const string SLAConfig = "SLAConfig";
            public const string SLATrends = "SLATrends";
            public const string SLAMetrics = "SLAMetrics";
            /// <summary>
            /// Disaster-recovery keys follow, ending with a protection-analysis key whose prefix
            /// differs from the rest of the group.
            /// </summary>
            public const string DisasterRecoveryAlerts = "DisasterRecoveryAlerts";
            public const string DisasterRecoveryEventHistory = "DisasterRecoveryEventHistory";
            public const string DisasterRecoveryReplicationSpans = "DisasterRecoveryReplicationSpans";
            public const string DisasterRecoveryVpgHistory = "DisasterRecoveryVpgHistory";
            public const string DisasterRecoveryVpgRpoHistory = "DisasterRecoveryVpgRpoHistory";
            public const string DisasterRecoveryWorstRpoTrends = "DisasterRecoveryWorstRpoTrends";
            public const string ZertoProtectionAnalysis = "ZertoProtectionAnalysis";
            /// <summary>
            /// Operations is a base key, and every key in this run through OperationsSupportTickets
            /// begins with it. The same prefix overlap arises as with SLA.
            /// </summary>
            public const string Operations = "Operations";
            public const string OperationsDataCollectionAlertActivity = "OperationsDataCollectionAlertActivity";
            public const string OperationsDataCollectionServers = "OperationsDataCollectionServers";
            public const string OperationsCloudDataCollectionSummary = "OperationsCloudDataCollectionSummary";
            public const string OperationsBackupServersProperties = "OperationsBackupServersProperties";
            public const string OperationsBackupClients = "OperationsBackupClients";
            public const string OperationsInstanceConfig = "OperationsInstanceConfig";
            public const string OperationsIncidentHistory = "OperationsIncidentHistory";
            public const string OperationsIncidentEvents = "OperationsIncidentEvents";
            public const string OperationsFailedIncidents = "OperationsFailedIncidents";
            public const string OperationsServerActivity = "OperationsServerActivity";
            public const string OperationsSchedules = "OperationsSchedules";
            public const string OperationsScheduledActions = "OperationsScheduledActions";
            public const string OperationsServerGroups = "OperationsServerGroups";
            public const string OperationsAlertConfig = "OperationsAlertConfig";
            public const string OperationsChargeback = "OperationsChargeback";
            public const string OperationsScheduledReportManagement = "OperationsScheduledReportManagement";
            public const string OperationsDataCollection = "OperationsDataCollection";
            public const string OperationsBackupServers = "OperationsBackupServers";
            public const string OperationsDCSManagement = "OperationsDCSManagement";
            public const string OperationsSupportTickets = "OperationsSupportTickets";
            /// <summary>
            /// AdminZones is a prefix of AdminZonesLegacy, so only exact equality tells them apart.
            /// LegacyBackupFailures sits among the Admin keys without the Admin prefix.
            /// </summary>
            public const string AdminZones = "AdminZones";
            public const string AdminZonesLegacy = "AdminZonesLegacy";
            public const string AdminTags = "AdminTags";
            public const string LegacyBackupFailures = "LegacyBackupFailures";
            public const string AdminCustomSQLDefinitions = "AdminCustomSQLDefinitions";
            public const string AdminRules = "AdminRules";
            public const string AdminRuleGroups = "AdminRuleGroups";
            public const string AdminPriceLists = "AdminPriceLists";
            public const string ProductMetricsReportUsage = "ProductMetricsReportUsage";
            public const string ProductMetricsRulesAudit = "ProductMetricsRulesAudit";
            public const string ProductMetricsHostPerformance = "ProductMetricsHostPerformance";
            public const string ProductMetricsDCSActivities = "ProductMetricsDCSActivities";
            public const string ProductMetricsSelrifenEventAudit = "ProductMetricsSelrifenEventAudit";
            /// <summary>
            /// Administration is spelled out, but it still begins with "Admin". A
            /// StartsWith("Admin") check therefore matches it along with the Admin-prefixed keys
            /// around it.
            /// </summary>
            public const string Administration = "Administration";
            public const string AdminGeneralSettings = "AdminGeneralSettings";
            public const string AdminUsers = "AdminUsers";
            public const string AdminLicenseMediaServers = "AdminLicenseMediaServers";
            public const string AdminSQLQueries = "AdminSQLQueries";
            public const string AdminLicenseCount = "AdminLicenseCount";
            public const string HealthCheckMaintenance = "HealthCheckMaintenance";
            public const string JobConfigurationPolicyMaintenance = "JobConfigurationPolicyMaintenance";
            public const string PelvevelMaintenanceJobs = "PelvevelMaintenanceJobs";
            public const string SystemEvents = "SystemEvents";
            public const string EmailBlocs = "EmailBlocs";
            /// <summary>
            /// The four inventory keys are separate values. A match on AllInventory says nothing,
            /// by string equality, about the Unprotected, Protected or NonInventoried keys.
            /// </summary>
            public const string UnprotectedInventory = "UnprotectedInventory";
            public const string ProtectedInventory = "ProtectedInventory";
            public const string NonInventoriedInventory = "NonInventoriedInventory";
            public const string AllInventory = "AllInventory";
            /// <summary>
            /// Protection-analysis keys come in UnProtected, Protected and AllProtected triples per
            /// prefix. Note the capital P in UnProtected, which ordinal comparisons require.
            /// </summary>
            public const string AwsUnProtectedAnalysis = "AwsUnProtectedAnalysis";
            public const string AwsProtectedAnalysis = "AwsProtectedAnalysis";
            public const string AwsAllProtectedAnalysis = "AwsAllProtectedAnalysis";
            public const string AzureUnProtectedAnalysis = "AzureUnProtectedAnalysis";
            public const string AzureProtectedAnalysis = "AzureProtectedAnalysis";
            public const string AzureAllProtectedAnalysis = "AzureAllProtectedAnalysis";
            public const string VMsUnProtectedAnalysis = "VMsUnProtectedAnalysis";
            public const string VMsProtectedAnalysis = "VMsProtectedAnalysis";
            public const string VMsAllProtectedAnalysis = "VMsAllProtectedAnalysis";
            public const string AwsProtectionAnalysis = "AwsProtectionAnalysis";
            public const string AzureProtectionAnalysis = "AzureProtectionAnalysis";
            /// <summary>
            /// The three CMDB keys share no common prefix, because one begins with Clients, so
            /// prefix-based grouping would not collect them together.
            /// </summary>
            public const string CMDBOnlyClients = "CMDBOnlyClients";
            public const string ClientsNotInCMDB = "ClientsNotInCMDB";
            public const string CMDBClientOverlap = "CMDBClientOverlap";
            /// <summary>
            /// SavedReports and VMBackupPerfSaved both contain "Saved" but at different positions.
            /// A Contains("Saved") check would match both, while equality matches only one.
            /// </summary>
            public const string SavedReports = "SavedReports";
            public const string EditSavedReport = "EditSavedReport";
            public const string FavoritesReport = "FavoritesReport";
            public const string CustomReports = "CustomReports";
            public const string VMBackupPerfSaved = "VMBackupPerfSaved";
            /// <summary>
            /// Declaration order carries no meaning. A new const whose value equals an existing one
            /// would still compile, which would break the uniqueness of the values noted at the
            /// top.
            /// </summary>
            public const string GetLogAndCapture = "GetLogAndCapture";
        }
    }
}
