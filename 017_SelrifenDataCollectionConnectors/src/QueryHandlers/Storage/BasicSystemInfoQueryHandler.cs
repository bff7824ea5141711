/*
 * Handles the basic system info query by letting QueryHandlerBase send a single unpaged GET to the
 * endpoint below, with no query strings.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.EMCUnity.Domain.Queries.Storage;
using EMCUnity.Dto;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Connectors.EMCUnity.Infra.QueryHandlers.Storage
{

    public class BasicSystemInfoQueryHandler(
        ILogger<BasicSystemInfoQueryHandler> logger,
        IClientFactory httpClientFactory
    ) : QueryHandlerBase<BasicSystemInfoQuery, BasicSystemInfoResponse>(logger, httpClientFactory)
    {

        /// <summary>
        /// This is a relative path that the base appends directly to the request's ApiUrl, so
        /// ApiUrl must end with a slash.
        /// </summary>
        public override string GetEndpoint() => $"api/types/basicSystemInfo/instances";
    }
}
