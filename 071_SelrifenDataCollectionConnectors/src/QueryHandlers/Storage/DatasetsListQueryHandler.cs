/*
 * Fetches the dataset list from the datasets REST endpoint through the shared base handler, with
 * paging on. The base handler requests page after page and merges the items into one response,
 * with a parent_id filter on every page.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;
using global::InfiniGuard.Dto;
using MediatR;
using Microsoft.Extensions.Logging;
using RestSharp;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Infra.QueryHandlers.Storage;

public sealed class DatasetsListQueryHandler(
    ILogger<DatasetsListQueryHandler> logger,
    IClientFactory httpClientFactory)
    :QueryHandlerBase<DatasetsListQuery, DatasetsListResponse>(logger, httpClientFactory)
{
    public override string GetEndpoint() => "/api/rest/datasets";

    public override bool AllowPaging() => true;

    /// <summary>
    /// The parent_id value "eq:0" goes out unchanged as a query parameter on every page request,
    /// and page and page_size are added to it each time.
    /// </summary>
    public override Dictionary<string, string> GetQueryStrings() => new()
    {
        { "parent_id", "eq:0" }
    };
}
