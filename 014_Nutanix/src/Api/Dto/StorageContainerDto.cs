/*
 * Maps one storage container: identifiers, name, removal flag, maximum capacity and a nested
 * usage-stats object.
 */
using Selrifen.ManagedAPI;
using Newtonsoft.Json;

namespace Nutanix.Api.Dto
{
    public class StorageContainerDto
    {
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("storage_container_uuid")]
        public string StorageContainerUuid { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("marked_for_removal")]
        public bool MarkedForRemoval { get; set; }
        [JsonProperty("max_capacity")]
        public long MaxCapacity { get; set; }
        /// <summary>
        /// Usage figures arrive as strings in a separate object. See StorageContainerUsageStatsDto.
        /// </summary>
        [JsonProperty("usage_stats")]
        public StorageContainerUsageStatsDto StorageContainerUsageStats { get; set; }
    }
}
