using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;
using global::InfiniGuard.Dto;
using MediatR;
using Microsoft.Extensions.Logging;
using RestSharp;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Infra.QueryHandlers.Storage;

/// <summary>
/// Reads SSA Express information from the system endpoint with one unpaged request through the
/// shared base handler.
/// </summary>
public sealed class SSAExpressInfoQueryHandler(
    ILogger<SSAExpressInfoQueryHandler> logger,
    IClientFactory httpClientFactory)
    : QueryHandlerBase<SSAExpressInfoQuery, SSAExpressInfoResponse>(logger, httpClientFactory)
{
    public override string GetEndpoint() => "/api/rest/system/ssa_express_info";

    /// <summary>
    /// Same as the base default, so exactly one request is made. Switching this to true would send
    /// the base paging loop to this endpoint.
    /// </summary>
    public override bool AllowPaging() => false;

    public override Dictionary<string, string> GetQueryStrings() => [];
}
