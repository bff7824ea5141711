using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;
using MediatR;
using Microsoft.Extensions.Logging;
using RestSharp;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Infra.QueryHandlers.Storage;

/// <summary>
/// Pools are paged and sorted by name so page boundaries stay stable between requests.
/// </summary>
public sealed class PoolsListQueryHandler(
    ILogger<PoolsListQueryHandler> logger,
    IClientFactory httpClientFactory)
    : QueryHandlerBase<PoolsListQuery, PoolsListResponse>(logger, httpClientFactory)
{
    public override string GetEndpoint() => "/api/rest/pools";

    public override bool AllowPaging() => true;

    public override Dictionary<string, string> GetQueryStrings() => new()
    {
        { "sort", "name" }
    };
}
