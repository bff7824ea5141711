/*
 * Opens or creates a SQLite cache file in a given directory and guards it with a version table
 * that UpdateVersion keeps at one row. The factory checks the plugin name, version, server and
 * label, then opens the file. An existing file is checked against the stored plugin name and
 * version and rejected with an ApplicationException if they do not match. A new file gets the
 * table and a fresh version row. The open connection is exposed through SQLite so other cache code
 * can use it.
 */
using Selrifen.ManagedAPI;
using Selrifen.SQLite;
using System;
using System.Data.SQLite;

namespace BackupExec
{
    internal class BackupExecCacheChecker
    {
        private static readonly string TableName = "cacheVersion";

        /// <summary>
        /// The key (plugin, version) allows several rows, but UpdateVersion deletes every row
        /// before inserting, so normally only one exists.
        /// </summary>
        private static readonly string CreateTable =
          String.Format("CREATE TABLE IF NOT EXISTS {0} ( plugin      TEXT, " +
                        "version     INTEGER, server      TEXT, startTime   DATETIME, " +
                        "endTime     DATETIME, PRIMARY KEY (plugin, version));",
            TableName);

        /// <summary>
        /// Times are stored as "u" format text (universal sortable), so text order in this sort
        /// follows time order and the newest write wins.
        /// </summary>
        private static readonly string VersionInfoSql =
          String.Format("SELECT plugin, version, server, startTime, endTime FROM {0} " +
                        "order by endTime DESC LIMIT 1;",
            TableName);

        private static readonly string DeleteVersionSql =
          String.Format("DELETE FROM {0};", TableName);

        /// <summary>
        /// Values are bound as named parameters, so plugin and server names go in as data and are
        /// never spliced into the SQL text.
        /// </summary>
        private static readonly string InsertVersionSql =
          String.Format("INSERT INTO {0} (plugin,  version,  server,  startTime,  endTime) " +
                        " VALUES (@plugin, @version, @server, @startTime, @endTime)",
            TableName);

        /// <summary>
        /// Every call builds a new checker and opens the cache again; there is no shared instance.
        /// </summary>
        public static BackupExecCacheChecker GetInstance(string cacheDirectory, string plugIn, int? version, string serverName, string label)
        {
            return new BackupExecCacheChecker(cacheDirectory, plugIn, version, serverName, label);
        }

        private BackupExecCacheChecker(string cacheDirectory, string plugIn, int? version, string serverName, string label)
        {
            // Arguments are validated before any file is touched, so bad input throws without
            // creating a cache file.
            Initialize(plugIn, version, serverName, label);
            SQLite = SQLiteUtil.Get(cacheDirectory, OpenMode.CreateNewWhenEmpty);
            if (SQLite == null)
            {
                Logger.LogError("Failed to create SQLite conection.");
                throw new ApplicationException("Failed to create SQLite conection.");
            }
            // Opened means the file already existed, so its contents must be checked. Otherwise
            // the file is new and gets the schema plus this instance's version row.
            if (SQLite.FileState == SQLiteFileState.Opened)
                CheckCompatibility(); // Check existing cache file compatibility
            else
            {
                CreateSchema();
                // Add newly created Cache version
                UpdateVersion();
            }
        }

        public SQLiteUtil SQLite { get; private set; }
        private DateTime StartTime { get; set; }
        private string PlugInName { get; set; }
        private int CacheVersion { get; set; }
        private string ServerName { get; set; }
        private string BuildLabel { get; set; }

        /// <summary>
        /// Rejects null or whitespace names, server and label, and versions below 1. StartTime is
        /// taken here and later written as the cache's start time.
        /// </summary>
        private void Initialize(string plugin, int? version, string serverName, string label)
        {
            if (String.IsNullOrWhiteSpace(plugin))
            {
                Logger.LogError("Invalid parameter pluginName is null or empty.");
                throw new ArgumentException("Invalid parameter pluginName is null or empty.");
            }

            if (version == null || version < 1)
            {
                Logger.LogError("Invalid parameter version is null or < 1.");
                throw new ArgumentException("Invalid parameter version is null or < 1.");
            }

            if (String.IsNullOrWhiteSpace(serverName))
            {
                Logger.LogError("Invalid parameter buildLabel is null or empty.");
                throw new ArgumentException("Invalid parameter buildLabel is null or empty.");
            }

            if (String.IsNullOrWhiteSpace(label))
            {
                Logger.LogError("Invalid parameter buildLabel is null or empty.");
                throw new ArgumentException("Invalid parameter buildLabel is null or empty.");
            }

            StartTime = DateTime.Now;
            PlugInName = plugin;
            CacheVersion = version.Value;
            ServerName = serverName;
            BuildLabel = label;
        }

        private void CreateSchema()
        {
            // Throws ApplicationException if the connection is no longer valid, instead of letting
            // CREATE fail on a closed handle.
            CheckConnection();

            using (var dbCommand = SQLite.CreateCommand())
            {
                dbCommand.CommandText = CreateTable;
                dbCommand.ExecuteNonQuery();
            }
        }

        private void CheckConnection()
        {
            if (!SQLite.ValidConnection())
            {
                Logger.LogError("Database was already closed, probably being disposed.");
                throw new ApplicationException("Database was already closed, probably being disposed.");
            }
        }

        /// <summary>
        /// If the version table is missing, a file opened with plain Open mode is rejected; in
        /// other modes the table is created and the method returns without a version check. If the
        /// table exists but has no row, or the row does not match, the method throws.
        /// </summary>
        private void CheckCompatibility()
        {
            string message = null;
            if (!SQLite.IsTableExist(TableName))
            {
                if (SQLite.OpenMode == OpenMode.Open)
                {
                    message = "Invalid data. Missing version table.";
                    Logger.LogError(message);
                    throw new ApplicationException("Invalid data. Missing version table.");
                }
                CreateSchema();
                return;
            }

            var cacheVersion = GetCacheVersion();
            if (cacheVersion == null)
            {
                message = "Invalid data. Missing version information.";
                Logger.LogError(message);
                throw new ApplicationException("Invalid data. Missing version information.");
            }

            if (!CompatibileVersion(cacheVersion, out message))
            {
                Logger.LogError(message);
                throw new ApplicationException(message);
            }
        }

        /// <summary>
        /// The names must match exactly under a case-sensitive comparison. A stored version above
        /// this instance's fails: stored 3 with this 2 fails, while stored 3 with this 4 passes.
        /// The message states what this instance supports.
        /// </summary>
        private bool CompatibileVersion(BackupExecCacheVersion cacheVersion, out string message)
        {
            message = null;
            // inform if cache file is not compitable
            if (cacheVersion == null ||
                String.Compare(PlugInName, cacheVersion.PlugInName) != 0 ||
                CacheVersion < cacheVersion.Version)
            {
                message = String.Format("Cache file is not compitable. Supported plugin:{0} with version:{1} or higher",
                  PlugInName, CacheVersion.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads only the first row of the newest-first query. Returns null when the table is
        /// empty, which CheckCompatibility treats as invalid data.
        /// </summary>
        private BackupExecCacheVersion GetCacheVersion()
        {
            BackupExecCacheVersion cacheVersion = null;
            using (var dbCommand = SQLite.CreateCommand())
            {
                dbCommand.CommandText = VersionInfoSql;
                using (var dataReader = dbCommand.ExecuteReader())
                {
                    if (dataReader != null && dataReader.HasRows)
                    {
                        dataReader.Read();
                        var plugin = dataReader.GetString(0);
                        var version = dataReader.GetInt32(1);
                        cacheVersion = new BackupExecCacheVersion(plugin, version);
                    }
                }
            }
            return cacheVersion;
        }

        /// <summary>
        /// Deletes and then inserts on one command without a transaction. A failure after the
        /// delete can leave the table empty, and a later open of this file then fails the version
        /// check. Errors are logged and rethrown, so true means success.
        /// </summary>
        public bool UpdateVersion()
        {
            try
            {
                using (var dbCommand = SQLite.CreateCommand())
                {
                    dbCommand.CommandText = DeleteVersionSql;
                    dbCommand.ExecuteNonQuery();

                    dbCommand.CommandText = InsertVersionSql;
                    dbCommand.Parameters.Add(new SQLiteParameter("@plugin", PlugInName));
                    dbCommand.Parameters.Add(new SQLiteParameter("@version", CacheVersion));
                    dbCommand.Parameters.Add(new SQLiteParameter("@server", ServerName));
                    // Start is when this checker was built, and end is when this call runs; both
                    // are converted to UTC first.
                    dbCommand.Parameters.Add(new SQLiteParameter("@startTime", StartTime.ToUniversalTime().ToString("u")));
                    dbCommand.Parameters.Add(new SQLiteParameter("@endTime", DateTime.Now.ToUniversalTime().ToString("u")));
                    dbCommand.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                Logger.LogError("Error while updating cache version", e.Message);
                throw;
            }
            return true;
        }
    }
}
