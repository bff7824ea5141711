/*
 * Describes one stored-procedure parameter by name, SQL type, nullability and optional size, and
 * gives it value equality. SqlParams.AddNew reads these four fields to build a SqlParameter.
 */
using System;
using System.Data;

namespace DAL.DBAdapter
{
    public struct ColumnDescriptor
    {
        public string ColumnParamName { get; }
        public SqlDbType ColumnType { get; }
        public bool CanBeNull { get; }
        public int? ColumnValueSize { get; }

        public ColumnDescriptor(string columnParamName, SqlDbType columnType, bool canBeNull = false, int? columnValueSize = null)
        {
            ColumnParamName = columnParamName;
            ColumnType = columnType;
            CanBeNull = canBeNull;
            ColumnValueSize = columnValueSize;
        }

        /// <summary>
        /// Both operators defer to Equals(ColumnDescriptor), so two descriptors are equal only when
        /// all four fields match, with names compared ordinally and case-sensitively.
        /// </summary>
        public static bool operator ==(ColumnDescriptor first, ColumnDescriptor second) => first.Equals(second);
        public static bool operator !=(ColumnDescriptor first, ColumnDescriptor second) => !(first == second);

        public bool Equals(ColumnDescriptor other)
        {
            return string.Equals(ColumnParamName, other.ColumnParamName) && ColumnType == other.ColumnType && CanBeNull == other.CanBeNull && ColumnValueSize == other.ColumnValueSize;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            // A boxed ColumnDescriptor is unboxed and compared field by field; any other type
            // yields false.
            return obj is ColumnDescriptor descriptor && Equals(descriptor);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply-and-xor wrap on overflow instead of throwing; a null
            // name contributes 0, and so does a null size.
            unchecked
            {
                var hashCode = ColumnParamName != null ? ColumnParamName.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ (int) ColumnType;
                hashCode = (hashCode * 397) ^ CanBeNull.GetHashCode();
                hashCode = (hashCode * 397) ^ ColumnValueSize.GetHashCode();
                return hashCode;
            }
        }
    }
}
