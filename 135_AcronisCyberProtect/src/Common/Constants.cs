/*
 * Holds fixed names and numbers for the Acronis integration: the activity type, retry defaults, a
 * session key name, backup level names, the API page size, capture tag names and resource type
 * strings. The one piece of logic is LevelLookup, which pairs each LevelCode with a proprietary
 * and a canonical level name. Utility.GetLevel reads this table and falls back to its Unknown
 * entry. ApiMapper fills the capture tags that contain a {0} placeholder with a policy or plan id
 * through string.Format.
 */
using Selrifen.ManagedAPI;
using System.Collections.Generic;
using System.Linq;

namespace AcronisCyberProtect.Common
{
    public class Constants
    {
        // Activity BackupType
        public const string BackupType = "Backup";

        public const int DefaultRetryCount = 5;

        public const int DefaultRetryWaitTimeoutSeconds = 330;

        public const string TokenKeyName = "X-Apigw-Session";

        // BackupLevels
        public const string Full = "Full";

        /// <summary>
        /// Replication is the one level whose two names differ: LevelLookup uses this string as the
        /// canonical name and ReplicateWriteProprietary as the proprietary name for
        /// LevelCode.Replicate.
        /// </summary>
        public const string ReplicateWriteCanonical = "Replication Write";

        public const string ReplicateWriteProprietary = "Backup Replication";
        public const string ReplicateWrite = "Archive Replication";

        public const string Unknown = "Unknown";

        public const string Incremental = "Incremental";

        public const string Differential = "Differential";

        // Page limit for API endpoint
        public const int PageSizeLimit = 200;

        /// <summary>
        /// Each entry's key equals the code stored in its value. LevelCode.Job maps to Full under
        /// both names. The field is public, static and not readonly, so any entry added or replaced
        /// at run time changes what Utility.GetLevel returns for every caller.
        /// </summary>
        public static IDictionary<LevelCode, AcronisLevel> LevelLookup = new Dictionary<LevelCode, AcronisLevel>
        {
            { LevelCode.Unknown, new AcronisLevel { code = LevelCode.Unknown, ProprietaryName = "Unknown", CanonicalName = "Unknown" } },
            { LevelCode.Job, new AcronisLevel { code = LevelCode.Job, ProprietaryName = Constants.Full, CanonicalName = Constants.Full } },
            { LevelCode.Replicate, new AcronisLevel { code = LevelCode.Replicate, ProprietaryName = Constants.ReplicateWriteProprietary, CanonicalName = Constants.ReplicateWriteCanonical  } },
            { LevelCode.Incremental, new AcronisLevel { code = LevelCode.Incremental, ProprietaryName = Constants.Incremental, CanonicalName = Constants.Incremental } },
            { LevelCode.Differential, new AcronisLevel { code = LevelCode.Differential, ProprietaryName = Constants.Differential, CanonicalName = Constants.Differential } },
        };

        /// <summary>
        /// Describes the number of hours to include activities and backup tasks during the ingestion process.
        /// </summary>
        public enum ActivityLookBackHours
        {
            /// <summary>
            /// No lookback period. It will cause the process to ingest rolling back to the last hour from the run time.
            /// </summary>
            [StringValue("0 hours")]
            Hours0 = 0,

            /// <summary>
            /// Two hours lookback.
            /// </summary>
            [StringValue("2 hours")]
            Hours2 = 2,

            /// <summary>
            /// Four hours lookback.
            /// </summary>
            [StringValue("4 hours")]
            Hours4 = 4,

            /// <summary>
            /// Eight hours lookback.
            /// </summary>
            [StringValue("8 hours")]
            Hours8 = 8,

            /// <summary>
            /// Each member's numeric value equals its hour count, so casting a member to int gives
            /// the look-back in hours. StringValue carries the text form, for example "12 hours"
            /// for Hours12.
            /// </summary>
            [StringValue("12 hours")]
            Hours12 = 12,

            [StringValue("24 hours")]
            Hours24 = 24,
        }
        /// <summary>
        /// CompletedJobsCapture and InProgressJobsCapture are capture names: ApiMapper picks one of
        /// them from the job type. The other members are tags for the separate entries recorded
        /// within that capture.
        /// </summary>
        public struct CaptureData
        {
            public const string BackupActivitiesTag = "Activities";
            public const string CompletedJobsCapture = "CompletedJobsCapture";
            public const string InProgressJobsCapture = "InProgressJobsCapture";
            public const string ResourcesTag = "Resources";
            /// <summary>
            /// Formatted with a policy id so each policy gets its own entry: id "p1" gives
            /// "Policy_p1".
            /// </summary>
            public const string PolicyTag = "Policy_{0}";
            public const string ReplicationPlansTag = "ReplicationPlans";
            /// <summary>
            /// Formatted with a replication plan id: plan "r7" gives "ReplicationJobs_r7", so each
            /// plan's jobs are recorded separately.
            /// </summary>
            public const string ReplicationJobsTag = "ReplicationJobs_{0}";
        }
    }

    public static class ResourceConstants
    {
        // Resource types
        public const string VmwApplianceEsxType = "resource.virtual_appliance.vmwesx";
        public const string VmwEsxType = "resource.virtual_machine.vmwesx";
        public const string HC3ClusterType = "resource.virtual_machine.scale";
        public const string MsSqlServer = "resource.mssql_server";
        public const string MsSqlServerGroup = "resource.group.mssql_server";
        public const string MsSqlServerSystemDatabase = "resource.mssql_system_database";
        public const string MsSqlServerDatabase = "resource.mssql_database";

        /// <summary>
        /// Groups the three virtual machine resource types. Only the reference is readonly, so the
        /// list contents can still be changed at run time.
        /// </summary>
        public static readonly List<string> ClusterVMTypes = new List<string>
        {
            VmwApplianceEsxType,
            VmwEsxType,
            HC3ClusterType
        };

        /// <summary>
        /// Holds both database types, system and user, but not the server or server group types.
        /// </summary>
        public static readonly List<string> SqlServerDatabaseTypes = new List<string>
        {
            MsSqlServerSystemDatabase,
            MsSqlServerDatabase
        };
    }

    /// <summary>
    /// One row of Constants.LevelLookup: a level code with the name used by the vendor and the
    /// shared canonical name.
    /// </summary>
    public class AcronisLevel
    {
        public LevelCode code { get; set; }
        public string ProprietaryName { get; set; }
        public string CanonicalName { get; set; }
    }
}
