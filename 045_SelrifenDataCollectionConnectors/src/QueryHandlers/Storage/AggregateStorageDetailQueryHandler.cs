/*
 * Fetches a single storage aggregate by its id from the cluster REST API and asks for a fixed set
 * of fields. The handler overrides only the endpoint and query-string hooks of QueryHandlerBase,
 * with no paging override. Its result is one AggregateStorageRecord rather than a response holding
 * a Records list.
 */
using Selrifen.DataCollection.Connectors.Abstractions.Factories;
using Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;
using Selrifen.DataCollection.Connectors.NetApp.Domain.Queries.Storage;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;

namespace Selrifen.DataCollection.Connectors.NetApp.Infra.QueryHandlers.Storage
{
    public class AggregateStorageDetailQueryHandler : QueryHandlerBase<AggregateStorageDetailQuery, AggregateStorageRecord>
    {
        public AggregateStorageDetailQueryHandler(ILogger<AggregateStorageDetailQueryHandler> logger,
            IClientFactory httpClientFactory) : base(logger, httpClientFactory)
        {

        }

        public override string GetEndpoint()
        {
            // Request?.Id keeps a null Request from throwing; the path then ends in a bare slash,
            // as "api/storage/aggregates/".
            return $"api/storage/aggregates/{Request?.Id}";
        }

        public override Dictionary<string, string> GetQueryStrings()
        {
            // Same list as the aggregate list query, with "root" added at the end.
            var fieldslist = new List<string> { "name", "state", "space.block_storage.available", "space.block_storage.size", "space.cloud_storage.used", "space.efficiency.logical_used",
            "space.efficiency.ratio","space.efficiency.savings","space.block_storage.used","block_storage.hybrid_cache.enabled","block_storage.primary.disk_class","metric.iops.total","metric.latency.total","metric.throughput.total",
            "block_storage.mirror.enabled","cloud_storage.stores.cloud_store.name","cloud_storage.attach_eligible","block_storage.primary.disk_count",
             "space.block_storage.inactive_user_data", "snaplock_type", "inactive_data_reporting.enabled", "space.block_storage.physical_used","space.efficiency_without_snapshots.logical_used","space.efficiency_without_snapshots.ratio","space.efficiency_without_snapshots_flexclones.logical_used",
            "space.efficiency_without_snapshots_flexclones.ratio","block_storage.primary.raid_type","node","block_storage.hybrid_cache.storage_pools","block_storage.mirror.state","statistics","metric", "data_encryption", "root"};
            // Joined with commas into one value, so the single "fields" entry reads
            // "name,state,space.block_storage.available,...".
            var fields = string.Join(",", fieldslist);
            return new Dictionary<string, string>
            {
                { "fields", fields }
            };
        }
    }
}
