/*
 * Fetches the deduplication summary through GetQueryHandlerBase, which needs only the endpoint
 * template from this class.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities;
using Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.QueryHandlers.Storage;
public class GetDedupeQueryHandler : GetQueryHandlerBase<GetDedupeQuery, DedupeResponse>
{
    public GetDedupeQueryHandler(ILogger<GetDedupeQueryHandler> logger, IClientFactory httpClientFactory)
        : base(logger, httpClientFactory) { }

    public override string GetEndpoint()
    {
        // {0} is filled with the request's ApiVersion by the base handler's string.Format.
        return "platform/{0}/dedupe/dedupe-summary";
    }
}
