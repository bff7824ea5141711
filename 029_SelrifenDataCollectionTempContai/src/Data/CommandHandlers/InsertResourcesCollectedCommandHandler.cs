/*
 * Appends one per-resource-type result row, linked to a data-collection summary only by its
 * summary key. Like the summary insert, it creates its table on demand with CREATE TABLE IF NOT
 * EXISTS before inserting, since no migration defines this table. The resources-collected query
 * handler reads these rows back.
 */
using Selrifen.DataCollection.Core.Infra.Data;
using Selrifen.DataCollection.TempContainer1.Domain;
using Selrifen.DataCollection.TempContainer1.Domain.Commands;

namespace Selrifen.DataCollection.TempContainer1.Infra.Data.CommandHandlers
{
    public class InsertResourcesCollectedCommandHandler : ICommandHandler<InsertResourcesCollectedCommand>
    {
        private readonly ITempContainer1DatabaseContext _context;

        public InsertResourcesCollectedCommandHandler(ITempContainer1DatabaseContext context)
        {
            _context = context;
        }

        public async Task Handle(InsertResourcesCollectedCommand request, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var insertSql = """
                INSERT INTO requestextension_datacollectionsummary_resourcescollected
                (
                    datacollectionsummary_key,
                    resource_type,
                    resources_collected,
                    collection_status,
                    failure_message
                )
                VALUES
                (
                    @DataCollectionSummaryKey,
                    @ResourceType,
                    @ResourcesCollected,
                    @CollectionStatus,
                    @FailureMessage
                );
            """;

            using var connection = _context.CreateConnection();

            // resources_collected is the only INTEGER column, and the reading handler maps it to
            // long?, so a null count passes through as null. There is no foreign key to the
            // summary table, so nothing checks that the referenced summary key was inserted.
            await connection.ExecuteAsync("""
                CREATE TABLE IF NOT EXISTS requestextension_datacollectionsummary_resourcescollected
                (
                    datacollectionsummary_key  TEXT,
                    resource_type              TEXT,
                    resources_collected        INTEGER,
                    collection_status          TEXT,
                    failure_message            TEXT
                );
            """);

            // Values are supplied under the property names of this anonymous object, which match
            // the five @-placeholders one to one.
            await connection.ExecuteAsync(insertSql, 
                new
                {
                    request.DataCollectionSummaryKey,
                    request.ResourceType,
                    request.ResourcesCollected,
                    request.CollectionStatus,
                    request.FailureMessage
                });
        }
    }
}
