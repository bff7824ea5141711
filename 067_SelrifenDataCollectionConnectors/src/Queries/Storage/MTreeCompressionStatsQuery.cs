using Selrifen.DataCollection.Connectors.DataDomain.Domain.Entities;

namespace Selrifen.DataCollection.Connectors.DataDomain.Domain.Queries.Storage;

/// <summary>
/// Represents an API query to get MTree Compression Stats
/// </summary>
public class MTreeCompressionStatsQuery : GetQueryBase<MTreeCompressionStatsResponse>
{
    /// <summary>
    /// MTree name to query
    /// </summary>
    public string MTree { get; set; } = null!;
}
