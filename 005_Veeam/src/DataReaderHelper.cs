/*
 * Reads one named column from the current row of a DbDataReader. It returns an empty string or
 * default(T), rather than failing, when the column is missing or the value cannot be cast. The
 * generic form also narrows 64-bit integers to int when they fit.
 */
namespace Veeam
{
    using Selrifen.ManagedAPI;
    using Selrifen.ManagedAPI.Extensions;
    using System;
    using System.Data.Common;
    using System.Data.SqlClient;

    public static class DataReaderHelper
    {
        public static string GetColumn(DbDataReader reader, string columName)
        {
            // A database null comes back as an empty string here, since DBNull.ToString yields an
            // empty string.
            return VeeamCollectionUtility.HasColumn(reader, columName) ? reader[reader.GetOrdinal(columName)].ToString() : string.Empty;
        }
        public static T GetColumn<T>(DbDataReader reader, string columnName)
        {
            try
            {
                if (VeeamCollectionUtility.HasColumn(reader, columnName))
                {
                    var value = reader[reader.GetOrdinal(columnName)];

                    // PostgreSQL returns bigint as long, but C# code uses int
                    // Handle this special case to prevent InvalidCastException
                    if (value is long && typeof(T) == typeof(int))
                    {
                        long longValue = (long)value;
                        
                        // Check if the long value fits in an int
                        if (longValue > int.MaxValue || longValue < int.MinValue)
                        {
                            // E.g. 3000000000 exceeds int.MaxValue, so the caller gets 0 for an
                            // int.
                            Logger.LogWarn($"Value {longValue} is outside the range of Int32.");
                            return default(T); // Return default value if out of range
                        }
                        
                        return (T)(object)(int)longValue;
                    }
                    
                    // Unboxing needs the exact stored type, so e.g. a DBNull read as string
                    // throws, is caught below and yields null.
                    return (T)value;
                }
            }
            catch (Exception exc)
            {
                Logger.LogWarn("Error casting column '" + columnName + "': " + exc.Message);
            }
            
            return default(T);
        }
    }
}
