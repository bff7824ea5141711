/*
 * String constants naming capture operations and the data tags used within them. The first five
 * constants end in Capture and the rest are tags. Some tag values differ from their constant
 * names, so callers must use the constants rather than retype the names.
 */
namespace NetbackupREST
{
    public static class CaptureData
    {
        public const string CompletedJobsCapture = "CompletedJobsCapture";
        public const string InProgressJobsCapture = "InProgressJobsCapture";
        public const string MediaInventoryCapture = "MediaInventoryCapture";
        public const string PoliciesCapture = "PoliciesCapture";
        public const string SystemEventsCapture = "SystemEventsCapture";
       

        public const string ImageInventoryTag = "ImageInventoryTag";
        /// <summary>
        /// The value is "HostsTag", not "HostDataTag", and the same plural form holds for the
        /// retention level, backup job, file list and try log tags.
        /// </summary>
        public const string HostDataTag = "HostsTag";
        public const string RetentionLevelDataTag = "RetentionLevelsTag";
        public const string StorageUnitDataTag = "StorageUnitDataTag";
        public const string BackupJobDataTag = "BackupJobsTag";
        public const string FileListDataTag = "FileListsTag";
        public const string TryLogDataTag = "TryLogsTag";
        public const string ImageDataTag = "ImageDataTag";
        public const string VMWareImageDataTag = "VMWareImageDataTag";

        public const string PolicyDataTag = "PolicyDataTag";
        public const string UniquePolicyClientsDataTag = "UniquePolicyClientsDataTag";
        public const string SinglePolicyDataTag = "SinglePolicyDataTag";

        public const string SlpDataTag = "SlpDataTag";
        public const string SystemEventDataTag = "SystemEventDataTag";
    }
}
