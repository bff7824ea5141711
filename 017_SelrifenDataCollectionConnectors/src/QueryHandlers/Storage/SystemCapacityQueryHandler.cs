/*
 * Reads overall system capacity and data-reduction figures in one unpaged request through
 * QueryHandlerBase.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.EMCUnity.Domain.Entities;
using Selrifen.DataCollection.Connectors.EMCUnity.Domain.Queries.Storage;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;

namespace Selrifen.DataCollection.Connectors.EMCUnity.Infra.QueryHandlers.Storage
{
    public class SystemCapacityQueryHandler(
        ILogger<SystemCapacityQueryHandler> logger,
        IClientFactory httpClientFactory
    ) : QueryHandlerBase<SystemCapacityQuery, SystemCapacityResponse>(logger, httpClientFactory)
    {

        public override string GetEndpoint() => $"api/types/systemCapacity/instances";

        /// <summary>
        /// Joins the eleven field names with commas and no spaces into the fields parameter, giving
        /// totalLogicalSize,sizeUsed,...,sizePreallocated, and adds compact=true alongside it.
        /// </summary>
        public override Dictionary<string, string> GetQueryStrings()
        {
            List<string> quertFieldsList =
            [
                "totalLogicalSize", "sizeUsed", "sizeFree","sizeTotal", "thinSavingsRatio","dataReductionRatio", "dataReductionSizeSaved", "dataReductionPercent", "snapsSavingsRatio", "overallEfficiencyRatio", "sizePreallocated"
            ];

            var queryFields = string.Join(",", quertFieldsList);

            return new Dictionary<string, string>
            {
                { "fields", queryFields },
                { "compact", "true" },
            };
        }
    }
}
