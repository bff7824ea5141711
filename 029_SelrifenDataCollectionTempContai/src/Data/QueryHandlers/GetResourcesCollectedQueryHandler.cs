/*
 * Reads all per-resource-type collection results and maps them to ResourcesCollectedData entities.
 * The matching insert handler creates this table on demand, so Handle checks sqlite_master first
 * and returns an empty sequence when the table has never been created. Rows from every summary are
 * returned together, and each carries its summary key.
 */
using System.Data;
using Selrifen.DataCollection.Core.Infra.Data;
using Selrifen.DataCollection.TempContainer1.Domain;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;
using Selrifen.DataCollection.TempContainer1.Domain.Queries;

namespace Selrifen.DataCollection.TempContainer1.Infra.Data.QueryHandlers
{
    public class GetResourcesCollectedQueryHandler : IQueryHandler<GetResourcesCollectedQuery, IEnumerable<ResourcesCollectedData>>
    {
        private readonly ITempContainer1DatabaseContext _context;

        public GetResourcesCollectedQueryHandler(ITempContainer1DatabaseContext context)
        {
            _context = context;
        }

        public async Task<IEnumerable<ResourcesCollectedData>> Handle(GetResourcesCollectedQuery request, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            using var connection = _context.CreateConnection();

            // This is the same existence probe as in the summaries handler. Null means the table
            // is absent, for example on a new snapshot file where no resource result has been
            // inserted.
            var tableExists = await connection.QueryFirstOrDefaultAsync<string?>(
                "SELECT name FROM sqlite_master WHERE type='table' AND name='requestextension_datacollectionsummary_resourcescollected';");
            if (tableExists == null)
                return Enumerable.Empty<ResourcesCollectedData>();

            var rows = await connection.QueryAsync<InnerRow>("""
                SELECT
                    datacollectionsummary_key,
                    resource_type,
                    resources_collected,
                    collection_status,
                    failure_message
                FROM requestextension_datacollectionsummary_resourcescollected;
            """);

            return rows.Select(r => new ResourcesCollectedData
            {
                SummaryKey = r.datacollectionsummary_key,
                ResourceType = r.resource_type,
                ResourcesCollected = r.resources_collected,
                CollectionStatus = r.collection_status,
                FailureMessage = r.failure_message
            });
        }

        /// <summary>
        /// Property names match the columns. resources_collected is long? and failure_message is
        /// string?, so SQL nulls pass through to the entity unchanged.
        /// </summary>
        private class InnerRow
        {
            public required string datacollectionsummary_key { get; init; }
            public string resource_type { get; init; } = null!;
            public long? resources_collected { get; init; }
            public string collection_status { get; init; } = null!;
            public string? failure_message { get; init; }
        }
    }
}
