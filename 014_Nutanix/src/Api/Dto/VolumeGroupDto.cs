/*
 * Maps one volume group with its identifiers, name and disk list.
 */
using Selrifen.ManagedAPI;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Nutanix.Api.Dto
{
    public class VolumeGroupDto
    {
        [JsonProperty("volume_group_uuid")]
        public string VolumeGroupUuid { get; set; }
        [JsonProperty("uuid")]
        public string Uuid { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("disk_list")]
        public List<DiskDto> Disks { get; set; }
    }
}
