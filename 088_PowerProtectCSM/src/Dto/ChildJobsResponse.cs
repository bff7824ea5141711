/*
 * Models the JSON body of a job lookup that includes its child jobs, for Newtonsoft.Json
 * deserialization. ChildJobsResponse holds the parent job's status fields and a ParentJobDetails,
 * whose ChildJobs list has one ChildJob per child. Each ChildJob has its own ChildJobDetails and a
 * JobTasks of JobTaskDetail entries. Every property is bound to a snake_case key through
 * JsonProperty, so the C# names can change but the attribute strings must match the payload. A key
 * absent from the payload leaves its property at the type default: null for strings, objects and
 * lists, and zero or false for numbers and flags.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PowerProtectCSM.Dto
{
    /// <summary>
    /// Top-level job record with the same status fields as ChildJob, except that Details is a
    /// ParentJobDetails carrying the child list rather than per-resource data.
    /// </summary>
    public class ChildJobsResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("is_scheduled")]
        public bool IsScheduled { get; set; }

        [JsonProperty("has_children")]
        public bool HasChildren { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        /// <summary>
        /// The time fields are non-nullable longs, so a JSON null in start_time, update_time or
        /// end_time makes Newtonsoft.Json throw rather than leave zero.
        /// </summary>
        [JsonProperty("start_time")]
        public long StartTime { get; set; }

        [JsonProperty("update_time")]
        public long UpdateTime { get; set; }

        [JsonProperty("progress")]
        public int Progress { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("end_time")]
        public long EndTime { get; set; }

        [JsonProperty("reason")]
        public string Reason { get; set; }

        /// <summary>
        /// Null when the payload has no details object, so code reading the child list must check
        /// both this and ChildJobs.
        /// </summary>
        [JsonProperty("details")]
        public ParentJobDetails Details { get; set; }
    }

    public class ParentJobDetails
    {
        /// <summary>
        /// Read on its own from total_child_jobs; nothing here keeps it equal to ChildJobs.Count.
        /// </summary>
        [JsonProperty("total_child_jobs")]
        public int TotalChildJobs { get; set; }

        [JsonProperty("plan_id")]
        public string PlanId { get; set; }

        [JsonProperty("policy_id")]
        public string PolicyId { get; set; }

        [JsonProperty("policy_name")]
        public string PolicyName { get; set; }

        [JsonProperty("plan_name")]
        public string PlanName { get; set; }

        [JsonProperty("child_jobs")]
        public List<ChildJob> ChildJobs { get; set; }
    }

    /// <summary>
    /// One child job with the parent's status fields, plus resource-level Details and copy Tasks.
    /// </summary>
    public class ChildJob
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("is_scheduled")]
        public bool IsScheduled { get; set; }

        [JsonProperty("has_children")]
        public bool HasChildren { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("start_time")]
        public long StartTime { get; set; }

        [JsonProperty("update_time")]
        public long UpdateTime { get; set; }

        [JsonProperty("progress")]
        public int Progress { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("end_time")]
        public long EndTime { get; set; }

        [JsonProperty("reason")]
        public string Reason { get; set; }

        [JsonProperty("details")]
        public ChildJobDetails Details { get; set; }

        [JsonProperty("tasks")]
        public JobTasks Tasks { get; set; }
    }

    /// <summary>
    /// Per-resource data for a child job, with original, restored and snapshot identifiers side by
    /// side; any key the payload omits stays null or false.
    /// </summary>
    public class ChildJobDetails
    {
        [JsonProperty("cloud_account_id")]
        public string CloudAccountId { get; set; }

        [JsonProperty("account_id")]
        public string AccountId { get; set; }

        [JsonProperty("cloud_account_name")]
        public string CloudAccountName { get; set; }

        [JsonProperty("resource_group")]
        public string ResourceGroup { get; set; }

        [JsonProperty("region")]
        public string Region { get; set; }

        [JsonProperty("restored_cloud_account_id")]
        public string RestoredCloudAccountId { get; set; }

        [JsonProperty("restored_resource_group")]
        public string RestoredResourceGroup { get; set; }

        [JsonProperty("snapshot_id")]
        public string SnapshotId { get; set; }

        [JsonProperty("original_resource_group")]
        public string OriginalResourceGroup { get; set; }

        [JsonProperty("vpc_id")]
        public string VpcId { get; set; }

        [JsonProperty("subnet_id")]
        public string SubnetId { get; set; }

        [JsonProperty("ami_id")]
        public string AmiId { get; set; }

        [JsonProperty("availability_zone")]
        public string AvailabilityZone { get; set; }

        [JsonProperty("original_resource_id")]
        public string OriginalResourceId { get; set; }

        [JsonProperty("restored_resource_id")]
        public string RestoredResourceId { get; set; }

        [JsonProperty("resource_type")]
        public string ResourceType { get; set; }

        [JsonProperty("resource_id")]
        public string ResourceId { get; set; }

        /// <summary>
        /// These three flags read false when their keys are missing, which cannot be told apart
        /// from an explicit false.
        /// </summary>
        [JsonProperty("exclude_data_volumes")]
        public bool ExcludeDataVolumes { get; set; }

        [JsonProperty("is_application_consistent")]
        public bool IsApplicationConsistent { get; set; }

        [JsonProperty("is_incremental_snapshot")]
        public bool IsIncrementalSnapshot { get; set; }
    }

    /// <summary>
    /// Groups copy tasks by kind; each list is null, not empty, when its key is missing, so check
    /// for null before iterating.
    /// </summary>
    public class JobTasks
    {
        [JsonProperty("cross_region_copies")]
        public List<JobTaskDetail> CrossRegionCopies { get; set; }

        [JsonProperty("cross_account_copies")]
        public List<JobTaskDetail> CrossAccountCopies { get; set; }

        [JsonProperty("resource_region_copies")]
        public List<JobTaskDetail> ResourceRegionCopies { get; set; }
    }

    /// <summary>
    /// Progress and status of one copy task, identified by region and cloud account id.
    /// </summary>
    public class JobTaskDetail
    {
        [JsonProperty("region")]
        public string Region { get; set; }

        [JsonProperty("reason")]
        public string Reason { get; set; }

        [JsonProperty("progress")]
        public int Progress { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("cloud_account_id")]
        public string CloudAccountId { get; set; }
    }
}
