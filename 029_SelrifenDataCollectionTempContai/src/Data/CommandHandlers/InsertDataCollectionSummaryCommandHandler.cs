/*
 * Writes one data-collection summary row into an SQLite table that is created on first use rather
 * than by the migrations. Handle gets a new connection from the shared context and runs CREATE
 * TABLE IF NOT EXISTS. It then inserts the command's ten fields as named parameters. The summaries
 * query handler reads this table back, and it checks sqlite_master first because the table may not
 * exist yet.
 */
using Selrifen.DataCollection.Core.Infra.Data;
using Selrifen.DataCollection.TempContainer1.Domain;
using Selrifen.DataCollection.TempContainer1.Domain.Commands;

namespace Selrifen.DataCollection.TempContainer1.Infra.Data.CommandHandlers
{
    public class InsertDataCollectionSummaryCommandHandler : ICommandHandler<InsertDataCollectionSummaryCommand>
    {
        private readonly ITempContainer1DatabaseContext _context;

        public InsertDataCollectionSummaryCommandHandler(ITempContainer1DatabaseContext context)
        {
            _context = context;
        }

        public async Task Handle(InsertDataCollectionSummaryCommand request, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var insertSql = """
                INSERT INTO requestextension_datacollectionsummary
                (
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
                )
                VALUES
                (
                    @DataCollectionSummaryKey,
                    @AccessType,
                    @AccessCredentials,
                    @AccountId,
                    @AccountAlias,
                    @Region,
                    @BackupProduct,
                    @CollectionType,
                    @CollectionStatus,
                    @FailureMessage
                );
            """;

            using var connection = _context.CreateConnection();

            // This runs before every insert. IF NOT EXISTS makes repeat calls harmless, and it is
            // needed because no migration creates this table, so the first insert into a new
            // database file would otherwise have no table to write to. All columns are TEXT and
            // there is no key or uniqueness constraint, so inserting the same summary key twice
            // yields two rows.
            await connection.ExecuteAsync("""
                CREATE TABLE IF NOT EXISTS requestextension_datacollectionsummary
                (
                    datacollectionsummary_key  TEXT,
                    access_type                TEXT,
                    access_credentials         TEXT,
                    account_id                 TEXT,
                    account_alias              TEXT,
                    region                     TEXT,
                    backup_product             TEXT,
                    collection_type            TEXT,
                    collection_status          TEXT,
                    failure_message            TEXT
                );
            """);

            // Each anonymous property takes its name from the request member, so request.Region is
            // supplied as Region for @Region. These names must stay in step with the placeholders
            // in insertSql.
            await connection.ExecuteAsync(insertSql, 
                new
                {
                    request.DataCollectionSummaryKey,
                    request.AccessType,
                    request.AccessCredentials,
                    request.AccountId,
                    request.AccountAlias,
                    request.Region,
                    request.BackupProduct,
                    request.CollectionType,
                    request.CollectionStatus,
                    request.FailureMessage
                });
        }
    }
}
