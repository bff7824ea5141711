/*
 * Fetches the platform's latest-version information through GetQueryHandlerBase, using a path that
 * carries no version number.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.QueryHandlers.Storage;
public class GetPlatformLatestVersionQueryHandler : GetQueryHandlerBase<GetPlatformLatestVersionQuery, PlatformLatestVersionResponse>
{
    public GetPlatformLatestVersionQueryHandler(ILogger<GetPlatformLatestVersionQueryHandler> logger, IClientFactory httpClientFactory)
        : base(logger, httpClientFactory) { }

    public override string GetEndpoint()
    {
        // There is no {0} placeholder here, so string.Format in the base handler ignores
        // ApiVersion and leaves the path as written.
        return $"platform/latest";
    }
}
