/*
 * Holds fixed lists of job and session type names as exact strings. AllJobTypeNames is the full
 * catalogue, and every name in the other three arrays also appears in it. Those three overlap, so
 * one name can sit in several groups: "Replica" is both an always-scan type and a replica type.
 * The arrays are static and shared by every caller, and readonly fixes only the field reference,
 * so their elements must be treated as read-only; writing into one would change it for all code
 * using it.
 */
namespace Veeam.PowerShell
{
    internal static class PowerShellCollectorConstants
    {
        /// <summary>
        /// Session type names in the always-scan group, spanning backup, backup copy, agent and
        /// plug-in policies, NAS, tape, archive, log backup, database maintenance and checkpoint
        /// removal types. "TapeCatalog" and "TapeCatalogue" are listed as separate entries, so a
        /// spelling variant must be added as its own string. A name added here should also go into
        /// AllJobTypeNames so that list stays a superset.
        /// </summary>
        internal static readonly string[] AlwaysScanSessionTypes = new[]
        {
            "Backup", "Replica", "Copy", "BackupSync", "EpAgentBackup",
            "EpAgentPolicy", "EpPluginPolicy", "NasBackup", "NasBackupCopy",
            "FileTapeBackup", "VmTapeBackup", "EndpointBackup", "CloudBackup",
            "VmbApiPolicyTempJob", "PlatformBackupJob", "PlatformSnapshotJob",
            "ArchiveBackup", "SqlLogBackup", "OracleLogBackup", "PostgreSqlLogBackup",
            "EndpointSqlLogBackup", "EndpointOracleLogBackup", "EndpointPostgreSqlLogBackup",
            "TapeCatalog", "TapeCatalogue", "TapeLibrariesDiscover", "TapeInventory",
            "TapeValidate", "TapeDeletedObjectsCleanUp", "DatabaseMaintenance",
            "ArchiveSync", "ArchiveCopy", "ArchiveFreezing", "CheckpointRemoval",
            "StorageCopyPolicy", "StorageCopyWorker", "StorageCopyParentWorker",
            "StorageCopyLogWorker"
        };

        /// <summary>
        /// Complete list of type names, beginning with "Unknown" and covering backup, replication,
        /// restore, failover and failback, tape, SAN, cloud, plug-in, agent, NAS, archive, Entra
        /// ID, configuration backup and infrastructure maintenance types. Names are single tokens
        /// without spaces, in the same form as in the other arrays. A new type belongs here even
        /// when it also joins one of the smaller groups.
        /// </summary>
        internal static readonly string[] AllJobTypeNames = new[]
        {
            "Unknown", "Backup", "Replica", "Copy", "DRV", "RestoreVm", "RestoreVmFiles", "RestoreFiles", "Failover",
            "QuickMigration", "UndoFailover", "FileLevelRestore", "LinuxFileLevelRestore", "InstantRecovery", "RestoreHdd",
            "Failback", "PermanentFailover", "UndoFailback", "CommitFailback", "ShellRun", "VolumesDiscover", "HvCtpRescan",
            "CatCleanup", "SanRescan", "CreateSanSnapshot", "SanMonitor", "DeleteSanSnapshot", "UnarchiveSanSnapshot",
            "FileTapeBackup", "FileTapeRestore", "TapeValidate", "TapeInventory", "VmTapeBackup", "VmTapeRestore",
            "TapeTenantRestore", "TapeCopy", "TapeDeletedObjectsCleanUp", "TapeErase", "TapeEject", "TapeExport", "TapeImport",
            "TapeCatalog", "TapeLibrariesDiscover", "PowerShellScript", "VmReconfig", "VmStart", "VcdVAppRestore", "VcdVmRestore",
            "HierarchyScan", "ViVmConsolidation", "ApplicationLevelRestore", "RemoteReplica", "BackupSync", "SqlLogBackup",
            "LicenseAutoUpdate", "OracleLogBackup", "TapeMarkAsFree", "TapeDeleteFromLibrary", "TapeMoveToMediaPool", "TapeCatalogue",
            "StorageCopyPolicy", "StorageCopyWorker", "StorageCopyParentWorker", "SimpleBackupCopyWorker", "QuickMigrationCheck",
            "SimpleBackupCopyPolicy", "SimpleSqlBackupCopyWorker", "SimpleOracleBackupCopyWorker", "SimpleBackupCopyParentWorker",
            "SimplePostgresBackupCopyWorker", "SimpleMongoBackupCopyWorker", "RepoCopyPolicy", "PostgreSqlLogBackup", "HealthCheck",
            "StorageCopyLogWorker", "EntraIdItemBackup", "EntraIdRestore", "EntraIdCreateRepository", "EntraIdUpdateRepository",
            "EntraIdRemoveRepository", "EntraIdRescanRepository", "RemoveEntraIdRestorePoints", "EntraIdUpgradeRepository",
            "EntraIdDbRestore", "ConfBackup", "ConfRestore", "ConfResynchronize", "WaGlobalDedupFill", "DatabaseMaintenance",
            "RepositoryMaintenance", "InfrastructureRescan", "HaMaintenance", "DiskInstantRecovery", "DiskInstantPublishingViaNfs",
            "DiskInstantPublishingViaMount", "MountServiceMount", "InstantFileShareRestore", "CheckRootSecurityInfoForNasBackup",
            "FileShareMigration", "FirstClassDiskInstantRestore", "FirstClassDiskQuickMigration", "HvLabDeploy", "HvLabDelete",
            "FailoverPlan", "UndoFailoverPlan", "FailoverPlanTask", "UndoFailoverPlanTask", "PlannedFailover", "ViLabDeploy", "ViLabDelete",
            "ViLabStart", "Cloud", "CloudApplDeploy", "HardwareQuotasProcessing", "ReconnectVpn", "DisconnectVpn", "OrchestratedTask",
            "ViReplicaRescan", "ExternalRepositoryMaintenance", "DeleteBackup", "CloudProviderRescan", "CdpReplica", "AzureApplDeploy",
            "EndpointBackup", "EndpointRestore", "BackupCacheSync", "EndpointSqlLogBackup", "EndpointOracleLogBackup", "EndpointPostgreSqlLogBackup",
            "OracleRMANBackup", "SapHanaBackintBackup", "OracleRMANRestore", "SapHanaBackintRestore", "OracleRMANBackupCopyWorker",
            "SapHanaBackintBackupCopyWorker", "PluginBackupCopyPolicy", "SapOracleBackintBackup", "SapOracleBackintRestore",
            "SapOracleBackintBackupCopyWorker", "MSSQLPluginBackup", "MSSQLPluginRestore", "MSSQLPluginBackupCopyWorker", "DB2PluginBackup",
            "DB2PluginRestore", "DB2PluginBackupCopyWorker", "SapMaxDBViaSapOracleAdapterBackintBackup", "SapMaxDBViaSapOracleAdapterBackintRestore",
            "SapMaxDBViaSapOracleAdapterBackintBackupCopyWorker", "DbPluginMetaUpgradeJob", "CloudBackup", "RestoreVirtualDisks",
            "RestoreAgentVolumes", "InfraItemSave", "InfraItemUpgrade", "InfraItemDelete", "AzureWinProxySave", "FileServerSave",
            "CdpClustersDeploy", "CdpVcdDeploy", "VmsLinuxTransportMgmt", "FileLevelRestoreByEnterprise", "FileLevelCredentialsCheckByEnterprise",
            "RepositoryEvacuate", "LogsExport", "InfraStatistic", "BackgroundOperation", "AzureVmRestore", "AzureInstantRestore",
            "AzureInstantRestoreMigration", "AzureInstantRestoreSwitchover", "AzureInstantRestoreStartJob", "AzureInstantRestoreStopJob",
            "AzureInstantRestoreMigrationUndo", "AzureInstantRestoreMount", "EpAgentManagement", "EpAgentDiscoveryObsolete", "EpAgentPolicy",
            "EpAgentBackup", "EpAgentTestCreds", "EpAgentDiscovery", "Retention", "EpAgentOperationBackupNow", "EpAgentOperationActiveFull",
            "EpAgentOperationStopBackup", "EpAgentOperationPurgeCache", "EpPluginPolicy", "EpPluginPolicyLog", "EpMongoDbParentBackup",
            "EpMongoDbBackup", "EpMongoDbBackupLog", "NasBackup", "NasBackupBrowse", "NasRestore", "NasBackupCopy", "NasDownloadMeta",
            "NasRelocateBackup", "NasHealthCheckBackup", "NasBackupDump", "NasMalwareDetection", "VmbApiPolicyTempJob", "PlatformSnapshotJob",
            "PlatformBackupJob", "PlatformSnapshotCopyJob", "PlatformServiceJob", "PlatformBackupArchieveJob", "PlatformIndexing",
            "PlatformExternalHealthcheck", "PlatformExternalHealthcheckVm", "AmazonRestore", "StagedRestore", "ArchiveBackup",
            "ArchiveRehydration", "ArchiveSync", "ArchiveCopy", "ArchiveFreezing", "PublishBackup", "CloudBinArchiveTierDownload",
            "DirectBackupSync", "HvStagedRestore", "VbkExport", "GuestScriptingConnect", "ForeignTransform", "AuditZip",
            "CustomPlatformRestoreVm", "CustomPlatformDiskRestore", "CustomPlatformFileLevelRestore", "CustomPlatformBackupDataRetrieval",
            "CustomPlatformConfigurationRestore", "SwitchReplicaToProduction", "RestAutomation", "GoogleRestore", "PerVmParentBackup",
            "PerVmBackupUpgradeJob", "PerVmMoveBackup", "PerVmCopyBackup", "RepairDbPluginBackup", "SimpleCopyExternalBackupWatcher",
            "BestPracticeAnalyzer", "MalwareDetection", "SureBackupLite", "SureBackupLiteAdHoc", "KmsKeyRotation", "CheckpointRemoval",
            "TestCredentials", "ABRRescan", "ABRSnapshotCreationSession", "ABRRestoreCommand", "HostComponentsDeletion", "VeeamUpdaterSettingsSync",
            "ApplianceUpdatesInstall", "HaSwitchover", "HaFailover", "CockpitMessagesRescan", "ShadowAncillarySession"
        };

        /// <summary>
        /// The replica group. All three names are in AllJobTypeNames, but only "Replica" is also in
        /// AlwaysScanSessionTypes; "RemoteReplica" and "CdpReplica" are not.
        /// </summary>
        internal static readonly string[] ReplicaJobTypeNames = new[]
        {
            "Replica", "RemoteReplica", "CdpReplica"
        };

        /// <summary>
        /// The copy group, covering Copy and BackupSync, the Simple*BackupCopy worker and policy
        /// names, the four StorageCopy names, RepoCopyPolicy, NasBackupCopy and DirectBackupSync.
        /// Seven of them (Copy, BackupSync, NasBackupCopy and the four StorageCopy names) are also
        /// always-scan types. Membership comes only from this list, not from a name pattern:
        /// ArchiveCopy and the plug-in names ending in BackupCopyWorker contain "Copy" yet are not
        /// in it.
        /// </summary>
        internal static readonly string[] CopyJobTypeNames = new[]
        {
            "Copy", "BackupSync", "SimpleBackupCopyWorker", "SimpleBackupCopyPolicy", "SimpleBackupCopyParentWorker",
            "SimpleSqlBackupCopyWorker", "SimpleOracleBackupCopyWorker", "SimplePostgresBackupCopyWorker", "SimpleMongoBackupCopyWorker",
            "StorageCopyPolicy", "StorageCopyWorker", "StorageCopyParentWorker", "StorageCopyLogWorker",
            "RepoCopyPolicy", "NasBackupCopy", "DirectBackupSync"
        };
    }
}
