using JetBrains.Annotations;
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.DataDomain.Domain.Entities;

/// <summary>
/// Represents a file system option
/// </summary>
[PublicAPI]
public class FsOption
{
    /// <summary>
    /// Gets or sets key
    /// </summary>
    [JsonProperty("key")]
    public required string Key { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets value
    /// </summary>
    [JsonProperty("value")]
    public required string Value { get; set; } = string.Empty;
}
