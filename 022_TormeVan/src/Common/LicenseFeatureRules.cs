/*
 * Decides which named menu features and reports are enabled for the current user and returns them
 * as a set of string keys. GetEnabledList first checks that the shared client in
 * ClientExecutorHolder exists. BuildFeatureFlags then queries that client for licence state, user
 * role and configuration parameters and combines them with the passed-in modules into a
 * LicenseFeatureFlags snapshot. IsLicensedV2 picks one of two rule tables, each a set of
 * condition-to-names pairs whose matching names are unioned. Nothing is cached, so every call
 * queries the client again.
 */
using TormeVan.PelroRix;
using TormeVan.CommonUI;
using Selrifen.Licensing;
using System;
using System.Collections.Generic;

namespace TormeVan.Common
{
    /// <summary>
    /// Every member is static and no field is kept, so calls share nothing but the client held in
    /// ClientExecutorHolder and the expiry value read from ModuleLicenseUtil.
    /// </summary>
    public static class LicenseFeatureRules
    {
        /// <summary>
        /// Returns a new set on each call, so the caller may add or remove names without affecting
        /// later calls. isBasics matters only on the V1 path, where it clears IsFull.
        /// licenseModules must not be null, because BuildFeatureFlags calls IsLicenseV2 on it and
        /// the rule tables query its entitlements. Throws InvalidOperationException when the holder
        /// or its client is missing.
        /// </summary>
        public static HashSet<string> GetEnabledList(bool isBasics, LicenseModules licenseModules)
        {
            // Filled from exactly one rule table below; because it is a set, a name listed under
            // several rules appears once.
            HashSet<string> menuItems = new HashSet<string>();
            // The null-conditional covers both a missing holder and a holder without a client,
            // failing before any licence or configuration query is made.
            if (ClientExecutorHolder.Holder?.Client == null)
            {
                throw new InvalidOperationException("Client is not initialized.");
            }

            // All client queries happen here, once per call; the rule lambdas only read the
            // resulting snapshot and the module list.
            LicenseFeatureFlags flags = BuildFeatureFlags(isBasics, licenseModules);

            // The two tables are exclusive: a V2 licence gets nothing from the V1 rules, not even
            // names such as Storage or vCenter that V1 grants to any licensed or expired licence.
            if (flags.IsLicensedV2)
            {
                menuItems.UnionWith(GetV2EnabledFeatures(flags, licenseModules));
            }
            else
            {
                // Used for every case where IsLicenseV2 reports false, including when there is no
                // licence at all.
                menuItems.UnionWith(GetV1EnabledFeatures(flags, licenseModules));
            }

            // Both tables contain an unconditional rule, so the set always holds at least
            // Administration and AdminGeneralSettings.
            return menuItems;
        }

        /// <summary>
        /// Applies the first-generation rules, where access mostly follows licence state:
        /// IsLicensed, an expired licence, and IsFull. For example, with an expired licence and
        /// isBasics false, IsFull is true, so the storage, vCenter, policy and SLA groups are
        /// included, but the maintenance group that needs IsLicensed itself is not. With a valid
        /// licence and isBasics true, the base group is included and the IsFull groups are not. The
        /// only module check is MODCSQ for CustomReports.
        /// </summary>
        private static HashSet<string> GetV1EnabledFeatures(LicenseFeatureFlags flags, LicenseModules cachedModules)
        {
            // Each key is its own lambda, so the two rules with the same f.IsFull condition are
            // distinct delegates and do not collide as dictionary keys. The dictionary's
            // enumeration order does not matter, because matching lists are only unioned. Most
            // conditions repeat the licensed-or-expired test so that an expired licence still
            // enables those names, and the optional reports also need their configuration flag.
            var rules = new Dictionary<Func<LicenseFeatureFlags, bool>, List<string>>
            {
                {
                    f => f.IsLicensed || f.HaveLicenseButIsExpired,
                    new List<string>
                    {
                        "HealthCheckDashboard",
                        "NewDashboard",
                        "BackupAnomalyDetectionChart",
                        "BackupAnomalyDetection",
                        "AIMissedBackups",
                        "KnowledgeAnnotations",
                        "AlertsReport",
                        "HealthCheckJobTrends",
                        "HealthCheckInProgressTrends",
                        "HealthCheckInProgressJobs",
                        "HealthCheckBackupActivity",
                        "ClientProtectionReport",
                        "AvamarGarbageCollection",
                        "HealthCheckImmutableEncryptedBackups",
                        "HealthCheckBackupHealthTrends",
                        "HealthProtectedBytes",
                        "HealthCheckBackupTrendsInTable",
                        "HealthCheckBackupDurationTrends",
                        "HealthCheckOrphans",
                        "HealthCheckDPMRecoveryPointSummary",
                        "HealthCheckDPMRecoveryPointStatus",
                        "HealthCheckRestorePointFiles",
                        "HealthCheckConsecutiveFailures",
                        "HealthCheckFailureTrends",
                        "HealthCheckBackupFailures",
                        "HealthCheckBackupErrorTrends",
                        "HealthCheckStrikes",
                        "HealthCheckRestoreFailures",
                        "Storage",
                        "vCenter",
                        "Operations",
                        "OperationsDataCollectionAlertActivity",
                        "OperationsDataCollectionServers",
                        "OperationsCloudDataCollectionSummary",
                        "OperationsBackupServersProperties",
                        "OperationsBackupClients",
                        "OperationsInstanceConfig",
                        "OperationsIncidentHistory",
                        "OperationsIncidentEvents",
                        "OperationsFailedIncidents",
                        "OperationsServerActivity",
                        "OperationsSchedules",
                        "OperationsScheduledActions",
                        "OperationsServerGroups",
                        "OperationsAlertConfig",
                        "AdminZones",
                        "AdminZonesLegacy",
                        "AdminTags"
                    }
                },
                {
                    f => (f.IsLicensed || f.HaveLicenseButIsExpired) && !f.DisableLargestReports,
                    new List<string> { "LargestClients", "LargestServers", "LargestTargets" }
                },
                {
                    f => (f.IsLicensed || f.HaveLicenseButIsExpired) && f.IsByteVarianceReportEnabled,
                    new List<string> { "BackupByteVariance" }
                },
                {
                    f => f.IsFull,
                    new List<string>
                    {
                        "StorageOccupancyTrends",
                        "StorageOccupancyTrendsInTable",
                        "StorageOccupancyTrendsDetails",
                        "PoolUtilizationTrends",
                        "StorageOccupancyServers",
                        "StorageOccupancyClients",
                        "StorageOccupancyCapacityForecasting",
                        "StorageBackupMediaTrends",
                        "StorageMostUsedVolumes",
                        "StorageDriveUtilization",
                        "StorageDedupCompression",
                        "OccupancyLineChart",
                        "DDCapacityByServer",
                        "DDCapacityByServerTabular",
                        "MtreeTrends",
                        "MtreeTrendsTabular",
                        "DdFileSystem",
                        "StoreOnceLineChart",
                        "StoreOnceTrends",
                        "StoreOnceTrendsTabular",
                        "VASTCapacityByServer",
                        "VASTCapacityByServerTabular",
                        "VASTLineChart",
                        "VASTTrends",
                        "VASTTrendsTabular",
                        "OccupancySnapshots",
                        "CurrentBucketsUtilization",
                        "BucketsUtilizationDetail",
                        "BucketsUtilizationTrends",
                        "OccupancyFilespaces",
                        "OccupancyStoragePools",
                        "OccupancyLicensing",
                        "OccupancyLicensingTrends",
                        "OccupancyTapes",
                        "OccupancyTapesTrends",
                        "OccupancyLog",
                        "OccupancyLogTrends",
                        "OccupancyDBspace",
                        "OccupancyDBspaceTrends",
                        "OccupancyCohesityStorageDomains",
                        "NewStorageCurrentUtilization",
                        "NewStorageUtilizationDetail",
                        "NewStorageUtilizationTrends",
                        "StorageForecastingUtilizationTrends",
                        "VeeamBackupRepositories",
                        "CloudBackupStorageCost",
                        "StorageAnomalyDetection",
                        "StorageAnomalyDetectionChart",
                        "vCenterVMTrends",
                        "vCenterVMBackupActivity",
                        "vCenterVMBackupHealth",
                        "vCenterVMBackupFailures",
                        "vCenterVMRecoveryPoints",
                        "vCenterWorstPerformingVMClients",
                        "vCenterTopDatastoreUsage",
                        "vCenterVMDatastoreUsageTrends",
                        "vCenterDatastoreUsageTrendsDrillDown",
                        "vCenterVMConfiguration",
                        "vCenterVMConfigurationDetail",
                        "vCenterVMwareEnvironment",
                        "PoliciesPolicyConfiguration",
                        "PoliciesPolicyClients",
                        "PoliciesTSMConfiguration",
                        "PoliciesTSMClients",
                        "PoliciesNBUConfiguration",
                        "PoliciesNBUClients",
                        "PoliciesNBUSLPConfiguration",
                        "PoliciesNBUSLP",
                        "PoliciesNBUSLPTrends",
                        "PoliciesChangeAnalysis",
                        "BackupPolicyCompliance",
                        "SLAImpacts",
                        "SLAConfig",
                        "DisasterRecoveryAlerts",
                        "DisasterRecoveryEventHistory",
                        "DisasterRecoveryReplicationSpans",
                        "DisasterRecoveryVpgHistory",
                        "DisasterRecoveryVpgRpoHistory",
                        "DisasterRecoveryWorstRpoTrends",
                        "ZertoProtectionAnalysis",
                        "OperationsChargeback",
                        "AdminCustomSQLDefinitions",
                        "AdminRules",
                        "AdminRuleGroups",
                        "AdminPriceLists",
                        "ProductMetricsReportUsage",
                        "ProductMetricsRulesAudit",
                        "ProductMetricsHostPerformance",
                        "ProductMetricsDCSActivities"
                    }
                },
                {
                    f => f.IsLicensed,
                    new List<string>
                    {
                        "HealthCheckMaintenance",
                        "JobConfigurationPolicyMaintenance",
                        "PelvevelMaintenanceJobs",
                        "SystemEvents"
                    }
                },
                {
                    f => (f.IsLicensed || f.HaveLicenseButIsExpired) && f.IsAllowStandardUserToScheduleReports,
                    new List<string> { "OperationsScheduledReportManagement" }
                },
                {
                    f => (f.IsLicensed || f.HaveLicenseButIsExpired) && f.IsEmailBlocsEnabled,
                    new List<string> { "EmailBlocs" }
                },
                {
                    f => f.IsFull && f.IsAuditLoggingEnabled,
                    new List<string> { "ProductMetricsSelrifenEventAudit" }
                },
                {
                    f => (f.IsLicensed || f.HaveLicenseButIsExpired) && f.IsInventoryReportsEnabled,
                    new List<string>
                    {
                        "UnprotectedInventory",
                        "ProtectedInventory",
                        "NonInventoriedInventory",
                        "AllInventory"
                    }
                },
                {
                    f => (f.IsLicensed || f.HaveLicenseButIsExpired) && f.IsLegacyCmdbReportsEnabled,
                    new List<string>
                    {
                        "CMDBOnlyClients",
                        "ClientsNotInCMDB",
                        "CMDBClientOverlap"
                    }
                },
                {
                    f => true,
                    new List<string>
                    {
                        "Administration",
                        "AdminGeneralSettings"
                    }
                },
                {
                    f => f.IsLicensedWithNonProductKey || (f.IsFull && cachedModules.HasEntitledModule("MODCSQ")),
                    new List<string> { "CustomReports" }
                },
                {
                    f => f.IsLicensed || f.HaveLicenseButIsExpired,
                    new List<string>
                    {
                        "Health Check",
                        "ExecutiveSummary",
                        "ExecutiveSummaryTabular",
                        "ExecutiveSummaryTrend",
                        "HealthCheckBackupHealth",
                        "HealthCheckBackupTrends",
                        "HealthCheckRestoreHealth",
                        "HealthCheckRestoreActivity",
                        "SavedReports",
                        "EditSavedReport",
                        "FavoritesReport",
                        "Policies",
                        "SLA",
                        "AdminUsers",
                        "AdminLicenseMediaServers",
                        "AdminSQLQueries",
                        "OperationsDataCollection",
                        "OperationsBackupServers",
                        "OperationsDCSManagement",
                        "GetLogAndCapture"
                    }
                },
                {
                    f => !f.IsLicensedWithNonProductKey,
                    new List<string> { "AdminLicenseCount" }
                },
                {
                    f => (f.IsLicensed || f.HaveLicenseButIsExpired) && f.IsSupportTicketsViewEnabled,
                    new List<string> { "OperationsSupportTickets" }
                },
                {
                    f => f.IsFull,
                    new List<string> { "SLATrends", "SLAMetrics" }
                }
            };

            // Accumulates the names of every rule whose condition holds; UnionWith skips names an
            // earlier rule already added.
            var result = new HashSet<string>();
            // Every rule is evaluated; there is no early exit, so adding a rule never hides
            // another.
            foreach (var rule in rules)
            {
                // Each condition receives the same flags instance. The CustomReports condition
                // also reads the captured cachedModules parameter.
                if (rule.Key(flags))
                    result.UnionWith(rule.Value);
            }

            // Example: unlicensed, not expired, no non-product key. Only the two unconditional
            // names and AdminLicenseCount are returned, since every other rule needs a licence, an
            // expired licence or IsFull.
            return result;
        }

        /// <summary>
        /// Applies the module-based rules. Three rules need no entitlement: the unconditional
        /// group, AdminLicenseCount and OperationsSupportTickets. Every other rule needs
        /// hasProductEntitlement plus a named module (MODCSQ, MOD_REPORTING, MOD_STORAGE,
        /// MOD_AUDIT, MOD_AUTOMATION or MOD_SECURITY), and the optional reports also need their
        /// configuration flag. IsFull and the basics edition play no part here. IsLicensed and the
        /// expiry flag matter only for the Largest reports.
        /// </summary>
        private static HashSet<string> GetV2EnabledFeatures(LicenseFeatureFlags flags, LicenseModules cachedModules)
        {
            // Computed once and captured by the lambdas below. A non-product key counts as
            // entitlement without calling HaveProductEntitlement, because || short-circuits. For
            // example, such a key with MOD_STORAGE entitled enables the storage group.
            bool hasProductEntitlement = flags.IsLicensedWithNonProductKey || cachedModules.HaveProductEntitlement();
        
            // Several names are granted by more than one module: StorageAnomalyDetection by
            // MOD_STORAGE and MOD_SECURITY, and SLATrends and OperationsChargeback by
            // MOD_REPORTING and MOD_AUDIT. Either module is enough, and the set keeps a single
            // copy.
            var rules = new Dictionary<Func<LicenseFeatureFlags, bool>, List<string>>
            {
                {
                    f => hasProductEntitlement && cachedModules.HasEntitledModule("MODCSQ"),
                    new List<string> { "CustomReports" }
                },
                {
                    f => true,
                    new List<string>
                    {
                        "OperationsDataCollection",
                        "OperationsBackupServers",
                        "OperationsDCSManagement",
                        "GetLogAndCapture",
                        "AdminUsers",
                        "AdminSQLQueries",
                        "AdminCustomSQLDefinitions",
                        "AdminLicenseMediaServers",
                        "Administration",
                        "AdminGeneralSettings",
                        "OperationsCloudDataCollectionSummary"
                    }
                },
                {
                    f => !f.IsLicensedWithNonProductKey,
                    new List<string> { "AdminLicenseCount" }
                },
                {
                    f => f.IsSupportTicketsViewEnabled,
                    new List<string> { "OperationsSupportTickets" }
                },
                {
                    f => hasProductEntitlement && cachedModules.HasEntitledModule("MOD_REPORTING"),
                    new List<string>
                    {
                        "Health Check",
                        "HealthCheckDashboard",
                        "NewDashboard",
                        "HealthCheckJobTrends",
                        "HealthCheckBackupActivity",
                        "HealthProtectedBytes",
                        "HealthCheckBackupHealthTrends",
                        "HealthCheckBackupTrendsInTable",
                        "HealthCheckInProgressTrends",
                        "HealthCheckInProgressJobs",
                        "HealthCheckBackupDurationTrends",
                        "HealthCheckDPMRecoveryPointSummary",
                        "HealthCheckDPMRecoveryPointStatus",
                        "HealthCheckRestorePointFiles",
                        "ExecutiveSummary",
                        "ExecutiveSummaryTabular",     
                        "ExecutiveSummaryTrend",       
                        "HealthCheckBackupHealth",     
                        "HealthCheckBackupTrends",     
                        "HealthCheckRestoreHealth",    
                        "HealthCheckRestoreActivity",  
                        "SavedReports",                
                        "EditSavedReport",             
                        "FavoritesReport",             
                        "Policies",                    
                        "SLA",                         
                        "HealthCheckConsecutiveFailures",
                        "HealthCheckFailureTrends",    
                        "HealthCheckBackupFailures",   
                        "HealthCheckBackupErrorTrends",
                        "HealthCheckStrikes",          
                        "HealthCheckRestoreFailures",
                        "StorageOccupancyTrends",
                        "StorageOccupancyTrendsInTable",
                        "StorageOccupancyTrendsDetails",
                        "PoolUtilizationTrends",
                        "StorageOccupancyServers",
                        "StorageOccupancyClients",
                        "StorageOccupancyCapacityForecasting",
                        "StorageBackupMediaTrends",    
                        "StorageMostUsedVolumes",      
                        "StorageDriveUtilization",     
                        "StorageDedupCompression",     
                        "OccupancySnapshots",
                        "OccupancyStoragePools",       
                        "OccupancyTapes",
                        "OccupancyTapesTrends",
                        "OccupancyCohesityStorageDomains",
                        "VeeamBackupRepositories",
                        "SLATrends",                   
                        "SLAMetrics",                  
                        "OperationsBackupClients",     
                        "ClientProtectionReport",      
                        "HealthCheckOrphans",           
                        "SLAImpacts",                   
                        "OperationsChargeback",        
                        "OperationsServerGroups"        
                    }
                },
                {
                    f => hasProductEntitlement && cachedModules.HasEntitledModule("MOD_REPORTING") && (f.IsLicensed || f.HaveLicenseButIsExpired) && !f.DisableLargestReports,
                    new List<string> { "LargestClients", "LargestServers", "LargestTargets" }
                },
                {
                    f => hasProductEntitlement && cachedModules.HasEntitledModule("MOD_STORAGE"),
                    new List<string>
                    {
                        "NewStorageCurrentUtilization",
                        "NewStorageUtilizationDetail",
                        "NewStorageUtilizationTrends",
                        "StorageForecastingUtilizationTrends",
                        "StorageAnomalyDetection",
                        "StorageAnomalyDetectionChart",
                        "CloudBackupStorageCost",
                        "CurrentBucketsUtilization",
                        "BucketsUtilizationDetail",
                        "BucketsUtilizationTrends",
                        "DDCapacityByServer",
                        "DDCapacityByServerTabular",
                        "OccupancyLineChart",
                        "MtreeTrends",
                        "MtreeTrendsTabular",
                        "DdFileSystem",
                        "StoreOnceLineChart",
                        "StoreOnceTrends",
                        "StoreOnceTrendsTabular",
                        "VASTCapacityByServer",
                        "VASTCapacityByServerTabular",
                        "VASTLineChart",
                        "VASTTrends",
                        "VASTTrendsTabular"
                    }
                },
                {
                    f => hasProductEntitlement && cachedModules.HasEntitledModule("MOD_AUDIT"),
                    new List<string>
                    {
                        "BackupPolicyCompliance",
                        "ProductMetricsReportUsage",
                        "ProductMetricsRulesAudit",
                        "KnowledgeAnnotations",
                        "SystemEvents",
                        "PelvevelMaintenanceJobs",
                        "AvamarGarbageCollection",
                        "JobConfigurationPolicyMaintenance",
                        "OccupancyLicensing",
                        "OccupancyLicensingTrends",
                        "OccupancyDBspace",
                        "OccupancyDBspaceTrends",
                        "OccupancyLog",
                        "OccupancyLogTrends",
                        "HealthCheckMaintenance",
                        "OccupancyFilespaces",
                        "PoliciesPolicyConfiguration",
                        "PoliciesPolicyClients",
                        "PoliciesNBUConfiguration",
                        "PoliciesNBUClients",
                        "PoliciesNBUSLPConfiguration",
                        "PoliciesNBUSLP",
                        "PoliciesNBUSLPTrends",
                        "PoliciesChangeAnalysis",
                        "PoliciesTSMConfiguration",
                        "PoliciesTSMClients",
                        "OperationsChargeback",
                        "AdminPriceLists",
                        "SLATrends",
                        "SLAMetrics",
                        "SLAImpacts",
                        "SLAConfig",
                        "DisasterRecoveryAlerts",
                        "DisasterRecoveryEventHistory",
                        "DisasterRecoveryReplicationSpans",
                        "DisasterRecoveryVpgHistory",
                        "DisasterRecoveryWorstRpoTrends",
                        "DisasterRecoveryVpgRpoHistory",
                        "ZertoProtectionAnalysis"
                    }
                },
                {
                    f => hasProductEntitlement && cachedModules.HasEntitledModule("MOD_AUDIT") && f.IsLegacyCmdbReportsEnabled,
                    new List<string>
                    {
                        "CMDBOnlyClients",
                        "ClientsNotInCMDB",
                        "CMDBClientOverlap"
                    }
                },
                {
                    f => hasProductEntitlement && cachedModules.HasEntitledModule("MOD_AUDIT") && f.IsAuditLoggingEnabled,
                    new List<string> { "ProductMetricsSelrifenEventAudit" }
                },
                {
                    f => hasProductEntitlement && cachedModules.HasEntitledModule("MOD_AUDIT") && f.IsInventoryReportsEnabled,
                    new List<string>
                    {
                        "UnprotectedInventory",
                        "ProtectedInventory",
                        "NonInventoriedInventory",
                        "AllInventory"
                    }
                },
                {
                    f => hasProductEntitlement && cachedModules.HasEntitledModule("MOD_AUTOMATION"),
                    new List<string>
                    {
                        "OperationsAlertConfig",
                        "OperationsInstanceConfig",
                        "AlertsReport",
                        "OperationsDataCollectionAlertActivity",
                        "OperationsIncidentHistory",
                        "OperationsIncidentEvents",
                        "OperationsFailedIncidents",
                        "OperationsSchedules",
                        "OperationsScheduledActions",
                        "AdminZones",
                        "AdminZonesLegacy",
                        "AdminTags",
                        "AdminRules",
                        "AdminRuleGroups"
                    }
                },
                {
                    f => hasProductEntitlement && cachedModules.HasEntitledModule("MOD_AUTOMATION") && f.IsAllowStandardUserToScheduleReports,
                    new List<string> { "OperationsScheduledReportManagement" }
                },
                {
                    f => hasProductEntitlement && cachedModules.HasEntitledModule("MOD_AUTOMATION") && f.IsEmailBlocsEnabled,
                    new List<string> { "EmailBlocs" }
                },
                {
                    f => hasProductEntitlement && cachedModules.HasEntitledModule("MOD_SECURITY"),
                    new List<string>
                    {
                        "BackupAnomalyDetectionChart",
                        "BackupAnomalyDetection",
                        "StorageAnomalyDetection",
                        "StorageAnomalyDetectionChart",
                        "AIMissedBackups",
                        "StorageForecastingUtilizationTrends",
                        "HealthCheckImmutableEncryptedBackups"
                    }
                },
                {
                    f => hasProductEntitlement && cachedModules.HasEntitledModule("MOD_SECURITY") && f.IsByteVarianceReportEnabled,
                    new List<string> { "BackupByteVariance" }
                }
            };

            // Same accumulation as the V1 table; a condition whose && chain fails on
            // hasProductEntitlement never calls HasEntitledModule.
            var result = new HashSet<string>();
            foreach (var rule in rules)
            {
                // Example: product entitlement with only MOD_REPORTING, a valid licence and
                // DisableLargestReports false. The reporting group and LargestClients,
                // LargestServers and LargestTargets are added to the unconditional group.
                if (rule.Key(flags))
                    result.UnionWith(rule.Value);
            }

            // Without product entitlement the result can hold only the unconditional group,
            // AdminLicenseCount and OperationsSupportTickets.
            return result;
        }

        /// <summary>
        /// Builds the snapshot that both rule tables read. It makes three licence and role queries
        /// and one batched configuration query on the client, then maps the parameter values to
        /// booleans. Nothing is memoised between calls.
        /// </summary>
        private static LicenseFeatureFlags BuildFeatureFlags(bool isBasics, LicenseModules licenseModules)
        {
            // Guards the dereferences of Holder.Client on the lines that follow.
            if (ClientExecutorHolder.Holder?.Client == null)
            {
                throw new InvalidOperationException("Client is not initialized.");
            }

            // Both licence queries are read independently. isLicensed feeds IsFull and the V1
            // rules, while isLicensedWithNonProductKey feeds CustomReports, AdminLicenseCount and
            // V2 entitlement.
            bool isLicensed = ClientExecutorHolder.Holder.Client.IsLicensed();
            bool isLicensedWithNonProductKey = ClientExecutorHolder.Holder.Client.IsLicensedWithNonProductKey();
            // Read from ModuleLicenseUtil rather than the client. It acts as an alternative to
            // isLicensed, so either one can make IsFull true.
            bool haveLicenseButIsExpired = ModuleLicenseUtil.CachedLicensesAreExpired;
            // Used only to decide IsAllowStandardUserToScheduleReports.
            ERole mostPrivilegedRoleForCurrentUser = ClientExecutorHolder.Holder.Client.GetMostPrivilegedRoleForCurrentUser();

            // Each of the nine keys is read back by an IsFeatureEnabled call below, so renaming
            // one here means renaming it there too. Passing them together means one
            // GetConfigParams call per snapshot.
            string[] paramKeys = new[]
            {
                "ActionMenu-ReportWizardEmailBloc",
                "EnableAuditLogging",
                "EnableByteVariance",
                "EnableProtectionAnalysisInto3Reports",
                "EnableInventoryReports",
                "EnableCmdbReports",
                "DisableLargestReports",
                "AllowStandardUserToScheduleReports",
                "SupportTicketIntegration"
            };

            // Values are looked up by key with TryGetValue, so a key the client does not return is
            // treated as off.
            var paramValues = ClientExecutorHolder.Holder.Client.GetConfigParams(paramKeys, false);

            // Local function that captures paramValues and turns one configuration value into a
            // boolean.
            bool IsFeatureEnabled(string param)
            {
                if (paramValues.TryGetValue(param, out string value))
                {
                    // Only the text "true" in any letter case counts: "True" and "TRUE" give true,
                    // while "1", "yes", " true" with a leading space and a null value give false.
                    return value?.ToLowerInvariant() == "true";
                }
                // A missing key is off, so a feature flag defaults to disabled.
                return false;
            }

            // IsFull is licensed-or-expired and not basics. A valid licence with isBasics true
            // gives false, an expired one with isBasics false gives true, and unlicensed and not
            // expired always gives false. Scheduling is allowed for any role other than
            // StandardUser regardless of configuration, so its parameter only widens access for
            // standard users. DisableLargestReports keeps its inverted sense, and the rules negate
            // it.
            return new LicenseFeatureFlags
            {
                IsFull = ((isLicensed || haveLicenseButIsExpired) && !isBasics),
                IsLicensed = isLicensed,
                IsLicensedV2 = licenseModules.IsLicenseV2(),
                HaveLicenseButIsExpired = haveLicenseButIsExpired,
                IsLicensedWithNonProductKey = isLicensedWithNonProductKey,
                IsEmailBlocsEnabled = IsFeatureEnabled("ActionMenu-ReportWizardEmailBloc"),
                IsAuditLoggingEnabled = IsFeatureEnabled("EnableAuditLogging"),
                IsByteVarianceReportEnabled = IsFeatureEnabled("EnableByteVariance"),
                IsProtectionAnalysisInto3ReportsEnabled = IsFeatureEnabled("EnableProtectionAnalysisInto3Reports"),
                IsInventoryReportsEnabled = IsFeatureEnabled("EnableInventoryReports"),
                IsLegacyCmdbReportsEnabled = IsFeatureEnabled("EnableCmdbReports"),
                DisableLargestReports = IsFeatureEnabled("DisableLargestReports"),
                IsAllowStandardUserToScheduleReports = (mostPrivilegedRoleForCurrentUser != ERole.StandardUser) || IsFeatureEnabled("AllowStandardUserToScheduleReports"),
                IsSupportTicketsViewEnabled = IsFeatureEnabled("SupportTicketIntegration")
            };
        }
        /// <summary>
        /// Plain mutable snapshot of the rule inputs, built fresh by BuildFeatureFlags on every
        /// GetEnabledList call; it holds no reference back to the client.
        /// </summary>
        public class LicenseFeatureFlags
        {
            /// <summary>
            /// True when licensed or expired and not the basics edition. It gates the larger V1
            /// groups and is not read by the V2 rules.
            /// </summary>
            public bool IsFull { get; set; }

            /// <summary>
            /// Raw client result. On its own it enables the V1 maintenance group, which an expired
            /// licence does not.
            /// </summary>
            public bool IsLicensed { get; set; }

            /// <summary>
            /// From licenseModules.IsLicenseV2(); selects which rule table GetEnabledList applies.
            /// </summary>
            public bool IsLicensedV2 { get; set; }

            /// <summary>
            /// Keeps most V1 rules, and the V2 Largest reports, enabled after the licence has
            /// expired.
            /// </summary>
            public bool HaveLicenseButIsExpired { get; set; }

            /// <summary>
            /// Enables CustomReports in V1 and counts as product entitlement in V2; in both tables
            /// it removes AdminLicenseCount.
            /// </summary>
            public bool IsLicensedWithNonProductKey { get; set; }

            /// <summary>
            /// From ActionMenu-ReportWizardEmailBloc; gates EmailBlocs.
            /// </summary>
            public bool IsEmailBlocsEnabled { get; set; }

            /// <summary>
            /// From EnableByteVariance. BackupByteVariance needs it together with licence state in
            /// V1, or with MOD_SECURITY in V2.
            /// </summary>
            public bool IsByteVarianceReportEnabled { get; set; }

            public bool IsProtectionAnalysisInto3ReportsEnabled { get; set; }

            /// <summary>
            /// From EnableInventoryReports; gates the four inventory reports.
            /// </summary>
            public bool IsInventoryReportsEnabled { get; set; }

            /// <summary>
            /// From EnableCmdbReports; gates the three CMDB comparison reports.
            /// </summary>
            public bool IsLegacyCmdbReportsEnabled { get; set; }

            /// <summary>
            /// A true value removes LargestClients, LargestServers and LargestTargets in both
            /// tables.
            /// </summary>
            public bool DisableLargestReports { get; set; }

            /// <summary>
            /// From EnableAuditLogging. ProductMetricsSelrifenEventAudit needs it together with
            /// IsFull in V1, or with MOD_AUDIT in V2.
            /// </summary>
            public bool IsAuditLoggingEnabled { get; set; }

            /// <summary>
            /// Combines role and configuration; gates OperationsScheduledReportManagement.
            /// </summary>
            public bool IsAllowStandardUserToScheduleReports { get; set; }

            /// <summary>
            /// From SupportTicketIntegration. In V2 it alone gates OperationsSupportTickets, while
            /// V1 also needs a valid or expired licence.
            /// </summary>
            public bool IsSupportTicketsViewEnabled { get; set; }
        }
    }
}
