// Stand-in for the DbLinq library: the SQL dialect a data context writes (SQLite is the one there is).
using System.Collections.Generic;
using System.Data;
using DbLinq.Data.Linq;

namespace DbLinq.Vendor
{
    public interface IVendor
    {
        /// <summary>Inserts the rows into the table, in the transaction given or in one of its own.</summary>
        void BulkInsert<T>(Table<T> table, IEnumerable<T> rows, int pageSize, IDbTransaction transaction) where T : class;
    }
}
