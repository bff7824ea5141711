/*
 * Fetches the software version with one unpaged GET to the software endpoint. The base class adds
 * only return_timeout=120, then deserializes the body into SoftwareVersionResponse.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;
using Selrifen.DataCollection.Connectors.NetApp.Domain.Queries.Storage;
using Selrifen.DataCollection.Connectors.NetApp.Infra.Common;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Connectors.NetApp.Infra.QueryHandlers.Storage
{
    /// <summary>
    /// Endpoint selection is its only customisation.
    /// </summary>
    public class SoftwareVersionQueryHandler(ILogger<SoftwareVersionQueryHandler> logger, IClientFactory httpClientFactory) : QueryHandlerBase<SoftwareVersionQuery, SoftwareVersionResponse>(logger, httpClientFactory)
    {
        public override string GetEndpoint()
        {
            return ApiConstants.EndPoint_SoftwareVersion;
        }
    }
}
