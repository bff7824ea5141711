/*
 * Nullable savings, ratio and logical use; unlike the two snapshot variants, absent values stay
 * null.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;

public class Efficiency
{
    [JsonProperty("savings")]
    public long? Savings { get; set; }
    [JsonProperty("ratio")]
    public double? Ratio { get; set; }
    [JsonProperty("logical_used")]
    public long? LogicalUsed { get; set; }
}
