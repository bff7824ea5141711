/*
 * Turns numeric codes into display labels. Integer job-type, repository-type and retention-period
 * codes are first checked with Enum.IsDefined against the nested enums. Codes that pass are cast
 * and handed to private switch-based converters that return a label string. Codes that fail return
 * "Unknown" for jobs and repositories, or an empty string for periods, without reaching any
 * switch. Job and repository lookups take two steps: a Try converter may return null or a default,
 * and a wrapper replaces a null or empty result with "Unknown". Session-status helpers compare raw
 * integers with SessionStatus members, and two client-type methods switch straight on integer ids
 * with a default label.
 */
using System;

namespace Veeam
{
    
    /// <summary>
    /// Has no fields, only nested enums and conversion methods, so an instance carries no data. An
    /// instance is needed only to call GetSessionStatus and CheckSessionStatus, the two methods
    /// that are not static.
    /// </summary>
    internal class VeeamCanonicalInfo
    {
        /// <summary>
        /// Job type codes with explicit values that are not contiguous. Gaps such as 43 to 45, 49
        /// and 59 are not declared, so GetJobTypeDescription returns "Unknown" for them. A member
        /// added here without a matching case in TryConvertJobTypeToString also ends up as
        /// "Unknown", because that switch has no default and falls through to null.
        /// </summary>
        internal enum JobType
        {
            Backup = 0,
            Replica = 1,
            Copy = 2,
            DRV = 3,
            RestoreVm = 4,
            RestoreVmFiles = 5,
            RestoreFiles = 6,
            Failover = 7,
            QuickMigration = 8,
            UndoFailover = 9,
            FileLevelRestore = 10,
            LinuxFileLevelRestore = 11,
            InstantRecovery = 12,
            RestoreHdd = 13,
            Failback = 14,
            PermanentFailover = 15,
            UndoFailback = 16,
            CommitFailback = 17,
            ShellRun = 18,
            VolumesDiscover = 19,
            HvCtpRescan = 20,
            CatCleanup = 21,
            SanRescan = 22,
            CreateSanSnapshot = 23,
            FileTapeBackup = 24,
            FileTapeRestore = 25,
            TapeValidate = 26,
            TapeInventory = 27,
            VmTapeBackup = 28,
            VmTapeRestore = 29,
            SanMonitor = 30,
            DeleteSanSnapshot = 31,
            TapeErase = 32,
            TapeEject = 33,
            TapeExport = 34,
            TapeImport = 35,
            TapeCatalog = 36,
            TapeLibrariesDiscover = 37,
            PowerShellScript = 38,
            VmReconfig = 39,
            VmStart = 40,
            VcdVAppRestore = 41,
            VcdVmRestore = 42,
            HierarchyScan = 46,
            ViVmConsolidation = 47,
            ApplicationLevelRestore = 48,
            RemoteReplica = 50,
            BackupSync = 51,
            SqlLogBackup = 52,
            LicenseAutoUpdate = 53,
            OracleLogBackup = 54,
            TapeMarkAsFree = 55,
            TapeDeleteFromLibrary = 56,
            TapeMoveToMediaPool = 57,
            TapeCatalogue = 58,
            StorageCopyPolicy = 60,
            StorageCopyWorker = 61,
            StorageCopyParentWorker = 62,
            SimpleBackupCopyWorker = 63,
            QuickMigrationCheck = 64,
            SimpleBackupCopyPolicy = 65,
            SimpleSqlBackupCopyWorker = 68,
            SimpleOracleBackupCopyWorker = 69,
            SimpleBackupCopyParentWorker = 70,
            SimplePostgresBackupCopyWorker = 71,
            RepoCopyPolicy = 73,
            PostgreSqlLogBackup = 74,
            UnarchiveSanSnapshot = 75,
            HealthCheck = 76,
            StorageCopyLogWorker = 77,
            ConfBackup = 100,
            ConfRestore = 101,
            ConfResynchronize = 102,
            WaGlobalDedupFill = 103,
            DatabaseMaintenance = 104,
            RepositoryMaintenance = 105,
            InfrastructureRescan = 106,
            DiskInstantRecovery = 110,
            DiskInstantPublishingViaNfs = 111,
            DiskInstantPublishingViaMount = 112,
            MountServiceMount = 113,
            InstantFileShareRestore = 120,
            CheckRootSecurityInfoForNasBackup = 121,
            FileShareMigration = 122,
            FirstClassDiskInstantRestore = 130,
            FirstClassDiskQuickMigration = 131,
            HvLabDeploy = 200,
            HvLabDelete = 201,
            FailoverPlan = 202,
            UndoFailoverPlan = 203,
            FailoverPlanTask = 204,
            UndoFailoverPlanTask = 205,
            PlannedFailover = 206,
            ViLabDeploy = 207,
            ViLabDelete = 208,
            ViLabStart = 209,
            Cloud = 300,
            CloudApplDeploy = 301,
            HardwareQuotasProcessing = 302,
            ReconnectVpn = 303,
            DisconnectVpn = 304,
            OrchestratedTask = 305,
            ViReplicaRescan = 306,
            ExternalRepositoryMaintenance = 307,
            DeleteBackup = 308,
            CloudProviderRescan = 309,
            CdpReplica = 316,
            AzureApplDeploy = 401,
            TapeTenantRestore = 500,
            TapeCopy = 501,
            TapeDeletedObjectsCleanUp = 502,
            /// <summary>
            /// Declared, but the label switch has no case for it. Code 666 therefore passes
            /// Enum.IsDefined, gets null from the switch, and JobTypeToString turns that into
            /// "Unknown". The output is the same as for an undeclared code.
            /// </summary>
            Unknown = 666,
            EndpointBackup = 4000,
            EndpointRestore = 4005,
            BackupCacheSync = 4010,
            EndpointSqlLogBackup = 4020,
            EndpointOracleLogBackup = 4021,
            OracleRMANBackup = 4030,
            SapHanaBackintBackup = 4031,
            OracleRMANRestore = 4032,
            SapHanaBackintRestore = 4033,
            OracleRMANBackupCopyWorker = 4035,
            SapHanaBackintBackupCopyWorker = 4037,
            PluginBackupCopyPolicy = 4038,
            SapOracleBackintBackup = 4040,
            SapOracleBackintRestore = 4041,
            SapOracleBackintBackupCopyWorker = 4042,
            MSSQLPluginBackup = 4043,
            MSSQLPluginRestore = 4044,
            MSSQLPluginBackupCopyWorker = 4045,
            DB2PluginBackup = 4046,
            DB2PluginRestore = 4047,
            DB2PluginBackupCopyWorker = 4048,
            DbPluginMetaUpgradeJob = 4100,
            CloudBackup = 5000,
            RestoreVirtualDisks = 6000,
            RestoreAgentVolumes = 6001,
            InfraItemSave = 7000,
            InfraItemUpgrade = 7001,
            InfraItemDelete = 7002,
            AzureWinProxySave = 7003,
            FileServerSave = 7004,
            CdpClustersDeploy = 7100,
            CdpVcdDeploy = 7101,
            VmsLinuxTransportMgmt = 7200,
            FileLevelRestoreByEnterprise = 8000,
            RepositoryEvacuate = 9000,
            LogsExport = 10000,
            InfraStatistic = 10001,
            BackgroundOperation = 10002,
            AzureVmRestore = 11000,
            EpAgentManagement = 12000,
            EpAgentDiscoveryObsolete = 12001,
            EpAgentPolicy = 12002,
            EpAgentBackup = 12003,
            EpAgentTestCreds = 12004,
            EpAgentDiscovery = 12005,
            Retention = 12006,
            EpAgentOperationBackupNow = 12007,
            EpAgentOperationActiveFull = 12008,
            EpAgentOperationStopBackup = 12009,
            EpAgentOperationPurgeCache = 12010,
            EpPluginPolicy = 12100,
            EpPluginPolicyLog = 12101,
            NasBackup = 13000,
            NasBackupBrowse = 13001,
            NasRestore = 13002,
            NasBackupCopy = 13003,
            NasDownloadMeta = 13004,
            NasSyncState = 13005,
            NasRelocateBackup = 13006,
            NasHealthCheckBackup = 13007,
            VmbApiPolicyTempJob = 14000,
            PlatformSnapshotJob = 15000,
            PlatformBackupJob = 15001,
            PlatformSnapshotCopyJob = 15002,
            PlatformServiceJob = 15003,
            PlatformBackupArchieveJob = 15004,
            PlatformIndexing = 15005,
            AmazonRestore = 16000,
            StagedRestore = 17000,
            ArchiveBackup = 18000,
            ArchiveRehydration = 18001,
            ArchiveSync = 18003,
            ArchiveCopy = 18004,
            ArchiveFreezing = 18005,
            PublishBackup = 18006,
            CloudBinArchiveTierDownload = 18007,
            DirectBackupSync = 18008,
            HvStagedRestore = 19000,
            VbkExport = 20000,
            GuestScriptingConnect = 21000,
            ForeignTransform = 22000,
            AuditZip = 23000,
            CustomPlatformRestoreVm = 24000,
            CustomPlatformDiskRestore = 24001,
            CustomPlatformFileLevelRestore = 24002,
            CustomPlatformBackupDataRetrieval = 24003,
            CustomPlatformConfigurationRestore = 24004,
            SwitchReplicaToProduction = 25000,
            RestAutomation = 26000,
            GoogleRestore = 27000,
            PerVmParentBackup = 28000,
            PerVmBackupUpgradeJob = 28100,
            PerVmMoveBackup = 28200,
            PerVmCopyBackup = 28201,
            RepairDbPluginBackup = 28300,
            SimpleCopyExternalBackupWatcher = 30000,
            CheckPointRemoval = 33200,
            /// <summary>
            /// Also declared without a case in the label switch, so 666666 produces "Unknown"
            /// through the null fallback rather than through the IsDefined check.
            /// </summary>
            ShadowAncillarySession = 666666,
        }

        /// <summary>
        /// Repository type codes. They start at -1 for Undefined and then run from 0 to 36 without
        /// gaps, so any int from -1 through 36 passes Enum.IsDefined in
        /// GetRepositoryTypeDescription.
        /// </summary>
        internal enum RepositoryType
        {
            /// <summary>
            /// The only negative member. It has its own case in the label switch, so it shows as
            /// "Undefined" rather than "Unknown".
            /// </summary>
            Undefined = -1,
            WinLocal = 0,
            LinuxLocal = 1,
            CifsShare = 2,
            DDBoost = 3,
            Cloud = 4,
            HPStoreOnce = 5,
            ExaGrid = 6,
            Foreign = 7,
            SanSnapshotOnly = 8,
            HPStoreOnceIntegration = 9,
            ExtendableRepository = 10,
            AmazonS3 = 11,
            AzureStorage = 12,
            AmazonS3Glacier = 13,
            AmazonS3Compatible = 14,
            Tape = 15,
            AmazonS3External = 16,
            AzureStorageExternal = 17,
            Quantum = 18,
            IbmCosS3 = 19,
            Nfs = 20,
            AzureDataBox = 21,
            PlatformServiceExternal = 22,
            GoogleCloudStorage = 23,
            AzureArchiveStorage = 24,
            AmazonSnowball = 25,
            GoogleCloudStorageExternal = 26,
            SmartObjectS3 = 27,
            Infinidat = 28,
            Fujitsu = 29,
            PlatformServiceVmbApi = 30,
            AmazonS3GlacierExternal = 31,
            GoogleArchiveStorageExternal = 32,
            AzureArchiveStorageExternal = 33,
            HPStoreOnceCloudBank = 34,
            LinuxHardened = 35,
            WasabiS3 = 36
        }

        /// <summary>
        /// Session result codes. Only 0, 2, 3, 5, 6 and 13 are declared, so CheckSessionStatus
        /// returns false for other integers such as 1 or 4 before any comparison is made.
        /// </summary>
        internal enum SessionStatus
        {
            Success = 0,
            Failed = 2,
            Warning = 3,
            InProgress = 5,
            Pending = 6,
            DirtyBlocks = 13
        }

        /// <summary>
        /// Retention period codes 0 to 11 with no gaps. Each one maps to a short letter code in
        /// GFS_PeriodToString; 0 maps to an empty string, the same result GetGFS_PeriodDescription
        /// gives for undeclared codes.
        /// </summary>
        internal enum GFS_Period
        {
            Undefined = 0,
            Weekly = 1,
            Monthly = 2,
            Weekly_Monthly = 3,
            Every_2_Months = 4,
            Quarterly = 5,
            Every_2_Quarters = 6,
            Semi_Annually = 7,
            Yearly = 8,
            Every_2_Years = 9,
            Forever = 10,
            Weekly_Monthly_Yearly = 11,
        }

        /// <summary>
        /// Wraps the Try converter so callers never receive null. A declared member that has no
        /// switch case, such as RepoCopyPolicy, EpAgentTestCreds or VmsLinuxTransportMgmt, comes
        /// back as "Unknown".
        /// </summary>
        private static string JobTypeToString(JobType jobType)
        {
            string resString = TryConvertJobTypeToString(jobType);

            // IsNullOrEmpty catches the null returned after the switch for uncovered members. No
            // case above returns an empty string, so in practice only null triggers the fallback.
            return String.IsNullOrEmpty(resString) ? "Unknown" : resString;
        }

        /// <summary>
        /// Each covered member returns a fixed label, and the switch has no default. Several
        /// members share a label, so a label cannot be mapped back to one job type: "Backup Copy"
        /// comes from BackupSync, the three SimpleBackupCopy values, PluginBackupCopyPolicy and
        /// NasBackupCopy.
        /// </summary>
        private static string TryConvertJobTypeToString(JobType jobType)
        {
            switch (jobType)
            {
                case JobType.Backup:
                    return "Backup";
                case JobType.Replica:
                    return "Replication";
                case JobType.Copy:
                    return "Copy";
                case JobType.DRV:
                    return "SureBackup";
                case JobType.RestoreVm:
                    return "Full VM Restore";
                case JobType.RestoreVmFiles:
                    return "VM File Restore";
                case JobType.RestoreFiles:
                    return "File Restore";
                case JobType.Failover:
                    return "Failover";
                case JobType.QuickMigration:
                    return "Quick Migration";
                case JobType.UndoFailover:
                    return "Undo Failover";
                case JobType.FileLevelRestore:
                    return "Guest File Restore (Windows)";
                case JobType.LinuxFileLevelRestore:
                    return "Guest File Restore (Multi-OS)";
                case JobType.InstantRecovery:
                    return "Instant VM Recovery";
                case JobType.RestoreHdd:
                    return "VM Disk Restore";
                case JobType.Failback:
                    return "Failback";
                case JobType.PermanentFailover:
                    return "Permanent Failover";
                case JobType.UndoFailback:
                    return "Undo Failback";
                case JobType.CommitFailback:
                    return "Commit Failback";
                case JobType.ShellRun:
                    return "User Interface Launch";
                case JobType.VolumesDiscover:
                    return "Volume Discovery";
                case JobType.HvCtpRescan:
                    return "Hyper-V CBT Rescan";
                case JobType.CatCleanup:
                    return "Catalog Cleanup";
                case JobType.SanRescan:
                    return "Storage Rescan";
                case JobType.CreateSanSnapshot:
                    return "Storage Snapshot Creation";
                case JobType.FileTapeBackup:
                    return "File to Tape Backup";
                case JobType.FileTapeRestore:
                    return "File from Tape Restore";
                case JobType.TapeValidate:
                    return "Tape Verification";
                case JobType.TapeInventory:
                    return "Tape Inventorying";
                case JobType.VmTapeBackup:
                    return "Backup to Tape";
                case JobType.VmTapeRestore:
                    return "VM from Tape Restore";
                case JobType.SanMonitor:
                    return "Storage Monitor";
                case JobType.DeleteSanSnapshot:
                    return "Storage Snapshot Removal";
                case JobType.TapeErase:
                    return "Tape Erase";
                case JobType.TapeEject:
                    return "Tape Eject";
                case JobType.TapeExport:
                    return "Tape Export";
                case JobType.TapeImport:
                    return "Tape Import";
                case JobType.TapeCatalog:
                    return "Tape Cataloging";
                case JobType.TapeLibrariesDiscover:
                    return "Tape Library Discovery";
                case JobType.PowerShellScript:
                    return "PowerShell Script";
                case JobType.VmReconfig:
                    return "VM Reconfiguration";
                case JobType.VmStart:
                    return "VM Start";
                case JobType.VcdVAppRestore:
                    return "Cloud Director vApp Restore";
                case JobType.VcdVmRestore:
                    return "Cloud Director VM Restore";
                case JobType.HierarchyScan:
                    return "Hierarchy Rescan";
                case JobType.ViVmConsolidation:
                    return "Snapshot Consolidation";
                case JobType.ApplicationLevelRestore:
                    return "Application Item Restore";
                // Returns the same "Replication" label as Replica, so the two job types look
                // identical in the output.
                case JobType.RemoteReplica:
                    return "Replication";
                // Four stacked cases fall through to one return. Adding a case label to this group
                // gives the new member this label too.
                case JobType.BackupSync:
                case JobType.SimpleBackupCopyWorker:
                case JobType.SimpleBackupCopyPolicy:
                case JobType.SimpleBackupCopyParentWorker:
                    return "Backup Copy";
                case JobType.SqlLogBackup:
                    return "SQL Log Backup";
                case JobType.LicenseAutoUpdate:
                    return "License Update";
                case JobType.OracleLogBackup:
                    return "Oracle Log Backup";
                case JobType.TapeMarkAsFree:
                    return "Mark as Free";
                case JobType.TapeDeleteFromLibrary:
                    return "Delete from Library";
                case JobType.TapeMoveToMediaPool:
                    return "Move to Media Pool";
                case JobType.TapeCatalogue:
                    return "Decrypted Tape Cataloging";
                // The three StorageCopy members share one label. StorageCopyLogWorker (77) is
                // declared but has no case, so it ends up as "Unknown" through the null fallback.
                case JobType.StorageCopyPolicy:
                case JobType.StorageCopyWorker:
                case JobType.StorageCopyParentWorker:
                    return "Catalyst Replication";
                case JobType.QuickMigrationCheck:
                    return "Quick Migration Test";
                case JobType.SimpleSqlBackupCopyWorker:
                    return "SQL Log Backup Copy";
                case JobType.SimpleOracleBackupCopyWorker:
                    return "Oracle Log Backup Copy";
                case JobType.SimplePostgresBackupCopyWorker:
                    return "PostgreSQL Log Backup Copy";
                case JobType.PostgreSqlLogBackup:
                    return "PostgreSQL Log Backup";
                case JobType.UnarchiveSanSnapshot:
                    return "Storage Snapshot Retrieval";
                case JobType.HealthCheck:
                    return "Backup Health Check";
                case JobType.ConfBackup:
                    return "Configuration Backup";
                case JobType.ConfRestore:
                    return "Configuration Restore";
                case JobType.ConfResynchronize:
                    return "Configuration Resynchronize";
                case JobType.WaGlobalDedupFill:
                    return "WAN Accelerator Cache Population";
                case JobType.DatabaseMaintenance:
                    return "Database Maintenance";
                case JobType.RepositoryMaintenance:
                    return "Extent Maintenance";
                case JobType.InfrastructureRescan:
                    return "Infrastructure Rescan";
                case JobType.DiskInstantRecovery:
                    return "Instant Disk Restore";
                // DiskInstantPublishingViaNfs and DiskInstantPublishingViaMount both return "Disk
                // Publish", so the label does not show which publishing path a job used.
                case JobType.DiskInstantPublishingViaNfs:
                    return "Disk Publish";
                case JobType.DiskInstantPublishingViaMount:
                    return "Disk Publish";
                case JobType.MountServiceMount:
                    return "Mount";
                case JobType.InstantFileShareRestore:
                    return "Instant File Share Recovery";
                case JobType.CheckRootSecurityInfoForNasBackup:
                    return "NAS Backup SACL Check";
                case JobType.FileShareMigration:
                    return "File Share Migration";
                case JobType.FirstClassDiskInstantRestore:
                    return "Instant Recovery for FCD";
                case JobType.FirstClassDiskQuickMigration:
                    return "FCD Quick Migration";
                // The Hv and Vi lab variants are grouped here and for deletion just below.
                // ViLabStart has its own separate "Virtual Lab" case further down.
                case JobType.HvLabDeploy:
                case JobType.ViLabDeploy:
                    return "Virtual Lab Deployment";
                case JobType.HvLabDelete:
                case JobType.ViLabDelete:
                    return "Virtual Lab Deletion";
                case JobType.FailoverPlan:
                    return "Failover Plan";
                case JobType.UndoFailoverPlan:
                    return "Undo Failover Plan";
                case JobType.FailoverPlanTask:
                    return "Failover Plan Task";
                case JobType.UndoFailoverPlanTask:
                    return "Undo Failover Plan Task";
                case JobType.PlannedFailover:
                    return "Planned Failover";
                case JobType.ViLabStart:
                    return "Virtual Lab";
                case JobType.Cloud:
                    return "Cloud Connect";
                case JobType.CloudApplDeploy:
                    return "Network Extension Appliance Deployment";
                case JobType.HardwareQuotasProcessing:
                    return "Hardware Quota Processing";
                case JobType.ReconnectVpn:
                    return "VPN Reconnect";
                case JobType.DisconnectVpn:
                    return "VPN Disconnect";
                case JobType.OrchestratedTask:
                    return "Orchestrated Task";
                case JobType.ViReplicaRescan:
                    return "Replica Rescan";
                case JobType.ExternalRepositoryMaintenance:
                    return "External Repository Maintenance";
                case JobType.DeleteBackup:
                    return "Backup Deletion";
                case JobType.CloudProviderRescan:
                    return "Service Provider Rescan";
                case JobType.CdpReplica:
                    return "CDP";
                case JobType.AzureApplDeploy:
                    return "Azure Proxy Deployment";
                case JobType.TapeTenantRestore:
                    return "Tenant Backup Restore";
                case JobType.TapeCopy:
                    return "Tape Copy";
                case JobType.EndpointBackup:
                    return "Agent Backup";
                case JobType.EndpointRestore:
                    return "Agent Restore";
                case JobType.BackupCacheSync:
                    return "Backup Cache Upload";
                // EndpointSqlLogBackup and EndpointOracleLogBackup both return "Agent Log Backup",
                // so the database kind is not visible in the label.
                case JobType.EndpointSqlLogBackup:
                    return "Agent Log Backup";
                case JobType.EndpointOracleLogBackup:
                    return "Agent Log Backup";
                case JobType.OracleRMANBackup:
                    return "Oracle RMAN Backup";
                case JobType.SapHanaBackintBackup:
                    return "SAP Backup";
                case JobType.OracleRMANRestore:
                    return "Oracle RMAN Restore";
                case JobType.SapHanaBackintRestore:
                    return "SAP Restore";
                case JobType.OracleRMANBackupCopyWorker:
                    return "Oracle RMAN Backup Copy";
                case JobType.SapHanaBackintBackupCopyWorker:
                    return "SAP Backup Copy";
                case JobType.PluginBackupCopyPolicy:
                    return "Backup Copy";
                case JobType.SapOracleBackintBackup:
                    return "SAP Backup";
                case JobType.SapOracleBackintRestore:
                    return "SAP Restore";
                case JobType.SapOracleBackintBackupCopyWorker:
                    return "SAP Backup Copy";
                case JobType.MSSQLPluginBackup:
                    return "Microsoft SQL Server Backup";
                case JobType.MSSQLPluginRestore:
                    return "Microsoft SQL Server Restore";
                case JobType.MSSQLPluginBackupCopyWorker:
                    return "Microsoft SQL Server Backup Copy";
                case JobType.DB2PluginBackup:
                    return "IBM DB2 Backup";
                case JobType.DB2PluginRestore:
                    return "IBM DB2 Restore";
                case JobType.DB2PluginBackupCopyWorker:
                    return "IBM DB2 Backup Copy";
                case JobType.DbPluginMetaUpgradeJob:
                    return "Plug-in Backup Upgrade";
                case JobType.CloudBackup:
                    return "Cloud Connect Backup";
                case JobType.RestoreVirtualDisks:
                    return "Disk Export";
                case JobType.RestoreAgentVolumes:
                    return "Volume Restore";
                // The save, upgrade and delete operations on infrastructure items share one label,
                // so the label does not say which operation ran.
                case JobType.InfraItemSave:
                case JobType.InfraItemUpgrade:
                case JobType.InfraItemDelete:
                    return "Infrastructure Items Management";
                case JobType.AzureWinProxySave:
                    return "Azure Proxy Creation";
                case JobType.FileServerSave:
                    return "File Share Update";
                // CdpClustersDeploy and CdpVcdDeploy return the same string through separate
                // cases.
                case JobType.CdpClustersDeploy:
                    return "I/O Filter Deploy";
                case JobType.CdpVcdDeploy:
                    return "I/O Filter Deploy";
                case JobType.FileLevelRestoreByEnterprise:
                    return "1-Click File Level Restore";
                case JobType.RepositoryEvacuate:
                    return "Backup Evacuation";
                case JobType.LogsExport:
                    return "Logs Export";
                case JobType.InfraStatistic:
                    return "Infrastructure Update";
                case JobType.BackgroundOperation:
                    return "Backup Import";
                case JobType.AzureVmRestore:
                    return "Restore to Azure";
                // "Agent Backup" is returned for EpAgentManagement, EpAgentBackup,
                // EpAgentOperationBackupNow and EndpointBackup alike.
                case JobType.EpAgentManagement:
                    return "Agent Backup";
                // EpAgentDiscoveryObsolete and EpAgentDiscovery share "Rescan". EpAgentTestCreds,
                // which sits between them in the enum, has no case here and yields "Unknown".
                case JobType.EpAgentDiscoveryObsolete:
                case JobType.EpAgentDiscovery:
                    return "Rescan";
                case JobType.EpAgentPolicy:
                    return "Agent Policy";
                case JobType.EpAgentBackup:
                    return "Agent Backup";
                case JobType.Retention:
                    return "Retention job";
                case JobType.EpAgentOperationBackupNow:
                    return "Agent Backup";
                case JobType.EpAgentOperationActiveFull:
                    return "Agent Active Full";
                case JobType.EpAgentOperationStopBackup:
                    return "Agent Stop Backup";
                case JobType.EpAgentOperationPurgeCache:
                    return "Agent Cache Cleanup";
                case JobType.EpPluginPolicy:
                    return "Application Backup Policy";
                case JobType.EpPluginPolicyLog:
                    return "Application Log Backup";
                case JobType.NasBackup:
                    return "File Backup";
                case JobType.NasBackupBrowse:
                    return "NAS Backup Mount";
                case JobType.NasRestore:
                    return "NAS Restore";
                case JobType.NasBackupCopy:
                    return "Backup Copy";
                case JobType.NasDownloadMeta:
                    return "NAS Metadata Download";
                case JobType.NasSyncState:
                    return "NAS Backup Sync";
                case JobType.NasRelocateBackup:
                    return "NAS Backup Copy";
                case JobType.NasHealthCheckBackup:
                    return "NAS Backup Health Check";
                case JobType.VmbApiPolicyTempJob:
                    return "Backup";
                case JobType.PlatformSnapshotJob:
                    return "Snapshot";
                case JobType.PlatformBackupJob:
                    return "Backup";
                case JobType.PlatformSnapshotCopyJob:
                    return "Snapshot Replica";
                case JobType.PlatformServiceJob:
                    return "Statistics Collection";
                case JobType.PlatformBackupArchieveJob:
                    return "Backup Archival";
                case JobType.PlatformIndexing:
                    return "Indexing";
                case JobType.AmazonRestore:
                    return "Restore to Amazon EC2";
                case JobType.StagedRestore:
                    return "Staged Restore";
                // ArchiveBackup and ArchiveCopy share one label, while the other Archive members
                // keep distinct ones.
                case JobType.ArchiveBackup:
                case JobType.ArchiveCopy:
                    return "SOBR Tiering";
                case JobType.ArchiveRehydration:
                    return "Backup Download";
                case JobType.ArchiveSync:
                    return "Archive Sync";
                case JobType.ArchiveFreezing:
                    return "Offload to Archive";
                case JobType.PublishBackup:
                    return "Retrieval Backup";
                case JobType.CloudBinArchiveTierDownload:
                    return "Archive Tier Download";
                case JobType.DirectBackupSync:
                    return "Backup Synchronization";
                case JobType.HvStagedRestore:
                    return "Hyper-V Staged Restore";
                case JobType.VbkExport:
                    return "Export Backup";
                case JobType.GuestScriptingConnect:
                    return "Guest Script";
                case JobType.ForeignTransform:
                    return "Transform";
                case JobType.AuditZip:
                    return "Audit Logs Archiving";
                case JobType.CustomPlatformRestoreVm:
                    return "Restore";
                case JobType.CustomPlatformDiskRestore:
                    return "Disk Restore";
                case JobType.CustomPlatformFileLevelRestore:
                    return "Guest File Restore";
                case JobType.CustomPlatformBackupDataRetrieval:
                    return "Appliance Retrieval Backup";
                case JobType.CustomPlatformConfigurationRestore:
                    return "Appliance Configuration Restore";
                case JobType.SwitchReplicaToProduction:
                    return "Switch Replica To Production";
                case JobType.RestAutomation:
                    return "REST Automation";
                case JobType.GoogleRestore:
                    return "Restore to GCE";
                case JobType.PerVmParentBackup:
                    return "Backup";
                case JobType.PerVmBackupUpgradeJob:
                    return "Backup Chain Upgrade";
                case JobType.PerVmMoveBackup:
                    return "Move Backup";
                case JobType.PerVmCopyBackup:
                    return "Copy Backup";
                case JobType.RepairDbPluginBackup:
                    return "Application Backup Repair";
                case JobType.CheckPointRemoval:
                    return "Checkpoint Removal";
            }

            // Reached for any JobType value that has no case above. Through GetJobTypeDescription
            // only declared members can get here, for example Unknown, TapeDeletedObjectsCleanUp
            // or SimpleCopyExternalBackupWatcher. JobTypeToString then turns this null into
            // "Unknown".
            return null;
        }

        /// <summary>
        /// Public entry point for job labels. For example, 0 passes the check and gives "Backup",
        /// and 43 is not declared, so it gives "Unknown" without entering a switch. The value 77 is
        /// declared but has no case, so it also gives "Unknown", this time through the null
        /// fallback.
        /// </summary>
        public static string GetJobTypeDescription(int jobType)
        {
            // The IsDefined check comes first because casting any int to JobType succeeds even
            // when no member has that value. Passing an int matches the enum's default int
            // underlying type.
            return Enum.IsDefined(typeof(JobType), jobType) ? JobTypeToString((JobType)jobType) : "Unknown";
        }

        /// <summary>
        /// Has the same two-step shape as JobTypeToString. Here the Try converter already returns
        /// "Unknown" from its default branch, so the null-or-empty fallback would produce the same
        /// string.
        /// </summary>
        private static string RepositoryTypeToString(RepositoryType repoType)
        {
            string resString = TryConvertRepositoryTypeToString(repoType);

            return String.IsNullOrEmpty(resString) ? "Unknown" : resString;
        }

        /// <summary>
        /// Unlike the job-type switch, this one has a default branch. Declared members without
        /// their own case reach it and become "Unknown": HPStoreOnce (5), Foreign (7),
        /// SanSnapshotOnly (8), PlatformServiceExternal (22) and PlatformServiceVmbApi (30).
        /// </summary>
        private static string TryConvertRepositoryTypeToString(RepositoryType repoType)
        {
            switch (repoType)
            {
                // Because Undefined has its own case, GetRepositoryTypeDescription(-1) returns
                // "Undefined", while -2 fails Enum.IsDefined and returns "Unknown".
                case RepositoryType.Undefined:
                    return "Undefined";
                case RepositoryType.WinLocal:
                    return "Disk (Windows)";
                case RepositoryType.LinuxLocal:
                    return "Disk (Linux)";
                case RepositoryType.CifsShare:
                    return "SMB";
                case RepositoryType.DDBoost:
                    return "Data Domain";
                case RepositoryType.Cloud:
                    return "Cloud";
                case RepositoryType.ExaGrid:
                    return "ExaGrid";
                case RepositoryType.HPStoreOnceIntegration:
                    return "HPE StoreOnce";
                case RepositoryType.ExtendableRepository:
                    return "Scale-out";
                case RepositoryType.AmazonS3:
                    return "Amazon S3";
                case RepositoryType.AzureStorage:
                    return "Microsoft Azure Blob Storage";
                // Plain and External variants often share a label, here and again for
                // AmazonS3/AmazonS3External, AzureStorage/AzureStorageExternal and
                // GoogleCloudStorage/GoogleCloudStorageExternal. The output therefore does not
                // show whether a repository is the external kind.
                case RepositoryType.AmazonS3Glacier:
                case RepositoryType.AmazonS3GlacierExternal:
                   return "Amazon Glacier";
                case RepositoryType.AmazonS3Compatible:
                    return "S3-compatible";
                case RepositoryType.Tape:
                    return "Tape";
                case RepositoryType.AmazonS3External:
                    return "Amazon S3";
                case RepositoryType.AzureStorageExternal:
                    return "Microsoft Azure Blob Storage";
                case RepositoryType.Quantum:
                    return "Quantum DXi";
                case RepositoryType.IbmCosS3:
                    return "IBM Cloud Object Storage";
                case RepositoryType.Nfs:
                    return "NFS";
                case RepositoryType.AzureDataBox:
                    return "Microsoft Azure Data Box";
                case RepositoryType.GoogleCloudStorage:
                    return "Google Cloud Storage";
                case RepositoryType.AzureArchiveStorage:
                case RepositoryType.AzureArchiveStorageExternal:
                    return "Microsoft Azure Archive Storage";
                case RepositoryType.AmazonSnowball:
                    return "AWS Snowball Edge";
                case RepositoryType.GoogleCloudStorageExternal:
                    return "Google Cloud Storage";
                case RepositoryType.SmartObjectS3:
                    return "S3-integrated";
                case RepositoryType.Infinidat:
                    return "Infinidat InfiniGuard";
                case RepositoryType.Fujitsu:
                    return "Fujitsu CS800";
                case RepositoryType.GoogleArchiveStorageExternal:
                    return "Google Cloud Archive Storage";
                case RepositoryType.HPStoreOnceCloudBank:
                    return "HPE StoreOnce Cloud Bank";
                case RepositoryType.LinuxHardened:
                    return "Hardened";
                case RepositoryType.WasabiS3:
                    return "Wasabi";
                // Catches declared members with no case. Through the public method it also returns
                // "Unknown", matching the result for undeclared codes.
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Public entry point for repository labels. For example, 1 gives "Disk (Linux)", 5 is
        /// declared but uncovered and gives "Unknown", and 37 lies outside the declared -1 to 36
        /// range and gives "Unknown" without reaching the switch.
        /// </summary>
        public static string GetRepositoryTypeDescription(int repoType)
        {
            return Enum.IsDefined(typeof(RepositoryType), repoType) ? RepositoryTypeToString((RepositoryType)repoType) : "Unknown";
        }

        /// <summary>
        /// Returns the enum's underlying integer, so Failed gives 2 and DirtyBlocks gives 13, for
        /// comparison with raw status codes. An undeclared value cast to SessionStatus passes
        /// through unchanged.
        /// </summary>
        public int GetSessionStatus(SessionStatus status)
        {
            return (int)status;
        }

        /// <summary>
        /// Returns true only when the raw status is a declared SessionStatus code and also equals
        /// statusCheck. It is an instance method, so callers need an object of this class.
        /// </summary>
        public bool CheckSessionStatus(int status, SessionStatus statusCheck)
        {
            // The && skips the comparison when IsDefined fails. For example, (2, Failed) is true
            // and (3, Failed) is false. The pair (4, (SessionStatus)4) is false because 4 is not
            // declared, even though the two integers match.
            return Enum.IsDefined(typeof(SessionStatus), status) && status == (int)statusCheck;
        }

        /// <summary>
        /// Returns a short period code, or an empty string for codes outside 0 to 11. Undefined (0)
        /// also returns an empty string, so an empty result cannot distinguish Undefined from an
        /// unrecognized code.
        /// </summary>
        public static string GetGFS_PeriodDescription(int gfs_period)
        {
            // The IsDefined guard keeps undeclared integers such as 12 or -1 away from the switch;
            // they get the empty string directly.
            return Enum.IsDefined(typeof(GFS_Period), gfs_period) ? GFS_PeriodToString((GFS_Period)gfs_period) : "";
        }

        /// <summary>
        /// Maps each period to a compact code built from the letters W, M, Q, S and Y, with a
        /// leading 2 for the every-two periods. For example, Weekly_Monthly (3) gives "WM",
        /// Every_2_Quarters (6) gives "2Q" and Weekly_Monthly_Yearly (11) gives "WMY".
        /// </summary>
        private static string GFS_PeriodToString(GFS_Period repoType)
        {
            switch (repoType)
            {
                // Undefined deliberately yields an empty string rather than a letter, the same
                // result the default branch and the public method give for unrecognized values.
                case GFS_Period.Undefined:
                    return "";
                case GFS_Period.Weekly:
                    return "W";
                case GFS_Period.Monthly:
                    return "M";
                case GFS_Period.Weekly_Monthly:
                    return "WM";
                case GFS_Period.Every_2_Months:
                    return "2M";
                case GFS_Period.Quarterly:
                    return "Q";
                case GFS_Period.Every_2_Quarters:
                    return "2Q";
                case GFS_Period.Semi_Annually:
                    return "S";
                case GFS_Period.Yearly:
                    return "Y";
                case GFS_Period.Every_2_Years:
                    return "2Y";
                case GFS_Period.Forever:
                    return "MY";
                case GFS_Period.Weekly_Monthly_Yearly:
                    return "WMY";
                // Values outside 0 to 11 return an empty string, matching the result for
                // Undefined.
                default:
                    return "";
            }
        }

        /// <summary>
        /// Switches directly on the integer without an Enum.IsDefined step, so every int gets a
        /// label. Ids 2 to 14 have their own labels, while 1, 0, negative ids and anything above 14
        /// fall to the shared default "Virtual Machine".
        /// </summary>
        public static string GetProprietaryClientType(int proprietaryClientTypeId)
        {
            switch (proprietaryClientTypeId)
            {
                case 2:
                    return "VM Disk";
                case 3:
                    return "vApp";
                case 4:
                    return "Backup";
                case 5:
                    return "Replica";
                case 6:
                    return "Physical Machine";
                case 7:
                    return "File";
                case 8:
                    return "NAS/Fileshare";
                case 9:
                    return "External Repository";
                case 10:
                    return "Object Storage Repository";
                case 11:
                    return "Agent Backup Job";
                case 12:
                    return "Linux/Windows Managed Server";
                case 13:
                    return "Hyper-V VM";
                case 14:
                    return "Nutanix AHV VM";
                // case 1 shares the default branch, so id 1 and any unmatched id such as 15 or -3
                // both return "Virtual Machine".
                case 1:
                default:
                    return "Virtual Machine";
            }
        }

        /// <summary>
        /// Takes the same ids as GetProprietaryClientType but merges some into broader labels. Ids
        /// 2 to 8 get identical labels in both methods, so the two differ only for 9 to 14. For
        /// example, 11 gives "Endpoint" here but "Agent Backup Job" there, and 13 gives "Virtual
        /// Machine" here through the default.
        /// </summary>
        public static string GetCanonicalClientType(int proprietaryClientTypeId)
        {
            switch (proprietaryClientTypeId)
            {
                case 2:
                    return "VM Disk";
                case 3:
                    return "vApp";
                case 4:
                    return "Backup";
                case 5:
                    return "Replica";
                case 6:
                    return "Physical Machine";
                case 7:
                    return "File";
                case 8:
                    return "NAS/Fileshare";
                // The two repository ids, 9 and 10, collapse into one label here, while
                // GetProprietaryClientType keeps them apart as external and object storage.
                case 9:
                case 10:
                    return "Storage Repository";
                case 11:
                    return "Endpoint";
                case 12:
                    return "Managed Server";
                // Id 14 is listed explicitly alongside 1, while 13 has no case and reaches the
                // default. Both end up as "Virtual Machine", as does any id outside 1 to 14.
                case 1:
                case 14:
                default:
                    return "Virtual Machine";
            }
        }
    }
}
