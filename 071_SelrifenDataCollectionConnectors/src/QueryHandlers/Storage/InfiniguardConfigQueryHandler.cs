/*
 * Reads the integrations config endpoint with one plain request through the shared base handler.
 * No query parameters are added.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;
using MediatR;
using Microsoft.Extensions.Logging;
using RestSharp;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Infra.QueryHandlers.Storage;

public sealed class InfiniguardConfigQueryHandler(
    ILogger<InfiniguardConfigQueryHandler> logger,
    IClientFactory httpClientFactory)
    : QueryHandlerBase<InfiniguardConfigQuery, InfiniguardConfigResponse>(logger, httpClientFactory)
{
    public override string GetEndpoint() => "/api/rest/integrations/config";

    /// <summary>
    /// The empty collection means CreateRequest adds no query parameters, so the bare endpoint is
    /// requested.
    /// </summary>
    public override Dictionary<string, string> GetQueryStrings() => [];
}
