/*
 * An SSH query yielding ClusterSshConfigResponse, adding nothing to the host, credentials and
 * timeout it inherits.
 */
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities.Ssh;
using System.Text.Json.Serialization;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage.Ssh;

public class GetClusterSshQuery : GetQuerySshBase<ClusterSshConfigResponse>
{
}
