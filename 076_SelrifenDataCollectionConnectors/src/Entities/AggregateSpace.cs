/*
 * Groups the space figures of one aggregate as read from JSON: block and cloud storage plus three
 * efficiency blocks, each a separate type with its own null handling.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;

public class AggregateSpace
{
    [JsonProperty("block_storage")]
    public BlockStorage BlockStorage { get; set; }
    [JsonProperty("cloud_storage")]
    public CloudStorage CloudStorage { get; set; }
    [JsonProperty("efficiency")]
    public Efficiency Efficiency { get; set; }
    [JsonProperty("efficiency_without_snapshots")]
    public EfficiencyWithoutSnapshots EfficiencyWithoutSnapshots { get; set; }
    [JsonProperty("efficiency_without_snapshots_flexclones")]
    public EfficiencyWithoutSnapshotsFlexclones EfficiencyWithoutSnapshotsFlexclones { get; set; }
}
