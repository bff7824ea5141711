/*
 * Holds a storage container's usage and data-reduction byte counts: usage, free, and pre- and
 * post-reduction sizes for compression and for dedup.
 */
using Selrifen.ManagedAPI;
using Newtonsoft.Json;

namespace Nutanix.Api.Dto
{
    public class StorageContainerUsageStatsDto
    {
        /// <summary>
        /// The JSON keys contain dots, which C# names cannot, so each needs an explicit
        /// JsonProperty. Values stay strings and callers must parse them.
        /// </summary>
        [JsonProperty("storage.usage_bytes")]
        public string StorageUsageBytes { get; set; }
        [JsonProperty("storage.free_bytes")]
        public string StorageFreeBytes { get; set; }
        [JsonProperty("data_reduction.compression.pre_reduction_bytes")]
        public string DataReductionCompressionPreReductionBytes { get; set; }
        [JsonProperty("data_reduction.compression.post_reduction_bytes")]
        public string DataReductionCompressionPostReductionBytes { get; set; }
        [JsonProperty("data_reduction.dedup.pre_reduction_bytes")]
        public string DataReductionDedupPreReductionBytes { get; set; }
        [JsonProperty("data_reduction.dedup.post_reduction_bytes")]
        public string DataReductionDedupPostReductionBytes { get; set; }
    }
}
