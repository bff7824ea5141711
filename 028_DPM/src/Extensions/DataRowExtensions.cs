/*
 * Reads typed values from DataRow columns, turning database nulls into null for the GetNull
 * methods or into 0 for the GetZero methods.
 */
using System;
using System.Data;

namespace DPM.Extensions
{
    public static class DataRowExtensions
    {
        public static string GetNullString(this DataRow row, string column)
        {
            // Only a missing SourceName column yields null. Any other missing column makes IsNull
            // throw, as DataRow does for unknown names.
            if (column == "SourceName" && !row.Table.Columns.Contains(column))
                return null;

            return row.IsNull(column) ? null : row[column].ToString();
        }

        public static int? GetNullInt32(this DataRow row, string column)
        {
            // Non-null values go through Convert, so a value that cannot convert, or is out of
            // range, throws instead of returning null.
            return row.IsNull(column) ? (int?)null : Convert.ToInt32(row[column]);
        }

        public static long? GetNullInt64(this DataRow row, string column)
        {
            return row.IsNull(column) ? (long?)null : Convert.ToInt64(row[column]);
        }
        public static long GetZeroInt64(this DataRow row, string column)
        {
            return row.IsNull(column) ? 0 : Convert.ToInt64(row[column]);
        }

        public static int GetZeroInt32(this DataRow row, string column)
        {
            return row.IsNull(column) ? 0 : Convert.ToInt32(row[column]);
        }

        public static DateTime? GetNullDateTime(this DataRow row, string column)
        {
            return row.IsNull(column) ? (DateTime?)null : Convert.ToDateTime(row[column]);
        }
    }
}
