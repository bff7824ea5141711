/*
 * Cluster software version as a string plus per-node entries, each Node carrying its own version
 * and images.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;

public class SoftwareVersionResponse
{
    [JsonProperty("version")]
    public string Version { get; set; }
    [JsonProperty("nodes")]
    public List<Node> Nodes { get; set; }
    [JsonProperty("_links")]
    public Links Links { get; set; }
}
