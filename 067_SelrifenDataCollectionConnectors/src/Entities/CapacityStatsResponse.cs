using JetBrains.Annotations;
using Newtonsoft.Json;
using DataDomain.Dto;

namespace Selrifen.DataCollection.Connectors.DataDomain.Domain.Entities;

/// <summary>
/// Represents capacity stats response
/// </summary>
[PublicAPI]
public class CapacityStatsResponse : IPagingProvider
{
    /// <summary>
    /// Gets or sets stats capacity
    /// </summary>
    [JsonProperty("stats_capacity")]
    public required List<StatsCapacity> StatsCapacity { get; set; }

    /// <summary>
    /// Gets or sets returned data interval
    /// </summary>
    [JsonProperty("returned_data_interval")]
    public required string ReturnedDataInterval { get; set; }

    /// <summary>
    /// Gets or sets paging info
    /// </summary>
    [JsonProperty("paging_info")]
    public required PagingInfo PagingInfo { get; set; }

    /// <summary>
    /// Gets or sets link
    /// </summary>
    [JsonProperty("link")]
    public List<Link>? Link { get; set; }
}
