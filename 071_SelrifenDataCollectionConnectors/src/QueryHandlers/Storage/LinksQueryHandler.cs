/*
 * Lists links from the links endpoint with paging on. The base handler loops over the pages and
 * merges them into a single LinksResponse.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;
using global::InfiniGuard.Dto;
using MediatR;
using Microsoft.Extensions.Logging;
using RestSharp;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Infra.QueryHandlers.Storage;

public sealed class LinksQueryHandler(
    ILogger<LinksQueryHandler> logger,
    IClientFactory httpClientFactory)
    : QueryHandlerBase<LinksQuery, LinksResponse>(logger, httpClientFactory)
{
    public override string GetEndpoint() => "/api/rest/links";

    /// <summary>
    /// Turns on the base paging loop, which sends page and page_size on each request and stops by
    /// the reported totals or when a page comes back empty.
    /// </summary>
    public override bool AllowPaging() => true;

    public override Dictionary<string, string> GetQueryStrings() => [];
}
