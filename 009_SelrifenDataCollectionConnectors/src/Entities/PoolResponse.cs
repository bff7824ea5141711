/*
 * Models a pool list response: the "@base" string, an update time, links, and entries that each
 * wrap a PoolContent.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.EMCUnity.Domain.Entities;

public class PoolResponse
{
    [JsonProperty("@base")]
    public string Base { get; set; }
    [JsonProperty("updated")]
    public DateTime Updated { get; set; }
    [JsonProperty("links")]
    public List<Link> Links { get; set; }
    [JsonProperty("entries")]
    public List<PoolEntry> Entries { get; set; }
}
