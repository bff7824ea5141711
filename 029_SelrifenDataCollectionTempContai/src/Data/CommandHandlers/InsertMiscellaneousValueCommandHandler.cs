/*
 * Stores one name/value pair in the misc table, which the first migration creates when the
 * database file is new. No table-creation step runs here. Because the name column has no
 * uniqueness, storing the same key again adds a second row rather than replacing the first.
 */
using Selrifen.DataCollection.Core.Infra.Data;
using Selrifen.DataCollection.TempContainer1.Domain;
using Selrifen.DataCollection.TempContainer1.Domain.Commands;

namespace Selrifen.DataCollection.TempContainer1.Infra.Data.CommandHandlers
{
    public class InsertMiscellaneousValueCommandHandler : ICommandHandler<InsertMiscellaneousValueCommand>
    {
        private readonly ITempContainer1DatabaseContext _context;

        public InsertMiscellaneousValueCommandHandler(ITempContainer1DatabaseContext context)
        {
            _context = context;
        }

        public async Task Handle(InsertMiscellaneousValueCommand request, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            const string sql = """
                INSERT INTO misc (name, value) 
                VALUES(
                    @Key,
                    @Value
                )
            """;

            using var connection = _context.CreateConnection();

            // request.Key is supplied as Key for @Key and is written to the name column.
            await connection.ExecuteAsync(sql, new { request.Key, request.Value });
        }
    }
}
