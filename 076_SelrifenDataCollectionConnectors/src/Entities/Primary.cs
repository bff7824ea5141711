/*
 * Primary tier disk count and class strings; DiskCount reads 0 when the key is absent.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;

public class Primary
{
    [JsonProperty("disk_count")]
    public int DiskCount { get; set; }
    [JsonProperty("disk_class")]
    public string DiskClass { get; set; }
    [JsonProperty("raid_type")]
    public string RaidType { get; set; }
}
