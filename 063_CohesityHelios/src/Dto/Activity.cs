/*
 * Newtonsoft.Json shapes for one activity record. Activity carries cluster and protection-group
 * identity, a type string, the affected object, and three optional parameter blocks for archival,
 * backup and recovery runs. Property names are the JSON key names themselves, so Newtonsoft binds
 * them by name; the only attribute is on the one key that is a C# keyword.
 */
using Newtonsoft.Json;

namespace CohesityHelios.Dto
{
    public class Activity
    {
        public string id { get; set; }
        public string clusterId { get; set; }
        public string clusterIncarnationId { get; set; }
        public string clusterName { get; set; }
        /// <summary>
        /// Kept as a raw long; nothing in these types converts it to a date, so readers must apply
        /// the unit themselves.
        /// </summary>
        public long timestampUsecs { get; set; }
        public string protectionGroupId { get; set; }
        public string protectionGroupName { get; set; }
        public string type { get; set; }
        /// <summary>
        /// Each parameter block stays null when its key is absent from the JSON, so readers must
        /// null-check before dereferencing.
        /// </summary>
        public ArchivalRunParams archivalRunParams { get; set; }
        public BackupRunParams backupRunParams { get; set; }
        public RecoveryParams recoveryParams { get; set; }
        /// <summary>
        /// The JSON key is the C# keyword object, so the attribute binds it to objectData instead.
        /// </summary>
        [JsonProperty("object")]
        public Object objectData { get; set; }
    }

    /// <summary>
    /// Inside this namespace the name Object resolves to this class, not System.Object; the
    /// lowercase keyword object still means System.Object, as in childObjects.
    /// </summary>
    public class Object
    {
        public int id { get; set; }
        public string name { get; set; }
        public int sourceId { get; set; }
        public string sourceName { get; set; }
        public string environment { get; set; }
        public string uuid { get; set; }
        /// <summary>
        /// Typed object so any JSON shape binds; Newtonsoft then stores a JObject, JArray or
        /// primitive value here rather than a typed list.
        /// </summary>
        public object childObjects { get; set; }
    }

    public class ArchivalRunParams
    {
        public string runId { get; set; }
        public string runType { get; set; }
        public bool isFullArchive { get; set; }
        public long startTimeUsecs { get; set; }
        public long endTimeUsecs { get; set; }
        public string status { get; set; }
        public int archivalTargetId { get; set; }
        public string archivalTargetName { get; set; }
        public string protectionEnvironmentType { get; set; }
        /// <summary>
        /// Byte counts are long because they can pass the int limit of about 2.1 billion.
        /// </summary>
        public long logicalSizeBytes { get; set; }
        public long bytesWritten { get; set; }
        public long bytesRead { get; set; }
        public long physicalBytesTransferred { get; set; }
        public long logicalBytesTransferred { get; set; }
        public string protectionGroupName { get; set; }
        public string messageCode { get; set; }
        public string messageGuid { get; set; }
        public string errorMessage { get; set; }
        public string policyId { get; set; }
        public string policyName { get; set; }
    }

    public class BackupRunParams
    {
        public string runId { get; set; }
        public long startTimeUsecs { get; set; }
        public long endTimeUsecs { get; set; }
        public string status { get; set; }
        public string protectionEnvironmentType { get; set; }
        public bool isSlaViolated { get; set; }
        public long logicalSizeBytes { get; set; }
        public long bytesWritten { get; set; }
        public long bytesRead { get; set; }
        /// <summary>
        /// A single string bound independently of messageCode below; the two are not merged.
        /// </summary>
        public string messageCodes { get; set; }
        public object objects { get; set; }
        public string policyName { get; set; }
        public string policyId { get; set; }
        public string messageCode { get; set; }
        public string messageGuid { get; set; }
        public string errorMessage { get; set; }
    }

    public class RecoveryParams
    {
        public long startTimeUsecs { get; set; }
        public long endTimeUsecs { get; set; }
        public string id { get; set; }
        public string name { get; set; }
        public string status { get; set; }
        public string progressTaskId { get; set; }
        public string recoveryType { get; set; }
        public string messageCode { get; set; }
        public string messageGuid { get; set; }
        public string errorMessage { get; set; }
        public string policyId { get; set; }
        public string policyName { get; set; }
    }
}
