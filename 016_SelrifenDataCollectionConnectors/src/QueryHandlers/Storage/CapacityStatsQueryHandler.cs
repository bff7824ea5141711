/*
 * Pages through the system capacity statistics endpoint and merges the StatsCapacity entries of
 * every page into one response through the base class paging loop.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.DataDomain.Domain.Entities;
using Selrifen.DataCollection.Connectors.DataDomain.Domain.Queries.Storage;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Connectors.DataDomain.Infra.QueryHandlers.Storage
{
    public class CapacityStatsQueryHandler : QueryHandlerBase<CapacityStatsQuery, CapacityStatsResponse>
    {
        public CapacityStatsQueryHandler(ILogger<CapacityStatsQueryHandler> logger, IClientFactory httpClientFactory) : base(logger, httpClientFactory)
        {
        }

        public override string GetEndpoint() => "api/v2.0/dd-systems/0/stats/capacity";

        public override bool AllowPaging() => true;

        /// <summary>
        /// If the accumulated response or its list is null, a new page that has a list becomes the
        /// accumulator itself; otherwise the new entries are appended in place, so 3 kept plus 2
        /// new gives 5. A null new response, such as a 404 page, leaves the accumulator as it was.
        /// </summary>
        public override CapacityStatsResponse CombinePagingResponses(CapacityStatsResponse accumulatedResponse, CapacityStatsResponse newResponse)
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
