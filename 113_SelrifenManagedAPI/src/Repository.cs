/*
 * Extends a DbLinq data context over SQLite with typed table accessors, two request-extension row
 * mappings, and helpers that write rows and small name/value settings. Most submit methods walk an
 * input sequence, buffer items into fixed-size batches, bulk insert each full batch and then the
 * remainder, and record a count in the misc table. The misc table serves as a name/value store,
 * and each write replaces the old value with a delete followed by an insert. For backup jobs, each
 * batch also fans out into events, extensions, media operations and partial targets. These child
 * rows come from lazy enumerators that fill in keys, defaults and ordinals as the rows are
 * written. Date helpers read and write misc values as Selrifen-encoded longs, and the computed
 * completion date is clamped into a caller-supplied window.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using DbLinq.Data.Linq;
using DbLinq.Vendor;
using System.Data;
using System.Data.Linq.Mapping;
using DbLinq.Sqlite;

namespace Selrifen.ManagedAPI
{
    /// <summary>
    /// Table access goes through the inherited context. Raw commands here share its Connection, and
    /// the methods that open that connection when it is closed never close it, so it stays open for
    /// later calls.
    /// </summary>
    public class Repository : SelrifenDataContext
    {
        /// <summary>
        /// The connection string goes straight to the base context, which handles the vendor and
        /// the mapping.
        /// </summary>
        public Repository(string connectionString) : base(connectionString) { }
        public Repository(string connection, MappingSource mappingSource) : base(connection, mappingSource) { }
        public Repository(IDbConnection connection, MappingSource mappingSource) : base(connection, mappingSource) { }
        /// <summary>
        /// This overload takes only a connection and is the only one that fixes the dialect to the
        /// SQLite vendor itself. The other connection overloads forward a caller-supplied vendor or
        /// mapping source to the base.
        /// </summary>
        public Repository(IDbConnection connection) : base(connection, new SqliteVendor()) { }
        public Repository(IDbConnection connection, IVendor sqlDialect) : base(connection, sqlDialect) { }
        public Repository(IDbConnection connection, MappingSource mappingSource, IVendor sqlDialect) : base(connection, mappingSource, sqlDialect) { }


        /// <summary>
        /// GetTable runs on every access, so the property keeps no cached table of its own. Every
        /// table property in this class follows the same pattern.
        /// </summary>
        public Table<RestorePoint> RestorePoint
        {
            get { return this.GetTable<RestorePoint>(); }
        }
        #region Request Extension Data Collection Summary

        /// <summary>
        /// Mapped row class for requestextension_datacollectionsummary. Every column is text, and
        /// AutoSync.Never means values produced by the database are not read back into the object
        /// after an insert or update.
        /// </summary>
        [Table(Name = "requestextension_datacollectionsummary")]
        public class RequestExtensionDataCollectionSummary
        {

            #region datacollectionsummaryKey Property
            private string _datacollectionsummaryKey;

            /// <summary>
            /// This is the only column in the class flagged as a primary key, so the mapping
            /// identifies a summary row by this value alone.
            /// </summary>
            [Column(Storage = "_datacollectionsummaryKey", Name = "datacollectionsummary_key", DbType = "text", AutoSync = AutoSync.Never, IsPrimaryKey = true)]
            [System.Diagnostics.DebuggerNonUserCode]
            public string DataCollectionSummaryKey
            {
                get { return _datacollectionsummaryKey; }
                // The setter assigns only when the new value differs and raises no change
                // notification. The same shape repeats for every property in both mapped classes,
                // so there is no per-property validation to keep in step.
                set
                {
                    if (_datacollectionsummaryKey != value)
                    {
                        _datacollectionsummaryKey = value;
                    }
                }
            }
            #endregion

            #region accessType Property
            private string _accessType;

            [Column(Storage = "_accessType", Name = "access_type", DbType = "text", AutoSync = AutoSync.Never)]
            [System.Diagnostics.DebuggerNonUserCode]
            public string AccessType
            {
                get { return _accessType; }
                set
                {
                    if (_accessType != value)
                    {
                        _accessType = value;
                    }
                }
            }
            #endregion

            #region accessCredentials Property
            private string _accessCredentials;

            [Column(Storage = "_accessCredentials", Name = "access_credentials", DbType = "text", AutoSync = AutoSync.Never)]
            [System.Diagnostics.DebuggerNonUserCode]
            public string AccessCredentials
            {
                get { return _accessCredentials; }
                set
                {
                    if (_accessCredentials != value)
                    {
                        _accessCredentials = value;
                    }
                }
            }
            #endregion

            #region accountId Property
            private string _accountId;

            [Column(Storage = "_accountId", Name = "account_id", DbType = "text", AutoSync = AutoSync.Never)]
            [System.Diagnostics.DebuggerNonUserCode]
            public string AccountId
            {
                get { return _accountId; }
                set
                {
                    if (_accountId != value)
                    {
                        _accountId = value;
                    }
                }
            }
            #endregion

            #region accountAlias Property
            private string _accountAlias;

            [Column(Storage = "_accountAlias", Name = "account_alias", DbType = "text", AutoSync = AutoSync.Never)]
            [System.Diagnostics.DebuggerNonUserCode]
            public string AccountAlias
            {
                get { return _accountAlias; }
                set
                {
                    if (_accountAlias != value)
                    {
                        _accountAlias = value;
                    }
                }
            }
            #endregion

            #region region Property
            private string _region;

            [Column(Storage = "_region", Name = "region", DbType = "text", AutoSync = AutoSync.Never)]
            [System.Diagnostics.DebuggerNonUserCode]
            public string Region
            {
                get { return _region; }
                set
                {
                    if (_region != value)
                    {
                        _region = value;
                    }
                }
            }
            #endregion

            #region backupProduct Property
            private string _backupProduct;

            [Column(Storage = "_backupProduct", Name = "backup_product", DbType = "text", AutoSync = AutoSync.Never)]
            [System.Diagnostics.DebuggerNonUserCode]
            public string BackupProduct
            {
                get { return _backupProduct; }
                set
                {
                    if (_backupProduct != value)
                    {
                        _backupProduct = value;
                    }
                }
            }
            #endregion

            #region collectionType Property
            private string _collectionType;

            [Column(Storage = "_collectionType", Name = "collection_type", DbType = "text", AutoSync = AutoSync.Never)]
            [System.Diagnostics.DebuggerNonUserCode]
            public string CollectionType
            {
                get { return _collectionType; }
                set
                {
                    if (_collectionType != value)
                    {
                        _collectionType = value;
                    }
                }
            }
            #endregion

            #region collectionStatus Property
            private string _collectionStatus;

            [Column(Storage = "_collectionStatus", Name = "collection_status", DbType = "text", AutoSync = AutoSync.Never)]
            [System.Diagnostics.DebuggerNonUserCode]
            public string CollectionStatus
            {
                get { return _collectionStatus; }
                set
                {
                    if (_collectionStatus != value)
                    {
                        _collectionStatus = value;
                    }
                }
            }
            #endregion

            #region failureMessage Property
            private string _failureMessage;

            [Column(Storage = "_failureMessage", Name = "failure_message", DbType = "text", AutoSync = AutoSync.Never)]
            [System.Diagnostics.DebuggerNonUserCode]
            public string FailureMessage
            {
                get { return _failureMessage; }
                set
                {
                    if (_failureMessage != value)
                    {
                        _failureMessage = value;
                    }
                }
            }
            #endregion
        }
        #endregion

        #region Request Extension Data Collection Summary Resources Collected

        /// <summary>
        /// Mapped row class for requestextension_datacollectionsummary_resourcescollected. It holds
        /// a count, a status and a failure message for one resource type under a summary key.
        /// </summary>
        [Table(Name = "requestextension_datacollectionsummary_resourcescollected")]
        public class RequestExtensionDataCollectionSummaryResourcesCollected
        {

            #region datacollectionsummaryKey Property
            private string _datacollectionsummaryKey;

            /// <summary>
            /// The primary key is the summary key together with the resource type, so each resource
            /// type per key has its own row within the data context.
            /// </summary>
            [Column(Storage = "_datacollectionsummaryKey", Name = "datacollectionsummary_key", DbType = "text", AutoSync = AutoSync.Never, IsPrimaryKey = true)]
            [System.Diagnostics.DebuggerNonUserCode]
            public string DataCollectionSummaryKey
            {
                get { return _datacollectionsummaryKey; }
                set
                {
                    if (_datacollectionsummaryKey != value)
                    {
                        _datacollectionsummaryKey = value;
                    }
                }
            }
            #endregion

            #region resourceType Property
            private string _resourceType;

            [Column(Storage = "_resourceType", Name = "resource_type", DbType = "text", AutoSync = AutoSync.Never, IsPrimaryKey = true)]
            [System.Diagnostics.DebuggerNonUserCode]
            public string ResourceType
            {
                get { return _resourceType; }
                set
                {
                    if (_resourceType != value)
                    {
                        _resourceType = value;
                    }
                }
            }
            #endregion

            #region resourcesCollected Property
            private int _resourcesCollected;

            /// <summary>
            /// This is the only integer column in either mapped class. Because it is a plain int, a
            /// newly constructed object carries 0 until it is set.
            /// </summary>
            [Column(Storage = "_resourcesCollected", Name = "resources_collected", DbType = "integer", AutoSync = AutoSync.Never)]
            [System.Diagnostics.DebuggerNonUserCode]
            public int ResourcesCollected
            {
                get { return _resourcesCollected; }
                set
                {
                    if (_resourcesCollected != value)
                    {
                        _resourcesCollected = value;
                    }
                }
            }
            #endregion

            #region collectionStatus Property
            private string _collectionStatus;

            [Column(Storage = "_collectionStatus", Name = "collection_status", DbType = "text", AutoSync = AutoSync.Never)]
            [System.Diagnostics.DebuggerNonUserCode]
            public string CollectionStatus
            {
                get { return _collectionStatus; }
                set
                {
                    if (_collectionStatus != value)
                    {
                        _collectionStatus = value;
                    }
                }
            }
            #endregion

            #region failureMessage Property
            private string _failureMessage;

            [Column(Storage = "_failureMessage", Name = "failure_message", DbType = "text", AutoSync = AutoSync.Never)]
            [System.Diagnostics.DebuggerNonUserCode]
            public string FailureMessage
            {
                get { return _failureMessage; }
                set
                {
                    if (_failureMessage != value)
                    {
                        _failureMessage = value;
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Exposes the summary rows through the nested class above. The next property does the same
        /// for the per-resource rows.
        /// </summary>
        public Table<RequestExtensionDataCollectionSummary> DataCollectionSummary
        {
            get { return this.GetTable<RequestExtensionDataCollectionSummary>(); }
        }

        public Table<RequestExtensionDataCollectionSummaryResourcesCollected> DataCollectionSummaryResourcesCollected
        {
            get { return this.GetTable<RequestExtensionDataCollectionSummaryResourcesCollected>(); }
        }
        #endregion

        /// <summary>
        /// Threshold read by EnumerateJobEvents. An error code whose per-job count in
        /// job.MessageCap is above this value gets one suppression summary event. The field is
        /// static, so a change applies to every Repository instance at once.
        /// </summary>
        internal static int MessageCap = 200;
        /// <summary>
        /// When true, the submit methods log the process's virtual memory and working set on entry
        /// and on exit. Otherwise they skip both log lines.
        /// </summary>
        public bool LogMemoryUsage = false;

        /// <summary>
        /// Encodes the date with ToSelrifenDate and hands off to the long overload, which writes
        /// the value and logs both forms.
        /// </summary>
        public void SetLatestCompletionDate(DateTime latestCompletionDate, string updateType = null)
        {
            SetLatestCompletionDate(latestCompletionDate.ToSelrifenDate(), updateType);
        }

        public void SetLatestCompletionDate(long latestCompletionUnixTicks, string updateType = null)
        {
            // A null updateType joins as empty text, giving the name latestcompletiondate. An
            // updateType of "full" gives fulllatestcompletiondate, so each update type keeps its
            // own misc row.
            string name = updateType + "latestcompletiondate";
            DateTime latestCompletionDate = latestCompletionUnixTicks.FromSelrifenDate();
            Logger.LogInfo("Repository: Setting latest completion date to {0:u} ({1}).", latestCompletionDate, latestCompletionUnixTicks);
            using (var cmd = CreateCommand())
            {
                cmd.Parameters.Add(new SQLiteParameter("@name", name));
                cmd.Parameters.Add(new SQLiteParameter("@value", latestCompletionUnixTicks));
                // Deleting before inserting under the same name replaces any earlier value. After
                // the command runs, exactly one row carries this name, even if several existed
                // before.
                cmd.CommandText = @"
                    DELETE FROM misc WHERE name = @name;
                    INSERT INTO misc (name, value) VALUES(@name, @value);
";
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Encodes endDate, runs the raw lookup in the Selrifen long form, and decodes a found
        /// value back to a DateTime. Null passes through unchanged when neither source has a date
        /// before endDate.
        /// </summary>
        private DateTime? ComputeLatestCompletionDate(DateTime endDate)
        {
            DateTime? latestCompletionDate = null;
            long? latestCompletionUnixTicks = ComputelatestCompletionUnixTicks(endDate.ToSelrifenDate());
            if (latestCompletionUnixTicks.HasValue)
                latestCompletionDate = (latestCompletionUnixTicks.Value.FromSelrifenDate());

            return latestCompletionDate;

        }

        /// <summary>
        /// Two-stage lookup. It first tries the latest backup job end (StartDate plus JobDuration)
        /// that is strictly before endDate. Only when there is none does it try the latest server
        /// event before endDate. Rows with a NULL StartDate, JobDuration or EventDate are excluded,
        /// so they can never be chosen.
        /// </summary>
        private long? ComputelatestCompletionUnixTicks(long endDate)
        {
            long? latestCompletionUnixTicks = null;

            // Raw commands need an open connection. This opens the shared Connection when it is
            // closed and leaves it open afterwards.
            if (Connection.State == System.Data.ConnectionState.Closed)
                Connection.Open();

            IDbCommand cmd = Connection.CreateCommand();
            // A single parameter serves both queries, because the fallback reuses the same command
            // object and changes only its text.
            cmd.Parameters.Add(new SQLiteParameter("@endDate", endDate));
            cmd.CommandText =
                String.Format(@"
                SELECT (StartDate + JobDuration) AS EndDate
                FROM   BackupJob
                WHERE  StartDate IS NOT NULL
                AND    JobDuration IS NOT NULL
                AND    (StartDate + JobDuration) < @endDate
                ORDER BY (StartDate + JobDuration) DESC
                LIMIT 1
            ");
            object val = cmd.ExecuteScalar();
            // The as long? cast yields null for anything not boxed as a long. That includes the
            // null returned when no row matches, and a null here is what triggers the server-event
            // fallback.
            latestCompletionUnixTicks = val as long?;

            if (!latestCompletionUnixTicks.HasValue)
            {
                // Fallback used only when no finished backup job ends before endDate. It takes the
                // newest server event dated before endDate instead.
                cmd.CommandText =
                    String.Format(@"
                    SELECT EventDate
                    FROM   ServerEvent
                    WHERE  EventDate IS NOT NULL
                    AND    EventDate < @endDate
                    ORDER BY EventDate DESC
                    LIMIT 1
                ");
                val = cmd.ExecuteScalar();
                latestCompletionUnixTicks = val as long?;

                // 60 * 60 * 1000 is 3,600,000 in the stored date units. For example, an event
                // stored as 1,700,003,600,000 yields 1,700,000,000,000. A value from the
                // backup-job branch is never shifted.
                if (latestCompletionUnixTicks.HasValue)
                    latestCompletionUnixTicks = latestCompletionUnixTicks.Value - 60 * 60 * 1000; //subtract 1 hour
            }

            return latestCompletionUnixTicks;
        }

        /// <summary>
        /// Writes the name lastsuccessfulstorageupdate with the same delete-then-insert pattern.
        /// Unlike SetLatestCompletionDate, it takes no update-type prefix, so there is only one
        /// such row.
        /// </summary>
        public void SetLastSuccesfulStorageUpdate(DateTime latestCompletionDate)
        {
            Int64 latestCompletionUnixTicks = latestCompletionDate.ToSelrifenDate();
            Logger.LogInfo("Repository: Setting latest completion date to {0:u} ({1}).", latestCompletionDate, latestCompletionUnixTicks);
            using (var cmd = CreateCommand())
            {
                cmd.Parameters.Add(new SQLiteParameter("@name", "lastsuccessfulstorageupdate"));
                cmd.Parameters.Add(new SQLiteParameter("@value", latestCompletionUnixTicks));
                cmd.CommandText = @"
                    DELETE FROM misc WHERE name = @name;
                    INSERT INTO misc (name, value) VALUES(@name, @value);
";
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Each field stays null when its misc name is missing or its value does not parse. Callers
        /// must therefore check HasValue before using a date.
        /// </summary>
        public struct ReDates
        {
            public System.DateTime? DateReLatestProductDate;
            public System.DateTime? DateReLatestCollectedDate;
        }

        /// <summary>
        /// Holds four independently optional dates. Any subset can be null, depending on which misc
        /// names have been written.
        /// </summary>
        public struct DrDates
        {
            public System.DateTime? DateDrLcdReplicationSpans;
            public System.DateTime? DateDrLatestAlertDate;
            public System.DateTime? DateDrLatestEventDate;
            public System.DateTime? DateDrLastStateSnapshot;
        }

        /// <summary>
        /// Reads four fixed misc names one after another with one reused command and decodes each
        /// found value from the Selrifen long form. A missing name affects only its own field.
        /// </summary>
        public DrDates GetLastDisasterRecoveryServerDates()
        {
            var returnVal = new DrDates();
            if (Connection.State == System.Data.ConnectionState.Closed)
                Connection.Open();

            IDbCommand cmd = Connection.CreateCommand();
            cmd.CommandText = @"SELECT value FROM misc WHERE name = 'dr_lcd_replication_spans';";
            long longVal;
            // The as string cast gives null for a missing row, a NULL value, or any value not
            // returned as a string, and Int64.TryParse of null returns false. All of those cases
            // leave the field null without throwing. For example, "1700000000000" parses and is
            // decoded, while "abc" leaves the field null.
            if (Int64.TryParse(cmd.ExecuteScalar() as string, out longVal))
                returnVal.DateDrLcdReplicationSpans = longVal.FromSelrifenDate();

            cmd.CommandText = @"SELECT value FROM misc WHERE name = 'dr_latest_alert_date';";
            if (Int64.TryParse(cmd.ExecuteScalar() as string, out longVal))
                returnVal.DateDrLatestAlertDate = longVal.FromSelrifenDate();

            cmd.CommandText = @"SELECT value FROM misc WHERE name = 'dr_latest_event_date';";
            if (Int64.TryParse(cmd.ExecuteScalar() as string, out longVal))
                returnVal.DateDrLatestEventDate = longVal.FromSelrifenDate();

            cmd.CommandText = @"SELECT value FROM misc WHERE name = 'dr_last_state_snapshot';";
            if (Int64.TryParse(cmd.ExecuteScalar() as string, out longVal))
                returnVal.DateDrLastStateSnapshot = longVal.FromSelrifenDate();

            return returnVal;
        }

        public ReDates GetLastRequestExtensionServerDates()
        {
            // The returned struct starts with both fields null. Only names that are found and
            // parse are filled in.
            var returnVal = new ReDates();
            if (Connection.State == System.Data.ConnectionState.Closed)
                Connection.Open();

            IDbCommand cmd = Connection.CreateCommand();
            cmd.CommandText = @"SELECT value FROM misc WHERE name = 're_latest_product_date';";
            long longVal;
            // Same parsing rule as the disaster recovery reader: only a string value that parses
            // as Int64 is decoded, and anything else leaves the field null.
            if (Int64.TryParse(cmd.ExecuteScalar() as string, out longVal))
                returnVal.DateReLatestProductDate = longVal.FromSelrifenDate();

            cmd.CommandText = @"SELECT value FROM misc WHERE name = 're_latest_collected_date';";
            if (Int64.TryParse(cmd.ExecuteScalar() as string, out longVal))
                returnVal.DateReLatestCollectedDate = longVal.FromSelrifenDate();

            return returnVal;
        }

        /// <summary>
        /// Upper bound on the stored server version length. Longer input is cut to this length
        /// rather than rejected.
        /// </summary>
        public const int MaxServerVersionLength = 50;
        public void SetServerVersion(string serverVersion)
        {
            // For example, a 64-character version keeps its first 50 characters. A null argument
            // throws on the Length check before any database work.
            if (serverVersion.Length > MaxServerVersionLength)
                serverVersion = serverVersion.Substring(0, MaxServerVersionLength);

            using (var cmd = CreateCommand())
            {
                cmd.Parameters.Add(new SQLiteParameter("@name", "serverversion"));
                cmd.Parameters.Add(new SQLiteParameter("@value", serverVersion));
                cmd.CommandText = @"
                    DELETE FROM misc WHERE name = @name;
                    INSERT INTO misc (name, value) VALUES(@name, @value);
";
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Upper bound on the stored server platform length, enforced the same way as the version
        /// limit.
        /// </summary>
        public const int MaxServerPlatformLength = 30;
        public void SetServerPlatform(string serverPlatform)
        {
            // For example, a 45-character platform keeps its first 30 characters. A null argument
            // throws here before the command is built.
            if (serverPlatform.Length > MaxServerPlatformLength)
                serverPlatform = serverPlatform.Substring(0, MaxServerPlatformLength);

            using (var cmd = CreateCommand())
            {
                cmd.Parameters.Add(new SQLiteParameter("@name", "serverplatform"));
                cmd.Parameters.Add(new SQLiteParameter("@value", serverPlatform));
                cmd.CommandText = @"
                    DELETE FROM misc WHERE name = @name;
                    INSERT INTO misc (name, value) VALUES(@name, @value);
";
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Clamps the computed completion date into the window from startDate to endDate and stores
        /// it under the update-type-prefixed name. For a window of 1 March to 31 March, a computed
        /// 15 March is kept, while a null result or 20 February becomes 1 March.
        /// </summary>
        public void SetComputedLatestCompletionDate(DateTime startDate, DateTime endDate, string updateType = null)
        {
            DateTime? latestCompletionDate = ComputeLatestCompletionDate(endDate);
            // A missing result and a result earlier than startDate are treated the same way: both
            // fall back to startDate.
            if (!latestCompletionDate.HasValue || (latestCompletionDate < startDate))
                latestCompletionDate = startDate;

            // Both lookups only consider values before endDate, so this upper bound mostly matters
            // when startDate is later than endDate. In that case endDate wins, because it is
            // checked last.
            if (latestCompletionDate > endDate)
                latestCompletionDate = endDate;

            SetLatestCompletionDate(latestCompletionDate.Value, updateType);
        }

        /// <summary>
        /// General name/value writer used by the submit methods for the build marker and the
        /// counts. It opens the shared connection if needed and binds the value as text.
        /// </summary>
        public void InsertMiscParameter(string name, string value)
        {
            if (Connection.State == ConnectionState.Closed)
                Connection.Open();

            using (IDbCommand cmd = Connection.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = @"
                    DELETE FROM misc WHERE name = @name;
                    INSERT INTO misc (name, value) VALUES (@name, @value);
";
                // Parameters are bound when the command executes, so adding them after setting the
                // command text works the same as adding them before.
                cmd.Parameters.Add(new SQLiteParameter("@name", name));
                cmd.Parameters.Add(new SQLiteParameter("@value", value));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Submits jobs with partial targets kept and the TotalJobs count updated.
        /// </summary>
        public void SubmitBackupJobs(IEnumerable<BackupJob> jobsCol)
        {
            SubmitBackupJobs(jobsCol, true);
        }

        /// <summary>
        /// Keeps the count update on and forwards the caller's choice about partial targets.
        /// </summary>
        public void SubmitBackupJobs(IEnumerable<BackupJob> jobsCol, bool retainPartialTargets)
        {
            SubmitBackupJobs(jobsCol, retainPartialTargets, true);
        }

        /// <summary>
        /// Consumes jobsCol in a single pass and writes batches as it goes. For each batch, job
        /// rows go first, then the events, extensions, media operations and, optionally, partial
        /// targets derived from those same jobs. Levels gathered across the whole input are written
        /// once at the end.
        /// </summary>
        public void SubmitBackupJobs(IEnumerable<BackupJob> jobsCol, bool retainPartialTargets, bool updateTotalJobsCount)
        {
            // The process handle is used only for the memory log lines.
            var currentProcess = System.Diagnostics.Process.GetCurrentProcess();

            if (LogMemoryUsage)
                Logger.LogDebug("Repository.SubmitBackupJobs: begin, VM = {0}, work = {1}", currentProcess.VirtualMemorySize64, currentProcess.WorkingSet64);

            // Jobs are written in batches of 10,000. The list is created with room for one extra
            // item, so it never has to grow before it is flushed.
            int uploadCnt = 10000;
            int totalJobs = 0;
            List<BackupJob> jobPartition = new List<BackupJob>(uploadCnt + 1);
            // Levels are deduplicated by level name across the whole call. The first job seen with
            // a given name decides that level's canonical name and code.
            Dictionary<string, Level> levels = new Dictionary<string, Level>();

            // Stores a fixed build marker in misc before any rows are written. Every submit method
            // in this class that writes counts repeats this step.
            InsertMiscParameter("BuildId", "26E34708");

            foreach (BackupJob job in jobsCol)
            {
                totalJobs++;
                jobPartition.Add(job);
                // Dictionary lookups reject null keys, so a job with a null LevelName throws
                // ArgumentNullException here, partway through the input.
                if (!levels.ContainsKey(job.LevelName))
                {
                    Level newLevel = new Level();
                    newLevel.LevelName = job.LevelName;
                    newLevel.CanonicalName = job.CanonicalLevel;
                    newLevel.LevelCode = job.LevelCode;
                    levels.Add(job.LevelName, newLevel);
                }

                // The child enumerators are lazy and read jobPartition while BulkInsert consumes
                // them. Clear must therefore stay after all five inserts, or the child rows for
                // the batch would be lost.
                if (jobPartition.Count >= uploadCnt)
                {
                    this.BackupJob.BulkInsert(jobPartition);
                    this.BackupEvent.BulkInsert(EnumerateJobEvents(jobPartition));
                    this.BackupJobExtension.BulkInsert(EnumerateJobExtensions(jobPartition));
                    this.MediaOperation.BulkInsert(EnumerateMediaOperations(jobPartition));
                    // When retainPartialTargets is false, partial target rows are skipped for
                    // every batch, and only a debug line is logged.
                    if (retainPartialTargets)
                        this.PartialTarget.BulkInsert(EnumeratePartialTargets(jobPartition));
                    else
                        Logger.LogDebug("Repository.SubmitBackupJobs: skip saving partial targets");
                    jobPartition.Clear();
                }
            }

            // Writes the leftover jobs. For example, 25,000 jobs are written as batches of 10,000,
            // 10,000 and a final 5,000 here, and TotalJobs becomes "25000".
            if (jobPartition.Count > 0)
            {
                this.BackupJob.BulkInsert(jobPartition);
                this.BackupEvent.BulkInsert(EnumerateJobEvents(jobPartition));
                this.BackupJobExtension.BulkInsert(EnumerateJobExtensions(jobPartition));
                this.MediaOperation.BulkInsert(EnumerateMediaOperations(jobPartition));
                if (retainPartialTargets)
                    this.PartialTarget.BulkInsert(EnumeratePartialTargets(jobPartition));
                else
                    Logger.LogDebug("Repository.SubmitBackupJobs: skip saving partial targets");

                jobPartition.Clear();
            }

            // The count covers every job enumerated across all batches. When updateTotalJobsCount
            // is false, any earlier TotalJobs row is left as it was.
            if (updateTotalJobsCount)
                InsertMiscParameter("TotalJobs", totalJobs.ToString());

            // Levels are inserted only after the whole input has been consumed. If an exception is
            // thrown earlier, no level rows are written by this call.
            this.Level.BulkInsert(levels.Values);

            if (LogMemoryUsage)
                Logger.LogDebug("Repository.SubmitBackupJobs: end, VM = {0}, work = {1}", currentProcess.VirtualMemorySize64, currentProcess.WorkingSet64);
        }

        /// <summary>
        /// Same batching as SubmitBackupJobs, but only InProgressBackupJob rows are written per
        /// batch. There are no child rows and no partial-target option.
        /// </summary>
        public void SubmitInProgressBackupJobs(IEnumerable<InProgressBackupJob> jobsCol)
        {
            var currentProcess = System.Diagnostics.Process.GetCurrentProcess();

            if (LogMemoryUsage)
                Logger.LogDebug("Repository.SubmitInProgressBackupJobs: begin, VM = {0}, work = {1}", currentProcess.VirtualMemorySize64, currentProcess.WorkingSet64);

            // Batch size matches the completed-job path: 10,000 per bulk insert, with capacity for
            // one more item.
            int uploadCnt = 10000;
            int totalJobs = 0;
            List<InProgressBackupJob> jobPartition = new List<InProgressBackupJob>(uploadCnt + 1);
            Dictionary<string, Level> levels = new Dictionary<string, Level>();

            InsertMiscParameter("BuildId", "26E34708");

            foreach (InProgressBackupJob job in jobsCol)
            {
                totalJobs++;
                jobPartition.Add(job);

                // Use the same levels as backupjob to save time.
                if (!levels.ContainsKey(job.ProprietaryLevel))
                {
                    Level newLevel = new Level();
                    newLevel.LevelName = job.ProprietaryLevel;
                    newLevel.CanonicalName = job.CanonicalLevel;
                    newLevel.LevelCode = job.LevelCode;
                    levels.Add(job.ProprietaryLevel, newLevel);
                }

                // No lazy child enumerators read this list, so it can be cleared immediately after
                // the single insert.
                if (jobPartition.Count >= uploadCnt)
                {
                    this.InProgressBackupJob.BulkInsert(jobPartition);
                    jobPartition.Clear();
                }
            }

            if (jobPartition.Count > 0)
            {
                this.InProgressBackupJob.BulkInsert(jobPartition);
                jobPartition.Clear();
            }

            // Always written, even when the count is 0 for an empty input. There is no flag to
            // skip it, unlike TotalJobs.
            InsertMiscParameter("TotalInProgressJobs", totalJobs.ToString());

            // Levels derived from in-progress jobs go into the same Level table that
            // SubmitBackupJobs fills.
            this.Level.BulkInsert(levels.Values);

            if (LogMemoryUsage)
                Logger.LogDebug("Repository.SubmitInProgressBackupJobs: end, VM = {0}, work = {1}", currentProcess.VirtualMemorySize64, currentProcess.WorkingSet64);
        }

        /// <summary>
        /// Writes system events unchanged in batches, then records how many were seen under
        /// TotalSystemEvents.
        /// </summary>
        public void SubmitSystemEvents(IEnumerable<SystemEvent> systemEvents)
        {
            var currentProcess = System.Diagnostics.Process.GetCurrentProcess();

            if (LogMemoryUsage)
                Logger.LogDebug("Repository.SubmitChanges: begin, VM = {0}, work = {1}", currentProcess.VirtualMemorySize64, currentProcess.WorkingSet64);

            // Batches here hold 100 items, far fewer than the 10,000 used for jobs.
            int uploadCnt = 100;
            int totalEvents = 0;
            List<SystemEvent> eventPartition = new List<SystemEvent>(uploadCnt + 1);

            InsertMiscParameter("BuildId", "26E34708");

            foreach (SystemEvent systemEvent in systemEvents)
            {
                totalEvents++;
                eventPartition.Add(systemEvent);

                if (eventPartition.Count >= uploadCnt)
                {
                    this.SystemEvent.BulkInsert(eventPartition);
                    eventPartition.Clear();
                }
            }

            if (eventPartition.Count > 0)
            {
                this.SystemEvent.BulkInsert(eventPartition);
                eventPartition.Clear();
            }

            // Counts every event enumerated. An empty input still stores "0".
            InsertMiscParameter("TotalSystemEvents", totalEvents.ToString());

            if (LogMemoryUsage)
                Logger.LogDebug("Repository.SubmitChanges: end, VM = {0}, work = {1}", currentProcess.VirtualMemorySize64, currentProcess.WorkingSet64);
        }

        /// <summary>
        /// Writes all server events in one bulk insert through a lazy enumerator that assigns
        /// ordinals and default codes. There is no batching, no build marker and no count row.
        /// </summary>
        public void SubmitServerEvents(IEnumerable<ServerEvent> serverEvents)
        {
            this.ServerEvent.BulkInsert(EnumerateServerEvents(serverEvents));
        }

        /// <summary>
        /// The volumes sequence is enumerated twice, once for the records and once for their
        /// extensions. It must yield the same records both times, which a one-shot iterator would
        /// not.
        /// </summary>
        public void SubmitMediaVolumeInventoryRecord(IEnumerable<MediaVolumeInventoryRecord> volumes)
        {
            this.MediaVolumeInventoryRecord.BulkInsert(volumes);
            this.MediaVolumeInventoryRecordExtension.BulkInsert(EnumerateMediaVolumeInventoryRecordExtensions(volumes));
        }

        /// <summary>
        /// Lazily adjusts server events in place as the bulk insert pulls them.
        /// </summary>
        private static IEnumerable<ServerEvent> EnumerateServerEvents(IEnumerable<ServerEvent> events)
        {
            // A null input yields nothing instead of throwing.
            if (events == null)
                yield break;

            // Ordinals restart at 0 on each call and follow input order: the first event gets 0,
            // the second 1, and so on.
            int id = 0;
            foreach (var evt in events)
            {
                evt.Ordinal = id++;
                // A null or empty error code is replaced with a fixed default, so no server event
                // reaches the table without a code.
                if (string.IsNullOrEmpty(evt.ProprietaryErrorCode))
                    evt.ProprietaryErrorCode = "BOC_N0000";
                yield return (evt);
            }
        }

        /// <summary>
        /// Produces each job's events in a fixed order: regular events first, then suppression
        /// summaries, then status events. Ordinals restart at 0 for each job and run without gaps
        /// across the three groups.
        /// </summary>
        private static IEnumerable<BackupEvent> EnumerateJobEvents(IEnumerable<BackupJob> jobs)
        {
            foreach (BackupJob job in jobs)
            {
                // Statuses are written last because they don't use the custom orderer    
                List<BackupEvent> statusEvents = new List<BackupEvent>();
                int ordinalind = 0;
                int numberreported = job.BackupEvent.Count;
                
                // Each event is modified in place, so the job's own event objects carry the new
                // codes and ordinals after the insert.
                foreach (BackupEvent evt in job.BackupEvent)
                {
                    // Same default error code rule as server events.
                    if (string.IsNullOrEmpty(evt.ProprietaryErrorCode))
                        evt.ProprietaryErrorCode = "BOC_N0000";

                    // Events whose Ordinal is long.MaxValue are treated as status events. They are
                    // held back and emitted after everything else for the job.
                    if (evt.Ordinal == long.MaxValue)
                    {
                        statusEvents.Add(evt);
                    }
                    else
                    {
                        // Use the job order instead of event order to preserve proper ordering of events.
                        evt.Ordinal = ordinalind++;
                        yield return (evt);
                    }
                }
                // Adds one summary event per error code whose count is above MessageCap. These
                // summaries get ordinals after the regular events.
                foreach (string errorCode in job.MessageCap.Keys)
                {
                    if (job.MessageCap.ContainsKey(errorCode) && job.MessageCap[errorCode] > MessageCap)
                    {
                        BackupEvent evt = new BackupEvent();
                        evt.Ordinal = ordinalind++;
                        // For example, error code E1 with a count of 250 and a cap of 200 gives
                        // the message "E1 - 250 additional E1 messages have been suppressed".
                        evt.MessageText = String.Format("{0} - {1} additional {0} messages have been suppressed", errorCode, job.MessageCap[errorCode]);
                        evt.ErrorCount = 0;
                        evt.ErrorSet = 0;
                        // The summary's code is the original code with BOC appended, which keeps
                        // it distinct from the events it summarizes.
                        evt.ProprietaryErrorCode = errorCode + "BOC";
                        // Summaries and status events are dated at the job's end, its StartDate
                        // plus JobDuration.
                        evt.EventDate = job.StartDate + job.JobDuration;
                        evt.JobKey = job.Key;
                        yield return (evt);
                    }
                }
                // Status events come last. For example, regular events A and B, one summary and
                // status S get ordinals 0, 1, 2 and 3.
                foreach (BackupEvent evt in statusEvents)
                {
                    evt.Ordinal = ordinalind++;
                    evt.EventDate = job.StartDate + job.JobDuration;
                    yield return (evt);
                }
            }
        }

        /// <summary>
        /// Yields each job's extension rows and fills in a missing JobKey from the owning job. A
        /// key that is already set is kept.
        /// </summary>
        private static IEnumerable<BackupJobExtension> EnumerateJobExtensions(IEnumerable<BackupJob> jobs)
        {
            foreach (BackupJob job in jobs)
            {
                foreach (BackupJobExtension evt in job.BackupJobExtension)
                {
                    evt.JobKey = evt.JobKey ?? job.Key;
                    yield return (evt);
                }
            }
        }

        /// <summary>
        /// Yields each job's media operations and fills every missing field from the job. The
        /// operation code defaults to W, and the start, duration, byte count and key default to the
        /// job's values.
        /// </summary>
        private static IEnumerable<MediaOperation> EnumerateMediaOperations(IEnumerable<BackupJob> jobs)
        {
            foreach (BackupJob job in jobs)
            {
                // Rows come out in the enumeration order of the job's MediaOps values.
                foreach (MediaOperation evt in job.MediaOps.Values)
                {
                    evt.JobKey = evt.JobKey ?? job.Key;
                    evt.StartDate = evt.StartDate ?? job.StartDate;
                    evt.Duration = evt.Duration ?? job.JobDuration;
                    evt.Operation = evt.Operation ?? "W";
                    evt.ByteCount = evt.ByteCount ?? job.ByteCount;
                    yield return (evt);
                }
            }
        }

        /// <summary>
        /// Turns each job's partial target names into PartialTarget rows with sequential IDs.
        /// </summary>
        private static IEnumerable<PartialTarget> EnumeratePartialTargets(IEnumerable<BackupJob> jobs)
        {
            // The ID counter restarts at 0 on each call. SubmitBackupJobs calls this once per
            // batch, so IDs restart in every batch of 10,000 jobs.
            long id = 0;
            foreach (BackupJob job in jobs)
            {
                // A job with no partial targets falls back to its own TargetName, unless that name
                // is empty, "?" or "unknown", in which case the job produces no rows.
                if (job.PartialTargets.Count == 0 &&
                    !(String.IsNullOrEmpty(job.TargetName) || job.TargetName == "?" || job.TargetName == "unknown"))
                {
                    // This adds the name to the job's own list, so the fallback stays on the job
                    // after this call.
                    job.PartialTargets.Add(job.TargetName);
                }
                foreach (var partialTargetName in job.PartialTargets)
                {
                    PartialTarget partialTarget = new PartialTarget();
                    partialTarget.ID = id++;
                    partialTarget.JobKey = job.Key;
                    partialTarget.PartialTargetName = partialTargetName;
                    yield return (partialTarget);
                }
            }
        }

        /// <summary>
        /// Yields the extension rows of every volume record. A null sequence or a null record
        /// yields nothing for that part instead of throwing.
        /// </summary>
        private static IEnumerable<MediaVolumeInventoryRecordExtension> EnumerateMediaVolumeInventoryRecordExtensions(IEnumerable<MediaVolumeInventoryRecord> mediaVolumeInventoryRecords)
        {
            if (mediaVolumeInventoryRecords != null)
            {
                foreach (MediaVolumeInventoryRecord mediaVolumeInventoryRecord in mediaVolumeInventoryRecords)
                {
                    if (mediaVolumeInventoryRecord != null)
                    {
                        foreach (MediaVolumeInventoryRecordExtension extensionRecord in mediaVolumeInventoryRecord?.MediaVolumeInventoryRecordExtension)
                        {
                            // An extension without a volume name inherits its parent record's
                            // name. A name that is already set is kept.
                            extensionRecord.VolumeName = extensionRecord?.VolumeName ?? mediaVolumeInventoryRecord?.VolumeName;
                            yield return (extensionRecord);
                        }
                    }
                }
            }
        }

        public void SetCaseSensitiveLikeOperator()
        {
            if (Connection.State == ConnectionState.Closed)
                Connection.Open();

            IDbCommand cmd = Connection.CreateCommand();
            cmd.CommandText = String.Format("PRAGMA case_sensitive_like = true");
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Restores case-insensitive LIKE matching on the shared connection, which opens here first
        /// if it is closed.
        /// </summary>
        public void SetCaseInSensitiveLikeOperator()
        {
            if (Connection.State == ConnectionState.Closed)
                Connection.Open();

            IDbCommand cmd = Connection.CreateCommand();
            cmd.CommandText = String.Format("PRAGMA case_sensitive_like = false");
            cmd.ExecuteNonQuery();
        }


        /// <summary>
        /// Writes replication spans in batches of 100, then records their total under
        /// TotalReplicationSpans. The spans are inserted as given, with no field defaults.
        /// </summary>
        public void SubmitReplicationSpans(IEnumerable<DrReplicationSpan> spansCol)
        {
            var currentProcess = System.Diagnostics.Process.GetCurrentProcess();

            if (LogMemoryUsage)
                Logger.LogDebug("Repository.SubmitReplicationSpans: begin, VM = {0}, work = {1}", currentProcess.VirtualMemorySize64, currentProcess.WorkingSet64);

            int uploadCnt = 100;
            int totalSpans = 0;
            List<DrReplicationSpan> spanPartition = new List<DrReplicationSpan>(uploadCnt + 1);

            InsertMiscParameter("BuildId", "26E34708");

            foreach (DrReplicationSpan span in spansCol)
            {
                totalSpans++;
                spanPartition.Add(span);
                // Flushes each full batch of 100. The remainder is written after the loop.
                if (spanPartition.Count >= uploadCnt)
                {
                    this.DrReplicationSpan.BulkInsert(spanPartition);
                    spanPartition.Clear();
                }
            }

            if (spanPartition.Count > 0)
            {
                this.DrReplicationSpan.BulkInsert(spanPartition);
                spanPartition.Clear();
            }

            // Always written, even for an empty input, where it stores "0".
            InsertMiscParameter("TotalReplicationSpans", totalSpans.ToString());

            if (LogMemoryUsage)
                Logger.LogDebug("Repository.SubmitReplicationSpans: end, VM = {0}, work = {1}", currentProcess.VirtualMemorySize64, currentProcess.WorkingSet64);
        }

        /// <summary>
        /// Writes alerts in batches of 100 and stores the count under TotalAlerts. The shape
        /// matches the other disaster recovery submitters.
        /// </summary>
        public void SubmitAlerts(IEnumerable<DrAlert> alertsCol)
        {
            var currentProcess = System.Diagnostics.Process.GetCurrentProcess();

            if (LogMemoryUsage)
                Logger.LogDebug("Repository.SubmitAlerts: begin, VM = {0}, work = {1}", currentProcess.VirtualMemorySize64, currentProcess.WorkingSet64);

            int uploadCnt = 100;
            int totalAlerts = 0;
            List<DrAlert> alertPartition = new List<DrAlert>(uploadCnt + 1);

            InsertMiscParameter("BuildId", "26E34708");

            foreach (DrAlert alert in alertsCol)
            {
                totalAlerts++;
                alertPartition.Add(alert);

                if (alertPartition.Count >= uploadCnt)
                {
                    this.DrAlert.BulkInsert(alertPartition);
                    alertPartition.Clear();
                }
            }

            if (alertPartition.Count > 0)
            {
                this.DrAlert.BulkInsert(alertPartition);
                alertPartition.Clear();
            }

            // Replaces any earlier TotalAlerts value, so the row reflects only the latest call.
            InsertMiscParameter("TotalAlerts", totalAlerts.ToString());

            if (LogMemoryUsage)
                Logger.LogDebug("Repository.SubmitAlerts: end, VM = {0}, work = {1}", currentProcess.VirtualMemorySize64, currentProcess.WorkingSet64);
        }

        /// <summary>
        /// Writes disaster recovery events in batches of 100 and stores the count under
        /// TotalEvents.
        /// </summary>
        public void SubmitEvents(IEnumerable<DrEvent> eventsCol)
        {
            var currentProcess = System.Diagnostics.Process.GetCurrentProcess();

            if (LogMemoryUsage)
                Logger.LogDebug("Repository.SubmitEvents: begin, VM = {0}, work = {1}", currentProcess.VirtualMemorySize64, currentProcess.WorkingSet64);

            int uploadCnt = 100;
            int totalEvents = 0;
            List<DrEvent> eventPartition = new List<DrEvent>(uploadCnt + 1);

            InsertMiscParameter("BuildId", "26E34708");

            foreach (DrEvent evt in eventsCol)
            {
                totalEvents++;
                eventPartition.Add(evt);

                if (eventPartition.Count >= uploadCnt)
                {
                    this.DrEvent.BulkInsert(eventPartition);
                    eventPartition.Clear();
                }
            }

            if (eventPartition.Count > 0)
            {
                this.DrEvent.BulkInsert(eventPartition);
                eventPartition.Clear();
            }

            // Replaces any earlier TotalEvents value with this call's count.
            InsertMiscParameter("TotalEvents", totalEvents.ToString());

            if (LogMemoryUsage)
                Logger.LogDebug("Repository.SubmitEvents: end, VM = {0}, work = {1}", currentProcess.VirtualMemorySize64, currentProcess.WorkingSet64);
        }

        /// <summary>
        /// Writes states in batches of 100 and stores the count under TotalStates.
        /// </summary>
        public void SubmitStates(IEnumerable<DrState> statesCol)
        {
            var currentProcess = System.Diagnostics.Process.GetCurrentProcess();

            if (LogMemoryUsage)
                Logger.LogDebug("Repository.SubmitStates: begin, VM = {0}, work = {1}", currentProcess.VirtualMemorySize64, currentProcess.WorkingSet64);

            int uploadCnt = 100;
            int totalStates = 0;
            List<DrState> statePartition = new List<DrState>(uploadCnt + 1);

            InsertMiscParameter("BuildId", "26E34708");

            foreach (DrState state in statesCol)
            {
                totalStates++;
                statePartition.Add(state);

                if (statePartition.Count >= uploadCnt)
                {
                    this.DrState.BulkInsert(statePartition);
                    statePartition.Clear();
                }
            }

            if (statePartition.Count > 0)
            {
                this.DrState.BulkInsert(statePartition);
                statePartition.Clear();
            }

            // Replaces any earlier TotalStates value with this call's count.
            InsertMiscParameter("TotalStates", totalStates.ToString());

            if (LogMemoryUsage)
                Logger.LogDebug("Repository.SubmitStates: end, VM = {0}, work = {1}", currentProcess.VirtualMemorySize64, currentProcess.WorkingSet64);
        }

        /// <summary>
        /// Writes state data in batches of 100 and stores the count under TotalStateData.
        /// </summary>
        public void SubmitStateData(IEnumerable<DrStateData> stateDataCol)
        {
            var currentProcess = System.Diagnostics.Process.GetCurrentProcess();

            if (LogMemoryUsage)
                Logger.LogDebug("Repository.SubmitStateData: begin, VM = {0}, work = {1}", currentProcess.VirtualMemorySize64, currentProcess.WorkingSet64);

            int uploadCnt = 100;
            int totalStateData = 0;
            List<DrStateData> stateDataPartition = new List<DrStateData>(uploadCnt + 1);

            InsertMiscParameter("BuildId", "26E34708");

            foreach (DrStateData stateData in stateDataCol)
            {
                totalStateData++;
                stateDataPartition.Add(stateData);

                if (stateDataPartition.Count >= uploadCnt)
                {
                    this.DrStateData.BulkInsert(stateDataPartition);
                    stateDataPartition.Clear();
                }
            }

            if (stateDataPartition.Count > 0)
            {
                this.DrStateData.BulkInsert(stateDataPartition);
                stateDataPartition.Clear();
            }

            // Replaces any earlier TotalStateData value with this call's count.
            InsertMiscParameter("TotalStateData", totalStateData.ToString());

            if (LogMemoryUsage)
                Logger.LogDebug("Repository.SubmitStateData: end, VM = {0}, work = {1}", currentProcess.VirtualMemorySize64, currentProcess.WorkingSet64);
        }

        #region Table Declare

        /// <summary>
        /// Receives the per-job events produced by EnumerateJobEvents, with ordinals already
        /// assigned.
        /// </summary>
        public Table<BackupEvent> BackupEvent
        {
            get { return this.GetTable<BackupEvent>(); }
        }

        /// <summary>
        /// Target of the job batches in SubmitBackupJobs. The raw completion-date query reads the
        /// BackupJob table's StartDate and JobDuration columns directly.
        /// </summary>
        public Table<BackupJob> BackupJob
        {
            get { return this.GetTable<BackupJob>(); }
        }

        public Table<BackupJobExtension> BackupJobExtension
        {
            get { return this.GetTable<BackupJobExtension>(); }
        }

        public Table<InProgressBackupJob> InProgressBackupJob
        {
            get { return this.GetTable<InProgressBackupJob>(); }
        }

        public Table<Client> Client
        {
            get { return this.GetTable<Client>(); }
        }

        public Table<ClientTag> ClientTag
        {
            get { return this.GetTable<ClientTag>(); }
        }

        public Table<ClientExtension> ClientExtension
        {
            get { return this.GetTable<ClientExtension>(); }
        }

        public Table<Lcdp> Lcdp
        {
            get { return this.GetTable<Lcdp>(); }
        }

        /// <summary>
        /// Receives the deduplicated levels from both job submit methods, once per call.
        /// </summary>
        public Table<Level> Level
        {
            get { return this.GetTable<Level>(); }
        }

        public Table<MediaDeviceInventory> MediaDeviceInventory
        {
            get { return this.GetTable<MediaDeviceInventory>(); }
        }

        public Table<MediaDeviceInventoryRecord> MediaDeviceInventoryRecord
        {
            get { return this.GetTable<MediaDeviceInventoryRecord>(); }
        }

        public Table<MediaError> MediaError
        {
            get { return this.GetTable<MediaError>(); }
        }

        public Table<MediaImageInventory> MediaImageInventory
        {
            get { return this.GetTable<MediaImageInventory>(); }
        }

        public Table<MediaImageInventoryRecord> MediaImageInventoryRecord
        {
            get { return this.GetTable<MediaImageInventoryRecord>(); }
        }

        public Table<MediaMount> MediaMount
        {
            get { return this.GetTable<MediaMount>(); }
        }

        public Table<MediaOperation> MediaOperation
        {
            get { return this.GetTable<MediaOperation>(); }
        }

        public Table<MediaPoolInventory> MediaPoolInventory
        {
            get { return this.GetTable<MediaPoolInventory>(); }
        }

        public Table<MediaPoolInventoryRecord> MediaPoolInventoryRecord
        {
            get { return this.GetTable<MediaPoolInventoryRecord>(); }
        }

        public Table<MediaSnapshotInventory> MediaSnapshotInventory
        {
            get { return this.GetTable<MediaSnapshotInventory>(); }
        }

        public Table<MediaDdFiles> MediaDdFiles
        {
            get { return this.GetTable<MediaDdFiles>(); }
        }

        public Table<MediaVolumeInventory> MediaVolumeInventory
        {
            get { return this.GetTable<MediaVolumeInventory>(); }
        }

        public Table<MediaVolumeInventoryRecord> MediaVolumeInventoryRecord
        {
            get { return this.GetTable<MediaVolumeInventoryRecord>(); }
        }

        public Table<MediaVolumeInventoryRecordExtension> MediaVolumeInventoryRecordExtension
        {
            get { return this.GetTable<MediaVolumeInventoryRecordExtension>(); }
        }

        public Table<MediaBucketInventory> MediaBucketInventory
        {
            get { return this.GetTable<MediaBucketInventory>(); }
        }

        public Table<MisC> MisC
        {
            get { return this.GetTable<MisC>(); }
        }

        public Table<CmdbClient> CmdbClient
        {
            get { return this.GetTable<CmdbClient>(); }
        }

        public Table<CmdbZone> CmdbZone
        {
            get { return this.GetTable<CmdbZone>(); }
        }

        public Table<CmdbClientZone> CmdbClientZone
        {
            get { return this.GetTable<CmdbClientZone>(); }
        }

        public Table<NBUPolicyClient> NBUPolicyClient
        {
            get { return this.GetTable<NBUPolicyClient>(); }
        }

        public Table<NBUPolicyConFig> NBUPolicyConFig
        {
            get { return this.GetTable<NBUPolicyConFig>(); }
        }

        public Table<NBUPolicyInfo> NBUPolicyInfo
        {
            get { return this.GetTable<NBUPolicyInfo>(); }
        }

        public Table<NBUPolicyRetention> NBUPolicyRetention
        {
            get { return this.GetTable<NBUPolicyRetention>(); }
        }

        public Table<NBUPolicySchedule> NBUPolicySchedule
        {
            get { return this.GetTable<NBUPolicySchedule>(); }
        }

        public Table<NBUPolicyScheduleDate> NBUPolicyScheduleDate
        {
            get { return this.GetTable<NBUPolicyScheduleDate>(); }
        }

        public Table<NBUPolicyScheduleMultipleCopies> NBUPolicyScheduleMultipleCopies
        {
            get { return this.GetTable<NBUPolicyScheduleMultipleCopies>(); }
        }

        public Table<NBUPolicyScheduleWindow> NBUPolicyScheduleWindow
        {
            get { return this.GetTable<NBUPolicyScheduleWindow>(); }
        }

        public Table<NBUPolicyStorageLifeCycle> NBUPolicyStorageLifeCycle
        {
            get { return this.GetTable<NBUPolicyStorageLifeCycle>(); }
        }

        public Table<NBUPolicyStorageUnit> NBUPolicyStorageUnit
        {
            get { return this.GetTable<NBUPolicyStorageUnit>(); }
        }

        public Table<NBUPolicyStorageUnitGroup> NBUPolicyStorageUnitGroup
        {
            get { return this.GetTable<NBUPolicyStorageUnitGroup>(); }
        }

        public Table<NBUPolicyTarget> NBUPolicyTarget
        {
            get { return this.GetTable<NBUPolicyTarget>(); }
        }

        /// <summary>
        /// Filled by SubmitBackupJobs only when retainPartialTargets is true.
        /// </summary>
        public Table<PartialTarget> PartialTarget
        {
            get { return this.GetTable<PartialTarget>(); }
        }

        public Table<DrReplicationSpan> DrReplicationSpan
        {
            get { return this.GetTable<DrReplicationSpan>(); }
        }

        public Table<DrAlert> DrAlert
        {
            get { return this.GetTable<DrAlert>(); }
        }

        public Table<DrEvent> DrEvent
        {
            get { return this.GetTable<DrEvent>(); }
        }

        public Table<DrState> DrState
        {
            get { return this.GetTable<DrState>(); }
        }

        public Table<DrStateData> DrStateData
        {
            get { return this.GetTable<DrStateData>(); }
        }

        /// <summary>
        /// Filled by SubmitServerEvents. The completion-date fallback reads the ServerEvent table's
        /// EventDate column with raw SQL.
        /// </summary>
        public Table<ServerEvent> ServerEvent
        {
            get { return this.GetTable<ServerEvent>(); }
        }

        /// <summary>
        /// Filled in batches of 100 by SubmitSystemEvents.
        /// </summary>
        public Table<SystemEvent> SystemEvent
        {
            get { return this.GetTable<SystemEvent>(); }
        }

        public Table<TsmPolicyAdminSchedules> TsmPolicyAdMInSchedules
        {
            get { return this.GetTable<TsmPolicyAdminSchedules>(); }
        }

        public Table<TsmPolicyARCopyGroups> TsmPolicyARCopyGroups
        {
            get { return this.GetTable<TsmPolicyARCopyGroups>(); }
        }

        public Table<TsmPolicyAssociations> TsmPolicyAssociations
        {
            get { return this.GetTable<TsmPolicyAssociations>(); }
        }

        public Table<TsmPolicyBUCopyGroups> TsmPolicyBUCopyGroups
        {
            get { return this.GetTable<TsmPolicyBUCopyGroups>(); }
        }

        public Table<TsmPolicyClientOpts> TsmPolicyClientOpts
        {
            get { return this.GetTable<TsmPolicyClientOpts>(); }
        }

        public Table<TsmPolicyClientSchedules> TsmPolicyClientSchedules
        {
            get { return this.GetTable<TsmPolicyClientSchedules>(); }
        }

        public Table<TsmPolicyClopTSets> TsmPolicyClopTSets
        {
            get { return this.GetTable<TsmPolicyClopTSets>(); }
        }

        public Table<TsmPolicyDomains> TsmPolicyDomains
        {
            get { return this.GetTable<TsmPolicyDomains>(); }
        }

        public Table<TsmPolicyMGmtClasses> TsmPolicyMGmtClasses
        {
            get { return this.GetTable<TsmPolicyMGmtClasses>(); }
        }

        public Table<TsmPolicyNodes> TsmPolicyNodes
        {
            get { return this.GetTable<TsmPolicyNodes>(); }
        }

        public Table<TsmPolicyOptions> TsmPolicyOptions
        {
            get { return this.GetTable<TsmPolicyOptions>(); }
        }

        public Table<TsmPolicyPolicySets> TsmPolicyPolicySets
        {
            get { return this.GetTable<TsmPolicyPolicySets>(); }
        }

        public Table<TsmPolicySTGPools> TsmPolicySTGPools
        {
            get { return this.GetTable<TsmPolicySTGPools>(); }
        }

        public Table<VCluster> VCluster
        {
            get { return this.GetTable<VCluster>(); }
        }

        public Table<VDataStore> VDataStore
        {
            get { return this.GetTable<VDataStore>(); }
        }

        public Table<VersionInfo> VersionInfo
        {
            get { return this.GetTable<VersionInfo>(); }
        }

        public Table<VHost> VHost
        {
            get { return this.GetTable<VHost>(); }
        }

        public Table<VHostCluster> VHostCluster
        {
            get { return this.GetTable<VHostCluster>(); }
        }

        public Table<VHostNetwork> VHostNetwork
        {
            get { return this.GetTable<VHostNetwork>(); }
        }

        public Table<VIpPool> VIpPool
        {
            get { return this.GetTable<VIpPool>(); }
        }

        public Table<VIpRange> VIpRange
        {
            get { return this.GetTable<VIpRange>(); }
        }

        public Table<VIpPoolRange> VIpPoolRange
        {
            get { return this.GetTable<VIpPoolRange>(); }
        }

        public Table<VMachine> VMachine
        {
            get { return this.GetTable<VMachine>(); }
        }

        public Table<VTask> VTask
        {
            get { return this.GetTable<VTask>(); }
        }

        public Table<VEvent> VEvent
        {
            get { return this.GetTable<VEvent>(); }
        }

        public Table<VMachineDataStore> VMachineDataStore
        {
            get { return this.GetTable<VMachineDataStore>(); }
        }

        public Table<VMachineNetwork> VMachineNetwork
        {
            get { return this.GetTable<VMachineNetwork>(); }
        }

        public Table<VNetwork> VNetwork
        {
            get { return this.GetTable<VNetwork>(); }
        }

        public Table<VNetworkPool> VNetworkPool
        {
            get { return this.GetTable<VNetworkPool>(); }
        }

        public Table<VDataCenter> VDataCenter
        {
            get { return this.GetTable<VDataCenter>(); }
        }

        public Table<VManager> VManager
        {
            get { return this.GetTable<VManager>(); }
        }

        public Table<VDevice> VDevice
        {
            get { return this.GetTable<VDevice>(); }
        }

        public Table<VMFile> VMFile
        {
            get { return this.GetTable<VMFile>(); }
        }

        public Table<VMSnapshot> VMSnapshot
        {
            get { return this.GetTable<VMSnapshot>(); }
        }

        public Table<VMDiskExtent> VMDiskExtent
        {
            get { return this.GetTable<VMDiskExtent>(); }
        }

        public Table<VMDiskFile> VMDiskFile
        {
            get { return this.GetTable<VMDiskFile>(); }
        }

        public Table<VPerfCounter> VPerfCounter
        {
            get { return this.GetTable<VPerfCounter>(); }
        }

        public Table<VPerfCounterInstance> VPerfCounterInstance
        {
            get { return this.GetTable<VPerfCounterInstance>(); }
        }

        public Table<VPerfStats> VPerfStats
        {
            get { return this.GetTable<VPerfStats>(); }
        }

        public Table<PolicyCalendar> PolicyCalendar
        {
            get { return this.GetTable<PolicyCalendar>(); }
        }

        public Table<PolicyClient> PolicyClient
        {
            get { return this.GetTable<PolicyClient>(); }
        }

        public Table<PolicyClientOptions> PolicyClientOptions
        {
            get { return this.GetTable<PolicyClientOptions>(); }
        }

        public Table<PolicyCopy> PolicyCopy
        {
            get { return this.GetTable<PolicyCopy>(); }
        }

        public Table<PolicyCopyOptions> PolicyCopyOptions
        {
            get { return this.GetTable<PolicyCopyOptions>(); }
        }

        public Table<PolicyInfo> PolicyInfo
        {
            get { return this.GetTable<PolicyInfo>(); }
        }

        public Table<PolicyInfoOptions> PolicyInfoOptions
        {
            get { return this.GetTable<PolicyInfoOptions>(); }
        }

        public Table<PolicySchedule> PolicySchedule
        {
            get { return this.GetTable<PolicySchedule>(); }
        }

        public Table<PolicyScheduleOptions> PolicyScheduleOptions
        {
            get { return this.GetTable<PolicyScheduleOptions>(); }
        }

        public Table<PolicyTarget> PolicyTarget
        {
            get { return this.GetTable<PolicyTarget>(); }
        }

        public Table<PolicyTargetOptions> PolicyTargetOptions
        {
            get { return this.GetTable<PolicyTargetOptions>(); }
        }

        public Table<PolicyWindow> PolicyWindow
        {
            get { return this.GetTable<PolicyWindow>(); }
        }

        public Table<ResourceCostDetails> ResourceCostDetails
        {
            get { return this.GetTable<ResourceCostDetails>(); }
        }

        #endregion
    }
}
