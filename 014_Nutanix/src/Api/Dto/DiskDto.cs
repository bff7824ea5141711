/*
 * Maps one virtual disk. The disk list of a volume group uses the same type. A missing capacity
 * stays null instead of becoming 0.
 */
using Selrifen.ManagedAPI;
using Newtonsoft.Json;

namespace Nutanix.Api.Dto
{
    public class DiskDto
    {
        [JsonProperty("diskCapacityInBytes")]
        public long? DiskCapacityInBytes { get; set; }
        [JsonProperty("vmdisk_uuid")]
        public string VmDiskUuid { get; set; }
        [JsonProperty("uuid")]
        public string Uuid { get; set; }
        [JsonProperty("stats")]
        public DiskUsageStatsDto DiskUsageStats { get; set; }
    }
}
