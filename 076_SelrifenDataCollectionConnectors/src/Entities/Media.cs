/*
 * One entry of BlockStorage.Medias, with its own size and usage figures and the same three
 * efficiency shapes as AggregateSpace. Its long fields read 0 when absent, while among the
 * efficiency objects only Efficiency keeps nulls.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;

public class Media
{
    [JsonProperty("type")]
    public string Type { get; set; }
    [JsonProperty("size")]
    public long Size { get; set; }
    [JsonProperty("available")]
    public long Available { get; set; }
    [JsonProperty("used")]
    public long Used { get; set; }
    [JsonProperty("physical_used")]
    public long PhysicalUsed { get; set; }
    [JsonProperty("efficiency")]
    public Efficiency Efficiency { get; set; }
    [JsonProperty("efficiency_without_snapshots")]
    public EfficiencyWithoutSnapshots EfficiencyWithoutSnapshots { get; set; }
    [JsonProperty("efficiency_without_snapshots_flexclones")]
    public EfficiencyWithoutSnapshotsFlexclones EfficiencyWithoutSnapshotsFlexclones { get; set; }
}
