/*
 * Link set shared by records and responses; Self and Next each wrap one href string, null when
 * that key is absent.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;

public class Links
{
    [JsonProperty("self")]
    public Self Self { get; set; }
    [JsonProperty("next")]
    public Next Next { get; set; }
}

public class Self
{
    [JsonProperty("href")]
    public string Href { get; set; }
}
public class Next
{
    [JsonProperty("href")]
    public string Href { get; set; }
}
