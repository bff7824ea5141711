/*
 * Keeps a per-directory SQLite record of session names and their states, loaded into a concurrent
 * in-memory dictionary and saved back as a whole. A caller gets an instance from GetInstance, must
 * call Initialize before anything else, then reads and changes items through the indexer and
 * AddOrUpdateCacheItem, and persists them with UpdateDbCache. Initialize moves any single existing
 * cache file to a new timestamped name and opens or creates the database. On a normal start it
 * then discards the file if the IsCacheValid flag is not 1, prunes old rows and marks uncommitted
 * sessions failed. SetUncommittedAsCommitted sets that flag to 1, which lets the next start keep
 * the file.
 */
using Selrifen.SQLite;
using Selrifen.ManagedAPI;
using DataProtector.BackupCollection;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;

namespace DataProtector.BackupCollection
{
    /// <summary>
    /// The private constructor only sets names, so every database operation depends on Initialize
    /// having run first.
    /// </summary>
    class SessionCache : IDisposable
    {
        /// <summary>
        /// Key of the CacheStatus row whose value is 0 after schema creation and 1 after
        /// SetUncommittedAsCommitted; it is public so callers can pass it to
        /// SetCacheStatusParameter.
        /// </summary>
        public static readonly string IsCacheValidStatusParameter = "IsCacheValid";

        #region Sql
        private const string CacheTableName = "Session";
        private const string CacheStatusTableName = "CacheStatus";

        /// <summary>
        /// The name column is the primary key, so the table rejects a second row with the same
        /// session name and the dictionary built from it in Initialize does not meet duplicate
        /// keys.
        /// </summary>
        private readonly string CreateCacheTableSql = $@"CREATE TABLE IF NOT EXISTS {CacheTableName} ( name               text primary key,state              integer,inserted_date      integer);";
        private readonly string CreateStatusTableSql = $@"CREATE TABLE IF NOT EXISTS {CacheStatusTableName} ( parameter       text,value           integer);";
        private readonly string SelectFromCacheTableSql = $@"SELECT name, state FROM {CacheTableName};";
        private readonly string InsertIntoCacheTableSql = $"INSERT INTO {CacheTableName} (name, state, inserted_date) " + 
            " VALUES (@name, @state, @inserted_date)";
        private static readonly string DeleteCacheTableSql = $"DELETE FROM {CacheTableName};";
        private readonly string InsertStatusParameterSql = $"INSERT INTO {CacheStatusTableName} (parameter, value) " + 
            " VALUES (@parameter, @value)";
        private readonly string UpdateStatusParameterSql = $"UPDATE {CacheStatusTableName} " + 
            " SET value = @value " +
            " WHERE parameter = @parameter ";
        /// <summary>
        /// Yields one row holding the Session table name only when that table exists and the first
        /// IsCacheValid row in CacheStatus has value 1; no row means the cache is treated as
        /// invalid.
        /// </summary>
        private readonly string CheckCacheIsValidSql = $"SELECT name FROM sqlite_master WHERE type='table' AND name='{CacheTableName}' AND (Select value from {CacheStatusTableName} WHERE parameter = '{IsCacheValidStatusParameter}' limit 1) = 1";
        #endregion

        #region Cache file names
        private const int PruneIntervalDays = 4;
        /// <summary>
        /// The cutoff is built into the text when the class's static fields are initialized, so it
        /// is fixed at that moment minus PruneIntervalDays (4 days), and rows inserted before it
        /// are deleted.
        /// </summary>
        private static readonly string PruneCacheTableSql =
            $"DELETE FROM {CacheTableName} " +
            $"WHERE inserted_date < {DateTime.UtcNow.AddDays(-PruneIntervalDays).ToSelrifenDate()};";

        private const string CacheFileNamePrefix = "sessioncache";
        private readonly string CacheFileNameMask = CacheFileNamePrefix + "*";
        private const string CacheFileNameExt = ".db";

        /// <summary>
        /// Both state-change statements share the same text; the old and new states come from
        /// parameters bound by SetUncommittedAsFailed and SetUncommittedAsCommitted.
        /// </summary>
        private static readonly string SetUncommittedAsFailedSql =
                $@"UPDATE {CacheTableName} SET state = @new_state WHERE state = @old_state";

        private static readonly string SetUncommittedAsCommittedSql =
                $@"UPDATE {CacheTableName} SET state = @new_state WHERE state = @old_state";

        private SQLiteUtil _sqliteUtil;
        #endregion

        #region Cache Props and methods
        /// <summary>
        /// In-memory view keyed by SessionName; it is null until Initialize loads it from the
        /// database.
        /// </summary>
        private ConcurrentDictionary<string, SessionCacheItem> _cacheItems;

        private string _cacheDirectory;
        private string _cacheFileName;

        /// <summary>
        /// When true, Initialize skips the validity check, the pruning and the marking of
        /// uncommitted sessions as failed, and only opens and loads the cache.
        /// </summary>
        private bool _isPostCommitCall;

        private string CacheFilePath
        {
            get { return Path.Combine(_cacheDirectory, _cacheFileName) + CacheFileNameExt; }
        }

        /// <summary>
        /// The file name gets a suffix from the current UTC time, so each instance targets a new
        /// name built from "sessioncache", "-", that value, and ".db" added by CacheFilePath.
        /// </summary>
        private SessionCache(string cacheDirectory, bool isPostCommitCall)
        {
            string now = DateTime.UtcNow.ToSelrifenDate().ToString();

            _cacheDirectory = cacheDirectory;
            _cacheFileName = CacheFileNamePrefix + "-" + now;

            _isPostCommitCall = isPostCommitCall;
        }

        public void Initialize()
        {
            // Must run before opening, since it moves an older cache file onto CacheFilePath, the
            // file that SQLiteUtil.Get then opens.
            CopyCacheFile();

            this._sqliteUtil = SQLiteUtil.Get(_cacheDirectory, _cacheFileName,OpenMode.CreateNewWhenEmpty);
            CreateSchemaWhenNew();

            // Only a reused file on a normal start is checked; a freshly created schema has its
            // flag at 0 and would fail the check.
            if (!IsNewCacheInstance && !_isPostCommitCall)
            {
                // An invalid file is closed before deletion, then a new one is opened and given a
                // new schema, which sets IsNewCacheInstance.
                if (!CheckCacheIsValid())
                {
                    _sqliteUtil.Dispose();
                    File.Delete(CacheFilePath);

                    this._sqliteUtil = SQLiteUtil.Get(_cacheDirectory, _cacheFileName,OpenMode.CreateNewWhenEmpty);
                    CreateSchemaWhenNew();
                }

                // Pruning and failing uncommitted rows still run after a rebuild, against the
                // empty tables.
                PruneCache();
                SetUncommittedAsFailed();
            }

            // Loads after any pruning and state changes, so the dictionary reflects the rows as
            // they now stand.
            _cacheItems = new ConcurrentDictionary<string, SessionCacheItem>(GetCacheFromDb().ToDictionary(it => it.SessionName));
        }


        /// <summary>
        /// Returns an uninitialized instance; Initialize is a separate call.
        /// </summary>
        public static SessionCache GetInstance(string cacheDirectory, bool isPostCommitCall)
        {
            return new SessionCache(cacheDirectory, isPostCommitCall);
        }

        /// <summary>
        /// Set only by CreateSchema, so once a schema has been created in this instance it stays
        /// true.
        /// </summary>
        public bool IsNewCacheInstance { get; private set; } = false;

        /// <summary>
        /// Returns null for a session name that is not in the cache rather than throwing.
        /// </summary>
        public SessionCacheItem this[string sessionName]
        {
            get
            {
                if (!_cacheItems.ContainsKey(sessionName))
                {
                    return null;
                }
                else
                {
                    return _cacheItems[sessionName];
                }
            }
        }

        /// <summary>
        /// Changes only the database rows, not the items in memory; an UpdateDbCache call made
        /// afterwards rewrites the rows from the dictionary.
        /// </summary>
        public void SetUncommittedAsCommitted()
        {
            var parameters = new Dictionary<string, object>
            {
                { "@old_state", SessionState.Uncommitted },
                { "@new_state", SessionState.Committed }
            };

            // Runs before the flag update, so the flag turns to 1 only after the state update
            // finished without throwing.
            RunSqLiteCommandWithParams(SetUncommittedAsCommittedSql, parameters);
            /* After every session committed or failed - set IsCacheValid to 1 */
            SetCacheStatusParameter(IsCacheValidStatusParameter, 1);
        }

        /// <summary>
        /// Replaces the stored item for an existing name and otherwise adds it; nothing reaches the
        /// database until UpdateDbCache.
        /// </summary>
        public void AddOrUpdateCacheItem(SessionCacheItem cacheItem)
        {
            if (_cacheItems.ContainsKey(cacheItem.SessionName))
            {
                _cacheItems[cacheItem.SessionName] = cacheItem;
                return;
            }

            _cacheItems.TryAdd(cacheItem.SessionName, cacheItem);

        }

        #region TestHelpers
        /// <summary>
        /// Returns a new list of the current values, so callers may change the list without
        /// touching the dictionary.
        /// </summary>
        internal List<SessionCacheItem> GetItems()
        {
            var cacheItemList = new List<SessionCacheItem>();

            foreach(var cacheItem in _cacheItems.Values)
            {
                cacheItemList.Add(cacheItem);
            }

            return cacheItemList;
        }
        #endregion
        /// <summary>
        /// Replaces the whole Session table with the dictionary's contents inside one transaction:
        /// delete all rows, insert one row per key, then commit.
        /// </summary>
        public bool UpdateDbCache()
        {
            if (_sqliteUtil.BeginTransaction())
            {
                try
                {
                    using (SQLiteCommand cmd = _sqliteUtil.CreateCommand())
                    {
                        // Clear cache, don't need it anymore
                        cmd.CommandText = DeleteCacheTableSql;
                        cmd.ExecuteNonQuery();

                        // Copy job states to DB cache
                        if (_cacheItems.Keys.Count > 0)
                        {
                            foreach (var committedJobName in _cacheItems.Keys)
                            {
                                cmd.CommandText = InsertIntoCacheTableSql;
                                cmd.Parameters.Clear();
                                cmd.Parameters.Add(new SQLiteParameter("@name", committedJobName));
                                cmd.Parameters.Add(new SQLiteParameter("@state", (int)_cacheItems[committedJobName].SessionState));
                                // Every saved row gets the current time, so a session survives
                                // pruning as long as the cache is saved again within the prune
                                // interval.
                                cmd.Parameters.Add(new SQLiteParameter("@inserted_date", DateTime.UtcNow.ToSelrifenDate()));

                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                    // Commits only after every insert succeeded; any failure is logged, rolled
                    // back so the previous rows remain, and rethrown.
                    _sqliteUtil.Commit();
                }
                catch (Exception ex)
                {
                    Logger.LogError("Error while updating In Progress Job cache", ex.Message);
                    _sqliteUtil.RollBackTransaction();
                    throw;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads every row, turning the integer state back into SessionState; an empty table gives
        /// an empty list.
        /// </summary>
        private List<SessionCacheItem> GetCacheFromDb()
        {
            List<SessionCacheItem> cacheItems = new List<SessionCacheItem>();

            using (SQLiteCommand cmd = _sqliteUtil.CreateCommand())
            {
                cmd.CommandText = SelectFromCacheTableSql;

                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    if (reader != null && reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            var sessionName = reader.GetString(0);
                            var sessionState = (SessionState)reader.GetInt32(1);

                            cacheItems.Add(new SessionCacheItem()
                            {
                                SessionName = sessionName,
                                SessionState = sessionState
                            });
                        }
                    }
                }
            }
            return cacheItems;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Leaves at most one cache file for Initialize: with several matching files it deletes
        /// them all and returns, with one it copies it to the new timestamped path and deletes the
        /// original, and with none it does nothing.
        /// </summary>
        private void CopyCacheFile()
        {
            // ensure session cache directory exists
            if (!Directory.Exists(_cacheDirectory))
            {
                Directory.CreateDirectory(_cacheDirectory);
            }

            // get a list of all session caches matching the mask
            var files = Directory.GetFiles(_cacheDirectory, CacheFileNameMask);

            // if there's more than one, probably stale, delete all
            if (files.Count() > 1)
            {
                Logger.LogDomWarn("More than one session cache file found, deleting all of them and creating new session cache");
                Array.ForEach(files, File.Delete);
                return;
            }

            var cacheFile = files.FirstOrDefault();
            if (!string.IsNullOrEmpty(cacheFile))
            {
                Logger.LogInfo($"Copying existing cache file {cacheFile} to new one {CacheFilePath}");
                try
                {
                    // shift the cache file 
                    // - avoid IO errors if the activity log import has the session cache open
                    File.Copy(cacheFile, CacheFilePath);
                    File.Delete(cacheFile);
                }
                catch (IOException ex)
                {
                    Logger.LogDomError($"Could not rename session session cache file from {cacheFile} to {CacheFilePath}");
                    Logger.LogError("CopyCacheFile Exception: " + ex.Message);
                    throw;
                }
            }

        }

        /// <summary>
        /// A missing Session table is accepted only when SQLiteUtil reports the file as just
        /// created; an existing file lacking the table raises ApplicationException.
        /// </summary>
        private void CreateSchemaWhenNew()
        {
            if (!_sqliteUtil.IsTableExist(CacheTableName))
            {
                if (_sqliteUtil.FileState != SQLiteFileState.Created)
                {
                    string method = $"Invalid data. Missing {CacheTableName} table.";
                    Logger.LogError(method);
                    throw new ApplicationException(method);
                }
                CreateSchema();
            }
        }
        private void CreateSchema()
        {
            CheckConnection();

            RunSqLiteCommand(CreateCacheTableSql);
            RunSqLiteCommand(CreateStatusTableSql);
            // Starts the validity flag at 0, so a cache that never reaches
            // SetUncommittedAsCommitted is discarded on the next normal start.
            AddCacheStatusParameter(IsCacheValidStatusParameter, 0);

            IsNewCacheInstance = true;
        }

        private void PruneCache()
        {
            CheckConnection();

            RunSqLiteCommand(PruneCacheTableSql);
        }

        /// <summary>
        /// Guards each command helper by throwing ApplicationException when SQLiteUtil reports the
        /// connection as not valid.
        /// </summary>
        private void CheckConnection()
        {
            if (!_sqliteUtil.ValidConnection())
            {
                Logger.LogError($"Database was already closed, probably being disposed.");
                throw new ApplicationException($"Database was already closed, probably being disposed.");
            }
        }

        /// <summary>
        /// True only when the query returns a row whose first column equals the Session table name.
        /// </summary>
        private bool CheckCacheIsValid()
        {
            using (SQLiteCommand cmd = _sqliteUtil.CreateCommand())
            {
                cmd.CommandText = CheckCacheIsValidSql;

                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    return reader.Read() && reader.GetString(0) == CacheTableName;
                }
            }
        }

        private void RunSqLiteCommand(string commandText)
        {
            CheckConnection();

            using (SQLiteCommand cmd = _sqliteUtil.CreateCommand())
            {
                cmd.CommandText = commandText;
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Binds each dictionary entry as a named parameter, with keys that include the @ prefix,
        /// then runs the statement without reading results.
        /// </summary>
        private void RunSqLiteCommandWithParams(string commandText, Dictionary<string, object> paramsDict)
        {
            CheckConnection();

            using (SQLiteCommand cmd = _sqliteUtil.CreateCommand())
            {
                cmd.CommandText = commandText;
                foreach (var paramKey in paramsDict.Keys)
                {
                    cmd.Parameters.Add(new SQLiteParameter(paramKey, paramsDict[paramKey]));
                }

                cmd.ExecuteNonQuery();
            }
        }

        private void AddCacheStatusParameter(string parameterName, int value)
        {
            var parameters = new Dictionary<string, object>
            {
                { "@parameter", parameterName },
                { "@value", value }
            };

            RunSqLiteCommandWithParams(InsertStatusParameterSql, parameters);
        }

        /// <summary>
        /// Updates the value of every CacheStatus row with that parameter name; if no such row
        /// exists nothing changes.
        /// </summary>
        public void SetCacheStatusParameter(string parameterName, int value)
        {
            var parameters = new Dictionary<string, object>
            {
                { "@parameter", parameterName },
                { "@value", value }
            };

            RunSqLiteCommandWithParams(UpdateStatusParameterSql, parameters);
        }


        /// <summary>
        /// Runs on a normal start so sessions left uncommitted by an earlier run are recorded as
        /// failed instead of staying uncommitted.
        /// </summary>
        private void SetUncommittedAsFailed()
        {
            var parameters = new Dictionary<string, object>
            {
                { "@old_state", SessionState.Uncommitted },
                { "@new_state", SessionState.Failed }
            };

            RunSqLiteCommandWithParams(SetUncommittedAsFailedSql, parameters);
        }
        #endregion

        #region IDisposable Support
        /// <summary>
        /// Closes the database through SQLiteUtil; in-memory items are not saved here, so
        /// UpdateDbCache must run first to keep changes.
        /// </summary>
        public void Dispose()
        {
            _sqliteUtil.Dispose();
        }
        #endregion
    }
}
