namespace PowerProtectCSM.Dto
{
using System.Collections.Generic;
using Newtonsoft.Json;

    /// <summary>
    /// One run of a protection plan, with its snapshot ids grouped by outcome.
    /// </summary>
    public class ProtectionPlanRunsResponse
    {
        /// <summary>
        /// The protection plan run id.
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// The protection plan id.
        /// </summary>
        [JsonProperty("plan_id")]
        public string PlanId { get; set; }

        /// <summary>
        /// The protection plan name.
        /// </summary>
        [JsonProperty("plan_name")]
        public string PlanName { get; set; }

        /// <summary>
        /// The protection plan run start time.
        /// </summary>
        [JsonProperty("start_time")]
        public string StartTime { get; set; }

        /// <summary>
        /// The protection plan run end time.
        /// </summary>
        [JsonProperty("end_time")]
        public string EndTime { get; set; }

        /// <summary>
        /// The total snapshot which are created in a protection plan run.
        /// </summary>
        [JsonProperty("total_snapshots")]
        public int TotalSnapshots { get; set; }

        /// <summary>
        /// snapshot details.
        /// </summary>
        [JsonProperty("snapshots")]
        public Snapshots Snapshots { get; set; }
    }

    /// <summary>
    /// Each status list is null when its key is absent, so a total over all lists must skip nulls.
    /// The lists are summed on their own and nothing ties them to TotalSnapshots.
    /// </summary>
    public class Snapshots
    {
        /// <summary>
        /// Aborted status snapshots id for each protection plan.
        /// </summary>
        [JsonProperty("aborted")]
        public List<ProtectionPlanSnapshotDetail> Aborted { get; set; }

        /// <summary>
        /// Failed status snapshots id for each protection plan.
        /// </summary>
        [JsonProperty("failed")]
        public List<ProtectionPlanSnapshotDetail> Failed { get; set; }

        /// <summary>
        /// Partially Completed status snapshots id for each protection plan.
        /// </summary>
        [JsonProperty("partially_completed")]
        public List<ProtectionPlanSnapshotDetail> PartiallyCompleted { get; set; }

        /// <summary>
        /// Completed status snapshots id for each protection plan.
        /// </summary>
        [JsonProperty("completed")]
        public List<ProtectionPlanSnapshotDetail> Completed { get; set; }

        /// <summary>
        /// Pending or running status snapshots id for each protection plan.
        /// </summary>
        [JsonProperty("processing")]
        public List<ProtectionPlanSnapshotDetail> Processing { get; set; }
    }

    /// <summary>
    /// Holds only the snapshot id; fetch further details separately.
    /// </summary>
    public class ProtectionPlanSnapshotDetail
    {
        /// <summary>
        /// The protection plan snapshot id.
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }
    }
}
