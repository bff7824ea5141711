// Stand-in for the DbLinq library: the SQLite dialect, over System.Data.SQLite.
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DbLinq.Data.Linq;
using DbLinq.Data.Linq.Mapping;
using DbLinq.Vendor;

namespace DbLinq.Sqlite
{
    public class SqliteVendor : IVendor
    {
        /// <summary>
        /// One INSERT per row, all in one transaction, so pageSize (rows per statement) is always met.
        /// A database-generated key left at its default is filled from last_insert_rowid().
        /// </summary>
        public void BulkInsert<T>(Table<T> table, IEnumerable<T> rows, int pageSize, IDbTransaction transaction) where T : class
        {
            var meta = TableMapping.Get(typeof(T));
            var context = table.Context;
            using (context.OpenConnection())
                context.RunInTransaction(transaction, tx =>
                {
                    foreach (var row in rows)
                    {
                        // A generated key is written when set (not null or default), else SQLite makes one.
                        var columns = meta.Columns.Where(c => !c.IsDbGenerated || !IsDefault(c.Get(row))).ToList();
                        using (var cmd = context.Command(tx))
                        {
                            cmd.CommandText = "INSERT INTO " + meta.QuotedName + " (" + string.Join(", ", columns.Select(c => TableMapping.Quote(c.Name)))
                                + ") VALUES (" + string.Join(", ", columns.Select(c => DataContext.Parameter(cmd, c.Get(row)))) + ")";
                            cmd.ExecuteNonQuery();
                        }
                        var generated = meta.Columns.Except(columns).FirstOrDefault();
                        if (generated == null) continue;
                        using (var cmd = context.Command(tx))
                        {
                            cmd.CommandText = "SELECT last_insert_rowid()";
                            generated.Set(row, TableMapping.FromDb(cmd.ExecuteScalar(), generated.Type));
                        }
                    }
                });
        }

        static bool IsDefault(object value) => value == null || value.Equals(System.Activator.CreateInstance(value.GetType()));
    }
}
