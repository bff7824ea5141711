using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Collections.Generic;
using Common.Extensions;

namespace Common
{
    /// <summary>
    /// Wraps one SQLite table by reading its column list once at construction; the list is never
    /// refreshed, so later schema changes are not seen by this instance.
    /// </summary>
    public class SQLiteTable
    {
        public SQLiteConnection Connection { get; private set; }
        public string TableName { get; private set; }
        public List<SQLiteColumn> Columns { get; private set; }
        public Dictionary<string, SQLiteColumn> ColumnsByName { get; private set; }
        public bool Exists { get { return Columns.Count > 0; } }

        public SQLiteTable(SQLiteConnection db, string tableName)
        {
            Connection = db;
            TableName = tableName;

            using (var cmd = Connection.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format("PRAGMA table_info({0})", tableName);
                var dt = cmd.ExecuteDataTable();

                Columns = dt.Rows.Cast<DataRow>().Select(drColumn => new SQLiteColumn(drColumn)).ToList();
                // ToDictionary throws on a duplicate key, so two columns with the same name would
                // make construction fail.
                ColumnsByName = Columns.ToDictionary(col => col.Name);
            }
        }

        /// <summary>
        /// Copies every row of the reader into this table, skipping any row whose key values
        /// already match an existing row. The reader's columns are looked up by this table's column
        /// names.
        /// </summary>
        public void InsertRecords(IDataReader reader)
        {
            using (var cmd = Connection.CreateCommand())
            {
                var valueInsertLine = Columns
                    .Select(col => string.Format("{0} AS [{1}]", col.SQLiteParameter.ParameterName, col.Name)).ToSeries(", ");

                var primaryKeyColumns = Columns.Where(col => col.IsPrimaryKey).ToList();
                // A table with no primary key compares on all columns, so only a row identical in
                // every column is treated as a duplicate.
                if (primaryKeyColumns.Count == 0) { primaryKeyColumns = Columns; }
                var notExistsCheckLine = primaryKeyColumns
                    .Select(col => string.Format("(({0} IS NULL) OR ([{1}] = {0}))", col.SQLiteParameter.ParameterName, col.Name))
                    .ToSeries(" AND ");

                cmd.CommandType = CommandType.Text;
                cmd.CommandText = string.Format(@"
                    INSERT INTO [{0}]
                    SELECT {1}
                    WHERE NOT EXISTS (SELECT 1 FROM [{0}] WHERE {2});", TableName, valueInsertLine, notExistsCheckLine);

                // Each column caches one parameter object, so the same instances are rebound here
                // and their values are overwritten for every row read.
                cmd.Parameters.Clear();
                foreach (var col in Columns)
                {
                    cmd.Parameters.Add(col.SQLiteParameter);
                }

                while (reader.Read())
                {
                    foreach (var col in Columns)
                    {
                        // Columns are matched to the reader by name rather than by position, so
                        // the reader may order its columns differently from the table.
                        var ordinal = reader.GetOrdinal(col.Name);
                        col.SQLiteParameter.Value = ordinal >= 0 ? reader.GetValue(ordinal) : null;
                    }

                    cmd.ExecuteNonQuery();
                }
            }
        }

        #region SQLiteColumn

        public class SQLiteColumn
        {
            private DbType? _dbType;
            private SQLiteParameter _sqliteParameter;

            public int Id { get; private set; }
            public string Name { get; private set; }
            public string TypeName { get; private set; }
            /// <summary>
            /// Computed on first access and then cached; TypeName never changes after construction.
            /// </summary>
            public DbType DbType { get { if (!_dbType.HasValue) { _dbType = GetDbType(); } return _dbType.Value; } }
            public string DefaultValue { get; private set; }
            public bool IsNullable { get; private set; }
            public bool IsPrimaryKey { get; private set; }

            public SQLiteParameter SQLiteParameter
            {
                get
                {
                    if (_sqliteParameter == null)
                    {
                        // The parameter name is built from the column id, which is unique within a
                        // table, so no two parameters in one statement share a name.
                        _sqliteParameter = new SQLiteParameter(string.Format("@value{0}", Id))
                        {
                            SourceColumn = Name,
                            TypeName = TypeName
                        };
                    }

                    return _sqliteParameter;
                }
            }

            public SQLiteColumn(DataRow drColumn)
            {
                Id = Convert.ToInt32(drColumn["cid"]);
                Name = Convert.ToString(drColumn["name"]);
                TypeName = Convert.ToString(drColumn["type"]);
                IsNullable = Convert.ToInt32(drColumn["notnull"]) == 0;
                DefaultValue = Convert.ToString(drColumn["dflt_value"]);
                // The pk value is the column's position within the key, starting at 1, and is 0
                // for non-key columns; any non-zero value therefore marks the column as part of
                // the key.
                IsPrimaryKey = Convert.ToInt32(drColumn["pk"]) != 0;
            }

            /// <summary>
            /// Maps the declared SQLite type to a DbType. Any type that is not recognised,
            /// including an empty declared type, falls back to String.
            /// </summary>
            public DbType GetDbType()
            {
                var sqliteType = TypeName.Trim().ToLowerInvariant();

                switch (sqliteType)
                {
                    case "text":
                        return DbType.String;
                    case "integer":
                        return DbType.Int32;
                    case "int":
                        return DbType.Int32;
                    case "bigint":
                        return DbType.Int64;
                    case "real":
                        return DbType.Double;
                    case "datetime":
                        return DbType.DateTime;
                    default:
                        // Matching on a prefix covers sized types such as varchar(50) and
                        // decimal(10,2).
                        if (sqliteType.StartsWith("varchar")) { return DbType.String; }
                        else if (sqliteType.StartsWith("decimal") || sqliteType.StartsWith("numeric")) { return DbType.Double; }
                        break;
                }

                return DbType.String;
            }
        }

        #endregion
    }
}
