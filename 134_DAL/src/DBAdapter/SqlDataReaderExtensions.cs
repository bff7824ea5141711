/*
 * Adds null-aware column reads, an empty-reader check that logs, and a one-line dump of parameters
 * for log output.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;

namespace DAL.DBAdapter
{
    public static class SqlDataReaderExtensions
    {
        /// <summary>
        /// A database NULL becomes default(T): 0 for Get&lt;int&gt;, and null for Get&lt;int?&gt;
        /// or Get&lt;string&gt;. A missing column name makes GetOrdinal throw.
        /// </summary>
        public static T Get<T>(this SqlDataReader reader, string columnName)
        {
            var ordinal = reader.GetOrdinal(columnName);
            return reader.IsDBNull(ordinal)
                ? default(T)
                : reader.GetFieldValue<T>(ordinal);
        }

        public static T Get<T>(this SqlDataReader reader, int ordinal)
        {
            return reader.IsDBNull(ordinal)
                ? default(T)
                : reader.GetFieldValue<T>(ordinal);
        }

        public static bool IsEmpty(this DbDataReader reader, Common.ILogger log)
        {
            if (reader.HasRows)
            {
                return false;
            }

            log.Error(
                $@"Cannot extract values from empty SqlDataReader
                    {new System.Diagnostics.StackTrace(true)}");

            return true;
        }

        public static string ToStringSingleLine(this IList<SqlParameter> parameters)
            => !parameters.Any()
                ? string.Empty
                : parameters
                    .Select(i => $"{i.ParameterName}:{i.Value}")
                    .Aggregate((o, n) => o + "; " + n);
    }
}
