using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;

/// <summary>
/// Only the policy name is mapped.
/// </summary>
public class VolumeStoragePolicy
{
    [JsonProperty("name")]
    public string Name { get; set; }
}
