/*
 * Opens a Networker playback state cache kept in a SQLite file and maps it for LINQ queries
 * through NsrSituation. The main constructor works on a fresh timestamped copy of the newest
 * existing cache file that passes an integrity check, and trims older copies. It then brings the
 * schema to the current version and adds the policy and schedule columns where needed. During the
 * run, callers read and write the media table through the mapped tables. EndRun then prunes media
 * rows that are older than the plugin's retention period. DbVersions maps the schema version table
 * and raises change notifications.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Data.Common;
using Selrifen.ManagedAPI.Extensions;

using DbLinq.Data.Linq;
using DbLinq.Sqlite;
using Selrifen.ManagedAPI;

namespace Networker
{
    /// <summary>
    /// Data context for the persistent storage of Networker system state during playback.
    /// </summary>
    public class NsrSituation : SelrifenDataContext
    {
        /// <summary>
        /// Schema version this code writes. UpgradeDatabase rejects files stamped with a higher
        /// version and rebuilds the media table for files at version 1 or lower.
        /// </summary>
        const int const_dbVersion = 2;
        public NetworkerPlugin NetworkerPlugin { get; private set; }
        public DateTime RunStartTime { get; private set; }
        public DateTime? RunEndTime { get; private set; }
        /// <summary>
        /// Constructs a situation using a SQLITE database file for persistent storage.
        /// </summary>
        /// <param name="fileName">Points to the SQLITE database file to use for persistent storage.</param>
        /// <param name="createIfNotExists">creates the SQLITE database if the database does not exist.</param>
        public NsrSituation(NetworkerPlugin networkerPlugin, string fileName, DateTime fileDate, bool createIfNotExists)
            : this(openDatabase(fileName, fileDate, createIfNotExists, 3))
        {
            // The constructor chain has already opened the copied file through the IDbConnection
            // constructor, which uses the SQLite vendor. Only the run state is set here.
            this.NetworkerPlugin = networkerPlugin;
            this.RunStartTime = DateTime.UtcNow;
            // Order matters: UpgradeDatabase creates any missing tables first, so
            // DatabasePolicyUpdate can then probe nsr_mm_info.
            UpgradeDatabase(this.Connection);
            DatabasePolicyUpdate(this.Connection);
        }

        /// <summary>
        /// Tries the matching files in order. Each one is copied to a new timestamped name and
        /// checked there, so the copy is what gets opened. The first copy that passes is returned.
        /// If none passes, a new empty file is created, or an exception is thrown when
        /// createIfNotExists is false.
        /// </summary>
        static IDbConnection openDatabase(string baseFileName, DateTime fileDate, bool createIfNotExists, int maxRevisions)
        {
            SQLiteConnection result = null;
            int copy = 0;
            string ext = Path.GetExtension(baseFileName);
            string baseName = Path.GetFileNameWithoutExtension(baseFileName);
            string path = Path.GetDirectoryName(baseFileName);
            // Names carry a yyyyMMdd_HHmmss stamp, so a descending sort is meant to put the newest
            // revision first.
            List<string> files = Directory.GetFiles(path, baseName + "*" + ext, SearchOption.TopDirectoryOnly).OrderByDescending(fn => fn).ToList();
            string createFileName = string.Format("{0}\\{1}_{2:yyyyMMdd}_{2:HHmmss}{3}", path, baseName, fileDate, ext);
            // Avoids colliding with an existing file that has the same timestamp. For example, the
            // first clash gives copy 1 and the suffix "_01" from the {4:00} format.
            while (files.Contains(createFileName))
            {
                copy++;
                createFileName = string.Format("{0}\\{1}_{2:yyyyMMdd}_{2:HHmmss}_{4:00}{3}", path, baseName, fileDate, ext, copy);
            }
            string cs = GetConnectionString(createFileName);
            foreach (string item in files)
            {
                // Any exception during the copy, open or check counts as a bad file, and the loop
                // moves on to the next candidate.
                bool fileOk = false;
                try
                {
                    // No overwrite is requested. The while loop above has already made sure the
                    // target name is not in the list.
                    File.Copy(item, createFileName);
                    result = new SQLiteConnection(cs);
                    ((SQLiteConnection)result).Open();
                    using (DbCommand cmd = result.CreateCommand())
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = "PRAGMA integrity_check(1)";
                        // With integrity_check(1) at most one problem row is reported, and a sound
                        // file returns the single string "ok".
                        fileOk = ((cmd.ExecuteScalar() as string) == "ok");
                    }
                }
                catch
                {
                    fileOk = false;
                }
                if (fileOk)
                {
                    // Old revisions are pruned only when the newest file was good. Example: with
                    // maxRevisions 3 and files [c, b, a, z], Skip(2) deletes a and z, which leaves
                    // c, b and the new copy, three in all.
                    if (item == files.First())
                    {
                        foreach (string delFile in files.Skip(maxRevisions - 1))
                        {
                            try
                            {
                                File.Delete(delFile);
                                // A failed delete is only logged, so pruning never stops the open.
                                Logger.LogDomInfo("   Deleted file {0}", delFile);
                            }
                            catch (Exception ex)
                            {
                                Logger.LogDomInfo("      Warning: Could not delete file {0}. {1}", delFile, ex.Message);
                            }
                        }
                    }
                    break;
                }
                if (result != null)
                {
                    ((SQLiteConnection)result).Close();
                    ((IDisposable)result).Dispose();
                }
                result = null;
                // Clears pooled connections so none still holds the rejected copy open when it is
                // deleted.
                SQLiteConnection.ClearAllPools();
                File.Delete(createFileName);
            }
            // Reached when no file matched the pattern or every candidate failed the check.
            if (result == null)
            {
                if (!createIfNotExists)
                {
                    throw new Exception(string.Format("SQLite database file does not exist, file name \"{0}\".", createFileName));
                }
                SQLiteConnection.CreateFile(createFileName);
                result = new SQLiteConnection(cs);
                ((SQLiteConnection)result).Open();
            }
            return result;
        }

        /// <summary>
        /// Single-file variant that opens fileName in place with no revision copies. If the file
        /// fails to open or fails its check, it is deleted and recreated when createIfNotExists
        /// allows it.
        /// </summary>
        static IDbConnection openDatabase(string fileName, bool createIfNotExists)
        {
            SQLiteConnection result = null;
            string cs = GetConnectionString(fileName);
            if (!File.Exists(fileName))
            {
                if (!createIfNotExists)
                {
                    throw new Exception(string.Format("SQLite database file does not exist, file name \"{0}\".", fileName));
                }
                SQLiteConnection.CreateFile(fileName);
                result = new SQLiteConnection(cs);
                ((SQLiteConnection)result).Open();
            }
            else
            {
                try
                {
                    result = new SQLiteConnection(cs);
                    ((SQLiteConnection)result).Open();
                    using (DbCommand cmd = result.CreateCommand())
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = "PRAGMA integrity_check(1)";
                        if ((cmd.ExecuteScalar() as string) != "ok")
                        {
                            ((IDisposable)result).Dispose();
                            result = null;
                            // This throw lands in the catch below with result already null, so it
                            // takes the same path as an open failure.
                            throw new Exception(string.Format("Invalid database integrity for SQLite database file \"{0}\".", fileName));
                        }
                    }
                }
                catch (Exception openError)
                {
                    if (result != null)
                    {
                        try
                        {
                            SQLiteConnection.ClearPool(result);
                            ((IDisposable)result).Dispose();
                        }
                        catch { }
                    }
                    if (!createIfNotExists)
                    {
                        // Without permission to recreate, the original open or integrity error
                        // reaches the caller unchanged.
                        throw;
                    }
                    try
                    {
                        File.Delete(fileName);
                        SQLiteConnection.CreateFile(fileName);
                        result = new SQLiteConnection(cs);
                        ((SQLiteConnection)result).Open();
                    }
                    catch (Exception e)
                    {
                        try
                        {
                            ((IDisposable)result).Dispose();
                        }
                        catch { }
                        // The new exception keeps both failures: the original error's message in
                        // its text and the recreate error as the inner exception.
                        throw new Exception(string.Format("Failed to recreate database \"{0}\" after failing to open database due to error \"{1}\".", fileName, openError.Message), e);
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Adds policy_name and schedule_name to a media table that lacks them. A failing probe
        /// SELECT is taken as the sign that the columns are missing.
        /// </summary>
        static void DatabasePolicyUpdate(DbConnection connection)
        {
            if (connection.State == ConnectionState.Closed)
            {
                connection.Open();
            }

            if (connection.HasSQLiteTable("nsr_mm_info"))
            {
                try
                {
                    using (DbCommand cmd = connection.CreateCommand())
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = @"SELECT policy_name, schedule_name FROM nsr_mm_info LIMIT 1;";
                        // The statement's only purpose is to fail on unknown columns. No rows are
                        // read.
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (SQLiteException)
                {
                    using (DbCommand cmd = connection.CreateCommand())
                    {
                        cmd.CommandType = CommandType.Text;
                        // Both ALTERs run as one command text. The probe reads both columns, so
                        // any failure of the SELECT sends the code here.
                        cmd.CommandText = @"ALTER TABLE nsr_mm_info ADD policy_name TEXT;
                                            ALTER TABLE nsr_mm_info ADD schedule_name TEXT;";
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Checks the stored schema version and then runs _buildDB. A file without a db_versions
        /// table is treated as new and gets the full schema and a version row.
        /// </summary>
        static void UpgradeDatabase(DbConnection connection)
        {
            long? existingVersion = null;

            if (connection.State == ConnectionState.Closed)
            {
                connection.Open();
            }
            if (connection.HasSQLiteTable("db_versions"))
            {
                existingVersion = (long?)connection.ExecuteScalar("SELECT MAX(version_id) FROM db_versions");
                // A null result is treated as the table holding no version information.
                if (existingVersion == null)
                {
                    throw new Exception("Playback db3 file has a version table 'db_versions' but no version information.");
                }
                if (existingVersion.Value > const_dbVersion)
                {
                    throw new Exception("Cannot use newer situation cache file, delete cache and run again.");
                }
                if (existingVersion.Value < const_dbVersion)
                {
                    if (existingVersion.Value <= 1)
                    {
                        // A media table from version 1 or earlier is dropped, so _buildDB below
                        // recreates it empty with the current columns.
                        connection.ExecuteNonQuery("DROP TABLE nsr_mm_info;");
                    }
                }
                else
                {
                    existingVersion = null;
                }
            }
            // Runs on every open. The IF NOT EXISTS clauses make it repeatable, and the version
            // row is inserted only when it is missing.
            connection.ExecuteNonQuery(_buildDB, new SQLiteParameter("@dbVersion", const_dbVersion));
        }

        /// <summary>
        /// Records the end of the run and deletes media rows cached before the retention cutoff.
        /// Rows whose completion time is at or after the earliest completion among still-retained
        /// rows are kept.
        /// </summary>
        public void EndRun()
        {
            RunEndTime = DateTime.UtcNow;
            // Example: a run ending on day 100 with 30 retention days gives a cutoff of day 70.
            DateTime pruneTime = RunEndTime.Value.Subtract(new TimeSpan(this.NetworkerPlugin.MinMediaDataRetentionDays, 0, 0, 0));

            if (Connection.State == ConnectionState.Closed)
            {
                Connection.Open();
            }

            using (DbCommand cmd = Connection.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;

                // ensure we don't prune media info with a complete date newer than the oldest valid backup log entry
                cmd.CommandText = @"
                    SELECT MIN(complete_time) AS mindate FROM nsr_mm_info WHERE nsr_cache_time >= @pruneTime;";
                cmd.Parameters.Add(new SQLiteParameter("@pruneTime", (pruneTime)));
                // ExecuteScalar returns a database null when no row was cached at or after the
                // cutoff.
                object result = cmd.ExecuteScalar();
                DateTime minDate;
                // A non-string result such as that null fails the cast, so minDate becomes
                // DateTime.MaxValue and the complete_time test then passes for every row.
                try { minDate = DateTime.Parse((string)result); } catch (InvalidCastException) { minDate = DateTime.MaxValue; TimeLogger.LogInfo("No records found that should not be pruned so no minimum date set for pruning. All records will be pruned."); }
                TimeLogger.LogDomInfo("Pruning media records with prune date older than {0} and complete date prior to {1}", pruneTime, minDate);
                // A row is removed only if it was cached before the cutoff and also completed
                // before minDate.
                cmd.CommandText = @"
                DELETE FROM nsr_mm_info 
                    WHERE  nsr_cache_time < @pruneTime
                    AND    complete_time < @minDate
                ;
";
                cmd.Parameters.Add(new SQLiteParameter("@pruneTime", (pruneTime)));
                cmd.Parameters.Add(new SQLiteParameter("@minDate", (minDate)));
                cmd.ExecuteNonQuery();

            }
        }

        /// <summary>
        /// Builds the context from a file name through the base class. It is private and not used
        /// by the file-based public constructor.
        /// </summary>
        private NsrSituation(string fileName)
            : base(fileName)
        {
        }

        public NsrSituation(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : base(connection, mappingSource)
        {
        }

        public NsrSituation(IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : base(connection, mappingSource)
        {
        }

        /// <summary>
        /// Typed LINQ access to the db_versions table.
        /// </summary>
        public DbLinq.Data.Linq.Table<DbVersions> DbVersions
        {
            get
            {
                return GetTable<DbVersions>();
            }
        }

        /// <summary>
        /// Typed LINQ access to nsr_mm_info, the media records that EndRun prunes.
        /// </summary>
        public DbLinq.Data.Linq.Table<NSRMMInfo> NSRMMInfos
        {
            get
            {
                return GetTable<NSRMMInfo>();
            }
        }

        /// <summary>
        /// Target of the file-based constructor chain. It uses the SQLite dialect for generated
        /// SQL.
        /// </summary>
        public NsrSituation(IDbConnection connection) : base(connection, new SqliteVendor())
        {
        }

        public NsrSituation(IDbConnection connection, DbLinq.Vendor.IVendor sqlDialect) : base(connection, sqlDialect)
        {
        }

        public NsrSituation(IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource, DbLinq.Vendor.IVendor sqlDialect) : base(connection, mappingSource, sqlDialect)
        {
        }
        static string _buildDB = @"
CREATE TABLE IF NOT EXISTS db_versions
(
    version_id int NOT NULL PRIMARY KEY,
    define_date datetime NOT NULL
);
INSERT INTO db_versions (version_id, define_date)
SELECT @dbVersion AS version_id, CURRENT_TIMESTAMP as define_date
WHERE NOT EXISTS (SELECT 1 FROM db_versions WHERE version_id = @dbVersion)
;
DROP TABLE IF EXISTS t_mmdelete;
DROP TABLE IF EXISTS t_mmupdate;
CREATE TABLE IF NOT EXISTS nsr_mm_info
(
    -- Media data extracted from the 'mminfo' command.
    save_set_id text NOT NULL,
    volume_id bigint NOT NULL,
    client_name text NOT NULL,
    save_set_name text NOT NULL,
    clone_id bigint,
    group_name text,
    policy_name text,
    schedule_name text,
    savetime text,
    create_time datetime,
    complete_time datetime,
    level text,
    flags text,
    is_vcenter_client bit NOT NULL DEFAULT(0),
    number_files bigint,
    total_size bigint,
    size_on_media bigint,
    capacity bigint,
    retention_time datetime,
    volume text,
    pool text,
    location text,
    barcode text,
    labeled_date datetime,
    reported_end_date datetime,
    nsr_cache_time datetime NOT NULL DEFAULT (datetime('now', 'utc')),
        CONSTRAINT nsr_mm_info_pkey PRIMARY KEY (save_set_id, volume_id)
);
CREATE INDEX IF NOT EXISTS nsr_mm_info_clients ON nsr_mm_info (client_name, is_vcenter_client);
CREATE UNIQUE INDEX IF NOT EXISTS nsr_mm_info_dates ON nsr_mm_info (complete_time, reported_end_date, save_set_id, volume_id);
CREATE UNIQUE INDEX IF NOT EXISTS nsr_mm_info_cachetime ON nsr_mm_info (nsr_cache_time, complete_time, save_set_id, volume_id);
";

    }

    /// <summary>
    /// Entity for the db_versions rows. Each setter raises PropertyChanging before storing a value
    /// and PropertyChanged after, and raises neither when the value is unchanged.
    /// </summary>
    [System.Data.Linq.Mapping.Table(Name = "main.db_versions")]
    public class DbVersions : System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// One shared instance with an empty property name is passed for every PropertyChanging
        /// event, so no allocation is needed per change.
        /// </summary>
        private static System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new System.ComponentModel.PropertyChangingEventArgs("");

        private DateTime _defineDate;

        private int _versionID;

        public DbVersions()
        {
        }

        [System.Data.Linq.Mapping.Column(Storage = "_defineDate", Name = "define_date", DbType = "datetime", AutoSync = System.Data.Linq.Mapping.AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public DateTime DefineDate
        {
            get
            {
                return this._defineDate;
            }
            set
            {
                if ((this._defineDate != value))
                {
                    this.SendPropertyChanging();
                    this._defineDate = value;
                    this.SendPropertyChanged("DefineDate");
                }
            }
        }

        [System.Data.Linq.Mapping.Column(Storage = "_versionID", Name = "version_id", DbType = "int", IsPrimaryKey = true, IsDbGenerated = true, AutoSync = System.Data.Linq.Mapping.AutoSync.Never, CanBeNull = false)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public int VersionID
        {
            get
            {
                return this._versionID;
            }
            set
            {
                if ((this._versionID != value))
                {
                    this.SendPropertyChanging();
                    this._versionID = value;
                    this.SendPropertyChanged("VersionID");
                }
            }
        }

        public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // cannot cause a null invocation.
            System.ComponentModel.PropertyChangingEventHandler h = this.PropertyChanging;
            if ((h != null))
            {
                h(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler h = this.PropertyChanged;
            if ((h != null))
            {
                // Unlike the changing event, a new argument object carrying the actual property
                // name is created for each change.
                h(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
