/*
 * An SSH query yielding NFS shares, adding no fields to GetQuerySshBase.
 */
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities.Ssh;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage.Ssh;

public class GetNFSShareSshQuery: GetQuerySshBase<NFSShareSshConfigResponse>
{
}
