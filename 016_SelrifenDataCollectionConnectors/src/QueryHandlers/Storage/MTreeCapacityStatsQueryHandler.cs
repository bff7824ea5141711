/*
 * Pages through capacity statistics for one MTree and concatenates the StatsCapacity entries of
 * every page into the first response that has a list.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.DataDomain.Domain.Entities;
using Selrifen.DataCollection.Connectors.DataDomain.Domain.Queries.Storage;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Connectors.DataDomain.Infra.QueryHandlers.Storage
{
    public class MTreeCapacityStatsQueryHandler : QueryHandlerBase<MTreeCapacityStatsQuery, MTreeCapacityStatsResponse>
    {
        public MTreeCapacityStatsQueryHandler(ILogger<MTreeCapacityStatsQueryHandler> logger, IClientFactory httpClientFactory) : base(logger, httpClientFactory)
        {
        }

        /// <summary>
        /// Reads Request, which the base Handle assigns before calling this, so it only works while
        /// a query is being handled; the MTree value is inserted into the path as is.
        /// </summary>
        public override string GetEndpoint() => $"api/v2.0/dd-systems/0/mtrees/{Request.MTree}/stats/capacity";

        public override bool AllowPaging() => true;

        /// <summary>
        /// A null accumulator or list adopts the new page whole; after that, pages are appended in
        /// place, and a null page, for example from a 404, changes nothing.
        /// </summary>
        public override MTreeCapacityStatsResponse CombinePagingResponses(MTreeCapacityStatsResponse accumulatedResponse, MTreeCapacityStatsResponse newResponse)
        {
            if (accumulatedResponse == null || accumulatedResponse.StatsCapacity == null)
            {
                if (newResponse != null && newResponse.StatsCapacity != null)
                {
                    return newResponse;
                }
            }

            if (accumulatedResponse != null && accumulatedResponse.StatsCapacity != null)
            {
                if (newResponse != null && newResponse.StatsCapacity != null)
                {
                    foreach (StatsCapacity statsCapacity in newResponse.StatsCapacity)
                    {
                        accumulatedResponse.StatsCapacity.Add(statsCapacity);
                    }
                }
            }

            return accumulatedResponse;
        }
    }
}
