/*
 * Reads SMB server capabilities with one unpaged request built and deserialized by the shared base
 * handler.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;
using global::InfiniGuard.Dto;
using MediatR;
using Microsoft.Extensions.Logging;
using RestSharp;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Infra.QueryHandlers.Storage;

public sealed class SmbServerCapabilitiesQueryHandler(
        ILogger<SmbServerCapabilitiesQueryHandler> logger,
        IClientFactory httpClientFactory)
    : QueryHandlerBase<SmbServerCapabilitiesQuery, SmbServerCapabilitiesResponse>(logger, httpClientFactory)
{
    public override string GetEndpoint() => "/api/rest/smb/server_capabilities";

    /// <summary>
    /// No query parameters, so the bare capabilities endpoint is requested.
    /// </summary>
    public override Dictionary<string, string> GetQueryStrings() => [];
}
