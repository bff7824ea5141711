/*
 * Fetches the cluster configuration through GetQueryHandlerBase, which needs only the endpoint
 * template from this class.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage;
using Microsoft.Extensions.Logging;
using PowerScaleOneFS.Dto;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.QueryHandlers.Storage;

public class GetClusterConfigQueryHandler : GetQueryHandlerBase<GetClusterConfigQuery, ClusterConfigResponse>
{
    public GetClusterConfigQueryHandler(ILogger<GetClusterConfigQueryHandler> logger, IClientFactory httpClientFactory)
        : base(logger, httpClientFactory) { }

    public override string GetEndpoint()
    {
        // The doubled braces in the interpolated string yield a literal {0}, which the base
        // handler fills with the request's ApiVersion.
        return $"platform/{{0}}/cluster/config";
    }
}
