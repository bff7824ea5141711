/*
 * Looks up the value stored under a name in the misc table and returns the first matching value as
 * a nullable string. Other handlers in this layer treat null from QueryFirstOrDefaultAsync as "no
 * row". With duplicate names, the query has no ORDER BY, so which row's value comes back is
 * whatever SQLite yields first.
 */
using Selrifen.DataCollection.Core.Infra.Data;
using Selrifen.DataCollection.TempContainer1.Domain;
using Selrifen.DataCollection.TempContainer1.Domain.Queries;

namespace Selrifen.DataCollection.TempContainer1.Infra.Data.QueryHandlers
{
    public class GetMiscellaneousValueQueryHandler : IQueryHandler<GetMiscellaneousValueQuery, string?>
    {
        private readonly ITempContainer1DatabaseContext _context;

        public GetMiscellaneousValueQueryHandler(ITempContainer1DatabaseContext context)
        {
            _context = context;
        }

        public async Task<string?> Handle(GetMiscellaneousValueQuery request, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            const string sql = """
                SELECT 
                    value
                FROM misc 
                WHERE name = @Key
            """;

            using var connection = _context.CreateConnection();

            return await connection.QueryFirstOrDefaultAsync<string?>(
                sql,
                new { Key = request.Key });
        }
    }
}
