// Stand-in for the DbLinq library: a data context that speaks SQLite.
using System.Data;
using DbLinq.Data.Linq;

namespace DbLinq.Sqlite
{
    public class SQLiteDataContext : DataContext
    {
        public SQLiteDataContext(IDbConnection connection) : base(connection, new SqliteVendor()) { }
    }
}
