/*
 * Small Json.NET-bound types: GroupList nests a Consumer, and DiskCountByTier is the per-tier disk
 * count reused by the cluster and node records.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.Cohesity.Domain.Entities;
public class Consumer
{
    [JsonProperty("type")]
    public string Type { get; set; }
}

public class DiskCountByTier
{
    [JsonProperty("storageTier")]
    public string StorageTier { get; set; }

    [JsonProperty("diskCount")]
    public int DiskCount { get; set; }
}

public class GroupList
{
    [JsonProperty("id")]
    public long Id { get; set; }

    [JsonProperty("entityId")]
    public string EntityId { get; set; }

    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("viewBoxId")]
    public long ViewBoxId { get; set; }

    /// <summary>
    /// Null if the consumer key is missing; its Type is a raw string.
    /// </summary>
    [JsonProperty("consumer")]
    public Consumer Consumer { get; set; }
}
