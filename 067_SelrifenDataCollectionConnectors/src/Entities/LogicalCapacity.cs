using JetBrains.Annotations;
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.DataDomain.Domain.Entities;

/// <summary>
/// Represents logical capacity found on multiple endpoints
/// </summary>
[PublicAPI]
public class LogicalCapacity
{
    /// <summary>
    /// Gets or sets Total
    /// </summary>
    [JsonProperty("total")]
    public required double? Total { get; set; }

    /// <summary>
    /// Gets or sets Used
    /// </summary>
    [JsonProperty("used")]
    public required double? Used { get; set; }

    /// <summary>
    /// Gets or sets Available
    /// </summary>
    [JsonProperty("available")]
    public required double? Available { get; set; }
}
