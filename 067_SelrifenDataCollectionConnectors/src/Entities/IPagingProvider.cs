using JetBrains.Annotations;
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.DataDomain.Domain.Entities;

/// <summary>
/// Signifies paging support
/// </summary>
[PublicAPI]
public interface IPagingProvider
{
    /// <summary>
    ///     Gets or sets paging info
    /// </summary>
    [JsonProperty("paging_info")]
    PagingInfo PagingInfo { get; set; }
}
