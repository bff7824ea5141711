/*
 * Models a system capacity response: base string, update time, links, and entries that each hold a
 * SystemCapacityContent.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.EMCUnity.Domain.Entities;

public class SystemCapacityResponse
{
    [JsonProperty("@base")]
    public string Base { get; set; }
    [JsonProperty("updated")]
    public DateTime Updated { get; set; }
    [JsonProperty("links")]
    public List<Link> Links { get; set; }

    [JsonProperty("entries")]
    public List<SystemCapacityEntry> Entries { get; set; }
}
