/*
 * Models a software version response with the same shape as the pool and capacity responses: base
 * string, update time, links and entries.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.EMCUnity.Domain.Entities;

public class SoftwareVersionResponse
{
    [JsonProperty("@base")]
    public string Base { get; set; }
    [JsonProperty("updated")]
    public DateTime Updated { get; set; }
    [JsonProperty("links")]
    public List<Link> Links { get; set; }
    [JsonProperty("entries")]
    public List<SoftwareVersionEntry> Entries { get; set; }
}
