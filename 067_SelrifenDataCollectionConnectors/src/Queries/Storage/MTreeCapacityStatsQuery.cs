using Selrifen.DataCollection.Connectors.DataDomain.Domain.Entities;

namespace Selrifen.DataCollection.Connectors.DataDomain.Domain.Queries.Storage;

/// <summary>
/// Represents an API query to get MTree Capacity Stats
/// </summary>
public class MTreeCapacityStatsQuery : GetQueryBase<MTreeCapacityStatsResponse>
{
    /// <summary>
    /// MTree name to query
    /// </summary>
    public string MTree { get; set; } = null!;
}
