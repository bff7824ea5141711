/*
 * Reads every data-collection summary row and maps each one to a DataCollectionSummary entity. The
 * summary table is created only by the insert handler, so Handle first looks it up in
 * sqlite_master. It returns an empty sequence when no summary has ever been written, instead of
 * running the SELECT against a missing table. Rows are fetched into the private InnerRow shape,
 * whose snake_case property names match the column names, and are then converted field by field.
 */
using System.Data;
using Selrifen.DataCollection.Core.Infra.Data;
using Selrifen.DataCollection.TempContainer1.Domain;
using Selrifen.DataCollection.TempContainer1.Domain.Entities;
using Selrifen.DataCollection.TempContainer1.Domain.Queries;

namespace Selrifen.DataCollection.TempContainer1.Infra.Data.QueryHandlers
{
    public class GetDataCollectionSummariesQueryHandler : IQueryHandler<GetDataCollectionSummariesQuery, IEnumerable<DataCollectionSummary>>
    {
        private readonly ITempContainer1DatabaseContext _context;

        public GetDataCollectionSummariesQueryHandler(ITempContainer1DatabaseContext context)
        {
            _context = context;
        }

        public async Task<IEnumerable<DataCollectionSummary>> Handle(GetDataCollectionSummariesQuery request, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            using var connection = _context.CreateConnection();

            // A null result means no table of that name exists; a non-null value is the table's
            // name.
            var tableExists = await connection.QueryFirstOrDefaultAsync<string?>(
                "SELECT name FROM sqlite_master WHERE type='table' AND name='requestextension_datacollectionsummary';");
            if (tableExists == null)
                return Enumerable.Empty<DataCollectionSummary>();

            var rows = await connection.QueryAsync<InnerRow>("""
                SELECT
                    datacollectionsummary_key,
                    access_type,
                    access_credentials,
                    account_id,
                    account_alias,
                    region,
                    backup_product,
                    collection_type,
                    collection_status,
                    failure_message
                FROM requestextension_datacollectionsummary;
            """);

            // The projection is lazy, so the entities are built when the caller enumerates the
            // result, after this method has returned.
            return rows.Select(r => new DataCollectionSummary
            {
                SummaryKey = r.datacollectionsummary_key,
                AccessType = r.access_type,
                AccessCredentials = r.access_credentials,
                AccountId = r.account_id,
                AccountAlias = r.account_alias,
                Region = r.region,
                BackupProduct = r.backup_product,
                CollectionType = r.collection_type,
                CollectionStatus = r.collection_status,
                FailureMessage = r.failure_message
            });
        }

        /// <summary>
        /// Mirrors the table's columns by name. Only the key is marked required, and the other
        /// properties start as null!. The columns have no NOT NULL constraint, so a stored null,
        /// such as an absent failure message, still arrives as null.
        /// </summary>
        private class InnerRow
        {
            public required string datacollectionsummary_key { get; init; }
            public string access_type { get; init; } = null!;
            public string access_credentials { get; init; } = null!;
            public string account_id { get; init; } = null!;
            public string account_alias { get; init; } = null!;
            public string region { get; init; } = null!;
            public string backup_product { get; init; } = null!;
            public string collection_type { get; init; } = null!;
            public string collection_status { get; init; } = null!;
            public string failure_message { get; init; } = null!;

        }
    }
}
