/*
 * Query for the single cluster description object, ClusterResponse.
 */
namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Queries.Storage;

public class ClusterQuery : GetQueryBase<Entities.ClusterResponse>
{
    
}
