using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;

namespace Selrifen.ManagedAPI.Extensions
{
    public static class SQLiteExtensions
    {
        public static IEnumerable<string> GetSQLiteTables(this DbConnection connection)
        {
            // Enumerating this keeps a command and reader open on the connection until the loop
            // ends.
            foreach (var tableName in connection.ExecuteTranslateColumn<string>("SELECT tbl_name FROM SQLITE_MASTER WHERE type = 'table'"))
            {
                yield return tableName;
            }
        }

        public static bool HasSQLiteTable(this DbConnection connection, string tableName)
        {
            var cmdText = "SELECT 1 FROM sqlite_master WHERE type='table' AND name=@tableName";
            // SELECT 1 returns null when no row matches, so a non-null result means the table
            // exists.
            return connection.ExecuteScalar(cmdText, new SQLiteParameter("@tableName", tableName)) != null;
        }

        public static IEnumerable<SQLitePragmaTableInfo> GetSQLitePragmaTableInfo(this DbConnection connection, string tableName)
        {
            // The table name is quoted as a literal with single quotes doubled and trimmed; a null
            // name throws.
            var cmdText = string.Format("pragma table_info('{0}')", tableName.Trim().Replace("'", "''"));
            foreach (var info in connection.ExecuteTranslate<SQLitePragmaTableInfo>(cmdText))
            {
                yield return info;
            }
        }
    }
}
