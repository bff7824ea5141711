/*
 * Nullable enabled flag with a state string, both null when absent.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;

public class Mirror
{
    [JsonProperty("enabled")]
    public bool? Enabled { get; set; }
    [JsonProperty("state")]
    public string State { get; set; }
}
