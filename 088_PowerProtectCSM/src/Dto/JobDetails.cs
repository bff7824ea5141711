/*
 * Defines the JSON shape of a job record read with Newtonsoft.Json. JobDetails holds flat
 * identifiers, region fields and flags, and nests SourceDetails, TargetDetails, lists of
 * SnapshotDetail and AttachDetail, and BlobDetails counters. Each property is bound to its
 * snake_case key through JsonProperty, so renaming a C# property keeps the wire name, but editing
 * the attribute string changes it. A key missing from the payload leaves its property at the type
 * default: null for strings, lists and nested objects, false for bools and 0 for ints. Readers
 * must therefore handle null at every nesting level.
 */
namespace PowerProtectCSM.Dto
{
using System.Collections.Generic;
using Newtonsoft.Json;

    public class JobDetails
    {
        [JsonProperty("cloud_account_id")]
        public string CloudAccountId { get; set; }

        [JsonProperty("account_id")]
        public string AccountId { get; set; }

        [JsonProperty("cloud_account_name")]
        public string CloudAccountName { get; set; }

        [JsonProperty("resource_type")]
        public string ResourceType { get; set; }

        [JsonProperty("resource_group")]
        public string ResourceGroup { get; set; }

        [JsonProperty("subnet_id")]
        public string SubnetId { get; set; }

        [JsonProperty("resource_id")]
        public string ResourceId { get; set; }

        [JsonProperty("vpc_id")]
        public string VpcId { get; set; }

        [JsonProperty("ami_id")]
        public string AmiId { get; set; }

        [JsonProperty("snapshot_id")]
        public string SnapshotId { get; set; }

        [JsonProperty("availability_zone")]
        public string AvailabilityZone { get; set; }

        [JsonProperty("original_resource_id")]
        public string OriginalResourceId { get; set; }

        [JsonProperty("restored_resource_id")]
        public string RestoredResourceId { get; set; }

        [JsonProperty("region")]
        public string Region { get; set; }

        [JsonProperty("snapshot_region")]
        public string SnapshotRegion { get; set; }

        [JsonProperty("resource_region")]
        public string ResourceRegion { get; set; }

        [JsonProperty("restored_cloud_account_id")]
        public string RestoredCloudAccountId { get; set; }

        [JsonProperty("restored_resource_group")]
        public string RestoredResourceGroup { get; set; }

        [JsonProperty("original_resource_group")]
        public string OriginalResourceGroup { get; set; }

        /// <summary>
        /// Because bool is not nullable, an absent key and an explicit false give the same value
        /// here, and the same holds for the next two flags.
        /// </summary>
        [JsonProperty("exclude_data_volumes")]
        public bool ExcludeDataVolumes { get; set; }

        [JsonProperty("is_application_consistent")]
        public bool IsApplicationConsistent { get; set; }

        [JsonProperty("is_incremental_snapshot")]
        public bool IsIncrementalSnapshot { get; set; }

        [JsonProperty("target_resource_id")]
        public string TargetResourceId { get; set; }

        [JsonProperty("attach_job_id")]
        public string AttachJobId { get; set; }

        [JsonProperty("detach_job_id")]
        public string DetachJobId { get; set; }

        /// <summary>
        /// Typed as string, so this class does no date conversion of its own; callers get whatever
        /// text the payload sends.
        /// </summary>
        [JsonProperty("detach_time")]
        public string DetachTime { get; set; }

        /// <summary>
        /// Stays 0 when the key is missing, so 0 cannot tell "no child jobs" apart from "not
        /// reported". A number outside the Int32 range makes deserialisation fail instead of
        /// wrapping.
        /// </summary>
        [JsonProperty("total_child_jobs")]
        public int TotalChildJobs { get; set; }

        [JsonProperty("plan_id")]
        public string PlanId { get; set; }

        [JsonProperty("plan_run_id")]
        public string PlanRunId { get; set; }

        [JsonProperty("policy_name")]
        public string PolicyName { get; set; }

        [JsonProperty("plan_name")]
        public string PlanName { get; set; }

        [JsonProperty("policy_id")]
        public string PolicyId { get; set; }

        /// <summary>
        /// Null when the payload has no source_details object, and the same holds for
        /// target_details and blob_details, so check before reading their members.
        /// </summary>
        [JsonProperty("source_details")]
        public SourceDetails SourceDetails { get; set; }

        [JsonProperty("target_details")]
        public TargetDetails TargetDetails { get; set; }

        /// <summary>
        /// Null rather than empty when the key is absent, so iterate only after a null check; the
        /// same holds for attach_details.
        /// </summary>
        [JsonProperty("snapshot_details")]
        public List<SnapshotDetail> SnapshotDetails { get; set; }

        [JsonProperty("attach_details")]
        public List<AttachDetail> AttachDetails { get; set; }

        [JsonProperty("blob_details")]
        public BlobDetails BlobDetails { get; set; }
    }

    public class SourceDetails
    {
        [JsonProperty("cloud_account_id")]
        public string CloudAccountId { get; set; }

        [JsonProperty("cloud_account_name")]
        public string CloudAccountName { get; set; }

        [JsonProperty("snapshot_id")]
        public string SnapshotId { get; set; }

        [JsonProperty("region")]
        public string Region { get; set; }

        [JsonProperty("snapshot_created_at")]
        public string SnapshotCreatedAt { get; set; }

        [JsonProperty("account_id")]
        public string AccountId { get; set; }
    }

    public class TargetDetails
    {
        [JsonProperty("cloud_account_id")]
        public string CloudAccountId { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        /// <summary>
        /// A free-form map whose keys come from the payload; look entries up by key and handle both
        /// a missing key and a null map.
        /// </summary>
        [JsonProperty("details")]
        public Dictionary<string, string> Details { get; set; }
    }

    public class SnapshotDetail
    {
        [JsonProperty("snapshot_id")]
        public string SnapshotId { get; set; }

        [JsonProperty("volume_size")]
        public int VolumeSize { get; set; }
    }

    public class AttachDetail
    {
        [JsonProperty("snapshot_id")]
        public string SnapshotId { get; set; }

        [JsonProperty("volume_id")]
        public string VolumeId { get; set; }
    }

    /// <summary>
    /// The counters are read independently and nothing checks that they add up. For example,
    /// {"total":5,"successful":3} gives Total 5, Successful 3 and Failed 0.
    /// </summary>
    public class BlobDetails
    {
        [JsonProperty("total")]
        public int Total { get; set; }

        [JsonProperty("successful")]
        public int Successful { get; set; }

        [JsonProperty("failed")]
        public int Failed { get; set; }
    }
}
