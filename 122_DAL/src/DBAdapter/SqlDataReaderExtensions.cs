using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using Common;
using System.Collections.Generic;

namespace DAL.DBAdapter
{
    /// <summary>
    /// C# syntactic sugar over Ado.Net.
    /// </summary>
    public static class SqlDataReaderExtensions
    {
        /// <summary>
        /// GetFieldValue would normally throw an error if value was null.  We just return null in this case.
        /// </summary>
        public static T Get<T>(this SqlDataReader reader, string columnName)
        {
            // GetOrdinal throws if the column is absent, so misspelled names fail loudly rather
            // than returning default.
            var ordinal = reader.GetOrdinal(columnName);
            if (!reader.IsDBNull(ordinal))
            {
                return reader.GetFieldValue<T>(ordinal);
            }

            // For value types a database NULL comes back as the type's default, e.g. 0 for int,
            // which cannot be told apart from a real 0.
            return default(T);
        }

        /// <summary>
        /// GetFieldValue would normally throw an error if value was Null.  We just return null in this case.
        /// Ordinal is the column position, same as Get(int col).
        /// </summary>
        public static T Get<T>(this SqlDataReader reader, int ordinal)
        {
            if (!reader.IsDBNull(ordinal))
            {
                return reader.GetFieldValue<T>(ordinal);
            }

            return default(T);
        }

        /// <summary>
        /// Convenience to check if our reader was empty when extracting values from it. Return true if was empty or null
        /// </summary>
        /// <param name="log">supply log for generating log message if invalid out of reader</param>
        /// <returns>true if we can't extract from a null data reader.</returns>
        public static bool IsEmpty(this DbDataReader reader, ILogger log)
        {
            // Only HasRows is checked; a reader that is not null but already moved past its rows
            // still counts as non-empty.
            if (reader.HasRows)
            {
                return false;
            }

            log.Error($"Cannot extract values from empty SqlDataReader\r\n                    {new StackTrace(true)}");
            return true;
        }

        public static string ToStringSingleLine(this IList<SqlParameter> parameters)
        {
            // Aggregate without a seed throws on an empty sequence, so the empty case returns
            // early.
            if (!parameters.Any())
                return string.Empty;

            return parameters
                .Select(i => $"{i.ParameterName}:{i.Value}")
                .Aggregate((o, n) => o + "; " + n);
        }
    }
}
