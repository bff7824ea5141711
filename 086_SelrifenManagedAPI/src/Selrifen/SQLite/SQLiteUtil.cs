/*
 * Opens a named SQLite database file under an optional directory and keeps one shared instance per
 * name, exposing transactions, command creation and table checks. Get builds an instance on first
 * use with the given OpenMode; later calls with the same name return it and ignore the directory
 * and mode. The constructor decides whether to delete, open or create the file and records the
 * result in FileState. Disposing any instance clears the whole cache.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using Selrifen.ManagedAPI;

namespace Selrifen.SQLite
{
    public class SQLiteUtil : IDisposable
    {
        private bool inTransaction;
        private string InstanceName { get; set; }
        private string DbDirectory { get; set; }
        public SQLiteFileState FileState { get; private set; }
        public OpenMode OpenMode { get; private set; }
        private SQLiteConnection DbConnection { get; set; }
        private SQLiteTransaction DbTransaction { get; set; }
        public static readonly string dbExtension = "db";
        /// <summary>
        /// {0} sits inside single quotes, so callers must double any single quote in the name, as
        /// IsTableExist does.
        /// </summary>
        public static readonly string TableExistSql = "SELECT name FROM sqlite_master WHERE type='table' AND name='{0}';";
        /// <summary>
        /// {0} is placed as an identifier; IsTableEmpty wraps it in double quotes.
        /// </summary>
        public static readonly string TableIsEmptySql = "SELECT 1 FROM {0} LIMIT 1;";
        private static readonly string DefaultNameInstance = "DataCollectionCache";
        /// <summary>
        /// Copy-on-write cache, read without a lock and replaced under the type lock.
        /// </summary>
        private static Dictionary<string, SQLiteUtil> instances = new Dictionary<string, SQLiteUtil>();

        public static SQLiteUtil Get(string cacheDirectory)
        {
            return Get(cacheDirectory, DefaultNameInstance, OpenMode.Open);
        }

        public static SQLiteUtil Get(string cacheDirectory, OpenMode mode)
        {
            return Get(cacheDirectory, DefaultNameInstance, mode);
        }

        /// <summary>
        /// Cached by name only. Get(dirA, "x", OpenMode.DeleteExistingAndCreate) followed by
        /// Get(dirB, "x") returns the first instance, and dirB is ignored.
        /// </summary>
        public static SQLiteUtil Get(string cacheDirectory, string name, OpenMode mode = OpenMode.Open)
        {
            var cached = Volatile.Read(ref instances);
            if (cached.TryGetValue(name, out var instance))
                return instance;

            lock (typeof(SQLiteUtil))
            {
                if (instances.ContainsKey(name))
                    return instances[name];

                SQLiteUtil newInstance = new SQLiteUtil(name, name, cacheDirectory, mode);
                var updated = new Dictionary<string, SQLiteUtil>(instances);
                updated[name] = newInstance;
                Volatile.Write(ref instances, updated);

                return newInstance;
            }
        }

        /// <summary>
        /// Outcomes: Open with no file opens nothing and leaves FileState Unknown. Open or
        /// CreateNewWhenEmpty with an existing file gives Opened. CreateNewWhenEmpty with no file
        /// creates it and gives Created. DeleteExistingAndCreate always ends in a new file and
        /// Created.
        /// </summary>
        private SQLiteUtil(string name, string dbName, string cacheDirectory, OpenMode mode)
        {
            FileState = SQLiteFileState.Unknown;

            Initialize(name, cacheDirectory, mode);

            InstanceName = name;

            bool bExist = IsFileExist(GetFilePath(dbName));

            if (bExist && mode == OpenMode.DeleteExistingAndCreate)
            {
                File.Delete(GetFilePath(dbName));
            }

            // bExist still holds the value from before the delete; DeleteExistingAndCreate reaches
            // the open through its own clause.
            if (bExist || OpenMode == OpenMode.CreateNewWhenEmpty || OpenMode == OpenMode.DeleteExistingAndCreate)
            {
                OpenConnection(dbName);

                if (bExist && (OpenMode != OpenMode.DeleteExistingAndCreate))
                {
                    FileState = SQLiteFileState.Opened;
                }
                else
                {
                    FileState = SQLiteFileState.Created;
                }
            }
        }

        /// <summary>
        /// With disposing false, the connection is left alone, but FileState still becomes Closed
        /// and the shared cache is still emptied.
        /// </summary>
        ~SQLiteUtil()
        {
            Dispose(false);
        }

        /// <summary>
        /// Unlike CaptureUtil's directory setter, this does not create a missing directory; it logs
        /// and throws DirectoryNotFoundException.
        /// </summary>
        private static void CheckDirectory(string directory)
        {
            try
            {
                var directoryInfo = new DirectoryInfo(directory);
            }
            catch (Exception ex)
            {
                Logger.LogError(string.Format("CheckDirectory failure: invalid parameter directory {0}, exception : {1}", directory, ex.ToString()));
                throw ex;
            }

            if (!Directory.Exists(directory))
            {
                string ErrorMessage = string.Format("CheckDirectory failure: directory {0} doesn't exist.", directory);
                Logger.LogError(ErrorMessage);
                throw new DirectoryNotFoundException(ErrorMessage);
            }
        }

        private bool IsFileExist(string filePath)
        {
            return File.Exists(filePath);
        }

        private string GetFilePath(string dbName)
        {
            string filePath;

            if (DbDirectory != null)
                filePath = Path.Combine(DbDirectory, dbName + "." + dbExtension);
            else
                filePath = dbName + "." + dbExtension;

            return filePath;
        }

        /// <summary>
        /// FailIfMissing=False lets opening create the file. Doubled backslashes in the path are
        /// collapsed to single ones.
        /// </summary>
        private string GetConnectionstring(string dbName)
        {
            DbConnectionStringBuilder connectionStringBuilder = new SQLiteConnectionStringBuilder() as DbConnectionStringBuilder;

            string cacheFilePath = GetFilePath(dbName);
            cacheFilePath = cacheFilePath.Replace(@"\\", @"\");
            connectionStringBuilder.Add("Data Source", cacheFilePath);
            connectionStringBuilder.Add("FailIfMissing", "False");

            return connectionStringBuilder.ConnectionString;
        }

        /// <summary>
        /// A null or blank directory means the file path is relative to the working directory.
        /// </summary>
        private void Initialize(string name, string cacheDirectory, OpenMode mode)
        {
            if (string.IsNullOrWhiteSpace(cacheDirectory))
            {
                DbDirectory = null;
            }
            else
            {
                CheckDirectory(cacheDirectory);

                DbDirectory = cacheDirectory;
            }

            OpenMode = mode;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Commits any pending transaction before closing. The whole instance cache is replaced
        /// with an empty dictionary, not just this name, so every later Get builds a new instance.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Commit();

                // Get ready to close the db connection
                lock (this)
                {
                    if (DbConnection is not null && DbConnection.State == System.Data.ConnectionState.Open)
                    {
                        DbConnection.Close();
                        DbConnection.Dispose();
                    }
                    DbConnection = null;
                }
            }

            FileState = SQLiteFileState.Closed;

            lock (typeof(SQLiteUtil))
            {
                Volatile.Write(ref instances, new Dictionary<string, SQLiteUtil>());
            }
        }

        /// <summary>
        /// No-op outside a transaction; otherwise it commits, disposes and clears the transaction.
        /// </summary>
        public void Commit()
        {
            // don't commit if not in a transaction
            if (inTransaction)
            {
                // close the transaction - writes to database
                if (DbTransaction is not null)
                {
                    DbTransaction.Commit();
                    DbTransaction.Dispose();
                    DbTransaction = null;
                }
                inTransaction = false;
            }
        }

        private void OpenConnection(string dbName)
        {
            DbConnection = new SQLiteConnection(GetConnectionstring(dbName));
            DbConnection.Open();
        }

        /// <summary>
        /// True only when a connection object exists and is in the Open state.
        /// </summary>
        public bool ValidConnection()
        {
            if (DbConnection is null || DbConnection.State != System.Data.ConnectionState.Open)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false without starting anything when the connection is not open.
        /// </summary>
        public bool BeginTransaction()
        {
            if (ValidConnection())
            {
                DbTransaction = DbConnection.BeginTransaction();
                inTransaction = true;
            }

            return inTransaction;
        }

        /// <summary>
        /// Does nothing unless the connection is open and a transaction is active.
        /// </summary>
        public void RollBackTransaction()
        {
            if (ValidConnection() && inTransaction)
            {
                if (DbTransaction is not null)
                {
                    DbTransaction.Rollback();
                    DbTransaction.Dispose();
                    DbTransaction = null;
                }
                inTransaction = false;
            }
        }

        /// <summary>
        /// Has no null check: with no connection, this throws NullReferenceException, so callers
        /// check ValidConnection first.
        /// </summary>
        public SQLiteCommand CreateCommand()
        {
            return DbConnection.CreateCommand();
        }

        /// <summary>
        /// Looks the name up in sqlite_master, with quotes doubled: O'Brien becomes 'O''Brien'.
        /// Returns false with no connection or a blank name.
        /// </summary>
        public bool IsTableExist(string tableName)
        {
            if (ValidConnection() && !string.IsNullOrWhiteSpace(tableName))
            {
                using (SQLiteCommand command = CreateCommand())
                {
                    command.CommandText = string.Format(TableExistSql, tableName.Replace("'", "''"));

                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        if (reader.HasRows)
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The name is quoted as an identifier with embedded double quotes doubled, so my"t becomes
        /// "my""t". Returns true with no connection or a blank name, as well as when the SELECT
        /// finds no row.
        /// </summary>
        public bool IsTableEmpty(string tableName)
        {
            if (ValidConnection() && !string.IsNullOrWhiteSpace(tableName))
            {
                using (SQLiteCommand command = CreateCommand())
                {
                    command.CommandText = string.Format(TableIsEmptySql, "\"" + tableName.Replace("\"", "\"\"") + "\"");

                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        if (reader.HasRows)
                            return false;
                    }
                }
            }

            return true;
        }

    }
}
