/*
 * Node reference used in aggregate records and software version responses; Version is a plain
 * string here, not the Version type.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;

public class Node
{
    [JsonProperty("uuid")]
    public string Uuid { get; set; }
    [JsonProperty("name")]
    public string Name { get; set; }
    [JsonProperty("_links")]
    public Links Links { get; set; }
    [JsonProperty("version")]
    public string Version { get; set; }
    [JsonProperty("sw_images")]
    public SwImages SwImages { get; set; }
}
