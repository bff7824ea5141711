/*
 * Fetches system information with one unpaged GET through QueryHandlerBase, using a primary
 * constructor.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.DataDomain.Domain.Queries.Storage;
using DataDomain.Dto;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Connectors.DataDomain.Infra.QueryHandlers.Storage;

public class SystemQueryHandler(
    ILogger<SystemQueryHandler> logger,
    IClientFactory httpClientFactory) : QueryHandlerBase<SystemQuery, SystemResponse>(logger, httpClientFactory)
{
    /// <summary>
    /// The path uses no query fields, so this handler does not depend on Request.
    /// </summary>
    public override string GetEndpoint() => "api/v1.0/system";
}
