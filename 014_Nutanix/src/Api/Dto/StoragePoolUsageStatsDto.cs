/*
 * Holds a storage pool's usage bytes, kept as a string.
 */
using Selrifen.ManagedAPI;
using Newtonsoft.Json;

namespace Nutanix.Api.Dto
{
    public class StoragePoolUsageStatsDto
    {
        [JsonProperty("storage.usage_bytes")]
        public string StorageUsageBytes { get; set; }
    }
}
