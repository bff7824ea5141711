/*
 * Nests an aggregate's block storage under the "block_storage" key, giving size, available, used
 * and physical used as longs that stay 0 when absent.
 */
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Aggregates;

public class AggregateSpace
{
    [JsonProperty("block_storage")]
    public AggregateSpaceBlockStorage BlockStorage { get; set; }
}

public class AggregateSpaceBlockStorage
{
    [JsonProperty("size")]
    public long Size { get; set; }

    [JsonProperty("available")]
    public long Available { get; set; }

    [JsonProperty("used")]
    public long Used { get; set; }

    [JsonProperty("physical_used")]
    public long PhysicalUsed { get; set; }
}
