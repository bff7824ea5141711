/*
 * Keeps a map from job name to job state in memory and mirrors it into a SQLite file named after
 * the current UTC date, so job state carries over between runs. A caller gets an instance from
 * GetInstance and must call Initialize before using the indexer, GetItems, AddOrUpdateCacheItem or
 * UpdateDbCache, because Initialize opens the database and fills the map. Initialize moves a
 * single earlier cache file to today's name and creates the schema on a new file. Unless this is a
 * post-commit call, it also discards a cache whose validity flag is not 1, prunes old rows and
 * turns Uncommitted jobs into Failed ones. Map changes reach disk only through UpdateDbCache.
 */
namespace Networker.RestApi.Persistence
{
    using Selrifen.ManagedAPI;
    using Selrifen.SQLite;
    using System;
    using System.Collections.Generic;
    using System.Data.SQLite;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// The constructor is private; instances come from GetInstance and are unusable until
    /// Initialize has run.
    /// </summary>
    internal class JobCache : IDisposable
    {
        // Instance attributes
        private Selrifen.SQLite.SQLiteUtil _sqliteUtil;

        // Constants
        // Status Table Parameters
        public static readonly string IsCacheValidStatusParameter = "IsCacheValid";

        private const string CacheTableName = "Job";
        private const string CacheStatusTableName = "CacheStatus";
        /// <summary>
        /// Age limit in days used to build the cutoff in PruneCacheTableSql.
        /// </summary>
        private const int PruneIntervalDays = 4;
        private const string CacheFileNamePrefix = "sessioncache";
        private const string CacheFileNameExt = ".db";
        /// <summary>
        /// name is the primary key, so the table holds at most one row per job name, which is what
        /// lets Initialize build the map with ToDictionary without duplicate-key errors.
        /// </summary>
        private readonly string CreateCacheTableSql = string.Format("CREATE TABLE IF NOT EXISTS {0} ( name               text primary key,state              integer,inserted_date      integer);", CacheTableName);
        /// <summary>
        /// The status table has no key; CreateSchema inserts one IsCacheValid row with value 0, and
        /// SetCacheStatusParameter later only changes that row's value.
        /// </summary>
        private readonly string CreateStatusTableSql = string.Format("CREATE TABLE IF NOT EXISTS {0} ( parameter       text,value           integer);", CacheStatusTableName);

        private readonly string SelectFromCacheTableSql = string.Format("SELECT name, state FROM {0};", CacheTableName);
        private readonly string InsertIntoCacheTableSql = string.Format("INSERT INTO {0} (name, state, inserted_date)  VALUES (@name, @state, @inserted_date)", CacheTableName);
        private readonly string InsertStatusParameterSql = string.Format("INSERT INTO {0} (parameter, value)  VALUES (@parameter, @value)", CacheStatusTableName);
        private readonly string UpdateStatusParameterSql = string.Format("UPDATE {0}  SET value = @value  WHERE parameter = @parameter ", CacheStatusTableName);
        /// <summary>
        /// Yields the Job table name as a row only when that table exists and the first
        /// IsCacheValid row in the status table has value 1; any other value, or no such row,
        /// yields no row.
        /// </summary>
        private readonly string CheckCacheIsValidSql = string.Format("SELECT name FROM sqlite_master WHERE type='table' AND name='{0}' AND (Select value from {1} WHERE parameter = '{2}' limit 1) = 1", CacheTableName, CacheStatusTableName, IsCacheValidStatusParameter);

        private static readonly string DeleteCacheTableSql = string.Format("DELETE FROM {0};", CacheTableName);
        /// <summary>
        /// Being static readonly, the cutoff date is computed once, when the type is initialized,
        /// and stays fixed for the life of the process rather than being recomputed on each
        /// PruneCache call.
        /// </summary>
        private static readonly string PruneCacheTableSql = string.Format("DELETE FROM {0} WHERE inserted_date < {1};", CacheTableName, SelrifenUtils.ToSelrifenDate(DateTime.UtcNow.AddDays((double)-PruneIntervalDays)));
        private static readonly string SetUncommittedAsFailedSql = string.Format("UPDATE {0} SET state = @new_state WHERE state = @old_state", CacheTableName);
        private static readonly string SetUncommittedAsCommittedSql = string.Format("UPDATE {0} SET state = @new_state WHERE state = @old_state", CacheTableName);
        /// <summary>
        /// Matches every file in the cache directory whose name starts with the prefix, whatever
        /// follows; CopyCacheFile relies on it to find earlier cache files.
        /// </summary>
        private readonly string CacheFileNameMask = CacheFileNamePrefix + "*";

        private string CacheFilePath
        {
            // Combine first, then append the extension, because _cacheFileName carries none.
            get { return Path.Combine(_cacheDirectory, _cacheFileName) + CacheFileNameExt; }
        }

        private Dictionary<string, JobCacheItem> _cacheItems;
        private string _cacheDirectory;
        private string _cacheFileName;
        /// <summary>
        /// True makes Initialize skip the validity check, pruning and the Uncommitted-to-Failed
        /// step.
        /// </summary>
        private bool _isPostCommitCall;

        #region Public methods

        private JobCache(string cacheDirectory, bool isPostCommitCall)
        {
            // The file name is fixed here, so an instance keeps the date from its construction
            // even if Initialize runs after midnight UTC.
            String today = SelrifenUtils.ToSelrifenDate(DateTime.UtcNow).ToString();
            this._cacheDirectory = cacheDirectory;
            _cacheFileName = CacheFileNamePrefix + "-" + today;
            this._isPostCommitCall = isPostCommitCall;
        }

        public void Initialize()
        {
            // Must run before opening, so that a single existing cache file is moved to today's
            // name and opened instead of a fresh empty file.
            CopyCacheFile();

            _sqliteUtil = SQLiteUtil.Get(_cacheDirectory, _cacheFileName, OpenMode.CreateNewWhenEmpty);

            // Validate schema
            CreateSchemaWhenNew();

            // IsNewCacheInstance is true only when CreateSchema has just run; a brand-new file has
            // nothing to validate, prune or fail.
            if (!IsNewCacheInstance && !_isPostCommitCall)
            {
                // A flag still at 0 means SetUncommittedAsCommitted never ran for this cache, so
                // the file is deleted and rebuilt empty. The connection is disposed first so the
                // file can be deleted.
                if (!CheckCacheIsValid())
                {
                    _sqliteUtil.Dispose();
                    File.Delete(CacheFilePath);
                    _sqliteUtil = SQLiteUtil.Get(_cacheDirectory, _cacheFileName, OpenMode.CreateNewWhenEmpty);
                    CreateSchemaWhenNew();
                }

                // These two steps still run after a rebuild, where they act on an empty table.
                PruneCache();

                // Jobs left Uncommitted by a run that stopped before SetUncommittedAsCommitted are
                // recorded as Failed.
                SetUncommittedAsFailed();
            }

            // The map is rebuilt from disk on every Initialize, replacing any earlier in-memory
            // contents.
            _cacheItems = GetCacheFromDb().ToDictionary(it => it.JobName);
        }

        public static JobCache GetInstance(string cacheDirectory, bool isPostCommitCall)
        {
            return new JobCache(cacheDirectory, isPostCommitCall);
        }

        /// <summary>
        /// Set only by CreateSchema and never reset, so it stays true for the instance once a
        /// schema has been created.
        /// </summary>
        public bool IsNewCacheInstance { get; private set; }

        public JobCacheItem this[string sessionName]
        {
            get
            {
                // An unknown name yields null instead of throwing.
                if (!_cacheItems.ContainsKey(sessionName))
                    return null;
                return _cacheItems[sessionName];
            }
        }

        /// <summary>
        /// Writes straight to the database and leaves the in-memory map alone, so map entries keep
        /// their old state until Initialize reloads them.
        /// </summary>
        public void SetUncommittedAsCommitted()
        {
            var paramsDict = new Dictionary<string, object> {
                {"@old_state", (int)JobState.Uncommitted },
                {"@new_state", (int)JobState.Committed }
            };
            RunSqLiteCommandWithParams(SetUncommittedAsCommittedSql, paramsDict);
            // Marking the cache valid lets the next Initialize keep this file instead of deleting
            // it.
            SetCacheStatusParameter(IsCacheValidStatusParameter, 1);
        }

        public void AddOrUpdateCacheItem(JobCacheItem cacheItem)
        {
            // Only the map changes; the row reaches the file at the next UpdateDbCache.
            if (_cacheItems.ContainsKey(cacheItem.JobName))
            {
                _cacheItems[cacheItem.JobName] = cacheItem;
                return;
            }
            _cacheItems.Add(cacheItem.JobName, cacheItem);
        }

        /// <summary>
        /// Returns a new list, so adding or removing entries in it leaves the map alone, though the
        /// items are the same objects.
        /// </summary>
        internal List<JobCacheItem> GetItems()
        {
            var items = new List<JobCacheItem>();

            foreach(var item in _cacheItems.Values)
            {
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Replaces the table contents with the in-memory map inside one transaction, stamping
        /// every row with the current time, so pruning counts age from the last write, not the
        /// first. When BeginTransaction returns false nothing is written and false is
        /// returned.
        /// </summary>
        public bool UpdateDbCache()
        {
            // Start transaction
            if (_sqliteUtil.BeginTransaction())
            {
                // Insert/update jobs
                try
                {
                    using (var command = _sqliteUtil.CreateCommand())
                    {
                        // Emptying the table first makes it an exact copy of the map, so jobs no
                        // longer in the map also leave the file.
                        command.CommandText = DeleteCacheTableSql;
                        command.ExecuteNonQuery();

                        if (_cacheItems.Keys.Count > 0)
                        {
                            foreach (var key in _cacheItems.Keys)
                            {
                                command.CommandText = InsertIntoCacheTableSql;
                                // One command is reused for every row, so the previous row's
                                // parameters must be cleared before binding the next.
                                command.Parameters.Clear();
                                command.Parameters.Add(new SQLiteParameter("@name", key));
                                command.Parameters.Add(new SQLiteParameter("@state", (int)_cacheItems[key].JobState));
                                command.Parameters.Add(new SQLiteParameter("@inserted_date", SelrifenUtils.ToSelrifenDate(DateTime.UtcNow)));
                                command.ExecuteNonQuery();
                            }
                        }
                    }
                    _sqliteUtil.Commit();  // commit transaction
                }
                catch (Exception ex)
                {
                    Logger.LogError("Error while updating In Progress Job cache", ex.Message);
                    // Rolled back so no partial table is left, then rethrown; false is returned
                    // only when the transaction could not start.
                    _sqliteUtil.RollBackTransaction();  // rollback after exception
                    throw;
                }
                return true;
            }
            return false;
        }
        #endregion

        #region Private methods
        private List<JobCacheItem> GetCacheFromDb()
        {
            var items = new List<JobCacheItem>();
            using (var command = _sqliteUtil.CreateCommand())
            {
                command.CommandText = SelectFromCacheTableSql;
                using (var reader = command.ExecuteReader())
                {
                    if (reader != null && reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            var jobId = reader.GetString(0);
                            var jobState = (JobState)reader.GetInt32(1);

                            items.Add(new JobCacheItem
                            {
                                JobName = jobId,
                                JobState = jobState
                            });
                        }
                    }
                }
            }
            return items;
        }

        private void CopyCacheFile()
        {
            if (!Directory.Exists(_cacheDirectory))
                Directory.CreateDirectory(_cacheDirectory);

            var existingFiles = Directory.GetFiles(_cacheDirectory, CacheFileNameMask);

            // With two or more matching files, all are deleted and none is kept, so Initialize
            // starts from a new empty file.
            if (existingFiles.Count() > 1)
            {
                Logger.LogDomWarn("More than one session cache file found, deleting all of them and creating new session cache");
                Array.ForEach(existingFiles, File.Delete);
                return;
            }

            var latestFile = existingFiles.FirstOrDefault();

            // With exactly one file, it is copied to today's path and the old one deleted; an
            // IOException from either step is logged and rethrown, so Initialize stops before
            // opening the database.
            if (!string.IsNullOrEmpty(latestFile))
            {
                Logger.LogInfo($"Copying existing cache file {latestFile} to new one {CacheFilePath}");
                try
                {
                    File.Copy(latestFile, CacheFilePath);
                    File.Delete(latestFile);
                }
                catch (IOException ex)
                {
                    Logger.LogDomError($"Could not rename session session cache file from {latestFile} to {CacheFilePath}. Error: {ex.Message}");
                    throw;
                }
            }
        }

        // Validate cache and schema data before use
        private void CreateSchemaWhenNew()
        {
            // If cache table does not already exist...
            if (!_sqliteUtil.IsTableExist(CacheTableName))
            {
                // If file is not new and is missing cache table, it is invalid
                if (_sqliteUtil.FileState != SQLiteFileState.Created)
                {
                    // An existing file without the Job table is rejected rather than repaired;
                    // only a file that SQLiteUtil has just created gets a schema.
                    var errorText = string.Format("Invalid data. Missing {0} table.", CacheTableName);
                    Logger.LogError(errorText);
                    throw new ApplicationException(errorText);
                }

                // Create our table if file is new
                CreateSchema();
            }
        }

        private void CreateSchema()
        {
            CheckConnection();

            RunSqLiteCommand(CreateCacheTableSql);
            RunSqLiteCommand(CreateStatusTableSql);
            // The validity flag starts at 0, so a new cache counts as invalid until
            // SetUncommittedAsCommitted runs.
            AddCacheStatusParameter(IsCacheValidStatusParameter, 0);

            IsNewCacheInstance = true;
        }

        private void PruneCache()
        {
            CheckConnection();

            RunSqLiteCommand(PruneCacheTableSql);
        }

        private void CheckConnection()
        {
            // Every command helper calls this, so a closed connection raises ApplicationException
            // before any SQL is sent.
            if (!_sqliteUtil.ValidConnection())
            {
                Logger.LogError("Database was already closed, probably being disposed.");
                throw new ApplicationException("Database was already closed, probably being disposed.");
            }
        }

        private bool CheckCacheIsValid()
        {
            using (var command = _sqliteUtil.CreateCommand())
            {
                command.CommandText = CheckCacheIsValidSql;
                using (var reader = command.ExecuteReader())
                {
                    return ((reader.Read()) && reader.GetString(0) == CacheTableName);
                }
            }
        }

        private void RunSqLiteCommand(string commandText)
        {
            CheckConnection();

            using (var command = _sqliteUtil.CreateCommand())
            {
                command.CommandText = commandText;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Each dictionary key is used as the parameter name, so keys must carry the @ prefix used
        /// in the SQL.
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
            var paramsDict = new Dictionary<string, object> {
                {"@parameter", parameterName},
                {"@value", value }
            };
            RunSqLiteCommandWithParams(InsertStatusParameterSql, paramsDict);
        }

        public void SetCacheStatusParameter(string parameterName, int value)
        {
            var paramsDict = new Dictionary<string, object> {
                {"@parameter", parameterName },
                {"@value", value }
            };
            // An UPDATE only: for a parameter that was never inserted, the call changes nothing.
            RunSqLiteCommandWithParams(UpdateStatusParameterSql, paramsDict);
        }

        private void SetUncommittedAsFailed()
        {
            var paramsDict = new Dictionary<string, object> {
                {"@old_state", (int)JobState.Uncommitted },
                {"@new_state", (int)JobState.Failed }
            };
            RunSqLiteCommandWithParams(SetUncommittedAsFailedSql, paramsDict);
        }
        #endregion

        #region Dispose

        public void Dispose()
        {
            // Closes the database only; map changes not yet written by UpdateDbCache are lost.
            _sqliteUtil.Dispose();
        }


        #endregion
    }
}
