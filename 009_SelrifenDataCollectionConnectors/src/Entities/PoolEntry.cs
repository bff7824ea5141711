/*
 * Wraps one pool's data found under the "content" key of an entries item.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.EMCUnity.Domain.Entities;

public class PoolEntry
{
    [JsonProperty("content")]
    public PoolContent Content { get; set; }
}
