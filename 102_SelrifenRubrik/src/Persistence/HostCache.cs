/*
 * Keeps host cache items in a SQLite file in a given directory, with a concurrent in-memory copy
 * in front of it. Initialize must run first. It moves any earlier cachehost file to a new
 * timestamped name, opens it, creates or checks the CacheHost table, prunes old rows and loads
 * every row into memory. AddOrUpdateCacheItem then changes memory and marks the item as pending,
 * and UpdateDbCache writes all pending items in one transaction. Dispose closes the database and
 * empties both dictionaries without writing pending items.
 */
using Selrifen.ManagedAPI;
using Selrifen.Rubrik.Models;
using Selrifen.SQLite;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.IO;

namespace Selrifen.Rubrik.Persistence
{
    /// <summary>
    /// Instances come only from GetInstance, and the indexer, GetItems, AddOrUpdateCacheItem and
    /// UpdateDbCache rely on state that only Initialize sets.
    /// </summary>
    class HostCache : IDisposable
    {
        private const string CacheTableName = "CacheHost";
        /// <summary>
        /// Rows whose inserted_date is more than this many days before the cutoff moment are
        /// deleted by PruneCache.
        /// </summary>
        private const int PruneIntervalDays = 30;
        private SQLiteUtil _sqliteUtil;
        private const string CacheFileNamePrefix = "cachehost";
        private const string CacheFileNameExt = ".db";

        /// <summary>
        /// Built once when the type is first initialized, so the 30-day cutoff is measured from
        /// that moment and not from each PruneCache call; the date goes into the SQL as a literal
        /// from ToSelrifenDate.
        /// </summary>
        private static readonly string PruneCacheTableSql = $"DELETE FROM {CacheTableName} WHERE inserted_date < {DateTime.UtcNow.AddDays(-PruneIntervalDays).ToSelrifenDate()};";

        //In Memory
        private ConcurrentDictionary<string, HostCacheItem> _cacheItems;
        /// <summary>
        /// Subset of _cacheItems not yet written to the database; UpdateDbCache empties it only
        /// after a successful commit.
        /// </summary>
        private ConcurrentDictionary<string, HostCacheItem> _toPersistItems;
        private string _cacheDirectory;
        private string _cacheFileName;
        /// <summary>
        /// When true, Initialize skips the validity check and the pruning of an existing cache
        /// file.
        /// </summary>
        private bool _isPostCommitCall;

        /// <summary>
        /// Full path of this instance's file: the directory, then the prefix-timestamp name, then
        /// .db.
        /// </summary>
        private string CacheFilePath => Path.Combine(_cacheDirectory, _cacheFileName) + CacheFileNameExt;

        /// <summary>
        /// name is the primary key, so there is one row per item Id; inserted_date holds the
        /// ToSelrifenDate value that the prune statement compares.
        /// </summary>
        private readonly string CreateCacheTableSql = $"CREATE TABLE IF NOT EXISTS {CacheTableName} (    name               text primary key,   json_data        text,   inserted_date      integer);";
        private readonly string SelectFromCacheTableSql = $"SELECT name, json_data FROM {CacheTableName};";
        /// <summary>
        /// INSERT OR REPLACE overwrites the row with the same name, refreshing its json_data and
        /// inserted_date.
        /// </summary>
        private readonly string InsertIntoCacheTableSql = $"INSERT OR REPLACE INTO {CacheTableName} (name, inserted_date, json_data)  VALUES (@name, @inserted_date, @json_data)";
        /// <summary>
        /// Lists table names; CheckCacheIsValid reads only the first one returned.
        /// </summary>
        private readonly string CheckCacheIsValidSql = $"SELECT name FROM sqlite_master WHERE type='table'";

        /// <summary>
        /// In CopyCacheFile this matches every file starting with cachehost, whatever its timestamp
        /// or extension.
        /// </summary>
        private readonly string CacheFileNameMask = CacheFileNamePrefix + "*";
        private HostCache(string cacheDirectory, bool isPostCommitCall)
        {
            // Each instance gets a file name from the current UTC time, so Initialize copies the
            // earlier file onto this name instead of opening it under its old name.
            var currentTimestamp = DateTime.UtcNow.ToSelrifenDate().ToString();

            _cacheDirectory = cacheDirectory;
            _cacheFileName = CacheFileNamePrefix + "-" + currentTimestamp;
            _isPostCommitCall = isPostCommitCall;
        }

        /// <summary>
        /// Order matters: the old file must be copied before SQLiteUtil opens the new path, and the
        /// schema must exist before the check, the prune and the load.
        /// </summary>
        public void Initialize()
        {
            CopyCacheFile();

            _sqliteUtil = SQLiteUtil.Get(_cacheDirectory, _cacheFileName, OpenMode.CreateNewWhenEmpty);
            CreateSchemaWhenNew();

            // A freshly created file has nothing to check or prune, and a post-commit call keeps
            // the file as found.
            if (!IsNewCacheInstance && !_isPostCommitCall)
            {
                // If the first table listed is not CacheHost, the connection is closed before the
                // file is deleted. An empty file is then opened and given the schema, so all
                // earlier rows are dropped.
                if (!CheckCacheIsValid())
                {
                    _sqliteUtil.Dispose();
                    File.Delete(CacheFilePath);
                    _sqliteUtil = SQLiteUtil.Get(_cacheDirectory, _cacheFileName, OpenMode.CreateNewWhenEmpty);
                    CreateSchemaWhenNew();
                }

                PruneCache();
            }

            // name is the table's primary key, so Ids are unique and ToDictionary meets no
            // duplicates; nothing is pending right after loading.
            _cacheItems = new ConcurrentDictionary<string, HostCacheItem>(GetCacheFromDb().ToDictionary(it => it.Id));
            _toPersistItems = new ConcurrentDictionary<string, HostCacheItem>();
        }

        /// <summary>
        /// Only constructs the object; the caller must call Initialize before any other member.
        /// </summary>
        public static HostCache GetInstance(string cacheDirectory, bool isPostCommitCall)
        {
            return new HostCache(cacheDirectory, isPostCommitCall);
        }

        /// <summary>
        /// Set to true by CreateSchema, that is whenever the table had to be created, including
        /// after an invalid file was replaced.
        /// </summary>
        public bool IsNewCacheInstance { get; private set; }

        /// <summary>
        /// Returns null for an unknown session name instead of throwing.
        /// </summary>
        public HostCacheItem this[string sessionName]
        {
            get
            {
                if (!_cacheItems.ContainsKey(sessionName))
                    return null;

                return _cacheItems[sessionName];
            }
        }

        /// <summary>
        /// Stores the item in memory and marks it pending, replacing any earlier pending version
        /// with the same Id, so the next UpdateDbCache writes only the latest version.
        /// </summary>
        public void AddOrUpdateCacheItem(HostCacheItem cacheItem)
        {
            //Cache Item Dictionary always keeps record of all the items
            if (_cacheItems.ContainsKey(cacheItem.Id))
                _cacheItems[cacheItem.Id] = cacheItem;
            else
                _cacheItems.TryAdd(cacheItem.Id, cacheItem);

            //To persist Dictionary holds those records which need to be synced with DB
            if (_toPersistItems.ContainsKey(cacheItem.Id))
                _toPersistItems[cacheItem.Id] = cacheItem;
            else
                _toPersistItems.TryAdd(cacheItem.Id, cacheItem);
        }

        /// <summary>
        /// Returns a new list of the in-memory items, so callers can change the list without
        /// touching the cache; order follows the dictionary's enumeration.
        /// </summary>
        internal List<HostCacheItem> GetItems()
        {
            var items = new List<HostCacheItem>();
            foreach (var item in _cacheItems.Values)
            {
                items.Add(item);
            }

            return items;
        }

        /// <summary>
        /// Updates the cache held in database
        /// </summary>
        /// <returns></returns>
        public bool UpdateDbCache()
        {
            // With nothing pending there is nothing to write, and the call reports success.
            if (_toPersistItems.Count == 0)
                return true;

            // If no transaction can be started, nothing is written, pending items stay, and the
            // method still returns true.
            if (_sqliteUtil.BeginTransaction())
            {
                try
                {
                    using (SQLiteCommand cmd = _sqliteUtil.CreateCommand())
                    {
                        // Pending items replace their existing rows by name; other cached rows
                        // are kept.


                        if (_toPersistItems.Keys.Count > 0)
                        {

                            foreach (var key in _toPersistItems.Keys)
                            {
                                cmd.CommandText = InsertIntoCacheTableSql;
                                // Parameters are cleared on every pass, so each insert binds only
                                // its own values.
                                cmd.Parameters.Clear();
                                cmd.Parameters.Add(new SQLiteParameter("@name", key));
                                cmd.Parameters.Add(new SQLiteParameter("@json_data", _toPersistItems[key].JsonData));
                                // Each write stamps the current time, so pruning counts an item's
                                // age from its last write, not its first.
                                cmd.Parameters.Add(new SQLiteParameter("@inserted_date", DateTime.UtcNow.ToSelrifenDate()));
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }

                    _sqliteUtil.Commit();
                    // Cleared only after Commit succeeds; on failure the catch rolls back and
                    // rethrows, leaving every pending item for a later call.
                    _toPersistItems.Clear();
                }
                catch (Exception e)
                {
                    Logger.LogError("Error while updating In Progress Job cache", e.Message);
                    _sqliteUtil.RollBackTransaction();
                    throw;
                }
            }
            return true;
        }

        /// <summary>
        /// Get Cache items from selrifen Cache DB
        /// </summary>
        /// <returns></returns>
        private List<HostCacheItem> GetCacheFromDb()
        {
            var items = new List<HostCacheItem>();

            using (SQLiteCommand cmd = _sqliteUtil.CreateCommand())
            {
                cmd.CommandText = SelectFromCacheTableSql;
                using (SQLiteDataReader dr = cmd.ExecuteReader())
                {
                    if (dr != null && dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            var id = dr.GetString(0);
                            // A NULL json_data column becomes a null JsonData instead of throwing
                            // in GetString.
                            var JsonData = dr.IsDBNull(1) ? null : dr.GetString(1);

                            items.Add(new HostCacheItem()
                            {
                                Id = id,
                                JsonData = JsonData,
                            });
                        }
                    }
                }
            }

            return items;
        }


        /// <summary>
        /// Check if cache file exists in the cache directory; If exists copies the content to new cache with generated name
        /// </summary>
        private void CopyCacheFile()
        {
            // Creating the directory here lets GetFiles and the later SQLite open work on a first
            // run.
            if (!Directory.Exists(_cacheDirectory))
                Directory.CreateDirectory(_cacheDirectory);

            //There should not be more then 1 cache file, new or old
            var cachePaths = Directory.GetFiles(_cacheDirectory, CacheFileNameMask);

            // Only the first match is carried over; which file that is depends on the order
            // GetFiles returns.
            var cachePath = cachePaths != null ? cachePaths.FirstOrDefault() : default;
            if (!string.IsNullOrEmpty(cachePath))
            {
                Logger.LogInfo($"Copying existing cache file {cachePath} to new one {CacheFilePath}");

                try
                {
                    // File.Copy does not overwrite, so an existing file at the new path raises
                    // IOException, which is logged and rethrown and stops Initialize.
                    File.Copy(cachePath, CacheFilePath);
                }
                catch (IOException e)
                {
                    Logger.LogDomError($"Could not rename session session cache file from {cachePath} to {CacheFilePath}. Error: {e.Message}");
                    throw;
                }
            }

            try
            {
                // The source is removed after the copy, so only the new timestamped file holds the
                // data.
                if (!string.IsNullOrEmpty(cachePath))
                    File.Delete(cachePath);

                // When there were several matches, every file listed before the copy is deleted;
                // the new copy was not in that list, and File.Delete does not throw for the first
                // file that was already removed.
                if (cachePaths.Count() > 1)
                {
                    Logger.LogInfo($"More than one session cache file found, deleting all of them and creating new session cache");
                    Array.ForEach(cachePaths, File.Delete);
                }
            }
            catch (Exception ex)
            {
                // Deletion failures are only logged, so leftover files can be found again on the
                // next run.
                Logger.LogInfo("Could not delete old cache files. Ex.: {0} Stack: {1}", ex.Message, ex.StackTrace);
                // Non-fatal error => do not rethrow
            }
        }

        /// <summary>
        /// Creates the cache when file is new. However, if there's a preexistent file without the cache schema, throws an error.
        /// </summary>
        private void CreateSchemaWhenNew()
        {
            // An existing file without the table is rejected with ApplicationException, while a
            // file that SQLiteUtil has just created gets the schema.
            if (!_sqliteUtil.IsTableExist(CacheTableName))
            {
                if (_sqliteUtil.FileState != SQLiteFileState.Created)
                {
                    var message = $"Invalid data. Missing {CacheTableName} table.";
                    Logger.LogError(message);
                    throw new ApplicationException(message);
                }

                CreateSchema();
            }
        }

        /// <summary>
        /// Create the cache table in the db.
        /// </summary>
        private void CreateSchema()
        {
            CheckConnection();
            RunSqLiteCommand(CreateCacheTableSql);
            IsNewCacheInstance = true;
        }

        /// <summary>
        /// Uses the fixed cutoff built into PruneCacheTableSql.
        /// </summary>
        private void PruneCache()
        {
            CheckConnection();
            RunSqLiteCommand(PruneCacheTableSql);
        }

        private void CheckConnection()
        {
            // Every statement helper calls this first, so a connection that ValidConnection
            // rejects fails with ApplicationException before any SQL runs.
            if (!_sqliteUtil.ValidConnection())
            {
                Logger.LogError("Database was already closed, probably being disposed.");
                throw new ApplicationException("Database was already closed, probably being disposed.");
            }
        }

        /// <summary>
        /// Checks that the first table in the cache file is the cache table
        /// </summary>
        /// <returns>True when the cache file holds the cache table</returns>
        private bool CheckCacheIsValid()
        {
            using (SQLiteCommand cmd = _sqliteUtil.CreateCommand())
            {
                cmd.CommandText = CheckCacheIsValidSql;
                using (SQLiteDataReader dr = cmd.ExecuteReader())
                {
                    // Returns false for a database with no tables. Only the first table name
                    // listed is compared, so a file whose first listed table is another one also
                    // counts as invalid.
                    return dr.Read() && dr.GetString(0) == CacheTableName;
                }
            }
        }

        /// <summary>
        /// Runs the given command against the cache db
        /// </summary>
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
        /// Runs the given command with parameters against the cache db
        /// </summary>
        private void RunSqLiteCommandWithParams(string commandText, Dictionary<string, object> paramsDict)
        {
            // Each dictionary key is used as a parameter name, so keys must match the placeholders
            // in commandText, such as @name.
            CheckConnection();

            using (SQLiteCommand cmd = _sqliteUtil.CreateCommand())
            {
                cmd.CommandText = commandText;
                foreach (string key in paramsDict.Keys)
                {
                    cmd.Parameters.Add(new SQLiteParameter(key, paramsDict[key]));
                }
                cmd.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            // Pending items are not written here; call UpdateDbCache first to keep them.
            _sqliteUtil.Dispose();
            _cacheItems.Clear();
            _toPersistItems.Clear();
        }
    }
}
