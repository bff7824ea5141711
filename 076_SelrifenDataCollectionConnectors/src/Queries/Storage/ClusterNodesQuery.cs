/*
 * Query returning the cluster node list as ClusterNodesResponse.
 */
namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Queries.Storage;

public class ClusterNodesQuery : GetQueryBase<Entities.ClusterNodesResponse>
{
    
}
