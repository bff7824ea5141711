/*
 * Builds the adapter from DbHelper's connection string, a 1000-second command timeout, five
 * attempts and a typed logger.
 */
using Microsoft.Extensions.Logging;

namespace DAL.DBAdapter
{
    public static class DBAdapter
    {
        public static IDatabaseAdapter GetInstance(ILoggerFactory logFactory)
            => new DatabaseAdapter(DbHelper.GetConnectionString(), 1000, 5, logFactory.CreateLogger<DatabaseAdapter>());
    }
}
