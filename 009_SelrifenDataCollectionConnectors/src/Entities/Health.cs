/*
 * Holds a health record read from JSON: an integer value plus four string lists for description
 * and resolution ids and texts.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.EMCUnity.Domain.Entities;

public class Health
{
    [JsonProperty("value")]
    public int Value { get; set; }

    /// <summary>
    /// A key missing from the JSON leaves its list null rather than empty.
    /// </summary>
    [JsonProperty("descriptionIds")]
    public List<string> DescriptionIds { get; set; }

    [JsonProperty("descriptions")]
    public List<string> Descriptions { get; set; }

    [JsonProperty("resolutionIds")]
    public List<string> ResolutionIds { get; set; }

    [JsonProperty("resolutions")]
    public List<string> Resolutions { get; set; }
}
