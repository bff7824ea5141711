/*
 * Lists the cluster's nodes and asks only for each node's serial number and model. Paging is
 * turned on, and the pages are merged into one Records list.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;
using Selrifen.DataCollection.Connectors.NetApp.Domain.Queries.Storage;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;

namespace Selrifen.DataCollection.Connectors.NetApp.Infra.QueryHandlers.Storage
{
    public class ClusterNodesQueryHandler : QueryHandlerBase<ClusterNodesQuery, ClusterNodesResponse>
    {
        public ClusterNodesQueryHandler(ILogger<ClusterNodesQueryHandler> logger,
            IClientFactory httpClientFactory) : base(logger, httpClientFactory)
        {

        }

        public override string GetEndpoint()
        {
            return "api/cluster/nodes";
        }
        public override Dictionary<string, string> GetQueryStrings()
        {
            // Joined below into the single value "serial_number,model".
            var fieldslist = new List<string> { "serial_number", "model" };
            var fields = string.Join(",", fieldslist);

            return new Dictionary<string, string>
            {
                { "fields", fields }
            };
        }

        public override bool AllowPaging() { return true; }

        /// <summary>
        /// Same merge as the aggregate list. The first page with records becomes the accumulator,
        /// and later pages are appended to it in place. A page without records leaves the
        /// accumulator unchanged.
        /// </summary>
        public override ClusterNodesResponse CombinePagingResponses(ClusterNodesResponse accumulatedResponse, ClusterNodesResponse newResponse)
        {
            if (accumulatedResponse?.Records == null && newResponse?.Records != null)
            {
                return newResponse;
            }
            else if (accumulatedResponse?.Records != null && newResponse?.Records != null)
            {
                accumulatedResponse.Records.AddRange(newResponse.Records);
            }


            return accumulatedResponse;
        }
    }
}
