/*
 * Maps the mtree list reply. Each Mtree carries identity and status strings, retention-lock
 * detail, an overall logical capacity, per-tier usage details with logical and physical capacity,
 * links and protocol names. Capacities are nullable doubles, so null marks a value the reply left
 * out, unlike the non-nullable long capacities of SystemResponse.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace DataDomain.Dto.Storage
{
    public class MTreesResponse
    {
        [JsonProperty("mtree")]
        public List<Mtree> Mtree { get; set; }
    }

    /// <summary>
    /// This type is separate from DataDomain.Dto.LogicalCapacity, which has the same JSON names but
    /// long members, so the two are not interchangeable.
    /// </summary>
    public class MtreeLogicalCapacity
    {
        [JsonProperty("total")]
        public double? Total { get; set; }

        [JsonProperty("used")]
        public double? Used { get; set; }

        [JsonProperty("available")]
        public double? Available { get; set; }
    }

    /// <summary>
    /// Same shape as MtreeLogicalCapacity but a distinct type, so one cannot be assigned to the
    /// other.
    /// </summary>
    public class MtreePhysicalCapacity
    {
        [JsonProperty("total")]
        public double? Total { get; set; }

        [JsonProperty("used")]
        public double? Used { get; set; }

        [JsonProperty("available")]
        public double? Available { get; set; }
    }

    public class MtreeCapacityUsageDetail
    {
        [JsonProperty("tier")]
        public string Tier { get; set; }

        [JsonProperty("logical_capacity")]
        public MtreeLogicalCapacity LogicalCapacity { get; set; }

        [JsonProperty("physical_capacity")]
        public MtreePhysicalCapacity PhysicalCapacity { get; set; }
    }

    public class IndefiniteRetentionHold
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        /// <summary>
        /// Kept as the raw string from the reply; no date parsing happens here.
        /// </summary>
        [JsonProperty("since")]
        public string Since { get; set; }
    }

    public class Mtree
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("data_availability")]
        public string DataAvailability { get; set; }

        /// <summary>
        /// Deletable and the status fields are strings, not bools, so any check on them must
        /// compare text values.
        /// </summary>
        [JsonProperty("deletable")]
        public string Deletable { get; set; }

        [JsonProperty("del_status")]
        public string DelStatus { get; set; }

        [JsonProperty("ro_status")]
        public string RoStatus { get; set; }

        [JsonProperty("repl_destination")]
        public string ReplDestination { get; set; }

        [JsonProperty("mtree_rl_detail")]
        public MtreeRlDetail MtreeRlDetail { get; set; }

        /// <summary>
        /// The mtree-wide logical capacity sits here, while physical capacity appears only per tier
        /// inside CapacityUsageDetails.
        /// </summary>
        [JsonProperty("logical_capacity")]
        public MtreeLogicalCapacity LogicalCapacity { get; set; }

        [JsonProperty("capacity_usage_details")]
        public List<MtreeCapacityUsageDetail> CapacityUsageDetails { get; set; }

        [JsonProperty("link")]
        public List<Link> Link { get; set; }

        [JsonProperty("protocol_config")]
        public List<string> ProtocolConfig { get; set; }
    }

    public class MtreeRlDetail
    {
        [JsonProperty("rl_status")]
        public string RlStatus { get; set; }

        [JsonProperty("rl_mode")]
        public string RlMode { get; set; }

        /// <summary>
        /// The retention periods are nullable long, so an absent period is null.
        /// AutoRetentionPeriod and AutoLockDelay below are int and fall back to 0 instead.
        /// </summary>
        [JsonProperty("rl_min_period")]
        public long? RlMinPeriod { get; set; }

        [JsonProperty("rl_max_period")]
        public long? RlMaxPeriod { get; set; }

        [JsonProperty("auto_retention_period")]
        public int AutoRetentionPeriod { get; set; }

        [JsonProperty("auto_lock_delay")]
        public int AutoLockDelay { get; set; }

        [JsonProperty("rl_uuid")]
        public string RlUuid { get; set; }

        [JsonProperty("indefinite_retention_hold")]
        public IndefiniteRetentionHold IndefiniteRetentionHold { get; set; }
    }
}
