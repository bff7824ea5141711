/*
 * Wraps a disk's stats object, of which only controller_user_bytes is read, into UageBytes.
 */
using Selrifen.ManagedAPI;
using Newtonsoft.Json;

namespace Nutanix.Api.Dto
{
    public class DiskUsageStatsDto
    {
        [JsonProperty("controller_user_bytes")]
        public long? UageBytes { get; set; }
    }
}
