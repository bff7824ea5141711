/*
 * Holds the fixed values shared across the PelveVel code: the retry and wait defaults read by the
 * request manager, the token header name, the server messages matched to detect a bad token, job
 * status and type names, and policy file paths. It also holds a table that folds the server's
 * operation names into a few canonical job types. Every member is a compile-time constant except
 * that table, which is built once when the class is first used.
 */
using Selrifen.ManagedAPI;
using System.Collections.Generic;

namespace PelveVel.RestApi.Common
{
    internal class Constants
    {
        /// <summary>
        /// Registry location and value name for a stored token; the Wow6432Node segment points at
        /// the 32-bit registry view on 64-bit Windows.
        /// </summary>
        public const string PelvevelRegistryKeyName = @"SOFTWARE\Wow6432Node\DalneNo_PelveVel\";
        public const string PelvevelRegistryKeyValue = @"Token";

        public const string Unknown = "unknown";
        /// <summary>
        /// These four messages are searched for as substrings of a response body by
        /// CheckInvalidTokenResponseAsync, so they must match the server's text exactly, down to
        /// the final period.
        /// </summary>
        public const string UnexpectedToken = "Unexpected access token or refresh token provided.";
        public const string InvalidToken = "Invalid access token or refresh token provided.";
        public const string RenewRequestPlacedAfterLimit = "Renew request placed after the permissible time limit.";
        public const string AccountDisabled = "Account is disabled.";

        /// <summary>
        /// These apply when the credential's setting is zero or below: five attempts per request,
        /// and 660 seconds (eleven minutes) of waiting after a 429 that has no Retry-After delta.
        /// </summary>
        public const int DefaultRetryCount = 5;
        public const int DefaultRetryWaitTimeoutSeconds = 660;
        public const int DefaultTokenTimeOutMinutes = 30;
        public const int DefaultPageSizeLimit = 20000;
        public const int DefaultLookupHours = 0;

        public const string BackupJobType = "Backup";
        public const string DisasterRecoveryBackupJobType = "Disaster Recovery";
        public const string DisasterRecoveryBackupJobTypeProperitary = "Disaster Recovery Backup";
        /// <summary>
        /// Name of the request header that carries the token, used both at client setup and in
        /// GetHttpClient.
        /// </summary>
        public const string TokenKeyName = "Authtoken";
        public const string Empty = "";
        public const string NA = "n/a";
        public const string Yes = "Yes";
        public const string No = "No";
        public const string Unvailable = "Unvailable";
        /// <summary>
        /// Numeric counterpart of Unvailable; Utility likewise stores -1 when a level code is
        /// missing.
        /// </summary>
        public const int UnvailableInt = -1;
        public const string Undefined = "Undefined";

        public const string PolicyFolder = @"\policy";
        /// <summary>
        /// Both paths start with a backslash and sit inside PolicyFolder.
        /// </summary>
        public const string PolicyClientFilePath = @"\policy\policyclient.json";
        public const string PolicyTargetFilePath = @"\policy\policytarget.json";
        public const ushort MaximumNumberOfParallelCollectionsDefault = 0;

        // PelveVel job types
        public const string AuxCopyJobType = "Aux Copy";
        public const string AuxiliaryCopyJobType = "Auxiliary Copy";
        public const string AuxCopyDashJobType = "Auxiliary Copy (Dash)";
        public const string RestoreJobType = "Restore";
        public const string ReplicationJobType = "Replication";
        public const string ReplicationWriteJobType = "Replication Write";
        public const string SyntheticFullJobType = "Synthetic Full";
        public const string MaintenanceJobType = "Maintenance";
        public const string DataAgingJob = "Data Aging";
        public const string DataVerificationJob = "Data Verification";
        public const string DDBVerificationJob = "DDB Verification";
        public const string Completed = "completed";
        public const string CompletedWithWarning = "warning";
        public const string CompletedWithErrors = "errors";
        public const string Failed = "failed";        
        public const string Killed = "killed";
        public const string Running = "running";
        public const string Unknow = "unknow";
        /// <summary>
        /// Maps each operation name the server reports to one of the canonical job types above.
        /// Lookups are exact and case-sensitive, because the default string comparer is used.
        /// Several families fold together: "Archive" and "Snap Backup" both become "Backup", both
        /// auxiliary copy names become "Aux Copy", and "Custom DR" becomes "Disaster Recovery", the
        /// type Utility.GetLevel checks for. The initializer calls Add, so a repeated key would
        /// throw and leave the class unusable.
        /// </summary>
        public static readonly IDictionary<string, string> localizedOperationsToCanonicalJobType = new Dictionary<string, string>
        {{"1-Touch Backup", BackupJobType}  ,
            {"1-Touch Restore", RestoreJobType} ,
            {"3DFS Backup",BackupJobType} ,
            {"Application Command Line Backup", BackupJobType},
            {"Application Command Line Restore", RestoreJobType},
            {"Application Command Line Snap Backup", BackupJobType},
            {"Archive",BackupJobType},
            {"Archive Restore", RestoreJobType},
            {"Archiving",BackupJobType},
            {"Auxiliary Copy", AuxCopyJobType},
            {"Auxiliary Copy (Dash)", AuxCopyJobType},
            {"Backup", BackupJobType},
            {"Backup Copy", BackupJobType},
            {"Backup Copy Workflow", BackupJobType},
            {"Bulk File Migration",BackupJobType},
            {"Case Manager Index Copy", BackupJobType},
            {"Case Manager Reference Copy", ReplicationJobType},
            {"Catalog Migration", BackupJobType},
            {"Catalog Snapshots",BackupJobType},
            {"Catalog Snapshots Workflow",BackupJobType},
            {"Clone DR VM (Continuous)", DisasterRecoveryBackupJobType},
            {"Cloud DB Migration",BackupJobType},
            {"Continuous Data Replication", ReplicationJobType},
            {"Copy Back",RestoreJobType},
            {"Copy DR FS Volumes (Continuous)", ReplicationJobType},
            {"Create Consistency Recovery Point",BackupJobType},
            {"Create Quick Recovery Point",BackupJobType},
            {"Create Recovery Point",BackupJobType},
            {"Create Replica",ReplicationJobType},
            {"Create Snapshot",BackupJobType},
            {"Custom DR", DisasterRecoveryBackupJobType},
            {"Data Migration",BackupJobType},
            {"Data Aging", MaintenanceJobType},
            {"Data Verification", MaintenanceJobType},
            {"DDB Verification", MaintenanceJobType},
            {"Database Restore", RestoreJobType},
            {"Disaster Recovery Backup", DisasterRecoveryBackupJobType},
            {"DR Orchestration", DisasterRecoveryBackupJobType},
            {"Index Restore", RestoreJobType},
            {"Laptop Backup (Stateless)", BackupJobType},
            {"Live Browse Restore", RestoreJobType},
            {"Metadata Restore", RestoreJobType},
            {"Mining Backup", BackupJobType},
            {"MongoDB Disaster Recovery Backup", BackupJobType},
            {"Oracle RDS Backup", BackupJobType},
            {"Oracle RDS Restore", RestoreJobType},
            {"Reference Copy", ReplicationJobType},
            {"Reference Copy Workflow", ReplicationJobType},
            {"Replicate incremental update", ReplicationJobType},
            {"Replication", ReplicationJobType},
            {"Restore", RestoreJobType},
            {"Restore (Export)", RestoreJobType},
            {"Restore By Job", RestoreJobType},
            {"Restore Validate", RestoreJobType},
            {"Snap Backup", BackupJobType},
            {"Synthetic Full", SyntheticFullJobType},
            {"System State Backup", BackupJobType},
            {"System State Restore", RestoreJobType},
            {"Tape to Tape Copy", ReplicationJobType},
            {"VM Admin Job(Backup)", BackupJobType},
            {"VM Admin Job(Backup Copy)", ReplicationJobType},
            {"VM Admin Job(Snap Backup)", BackupJobType},
            {"VM Admin Job(Synthetic Full)", SyntheticFullJobType}
        };
    }
}
