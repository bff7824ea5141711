/*
 * Queries the installed software versions through QueryHandlerBase as a single unpaged request.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.EMCUnity.Domain.Entities;
using Selrifen.DataCollection.Connectors.EMCUnity.Domain.Queries.Storage;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;

namespace Selrifen.DataCollection.Connectors.EMCUnity.Infra.QueryHandlers.Storage
{
    public class SoftwareVersionQueryHandler(
        ILogger<SoftwareVersionQueryHandler> logger,
        IClientFactory httpClientFactory
    ) : QueryHandlerBase<SoftwareVersionQuery, SoftwareVersionResponse>(logger, httpClientFactory)
    {

        public override string GetEndpoint() => $"api/types/installedSoftwareVersion/instances";

        /// <summary>
        /// Only compact=true is sent. Unlike the pool, capacity and system handlers, no fields
        /// parameter limits which columns the endpoint returns.
        /// </summary>
        public override Dictionary<string, string> GetQueryStrings() => new()
        {
                { "compact", "true" },
        };
    }
}
