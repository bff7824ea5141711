/*
 * Nullable enabled flag, left null when the JSON omits it.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;

public class InactiveDataReporting
{
    [JsonProperty("enabled")]
    public bool? Enabled { get; set; }
}
