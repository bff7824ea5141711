/*
 * Collects the fixed values shared across the namespace: display and message strings, canonical
 * level and cloud labels, capture tags, environment and configuration names, query file names, and
 * enums whose members carry StringValue display text. Two tables turn a JobType or a JobMethod
 * into a CanonicalLevel string, and a third turns a JobMethod into a numeric level code; the two
 * method tables share their keys and have to agree. SpecificErrorMessageRanges lists error codes
 * as lower/upper pairs. Utils reads EnvConstants to detect test runs, and ScheduleExtractor tags
 * its entries with ScheduleEntryType.
 */
using System;
using Selrifen.ManagedAPI;
using System.Collections.Generic;

namespace RenveVel.Common
{
    /// <summary>
    /// Nested static classes group string and number constants by topic, while the enums and lookup
    /// tables sit directly in Constants, so callers write Constants.JobType or
    /// Constants.CanonicalLevelMap.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Canonical levels of dataset are not specified.
        /// When a new value is added to the Pellara UDP dataset, we don't how to determine
        /// the canonical level of the dataset.
        /// So, set specific canonical levels of dataset which we know as a prefix(eg. 101 for Full) here and
        /// if the canonical level does not shown the value below, we use the prefix("101")to distinguish unknown dataset type as Full.
        /// </summary>
        public static class TextConstants
        {
            /// <summary>
            /// Fixed literals for display and comparison; True is the lower-case "true", so an
            /// ordinal == test will not match "True" or "TRUE".
            /// </summary>
            public const string Unavailable = "n/a";
            public const string Unknown = "Unknown";
            public const string UnknownValue = "?";
            public const string True = "true";
            public const string Yes = "Yes";
            public const string No = "No";
            public const string On = "On";
            public const string Off = "Off";

            /// <summary>
            /// Composite format string whose {0} takes the error code; it ends in a colon and a
            /// space so a link can be appended directly after it.
            /// </summary>
            public const string SpecificDocumentationErrorMsg = "Please find more information about the error code '{0}' at the following link: ";
            /// <summary>
            /// Link template with {0} inside the page anchor, so string.Format with the same error
            /// code fills both this and the message above.
            /// </summary>
            public const string SpecificDocumentationErrorUrl = "https://documentation.pellara.com/Pellara-UDP/Available/ErrorGuide/ENU/HTML/EMG/default.htm#Error_Message_{0}.htm";

            /// <summary>
            /// Fallback message for codes with no specific page; it still takes the code at {0},
            /// while the paired generic link below has no placeholder and can be used unformatted.
            /// </summary>
            public const string GenericDocumentationErrorMsg = "We couldn't find documentation for the error code '{0}'. Usually, in such cases, the error is treated as a 'Common Error or Warning Message.' Please visit the documentation link below for more information: ";
            public const string GenericDocumentationErrorUrl = "https://documentation.pellara.com/Pellara-UDP/Available/ErrorGuide/ENU/HTML/EMG/default.htm#EMG/udp_intro_EM.htm";

            /// <summary>
            /// {0} receives the property name, e.g. string.Format with "Username" yields
            /// "'Username' property is empty.".
            /// </summary>
            public const string PropertyEmptyMessage = "'{0}' property is empty.";
            public const string MediaOpsMethod = "WRITE";
            /// <summary>
            /// Equals the level code that CanonicalMethodLevelMap gives to the Full,
            /// CopyRecoveryPoint, FileCopy and Unknown methods, next to 102 for Incremental and 103
            /// for Verify.
            /// </summary>
            public const int UnknownLevelMapPrefix = 101;
        }

        /// <summary>
        /// The string values, not the field names, are what the maps below store, e.g.
        /// ReplicationWrite holds "Replication Write" with a space.
        /// </summary>
        public static class CanonicalLevel
        {
            public const string Incremental = "Incremental";
            public const string Restore = "Restore";
            public const string Full = "Full";
            public const string ReplicationWrite = "Replication Write";
            public const string Other = "Other";
        }

        /// <summary>
        /// Generic_Cloud is plain "Cloud", the word that all three provider labels end with.
        /// </summary>
        public static class CanonicalType
        {
            public const string AWS_Cloud = "AWS Cloud";
            public const string GCP_Cloud = "GCP Cloud";
            public const string Azure_Cloud = "Azure Cloud";
            public const string Generic_Cloud = "Cloud";
        }

        /// <summary>
        /// CompletedJobs ends in "Tag" while CompletedJobsCapture does not, so the two are distinct
        /// keys despite the shared stem.
        /// </summary>
        public static class CaptureTags
        {
            public const string CompletedJobs = "CompletedJobsTag";
            public const string JobEventLogs = "JobEventLogsTag";
            public const string ServerVersions = "ServerVersionsTag";
            public const string TestConnection = "TestConnectionTag";
            public const string CompletedJobsCapture = "CompletedJobsCapture";
        }

        public static class EnvConstants
        {
            /// <summary>
            /// Utils.IsTestEnvironment compares the variable named above with this value by ordinal
            /// equality, so only the exact text "Testing" counts; Utils.SetTestEnvironment writes
            /// this value.
            /// </summary>
            public const string ASPNETCORE_ENVIRONMENT = "ASPNETCORE_ENVIRONMENT";
            public const string TestingEnvironment = "Testing";
        }
        /// <summary>
        /// the value of the job level
        /// </summary>
        public enum JobType
        {
            /// <summary>
            /// Numbering has gaps (4, 6, 7, 12, 17–19, 21, 23, 25–29, 33–39), so casting an
            /// arbitrary int to JobType can give an unnamed value; such values and Unknown (-1)
            /// have no entry in CanonicalLevelMap.
            /// </summary>
            [StringValue("Unknown")]                                      Unknown = -1,
            [StringValue("Backup job")]                                   BackupJob = 0,
            [StringValue("Restore job")]                                  RestoreJob = 1,
            [StringValue("Copy Recovery Point job")]                      CopyRecoveryPointJob = 2,
            [StringValue("Backup job for Host-Based VM Backup")]          HostBasedVMBackupJob = 3,
            [StringValue("Recovery job for Host-Based VM Backup")]        HostBasedVMRecoveryJob = 5,
            [StringValue("File Copy Backup job")]                         FileCopyBackupJob = 8,
            [StringValue("File Copy Purge job")]                          FileCopyPurgeJob = 9,
            [StringValue("File Copy Recovery job")]                       FileCopyRecoveryJob = 10,
            [StringValue("File System Catalog job")]                      FileSystemCatalogJob = 11,
            [StringValue("Exchange Granular Recovery Catalog job")]       ExchangeGranularRecoveryCatalogJob = 13,
            [StringValue("File Copy Catalog Resync job")]                 FileCopyCatalogResyncJob = 14,
            [StringValue("File System Catalog job for Host-Based VM Backup")] HostBasedVMFileSystemCatalogJob = 15,
            [StringValue("On-demand File System Catalog job")]            OnDemandFileSystemCatalogJob = 16,
            [StringValue("On-demand File System Catalog job for Host-Based VM Backup")] OnDemandHostBasedVMFileSystemCatalogJob = 20,
            [StringValue("Out-bound Replication job")]                    OutboundReplicationJob = 22,
            [StringValue("In-bound Replication job")]                     InboundReplicationJob = 24,
            [StringValue("Merge job")]                                    MergeJob = 30,
            [StringValue("Merge job for Host-Based VM Backup")]           HostBasedVMMergeJob = 31,
            [StringValue("Merge job running on RPS Server")]              RPSMergeJob = 32,
            [StringValue("Virtual Conversion job for Virtual Standby")]   VirtualConversionJobForVirtualStandby = 40,
            [StringValue("Virtual Conversion job for Virtual Standby running on an RPS Server")] RPSVirtualConversionJobForVirtualStandby = 41,
            [StringValue("Bare Metal Recovery job")]                      BareMetalRecoveryJob = 42
        };

        /// <summary>
        /// the value of the job method
        /// </summary>
        public enum JobMethod
        {
            [StringValue("Unknown")]                    Unknown = -1,
            [StringValue("Full backup job")]            FullBackupJob = 0,
            [StringValue("Incremental backup job")]     IncrementalBackupJob = 1,
            [StringValue("Verify backup job")]          VerifyBackupJob = 2,
            /// <summary>
            /// All has no explicit value, so the compiler gives it the previous member plus one:
            /// VerifyBackupJob is 2, which makes All equal to 3, the slot just before
            /// FileCopyBackupJob = 4.
            /// </summary>
            [StringValue("All")]                        All,
            [StringValue("File Copy backup job")]       FileCopyBackupJob = 4,
            [StringValue("Copy Recovery Point backup job")]            CopyRecoveryPointBackupJob = 5,
        };
                        
        /// <summary>
        /// the value of the friendly job status
        /// </summary>
        public enum JobStatus
        {
            /// <summary>
            /// Values run 0–12 with 8 absent, plus All at -1 and Missed at 10000, so an int status
            /// outside these has no named member.
            /// </summary>
            [StringValue("All")]                        All = -1,
            [StringValue("Active")]                     Active = 0,
            [StringValue("Finished")]                   Finished = 1,
            [StringValue("Canceled")]                   Canceled = 2,
            [StringValue("Failed")]                     Failed = 3,
            [StringValue("Incomplete")]                 Incomplete = 4,
            [StringValue("Idle")]                       Idle = 5,
            [StringValue("Waiting")]                    Waiting = 6,
            [StringValue("Crash")]                      Crash = 7,
            [StringValue("License Failed")]             LicenseFailed = 9,
            [StringValue("Backupjob_PROC_EXIT")]        BackupJobProcExit = 10,
            [StringValue("Skipped")]                    Skipped = 11,
            [StringValue("Stop")]                       Stop = 12,
            [StringValue("Missed")]                     Missed = 10000,
        };

        public enum Severity
        {
            [StringValue("All")]                        All = -1,
            [StringValue("Information")]                Information = 1,
            [StringValue("Warning")]                    Warning = 2,
            [StringValue("Error")]                      Error = 4,
            /// <summary>
            /// Defined as the bitwise OR of Error (4) and Warning (2), giving 6; Information (1) is
            /// a separate bit, although the enum carries no [Flags] attribute.
            /// </summary>
            [StringValue("Error and Warning")]          ErrorAndWarning = Error | Warning,
        };

        /// <summary>
        /// Plain codes, not bit flags like NodeHostType below; Other (100) and Unsupported (200)
        /// sit apart from the 0–3 run.
        /// </summary>
        public enum MachineType
        {
            [StringValue("Undetected")]                 Undetected = 0,
            [StringValue("Physical Machine")]           PhysicalMachine = 1,
            [StringValue("VMware Virtual Machine")]     VsphereVM = 2,
            [StringValue("Hyper-V Virtual Machine")]    HyperVVM = 3,
            [StringValue("Other")]                      Other = 100,
            [StringValue("Unsupported")]                Unsupported = 200
        }

        /// <summary>
        /// Named values are single bits except Unknown (0) and LinuxVM_ESX, and a host's kinds
        /// combine with |; HasFlag(Unknown) is true for every value because its mask is zero.
        /// </summary>
        [Flags]
        public enum NodeHostType
        {
            [StringValue("Unknown")]                        Unknown = 0,
            [StringValue("Physical Machine")]               PhysicalMachine = 1,
            [StringValue("VMware Virtual Machine")]         VMwareVM = 2,
            [StringValue("Hyper-V Virtual Machine")]        HyperVVM = 4,
            [StringValue("VM Import from Host-Based VM Backup")] VMImportHostBased = 8,
            [StringValue("VS Monitor")]                     VSMonitor = 16,
            [StringValue("VS Monitee")]                     VSMonitee = 32,
            [StringValue("Node Import from High Availability")] NodeImportHA = 64,
            [StringValue("Node Import from High Availability and Host-Based VM Backup")] NodeImportHA_HostBasedVM = 128,
            [StringValue("Node Import from the Recovery Point Server")] NodeImportRPS = 256,
            [StringValue("Node Import from the Replication Recovery Point Server")] NodeImportReplicationRPS = 512,
            [StringValue("Non-Windows VM")]                 NonWindowsVM = 1024,
            [StringValue("Linux Node")]                     LinuxNode = 2048,
            /// <summary>
            /// 262144 is 2^18; bits 2^12 and 2^14 to 2^17 have no member, and 2^13 appears only
            /// inside LinuxVM_ESX.
            /// </summary>
            [StringValue("Node with UNC Path")]             NodeWithUNCPath = 262144,
            /// <summary>
            /// 8194 is 8192 plus 2, so this value carries the VMwareVM bit together with a bit that
            /// no other member names, and HasFlag(VMwareVM) is true for it.
            /// </summary>
            [StringValue("Linux VM on ESX/vSphere")]        LinuxVM_ESX = 8194
        }

        /// <summary>
        /// Holds all 22 JobType members except Unknown, e.g. MergeJob (30) maps to "Other" and
        /// CopyRecoveryPointJob (2) to "Replication Write". No job type maps to Incremental; that
        /// level comes only from CanonicalMethodNameMap. Indexing with Unknown or an unnamed cast
        /// value throws KeyNotFoundException, while TryGetValue returns false.
        /// </summary>
        public static readonly Dictionary<JobType, string> CanonicalLevelMap = new Dictionary<JobType, string> {
            { JobType.BackupJob,                        CanonicalLevel.Full },
            { JobType.RestoreJob,                       CanonicalLevel.Restore },
            { JobType.CopyRecoveryPointJob,             CanonicalLevel.ReplicationWrite },
            { JobType.HostBasedVMBackupJob,             CanonicalLevel.Full },
            { JobType.HostBasedVMRecoveryJob,           CanonicalLevel.Restore },
            { JobType.FileCopyBackupJob,                CanonicalLevel.Other },
            { JobType.FileCopyPurgeJob,                 CanonicalLevel.Other },
            { JobType.FileCopyRecoveryJob,              CanonicalLevel.Restore },
            { JobType.FileSystemCatalogJob,             CanonicalLevel.Full },
            { JobType.ExchangeGranularRecoveryCatalogJob, CanonicalLevel.Full },
            { JobType.FileCopyCatalogResyncJob,         CanonicalLevel.Other },
            { JobType.HostBasedVMFileSystemCatalogJob,  CanonicalLevel.Full },
            { JobType.OnDemandFileSystemCatalogJob,     CanonicalLevel.Full },
            { JobType.OnDemandHostBasedVMFileSystemCatalogJob, CanonicalLevel.Full },
            { JobType.OutboundReplicationJob,           CanonicalLevel.ReplicationWrite },
            { JobType.InboundReplicationJob,            CanonicalLevel.ReplicationWrite },
            { JobType.MergeJob,                         CanonicalLevel.Other },
            { JobType.HostBasedVMMergeJob,              CanonicalLevel.Other },
            { JobType.RPSMergeJob,                      CanonicalLevel.Other },
            { JobType.VirtualConversionJobForVirtualStandby,    CanonicalLevel.Full },
            { JobType.RPSVirtualConversionJobForVirtualStandby, CanonicalLevel.Full },
            { JobType.BareMetalRecoveryJob,             CanonicalLevel.Restore },
        };

        /// <summary>
        /// Keys are every JobMethod member except All (3); Unknown falls back to Full, and
        /// VerifyBackupJob is the only method mapped to Other.
        /// </summary>
        public static readonly Dictionary<JobMethod, string> CanonicalMethodNameMap = new Dictionary<JobMethod, string>
        {
            { JobMethod.FullBackupJob,      CanonicalLevel.Full },
            { JobMethod.IncrementalBackupJob, CanonicalLevel.Incremental },
            { JobMethod.CopyRecoveryPointBackupJob, CanonicalLevel.Full },
            { JobMethod.FileCopyBackupJob, CanonicalLevel.Full },
            { JobMethod.VerifyBackupJob,    CanonicalLevel.Other },
            { JobMethod.Unknown, CanonicalLevel.Full }
        };

        /// <summary>
        /// Numeric counterpart of the map above with the same six keys: each method named Full
        /// there gets 101 here, Incremental gets 102 and the Other one (Verify) gets 103, so a
        /// change to one map needs the matching change to the other.
        /// </summary>
        public static readonly Dictionary<JobMethod, long> CanonicalMethodLevelMap = new Dictionary<JobMethod, long>
        {
            { JobMethod.FullBackupJob,      101 },
            { JobMethod.IncrementalBackupJob, 102 },
            { JobMethod.CopyRecoveryPointBackupJob, 101 },
            { JobMethod.FileCopyBackupJob, 101 },
            { JobMethod.VerifyBackupJob,    103 },
            { JobMethod.Unknown, 101 }
        };

        /// <summary>
        /// Pairs of error codes, lower bound first; most cover a block of about a hundred codes,
        /// and pairs such as { 15283, 15283 } name a single code. The pairs are sorted ascending
        /// and do not overlap, so a scan can stop at the first pair whose lower bound is above the
        /// code.
        /// </summary>
        public static int[][] SpecificErrorMessageRanges = new int[][]
        {
            new[] { 10000, 10100 },
            new[] { 10101, 10200 },
            new[] { 10201, 10300 },
            new[] { 10301, 10400 },
            new[] { 10401, 10500 },
            new[] { 10501, 10600 },
            new[] { 10601, 10700 },
            new[] { 10701, 10800 },
            new[] { 10801, 10900 },
            new[] { 10901, 11000 },
            new[] { 11001, 11100 },
            new[] { 15000, 15100 },
            new[] { 15101, 15200 },
            new[] { 15283, 15283 },
            new[] { 15401, 15500 },
            new[] { 15560, 15560 },
            new[] { 15601, 15700 },
            new[] { 15801, 15900 },
            new[] { 15901, 16000 },
            new[] { 20000, 20100 },
            new[] { 20101, 20200 },
            new[] { 20201, 20300 },
            new[] { 20301, 20400 },
            new[] { 20401, 20500 },
            new[] { 20501, 20600 },
            new[] { 20601, 20700 },
            new[] { 20701, 20800 },
            new[] { 25000, 25100 },
            new[] { 25101, 25200 },
            new[] { 30781, 30781 },
            new[] { 30843, 30843 },
            new[] { 30901, 31000 },
            new[] { 35115, 35115 },
            new[] { 35116, 35116 },
            new[] { 38082, 38082 }
        };

        public static class ConfigConstants
        {
            /// <summary>
            /// RepositoryOptions.MaxParallelism does not take this value by itself; that property
            /// starts at 0 until assigned.
            /// </summary>
            public const int MaxParallelism = 4;
            public const string Default = "default";
            /// <summary>
            /// The value has a space ("auto detect"), so text compared with it needs the same
            /// spelling and case.
            /// </summary>
            public const string AutoDetect = "auto detect";
            public const string DefaultDBInstance = "PELLARA_APP";
        }

        /// <summary>
        /// The two message codes share one stem and differ only in their last digit, while
        /// ERRORMSGPREFIX is a separate short prefix string.
        /// </summary>
        public static class DefaultErrorCodes
        {
            public const string ARCSUDP_STANDARDMSGCODE = "BOC_UDP0000";
            public const string ARCSUDP_ERRORMSGCODE = "BOC_UDP0001";
            public const string ARCSUDP_ERRORMSGPREFIX = "UDP_";
        }

        /// <summary>
        /// Values are dotted names ending in .sql, not query text, and they start with the
        /// program's own root namespace; they are static fields rather than const.
        /// </summary>
        public static class SqlQueries
        {
            public static string TestConnection = "RenveVel.Dal.Queries.TestConnection.sql";
            public static string ServerVersions = "RenveVel.Dal.Queries.ServerVersions.sql";
            public static string CompletedJobs = "RenveVel.Dal.Queries.CompletedJobs.sql";
            public static string CompletedJobs_EventLogs = "RenveVel.Dal.Queries.CompletedJobs_EventLogs.sql";
        }

        /// <summary>
        /// Data constants for unavailable values
        /// </summary>
        public static class DataConstants
        {
            /// <summary>
            /// -1 keeps a missing count or code apart from a genuine 0; it is the same number that
            /// JobType.Unknown and JobMethod.Unknown use.
            /// </summary>
            public const long UnavailableCount = -1;
            public const long UnavailableCode = -1;
        }

        public static class ScheduleType
        {
            public const string Daily = "Daily";
            public const string Weekly = "Weekly";
            public const string Monthly = "Monthly";
            /// <summary>
            /// None holds the phrase "No Schedule" rather than the word "None".
            /// </summary>
            public const string None = "No Schedule";
        }

        // Enum to categorize schedule entry types.
        public enum ScheduleEntryType
        {
            /// <summary>
            /// ScheduleExtractor tags backup items and every Day, Week, Month and Annual period
            /// entry as Backup, merge items as Merge and throttle items as Throttle.
            /// </summary>
            Backup,
            Merge,
            Throttle
        }
    }
}
