/*
 * Requests cluster statistics; it shares the StatisticsResponse result type with
 * GetNodesStatisticsQuery.
 */
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage;

public class GetClusterStatisticsQuery : GetQueryBase<StatisticsResponse>
{
}
