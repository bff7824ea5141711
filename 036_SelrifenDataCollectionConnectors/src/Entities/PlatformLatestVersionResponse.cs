/*
 * Maps the JSON key "latest" to a nullable string that stays null when the key is absent.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities;

public class PlatformLatestVersionResponse
{
    [JsonProperty("latest")]
    public string? Latest { get; set; }
}
