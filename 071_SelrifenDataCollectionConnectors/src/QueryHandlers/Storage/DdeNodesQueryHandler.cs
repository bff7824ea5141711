/*
 * Reads the DDE node list from the InfiniGuard integrations endpoint with a single unpaged
 * request. The shared base handler builds, sends and deserializes that request.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;
using MediatR;
using Microsoft.Extensions.Logging;
using RestSharp;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Infra.QueryHandlers.Storage;

public sealed class DdeNodesQueryHandler(
    ILogger<DdeNodesQueryHandler> logger,
    IClientFactory httpClientFactory)
    : QueryHandlerBase<DdeNodesQuery, DdeNodesResponse>(logger, httpClientFactory)
{
    public override string GetEndpoint() => "/api/rest/integrations/infiniguard/dde_nodes";

    /// <summary>
    /// Nodes come back sorted by dde_instance_id. Paging is off, so only what the server returns in
    /// one response is seen.
    /// </summary>
    public override Dictionary<string, string> GetQueryStrings() => new()
    {
        { "sort", "dde_instance_id" },
    };
}
