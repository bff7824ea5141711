using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;

/// <summary>
/// The export policy a volume's NAS settings point at.
/// </summary>
public class ExportPolicy
{
    [JsonProperty("id")]
    public long? Id { get; set; }
    [JsonProperty("name")]
    public string Name { get; set; }
}
