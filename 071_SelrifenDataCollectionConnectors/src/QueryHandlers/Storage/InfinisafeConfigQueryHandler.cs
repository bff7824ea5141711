/*
 * Reads the Infinisafe integration config with one plain request through the shared base handler.
 * No query parameters are added.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;
using MediatR;
using Microsoft.Extensions.Logging;
using RestSharp;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Infra.QueryHandlers.Storage;

public sealed class InfinisafeConfigQueryHandler(
    ILogger<InfinisafeConfigQueryHandler> logger,
    IClientFactory httpClientFactory)
    : QueryHandlerBase<InfinisafeConfigQuery, InfinisafeConfigResponse>(logger, httpClientFactory)
{
    public override string GetEndpoint() => "/api/rest/integrations/config/infinisafe";

    /// <summary>
    /// Empty, so CreateRequest leaves the query string bare.
    /// </summary>
    public override Dictionary<string, string> GetQueryStrings() => [];
}
