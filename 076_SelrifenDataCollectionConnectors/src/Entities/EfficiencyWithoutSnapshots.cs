/*
 * Same fields as Efficiency but non-nullable, so absent values read 0 and a JSON null fails by
 * default.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;

public class EfficiencyWithoutSnapshots
{
    [JsonProperty("savings")]
    public long Savings { get; set; }
    [JsonProperty("ratio")]
    public double Ratio { get; set; }
    [JsonProperty("logical_used")]
    public long LogicalUsed { get; set; }
}
