/*
 * Requests NFS share configuration through the API, adding nothing to GetQueryBase.
 */
using PowerScaleOneFS.Dto;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage;

public class GetNFSShareConfigQuery : GetQueryBase<NFSShareConfigResponse>
{
}
