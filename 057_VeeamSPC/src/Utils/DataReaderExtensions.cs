/*
 * Reads a named column from a data reader without throwing when the column is absent. The string
 * overload returns an empty string in that case, and the generic overload returns the default
 * value for both a missing column and DBNull.
 */
using System;
using System.Data.Common;

namespace VeeamSPC.Utils
{
    public static class DataReaderExtensions
    {
        public static string GetColumnSafe(this DbDataReader reader, string columName)
        {
            if (!reader.HasColumn(columName)) return string.Empty;
            return reader[reader.GetOrdinal(columName)].ToString();
        }

        public static T GetColumnSafe<T>(this DbDataReader reader, string columName, T defaultValue = default)
        {
            var returnValue = reader.HasColumn(columName) ? reader[reader.GetOrdinal(columName)] : defaultValue;
            if (returnValue is DBNull) return defaultValue;
            return (T)(returnValue);
        }
    }
}
