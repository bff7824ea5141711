/*
 * Fetches the cluster-level record from "api/cluster". Only the endpoint is overridden, so query
 * strings and paging stay as QueryHandlerBase defines them.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;
using Selrifen.DataCollection.Connectors.NetApp.Domain.Queries.Storage;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Connectors.NetApp.Infra.QueryHandlers.Storage
{
    public class ClusterQueryHandler : QueryHandlerBase<ClusterQuery, ClusterResponse>
    {
        public ClusterQueryHandler(ILogger<ClusterQueryHandler> logger,
            IClientFactory httpClientFactory) : base(logger, httpClientFactory)
        {

        }

        public override string GetEndpoint()
        {
            return "api/cluster";
        }
    }
}
