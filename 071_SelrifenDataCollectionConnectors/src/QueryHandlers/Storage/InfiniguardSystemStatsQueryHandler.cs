/*
 * Reads system statistics from the system stats endpoint with one unpaged request. The shared base
 * handler builds, sends and deserializes the response.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;
using global::InfiniGuard.Dto;
using MediatR;
using Microsoft.Extensions.Logging;
using RestSharp;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Infra.QueryHandlers.Storage;

public sealed class InfiniguardSystemStatsQueryHandler(
    ILogger<InfiniguardSystemStatsQueryHandler> logger,
    IClientFactory httpClientFactory)
    : QueryHandlerBase<InfiniguardSystemStatsQuery, InfiniguardSystemStatsResponse>(logger, httpClientFactory)
{
    public override string GetEndpoint() => "/api/rest/system/stats";

    /// <summary>
    /// Empty, so the request goes out with no query string parameters.
    /// </summary>
    public override Dictionary<string, string> GetQueryStrings() => [];
}
