/*
 * Wraps the content object of one item in the software version entries list.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.EMCUnity.Domain.Entities;

public class SoftwareVersionEntry
{
    [JsonProperty("content")]
    public SoftwareVersionContent Content { get; set; }
}
