/*
 * Groups the cluster's block storage totals and efficiency figures under the keys the API nests
 * them in.
 */
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Cluster
{
    public class ClusterStorage
    {
        [JsonProperty("block_storage")]
        public ClusterBlockStorage BlockStorage { get; set; }

        [JsonProperty("efficiency")]
        public ClusterEfficiency Efficiency { get; set; }
    }
}
