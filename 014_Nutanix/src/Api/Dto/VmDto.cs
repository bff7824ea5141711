/*
 * Maps a VM entry. Protection domain VM lists, snapshot VM lists and GetAllVms results all use
 * this type, so each response fills only the fields whose keys it carries.
 */
using Selrifen.ManagedAPI;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Nutanix.Api.Dto
{
    public class VmDto
    {
        [JsonProperty("vm_id")]
        public string VmId { get; set; }
        [JsonProperty("vm_name")]
        public string VmName { get; set; }
        [JsonProperty("app_consistent_snapshots")]
        public bool AppConsistentSnapshots { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("uuid")]
        public string Uuid { get; set; }
        [JsonProperty("timezone")]
        public string Timezone { get; set; }
        /// <summary>
        /// GetAllVms adds include_vm_nic_config=true to its query; vm_nics fills this list.
        /// </summary>
        [JsonProperty("vm_nics")]
        public List<NicDto> VmNics { get; set; }
    }
}
