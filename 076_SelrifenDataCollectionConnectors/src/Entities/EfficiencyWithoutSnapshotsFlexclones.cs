using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;

/// <summary>
/// Same shape as EfficiencyWithoutSnapshots but a distinct type; missing values read 0 instead of
/// null.
/// </summary>
public class EfficiencyWithoutSnapshotsFlexclones
{
    [JsonProperty("savings")]
    public long Savings { get; set; }
    [JsonProperty("ratio")]
    public double Ratio { get; set; }
    [JsonProperty("logical_used")]
    public long LogicalUsed { get; set; }
}
