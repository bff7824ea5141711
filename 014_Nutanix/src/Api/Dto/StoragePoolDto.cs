/*
 * Maps one storage pool from the v1 storage pools endpoint, whose keys here are camelCase, with
 * capacity and a nested usage-stats object.
 */
using Selrifen.ManagedAPI;
using Newtonsoft.Json;

namespace Nutanix.Api.Dto
{
    public class StoragePoolDto
    {
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("storagePoolUuid")]
        public string StoragePoolUuid { get; set; }
        [JsonProperty("capacity")]
        public long Capacity { get; set; }
        [JsonProperty("usageStats")]
        public StoragePoolUsageStatsDto StoragePoolUsageStats { get; set; }
    }
}
