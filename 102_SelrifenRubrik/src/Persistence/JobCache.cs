/*
 * Persists job state between runs in a SQLite file and keeps an in-memory dictionary keyed by job
 * name as the working copy. Initialize must run first. It copies the newest non-empty cache file
 * to a new timestamped file and deletes the rest. It then either rebuilds the schema or prunes old
 * rows and marks Incomplete rows as Failed, and finally loads every row into the dictionary.
 * Callers then read and change items in memory. UpdateDbCache rewrites the whole table from the
 * dictionary, and SetUncommittedAsCommitted promotes Incomplete rows in the file and sets the
 * IsCacheValid flag to 1. Close or Dispose releases the connection and empties the dictionary.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Selrifen.Rubrik.Models;
using Selrifen.SQLite;
using Selrifen.ManagedAPI;

namespace Selrifen.Rubrik.Persistence
{
    public class JobCache : IJobCache
    {
        /// <summary>
        /// Names the status-table row that CreateSchema inserts as 0 and SetUncommittedAsCommitted
        /// sets to 1.
        /// </summary>
        public static readonly string IsCacheValidStatusParameter = "IsCacheValid";

        #region Database queries
        /// <summary>
        /// Caps both the rows loaded by the main load query and the Committed items built by
        /// GetRandomCacheFromDb.
        /// </summary>
        private const int CACHE_LIMIT = 1000000;
        private const string CacheTableName = "Job";
        private const string CacheStatusTableName = "CacheStatus";
        private const int PruneIntervalDays = 2;
        private static readonly string DeleteCacheTableSql = $"DELETE FROM {CacheTableName};";
        /// <summary>
        /// The cutoff is fixed into the text when the static fields initialize: two days before
        /// that moment in UTC, in the form ToSelrifenDate produces.
        /// </summary>
        private static readonly string PruneCacheTableSql = $"DELETE FROM {CacheTableName} WHERE inserted_date < {(Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(DateTime.UtcNow.AddDays(-PruneIntervalDays)))};";
        private static readonly string SetUncommittedAsFailedSql = $"UPDATE {CacheTableName} SET state = @new_state WHERE state = @old_state";
        private static readonly string SetUncommittedAsCommittedSql = $"UPDATE {CacheTableName} SET state = @new_state WHERE state = @old_state";

        /// <summary>
        /// name is the primary key, so each job name has one row. state stores the integer
        /// JobState, and inserted_date stores the ToSelrifenDate value of the last write.
        /// </summary>
        private readonly string CreateCacheTableSql = string.Format("CREATE TABLE IF NOT EXISTS {0} ("
                + "    name               text primary key,"
                + "   json_data        text,"
                + "   state              integer,"
                + "   inserted_date      integer);"
            , CacheTableName
            );

        private readonly string CreateStatusTableSql = string.Format("CREATE TABLE IF NOT EXISTS {0} ("
                + " parameter       text,"
                + "value           integer);"
            , CacheStatusTableName
            );

        /// <summary>
        /// Reads rows not in state 2, newest first, up to CACHE_LIMIT. The next query reads the
        /// state-2 rows with no limit, so the two results never overlap.
        /// </summary>
        private readonly string SelectAllLessThoseIncompletesFromCacheTableSql = string.Format("SELECT name, state, json_data " 
                                                                                              + $"FROM {CacheTableName} WHERE state != 2 "
                                                                                              + $"ORDER BY inserted_date DESC LIMIT {CACHE_LIMIT};");

        private readonly string SelectOnlyIncompleteJobsFromCacheTableSql = $"SELECT name, state, json_data "
                                                                            + $"FROM {CacheTableName} WHERE state = 2 "
                                                                            + "ORDER BY inserted_date DESC;";

        private readonly string InsertIntoCacheTableSql = string.Format(
            "INSERT INTO {0} (name, state, inserted_date, json_data) "
            + " VALUES (@name, @state, @inserted_date, @json_data)"
            , CacheTableName
            );

        private readonly string InsertStatusParameterSql = string.Format(
            "INSERT INTO {0} (parameter, value) "
            + " VALUES (@parameter, @value)"
            , CacheStatusTableName
            );

        private readonly string UpdateStatusParameterSql = string.Format(
           "UPDATE {0} "
           + " SET value = @value "
           + " WHERE parameter = @parameter "
           , CacheStatusTableName
           );

        private readonly string CheckCacheIsValidSql = string.Format(
            "SELECT name FROM sqlite_master WHERE type='table' AND name='{0}' AND " +
            "(Select value from {1} WHERE parameter = '{2}' limit 1) = 1", CacheTableName, CacheStatusTableName, IsCacheValidStatusParameter);
        /// <summary>
        /// Has no IF NOT EXISTS, so it runs only from CreateSchema, on a freshly created file.
        /// </summary>
        private static readonly string InsertedDateIndexSql =
            "CREATE INDEX idx_job_inserted_date ON job (inserted_date DESC);";

        #endregion

        private SQLiteUtil _sqliteUtil;

        /// <summary>
        /// For example, the cache directory combined with "sessioncache-" plus the constructor's
        /// date string, followed by ".db".
        /// </summary>
        private string CacheFilePath => Path.Combine(_cacheDirectory, _cacheFileName) + CacheFileNameExt;

        private const string CacheFileNamePrefix = "sessioncache";
        private const string CacheFileNameExt = ".db";
        /// <summary>
        /// Matches every file that starts with the prefix, including earlier runs' files, which
        /// CopyCacheFile deletes.
        /// </summary>
        private readonly string CacheFileNameMask = CacheFileNamePrefix + "*";

        private ConcurrentDictionary<string, JobCacheItem> _cacheItems;
        private string _cacheDirectory;
        private string _cacheFileName;
        private bool _isPostCommitCall;

        /// <summary>
        /// Only records settings; nothing touches the disk until Initialize. The file name embeds
        /// the current UTC date string, so each instance gets its own file unless two instances
        /// produce the same string.
        /// </summary>
        public JobCache(string cacheDirectory, bool isPostCommitCall)
        {
            var time = Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(DateTime.UtcNow).ToString();
            _cacheDirectory = cacheDirectory;
            _cacheFileName = CacheFileNamePrefix + "-" + time;
            _isPostCommitCall = isPostCommitCall;
        }

        public override void Initialize()
        {
            CopyCacheFile();

            // Connect to the DB and check if it's valid
            _sqliteUtil = SQLiteUtil.Get(_cacheDirectory, _cacheFileName, OpenMode.CreateNewWhenEmpty);
            // A copied file whose job table can be read is reused. Otherwise, including a
            // brand-new empty file, the connection is closed, the file is deleted and a fresh
            // schema is created, which leaves the cache empty and IsNewCacheInstance true.
            if (!CheckCacheIsValid())
            {
                _sqliteUtil.Dispose();
                // Delete the file in case it was copied currupted from an old cache file.
                System.IO.File.Delete(CacheFilePath);
                _sqliteUtil = SQLiteUtil.Get(_cacheDirectory, _cacheFileName, OpenMode.CreateNewWhenEmpty);
                CreateSchema();
            }
            else
            {
                // The cache is valid so prune any older cache
                PruneCache();
                // Rows left Incomplete by an earlier run are set to Failed in the file before the
                // load below reads them.
                SetUncommittedAsFailed();
            }

            // ToDictionary throws on a repeated Id. Here name is the table's primary key and the
            // two load queries select disjoint states, so each Id appears once.
            _cacheItems = new ConcurrentDictionary<string, JobCacheItem>(
                GetCacheFromDb().ToDictionary(it => it.Id, it => it));
        }

        /// <summary>
        /// Builds synthetic items without touching the database: 1,000,000 Committed items with Ids
        /// "0" to "999999", then 10 Incomplete items with Ids "1000000" to "1000009". None of them
        /// has JsonData.
        /// </summary>
        public static List<JobCacheItem> GetRandomCacheFromDb()
        {

            var jobCacheItems = new List<JobCacheItem>();

            for (int i = 0; i < CACHE_LIMIT; ++i)
            {
                var jobCacheItem = new JobCacheItem()
                {
                    JobState = JobState.Committed,
                    Id = i.ToString()
                };
                jobCacheItems.Add(jobCacheItem);
            }

            for (int i = 0; i < 10; ++i)
            {
                var jobCacheItem = new JobCacheItem()
                {
                    JobState = JobState.Incomplete,
                    Id = (i + CACHE_LIMIT).ToString()
                };
                jobCacheItems.Add(jobCacheItem);
            }
            return jobCacheItems;
        }

        /// <summary>
        /// Returns a new, uninitialized instance on every call, so Initialize must still be called.
        /// </summary>
        public static JobCache GetInstance(string cacheDirectory, bool isPostCommitCall)
        {
            return new JobCache(cacheDirectory, isPostCommitCall);
        }

        /// <summary>
        /// Set only by CreateSchema, which runs when the file was missing or its job table could
        /// not be read at Initialize.
        /// </summary>
        public bool IsNewCacheInstance { get; private set; }

        /// <summary>
        /// Returns null for an unknown name instead of throwing; it needs the dictionary that
        /// Initialize builds.
        /// </summary>
        public JobCacheItem this[string sessionName]
        {
            get
            {
                if (!_cacheItems.ContainsKey(sessionName))
                {
                    return null;
                }
                return _cacheItems[sessionName];
            }
        }

        /// <summary>
        /// Changes only the file, not the in-memory items, so a later UpdateDbCache writes back
        /// whatever states the dictionary still holds. The flag it then sets is the row
        /// CreateSchema inserted as 0.
        /// </summary>
        public void SetUncommittedAsCommitted()
        {
            var d = new Dictionary<string, object>()
            {
                {"@old_state", (int)JobState.Incomplete},
                {"@new_state", (int)JobState.Committed},
            };
            RunSqLiteCommandWithParams(SetUncommittedAsCommittedSql, d);
            SetCacheStatusParameter(IsCacheValidStatusParameter, 1);
        }

        #region Internal methods
        /// <summary>
        /// Replaces or adds the item by Id. The caller's object itself is stored, so later changes
        /// to that object show through the cache.
        /// </summary>
        internal override void AddOrUpdateCacheItem(JobCacheItem cacheItem)
        {
            if (_cacheItems.ContainsKey(cacheItem.Id))
            {
                _cacheItems[cacheItem.Id] = cacheItem;
            }
            else
            {
                _cacheItems.TryAdd(cacheItem.Id, cacheItem);
            }
        }

        /// <summary>
        /// Returns every cached item in the Incomplete state, as a snapshot list that later changes to
        /// the dictionary do not affect.
        /// </summary>
        internal override List<JobCacheItem> GetIncompleteJobs()
        {
            var ret = new List<JobCacheItem>();
            foreach (var item in _cacheItems.Values)
            {
                if (item.JobState == JobState.Incomplete)
                {
                    ret.Add(item);
                }
            }
            return ret;
        }

        /// <summary>
        /// Replaces the table's contents with the dictionary: it deletes every row and then inserts
        /// one row per key, all in one transaction, so a failure rolls back to the previous rows.
        /// Errors are logged and not rethrown, and nothing is written when BeginTransaction returns
        /// false. Every row gets the current time as inserted_date, so pruning measures age from
        /// the last rewrite.
        /// </summary>
        internal override void UpdateDbCache()
        {
            try
            {
                if (_sqliteUtil.BeginTransaction())
                {
                    try
                    {
                        using (var command = _sqliteUtil.CreateCommand())
                        {
                            command.CommandText = DeleteCacheTableSql;
                            command.ExecuteNonQuery();

                            // The same command object is reused for each row, so the parameter
                            // collection is cleared on every pass.
                            if (_cacheItems.Keys.Count > 0)
                            { 
                                foreach (var sessionName in _cacheItems.Keys)
                                {
                                    command.CommandText = InsertIntoCacheTableSql;
                                    command.Parameters.Clear();
                                    command.Parameters.Add(new SQLiteParameter("@name", sessionName));
                                    command.Parameters.Add(new SQLiteParameter("@json_data", _cacheItems[sessionName].JsonData));
                                    command.Parameters.Add(new SQLiteParameter("@state", (int)_cacheItems[sessionName].JobState));
                                    command.Parameters.Add(new SQLiteParameter("@inserted_date", Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(DateTime.UtcNow)));
                                    command.ExecuteNonQuery();
                                }
                            }
                        }
                        _sqliteUtil.Commit();
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError("Error while updating In Progress Job cache", ex.Message);
                        _sqliteUtil.RollBackTransaction();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Error while updating In Progress Job cache", ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Loads in two passes: up to CACHE_LIMIT rows not in state 2, newest first, then every
        /// state-2 row. The counter stops the first loop at CACHE_LIMIT in addition to the SQL
        /// LIMIT. A NULL json_data becomes a null JsonData, which GetDataCacheItem turns into null.
        /// </summary>
        private List<JobCacheItem> GetCacheFromDb()
        {
            var ret = new List<JobCacheItem>();
            using (var command = _sqliteUtil.CreateCommand())
            {
                command.CommandText = SelectAllLessThoseIncompletesFromCacheTableSql;
                int ctr = 0;
                using (var reader = command.ExecuteReader())
                {
                    if (reader != null && reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            var id = reader.GetString(0); // job_name
                            var state = (JobState)reader.GetInt32(1); // state
                            var jsonData = reader.IsDBNull(2) ? null : reader.GetString(2); // json_data

                            ret.Add(new JobCacheItem { Id = id, JobState = state, JsonData = jsonData });
                            if (++ctr >= CACHE_LIMIT)
                            {
                                break;
                            }
                        }
                    }
                }
            }

            using (var command = _sqliteUtil.CreateCommand())
            {
                command.CommandText = SelectOnlyIncompleteJobsFromCacheTableSql;
                using (var reader = command.ExecuteReader())
                {
                    if (reader != null && reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            var id = reader.GetString(0); // job_name
                            var state = (JobState)reader.GetInt32(1); // state
                            var jsonData = reader.IsDBNull(2) ? null : reader.GetString(2); // json_data

                            ret.Add(new JobCacheItem { Id = id, JobState = state, JsonData = jsonData });
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Picks the non-empty file matching the prefix with the latest write time and copies it to
        /// this run's path; with no such file, nothing is copied. Every other matching file is then
        /// deleted, and each failed delete is logged and skipped.
        /// </summary>
        private void CopyCacheFile()
        {
            if (!Directory.Exists(_cacheDirectory))
            {
                Directory.CreateDirectory(_cacheDirectory);
            }

            /* Restore the last valid cache file to be reused if the process fails to collect the data in this run */
            var lastDataCacheFile = Directory.GetFiles(_cacheDirectory, CacheFileNameMask)
                // must have content
                .Where(f => new FileInfo(f).Length > 0)
                // most recently modified
                ?.OrderByDescending(f => new FileInfo(f).LastWriteTime)
                .ToArray()
                // grab first file
                ?.FirstOrDefault();
            if (!string.IsNullOrEmpty(lastDataCacheFile))
            {
                Logger.LogInfo($"Copying existing cache file {lastDataCacheFile} to new one {CacheFilePath}");
                try
                {
                    // File.Copy without overwrite throws if this run's file already exists; the
                    // IOException is logged and rethrown, which stops Initialize.
                    File.Copy(lastDataCacheFile, CacheFilePath);
                }
                catch (IOException ex)
                {
                    Logger.LogDomError($"Could not rename session session cache file from {lastDataCacheFile} to {CacheFilePath}. Error: {ex.Message}");
                    throw;
                }
            }

            try
            {
                // delete all the old

                foreach (var file in Directory.GetFiles(_cacheDirectory, CacheFileNameMask)
                            // select file that isn't the current data cache file
                             .Where(file => file != CacheFilePath)
                             .ToArray())
                {
                    try
                    {
                        File.Delete(file);  // remove it
                    }
                    catch (Exception e)
                    {
                        Logger.LogInfo("Failed during deletetion of old cache. Ex: {0} - Stack: {1}", e.Message, e.StackTrace);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogInfo("Failed during deletetion of old cache. Ex: {0} - Stack: {1}", e.Message, e.StackTrace);
            }
        }

        /// <summary>
        /// Creates both tables and inserts IsCacheValid as 0 so that the later UPDATE in
        /// SetCacheStatusParameter has a row to change. It then adds the index.
        /// </summary>
        private void CreateSchema()
        {
            CheckConnection();
            RunSqLiteCommand(CreateCacheTableSql);
            RunSqLiteCommand(CreateStatusTableSql);
            AddCacheStatusParameter(IsCacheValidStatusParameter, 0);
            RunSqLiteCommand(InsertedDateIndexSql);
            IsNewCacheInstance = true;
        }

        /// <summary>
        /// Logs the number of rows the DELETE removed.
        /// </summary>
        private void PruneCache()
        {
            CheckConnection();
            int count = RunSqLiteCommand(PruneCacheTableSql);
            Selrifen.ManagedAPI.Logger.LogInfo("Total session cache pruned: {0}", count);
        }

        /// <summary>
        /// Throws ApplicationException when SQLiteUtil reports the connection as not valid.
        /// </summary>
        private void CheckConnection()
        {
            if (!_sqliteUtil.ValidConnection())
            {
                Selrifen.ManagedAPI.Logger.LogError("Database was already closed, probably being disposed.");
                throw new ApplicationException("Database was already closed, probably being disposed.");
            }
        }

        /// <summary>
        /// Treats the file as valid when a query on the job table runs without error, even if the
        /// table is empty. Any exception, such as a missing table, is logged as a warning and gives
        /// false.
        /// </summary>
        private bool CheckCacheIsValid()
        {
            try
            {
                using (var command = _sqliteUtil.CreateCommand())
                {
                    command.CommandText = $"SELECT 1 FROM job";
                    using (var reader = command.ExecuteReader())
                    {
                        reader.Read();
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                Selrifen.ManagedAPI.Logger.LogWarn("Invalid sqlite file to jobCache. Exception: {0}", e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Returns the affected-row count from ExecuteNonQuery, which PruneCache logs.
        /// </summary>
        private int RunSqLiteCommand(string commandText)
        {
            CheckConnection();
            using (var command = _sqliteUtil.CreateCommand())
            {
                command.CommandText = commandText;
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Each dictionary key is used as the parameter name, including its @ prefix.
        /// </summary>
        private void RunSqLiteCommandWithParams(string commandText, Dictionary<string, object> paramsDict)
        {
            CheckConnection();
            using (var command = _sqliteUtil.CreateCommand())
            {
                command.CommandText = commandText;
                foreach (var key in paramsDict.Keys)
                {
                    command.Parameters.Add(new SQLiteParameter(key, paramsDict[key]));
                }
                command.ExecuteNonQuery();
            }
        }

        private void AddCacheStatusParameter(string parameterName, int value)
        {
            var d = new Dictionary<string, object>()
            {
                { "@parameter", parameterName},
                {"@value", value },
            };
            RunSqLiteCommandWithParams(InsertStatusParameterSql, d);
        }

        /// <summary>
        /// Updates an existing row only; a name with no row changes nothing, which is why
        /// CreateSchema inserts the flag first.
        /// </summary>
        internal override void SetCacheStatusParameter(string parameterName, int value)
        {
            var d = new Dictionary<string, object>()
            {
                {"@parameter", parameterName},
                {"@value", value },
            };
            RunSqLiteCommandWithParams(UpdateStatusParameterSql, d);
        }

        /// <summary>
        /// Works on the file only; the dictionary is filled afterwards by GetCacheFromDb.
        /// </summary>
        private void SetUncommittedAsFailed()
        {
            var d = new Dictionary<string, object>()
            {
                {"@old_state", (int)JobState.Incomplete},
                {"@new_state", (int)JobState.Failed},
            };
            RunSqLiteCommandWithParams(SetUncommittedAsFailedSql, d);
        }

        /// <summary>
        /// The null-conditional calls let this run before Initialize without throwing.
        /// </summary>
        public override void Close()
        {
            _sqliteUtil?.Dispose();
            _cacheItems?.Clear();
        }

        public override void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Returns null when the id is not cached.
        /// </summary>
        internal override object GetItem(string id)
        {
            return this[id];
        }

        /// <summary>
        /// Does nothing; rows reach the file only through UpdateDbCache and the state and status
        /// updates.
        /// </summary>
        internal override void Flush()
        {
        }
    }
}
