/*
 * Looks up the value stored under a key in the SQLite Cache table. Each query opens a fresh
 * connection from the shared database context and disposes it afterwards.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Selrifen.DataCollection.Core.Infra.Data;
using Selrifen.DataCollection.TempContainer2.Domain;
using Selrifen.DataCollection.TempContainer2.Domain.Queries;

namespace Selrifen.DataCollection.TempContainer2.Infra.Data.QueryHandlers
{
    public class TryGetCachedValueQueryHandler : IQueryHandler<TryGetCachedValueQuery, string?>
    {
        private readonly ITempContainer2DatabaseContext _context;

        public TryGetCachedValueQueryHandler(ITempContainer2DatabaseContext context)
        {
            _context = context;
        }

        public async Task<string?> Handle(TryGetCachedValueQuery request, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();


            // Key is not unique in the Cache table, so several rows may match. The handler returns
            // whatever QueryFirstOrDefaultAsync yields for those rows.
            var sql = @"
                SELECT 
                    Value
                FROM Cache 
                WHERE Key = @Key";

            var parameters = new { request.Key };

            using var connection = _context.CreateConnection();

            // The nullable string return type lets callers receive no value when nothing is found.
            var result = await connection.QueryFirstOrDefaultAsync<string>(sql, parameters);
            return result;
        }

    }

}
