/*
 * Maps the system stats reply: the envelope payload holds a system_stats list with one
 * InfiniguardSystemNodeStats per entry. Each entry has a node id, hostname, memory parameters and
 * SSD cache stats.
 */
using InfiniGuard.Dto;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities
{
    /// <summary>
    /// Response type for Infiniguard system status; holds the per-node system stats.
    /// </summary>
    public sealed class InfiniguardSystemStatsResponse : ApiEnvelope<InfiniguardSystemStatsResult>;

    public sealed class InfiniguardSystemStatsResult
    {
        /// <summary>
        /// The list is null when the key is missing, and it may be empty.
        /// </summary>
        [JsonProperty("system_stats")]
        public List<InfiniguardSystemNodeStats> SystemStats { get; set; }
    }

    /// <summary>
    /// System stats of a single node: id, hostname, memory parameters and SSD cache stats.
    /// </summary>
    public sealed class InfiniguardSystemNodeStats
    {
        [JsonProperty("node_id")]
        public int? NodeId { get; set; }

        [JsonProperty("hostname")]
        public string Hostname { get; set; }

        [JsonProperty("mem_params")]
        public InfiniguardMemParams MemParams { get; set; }

        [JsonProperty("ssd_cache_stats")]
        public SsdCacheStats SsdCacheStats { get; set; }
    }

    public sealed class InfiniguardMemParams
    {
        [JsonProperty("cache_max_pages")]
        public long? CacheMaxPages { get; set; }

        [JsonProperty("cache_max_dirty_pages")]
        public long? CacheMaxDirtyPages { get; set; }

        /// <summary>
        /// Unlike the two cache fields above, this is not nullable: a missing key leaves 0 and a
        /// JSON null makes deserialization fail.
        /// </summary>
        [JsonProperty("max_allocator_pages")]
        public long MaxAllocatorPages { get; set; }
    }

    public sealed class SsdCacheStats
    {
        /// <summary>
        /// This is also not nullable, so a missing key leaves 0 and a null fails in the same way.
        /// </summary>
        [JsonProperty("total_section_capacity_flash_cache")]
        public long TotalSectionCapacityFlashCache { get; set; }
    }
}
