using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using Common;
using Common.Extensions;

namespace TormeVan
{
    /// <summary>
    /// Extension helpers the site's code calls: filling dictionaries from pairs, finding an item's index, an enum
    /// value's description, and the local report cache's queries (a scalar, copying a table, the grid's query).
    /// </summary>
    public static class UIExtensions
    {
        /// <summary>Adds every entry; an existing key throws, as Dictionary.Add does.</summary>
        public static void Add<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, IEnumerable<KeyValuePair<TKey, TValue>> pairs)
        {
            foreach (var pair in pairs)
                dictionary.Add(pair.Key, pair.Value);
        }

        /// <summary>The index of the first item that matches, or -1.</summary>
        public static int FirstIndexOf<T>(this IEnumerable<T> items, Func<T, bool> match)
        {
            int index = 0;
            foreach (var item in items)
            {
                if (match(item)) return index;
                index++;
            }
            return -1;
        }

        public static object ExecuteScalar(this SQLiteConnection db, string sql)
        {
            using (var command = db.CreateCommand())
            {
                command.CommandText = sql;
                return command.ExecuteScalar();
            }
        }

        /// <summary>Copies a table (its columns and rows) from another cache into this one, replacing it.</summary>
        public static void LoadTable(this SQLiteConnection db, SQLiteConnection source, string table)
        {
            DataTable rows;
            string createSql;
            using (var command = source.CreateCommand())
            {
                command.CommandText = "SELECT sql FROM sqlite_master WHERE type = 'table' AND name = @name";
                command.Parameters.Add(new SQLiteParameter("@name", table));
                createSql = command.ExecuteScalar() as string;
                if (createSql == null) return;
                command.Parameters.Clear();
                command.CommandText = "SELECT * FROM [" + table.Replace("]", "]]") + "]";
                rows = command.ExecuteDataTable();
            }
            using (var transaction = db.BeginTransaction())
            using (var command = db.CreateCommand())
            {
                command.Transaction = transaction;
                command.CommandText = "DROP TABLE IF EXISTS [" + table.Replace("]", "]]") + "]";
                command.ExecuteNonQuery();
                command.CommandText = createSql;
                command.ExecuteNonQuery();
                var names = rows.Columns.Cast<DataColumn>().Select((c, i) => "@p" + i).ToArray();
                command.CommandText = "INSERT INTO [" + table.Replace("]", "]]") + "] VALUES (" + string.Join(", ", names) + ")";
                foreach (DataRow row in rows.Rows)
                {
                    command.Parameters.Clear();
                    for (int i = 0; i < names.Length; i++)
                        command.Parameters.Add(new SQLiteParameter(names[i], row[i]));
                    command.ExecuteNonQuery();
                }
                transaction.Commit();
            }
        }

        /// <summary>
        /// The grid's current query (reportStatus.selectQuery, with its @minRow/@maxRow paging parameters unset: all
        /// rows); its text is empty before the grid has been read.
        /// </summary>
        public static SQLiteCommand GetResultViewCommand(this SQLiteConnection db)
        {
            var command = db.CreateCommand();
            command.CommandText = new ReportStatus(db).SelectQuery ?? string.Empty;
            command.Parameters.Add(new SQLiteParameter("@minRow", null));
            command.Parameters.Add(new SQLiteParameter("@maxRow", null));
            return command;
        }

        /// <summary>The value's [Description] text, or its name when it has none.</summary>
        public static string GetDescription<TEnum>(this TEnum value) where TEnum : struct
        {
            var name = value.ToString();
            var field = typeof(TEnum).GetField(name);
            var attribute = field == null ? null : (System.ComponentModel.DescriptionAttribute)System.Attribute.GetCustomAttribute(field, typeof(System.ComponentModel.DescriptionAttribute));
            return attribute != null ? attribute.Description : name;
        }
    }
}
