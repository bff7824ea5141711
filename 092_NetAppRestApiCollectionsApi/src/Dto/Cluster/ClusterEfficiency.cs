/*
 * Cluster efficiency read from logical_used, savings and ratio; same shape as the aggregate
 * efficiency type but a separate class.
 */
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Cluster;

public class ClusterEfficiency
{
    [JsonProperty("logical_used")]
    public long LogicalUsed { get; set; }

    [JsonProperty("savings")]
    public long Savings { get; set; }

    [JsonProperty("ratio")]
    public double Ratio { get; set; }
}
