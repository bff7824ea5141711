/*
 * Stores collected backup and replication data in a SQLite database through DbLinq, and reads and
 * writes single name/value settings in the misc table. Each Submit method streams its input into
 * lists, flushes each full batch through BulkInsert and flushes the remainder at the end. The
 * batch methods write BuildId to misc first and, in most cases, a row count afterwards. Backup-job
 * batches go through private iterators that renumber ordinals and fill missing fields while they
 * are enumerated. Raw SQL methods open the shared Connection if it is closed and leave it open for
 * the calls that follow.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Diagnostics;
using System.Linq.Expressions;
using DbLinq.Vendor;
using DbLinq.Data.Linq;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.Data.Common;
using DbLinq.Sqlite;

namespace Selrifen.ManagedAPI
{
	/// <summary>
	/// Data context for one SQLite store. It mixes raw-command helpers for the misc table with
	/// batched bulk inserts and a typed table accessor per mapped entity. The nested classes at the
	/// end map extra tables that only this context exposes.
	/// </summary>
	public class Repository : SelrifenDataContext
	{
        /// <summary>
        /// These limits are enforced by truncation in SetServerVersion and SetServerPlatform, not
        /// by rejecting input. As public consts, their values are compiled into any caller that
        /// reads them.
        /// </summary>
        public const int MaxServerVersionLength = 50;
        public const int MaxServerPlatformLength = 30;

        /// <summary>
        /// Off by default. When true, each Submit method logs the process's virtual memory and
        /// working set at its start and end at debug level. It has no effect on what is written.
        /// </summary>
        public bool LogMemoryUsage;

        /// <summary>
        /// Converts with SelrifenUtils.ToSelrifenDate and stores the result through the long
        /// overload, so both overloads write the same key and format.
        /// </summary>
        public void SetLatestCompletionDate(DateTime latestCompletionDate, string updateType = null)
        {
            SetLatestCompletionDate(SelrifenUtils.ToSelrifenDate(latestCompletionDate), updateType);
        }

        /// <summary>
        /// The key is the optional prefix followed by "latestcompletiondate", so each update type
        /// keeps its own row in misc. The value is stored as the raw long, not as text.
        /// </summary>
        public void SetLatestCompletionDate(long latestCompletionUnixTicks, string updateType = null)
        {
            // A null updateType concatenates as an empty string. For example, null gives
            // "latestcompletiondate" and "full" gives "fulllatestcompletiondate".
            string argName = updateType + "latestcompletiondate";
            // The converted DateTime is used only for the log line. The database receives
            // latestCompletionUnixTicks unchanged.
            DateTime dateTime = SelrifenUtils.FromSelrifenDate(latestCompletionUnixTicks);
            Logger.LogInfo("Repository: Setting latest completion date to {0:u} ({1}).", dateTime, latestCompletionUnixTicks);
            using (DbCommand cmd = this.CreateCommand())
            {
                cmd.Parameters.Add(new SQLiteParameter("@name", argName));
                cmd.Parameters.Add(new SQLiteParameter("@value", latestCompletionUnixTicks));
                // Deleting before inserting in one command keeps at most one row per name when
                // writes go through these helpers, and the misc table needs no unique constraint.
                // A missing row before the call is not an error, because the DELETE then removes
                // nothing.
                cmd.CommandText = @"
                    DELETE FROM misc WHERE name = @name;
                    INSERT INTO misc (name, value) VALUES(@name, @value);
";
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Converts endDate to the long date form, asks ComputelatestCompletionUnixTicks for a
        /// completion point before it and converts the result back. It returns null when neither
        /// source table has a qualifying row.
        /// </summary>
        private DateTime? ComputeLatestCompletionDate(DateTime endDate)
        {
            DateTime? latestCompletionDate = null;

            long? computedUnixTicks = this.ComputelatestCompletionUnixTicks(SelrifenUtils.ToSelrifenDate(endDate));
            if (computedUnixTicks.HasValue)
            {
                latestCompletionDate = SelrifenUtils.FromSelrifenDate(computedUnixTicks.Value);
            }
            return latestCompletionDate;
        }

        /// <summary>
        /// Finds the most recent completion value strictly before endDate. It looks first at backup
        /// job end times (StartDate + JobDuration) and falls back to ServerEvent dates only when no
        /// job qualifies. A value equal to endDate never qualifies, because both queries use a
        /// strict "&lt;".
        /// </summary>
        private long? ComputelatestCompletionUnixTicks(long endDate)
        {
            long? result = null;

            // Raw commands need an open connection. The connection is opened lazily here and left
            // open for later calls.
            if (this.Connection.State == ConnectionState.Closed)
            {
                this.Connection.Open();
            }

            var psCmd = Connection.CreateCommand();
            // The same parameter collection serves both queries below, so the fallback query
            // reuses @endDate without adding it again.
            psCmd.Parameters.Add(new SQLiteParameter("@endDate", endDate));

            // Rows with a null StartDate or JobDuration are excluded. Ordering by the summed end
            // time descending with LIMIT 1 returns the single latest end before @endDate.
            psCmd.CommandText = string.Format(@"
                SELECT (StartDate + JobDuration) AS EndDate
                FROM   BackupJob
                WHERE  StartDate IS NOT NULL
                AND    JobDuration IS NOT NULL
                AND    (StartDate + JobDuration) < @endDate
                ORDER BY (StartDate + JobDuration) DESC
                LIMIT 1
            ");
            // ExecuteScalar returns null when there are no rows. A result that does not unbox to a
            // long also becomes null through "as long?", and that sends control to the fallback
            // query.
            result = psCmd.ExecuteScalar() as long?;

            // The fallback runs only when no backup job ended before endDate.
            if (result == null)
            {
                psCmd.CommandText = string.Format(@"
                    SELECT EventDate
                    FROM   ServerEvent
                    WHERE  EventDate IS NOT NULL
                    AND    EventDate < @endDate
                    ORDER BY EventDate DESC
                    LIMIT 1
                ");
                result = psCmd.ExecuteScalar() as long?;

                if (result != null)
                {
                    // Moves the event-based result back by 60 * 60 * 1000 = 3,600,000 in the
                    // stored date units. For example, an event at 10,000,000 yields 6,400,000.
                    result = result.Value - (60 * 60 * 1000);
                }
            }

            return result;
        }

        /// <summary>
        /// Writes under the fixed key "lastsuccessfulstorageupdate" with no update-type prefix. It
        /// uses the same delete-then-insert upsert as SetLatestCompletionDate.
        /// </summary>
        public void SetLastSuccesfulStorageUpdate(DateTime latestCompletionDate)
        {
            long latestCompletionUnixTicks = SelrifenUtils.ToSelrifenDate(latestCompletionDate);           
            Logger.LogInfo("Repository: Setting latest completion date to {0:u} ({1}).", latestCompletionDate, latestCompletionUnixTicks);
            using (DbCommand cmd = this.CreateCommand())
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
        /// Each field stays null unless its misc row exists and its value parses as a long. Callers
        /// must therefore test HasValue on each field separately.
        /// </summary>
        public struct DrDates
        {
            public DateTime? DateDrLcdReplicationSpans;
            public DateTime? DateDrLatestAlertDate;
            public DateTime? DateDrLatestEventDate;
            public DateTime? DateDrLastStateSnapshot;
        }

        /// <summary>
        /// Runs four scalar lookups in turn on one command, changing only CommandText. Each lookup
        /// fills its field independently, so a missing key leaves only that field null.
        /// </summary>
        public DrDates GetLastDisasterRecoveryServerDates()
        {
            Repository.DrDates result = new Repository.DrDates();

            if (this.Connection.State == ConnectionState.Closed)
            {
                this.Connection.Open();
            }

            var psCmd = Connection.CreateCommand();

            psCmd.CommandText = "SELECT value FROM misc WHERE name = 'dr_lcd_replication_spans';";
            // The value must come back as a string that long.TryParse accepts. A missing row, a
            // null, a non-string value or unparseable text all give false, and the field is left
            // null.
            if (long.TryParse(psCmd.ExecuteScalar() as string, out long unixTicks))
            {
                result.DateDrLcdReplicationSpans = SelrifenUtils.FromSelrifenDate(unixTicks);
            }

            psCmd.CommandText = "SELECT value FROM misc WHERE name = 'dr_latest_alert_date';";
            if (long.TryParse(psCmd.ExecuteScalar() as string, out unixTicks))
            {
                result.DateDrLatestAlertDate = SelrifenUtils.FromSelrifenDate(unixTicks);
            }

            psCmd.CommandText = "SELECT value FROM misc WHERE name = 'dr_latest_event_date';";
            if (long.TryParse(psCmd.ExecuteScalar() as string, out unixTicks))
            {
                result.DateDrLatestEventDate = SelrifenUtils.FromSelrifenDate(unixTicks);
            }

            psCmd.CommandText = "SELECT value FROM misc WHERE name = 'dr_last_state_snapshot';";
            if (long.TryParse(psCmd.ExecuteScalar() as string, out unixTicks))
            {
                result.DateDrLastStateSnapshot = SelrifenUtils.FromSelrifenDate(unixTicks);
            }

            return result;
        }

        public struct ReDates
        {
            public DateTime? DateReLatestProductDate;
            public DateTime? DateReLatestCollectedDate;
        }

        /// <summary>
        /// Uses the same lookup-and-parse pattern as GetLastDisasterRecoveryServerDates for two
        /// misc keys. Each field is set only when its row holds a parseable string.
        /// </summary>
        public ReDates GetLastRequestExtensionServerDates()
        {
            ReDates result = new ReDates();

            if (this.Connection.State == ConnectionState.Closed)
            {
                this.Connection.Open();
            }

            var psCmd = Connection.CreateCommand();

            psCmd.CommandText = "SELECT value FROM misc WHERE name = 're_latest_product_date';";
            if (long.TryParse(psCmd.ExecuteScalar() as string, out long unixTicks))
            {
                result.DateReLatestProductDate = SelrifenUtils.FromSelrifenDate(unixTicks);
            }

            psCmd.CommandText = "SELECT value FROM misc WHERE name = 're_latest_collected_date';";
            if (long.TryParse(psCmd.ExecuteScalar() as string, out unixTicks))
            {
                result.DateReLatestCollectedDate = SelrifenUtils.FromSelrifenDate(unixTicks);
            }

            return result;
        }

        /// <summary>
        /// serverVersion must not be null, because Length is read before anything else. The value
        /// is stored as text under the key "serverversion".
        /// </summary>
        public void SetServerVersion(string serverVersion)
        {
            // Keeps the first 50 characters. For example, a 65-character version string is stored
            // as its first 50 characters and the rest is dropped without an error.
            if (serverVersion.Length > MaxServerVersionLength)
            {
                // Truncate.
                serverVersion = serverVersion.Substring(0, Repository.MaxServerVersionLength);
            }

            using (DbCommand cmd = this.CreateCommand())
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
        /// Follows the same null precondition and truncate-then-upsert steps as SetServerVersion,
        /// with a 30-character limit and the key "serverplatform".
        /// </summary>
        public void SetServerPlatform(string serverPlatform)
        {
            if (serverPlatform.Length > MaxServerPlatformLength)
            {
                // Truncate.
                serverPlatform = serverPlatform.Substring(0, Repository.MaxServerPlatformLength);
            }

            using (DbCommand cmd = this.CreateCommand())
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
        /// Clamps the computed completion date into the range from startDate to endDate and stores
        /// it through SetLatestCompletionDate with the same updateType prefix.
        /// </summary>
        public void SetComputedLatestCompletionDate(DateTime startDate, DateTime endDate, string updateType = null)
        {
            DateTime? computedLatestCompletionDate = ComputeLatestCompletionDate(endDate);

            // Try to sanitize the suggested end date so it doesn't fall out of the specified range.
            // Start with the suggested date or fall back to the requested start date.
            if (computedLatestCompletionDate == null || computedLatestCompletionDate < startDate)
            {
                // A null or too-early result falls back to startDate. For example, with start at
                // 08:00, end at 12:00 and a computed 06:00, the stored value is 08:00.
                computedLatestCompletionDate = startDate;
            }

            // If we still have a date outside of the requested range, pull it back.
            if (computedLatestCompletionDate > endDate)
            {
                // This check runs after the start check, so endDate wins when startDate is later
                // than endDate. For example, with start at 14:00 and end at 12:00, the value first
                // becomes 14:00 and is then pulled back to 12:00.
                computedLatestCompletionDate = endDate;
            }

            // Set the date.
            SetLatestCompletionDate(computedLatestCompletionDate.Value, updateType);
        }

        /// <summary>
        /// General upsert of a text value under any name. It backs BuildId and every Total* count
        /// written by the Submit methods, and it replaces any earlier row with the same name.
        /// </summary>
        public void InsertMiscParameter(string name, string value)
        {
            if (this.Connection.State == ConnectionState.Closed)
            {
                this.Connection.Open();
            }

            // Unlike the commands in the date and version setters, this command comes from
            // Connection directly and is disposed by the using block.
            using (DbCommand psCmd = this.Connection.CreateCommand())
            {
                psCmd.CommandType = CommandType.Text;
                psCmd.CommandText = @"
                    DELETE FROM misc WHERE name = @name;
                    INSERT INTO misc (name, value) VALUES (@name, @value);
";
                psCmd.Parameters.Add(new SQLiteParameter("@name", name));
                psCmd.Parameters.Add(new SQLiteParameter("@value", value));
                psCmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The threshold for per-job message counts in EnumerateJobEvents. A count above 200
        /// produces one summary event for that key. The field is static and writable, so a change
        /// affects every later enumeration in the process.
        /// </summary>
        internal static int MessageCap = 200;

        /// <summary>
        /// Saves partial targets and updates the TotalJobs count.
        /// </summary>
        public void SubmitBackupJobs(IEnumerable<BackupJob> jobsCol)
        {
            this.SubmitBackupJobs(jobsCol, true);
        }

        /// <summary>
        /// Updates the TotalJobs count.
        /// </summary>
        public void SubmitBackupJobs(IEnumerable<BackupJob> jobsCol, bool retainPartialTargets)
        {
            this.SubmitBackupJobs(jobsCol, retainPartialTargets, true);
        }

        /// <summary>
        /// Streams jobs into batches of 10,000 and writes each batch's jobs and child rows, then
        /// writes the distinct Levels seen after all jobs. Empty input writes no job rows, still
        /// records BuildId, records TotalJobs as "0" when requested, and passes an empty Level
        /// collection.
        /// </summary>
        public void SubmitBackupJobs(IEnumerable<BackupJob> jobsCol, bool retainPartialTargets, bool updateTotalJobsCount)
        {
            Process currentProcess = Process.GetCurrentProcess();
            if (LogMemoryUsage) Logger.LogDebug("Repository.SubmitBackupJobs: begin, VM = {0}, work = {1}", currentProcess.VirtualMemorySize64, currentProcess.WorkingSet64);

            // Only this many jobs and their child objects are held in the list at once, which
            // bounds memory for large inputs.
            int batchSize = 10000;
            int jobsCount = 0;

            // The extra slot lets the list reach batchSize before the flush without growing its
            // backing array.
            List<BackupJob> list = new List<BackupJob>(batchSize + 1);
            // Collects one Level per distinct LevelName across every batch, so repeated level
            // names across thousands of jobs produce a single Level row each.
            Dictionary<string, Level> dictionary = new Dictionary<string, Level>();

            // BuildId is written before any data rows, so it is present even if a later insert
            // throws.
            InsertMiscParameter("BuildId", Branded.BuildId);

            foreach (BackupJob job in jobsCol)
            {
                jobsCount++;

                list.Add(job);

                // The first job seen with a given LevelName supplies CanonicalName and LevelCode,
                // and later jobs with that name are ignored. A null LevelName would make
                // ContainsKey throw ArgumentNullException.
                if (!dictionary.ContainsKey(job.LevelName))
                {
                    Level level = new Level();
                    level.LevelName = job.LevelName;
                    level.CanonicalName = job.CanonicalLevel;
                    level.LevelCode = job.LevelCode;
                    dictionary.Add(job.LevelName, level);
                }

                if (list.Count >= batchSize)
                {
                    BackupJob.BulkInsert(list);
                    // The child sequences are built from the same list after the jobs are
                    // inserted. Each enumerator sets ordinals, keys and defaults on the child
                    // objects as BulkInsert consumes it.
                    BackupEvent.BulkInsert(EnumerateJobEvents(list));
                    BackupJobExtension.BulkInsert(EnumerateJobExtensions(list));
                    MediaOperation.BulkInsert(EnumerateMediaOperations(list));
                    // When retainPartialTargets is false, the partial-target step is skipped for
                    // every batch. EnumeratePartialTargets then never runs, and jobs'
                    // PartialTargets lists are not changed.
                    if (retainPartialTargets) PartialTarget.BulkInsert(EnumeratePartialTargets(list));
                    else Logger.LogDebug("Repository.SubmitBackupJobs: skip saving partial targets");

                    // The child iterators read list lazily, so they must be fully consumed by the
                    // BulkInsert calls above before Clear empties it.
                    list.Clear();
                }
            }

            // Insert any remaining jobs.
            if (list.Count > 0)
            {
                BackupJob.BulkInsert(list);
                BackupEvent.BulkInsert(EnumerateJobEvents(list));
                BackupJobExtension.BulkInsert(EnumerateJobExtensions(list));
                MediaOperation.BulkInsert(EnumerateMediaOperations(list));
                if (retainPartialTargets) PartialTarget.BulkInsert(EnumeratePartialTargets(list));
                else Logger.LogDebug("Repository.SubmitBackupJobs: skip saving partial targets");

                list.Clear();
            }

            // The count covers every job enumerated, across all batches.
            if (updateTotalJobsCount)
                InsertMiscParameter("TotalJobs", jobsCount.ToString());

            // Levels are inserted once, after all jobs, from the deduplicated dictionary.
            Level.BulkInsert(dictionary.Values);

            if (LogMemoryUsage) Logger.LogDebug("Repository.SubmitBackupJobs: end, VM = {0}, work = {1}", currentProcess.VirtualMemorySize64, currentProcess.WorkingSet64);
        }

        /// <summary>
        /// Batches in-progress jobs the way SubmitBackupJobs does. It writes only the job rows,
        /// deduplicates Levels by ProprietaryLevel, and always records TotalInProgressJobs.
        /// </summary>
        public void SubmitInProgressBackupJobs(IEnumerable<InProgressBackupJob> jobsCol)
        {
            Process currentProcess = Process.GetCurrentProcess();
            if (LogMemoryUsage) Logger.LogDebug("Repository.SubmitInProgressBackupJobs: begin, VM = {0}, work = {1}", currentProcess.VirtualMemorySize64, currentProcess.WorkingSet64);

            int batchSize = 10000;
            int jobsCount = 0;

            List<InProgressBackupJob> list = new List<InProgressBackupJob>(batchSize + 1);
            Dictionary<string, Level> dictionary = new Dictionary<string, Level>();

            InsertMiscParameter("BuildId", Branded.BuildId);

            foreach (InProgressBackupJob job in jobsCol)
            {
                jobsCount++;

                list.Add(job);

                // Deduplication here is keyed on ProprietaryLevel. The first job seen with a given
                // ProprietaryLevel decides that Level's CanonicalName and LevelCode.
                if (!dictionary.ContainsKey(job.ProprietaryLevel))
                {
                    Level level = new Level();
                    level.LevelName = job.ProprietaryLevel;
                    level.CanonicalName = job.CanonicalLevel;
                    level.LevelCode = job.LevelCode;
                    dictionary.Add(job.ProprietaryLevel, level);
                }

                if (list.Count >= batchSize)
                {
                    // No child rows are written for in-progress jobs, so each flush is a single
                    // BulkInsert.
                    InProgressBackupJob.BulkInsert(list);

                    list.Clear();
                }
            }

            // Insert any remaining jobs.
            if (list.Count > 0)
            {
                InProgressBackupJob.BulkInsert(list);
                list.Clear();
            }

            InsertMiscParameter("TotalInProgressJobs", jobsCount.ToString());

            Level.BulkInsert(dictionary.Values);

            if (LogMemoryUsage) Logger.LogDebug("Repository.SubmitInProgressBackupJobs: end, VM = {0}, work = {1}", currentProcess.VirtualMemorySize64, currentProcess.WorkingSet64);
        }

        /// <summary>
        /// Writes SystemEvent rows in batches of 100, then records how many were enumerated under
        /// TotalSystemEvents. The debug log labels reuse the text "SubmitChanges".
        /// </summary>
        public void SubmitSystemEvents(IEnumerable<SystemEvent> systemEvents)
        {
            Process currentProcess = Process.GetCurrentProcess();
            if (LogMemoryUsage) Logger.LogDebug("Repository.SubmitChanges: begin, VM = {0}, work = {1}", currentProcess.VirtualMemorySize64, currentProcess.WorkingSet64);

            int batchSize = 100;
            int jobsCount = 0;

            List<SystemEvent> list = new List<SystemEvent>(batchSize + 1);

            InsertMiscParameter("BuildId", Branded.BuildId);

            foreach (SystemEvent systemEvent in systemEvents)
            {
                jobsCount++;

                list.Add(systemEvent);

                if (list.Count >= batchSize)
                {
                    // Uses the SystemEvent table property explicitly through this.
                    this.SystemEvent.BulkInsert(list);
                    list.Clear();
                }
            }

            // Insert any remaining jobs.
            if (list.Count > 0)
            {
                this.SystemEvent.BulkInsert(list);
                list.Clear();
            }

            InsertMiscParameter("TotalSystemEvents", jobsCount.ToString());

            if (LogMemoryUsage) Logger.LogDebug("Repository.SubmitChanges: end, VM = {0}, work = {1}", currentProcess.VirtualMemorySize64, currentProcess.WorkingSet64);
        }

        /// <summary>
        /// Numbers server events 0, 1, 2 and so on in enumeration order across the whole input. It
        /// fills an empty error code while yielding, and returns an empty sequence for null input.
        /// </summary>
        private static IEnumerable<ServerEvent> EnumerateServerEvents(IEnumerable<ServerEvent> events)
        {
            if (events != null)
            {
                int id = 0;

                foreach (var evt in events)
                {
                    // The ordinal runs over the whole sequence, not per batch. For example, three
                    // events get ordinals 0, 1 and 2.
                    evt.Ordinal = id; id++;
                    if (string.IsNullOrEmpty(evt.ProprietaryErrorCode))
                    {
                        // Null and empty codes both receive this default. An existing code is kept
                        // as it is.
                        evt.ProprietaryErrorCode = "BOC_N0000";
                    }
                    yield return evt;
                }
            }
        }

        /// <summary>
        /// Hands the lazily numbered sequence straight to BulkInsert. There is no batching, no
        /// BuildId write and no count entry, and each event is changed only when BulkInsert
        /// enumerates it.
        /// </summary>
        public void SubmitServerEvents(IEnumerable<ServerEvent> serverEvents)
        {
            this.ServerEvent.BulkInsert(EnumerateServerEvents(serverEvents));
        }

        /// <summary>
        /// Emits each job's events in three groups: regular events renumbered from 0, then one
        /// summary event per capped message key, then events held back as status events. Ordinals
        /// continue across the groups, so each job's ordinals run without gaps from 0.
        /// </summary>
        private static IEnumerable<BackupEvent> EnumerateJobEvents(IEnumerable<BackupJob> jobs)
        {
            foreach (var job in jobs)
            {
                // Status events are held here until the regular and summary events of the same job
                // have been yielded.
                var statusEvents = new List<BackupEvent>();
                var ordinalind = 0;
                int numEvents = job.BackupEvent.Count;
                foreach (var evt in job.BackupEvent)
                {
                    if (string.IsNullOrEmpty(evt.ProprietaryErrorCode))
                    {
                        evt.ProprietaryErrorCode = "BOC_N0000";
                    }

                    // An Ordinal of long.MaxValue marks an event to move to the end. Any other
                    // ordinal is discarded and replaced by the running index.
                    switch (evt.Ordinal)
                    {
                        case long.MaxValue:
                            statusEvents.Add(evt);
                            break;
                        default:
                            // Example: ordinals 5, long.MaxValue and 9 yield the first as 0 and
                            // the third as 1. The second waits in statusEvents.
                            evt.Ordinal = ordinalind; ordinalind++;
                            yield return evt;
                            break;
                    }
                }

                //make sure that we have an event for the number of error messages we are capping
                foreach (var key in job.MessageCap.Keys)
                {
                    // A summary is created only when a key's count is above the static MessageCap
                    // of 200. With counts {"E": 250, "W": 150}, only "E" gets a summary event.
                    if (job.MessageCap.ContainsKey(key) && job.MessageCap[key] > MessageCap)
                    {
                        var btEvent = new BackupEvent();
                        btEvent.Ordinal = ordinalind;
                        ordinalind++;
                        // For key "E" with count 250, the text is "E - 250 additional E messages
                        // have been suppressed", and the code on the next lines becomes "EBOC".
                        btEvent.MessageText = $"{key} - {job.MessageCap[key]} additional {key} messages have been suppressed";
                        btEvent.ErrorCount = 0;
                        btEvent.ErrorSet = 0;
                        btEvent.ProprietaryErrorCode = $"{key}BOC";
                        // The summary is dated at the job's end (StartDate + JobDuration). When
                        // either part is null, the date is null.
                        btEvent.EventDate = (job.StartDate.HasValue && job.JobDuration.HasValue) ? job.StartDate.Value + job.JobDuration.Value : (long?)null;
                        btEvent.JobKey = job.Key;

                        yield return btEvent;
                    }
                }

                // Status events come last, with ordinals after the summaries and their EventDate
                // overwritten with the job's end time. Continuing the example, the held event
                // becomes ordinal 3 when one summary was emitted.
                foreach (var evt in statusEvents)
                {
                    evt.Ordinal = ordinalind; ordinalind++;
                    evt.EventDate = (job.StartDate.HasValue && job.JobDuration.HasValue) ? job.StartDate.Value + job.JobDuration.Value : (long?)null;
                    yield return evt;
                }
            }
        }

        /// <summary>
        /// Flattens each job's extensions and fills JobKey from the owning job only where it is
        /// null. Existing keys are kept.
        /// </summary>
        private static IEnumerable<BackupJobExtension> EnumerateJobExtensions(IEnumerable<BackupJob> jobs)
        {
            foreach (var job in jobs)
            {
                foreach (var extension in job.BackupJobExtension)
                {
                    extension.JobKey = extension.JobKey ?? job.Key;
                    yield return extension;
                }
            }
        }

        /// <summary>
        /// Flattens each job's MediaOps dictionary values and fills each null field from the job. A
        /// null Operation becomes "W". Values already set on an operation are kept.
        /// </summary>
        private static IEnumerable<MediaOperation> EnumerateMediaOperations(IEnumerable<BackupJob> jobs)
        {
            foreach (var job in jobs)
            {
                foreach (var op in job.MediaOps.Values)
                {
                    op.JobKey = op.JobKey ?? job.Key;
                    // StartDate, Duration and ByteCount are copied from the job, so an operation
                    // without its own timing or size inherits the whole job's.
                    op.StartDate = op.StartDate ?? job.StartDate;
                    op.Duration = op.Duration ?? job.JobDuration;
                    op.Operation = op.Operation ?? "W";
                    op.ByteCount = op.ByteCount ?? job.ByteCount;

                    yield return op;
                }
            }
        }

        /// <summary>
        /// Emits one PartialTarget row per name in each job's PartialTargets. When a job has none,
        /// its TargetName is used, unless TargetName is empty, "?" or "unknown".
        /// </summary>
        private static IEnumerable<PartialTarget> EnumeratePartialTargets(IEnumerable<BackupJob> jobs)
        {
            // The counter is local to one call. Because SubmitBackupJobs calls this once per
            // batch, IDs start again at 0 in every batch of 10,000.
            long id = 0;
            foreach (var job in jobs)
            {
                // In the event that the collector didn't report any partial targets, use the whole TargetName.
                if (job.PartialTargets.Count == 0 && !string.IsNullOrEmpty(job.TargetName) &&
                    job.TargetName != "?" && job.TargetName != "unknown")
                {
                    // This changes the job itself, so the added TargetName stays in PartialTargets
                    // after the call.
                    job.PartialTargets.Add(job.TargetName);
                }

                foreach (var targetName in job.PartialTargets)
                {
                    // Example: a job with targets "a" and "b" followed by a job with only
                    // TargetName "c" yields IDs 0, 1 and 2, with JobKey taken from each job.
                    yield return new PartialTarget()
                    {
                        ID = id++,
                        JobKey = job.Key,
                        PartialTargetName = targetName
                    };
                }
            }
        }

        public void SetCaseSensitiveLikeOperator()
        {
            if (this.Connection.State == ConnectionState.Closed)
            {
                this.Connection.Open();
            }

            DbCommand psCmd = this.Connection.CreateCommand();
            psCmd.CommandText = string.Format(@"PRAGMA case_sensitive_like = true");
            psCmd.ExecuteNonQuery();
        }
        /// <summary>
        /// Restores SQLite's default case-insensitive LIKE matching on this connection.
        /// </summary>
        public void SetCaseInSensitiveLikeOperator()
        {
            if (this.Connection.State == ConnectionState.Closed)
            {
                this.Connection.Open();
            }

            DbCommand psCmd = this.Connection.CreateCommand();
            psCmd.CommandText = string.Format(@"PRAGMA case_sensitive_like = false");
            psCmd.ExecuteNonQuery();
        }
        /// <summary>
        /// Writes replication spans in batches of 100 after recording BuildId, then stores the
        /// total under TotalReplicationSpans. Empty input still writes a count of "0".
        /// </summary>
        public void SubmitReplicationSpans(IEnumerable<DrReplicationSpan> spansCol)
        {
            Process currentProcess = Process.GetCurrentProcess();
            if (LogMemoryUsage) Logger.LogDebug("Repository.SubmitReplicationSpans: begin, VM = {0}, work = {1}", currentProcess.VirtualMemorySize64, currentProcess.WorkingSet64);

            int batchSize = 100;
            int spansCount = 0;

            List<DrReplicationSpan> list = new List<DrReplicationSpan>(batchSize + 1);

            InsertMiscParameter("BuildId", Branded.BuildId);

            foreach (DrReplicationSpan replicationSpan in spansCol)
            {
                spansCount++;

                list.Add(replicationSpan);

                if (list.Count >= batchSize)
                {
                    DrReplicationSpan.BulkInsert(list);
                    list.Clear();
                }
            }

            // Insert any remaining jobs.
            if (list.Count > 0)
            {
                DrReplicationSpan.BulkInsert(list);
                list.Clear();
            }

            InsertMiscParameter("TotalReplicationSpans", spansCount.ToString());

            if (LogMemoryUsage) Logger.LogDebug("Repository.SubmitReplicationSpans: end, VM = {0}, work = {1}", currentProcess.VirtualMemorySize64, currentProcess.WorkingSet64);
        }

        /// <summary>
        /// Same batch-of-100 pattern as SubmitReplicationSpans, for DrAlert rows, counted under
        /// TotalAlerts.
        /// </summary>
        public void SubmitAlerts(IEnumerable<DrAlert> alertsCol)
        {
            Process currentProcess = Process.GetCurrentProcess();
            if (LogMemoryUsage) Logger.LogDebug("Repository.SubmitAlerts: begin, VM = {0}, work = {1}", currentProcess.VirtualMemorySize64, currentProcess.WorkingSet64);

            int batchSize = 100;
            int alertsCount = 0;

            List<DrAlert> list = new List<DrAlert>(batchSize + 1);

            InsertMiscParameter("BuildId", Branded.BuildId);

            foreach (DrAlert alert in alertsCol)
            {
                alertsCount++;

                list.Add(alert);

                if (list.Count >= batchSize)
                {
                    DrAlert.BulkInsert(list);
                    list.Clear();
                }
            }

            // Insert any remaining jobs.
            if (list.Count > 0)
            {
                DrAlert.BulkInsert(list);
                list.Clear();
            }

            InsertMiscParameter("TotalAlerts", alertsCount.ToString());

            if (LogMemoryUsage) Logger.LogDebug("Repository.SubmitAlerts: end, VM = {0}, work = {1}", currentProcess.VirtualMemorySize64, currentProcess.WorkingSet64);
        }

        /// <summary>
        /// Same batch-of-100 pattern, for DrEvent rows, counted under TotalEvents.
        /// </summary>
        public void SubmitEvents(IEnumerable<DrEvent> eventsCol)
        {
            Process currentProcess = Process.GetCurrentProcess();
            if (LogMemoryUsage) Logger.LogDebug("Repository.SubmitEvents: begin, VM = {0}, work = {1}", currentProcess.VirtualMemorySize64, currentProcess.WorkingSet64);

            int batchSize = 100;
            int drEventsCount = 0;

            List<DrEvent> list = new List<DrEvent>(batchSize + 1);

            InsertMiscParameter("BuildId", Branded.BuildId);

            foreach (DrEvent drEvent in eventsCol)
            {
                drEventsCount++;

                list.Add(drEvent);

                if (list.Count >= batchSize)
                {
                    DrEvent.BulkInsert(list);
                    list.Clear();
                }
            }

            // Insert any remaining jobs.
            if (list.Count > 0)
            {
                DrEvent.BulkInsert(list);
                list.Clear();
            }

            InsertMiscParameter("TotalEvents", drEventsCount.ToString());

            if (LogMemoryUsage) Logger.LogDebug("Repository.SubmitEvents: end, VM = {0}, work = {1}", currentProcess.VirtualMemorySize64, currentProcess.WorkingSet64);
        }

        /// <summary>
        /// Same batch-of-100 pattern, for DrState rows, counted under TotalStates.
        /// </summary>
        public void SubmitStates(IEnumerable<DrState> statesCol)
        {
            Process currentProcess = Process.GetCurrentProcess();
            if (LogMemoryUsage) Logger.LogDebug("Repository.SubmitStates: begin, VM = {0}, work = {1}", currentProcess.VirtualMemorySize64, currentProcess.WorkingSet64);

            int batchSize = 100;
            int drStatesCount = 0;

            List<DrState> list = new List<DrState>(batchSize + 1);

            InsertMiscParameter("BuildId", Branded.BuildId);

            foreach (DrState drState in statesCol)
            {
                drStatesCount++;

                list.Add(drState);

                if (list.Count >= batchSize)
                {
                    DrState.BulkInsert(list);
                    list.Clear();
                }
            }

            // Insert any remaining rows.
            if (list.Count > 0)
            {
                DrState.BulkInsert(list);
                list.Clear();
            }

            InsertMiscParameter("TotalStates", drStatesCount.ToString());

            if (LogMemoryUsage) Logger.LogDebug("Repository.SubmitStates: end, VM = {0}, work = {1}", currentProcess.VirtualMemorySize64, currentProcess.WorkingSet64);
        }

        /// <summary>
        /// Same batch-of-100 pattern, for DrStateData rows, counted under TotalStateData.
        /// </summary>
        public void SubmitStateData(IEnumerable<DrStateData> stateDataCol)
        {
            Process currentProcess = Process.GetCurrentProcess();
            if (LogMemoryUsage) Logger.LogDebug("Repository.SubmitStateData: begin, VM = {0}, work = {1}", currentProcess.VirtualMemorySize64, currentProcess.WorkingSet64);

            int batchSize = 100;
            int drStatesDataCount = 0;

            List<DrStateData> list = new List<DrStateData>(batchSize + 1);

            InsertMiscParameter("BuildId", Branded.BuildId);

            foreach (DrStateData drStateData in stateDataCol)
            {
                drStatesDataCount++;

                list.Add(drStateData);

                if (list.Count >= batchSize)
                {
                    DrStateData.BulkInsert(list);
                    list.Clear();
                }
            }

            // Insert any remaining rows.
            if (list.Count > 0)
            {
                DrStateData.BulkInsert(list);
                list.Clear();
            }

            InsertMiscParameter("TotalStateData", drStatesDataCount.ToString());

            if (LogMemoryUsage) Logger.LogDebug("Repository.SubmitStateData: end, VM = {0}, work = {1}", currentProcess.VirtualMemorySize64, currentProcess.WorkingSet64);
        }

        /// <summary>
        /// Enumerates volumes twice: once for the records and again for their extensions. The
        /// caller must pass a sequence that yields the same records on every pass.
        /// </summary>
        public void SubmitMediaVolumeInventoryRecord(IEnumerable<MediaVolumeInventoryRecord> volumes)
        {
            this.MediaVolumeInventoryRecord.BulkInsert(volumes);
            this.MediaVolumeInventoryRecordExtension.BulkInsert(EnumerateMediaVolumeInventoryRecordExtensions(volumes));
        }

        /// <summary>
        /// Flattens the extensions of each record. Null input and null records are skipped, and a
        /// null extension VolumeName is filled from its parent record.
        /// </summary>
        private static IEnumerable<MediaVolumeInventoryRecordExtension> EnumerateMediaVolumeInventoryRecordExtensions(IEnumerable<MediaVolumeInventoryRecord> mediaVolumeInventoryRecords)
        {
            if (mediaVolumeInventoryRecords != null)
            {
                foreach (var mediaVolumeInventoryRecord in mediaVolumeInventoryRecords)
                {
                    if (mediaVolumeInventoryRecord != null)
                    {
                        foreach (var extension in mediaVolumeInventoryRecord?.MediaVolumeInventoryRecordExtension)
                        {
                            // Only a null VolumeName is replaced. An extension that names its own
                            // volume keeps that name.
                            extension.VolumeName = extension?.VolumeName ?? mediaVolumeInventoryRecord?.VolumeName;
                            yield return extension;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every constructor passes its arguments straight to SelrifenDataContext.
        /// </summary>
        public Repository(string connectionString) : base(connectionString)
        {
        }

        public Repository(string connection, MappingSource mappingSource) : base(connection, mappingSource)
        {
        }

        public Repository(IDbConnection connection, MappingSource mappingSource) : base(connection, mappingSource)
        {
        }

        /// <summary>
        /// The single-connection overload uses the SQLite dialect (SqliteVendor) by default.
        /// </summary>
        public Repository(IDbConnection connection) : base(connection, new SqliteVendor())
        {
        }

        public Repository(IDbConnection connection, IVendor sqlDialect) : base(connection, sqlDialect)
        {
        }

        public Repository(IDbConnection connection, MappingSource mappingSource, IVendor sqlDialect) : base(connection, mappingSource, sqlDialect)
        {
        }

        /// <summary>
        /// Each accessor calls GetTable&lt;T&gt;() every time it is read. The property name usually
        /// matches the entity type, and BulkInsert calls above go through these properties.
        /// </summary>
        public DbLinq.Data.Linq.Table<BackupEvent> BackupEvent => GetTable<BackupEvent>();
        public DbLinq.Data.Linq.Table<BackupJob> BackupJob => GetTable<BackupJob>();
        public DbLinq.Data.Linq.Table<BackupJobExtension> BackupJobExtension => GetTable<BackupJobExtension>();
        public DbLinq.Data.Linq.Table<InProgressBackupJob> InProgressBackupJob => GetTable<InProgressBackupJob>();
        public DbLinq.Data.Linq.Table<Client> Client => GetTable<Client>();
        public DbLinq.Data.Linq.Table<ClientTag> ClientTag => GetTable<ClientTag>();
        public DbLinq.Data.Linq.Table<ClientExtension> ClientExtension => GetTable<ClientExtension>();
        public DbLinq.Data.Linq.Table<Lcdp> Lcdp => GetTable<Lcdp>();
        public DbLinq.Data.Linq.Table<Level> Level => GetTable<Level>();
        public DbLinq.Data.Linq.Table<MediaDeviceInventory> MediaDeviceInventory => GetTable<MediaDeviceInventory>();
        public DbLinq.Data.Linq.Table<MediaDeviceInventoryRecord> MediaDeviceInventoryRecord => GetTable<MediaDeviceInventoryRecord>();
        public DbLinq.Data.Linq.Table<MediaError> MediaError => GetTable<MediaError>();
        public DbLinq.Data.Linq.Table<MediaImageInventory> MediaImageInventory => GetTable<MediaImageInventory>();
        public DbLinq.Data.Linq.Table<MediaImageInventoryRecord> MediaImageInventoryRecord => GetTable<MediaImageInventoryRecord>();
        public DbLinq.Data.Linq.Table<MediaMount> MediaMount => GetTable<MediaMount>();
        public DbLinq.Data.Linq.Table<MediaOperation> MediaOperation => GetTable<MediaOperation>();
        public DbLinq.Data.Linq.Table<MediaPoolInventory> MediaPoolInventory => GetTable<MediaPoolInventory>();
        public DbLinq.Data.Linq.Table<MediaPoolInventoryRecord> MediaPoolInventoryRecord => GetTable<MediaPoolInventoryRecord>();
        public DbLinq.Data.Linq.Table<MediaSnapshotInventory> MediaSnapshotInventory => GetTable<MediaSnapshotInventory>();
        public DbLinq.Data.Linq.Table<MediaDdFiles> MediaDdFiles => GetTable<MediaDdFiles>();
        public DbLinq.Data.Linq.Table<MediaVolumeInventory> MediaVolumeInventory => GetTable<MediaVolumeInventory>();
        public DbLinq.Data.Linq.Table<MediaVolumeInventoryRecord> MediaVolumeInventoryRecord => GetTable<MediaVolumeInventoryRecord>();
        public DbLinq.Data.Linq.Table<MediaVolumeInventoryRecordExtension> MediaVolumeInventoryRecordExtension => GetTable<MediaVolumeInventoryRecordExtension>();
        public DbLinq.Data.Linq.Table<MediaBucketInventory> MediaBucketInventory => GetTable<MediaBucketInventory>();
        public DbLinq.Data.Linq.Table<MisC> MisC => GetTable<MisC>();
        public DbLinq.Data.Linq.Table<CmdbClient> CmdbClient => GetTable<CmdbClient>();
        public DbLinq.Data.Linq.Table<CmdbZone> CmdbZone => GetTable<CmdbZone>();
        public DbLinq.Data.Linq.Table<CmdbClientZone> CmdbClientZone => GetTable<CmdbClientZone>();
        public DbLinq.Data.Linq.Table<NBUPolicyClient> NBUPolicyClient => GetTable<NBUPolicyClient>();
        public DbLinq.Data.Linq.Table<NBUPolicyConFig> NBUPolicyConFig => GetTable<NBUPolicyConFig>();
        public DbLinq.Data.Linq.Table<NBUPolicyInfo> NBUPolicyInfo => GetTable<NBUPolicyInfo>();
        public DbLinq.Data.Linq.Table<NBUPolicyRetention> NBUPolicyRetention => GetTable<NBUPolicyRetention>();
        public DbLinq.Data.Linq.Table<NBUPolicySchedule> NBUPolicySchedule => GetTable<NBUPolicySchedule>();
        public DbLinq.Data.Linq.Table<NBUPolicyScheduleDate> NBUPolicyScheduleDate => GetTable<NBUPolicyScheduleDate>();
        public DbLinq.Data.Linq.Table<NBUPolicyScheduleMultipleCopies> NBUPolicyScheduleMultipleCopies => GetTable<NBUPolicyScheduleMultipleCopies>();
        public DbLinq.Data.Linq.Table<NBUPolicyScheduleWindow> NBUPolicyScheduleWindow => GetTable<NBUPolicyScheduleWindow>();
        public DbLinq.Data.Linq.Table<NBUPolicyStorageLifeCycle> NBUPolicyStorageLifeCycle => GetTable<NBUPolicyStorageLifeCycle>();
        public DbLinq.Data.Linq.Table<NBUPolicyStorageUnit> NBUPolicyStorageUnit => GetTable<NBUPolicyStorageUnit>();
        public DbLinq.Data.Linq.Table<NBUPolicyStorageUnitGroup> NBUPolicyStorageUnitGroup => GetTable<NBUPolicyStorageUnitGroup>();
        public DbLinq.Data.Linq.Table<NBUPolicyTarget> NBUPolicyTarget => GetTable<NBUPolicyTarget>();
        public DbLinq.Data.Linq.Table<PartialTarget> PartialTarget => GetTable<PartialTarget>();
        public DbLinq.Data.Linq.Table<DrReplicationSpan> DrReplicationSpan => GetTable<DrReplicationSpan>();
        public DbLinq.Data.Linq.Table<DrAlert> DrAlert => GetTable<DrAlert>();
        public DbLinq.Data.Linq.Table<DrEvent> DrEvent => GetTable<DrEvent>();
        public DbLinq.Data.Linq.Table<DrState> DrState => GetTable<DrState>();
        public DbLinq.Data.Linq.Table<DrStateData> DrStateData => GetTable<DrStateData>();
        public DbLinq.Data.Linq.Table<ServerEvent> ServerEvent => GetTable<ServerEvent>();
        public DbLinq.Data.Linq.Table<TsmPolicyAdminSchedules> TsmPolicyAdMInSchedules => GetTable<TsmPolicyAdminSchedules>();
        public DbLinq.Data.Linq.Table<TsmPolicyARCopyGroups> TsmPolicyARCopyGroups => GetTable<TsmPolicyARCopyGroups>();
        public DbLinq.Data.Linq.Table<TsmPolicyAssociations> TsmPolicyAssociations => GetTable<TsmPolicyAssociations>();
        public DbLinq.Data.Linq.Table<TsmPolicyBUCopyGroups> TsmPolicyBUCopyGroups => GetTable<TsmPolicyBUCopyGroups>();
        public DbLinq.Data.Linq.Table<TsmPolicyClientOpts> TsmPolicyClientOpts => GetTable<TsmPolicyClientOpts>();
        public DbLinq.Data.Linq.Table<TsmPolicyClientSchedules> TsmPolicyClientSchedules => GetTable<TsmPolicyClientSchedules>();
        public DbLinq.Data.Linq.Table<TsmPolicyClopTSets> TsmPolicyClopTSets => GetTable<TsmPolicyClopTSets>();
        public DbLinq.Data.Linq.Table<TsmPolicyDomains> TsmPolicyDomains => GetTable<TsmPolicyDomains>();
        public DbLinq.Data.Linq.Table<TsmPolicyMGmtClasses> TsmPolicyMGmtClasses => GetTable<TsmPolicyMGmtClasses>();
        public DbLinq.Data.Linq.Table<TsmPolicyNodes> TsmPolicyNodes => GetTable<TsmPolicyNodes>();
        public DbLinq.Data.Linq.Table<TsmPolicyOptions> TsmPolicyOptions => GetTable<TsmPolicyOptions>();
        public DbLinq.Data.Linq.Table<TsmPolicyPolicySets> TsmPolicyPolicySets => GetTable<TsmPolicyPolicySets>();
        public DbLinq.Data.Linq.Table<TsmPolicySTGPools> TsmPolicySTGPools => GetTable<TsmPolicySTGPools>();
        public DbLinq.Data.Linq.Table<VCluster> VCluster => GetTable<VCluster>();
        public DbLinq.Data.Linq.Table<VDataStore> VDataStore => GetTable<VDataStore>();
        public DbLinq.Data.Linq.Table<VersionInfo> VersionInfo => GetTable<VersionInfo>();
        public DbLinq.Data.Linq.Table<VHost> VHost => GetTable<VHost>();
        public DbLinq.Data.Linq.Table<VHostCluster> VHostCluster => GetTable<VHostCluster>();
        public DbLinq.Data.Linq.Table<VHostNetwork> VHostNetwork => GetTable<VHostNetwork>();
        public DbLinq.Data.Linq.Table<VIpPool> VIpPool => GetTable<VIpPool>();
        public DbLinq.Data.Linq.Table<VIpRange> VIpRange => GetTable<VIpRange>();
        public DbLinq.Data.Linq.Table<VIpPoolRange> VIpPoolRange => GetTable<VIpPoolRange>();
        public DbLinq.Data.Linq.Table<VMachine> VMachine => GetTable<VMachine>();
        public DbLinq.Data.Linq.Table<VTask> VTask => GetTable<VTask>();
        public DbLinq.Data.Linq.Table<VEvent> VEvent => GetTable<VEvent>();
        public DbLinq.Data.Linq.Table<VMachineDataStore> VMachineDataStore => GetTable<VMachineDataStore>();
        public DbLinq.Data.Linq.Table<VMachineNetwork> VMachineNetwork => GetTable<VMachineNetwork>();
        public DbLinq.Data.Linq.Table<VNetwork> VNetwork => GetTable<VNetwork>();
        public DbLinq.Data.Linq.Table<VNetworkPool> VNetworkPool => GetTable<VNetworkPool>();
        public DbLinq.Data.Linq.Table<VDataCenter> VDataCenter => GetTable<VDataCenter>();
        public DbLinq.Data.Linq.Table<VManager> VManager => GetTable<VManager>();
        public DbLinq.Data.Linq.Table<VDevice> VDevice => GetTable<VDevice>();
        public DbLinq.Data.Linq.Table<VMFile> VMFile => GetTable<VMFile>();
        public DbLinq.Data.Linq.Table<VMSnapshot> VMSnapshot => GetTable<VMSnapshot>();
        public DbLinq.Data.Linq.Table<VMDiskExtent> VMDiskExtent => GetTable<VMDiskExtent>();
        public DbLinq.Data.Linq.Table<VMDiskFile> VMDiskFile => GetTable<VMDiskFile>();
        public DbLinq.Data.Linq.Table<VPerfCounter> VPerfCounter => GetTable<VPerfCounter>();
        public DbLinq.Data.Linq.Table<VPerfCounterInstance> VPerfCounterInstance => GetTable<VPerfCounterInstance>();
        public DbLinq.Data.Linq.Table<VPerfStats> VPerfStats => GetTable<VPerfStats>();
        public DbLinq.Data.Linq.Table<PolicyCalendar> PolicyCalendar => GetTable<PolicyCalendar>();
        public DbLinq.Data.Linq.Table<PolicyClient> PolicyClient => GetTable<PolicyClient>();
        public DbLinq.Data.Linq.Table<PolicyClientOptions> PolicyClientOptions => GetTable<PolicyClientOptions>();
        public DbLinq.Data.Linq.Table<PolicyCopy> PolicyCopy => GetTable<PolicyCopy>();
        public DbLinq.Data.Linq.Table<PolicyCopyOptions> PolicyCopyOptions => GetTable<PolicyCopyOptions>();
        public DbLinq.Data.Linq.Table<PolicyInfo> PolicyInfo => GetTable<PolicyInfo>();
        public DbLinq.Data.Linq.Table<PolicyInfoOptions> PolicyInfoOptions => GetTable<PolicyInfoOptions>();
        public DbLinq.Data.Linq.Table<PolicySchedule> PolicySchedule => GetTable<PolicySchedule>();
        public DbLinq.Data.Linq.Table<PolicyScheduleOptions> PolicyScheduleOptions => GetTable<PolicyScheduleOptions>();
        public DbLinq.Data.Linq.Table<PolicyTarget> PolicyTarget => GetTable<PolicyTarget>();
        public DbLinq.Data.Linq.Table<PolicyTargetOptions> PolicyTargetOptions => GetTable<PolicyTargetOptions>();
        public DbLinq.Data.Linq.Table<PolicyWindow> PolicyWindow => GetTable<PolicyWindow>();
        public DbLinq.Data.Linq.Table<ResourceCostDetails> ResourceCostDetails => GetTable<ResourceCostDetails>();
        /// <summary>
        /// The property names differ from the mapped type names here and for StorageUnit below, so
        /// code must use DataCollectionSummary to reach RequestExtensionDataCollectionSummary rows.
        /// </summary>
        public DbLinq.Data.Linq.Table<RequestExtensionDataCollectionSummary> DataCollectionSummary => GetTable<RequestExtensionDataCollectionSummary>();
        public DbLinq.Data.Linq.Table<RequestExtensionDataCollectionSummaryResourcesCollected> DataCollectionSummaryResourcesCollected => GetTable<RequestExtensionDataCollectionSummaryResourcesCollected>();
        public DbLinq.Data.Linq.Table<RestorePoint> RestorePoint => GetTable<RestorePoint>();
        public DbLinq.Data.Linq.Table<TbStorageUnit> StorageUnit => GetTable<TbStorageUnit>();
        public DbLinq.Data.Linq.Table<TbStorageUnitAttribute> StorageUnitAttribute => GetTable<TbStorageUnitAttribute>();
        public DbLinq.Data.Linq.Table<SystemEvent> SystemEvent => GetTable<SystemEvent>();

        /// <summary>
        /// Maps the table requestextension_datacollectionsummary. Each property pairs a private
        /// field, named in Column Storage, with a snake_case column, and datacollectionsummary_key
        /// is the sole primary key.
        /// </summary>
        [Table(Name = "requestextension_datacollectionsummary")]
        public class RequestExtensionDataCollectionSummary
        {
            private string _datacollectionsummaryKey;
            private string _accessType;
            private string _accessCredentials;
            private string _accountId;
            private string _accountAlias;
            private string _region;
            private string _backupProduct;
            private string _collectionType;
            private string _collectionStatus;
            private string _failureMessage;

            /// <summary>
            /// AutoSync.Never means the value is not read back from the database after an insert or
            /// update. The key must be set by the caller before insert.
            /// </summary>
            [Column(Storage = "_datacollectionsummaryKey", Name = "datacollectionsummary_key", DbType = "text", AutoSync = AutoSync.Never, IsPrimaryKey = true)]
            [DebuggerNonUserCode]
            public string DataCollectionSummaryKey
            {
                get { return _datacollectionsummaryKey; }
                // The inequality check guards the assignment only. No change notification is
                // raised, so this behaves like a plain setter, and the same holds for every
                // property below.
                set { if (_datacollectionsummaryKey != value) _datacollectionsummaryKey = value; }
            }

            [Column(Storage = "_accessType", Name = "access_type", DbType = "text", AutoSync = AutoSync.Never)]
            [DebuggerNonUserCode]
            public string AccessType
            {
                get { return _accessType; }
                set { if (_accessType != value) _accessType = value; }
            }

            [Column(Storage = "_accessCredentials", Name = "access_credentials", DbType = "text", AutoSync = AutoSync.Never)]
            [DebuggerNonUserCode]
            public string AccessCredentials
            {
                get { return _accessCredentials; }
                set { if (_accessCredentials != value) _accessCredentials = value; }
            }

            [Column(Storage = "_accountId", Name = "account_id", DbType = "text", AutoSync = AutoSync.Never)]
            [DebuggerNonUserCode]
            public string AccountId
            {
                get { return _accountId; }
                set { if (_accountId != value) _accountId = value; }
            }

            [Column(Storage = "_accountAlias", Name = "account_alias", DbType = "text", AutoSync = AutoSync.Never)]
            [DebuggerNonUserCode]
            public string AccountAlias
            {
                get { return _accountAlias; }
                set { if (_accountAlias != value) _accountAlias = value; }
            }

            [Column(Storage = "_region", Name = "region", DbType = "text", AutoSync = AutoSync.Never)]
            [DebuggerNonUserCode]
            public string Region
            {
                get { return _region; }
                set { if (_region != value) _region = value; }
            }

            [Column(Storage = "_backupProduct", Name = "backup_product", DbType = "text", AutoSync = AutoSync.Never)]
            [DebuggerNonUserCode]
            public string BackupProduct
            {
                get { return _backupProduct; }
                set { if (_backupProduct != value) _backupProduct = value; }
            }

            [Column(Storage = "_collectionType", Name = "collection_type", DbType = "text", AutoSync = AutoSync.Never)]
            [DebuggerNonUserCode]
            public string CollectionType
            {
                get { return _collectionType; }
                set { if (_collectionType != value) _collectionType = value; }
            }

            [Column(Storage = "_collectionStatus", Name = "collection_status", DbType = "text", AutoSync = AutoSync.Never)]
            [DebuggerNonUserCode]
            public string CollectionStatus
            {
                get { return _collectionStatus; }
                set { if (_collectionStatus != value) _collectionStatus = value; }
            }

            [Column(Storage = "_failureMessage", Name = "failure_message", DbType = "text", AutoSync = AutoSync.Never)]
            [DebuggerNonUserCode]
            public string FailureMessage
            {
                get { return _failureMessage; }
                set { if (_failureMessage != value) _failureMessage = value; }
            }
        }

        /// <summary>
        /// The key column and the resource type together are the primary key in this mapping, so
        /// each resource type per key has its own row.
        /// </summary>
        [Table(Name = "requestextension_datacollectionsummary_resourcescollected")]
        public class RequestExtensionDataCollectionSummaryResourcesCollected
        {
            private string _datacollectionsummaryKey;
            private string _resourceType;
            private int _resourcesCollected;
            private string _collectionStatus;
            private string _failureMessage;

            [Column(Storage = "_datacollectionsummaryKey", Name = "datacollectionsummary_key", DbType = "text", AutoSync = AutoSync.Never, IsPrimaryKey = true)]
            [DebuggerNonUserCode]
            public string DataCollectionSummaryKey
            {
                get { return _datacollectionsummaryKey; }
                set { if (_datacollectionsummaryKey != value) _datacollectionsummaryKey = value; }
            }

            [Column(Storage = "_resourceType", Name = "resource_type", DbType = "text", AutoSync = AutoSync.Never, IsPrimaryKey = true)]
            [DebuggerNonUserCode]
            public string ResourceType
            {
                get { return _resourceType; }
                set { if (_resourceType != value) _resourceType = value; }
            }

            /// <summary>
            /// Mapped as a non-nullable int, so an unset object stores 0.
            /// </summary>
            [Column(Storage = "_resourcesCollected", Name = "resources_collected", DbType = "integer", AutoSync = AutoSync.Never)]
            [DebuggerNonUserCode]
            public int ResourcesCollected
            {
                get { return _resourcesCollected; }
                set { if (_resourcesCollected != value) _resourcesCollected = value; }
            }

            [Column(Storage = "_collectionStatus", Name = "collection_status", DbType = "text", AutoSync = AutoSync.Never)]
            [DebuggerNonUserCode]
            public string CollectionStatus
            {
                get { return _collectionStatus; }
                set { if (_collectionStatus != value) _collectionStatus = value; }
            }

            [Column(Storage = "_failureMessage", Name = "failure_message", DbType = "text", AutoSync = AutoSync.Never)]
            [DebuggerNonUserCode]
            public string FailureMessage
            {
                get { return _failureMessage; }
                set { if (_failureMessage != value) _failureMessage = value; }
            }
        }

        /// <summary>
        /// Maps the StorageUnit table, keyed by the text StorageUnitKey. The remaining columns are
        /// non-nullable longs stored as SQLite integers, so unset values are written as 0.
        /// </summary>
        [Table(Name = "StorageUnit")]
        public class TbStorageUnit
        {
            private string _storageUnitKey;
            private long _serverId;
            private long _capacity;
            private long _used;
            private long _objectCount;
            private long _lastPulledDate;

            [Column(Storage = "_storageUnitKey", Name = "StorageUnitKey", DbType = "text", AutoSync = AutoSync.Never, IsPrimaryKey = true)]
            [DebuggerNonUserCode]
            public string StorageUnitKey
            {
                get { return _storageUnitKey; }
                set { if (_storageUnitKey != value) _storageUnitKey = value; }
            }

            [Column(Storage = "_serverId", Name = "ServerId", DbType = "integer", AutoSync = AutoSync.Never)]
            [DebuggerNonUserCode]
            public long ServerId
            {
                get { return _serverId; }
                set { if (_serverId != value) _serverId = value; }
            }

            [Column(Storage = "_capacity", Name = "Capacity", DbType = "integer", AutoSync = AutoSync.Never)]
            [DebuggerNonUserCode]
            public long Capacity
            {
                get { return _capacity; }
                set { if (_capacity != value) _capacity = value; }
            }

            [Column(Storage = "_used", Name = "Used", DbType = "integer", AutoSync = AutoSync.Never)]
            [DebuggerNonUserCode]
            public long Used
            {
                get { return _used; }
                set { if (_used != value) _used = value; }
            }

            [Column(Storage = "_objectCount", Name = "ObjectCount", DbType = "integer", AutoSync = AutoSync.Never)]
            [DebuggerNonUserCode]
            public long ObjectCount
            {
                get { return _objectCount; }
                set { if (_objectCount != value) _objectCount = value; }
            }

            /// <summary>
            /// Holds the date as a long integer, like the other date values in this class's misc
            /// rows, rather than as a DateTime.
            /// </summary>
            [Column(Storage = "_lastPulledDate", Name = "LastPulledDate", DbType = "integer", AutoSync = AutoSync.Never)]
            [DebuggerNonUserCode]
            public long LastPulledDate
            {
                get { return _lastPulledDate; }
                set { if (_lastPulledDate != value) _lastPulledDate = value; }
            }
        }

        /// <summary>
        /// Maps the StorageUnitAttribute table. Only StorageUnitKey is marked as the primary key,
        /// and Name and Value carry each attribute's text.
        /// </summary>
        [Table(Name = "StorageUnitAttribute")]
        public class TbStorageUnitAttribute
        {
            private string _storageUnitKey;
            private int _isAttribute;
            private int _isVisible;
            private int _tier;
            private string _name;
            private string _value;

            [Column(Storage = "_storageUnitKey", Name = "StorageUnitKey", DbType = "text", AutoSync = AutoSync.Never, IsPrimaryKey = true)]
            [DebuggerNonUserCode]
            public string StorageUnitKey
            {
                get { return _storageUnitKey; }
                set { if (_storageUnitKey != value) _storageUnitKey = value; }
            }

            /// <summary>
            /// IsAttribute, IsVisible and Tier are plain ints in the mapping. Any flag meaning is
            /// left to the code that reads them.
            /// </summary>
            [Column(Storage = "_isAttribute", Name = "IsAttribute", DbType = "integer", AutoSync = AutoSync.Never)]
            [DebuggerNonUserCode]
            public int IsAttribute
            {
                get { return _isAttribute; }
                set { if (_isAttribute != value) _isAttribute = value; }
            }

            [Column(Storage = "_isVisible", Name = "IsVisible", DbType = "integer", AutoSync = AutoSync.Never)]
            [DebuggerNonUserCode]
            public int IsVisible
            {
                get { return _isVisible; }
                set { if (_isVisible != value) _isVisible = value; }
            }

            [Column(Storage = "_tier", Name = "Tier", DbType = "integer", AutoSync = AutoSync.Never)]
            [DebuggerNonUserCode]
            public int Tier
            {
                get { return _tier; }
                set { if (_tier != value) _tier = value; }
            }

            [Column(Storage = "_name", Name = "Name", DbType = "text", AutoSync = AutoSync.Never)]
            [DebuggerNonUserCode]
            public string Name
            {
                get { return _name; }
                set { if (_name != value) _name = value; }
            }

            [Column(Storage = "_value", Name = "Value", DbType = "text", AutoSync = AutoSync.Never)]
            [DebuggerNonUserCode]
            public string Value
            {
                get { return _value; }
                set { if (_value != value) _value = value; }
            }
        }
    }
}
