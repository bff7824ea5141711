/*
 * Requests cluster configuration, inheriting the URL, version, session and attempt count from
 * GetQueryBase.
 */
using PowerScaleOneFS.Dto;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage;

public class GetClusterConfigQuery : GetQueryBase<ClusterConfigResponse>
{
}
