/*
 * Lists quotas through GetQueryHandlerBase, with the request's FolderPath appended to the quota
 * endpoint.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.QueryHandlers.Storage;

public class GetQuotasQueryHandler : GetQueryHandlerBase<GetQuotasQuery, QuotasResponse>
{
    public GetQuotasQueryHandler(ILogger<GetQuotasQueryHandler> logger, IClientFactory httpClientFactory)
        : base(logger, httpClientFactory) { }

    public override string GetEndpoint()
    {
        // Reads Request, so it depends on Handle having set it first. A null FolderPath appends
        // nothing, leaving the plain quota path.
        return $"platform/{{0}}/quota/quotas" + this.Request.FolderPath;
    }
}
