/*
 * Inserts one key/value pair into the SQLite Cache table. The handler opens a fresh connection
 * from the shared database context for each command and releases it when the insert finishes.
 */
using System.Threading;
using System.Threading.Tasks;
using Selrifen.DataCollection.Core.Infra.Data;
using Selrifen.DataCollection.TempContainer2.Domain;
using Selrifen.DataCollection.TempContainer2.Domain.Commands;

namespace Selrifen.DataCollection.TempContainer2.Infra.Data.CommandHandlers
{
    public class AddCacheCommandHandler : ICommandHandler<AddCacheCommand>
    {
        private readonly ITempContainer2DatabaseContext _context;

        public AddCacheCommandHandler(ITempContainer2DatabaseContext context)
        {
            _context = context;
        }

        public async Task Handle(AddCacheCommand request, CancellationToken cancellationToken)
        {
            // Cancellation is checked only here, before any database work starts.
            cancellationToken.ThrowIfCancellationRequested();

            var sql = @"
                    INSERT INTO Cache ([Key], Value) 
                    VALUES (
                        @Key,
                        @Value
                    );";

            // The property names Key and Value match the @Key and @Value placeholders in the SQL.
            var parameters = new { request.Key, request.Value };

            // The Cache table puts no unique constraint on Key, so adding an existing key stores a
            // second row instead of replacing the first.
            using var connection = _context.CreateConnection();

            await connection.ExecuteAsync(sql, parameters);
        }
    }
}
