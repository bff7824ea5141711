/*
 * Holds only the id string from a software version entry's content.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.EMCUnity.Domain.Entities;

public class SoftwareVersionContent
{
    [JsonProperty("id")]
    public string Id { get; set; }
}
