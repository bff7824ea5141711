/*
 * Runs SQL Server commands, stored procedures by default, opening a fresh connection for every
 * call and handing the resulting reader to a caller-supplied extractor. Execution goes through
 * SqlExecuteNonQueryWithRetry, which repeats timed-out attempts up to MaxRetries and returns null
 * on other SQL errors or when attempts run out. Failures are logged rather than thrown, so
 * PerformQuery then returns default(T). ExecSqlTxt and TestDBConnection reuse PerformQuery with an
 * extractor that returns true, so their result is true only when a reader came back.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Microsoft.Extensions.Logging;

namespace DAL.DBAdapter
{
    internal class DatabaseAdapter : IDatabaseAdapter, ITestConnection
    {
        private ILogger Log { get; }

        public string ConnectionString { get; }
        /// <summary>
        /// Applied as SqlCommand.CommandTimeout, so the value is in seconds.
        /// </summary>
        public int DbTimeout { get; }

        /// <summary>
        /// Total number of execution attempts, not extra retries: with 5, ExecuteReader runs at
        /// most five times, and with 0 or less it never runs.
        /// </summary>
        public int MaxRetries { get; }

        public DatabaseAdapter(string connectionString, int dbTimeout, int maxRetries, ILogger log)
        {
            ConnectionString = connectionString;
            Log = log;
            DbTimeout = dbTimeout;
            MaxRetries = maxRetries;
        }

        /// <summary>
        /// Returns default(T) when the reader is null, when the extractor throws, or when
        /// connecting fails. The extractor must finish reading before it returns, because the
        /// reader and connection are disposed right after it.
        /// </summary>
        public T PerformQuery<T>(string commandText, ISqlParams sqlParams, SqlDataReaderExtractor<T> extractorMethod, CommandType commandType = CommandType.StoredProcedure)
        {
            T resultSet = default(T);

            try
            {
                using (SqlConnection conn = new SqlConnection(ConnectionString))
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandType = commandType;
                    cmd.CommandText = commandText;
                    cmd.CommandTimeout = DbTimeout;
                    conn.Open();

                    // A null or empty parameter set leaves the command without parameters.
                    // Otherwise the caller's own SqlParameter objects are attached, so output
                    // values can be read from them once this method returns.
                    if (sqlParams != null && sqlParams.Any())
                    {
                        cmd.Parameters.AddRange(sqlParams.ToArray());
                    }
                    try
                    {
                        using (var reader = SqlExecuteNonQueryWithRetry(cmd))
                        {
                            if (reader == null)
                            {
                                return resultSet;
                            }

                            resultSet = extractorMethod(reader);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.LogError(ex, "Exception thrown while extracting data from IDataReader.");
                    }

                    conn.Close();
                }
            }
            catch (Exception ex)
            {
                Log.LogError(ex, "An unexpected exception occurred while connecting to DB.");
            }

            return resultSet;
        }

        public bool ExecSqlTxt(string sql)
        {
            Log.LogInformation("Executing SQL " + sql);
            bool result;
            try
            {
                // The extractor ignores the rows, so true only means a reader was obtained; a null
                // reader gives default(bool), which is false.
                result = this.PerformQuery(sql, null, reader => { return true; }, CommandType.Text);
            }
            catch (Exception ex)
            {
                Log.LogCritical("Exception while executing SQL " + sql + ".", ex);
                result = false;
            }

            var statusString = (result == true) ? "success!" : "failure!";
            var logLine = "SQL call status " + statusString + " for call " + sql;
            if (result == true)
            {
                Log.LogInformation(logLine);
            }
            else
            {
                Log.LogError(logLine);
            }

            return result;
        }

        protected SqlDataReader SqlExecuteNonQueryWithRetry(SqlCommand sqlCommand)
        {
            SqlDataReader dataReader = null;
            // Returns on the first successful ExecuteReader. A timeout moves on to the next
            // attempt, any other SqlException returns null at once, and exceptions of other types
            // propagate to PerformQuery's inner catch.
            for (int i = 1; i <= MaxRetries; i++)
            {
                try
                {
                    dataReader = sqlCommand.ExecuteReader();
                    return dataReader;
                }
                catch (SqlException ex)
                {
                    if (IsSqlExceptionRetriable(ex, sqlCommand))
                    {
                        Log.LogInformation(ex, $"SQL Timeout ({ex.Number}).");
                        continue;
                    }

                    Log.LogError("SQL Exception Error:", ex);
                    dataReader = null;
                    return dataReader;
                }
            }

            Log.LogError($"SQL attempt max retries reached: {MaxRetries}");
            return null;
        }

        private bool IsSqlExceptionRetriable(SqlException exception, SqlCommand sqlCommand)
        {
            // Only error number -2, which this code logs as a timeout, is retried; the same
            // DbTimeout is used on every attempt.
            if ((exception.Number == -2))
            {
                Log.LogWarning($"Encountered timeout exception. Timeout is currently {DbTimeout}.  Retrying", exception);
                return true;
            }

            Log.LogWarning($"Not going to retry this exception: [{exception.Number}]. Should we?\nSQL:{sqlCommand.CommandText}", exception);
            return false;
        }

        public bool TestDBConnection()
        {
            bool result;

            try
            {
                // A constant SELECT checks that the connection opens and the command runs; no rows
                // are inspected.
                result = this.PerformQuery("SELECT 'Bob''s your uncle' AS 'Funky Chicken'", null, reader => { return true; }, CommandType.Text);
            }
            catch (Exception ex)
            {
                Log.LogCritical("Exception while testing DB connection", ex);
                return false;
            }

            if (result == false)
            {
                Log.LogCritical("Failed to connect to DB");
            }

            return result;
        }
    }
}
