/*
 * Holds the fixed strings used as keys for backup extension data, plus the Yes and No text used as
 * values for the Encrypted and Immutable keys. The keys are display text with spaces and mixed
 * case, so any lookup must match them exactly.
 */
namespace Selrifen.ManagedAPI
{
    public static class BackupExtensionKeys
    {
        public static class Keys
        {
            public const string BackupType = "Backup Type";
            public const string CreatedDate = "Object Created Date";
            public const string CopyName = "Copy Name";
            public const string DedupRatio = "Dedup Ratio";
            public const string DedupSpaceRatio = "Dedup Space Ratio";
            public const string DataVerificationStatus = "Data Verification Status";
            public const string Encrypted = "Encrypted";
            public const string FileList = "File List";
            public const string Instance = "Instance";
            public const string InitiatedBy = "Initiated By";
            public const string Immutable = "Immutable";
            public const string JobTargetType = "Job Target Type";
            public const string LagTime = "Lag-Time";
            public const string LongTermRetentionPolicy = "Long-Term Retention Policy";
            public const string MediaAgent = "Media Agent";
            public const string NativeStatus = "Native Status";
            public const string OperationType = "Operation Type";
            public const string RestoreReason = "Restore Reason";
            public const string SQLTransacLogOptions = "SQL Transaction Log Options";
            public const string ScheduleEnabled = "Schedule Enabled";
            /// <summary>
            /// Unlike the other keys, the three Vendor keys contain no spaces.
            /// </summary>
            public const string VendorPolicyId = "VendorPolicyId";
            public const string VendorClientName = "VendorClientName";
            public const string VendorTargetName = "VendorTargetName";
        }

        /// <summary>
        /// Value text for Keys.Encrypted; it is the same No and Yes pair used by Immutable below.
        /// </summary>
        public static class Encryption
        {
            public const string FalseValue = "No";
            public const string TrueValue = "Yes";
        }

        /// <summary>
        /// Value text for Keys.Immutable; this nested class shares its name with the Keys.Immutable
        /// constant but sits in a separate scope.
        /// </summary>
        public static class Immutable
        {
            public const string FalseValue = "No";
            public const string TrueValue = "Yes";
        }
    }
}
