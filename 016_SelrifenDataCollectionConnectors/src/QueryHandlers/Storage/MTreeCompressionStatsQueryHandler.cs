/*
 * Fetches compression statistics for one MTree in a single unpaged GET.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.DataDomain.Domain.Entities;
using Selrifen.DataCollection.Connectors.DataDomain.Domain.Queries.Storage;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Connectors.DataDomain.Infra.QueryHandlers.Storage
{
    public class MTreeCompressionStatsQueryHandler : QueryHandlerBase<MTreeCompressionStatsQuery, MTreeCompressionStatsResponse>
    {
        public MTreeCompressionStatsQueryHandler(ILogger<MTreeCompressionStatsQueryHandler> logger, IClientFactory httpClientFactory) : base(logger, httpClientFactory)
        {
        }

        /// <summary>
        /// Depends on Request being set by the base Handle first; this path uses version 3.0 of the
        /// API, not 2.0 as the MTree capacity query does.
        /// </summary>
        public override string GetEndpoint() => $"api/v3.0/dd-systems/0/mtrees/{Request.MTree}/stats/compressions";
    }
}
