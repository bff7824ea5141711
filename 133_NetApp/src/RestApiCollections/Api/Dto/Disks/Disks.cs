/*
 * Describes disk records read from JSON; Disk also carries DataContract attributes for the request
 * manager's capture and playback.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Disks
{
    public class DiskNode
    {
        [JsonProperty("name")]
        public string Name { get; set; }
    }


    [DataContract]
    public class Disk
    {
        [JsonProperty("name")]
        [DataMember]
        public string Name { get; set; }    

        [JsonProperty("type")]
        [DataMember]
        public string Type { get; set; }
        /// <summary>
        /// Status and InventoryID have no JsonProperty key, so JSON leaves Status at 0 and
        /// InventoryID at 1 unless keys of those names appear.
        /// </summary>
        [DataMember]
        public long Status;
        [DataMember]
        public long InventoryID = 1;
        [JsonProperty("node")]
        [DataMember]
        public DiskNode Node { get; set; }
    }
}
