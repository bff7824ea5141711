using System.Data.Linq.Mapping;

namespace Selrifen.ManagedAPI.Extensions
{
    [Table(Name = "pragma_table_info")]
    public class SQLitePragmaTableInfo
    {
        [Column(Name = "cid", DbType = "int", IsPrimaryKey = true, CanBeNull = false)]
        public long ColumnId { get; set; }

        [Column(Name = "name", DbType = "varchar(80)", CanBeNull = false)]
        public string ColumnName { get; set; }

        [Column(Name = "type", DbType = "varchar(80)", CanBeNull = false)]
        public string ColumnType { get; set; }

        [Column(Name = "notnull", DbType = "bit", CanBeNull = false)]
        public bool IsNotNullable { get; set; }

        public bool IsNullable { get => !IsNotNullable; set => IsNotNullable = !value; }

        [Column(Name = "dflt_value", DbType = "varchar(80)", CanBeNull = true)]
        public string DefaultValue { get; set; }

        [Column(Name = "pk", DbType = "int", CanBeNull = false)]
        public long PrimaryKeyId { get; set; }

        /// <summary>
        /// pk holds the column's 1-based position in the primary key and 0 for other columns, so a
        /// pk of 2 gives true.
        /// </summary>
        public bool IsPrimaryKey { get => PrimaryKeyId > 0; }
    }
}
