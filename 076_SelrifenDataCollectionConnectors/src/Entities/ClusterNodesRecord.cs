/*
 * One node entry from a cluster node listing: identifiers, serial number, model and links, each
 * string left null when absent.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;

public class ClusterNodesRecord
{
    [JsonProperty("uuid")]
    public string Uuid { get; set; }
    [JsonProperty("name")]
    public string Name { get; set; }
    [JsonProperty("serial_number")]
    public string SerialNumber { get; set; }
    [JsonProperty("model")]
    public string Model { get; set; }
    [JsonProperty("_links")]
    public Links Links { get; set; }
}
