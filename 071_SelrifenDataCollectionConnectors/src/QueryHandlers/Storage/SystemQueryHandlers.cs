/*
 * Three unpaged handlers read the system info, node list and system capacity endpoints, each
 * through the shared base handler. Each handler sends a single GET. Only the node list adds a
 * query parameter.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;
using global::InfiniGuard.Dto;
using MediatR;
using Microsoft.Extensions.Logging;
using RestSharp;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Infra.QueryHandlers.Storage;

public sealed class SystemInfoQueryHandler(
    ILogger<SystemInfoQueryHandler> logger,
    IClientFactory httpClientFactory)
    :QueryHandlerBase<SystemInfoQuery, SystemInfoResponse>(logger, httpClientFactory)
{
    public override string GetEndpoint() => "/api/rest/system";

    /// <summary>
    /// Empty like the [] used by the other handlers, so no query parameters are added.
    /// </summary>
    public override Dictionary<string, string> GetQueryStrings() => new();
}

public sealed class NodesListQueryHandler(
    ILogger<NodesListQueryHandler> logger,
    IClientFactory httpClientFactory)
    : QueryHandlerBase<NodesListQuery, NodesListResponse>(logger, httpClientFactory)
{
    public override string GetEndpoint() => "/api/rest/nodes";

    /// <summary>
    /// Sends fields=id,services as a query parameter on the single node list request.
    /// </summary>
    public override Dictionary<string, string> GetQueryStrings() => new()
    {
        { "fields", "id,services" },
    };
}

public sealed class SystemCapacityQueryHandler(
    ILogger<SystemCapacityQueryHandler> logger,
    IClientFactory httpClientFactory)
    : QueryHandlerBase<SystemCapacityQuery, SystemCapacityResponse>(logger, httpClientFactory)
{
    public override string GetEndpoint() => "/api/rest/system/capacity";

    public override Dictionary<string, string> GetQueryStrings() => [];
}
