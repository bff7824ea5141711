/*
 * Groups the constants the other code matches against or passes around: status, job type and
 * resource type strings compared with API response fields, endpoint paths, capture tags handed to
 * repository calls, cache keys, display labels and fallback values. The nested static classes only
 * group the names, and nearly every member is a compile-time const. The one exception is
 * HelperConstants.ProcessingStatuses, a list built once when the class is first used.
 */
using System.Collections.Generic;

namespace PowerProtectCSM.Common
{
    public static class Constants
    {
        public static class HelperConstants
        {
            /// <summary>
            /// 1024 × 1024 × 1024 = 1,073,741,824, computed as long because of the L suffix, so
            /// dividing a long byte count by it stays in long arithmetic; for example 5,368,709,120
            /// bytes / BYTES_PER_GB = 5.
            /// </summary>
            public const long BYTES_PER_GB = 1024L * 1024L * 1024L; // bytes per gigabyte
            /// <summary>
            /// Gathers the queued, unqueued and processing status strings into one list so a status
            /// can be tested for membership with Contains. It reuses the JOBSTATUS constants so the
            /// spelling lives in one place.
            /// </summary>
            public static readonly List<string> ProcessingStatuses = new List<string>
            {
                JOBSTATUS.QUEUED,
                JOBSTATUS.UNQUEUED,
                JOBSTATUS.PROCESSING
            };
        }

        public static class ApiConstants
        {
            /// <summary>
            /// The EndPoint_ paths below have no leading slash and are written relative to a host.
            /// </summary>
            public const string ApiHostName = "ssgosge.emc.com";
            public const string Token_Type = "Bearer";
            public const string Token_GrantType = "client_credentials";
            public const int Token_LifeSeconds = 3600; // The token lifetime is 1 hour (3600 seconds).

            /// <summary>
            /// The Bearer token type and client_credentials grant follow the OAuth 2.0 client
            /// credentials flow, and a token lasts Token_LifeSeconds.
            /// </summary>
            public const string EndPoint_Token = "external/auth/oauth/v2/token";
            public const string EndPoint_CloudAccounts = "csm/v1/cloud_accounts";
            public const string EndPoint_ProtectionPlans = "csm/v2/plans";
            /// <summary>
            /// The {0} placeholder takes an id through string.Format. For example,
            /// string.Format(EndPoint_ProtectionPlanRuns, "p1") gives "csm/v2/plans/p1/runs".
            /// EndPoint_ChildJobs and EndPoint_SnapshotDetails work the same way with a job id or
            /// snapshot id.
            /// </summary>
            public const string EndPoint_ProtectionPlanRuns = "csm/v2/plans/{0}/runs";
            public const string EndPoint_Events = "csm/v1/events";
            public const string EndPoint_Jobs = "csm/v1/jobs";
            public const string EndPoint_ChildJobs = "csm/v1/jobs/{0}/child_jobs";
            public const string EndPoint_Policies = "csm/v2/policies";
            public const string EndPoint_Restores = "csm/v1/restores";
            public const string EndPoint_Snapshots = "csm/v1/snapshots";
            public const string EndPoint_SnapshotDetails = "csm/v1/snapshots/{0}";


            /// <summary>
            /// MaxRetry allows five attempts, with RetryTimeOutSeconds set to ten seconds.
            /// </summary>
            public const int RetryTimeOutSeconds = 10;
            public const int MaxRetry = 5;
            /// <summary>
            /// A page holds 20 items by default, within a range of 1 to 1000.
            /// </summary>
            public const int DefaultPagingSize = 20;
            public const int MinPagingSize = 1;
            public const int MaxPagingSize = 1000;
        }

        public static class CLOUDPROVIDER
        {
            /// <summary>
            /// Lowercase provider keys, kept apart from the display labels in CanonicalType, such
            /// as "AWS Cloud".
            /// </summary>
            public const string AWS = "aws";
            public const string GCP = "gcp";
            public const string Azure = "azure";
        }

        public static class CacheEntries
        {
            /// <summary>
            /// Cache entries live for 15 minutes by default, and each string below is a cache key.
            /// </summary>
            public const int DEFAULT_EXPIRATION_MINUTES = 15;
            public const string CLOUD_ACCOUNTS = "CLOUD_ACCOUNTS";
            public const string PROTECTION_PLANS = "PROTECTION_PLANS";
            public const string POLICIES = "POLICIES";
        }

        /// <summary>
        /// The "Replication Write" value contains a space, so comparisons must use the constant
        /// rather than a retyped string.
        /// </summary>
        public static class CanonicalLevel
        {
            public const string Incremental = "Incremental";
            public const string Restore = "Restore";
            public const string Full = "Full";
            public const string ReplicationWrite = "Replication Write";
            public const string Other = "Other";
        }

        public static class CanonicalType
        {
            public const string AWS_Cloud = "AWS Cloud";
            public const string GCP_Cloud = "GCP Cloud";
            public const string Azure_Cloud = "Azure Cloud";
            public const string Generic_Cloud = "Cloud";
        }

        public static class CaptureTags
        {
            public const string CloudAccounts = "CloudAccountsTag";
            public const string ProtectionPlans = "ProtectionPlansTag";
            public const string ProtectionPlanRuns = "ProtectionPlanRunsTag";
            public const string Events = "EventsTag";
            public const string Jobs = "JobsTag";
            public const string ChildJobs = "ChildJobsTag";
            public const string Policies = "PoliciesTag";
            public const string Restores = "RestoresTag";
            public const string Snapshots = "SnapshotsTag";
            public const string SnapshotDetails = "SnapshotDetailsTag";
            /// <summary>
            /// This is the default captureName on IApiRepository, and it is the tag
            /// BackupJobService passes when it fetches cloud accounts and protection plans.
            /// </summary>
            public const string CompletedJobsCapture = "CompletedJobsCapture";
            public const string PolicyCapture = "PolicyCapture";
        }

        /// <summary>
        /// BackupJobService writes UnavailableCount (-1) into BytesBackedUp, BytesProtected,
        /// BytesCompressed, BytesPostDedup and FileCount, so -1 marks a value the source API does
        /// not supply rather than a real zero.
        /// </summary>
        public static class DataConstants
        {
            /// <summary>
            /// A value for use if the current backup job data/or specified session information is not available.
            /// </summary>
            public const long UnavailableCount = -1;

            /// <summary>
            /// A code to use if the current backup job data/or specified session does not have an error code available.
            /// </summary>
            public const long UnavailableCode = -1;
        }

        /// <summary>
        /// The two codes differ only in their last digit: 0000 marks a standard message and 0001 an
        /// error.
        /// </summary>
        public static class DefaultErrorCodes
        {
            /// <summary>
            /// Standard message code for AWS Backup log messages
            /// </summary>
            public const string PPCSM_STANDARDMSGCODE = "BOC_CSM0000";

            /// <summary>
            /// Error message code for AWS Backup log messages
            /// </summary>
            public const string PPCSM_ERRORMSGCODE = "BOC_CSM0001";
        }

        //"ABORTED", "FAILED", "PARTIALLY_SUCCESSFUL", "PROCESSING", "QUEUED", "SUCCESSFUL", "UNQUEUED"
        public static class JOBSTATUS
        {
            /// <summary>
            /// These are uppercase, underscore-joined strings, and string equality makes
            /// comparisons with them case-sensitive.
            /// </summary>
            public const string ABORTED = "ABORTED";
            public const string FAILED = "FAILED";
            public const string PARTIALLY_SUCCESSFUL = "PARTIALLY_SUCCESSFUL";
            public const string PROCESSING = "PROCESSING";
            public const string QUEUED = "QUEUED";
            public const string SUCCESSFUL = "SUCCESSFUL";
            public const string UNQUEUED = "UNQUEUED";
        }

        /// <summary>
        /// Job type strings, including the file-level attach and detach kinds next to the backup,
        /// restore and replication kinds.
        /// </summary>
        public static class JOBTYPE
        {
            public const string RESTORE = "RESTORE";
            public const string GROUP_RESTORE = "GROUP_RESTORE";
            public const string PLAN_RUN = "PLAN_RUN";
            public const string SNAPSHOT = "SNAPSHOT";
            public const string INCREMENTAL_SNAPSHOT = "INCREMENTAL_SNAPSHOT";
            public const string REPLICATION = "REPLICATION";
            public const string EXPIRY = "EXPIRY";
            public const string FLR_ATTACH = "FLR_ATTACH";
            public const string FLR_DETACH = "FLR_DETACH";
        }

        //"AURORA", "DYNAMODB", "RDS", "REDSHIFT", "BLOBCONTAINER", "VM", "VOLUME"
        public static class RESOURCETYPE
        {
            public const string AURORA = "AURORA";
            public const string DYNAMODB = "DYNAMODB";
            public const string RDS = "RDS";
            public const string REDSHIFT = "REDSHIFT";
            public const string BLOBCONTAINER = "BLOBCONTAINER";
            public const string VM = "VM";
            public const string VOLUME = "VOLUME";
        }

        /// <summary>
        /// Unknown is the only value.
        /// </summary>
        public static class ScheduleCanonicalLevel
        {
            public const string Unknown = "Unknown";
        }

        public static class ScheduleName
        {
            public const string DailySchedule = "Daily Schedule";
            public const string WeeklySchedule = "Weekly Schedule";
            public const string MonthlySchedule = "Monthly Schedule";
            /// <summary>
            /// NoSchedule and ScheduleType.None hold the same text, "No Schedule", so the two
            /// compare equal.
            /// </summary>
            public const string NoSchedule = "No Schedule";
        }

        public static class ScheduleType
        {
            public const string Daily = "Daily";
            public const string Weekly = "Weekly";
            public const string Monthly = "Monthly";
            public const string None = "No Schedule";
        }

        public static class TaskName
        {
            /// <summary>
            /// ParseTasks passes these display names as taskName, one for each copy-task list on a
            /// child job, and the values include spaces.
            /// </summary>
            public const string CrossAccountCopies = "Cross Account Copies"; // key CrossAccountCopies
            public const string CrossRegionCopies = "Cross Region Copies";  // key CrossRegionCopies
            public const string ResourceRegionCopies = "Resource Region Copies"; // key ResourceRegionCopies
        }
    }
}
