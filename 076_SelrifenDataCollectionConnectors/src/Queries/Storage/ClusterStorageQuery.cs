/*
 * Query returning cluster-wide storage totals as ClusterStorageResponse.
 */
namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Queries.Storage;

public class ClusterStorageQuery : GetQueryBase<Entities.ClusterStorageResponse>
{
    
}
