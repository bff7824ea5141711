/*
 * A query typed to return one ClusterResponse, inheriting its attempt count, target fields and
 * Auth from GetQueryBase.
 */
using Selrifen.DataCollection.Connectors.Cohesity.Domain.Entities;
using Selrifen.DataCollection.Core.Domain;
using Cohesity;

namespace Selrifen.DataCollection.Connectors.Cohesity.Domain.Queries.Storage
{
    public class ClusterQuery : GetQueryBase<ClusterResponse>
    {
    }
}
