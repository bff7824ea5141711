/*
 * Disk record read from JSON by name, type and owning node; the DataContract and DataMember marks
 * let a data-contract serializer write these members plus Status and InventoryID, which starts at
 * 1.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Disks;

[DataContract(Name = "Disk")]
public class Disk
{
    [DataMember] public long Status;
    [JsonProperty("name")]
    [DataMember]
    public string Name { get; set; }
    [JsonProperty("type")]
    [DataMember]
    public string Type { get; set; }
    [JsonProperty("node")]
    [DataMember]
    public DiskNode Node { get; set; }

    [DataMember] public long InventoryID = 1;
}
