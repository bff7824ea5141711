/*
 * Cluster-wide storage totals: block storage and the nullable Efficiency shape, reused from the
 * aggregate types.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;

public class ClusterStorageResponse
{
    [JsonProperty("block_storage")]
    public BlockStorage BlockStorage { get; set; }
    [JsonProperty("efficiency")]
    public Efficiency Efficiency { get; set; }
    [JsonProperty("_links")]
    public Links Links { get; set; }
}
