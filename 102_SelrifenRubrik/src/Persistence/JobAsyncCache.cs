/*
 * Keeps job cache items in a SQLite file named after the day it was created, with an in-memory
 * concurrent dictionary in front that collects updates until they are flushed. Initialize must run
 * before any other member: it carries the previous cache file over to today's name, opens it, and
 * creates the Job and CacheStatus tables when they are missing. Unless the call is post-commit, it
 * also rebuilds an invalid cache, prunes old rows and marks stored incomplete jobs as failed.
 * AddOrUpdateCacheItem only touches memory, and UpdateDbCache writes the pending items in one
 * transaction before dropping them from memory. Reads check memory first, so an unflushed item
 * wins over its stored row.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Selrifen.Rubrik.Models;
using Selrifen.SQLite;

namespace Selrifen.Rubrik.Persistence
{
    /// <summary>
    /// This is a concurrent dictionary to avoid locking when writing/reading from multiple threads.
    /// </summary>
    internal class JobAsyncCache : IJobCache
    {
        private const string CacheTableName = "Job";
        private const string CacheStatusTableName = "CacheStatus";
        public static readonly string IsCacheValidStatusParameter = "IsCacheValid";
        /// <summary>
        /// PruneCache deletes rows whose inserted_date is more than this many days old.
        /// </summary>
        private const int PruneIntervalDays = 4;

        private SQLiteUtil _sqliteUtil;

        #region Query Strings

        /// <summary>
        /// Because name is the primary key, the INSERT OR REPLACE in UpdateDbCache overwrites the
        /// existing row for a job id instead of adding a second one.
        /// </summary>
        private readonly string CreateCacheTableSql = string.Format(
            "CREATE TABLE IF NOT EXISTS {0} (" +
            "   name               text primary key," +
            "   json_data        text," +
            "   state              integer," +
            "   inserted_date      integer);", CacheTableName);

        /// <summary>
        /// The status table has no key, so every AddCacheStatusParameter call adds another row
        /// rather than replacing one.
        /// </summary>
        private readonly string CreateStatusTableSql = string.Format(
            "CREATE TABLE IF NOT EXISTS {0} ( parameter       text,value           integer);", CacheStatusTableName);

        /// <summary>
        /// Being static readonly, this string and its cutoff date are built once, when the type is
        /// first used. The cutoff is PruneIntervalDays before that moment, not before each
        /// PruneCache call.
        /// </summary>
        private static readonly string PruneCacheTableSql = string.Format(
            "DELETE FROM {0} WHERE inserted_date < {1};",
            CacheTableName, SelrifenUtils.ToSelrifenDate(DateTime.UtcNow.AddDays(-1 * PruneIntervalDays)));

        private readonly string SelectIncompleteJobs = $"SELECT name, state, json_data FROM {CacheTableName} WHERE state = @parameter;";

        private readonly string SelectItemFromCacheTableSql = $"SELECT name, state, json_data FROM {CacheTableName} WHERE name = @parameter;";

        private readonly string InsertIntoCacheTableSql = string.Format(
            "INSERT OR REPLACE INTO {0} (name, state, inserted_date, json_data)  VALUES (@name, @state, @inserted_date, @json_data)", CacheTableName);

        private readonly string InsertStatusParameterSql = string.Format(
            "INSERT INTO {0} (parameter, value)  VALUES (@parameter, @value)", CacheStatusTableName);

        private readonly string UpdateStatusParameterSql = string.Format(
            "UPDATE {0}  SET value = @value  WHERE parameter = @parameter ", CacheStatusTableName);

        /// <summary>
        /// Returns a row only when the Job table exists and the first IsCacheValid status value
        /// equals 1. CreateSchema stores 0, so a fresh cache counts as invalid until
        /// SetCacheStatusParameter sets the flag to 1.
        /// </summary>
        private readonly string CheckCacheIsValidSql = string.Format(
           "SELECT name FROM sqlite_master WHERE type='table' AND name='{0}' " +
          " AND (Select value from {1} WHERE parameter = '{2}' limit 1) = 1", CacheTableName, CacheStatusTableName, IsCacheValidStatusParameter);

        private static readonly string SetUncommittedAsFailedSql = string.Format(
            "UPDATE {0} SET state = @new_state WHERE state = @old_state", CacheTableName);

        #endregion

        #region Private Data Members

        private const string CacheFileNamePrefix = "sessioncache";

        private const string CacheFileNameExt = ".db";

        /// <summary>
        /// Matches any file in the directory whose name starts with the prefix, whatever its
        /// extension.
        /// </summary>
        private readonly string CacheFileNameMask = CacheFileNamePrefix + "*";

        /// <summary>
        /// <see cref="JobCacheItem.Id"/> is the Key to maintain unique Id for jobs - this is considered when same Job collected in multiple syncs,
        /// in that case the job info is updated
        /// </summary>
        private ConcurrentDictionary<string, JobCacheItem> _itemsToPersist;

        private string _cacheDirectory;

        private string _cacheFileName;

        /// <summary>
        /// When true, Initialize skips the validity check, pruning and the incomplete-to-failed
        /// reset.
        /// </summary>
        private bool _isPostCommitCall;

        #endregion

        #region Public members

        /// <summary>
        /// Combines the directory with the day-stamped name and appends ".db".
        /// </summary>
        private string CacheFilePath => Path.Combine(_cacheDirectory, _cacheFileName) + CacheFileNameExt;

        #endregion

        public JobAsyncCache(string cacheDirectory,bool isPostCommitCall)
        {
            long dateSuffix =
                SelrifenUtils.ToSelrifenDate(DateTime.UtcNow); //Date is just put as a suffix for ready identification by user
            _cacheDirectory = cacheDirectory;
            // The name is fixed at construction, so an instance created before midnight keeps
            // using that day's file.
            _cacheFileName = $"{CacheFileNamePrefix}-{dateSuffix}";
            _isPostCommitCall = isPostCommitCall;
        }

        public override void Initialize()
        {
            // Must run before SQLiteUtil.Get, which opens today's day-stamped path. Opening first
            // would create an empty file and hold it open, so the copy would then fail on it.
            CopyCacheFile();

            _sqliteUtil = SQLiteUtil.Get(_cacheDirectory, _cacheFileName, OpenMode.CreateNewWhenEmpty);

            // Throws if the file already existed but lacks the Job table.
            CreateSchemaWhenNew();

            // This is true only when CreateSchema ran during this Initialize, so the checks below
            // apply only to a file carried over from an earlier run.
            if (!IsNewCacheInstance)
            {
                if(!_isPostCommitCall)
                {
                    // An invalid cache is thrown away. The connection is disposed before the file
                    // is deleted, then a fresh file and schema are created under the same name.
                    if(!CheckCacheIsValid())
                    {
                        _sqliteUtil.Dispose();
                        File.Delete(CacheFilePath);
                        _sqliteUtil = SQLiteUtil.Get(_cacheDirectory, _cacheFileName, OpenMode.CreateNewWhenEmpty);
                        CreateSchemaWhenNew();
                    }
                    PruneCache();
                    // Stored rows still marked Incomplete come from a run that ended before
                    // finishing them, so they become Failed. After this, stored incomplete rows
                    // can only come from flushes of the current run.
                    SetUncommittedAsFailed();
                }                
            }

            // Created last, so the pending set is empty after every Initialize.
            _itemsToPersist = new ConcurrentDictionary<string, JobCacheItem>();
        }

        public static JobAsyncCache GetInstance(string cacheDirectory, bool isPostCommitCall) =>
            new JobAsyncCache(cacheDirectory,isPostCommitCall);

        /// <summary>
        /// Set only by CreateSchema and never reset to false.
        /// </summary>
        public bool IsNewCacheInstance { get; private set; }

        /// <summary>
        /// The last write wins for each Id. Adding Id "A" and then a newer item with Id "A" leaves
        /// only the newer one pending.
        /// </summary>
        internal override void AddOrUpdateCacheItem(JobCacheItem cacheItem)
        {
            //If the Job is not being synced in current cycle update that earlier synced info 
            //with current info
            if (_itemsToPersist.ContainsKey(cacheItem.Id))
            {
                _itemsToPersist[cacheItem.Id] = cacheItem;
            }
            //This a new job, just add details to local and when flush datas are written to cache
            else
            {
                _itemsToPersist.TryAdd(cacheItem.Id, cacheItem);
            }
        }

        /// <summary>
        /// Memory items come first. A stored row is skipped whenever its name is a pending key,
        /// even if the pending item is no longer incomplete. For example, if job "A" is Incomplete
        /// in the table but Completed in memory, it is not returned.
        /// </summary>
        internal override List<JobCacheItem> GetIncompleteJobs()
        {
            List<JobCacheItem> jobsList = new List<JobCacheItem>();
            //add from memory
            _itemsToPersist.Where(item => item.Value.JobState == JobState.Incomplete).ForEach(item2 =>
            {
                jobsList.Add(item2.Value);
            });
            
            using (var command = _sqliteUtil.CreateCommand())
            {
                command.CommandText = SelectIncompleteJobs;
                // The state filter is bound from this literal rather than from the JobState enum.
                command.Parameters.Add(new SQLiteParameter("@parameter", (short)2));

                using (var result = command.ExecuteReader())
                {
                    if (result != null && result.HasRows)
                    {
                        while (result.Read())
                        {
                            string jobId = result.GetString(0);
                            //Skip if already got from local memory which will be the latest modified
                            if (_itemsToPersist.ContainsKey(jobId))
                            {
                                continue;
                            }
                            JobState jobState =
                                (JobState)result.GetInt32(1);
                            // json_data may be NULL in the table and is returned as a null
                            // JsonData.
                            string jsonData = result.IsDBNull(2)
                                ? null
                                : result.GetString(2);
                            jobsList.Add(new JobCacheItem()
                            {
                                Id = jobId,
                                JobState = jobState,
                                JsonData = jsonData
                            });
                        }
                    }
                }
            }
            return jobsList;
        }

        /// <summary>
        /// Writes the in-memory items over their rows by name; rows of earlier flushes are kept. An
        /// empty dictionary leaves the table untouched.
        /// </summary>
        internal override void UpdateDbCache()
        {
            try
            {
                // With nothing pending, no transaction is opened.
                if (_itemsToPersist.Count == 0)
                {
                    return;
                }

                // If no transaction could be started, nothing is written and every item stays
                // pending.
                if (this._sqliteUtil.BeginTransaction())
                {
                    try
                    {
                        // The snapshot fixes which items this flush writes. Items added from other
                        // threads during the loop are left for a later flush.
                        var pending = _itemsToPersist.ToArray();
                        using (var command = this._sqliteUtil.CreateCommand())
                        {
                            // Runs inside the transaction, so a failed insert rolls the earlier
                            // inserts back as well, and the previous rows survive.
                                   
                                if (_itemsToPersist.Keys.Count > 0)
                                {
                                    foreach (var pair in pending)
                                    {
                                        var item = pair.Key;
                                        command.Parameters.Clear();
                                        command.CommandText = InsertIntoCacheTableSql;
                                        command.Parameters.Add(new SQLiteParameter("@name", item));
                                        // This command is reused for every row and its parameters
                                        // are cleared and added by name on each pass, so the insert
                                        // binds the values for each key in turn.
                                        command.Parameters.Add(
                                            new SQLiteParameter("@json_data", pair.Value.JsonData));
                                        command.Parameters.Add(new SQLiteParameter("@state",
                                            (int)pair.Value.JobState));
                                        command.Parameters.Add(
                                            new SQLiteParameter("@inserted_date", DateTime.UtcNow.ToSelrifenDate()));
                                        command.ExecuteNonQuery();
                                    }
                                }
                            }

                        // Each snapshot pair is removed only if the dictionary still holds that
                        // same key and value. An item replaced by AddOrUpdateCacheItem after the
                        // snapshot therefore stays pending with its newer value.
                        _sqliteUtil.Commit();
                        //Clear after persisting so that if end up making duplicate entries nest time.
                        foreach (var pair in pending)
                        {
                            ((ICollection<KeyValuePair<string, JobCacheItem>>)_itemsToPersist).Remove(pair);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError("Error while updating In Progress Job cache", ex.Message);
                        // After a rollback nothing from this flush is kept in the table, and the
                        // items remain in memory.
                        _sqliteUtil.RollBackTransaction();
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the transaction, such as in BeginTransaction, so a
                // flush never throws to its caller.
                Logger.LogError("Error while updating In Progress Job cache", ex.Message);
            }
        }

        /// <summary>
        /// Carries an earlier session cache over to today's file name and deletes the old file. A
        /// failed copy throws, but failed deletions are only logged.
        /// </summary>
        private void CopyCacheFile()
        {
            if (!Directory.Exists(_cacheDirectory))
            {
                Directory.CreateDirectory(_cacheDirectory);
            }

            string[] allCacheFiles = Directory.GetFiles(_cacheDirectory, CacheFileNameMask);

            // The first file the directory listing returns is taken as the source. When that file
            // is already today's file, no copy is made.
            var latestCacheFile = allCacheFiles?.FirstOrDefault();
            if (!String.IsNullOrEmpty(latestCacheFile) &&
                String.Equals(Path.GetFullPath(latestCacheFile), Path.GetFullPath(CacheFilePath), StringComparison.OrdinalIgnoreCase))
            {
                latestCacheFile = null;
            }

            if (!String.IsNullOrEmpty(latestCacheFile))
            {
                Logger.LogInfo($"Copying existing cache file {latestCacheFile} to new one {CacheFilePath}");
                try
                {
                    // An existing file for today is overwritten. Any IOException is logged and
                    // rethrown, so Initialize fails.
                    File.Copy(latestCacheFile, CacheFilePath, true);
                }
                catch (IOException iox)
                {
                    Logger.LogDomError($"Could not rename session session cache file from {latestCacheFile} to {CacheFilePath}. Error: {iox.Message}");
                    throw;
                }
            }

            try
            {
                if (!String.IsNullOrEmpty(latestCacheFile))
                {
                    // The source is deleted only after the copy succeeded, since a failed copy
                    // rethrows before reaching here.
                    File.Delete(latestCacheFile);
                }

                // The list was read before the copy, so when it held several matching files, every
                // file in it is deleted. This can include a file already at today's path.
                if (allCacheFiles?.Count() > 1)
                {
                    Logger.LogWarn("More than one session cache file found, deleting all of them and creating new session cache");
                    Array.ForEach(allCacheFiles, File.Delete);
                }
            }
            catch (Exception ex)
            {
                Logger.LogWarn("Failed during deletetion of old cache. Ex: {0} - Stack: {1}", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// A missing table is created only if SQLite reports the file as newly created. An existing
        /// file without the table is treated as bad data and throws.
        /// </summary>
        private void CreateSchemaWhenNew()
        {
            if (!_sqliteUtil.IsTableExist(CacheTableName))
            {
                if (_sqliteUtil.FileState != SQLiteFileState.Created)
                {
                    string errorMessage = $"Invalid data. Missing {CacheTableName} table.";
                    Logger.LogError(errorMessage);
                    throw new ApplicationException(errorMessage);
                }
                CreateSchema();
            }
        }

        private void CreateSchema()
        {
            CheckConnection();
            RunSqLiteCommand(CreateCacheTableSql);
            RunSqLiteCommand(CreateStatusTableSql);
            // The validity flag starts at 0, so CheckCacheIsValid fails on this file until the
            // flag is set to 1.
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
                    // The query yields a row only when both conditions hold, so an empty result
                    // means invalid.
                    return reader.Read() && reader.GetString(0) == CacheTableName;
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
        /// Each dictionary key is used as the SQL parameter name, so keys must match the
        /// placeholders in commandText, "@" included.
        /// </summary>
        private void RunSqLiteCommandWithParams(string commandText, Dictionary<string, object> paramsDict)
        {
            CheckConnection();
            using (var command = _sqliteUtil.CreateCommand())
            {                
                command.CommandText = commandText;
                foreach (var paramKey in paramsDict.Keys)
                {
                    command.Parameters.Add(new SQLiteParameter(paramKey, paramsDict[paramKey]));
                }
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Inserts unconditionally, so calling it twice with the same name leaves two rows.
        /// </summary>
        private void AddCacheStatusParameter(string parameterName, int value)
        {
            var paramsDict = new Dictionary<string, object>
            {
                { "@parameter", parameterName },
                { "@value", value }
            };
            RunSqLiteCommandWithParams(InsertStatusParameterSql, paramsDict);
        }

        /// <summary>
        /// Only updates existing rows. A name never added through AddCacheStatusParameter changes
        /// nothing, and duplicate rows for one name all get the value.
        /// </summary>
        internal override void SetCacheStatusParameter(string parameterName, int value)
        {
            var paramsDict = new Dictionary<string, object>
            {
                { "@parameter", parameterName },
                { "@value", value }
            };
            RunSqLiteCommandWithParams(UpdateStatusParameterSql, paramsDict);
        }

        /// <summary>
        /// Set those uncommitted jobs_sync_session data that are not processed due to abrupt exit to Failed
        /// </summary>
        private void SetUncommittedAsFailed()
        {
            // Rewrites every Incomplete row in the table to Failed in one statement.
            var paramsDict = new Dictionary<string, object>
             {
                 {"@old_state",(int)JobState.Incomplete},
                 {"@new_state",(int)JobState.Failed},
             };
            RunSqLiteCommandWithParams(SetUncommittedAsFailedSql, paramsDict);
        }

        internal override object GetItem(string id)
        {
            try
            {
                // A pending in-memory item is returned before the table is consulted, because it
                // may be newer than its stored row.
                if (_itemsToPersist.ContainsKey(id))
                {
                    return _itemsToPersist[id];
                }
                using (var command = _sqliteUtil.CreateCommand())
                {
                    command.CommandText = SelectItemFromCacheTableSql;
                    command.Parameters.Add(new SQLiteParameter("@parameter", id));

                    using (var result = command.ExecuteReader())
                    {
                        // Only the first row is read. With name as primary key there is at most
                        // one.
                        if (result != null && result.HasRows && result?.Read() == true)
                        {
                            string jobId = result.GetString(0);
                            JobState jobState = (JobState)result.GetInt32(1);
                            string jsonData = result.IsDBNull(2)
                                ? null
                                : result.GetString(2);
                            return new JobCacheItem()
                            {
                                Id = jobId,
                                JobState = jobState,
                                JsonData = jsonData
                            };
                        }
                    }
                }
                

            }
            catch (Exception ex)
            {
                Logger.LogError("Error while getting and item  from sqlite id {0} - Ex {1} - Stack {2}", id, ex.Message, ex.StackTrace);
                // Errors are logged and a rollback is requested, and the method then returns null
                // as it does for an unknown id.
                _sqliteUtil.RollBackTransaction();
            }

            return null;
        }

        internal override void Flush()
        {
            UpdateDbCache();
            // UpdateDbCache clears the items only on success, so after a failed write they stay
            // pending for the next flush.
        }

        #region IDisposable Support

        /// <summary>
        /// Disposing and closing do the same thing.
        /// </summary>
        public override void Dispose()
        {
            Close();
        }

        public override void Close()
        {
            if (_sqliteUtil != null)
            {
                 _sqliteUtil.Dispose();
            }
           
            // Pending items not yet flushed are dropped here rather than written.
            _itemsToPersist.Clear();
        }
        #endregion
    }
}
