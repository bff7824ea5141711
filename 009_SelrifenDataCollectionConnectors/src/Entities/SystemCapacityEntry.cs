/*
 * Wraps the content object of one item in the capacity entries list.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.EMCUnity.Domain.Entities;

public class SystemCapacityEntry
{
    [JsonProperty("content")]
    public SystemCapacityContent Content { get; set; }
}
