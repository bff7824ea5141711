/*
 * Maps the system information reply. It covers identity strings, uptime as both text and seconds,
 * memory size, time zone, overall physical and logical capacity with a compression factor, then
 * the same trio per tier, license features and links. The top-level and per-tier capacities reuse
 * the same PhysicalCapacity and LogicalCapacity types.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace DataDomain.Dto
{
    public class SystemResponse
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("serialno")]
        public string Serialno { get; set; }

        [JsonProperty("model")]
        public string Model { get; set; }

        /// <summary>
        /// Uptime is the reply's text form and UptimeSecs a separate int; nothing here derives one
        /// from the other.
        /// </summary>
        [JsonProperty("uptime")]
        public string Uptime { get; set; }

        /// <summary>
        /// An int holds up to 2,147,483,647 seconds, roughly 68 years, while FileSystemsResponse
        /// uses long for its uptime.
        /// </summary>
        [JsonProperty("uptime_secs")]
        public int UptimeSecs { get; set; }

        [JsonProperty("admin_email")]
        public string AdminEmail { get; set; }

        [JsonProperty("admin_host")]
        public string AdminHost { get; set; }

        [JsonProperty("mem_size")]
        public long MemSize { get; set; }

        [JsonProperty("time_zone")]
        public string TimeZone { get; set; }

        [JsonProperty("physical_capacity")]
        public PhysicalCapacity PhysicalCapacity { get; set; }

        [JsonProperty("logical_capacity")]
        public LogicalCapacity LogicalCapacity { get; set; }

        /// <summary>
        /// This is a non-nullable double, so a reply without compression_factor yields 0.0 rather
        /// than null.
        /// </summary>
        [JsonProperty("compression_factor")]
        public double CompressionFactor { get; set; }

        [JsonProperty("capacity_usage_details")]
        public List<CapacityUsageDetail> CapacityUsageDetails { get; set; }

        /// <summary>
        /// Each license entry carries only its feature name.
        /// </summary>
        [JsonProperty("license")]
        public List<License> License { get; set; }

        [JsonProperty("location")]
        public string Location { get; set; }

        [JsonProperty("uuid")]
        public string Uuid { get; set; }

        [JsonProperty("link")]
        public List<Link> Link { get; set; }
    }

    public class CapacityUsageDetail
    {
        [JsonProperty("tier")]
        public string Tier { get; set; }

        [JsonProperty("physical_capacity")]
        public PhysicalCapacity PhysicalCapacity { get; set; }

        [JsonProperty("logical_capacity")]
        public LogicalCapacity LogicalCapacity { get; set; }

        [JsonProperty("compression_factor")]
        public double CompressionFactor { get; set; }
    }

    public class License
    {
        [JsonProperty("feature")]
        public string Feature { get; set; }
    }

    /// <summary>
    /// The long members default to 0 when absent, unlike the nullable double capacities of the
    /// mtree types.
    /// </summary>
    public class LogicalCapacity
    {
        [JsonProperty("total")]
        public long Total { get; set; }

        [JsonProperty("used")]
        public long Used { get; set; }

        [JsonProperty("available")]
        public long Available { get; set; }
    }

    public class PhysicalCapacity
    {
        [JsonProperty("total")]
        public long Total { get; set; }

        [JsonProperty("used")]
        public long Used { get; set; }

        [JsonProperty("available")]
        public long Available { get; set; }
    }
}
