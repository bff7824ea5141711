/*
 * Lists all storage aggregates and turns paging on. It selects the same fields as the
 * single-aggregate detail query, minus "root". CombinePagingResponses merges the pages by growing
 * one Records list instead of building a new response.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;
using Selrifen.DataCollection.Connectors.NetApp.Domain.Queries.Storage;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;

namespace Selrifen.DataCollection.Connectors.NetApp.Infra.QueryHandlers.Storage
{
    public class AggregateStorageQueryHandler : QueryHandlerBase<AggregateStorageQuery, AggregateStorageResponse>
    {
        public AggregateStorageQueryHandler(ILogger<AggregateStorageQueryHandler> logger,
            IClientFactory httpClientFactory) : base(logger, httpClientFactory)
        {

        }

        public override string GetEndpoint()
        {
            return "api/storage/aggregates";
        }

        public override Dictionary<string, string> GetQueryStrings()
        {
            var fieldslist = new List<string> { "name", "state", "space.block_storage.available", "space.block_storage.size", "space.cloud_storage.used", "space.efficiency.logical_used",
            "space.efficiency.ratio","space.efficiency.savings","space.block_storage.used","block_storage.hybrid_cache.enabled","block_storage.primary.disk_class","metric.iops.total","metric.latency.total","metric.throughput.total",
            "block_storage.mirror.enabled","cloud_storage.stores.cloud_store.name","cloud_storage.attach_eligible","block_storage.primary.disk_count",
             "space.block_storage.inactive_user_data", "snaplock_type", "inactive_data_reporting.enabled", "space.block_storage.physical_used","space.efficiency_without_snapshots.logical_used","space.efficiency_without_snapshots.ratio","space.efficiency_without_snapshots_flexclones.logical_used",
            "space.efficiency_without_snapshots_flexclones.ratio","block_storage.primary.raid_type","node","block_storage.hybrid_cache.storage_pools","block_storage.mirror.state","statistics","metric", "data_encryption"};
            // Comma-joined into the one value sent under the "fields" key.
            var fields = string.Join(",", fieldslist);
            return new Dictionary<string, string>
            {
                { "fields", fields }
            };
        }

        /// <summary>
        /// Returning true marks this query as paged; CombinePagingResponses below is the merge step
        /// for those pages.
        /// </summary>
        public override bool AllowPaging()
        {
            return true;
        }

        public override AggregateStorageResponse CombinePagingResponses(AggregateStorageResponse accumulatedResponse, AggregateStorageResponse newResponse)
        {
            // First page with records: nothing has been accumulated yet, so the new response
            // itself becomes the accumulator.
            if (accumulatedResponse?.Records == null && newResponse?.Records != null)
            {
                return newResponse;
            }
            else if (accumulatedResponse?.Records != null && newResponse?.Records != null)
            {
                // Appends in place and mutates accumulatedResponse, so pages of 10 and 4 records
                // give one list of 14.
                accumulatedResponse.Records.AddRange(newResponse.Records);
            }

            // Also reached when newResponse or its Records is null: the accumulator comes back
            // unchanged, and if both are null the result is accumulatedResponse as it was,
            // possibly null.
            return accumulatedResponse;
        }
    }
}
