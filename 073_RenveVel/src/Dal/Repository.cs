/*
 * Runs SQL queries stored as embedded resources against the configured database and maps the rows
 * to DTOs with Dapper. Each public query method loads its SQL text and wraps the work in
 * ExecuteImpersonatedCapturedMethod, or in ExecuteImpersonatedMethod for the connection test. The
 * query itself then runs through ExecuteQueryWithRetryAsync, which opens a fresh connection on
 * each attempt and retries only on SQL timeouts. The connection string and credentials are rebuilt
 * from the shared RepositoryOptions for every connection. In capture mode a result is recorded
 * under a tag, and in playback mode a recorded result replaces the database call.
 */
using RenveVel.Common;
using RenveVel.Dto;
using RenveVel.IoC.Repositories;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RenveVel.Dal
{
    public class Repository : IRepository
    {
        /// <summary>
        /// Read again on every connection build and every impersonated call, so it supplies both
        /// the SQL login credentials and the impersonation credentials.
        /// </summary>
        private readonly RepositoryOptions _options;
        public SemaphoreSlim SharedSemaphore { get; set; }
        /// <summary>
        /// A null options argument throws. The semaphore count falls back to 4 when MaxParallelism
        /// is zero or negative, so a MaxParallelism of 0 gives a count of 4.
        /// </summary>
        public Repository(RepositoryOptions options)
        {
            _options = options ?? throw new ArgumentNullException(nameof(options));
            this.SharedSemaphore = new SemaphoreSlim(options?.MaxParallelism > 0 ? options.MaxParallelism : 4);
        }

        /// <summary>
        /// Looks the name up as a manifest resource of this assembly and reads the whole stream as
        /// text. A wrong or mistyped resource name throws InvalidOperationException instead of
        /// returning an empty query. Each call reads the resource again; nothing is cached.
        /// </summary>
        private string LoadQuery(string resourceName)
        {
            using (Stream stream = typeof(Repository).Assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                    throw new InvalidOperationException($"Resource '{resourceName}' not found.");

                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Only a SqlException with Number -2 is retried; any other exception, including other SQL
        /// errors, propagates on the first failure. With the defaults (3 attempts, 2000 ms),
        /// attempts 1 and 2 each time out and wait 2 s, and attempt 3 rethrows, giving about 4000
        /// ms of waiting plus three timeouts.
        /// </summary>
        public virtual async Task<List<T>> ExecuteQueryWithRetryAsync<T>(Func<SqlConnection, Task<IEnumerable<T>>> queryExecutor, int maxRetries = 3, int delayMilliseconds = 2000)
        {
            int attempt = 1;

            while (attempt <= maxRetries)
            {
                // Each attempt gets a new connection, which is disposed before the delay and the
                // next attempt, so a timed-out connection is never reused.
                using (SqlConnection connection = CreateSqlConnection())
                {
                    try
                    {
                        // The executor decides whether to open the connection; Dapper opens a
                        // closed connection itself, so only TestConnection opens it explicitly.
                        var results = await queryExecutor(connection);
                        return results.ToList();
                    }
                    catch (SqlException ex) when (ex.Number == -2) // -2 = timeout
                    {
                        Utils.Log(Utils.LogType.Info, $"SQL Timeout occurred. Attempt {attempt} of {maxRetries}. Retrying in {delayMilliseconds}ms...");

                        // The rethrow keeps the original SqlException and its stack for the
                        // caller.
                        if (attempt == maxRetries)
                            throw; // Rethrow on last attempt

                        await Task.Delay(delayMilliseconds);
                    }
                }

                attempt++;
            }

            // Reached only when maxRetries is less than 1, because the loop body then never runs.
            return new List<T>(); // Shouldn’t be reached, but for safety
        }
        /// <summary>
        /// Unlike the other query methods, this one catches every exception, including a timeout
        /// rethrown on the last attempt, logs it, and returns an empty list. A caller therefore
        /// sees a failure the same way as an empty result.
        /// </summary>
        public async Task<List<CompletedJob>> GetCompletedJobs(string captureName, DateTime? timeFrom = null, DateTime? timeTo = null)
        {
            Utils.Log(Utils.LogType.DomInfo, "Getting Completed Jobs data...");

            try
            {
                return await this.ExecuteImpersonatedCapturedMethod(async () =>
                {
                    string query = this.LoadQuery(Common.Constants.SqlQueries.CompletedJobs);

                    var parameters = new DynamicParameters();

                    // A bound is added only when supplied; a missing bound is left out entirely
                    // rather than sent as a null parameter.
                    if (timeFrom.HasValue)
                    {
                        parameters.Add("@TimeFrom", timeFrom.Value);
                    }

                    if (timeTo.HasValue)
                    {
                        parameters.Add("@TimeTo", timeTo.Value);
                    }

                    return await ExecuteQueryWithRetryAsync<CompletedJob>(async connection =>
                    {
                        var result = await connection.QueryAsync<CompletedJob>(query, parameters);
                        Utils.Log(Utils.LogType.DomInfo, "Found {0} Completed Jobs.", result.Count());
                        return result;
                    }, maxRetries: 3, delayMilliseconds: 2000);

                }, "CompletedJobsTag", captureName);
            }
            catch (Exception ex)
            {
                Utils.Log(Utils.LogType.DomError, "Error while trying to collect completed jobs (GetCompletedJobs). Please review log for more details.{0}Error: {1}", Environment.NewLine, ex);
                return new List<CompletedJob>();
            }
        }

        /// <summary>
        /// Bypasses capture and playback, so it always reaches the database. It returns true when
        /// the test query yields at least one row, and it uses the default of 3 attempts with 2000
        /// ms between them.
        /// </summary>
        public async Task<bool> TestConnection()
        {
            Utils.Log(Utils.LogType.DomInfo, "Testing Connection...");

            return await this.ExecuteImpersonatedMethod(async () =>
            {
                string query = LoadQuery(Common.Constants.SqlQueries.TestConnection);
                var result = await ExecuteQueryWithRetryAsync(async connection =>
                {
                    // Opening inside the executor means a timeout while connecting also counts as
                    // a retryable attempt.
                    await connection.OpenAsync();
                    return await connection.QueryAsync<int>(query);
                });

                return result.Any();
            });
        }

        public async Task<List<ServerVersion>> GetServerVersions(string captureName)
        {
            Utils.Log(Utils.LogType.DomInfo, "Getting Server Versions...");

            return await this.ExecuteImpersonatedCapturedMethod(async () =>
            {
                string query = this.LoadQuery(Common.Constants.SqlQueries.ServerVersions);

                return await ExecuteQueryWithRetryAsync<ServerVersion>(async connection =>
                {
                    return await connection.QueryAsync<ServerVersion>(query);
                }, maxRetries: 3, delayMilliseconds: 2000);

            }, "ServerVersionsTag", captureName);
        }

        /// <summary>
        /// The job's ID and its UTC start and end times bound the event-log search, so job must be
        /// non-null. Playback and capture use one fixed tag for every job.
        /// </summary>
        public async Task<List<JobEventLog>> GetJobEventLogs(string captureName, CompletedJob job)
        {
            return await this.ExecuteImpersonatedCapturedMethod(async () =>
            {
                string query = this.LoadQuery(Common.Constants.SqlQueries.CompletedJobs_EventLogs);

                var parameters = new DynamicParameters();
                parameters.Add("@JobID", job.JobId);
                parameters.Add("@TimeFrom", job.JobUTCStartTime);
                parameters.Add("@TimeTo", job.JobUTCEndTime);

                return await ExecuteQueryWithRetryAsync<JobEventLog>(async connection =>
                {
                    return await connection.QueryAsync<JobEventLog>(query, parameters);
                }, maxRetries: 3, delayMilliseconds: 2000);
            }, "JobEventLogsTag", captureName);
        }

        private SqlConnection CreateSqlConnection()
        {
            string connString = this.BuildConnectionString();
            return new SqlConnection(connString);
        }

        /// <summary>
        /// DataSource is the server name alone when the instance is empty; otherwise it is
        /// "server\instance". For example, server SRV01 with instance INST gives SRV01\INST.
        /// Windows authentication sets integrated security and adds no user or password; SQL
        /// authentication adds the configured user name and password.
        /// </summary>
        private string BuildConnectionString()
        {
            var builder = new SqlConnectionStringBuilder
            {
                DataSource = string.IsNullOrEmpty(this._options.SQLInstance)
                    ? this._options.SQLServerName
                    : $"{this._options.SQLServerName}\\{this._options.SQLInstance}",
                InitialCatalog = this._options.DatabaseName,
                IntegratedSecurity = this._options.DatabaseAuthentication == Authentication.Windows
            };

            if (this._options.DatabaseAuthentication == Authentication.SQL)
            {
                builder.UserID = this._options.Username;
                builder.Password = this._options.Password;
            }

            return builder.ToString();
        }

        private async Task<T> ExecuteImpersonatedCapturedMethod<T>(Func<Task<T>> mapperFunc, string tag, string captureName)
        {
            // capture stays null in None mode. Both later checks test the mode before calling
            // capture, and short-circuit evaluation keeps the null from being dereferenced.
            CaptureUtil capture = this._options.Capture != Selrifen.Capture.Capture.None
                                    ? CaptureUtil.Get(captureName)
                                    : null;

            // In playback mode, a tag that has recorded data returns the deserialized data without
            // calling mapperFunc at all, so no database connection is made.
            if (this._options.Capture == Selrifen.Capture.Capture.Playback && capture.PlayingBack(tag))
            {
                return capture.DataContractDeserializeObject<T>(capture.ReadPlayback(tag));
            }

            T result = await this.ExecuteImpersonatedMethod(mapperFunc);

            // The live result is serialized only in capture mode, after the query has succeeded; a
            // thrown exception skips the write.
            if (this._options.Capture == Selrifen.Capture.Capture.Capture && capture.Capturing(tag))
            {
                capture.WriteCapture(tag, capture.DataContractSerializeObject(result));
            }

            return result;
        }

        /// <summary>
        /// mapperFunc runs on a thread-pool thread inside the callback given to Impersonation and
        /// is blocked on there. Its value reaches the caller through the captured result variable,
        /// which stays default(T) if the callback never runs.
        /// </summary>
        private async Task<T> ExecuteImpersonatedMethod<T>(Func<Task<T>> mapperFunc)
        {
            T result = default(T);
            await Task.Run(() =>
            {
                var imp = new Impersonation(this._options.Username, this._options.Password, this._options.DatabaseAuthentication == Authentication.Windows, () =>
                {
                    result = mapperFunc().GetAwaiter().GetResult();
                });
            });
            return result;
        }
    }
}
