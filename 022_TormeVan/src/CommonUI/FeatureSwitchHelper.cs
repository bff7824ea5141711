/*
 * Decides whether UI features are on by reading named configuration parameters through the shared
 * client; only the text TRUE, in any case, counts as on. Four fixed switches are read once and
 * then held in static nullable fields for the life of the process, while the chart checks read
 * their switches again on every call. IsHighChartsEnabledForReport combines a master switch, a set
 * of reports that need no switch of their own, and per-report switch names.
 */
namespace TormeVan.CommonUI
{
    using SharedCommon.Constants;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// [GS-15324 - Whats Next Rollout Plan] This helper class is used as a central place
    /// to control feature rollout by turning it on or off. 
    /// </summary>
    public static class FeatureSwitchHelper
    {
        /// <summary>
        /// Null means not yet read; the first get stores the result and later gets return it, so a
        /// changed config value is not seen until the process restarts. The three switches below
        /// follow the same pattern.
        /// </summary>
        private static bool? _isTopRightMenuEnabled;
        public static bool IsTopRightMenuEnabled
        {
            get
            {
                if (_isTopRightMenuEnabled == null)
                {
                    _isTopRightMenuEnabled = IsFeatureSwitchEnabled("TopRightMenu");
                }
                return (bool)_isTopRightMenuEnabled;
            }
        }

        private static bool? _isSupportTicketIntegrationEnabled;
        public static bool IsSupportTicketIntegrationEnabled
        {
            get
            {
                if (_isSupportTicketIntegrationEnabled == null)
                {
                    _isSupportTicketIntegrationEnabled = IsFeatureSwitchEnabled("SupportTicketIntegration");
                }
                return (bool)_isSupportTicketIntegrationEnabled;
            }
        }

        private static bool? _isRdcBulkUpgradeEnabled;
        public static bool IsRdcBulkUpgradeEnabled
        {
            get
            {
                if (_isRdcBulkUpgradeEnabled == null)
                {
                    _isRdcBulkUpgradeEnabled = IsFeatureSwitchEnabled("RdcBulkUpgrade");
                }
                return (bool)_isRdcBulkUpgradeEnabled;
            }
        }

        private static bool? _isGeneralSettingsNewDesign;
        public static bool IsGeneralSettingsNewDesign
        {
            get
            {
                if (_isGeneralSettingsNewDesign == null)
                {
                    _isGeneralSettingsNewDesign = IsFeatureSwitchEnabled("GeneralSettingsNewDesign");
                }
                return (bool)_isGeneralSettingsNewDesign;
            }
        }

        /// <summary>
        /// Any value other than TRUE, compared case-insensitively, gives false, so a null result,
        /// "1" or "yes" leave the feature off, while "True" turns it on.
        /// </summary>
        public static bool IsFeatureSwitchEnabled(string featureSwitchName)
        {
            string featureStatus = ClientExecutorHolder.Holder.Client.GetConfigParam(featureSwitchName, false);
            return "TRUE".Equals(featureStatus, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Only key membership matters: the true values are never read, and the dictionary is
        /// rebuilt on every call.
        /// </summary>
        public static bool IsHighChartsOnlyReport(Guid derivedReportGuid)
        {
            Dictionary<Guid, bool> dictHighChartsOnlyReport = new Dictionary<Guid, bool>(){
                {ReportGUIDs.DisasterRecoveryWorstRpoTrendsBar, true},
                {ReportGUIDs.ExecutiveSummaryTrend, true }
            };
            return dictHighChartsOnlyReport.ContainsKey(derivedReportGuid);
        }

        /// <summary>
        /// Checks run in a fixed order. The master switch comes first, so when it is off every
        /// report gets false. Next come the reports that need no switch of their own, then the
        /// backup and restore table, then the storage table. A GUID in neither table gives false.
        /// </summary>
        public static bool IsHighChartsEnabledForReport(Guid derivedReportGuid)
        {
            if (!IsFeatureSwitchEnabled("HighCharts")) { return false; }

            if (IsHighChartsOnlyReport(derivedReportGuid)) { return true; }

            // Each entry maps a report GUID to the configuration parameter that must also read
            // TRUE; for example HealthCheckBackupHealth, with the master switch on, looks up
            // HighChartsForBackupHealth and returns its result.
            Dictionary<Guid, string> dictHighChartsForBackupHealth = new Dictionary<Guid, string>(){
                {ReportGUIDs.HealthCheckBackupHealth, "HighChartsForBackupHealth"},
                {ReportGUIDs.HealthCheckBackupHealthTrends, "HighChartsForBackupHealthTrends"},
                {ReportGUIDs.BackupTrendsBarChart, "HighChartsForBackupTrends"},
                {ReportGUIDs.BackupDurationTrendsBarChart, "HighChartsForBackupDurationTrends"},
                {ReportGUIDs.HealthCheckRestoreHealth, "HighChartsForRestoreHealth"},
                {ReportGUIDs.BackupAnomalyDetectionSummaryChart, "HighChartsForBackupAnomalyDetectionSummary"},
                {ReportGUIDs.HealthCheckBackupErrorTrends, "HighChartsForBackupErrorTrends"}
            };

            // Several storage reports share one parameter name, so turning that one switch on
            // enables all of them together.
            Dictionary<Guid, string> dictHighChartsForStorageReports = new Dictionary<Guid, string>(){
                {ReportGUIDs.StorageOccupancyTrends, "HighChartsForStorageOccupancyTrends"},
                {ReportGUIDs.RepositoryUtilizationTrends, "HighChartsForRepositoryUtilizationTrends"},
                {ReportGUIDs.PoolUtilizationTrends, "HighChartsForPoolUtilizationTrends"},
                {ReportGUIDs.TSMTapeUtilizationTrends, "HighChartsForTSMTapeUtilizationTrends"},
                {ReportGUIDs.TSMLicensingTrends, "HighChartsForTSMLicensingTrends"},
                {ReportGUIDs.TSMLogUtilizationTrends, "HighChartsForTSMLogUtilizationTrends"},
                {ReportGUIDs.TSMDBUtilizationTrends, "HighChartsForTSMDBUtilizationTrends"},
                {ReportGUIDs.DataDomainUtilization, "HighChartsForDataDomainUtilization"},
                {ReportGUIDs.DataDomainUtilizationTrends, "HighChartsForDataDomainUtilizationTrends"},
                {ReportGUIDs.DataDomainMTreeTrends, "HighChartsForDataDomainMTreeTrends"},
                {ReportGUIDs.StoreOnceUtilizationTrends, "HighChartsForStoreOnceUtilizationTrends"},
                {ReportGUIDs.StoreOnceDedupTrends, "HighChartsForStoreOnceDedupTrends"},
                {ReportGUIDs.VASTUtilization, "HighChartsForVASTUtilization"},
                {ReportGUIDs.VASTUtilizationTrends, "HighChartsForVASTUtilizationTrends"},
                {ReportGUIDs.VASTDedupTrends, "HighChartsForVASTDedupTrends"},
                {ReportGUIDs.LargestClients, "HighChartsForLargestClients"},
                {ReportGUIDs.LargestServers, "HighChartsForLargestServers"},
                {ReportGUIDs.LargestTargets, "HighChartsForLargestTargets"},
                {ReportGUIDs.SLATrends, "HighChartsForSLATrends"},
                {ReportGUIDs.PoliciesNBUSLPTrends, "HighChartsForPoliciesNBUSLPTrends"},
                {ReportGUIDs.BucketsUtilization, "HighChartsForBucketsUtilization"},
                {ReportGUIDs.BucketsUtilizationTrends, "HighChartsForBucketsUtilizationTrends"},
                {ReportGUIDs.StorageCurrentUtilization, "HighChartsForStorageReports"},
                {ReportGUIDs.StorageUtilizationTrends, "HighChartsForStorageReports"},
                {ReportGUIDs.StorageForecastingTrends, "HighChartsForStorageReports"},
                {ReportGUIDs.StorageAnomalyDetectionSummaryChart, "HighChartsForStorageAnomalyDetectionSummary"}
            };

            if (dictHighChartsForBackupHealth.ContainsKey(derivedReportGuid))
            {
                return IsFeatureSwitchEnabled(dictHighChartsForBackupHealth[derivedReportGuid]);
            }
            // The && skips the second lookup when the GUID is not in the storage table; a GUID
            // present in both tables would be decided by the backup table alone.
            return dictHighChartsForStorageReports.ContainsKey(derivedReportGuid) && IsFeatureSwitchEnabled(dictHighChartsForStorageReports[derivedReportGuid]);
        }
    }
}
