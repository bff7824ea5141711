/*
 * Holds one pool's id and its total, free, used and preallocated sizes, read from JSON as 64-bit
 * integers.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.EMCUnity.Domain.Entities;

public class PoolContent
{
    [JsonProperty("id")]
    public string Id { get; set; }
    /// <summary>
    /// Typed long, so sizes above 2147483647 still fit.
    /// </summary>
    [JsonProperty("sizeTotal")]
    public long SizeTotal { get; set; }
    [JsonProperty("sizeFree")]
    public long SizeFree { get; set; }
    [JsonProperty("sizeUsed")]
    public long SizeUsed { get; set; }
    [JsonProperty("sizePreallocated")]
    public long SizePreallocated { get; set; }
}
