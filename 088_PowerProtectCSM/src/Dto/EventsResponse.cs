/*
 * Models event records and their nested details for Newtonsoft.Json deserialization.
 * EventsResponse carries the event header and an EventDetails, which can hold lists of
 * BlockDevice, FailedToExpireSnapshot and FailedJob entries and a single PPDMToken. Properties map
 * to keys through JsonProperty. Most keys are snake_case, but jobRunId and ppdmToken are
 * camelCase, so each attribute string must be kept as it stands. Absent keys leave strings, lists
 * and nested objects null, and numbers and flags at zero or false.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PowerProtectCSM.Dto
{
    public class EventsResponse
    {
        /// <summary>
        /// Unlike the string ids of job and account records, this id is an int, so a non-numeric or
        /// out-of-range id value makes deserialization throw.
        /// </summary>
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("severity")]
        public string Severity { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("occurred_time")]
        public long OccurredTime { get; set; }

        [JsonProperty("send_email")]
        public bool SendEmail { get; set; }

        [JsonProperty("details")]
        public EventDetails Details { get; set; }
    }

    /// <summary>
    /// Every detail key is an optional member; whichever keys a payload lacks keep their defaults,
    /// so readers must not assume any one of them is set.
    /// </summary>
    public class EventDetails
    {
        [JsonProperty("job_id")]
        public string JobId { get; set; }

        [JsonProperty("resource_type")]
        public string ResourceType { get; set; }

        [JsonProperty("cloud_account")]
        public string CloudAccount { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("start_time")]
        public long StartTime { get; set; }

        [JsonProperty("end_time")]
        public long EndTime { get; set; }

        [JsonProperty("reason")]
        public string Reason { get; set; }

        [JsonProperty("region")]
        public string Region { get; set; }

        [JsonProperty("resource_id")]
        public string ResourceId { get; set; }

        [JsonProperty("attach_to_vm_id")]
        public string AttachToVmId { get; set; }

        [JsonProperty("snapshot_ids")]
        public List<string> SnapshotIds { get; set; }

        [JsonProperty("restored_region")]
        public string RestoredRegion { get; set; }

        [JsonProperty("original_resource_group")]
        public string OriginalResourceGroup { get; set; }

        [JsonProperty("restored_resource_group")]
        public string RestoredResourceGroup { get; set; }

        [JsonProperty("block_devices")]
        public List<BlockDevice> BlockDevices { get; set; }

        [JsonProperty("failed_to_expire_snapshots")]
        public List<FailedToExpireSnapshot> FailedToExpireSnapshots { get; set; }

        [JsonProperty("failed_jobs")]
        public List<FailedJob> FailedJobs { get; set; }

        /// <summary>
        /// A camelCase key among snake_case neighbours; keep the attribute string as it is.
        /// </summary>
        [JsonProperty("jobRunId")]
        public string JobRunId { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("ppdmToken")]
        public PPDMToken PPDMToken { get; set; }
    }

    public class PPDMToken
    {
        [JsonProperty("vm_id")]
        public string VmId { get; set; }

        [JsonProperty("account_name")]
        public string AccountName { get; set; }

        [JsonProperty("account_number")]
        public string AccountNumber { get; set; }
    }

    /// <summary>
    /// Pairs a volume with its snapshot, one entry per element of block_devices.
    /// </summary>
    public class BlockDevice
    {
        [JsonProperty("volume_id")]
        public string VolumeId { get; set; }

        [JsonProperty("snapshot_id")]
        public string SnapshotId { get; set; }
    }

    public class FailedToExpireSnapshot
    {
        [JsonProperty("snapshot_id")]
        public string SnapshotId { get; set; }

        [JsonProperty("reason")]
        public string Reason { get; set; }
    }

    /// <summary>
    /// Repeats the job-related members of EventDetails, one entry per element of failed_jobs.
    /// </summary>
    public class FailedJob
    {
        [JsonProperty("job_id")]
        public string JobId { get; set; }

        [JsonProperty("resource_type")]
        public string ResourceType { get; set; }

        [JsonProperty("cloud_account")]
        public string CloudAccount { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("start_time")]
        public long StartTime { get; set; }

        [JsonProperty("end_time")]
        public long EndTime { get; set; }

        [JsonProperty("reason")]
        public string Reason { get; set; }

        [JsonProperty("resource_id")]
        public string ResourceId { get; set; }

        [JsonProperty("region")]
        public string Region { get; set; }
    }
}
