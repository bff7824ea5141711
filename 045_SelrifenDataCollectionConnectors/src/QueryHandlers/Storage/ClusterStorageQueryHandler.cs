/*
 * Fetches cluster-wide storage figures from "api/storage/cluster" and requests only two fields,
 * with no paging override.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;
using Selrifen.DataCollection.Connectors.NetApp.Domain.Queries.Storage;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;

namespace Selrifen.DataCollection.Connectors.NetApp.Infra.QueryHandlers.Storage
{
    public class ClusterStorageQueryHandler : QueryHandlerBase<ClusterStorageQuery, ClusterStorageResponse>
    {
        public ClusterStorageQueryHandler(ILogger<ClusterStorageQueryHandler> logger,
            IClientFactory httpClientFactory) : base(logger, httpClientFactory)
        {

        }

        public override string GetEndpoint()
        {
            return "api/storage/cluster";
        }

        public override Dictionary<string, string> GetQueryStrings()
        {
            // Joined below into the single value "block_storage,efficiency".
            var fieldslist = new List<string> { "block_storage", "efficiency"};
            var fields = string.Join(",", fieldslist);

            return new Dictionary<string, string>
            {
                { "fields", fields }
            };
        }
    }
}
