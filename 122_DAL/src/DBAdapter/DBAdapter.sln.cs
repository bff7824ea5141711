/*
 * Runs SQL against SQL Server through ADO.NET, and PerformQuery logs failures instead of throwing
 * them. ColumnDescriptor holds the name, type, nullability and size used to build one parameter,
 * with value equality over all four. DBAdapter exposes one shared DatabaseAdapter built from the
 * configured connection string, a 1000-second command timeout and 5 execute attempts. PerformQuery
 * opens a fresh connection per call, attaches the caller's parameters, gets a reader through the
 * retry helper and hands it to the caller's extractor. ExecSqlTxt and TestDBConnection pass an
 * extractor that returns true, so their result is true only when a reader was obtained and read
 * without error.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Common;

namespace DAL.DBAdapter
{
    /// <summary>
    /// Lets SqlParams.AddNew build a parameter from one value; a null ColumnValueSize means no Size
    /// is set on the parameter.
    /// </summary>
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
        /// Delegates to the typed Equals, so two descriptors are equal only when name, type,
        /// nullability and size all match.
        /// </summary>
        public static bool operator ==(ColumnDescriptor first, ColumnDescriptor second)
        {
            return first.Equals(second);
        }

        public static bool operator !=(ColumnDescriptor first, ColumnDescriptor second)
        {
            return !(first == second);
        }

        public bool Equals(ColumnDescriptor other)
        {
            // string.Equals is ordinal here and treats two null names as equal; ColumnValueSize
            // compares nullable ints, so null equals only null.
            return string.Equals(ColumnParamName, other.ColumnParamName) &&
                ColumnType == other.ColumnType && CanBeNull == other.CanBeNull &&
                ColumnValueSize == other.ColumnValueSize;
        }

        /// <summary>
        /// Null or any boxed value of another type is unequal; a boxed ColumnDescriptor is unboxed
        /// and compared field by field.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (obj is ColumnDescriptor)
            {
                return Equals((ColumnDescriptor)obj);
            }
            return false;
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiplications wrap on overflow instead of throwing. With a null
            // name the seed is 0, so the first step yields just (int)ColumnType; each later field
            // is mixed in by multiplying by 397 and XOR-ing.
            unchecked
            {
                int hashCode = (ColumnParamName != null ? ColumnParamName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (int)ColumnType;
                hashCode = (hashCode * 397) ^ CanBeNull.GetHashCode();
                hashCode = (hashCode * 397) ^ ColumnValueSize.GetHashCode();
                return hashCode;
            }
        }
    }

    public static class DBAdapter
    {
        /// <summary>
        /// Created once, when the class is first used, and shared by every caller; 1000 becomes
        /// each command's timeout in seconds and 5 is the number of execute attempts.
        /// </summary>
        public static IDatabaseAdapter Instance { get; } = new DatabaseAdapter(DbHelper.GetConnectionString(),
            1000, 5,
            Common.Logger.Instance);
    }

    /// <summary>
    /// Wrapper around Ado.Net instance performing connections and query execution.
    /// </summary>
    internal class DatabaseAdapter : IDatabaseAdapter, ITestConnection
    {
        public string ConnectionString { get; }
        public int DbTimeout { get; }
        public int MaxRetries { get; }
        private Logger Log { get; }

        /// <summary>
        /// Values are stored as given with no range checks; a MaxRetries of 0 or less makes every
        /// execute return null without trying.
        /// </summary>
        public DatabaseAdapter(string connectionString, int dbTimeout, int maxRetries, Logger log)
        {
            ConnectionString = connectionString;
            Log = log;
            DbTimeout = dbTimeout;
            MaxRetries = maxRetries;
        }

        /// <summary>
        /// The result stays default(T) when the reader could not be obtained, the extractor threw,
        /// or the connection failed, so callers cannot tell a failure from a genuine default
        /// result; the details go only to the log.
        /// </summary>
        public T PerformQuery<T>(string commandText, ISqlParams sqlParams,
            SqlDataReaderExtractor<T> extractorMethod, CommandType commandType = CommandType.StoredProcedure)
        {
            T result = default(T);
            try
            {
                using (var sqlConnection = new SqlConnection(ConnectionString))
                using (var sqlCommand = sqlConnection.CreateCommand())
                {
                    sqlCommand.CommandType = commandType;
                    sqlCommand.CommandText = commandText;
                    sqlCommand.CommandTimeout = DbTimeout;
                    sqlConnection.Open();
                    // Null or empty parameter collections are skipped, which is how ExecSqlTxt and
                    // TestDBConnection run plain text.
                    if (sqlParams != null && sqlParams.Any())
                    {
                        // ReSharper disable once CoVariantArrayConversion
                        sqlCommand.Parameters.AddRange(sqlParams.ToArray());
                    }
                    try
                    {
                        using (var sqlDataReader = SqlExecuteNonQueryWithRetry(sqlCommand))
                        {
                            // The retry helper returns null after a non-retriable error or after
                            // its last attempt, having already logged why.
                            if (sqlDataReader == null)
                            {
                                return result;
                            }

                            // The extractor gets the open reader and must finish reading before it
                            // returns, because the using block disposes the reader right after.
                            result = extractorMethod(sqlDataReader);
                        }
                    }
                    catch (Exception exception)
                    {
                        // Also catches non-SqlException failures thrown by ExecuteReader, since
                        // the retry helper lets those through.
                        Log.Error("Exception thrown while extracting data from IDataReader.", exception);
                    }

                    sqlConnection.Close();
                }
            }
            catch (Exception exception)
            {
                // Reached when opening the connection fails, among other errors outside the inner
                // try.
                Log.Error("An unexpected exception occurred while connecting to DB.", exception);
            }

            return result;
        }

        /// <summary>
        /// Executes SQL code "as-is".
        /// </summary>
        /// <param name="sql">String will be run as a Text command</param>
        /// <returns>false if there was an error in running sql. otherwise true</returns>
        public bool ExecSqlTxt(string sql)
        {
            Log.Info("Executing SQL " + sql);
            bool success;
            try
            {
                // The extractor ignores the reader and returns true, so a failed call comes back
                // as default(bool), which is false.
                success = this.PerformQuery(sql, null, reader => true, CommandType.Text);
            }
            catch (Exception ex)
            {
                Log.Fatal("Exception while executing SQL " + sql + ".", ex);
                success = false;
            }

            var resultStatus = success ? "success!" : "failure!";
            var statusMessage = "SQL call status " + resultStatus + " for call " + sql;

            if (success)
            {
                Log.Info(statusMessage);
            }
            else
            {
                Log.Error(statusMessage);
            }

            return success;
        }

        /// <summary>
        /// With MaxRetries 5 and five timeouts in a row, attempts 1 to 5 each log and loop, then
        /// the max-retries error is logged and null returned. Any other SqlException ends the loop
        /// at once with null.
        /// </summary>
        protected SqlDataReader SqlExecuteNonQueryWithRetry(SqlCommand sqlCommand)
        {
            for (int retries = 1; retries <= MaxRetries; retries++)
            {
                try
                {
                    return sqlCommand.ExecuteReader();
                }
                catch (SqlException ex)
                {
                    if (!IsSqlExceptionRetriable(ex, sqlCommand))
                    {
                        Log.Error("SQL Exception Error:", ex);
                        return null;
                    }

                    Log.Info(ex, $"SQL Timeout ({ex.Number}).");
                }
            }

            Log.Error($"SQL attempt max retries reached: {MaxRetries}");
            return null;
        }

        /// <summary>
        /// Only error number -2 is retried; every other number is logged together with the command
        /// text and treated as final.
        /// </summary>
        private bool IsSqlExceptionRetriable(SqlException exception, SqlCommand sqlCommand)
        {
            // -2: Timeout
            if (exception.Number == -2)
            {
                Log.Warn($"Encountered timeout exception. Timeout is currently {DbTimeout}.  Retrying", exception);
                return true;
            }

            Log.Warn($"Not going to retry this exception: [{exception.Number}]. " +
                     "Should we?\nSQL:" + sqlCommand.CommandText, exception);
            return false;
        }

        /// <summary>
        /// Runs a constant text query with no parameters; true means a connection opened and a
        /// reader came back.
        /// </summary>
        public bool TestDBConnection()
        {
            bool success;
            try
            {
                success = this.PerformQuery("SELECT 'Bob''s your uncle' AS 'Funky Chicken'",
                                            null,
                                            reader => true,
                                            CommandType.Text
                                            );
            }
            catch (Exception ex)
            {
                Log.Fatal("Exception while testing DB connection", ex);
                return false;
            }

            // Logged as fatal here in addition to whatever PerformQuery already logged about the
            // underlying error.
            if (!success)
            {
                Log.Fatal("Failed to connect to DB");
            }

            return success;
        }
    }
}
