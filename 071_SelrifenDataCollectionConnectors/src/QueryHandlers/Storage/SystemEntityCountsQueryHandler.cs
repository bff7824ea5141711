/*
 * Reads system entity counts with one unpaged request through the shared base handler.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;
using MediatR;
using Microsoft.Extensions.Logging;
using RestSharp;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Infra.QueryHandlers.Storage;

public sealed class SystemEntityCountsQueryHandler(
    ILogger<SystemEntityCountsQueryHandler> logger,
    IClientFactory httpClientFactory)
    : QueryHandlerBase<SystemEntityCountsQuery, SystemEntityCountsResponse>(logger, httpClientFactory)
{
    public override string GetEndpoint() => "/api/rest/system/entity_counts";

    /// <summary>
    /// Empty, so the request carries no query string.
    /// </summary>
    public override Dictionary<string, string> GetQueryStrings() => [];
}
