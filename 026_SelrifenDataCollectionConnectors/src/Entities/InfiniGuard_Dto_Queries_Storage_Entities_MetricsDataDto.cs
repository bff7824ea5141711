using InfiniGuard.Dto;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities;

/// <summary>
/// Response type for metrics data — collectors with their fields and data rows.
/// </summary>
public sealed class MetricsDataResponse : ApiEnvelope<MetricsResult>;

/// <summary>
/// Collectors list; null when the key is missing.
/// </summary>
public sealed class MetricsResult
{
    [JsonProperty("collectors")]
    public List<CollectorItem> Collectors { get; set; }
}

/// <summary>
/// Each data row lines up with Fields by position, for example Fields ["a","b"] with row [5,7]
/// gives a=5, b=7.
/// </summary>
public sealed class CollectorItem
{
    [JsonProperty("id")]
    public long Id { get; set; }

    [JsonProperty("fields")]
    public List<string> Fields { get; set; }

    /// <summary>
    /// Values are longs only; a non-integer number in a row would fail deserialization.
    /// </summary>
    [JsonProperty("data")]
    public List<List<long>> Data { get; set; }
}
