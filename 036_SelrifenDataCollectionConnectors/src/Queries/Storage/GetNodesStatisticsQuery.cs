/*
 * Requests node statistics, returning the same StatisticsResponse type as
 * GetClusterStatisticsQuery.
 */
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage;

public class GetNodesStatisticsQuery : GetQueryBase<StatisticsResponse>
{
}
