/*
 * Fetches storage pool capacity figures through QueryHandlerBase, asking only for four size fields
 * in compact form, and defines how pool page results merge into one PoolResponse.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.EMCUnity.Domain.Entities;
using Selrifen.DataCollection.Connectors.EMCUnity.Domain.Queries.Storage;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.Linq;

namespace Selrifen.DataCollection.Connectors.EMCUnity.Infra.QueryHandlers.Storage
{

    public class PoolQueryHandler(
        ILogger<PoolQueryHandler> logger,
        IClientFactory httpClientFactory
    ) : QueryHandlerBase<PoolQuery, PoolResponse>(logger, httpClientFactory)
    {

        public override string GetEndpoint() => $"api/types/pool/instances";


        /// <summary>
        /// Produces fields=sizeFree,sizeUsed,sizeTotal,sizePreallocated and compact=true, which the
        /// base adds to the request as query parameters.
        /// </summary>
        public override Dictionary<string, string> GetQueryStrings()
        {
            List<string> queryFieldsList =
            [
                "sizeFree", "sizeUsed", "sizeTotal", "sizePreallocated",
            ];

            var queryFields = string.Join(",", queryFieldsList);

            return new Dictionary<string, string>
            {
                { "fields", queryFields },
                { "compact", "true" },
            };
        }

        /// <summary>
        /// Appends the new entries in place onto the accumulated Entries list and returns that same
        /// object. If the accumulated response has no Entries but the new one does, the new
        /// response is returned instead. If neither has Entries, the accumulated response comes
        /// back as is, possibly null.
        /// </summary>
        public override PoolResponse CombinePagingResponses(PoolResponse? accumulatedResponse, PoolResponse? newResponse)
        {
            // Check for null responses
            if (accumulatedResponse?.Entries == null)
            {
                if (newResponse?.Entries != null)
                {
                    return newResponse;
                }
            }

            // Combine entries if both response are valid
            if (accumulatedResponse?.Entries != null)
            {
                if (newResponse?.Entries != null)
                {
                    foreach (var entry in newResponse.Entries)
                    {
                        accumulatedResponse.Entries.Add(entry);
                    }
                }
            }

            return accumulatedResponse!;
        }
    }
}
