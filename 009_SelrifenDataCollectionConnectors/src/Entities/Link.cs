/*
 * Carries one link from a JSON response: its rel and href strings.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.EMCUnity.Domain.Entities;

public class Link
{
    [JsonProperty("rel")]
    public string Rel { get; set; }
    [JsonProperty("href")]
    public string Href { get; set; }
}
