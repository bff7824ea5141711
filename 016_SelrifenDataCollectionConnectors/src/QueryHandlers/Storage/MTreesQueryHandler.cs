/*
 * Pages through the MTree list and gathers the Mtree entries from all pages into one response for
 * the caller.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.DataDomain.Domain.Entities;
using Selrifen.DataCollection.Connectors.DataDomain.Domain.Queries.Storage;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Connectors.DataDomain.Infra.QueryHandlers.Storage
{
    public class MTreesQueryHandler : QueryHandlerBase<MTreesQuery, MTreesResponse>
    {
        public MTreesQueryHandler(ILogger<MTreesQueryHandler> logger, IClientFactory httpClientFactory) : base(logger, httpClientFactory)
        {
        }

        public override string GetEndpoint() => "api/v3.0/dd-systems/0/mtrees";

        public override bool AllowPaging() => true;

        /// <summary>
        /// The first page with a non-null Mtree list becomes the accumulator, and later pages add
        /// their items to that same list, so pages of 100 and 40 give 140. Null pages or lists are
        /// skipped; if no page has a list, the starting accumulator is returned unchanged.
        /// </summary>
        public override MTreesResponse CombinePagingResponses(MTreesResponse accumulatedResponse
            , MTreesResponse newResponse)
        {
            if (accumulatedResponse == null || accumulatedResponse.Mtree == null)
            {
                if (newResponse != null && newResponse.Mtree != null)
                {
                    return newResponse;
                }
            }

            if (accumulatedResponse != null && accumulatedResponse.Mtree != null)
            {
                if (newResponse != null && newResponse.Mtree != null)
                {
                    foreach (Mtree mtree in newResponse.Mtree)
                    {
                        accumulatedResponse.Mtree.Add(mtree);
                    }
                }
            }

            return accumulatedResponse;
        }
    }
}
