using System;
using System.Collections.Generic;
using System.Data;

namespace Common
{
    public class SQLiteTable
    {
        public class SQLiteColumn
        {
            public int Id { get; private set; }
            public string Name { get; private set; }
            public string TypeName { get; private set; }
            /// <summary>
            /// Computed once from TypeName and cached in _dbType.
            /// </summary>
            public DbType DbType {
                get{
                    if(!_dbType.HasValue){
                        _dbType = GetDbType();
                    }
                    return _dbType.Value;
                }
            }
            public string DefaultValue { get; private set; }
            public bool IsNullable { get; private set; }
            public bool IsPrimaryKey { get; private set; }

            private DbType? _dbType = null;

            public SQLiteColumn(DataRow drColumn)
            {
                Id = Convert.ToInt32(drColumn["cid"]);
                Name = Convert.ToString(drColumn["name"]);
                TypeName = Convert.ToString(drColumn["type"]);
                // notnull is 1 for NOT NULL columns, so a column is nullable when it is 0.
                IsNullable = Convert.ToInt32(drColumn["notnull"]) == 0;
                // A NULL default reads as an empty string, because Convert.ToString turns DBNull
                // into an empty string.
                DefaultValue = Convert.ToString(drColumn["dflt_value"]);
                // pk is the column's position in the primary key and 0 when the column is not part
                // of it, so a composite key marks several columns.
                IsPrimaryKey = Convert.ToInt32(drColumn["pk"]) != 0;
            }

            public DbType GetDbType()
            {
                // Matches regardless of case and surrounding spaces. e.g. " VARCHAR(50)" becomes
                // varchar(50) and maps to String, NUMERIC(10,2) maps to Double, and unlisted names
                // such as blob or boolean fall to String.
                string typename = TypeName.Trim().ToLowerInvariant();
                var result = DbType.String;
                switch (typename)
                {
                    case "text":
                        result = DbType.String;
                        break;
                    case "integer":
                        result = DbType.Int32;
                        break;
                    case "int":
                        result = DbType.Int32;
                        break;
                    case "bigint":
                        result = DbType.Int64;
                        break;
                    case "real":
                        result = DbType.Double;
                        break;
                    case "datetime":
                        result = DbType.DateTime;
                        break;
                    default:
                        if (typename.StartsWith("varchar"))
                        {
                            result = DbType.String;
                            break;
                        }
                        if (typename.StartsWith("decimal") ||
                                typename.StartsWith("numeric"))
                        {
                            result = DbType.Double;
                        }
                        break;
                }

                return result;
            }
        }

        public string TableName { get; private set; }
        public List<SQLiteColumn> Columns { get; private set; }
        public Dictionary<string, SQLiteColumn> ColumnsByName { get; private set; }
        public bool Exists {
            get{
                return Columns.Count > 0;
            }
        }
    }
}
