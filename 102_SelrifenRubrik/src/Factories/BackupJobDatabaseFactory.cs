/*
 * Turns Rubrik SQL Server database events into ManagedAPI backup job records.
 * GetDatabasesBackupJobs hands each event to FactoryBackupJob through the execution strategy, in
 * parallel, and gathers the non-null jobs. FactoryBackupJob checks the job cache service first:
 * series already committed are skipped, and series whose snapshot is not complete are stored as
 * incomplete. Otherwise it fills in dates, duration, expiry, names, level, byte counts and events,
 * then marks the series committed. The cache service is shared by all parallel runs, and
 * PopulateEvents and SetByteCount are the helpers that fill events and sizes.
 */
using Selrifen.Rubrik.Api.Internal;
using Selrifen.Rubrik.Mappers.Model;
using Selrifen.Rubrik.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using static Selrifen.Rubrik.RubrikPlugin;
using PelroRix = Selrifen.Rubrik.Services;

namespace Selrifen.Rubrik.Factories
{
    internal class BackupJobDatabaseFactory
    {
        /// <summary>
        /// Builds the data cache item that is stored with a series marked incomplete.
        /// </summary>
        private readonly DataCacheItemFactory _dataCacheItemFactory = new DataCacheItemFactory();
        private Services.ICacheService _jobCacheService;
        private JobCacheItemFactory _jobCacheItemFactory;
        private Services.RubrikService _rubrikService;
        private ErrorEventMessageFactory _errorEventMessageFactory;
        private Strategies.ExecutionStrategy _executionStrategy;
        /// <summary>
        /// True only for AnalyzeEvents.AllEvents. PopulateEvents then matches every event message
        /// against known errors, not just events whose status is outside the success-like set.
        /// </summary>
        private bool _analyzeEventMessages;

        public BackupJobDatabaseFactory(PelroRix.ICacheService jobCacheService,
                                        JobCacheItemFactory jobCacheItemFactory,
                                        PelroRix.RubrikService rubrikService,
                                        ErrorEventMessageFactory errorEventMessageFactory,
                                        Strategies.ExecutionStrategy executionStrategy,
                                        AnalyzeEvents analyzeEventMessages)
        {
            _executionStrategy = executionStrategy;
            _jobCacheService = jobCacheService;
            _jobCacheItemFactory = jobCacheItemFactory;
            _rubrikService = rubrikService;
            _errorEventMessageFactory = errorEventMessageFactory;
            _analyzeEventMessages = analyzeEventMessages == AnalyzeEvents.AllEvents;
        }

        /// <summary>
        /// Results go into a ConcurrentBag because the lambda runs concurrently, so their order
        /// need not follow databaseEvents. Events that are skipped or that fail leave nothing in
        /// the bag.
        /// </summary>
        public ConcurrentBag<ManagedAPI.BackupJob> GetDatabasesBackupJobs(ConcurrentBag<MsSqlDbEvent> databaseEvents, Models.RubrikContext rubrikContext)
        {
            var results = new ConcurrentBag<ManagedAPI.BackupJob>();

            // Parallelism is capped by Constants.EventParallelRunsUniqueLevel.
            _executionStrategy.ForEach(databaseEvents, new ParallelOptions { MaxDegreeOfParallelism = Constants.EventParallelRunsUniqueLevel }, (dbEvent) =>
            {
                try
                {
                    var queryDbJob = FactoryBackupJob(rubrikContext, dbEvent);
                    if (queryDbJob != null)
                    {
                        results.Add(queryDbJob);
                    }
                }
                catch (Exception ex)
                {
                    // Uses null-conditional access so the log call itself cannot throw on a null
                    // event.
                    ManagedAPI.Logger.LogWarn("Error Factorying databaseEvent {0}. Ex.: {1} - Stack: {2}", dbEvent?.Event?.Id, ex.Message, ex.StackTrace);
                }
            });
            return results;
        }

        /// <summary>
        /// Returns null for a committed series, an incomplete snapshot, an ignored transaction log
        /// series, or any exception. A null dbEvent or Event throws at the cache check, which the
        /// catch turns into a logged null.
        /// </summary>
        private ManagedAPI.BackupJob FactoryBackupJob(RubrikContext rubrikContext, MsSqlDbEvent dbEvent)
        {
            try
            {
                var database = dbEvent?.Database;
                var snapshot = dbEvent?.Snapshot;
                // The SLA is used only later, as the retention source when the snapshot has no
                // expiration date.
                var sla = rubrikContext.GetSla(database, snapshot);

                //Skip if already processed
                if (_jobCacheService.IsCommitted(dbEvent.Event.EventSeriesId))
                {
                    return null;
                }

                //Skip non completed events
                if (snapshot == null || !snapshot.IsSnapshotCompleted())
                {
                    // The series is written to the cache as incomplete with its event data, not as
                    // committed.
                    _jobCacheService.Set(_jobCacheItemFactory.FactoryIncomplete(dbEvent.Event.EventSeriesId, _dataCacheItemFactory.Factory(dbEvent)));
                    return null;
                }

                var eventSeriesSummary = dbEvent?.EventSeriesSummary;
                //Skip transaction logs
                if (rubrikContext.IgnoreSQLTransactionLogs && eventSeriesSummary != null && eventSeriesSummary.IsTransactionLogEventSeries == true) 
                {
                    // With IgnoreSQLTransactionLogs set, transaction log series are dropped
                    // without any cache entry.
                    return null;
                }

                var backupJob = new ManagedAPI.BackupJob { };

                backupJob.Key = dbEvent.Event.EventSeriesId;

                // Description and Comment get the same text.
                backupJob.Description = backupJob.Comment = snapshot.GetBackupJobDescription();

                // The snapshot is known to be non-null here, so the default branch is never taken.
                backupJob.GroupDate = snapshot != null ? DateHelper.ToSelrifenDate(snapshot.Date) : default(long?);
                backupJob.GroupName = database?.ConfiguredSlaDomainName;
                backupJob.GroupSession = "SQL Server Database";
                ManagedAPI.CommonPluginHelper.AddJobExtension(ref backupJob, "Backup Type", backupJob.GroupSession);

                // Sorts the series oldest first, with DateTimeOffset.MaxValue as the conversion
                // fallback. Null entries get a null key but are filtered out by the status test,
                // so queued and running take the earliest entry with that status.
                var queued = dbEvent?.EventSeries?.OrderBy(e => e != null ? DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MaxValue) : default(DateTimeOffset?))?.FirstOrDefault(e => e?.Status == "Queued");
                var running = dbEvent?.EventSeries?.OrderBy(e => e != null ? DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MaxValue) : default(DateTimeOffset?))?.FirstOrDefault(e => e?.Status == "Running");
                // Takes the latest entry of any status, not one with a success status. MinValue is
                // the fallback here so that unconverted times sort last in descending order.
                var success = dbEvent?.EventSeries?.OrderByDescending(e => e != null ? DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MinValue) : default(DateTimeOffset?))?.FirstOrDefault();

                if (queued != null)
                {
                    // If the queued time cannot be converted, the snapshot date is used instead.
                    backupJob.QueuedDate = queued != null ? DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(queued.Time, snapshot.Date)) : default(long?);
                }
                else
                {
                    backupJob.QueuedDate = DateHelper.ToSelrifenDate(snapshot.Date);
                }

                if (running != null)
                {
                    backupJob.StartDate = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(running.Time, snapshot.Date));
                }
                else
                {
                    backupJob.StartDate = DateHelper.ToSelrifenDate(snapshot.Date);
                }

                if (backupJob.JobDuration == default(long?) || backupJob.JobDuration == 0)
                {
                    if (success != null)
                    {
                        var endDate = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(success.Time, snapshot.Date));
                        // Duration is end minus start in Selrifen date units. For example, a start
                        // of 1,000 and a latest event at 6,000 give 5,000.
                        backupJob.JobDuration = endDate - backupJob.StartDate;
                    }

                    // Falls back to snapshot date minus start when there is no latest event or the
                    // difference was 0. With no running event the start is the snapshot date, so
                    // this is 0 and JobDuration stays null.
                    if (backupJob.JobDuration == default(long?) || backupJob.JobDuration == 0)
                    {
                        if (backupJob.StartDate != default(long?))
                        {
                            var duration = DateHelper.ToSelrifenDate(snapshot.Date) - backupJob.StartDate.Value;
                            if (duration != 0)
                            {
                                backupJob.JobDuration = duration;
                            }
                        }
                    }
                }

                backupJob.ExpirationDate = DateHelper.ToSelrifenDate(snapshot.ExpirationDate);
                if (backupJob.ExpirationDate == default(long?) && sla != null)
                {
                    // Expiry is start + duration (null counts as 0) + retention ×
                    // Constants.UsecsInMsec. LocalRetentionLimit is preferred over
                    // MaxLocalRetentionLimit. If both limits are null, the nullable arithmetic
                    // yields null.
                    backupJob.ExpirationDate = (backupJob.StartDate + (backupJob.JobDuration ?? 0)) + (sla.LocalRetentionLimit ?? sla.MaxLocalRetentionLimit) * Constants.UsecsInMsec;
                }

                // Null parts concatenate as empty, so a missing instance and name give just "\".
                backupJob.TargetName = string.Concat(database?.InstanceName, "\\", database?.Name);

                // The root name is preferred. When it is blank, the host is found in DicHosts by
                // RootId.
                var clientName = database?.RootProperties?.RootName;
                if (string.IsNullOrWhiteSpace(clientName))
                {
                    if (!string.IsNullOrWhiteSpace(database.RootProperties?.RootId))
                    {
                        // A RootId that is not a key in DicHosts leaves the client name null.
                        rubrikContext.DicHosts.TryGetValue(database.RootProperties.RootId, out var host);
                        clientName = host?.HostData?.Hostname;
                    }
                }

                backupJob.ClientName = clientName;
                backupJob.CanonicalType = ManagedAPI.Extensions.EnumExtensions.GetStringValue(ManagedAPI.BackupJob.CanonicalTypes.Backup);
                backupJob.ProprietaryType = "SLA";
                backupJob.PolicyName = snapshot?.SlaName;

                backupJob.ScheduleName = database?.EffectiveSlaDomainName;

                // The level comes from the event, the snapshot's cloud state and the summary's
                // first-full and transaction-log flags. A null summary passes nulls for both
                // flags.
                var level = _rubrikService.GetBackupLevel(dbEvent.Event, snapshot.CloudState, eventSeriesSummary?.IsFirstFullSnapshot, eventSeriesSummary?.IsTransactionLogEventSeries);
                backupJob.LevelCode = level.LevelCode;
                backupJob.LevelName = level.LevelName;
                backupJob.CanonicalLevel = level.CanonicalName;

                var snapshotStats = dbEvent.SnapshotStats;
                SetByteCount(backupJob, eventSeriesSummary, snapshotStats);

                // Each database job counts as one file.
                backupJob.FileCount = 1;

                //Events
                PopulateEvents(backupJob, dbEvent.EventSeries, snapshot.Date);

                // The series is marked committed only once the record is fully built, so a job
                // that throws earlier is looked at again on a later run.
                _jobCacheService.Set(_jobCacheItemFactory.FactoryCommitted(dbEvent.Event.EventSeriesId));

                return backupJob;
            }
            catch (Exception ex)
            {
                ManagedAPI.Logger.LogWarn("FactoryBackupJob {0}. Ex.: {1} - Stack: {2}", dbEvent?.Event?.Id, ex.Message, ex.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// Appends one BackupEvent to backupJob.BackupEvent for each series entry whose EventInfo
        /// parses as JSON, oldest first. eventDate is the fallback when an entry's time cannot be
        /// converted.
        /// </summary>
        public void PopulateEvents(ManagedAPI.BackupJob backupJob, System.Collections.Generic.List<Api.EventSeriesSummary> eventSeries, DateTimeOffset eventDate)
        {
            if (eventSeries == null)
                return;

            foreach (var ev in eventSeries?.OrderBy(ee => ee != null ? DateHelper.ToDateTimeOffset(ee.Time, DateTimeOffset.MaxValue) : default(DateTimeOffset?))) 
            {
                    // EventInfo is expected to hold a JSON object with a "message" field. An event
                    // with a null EventInfo, or with text that is not JSON, is skipped.
                    dynamic json = null;
                    try
                    {
                        json = ev?.EventInfo != null ? JsonConvert.DeserializeObject(ev.EventInfo) : null;
                    }
                    catch (JsonException)
                    {
                        json = null;
                    }
                    if (json != null)
                    {
                        // A missing message becomes an empty string, which is still looked up as
                        // error text below.
                        string message = json.message ?? string.Empty;

                        var backupEvent = new ManagedAPI.BackupEvent {
                            MessageText = message,
                            EventDate = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(ev.Time, eventDate)),
                            ErrorSet = 0
                        };

                        // && binds tighter than ||, so this reads as "analyze all events" OR
                        // "status is none of Success, TaskSuccess, Running, Warning".
                        if (_analyzeEventMessages || ev?.Status != "Success" && ev?.Status != "TaskSuccess" 
                                                && ev?.Status != "Running" && ev?.Status != "Warning")
                        {
                            // A matched known error supplies the error set. Its code is wrapped in
                            // brackets, so code 42 becomes "[42]".
                            var ev_error = _errorEventMessageFactory.FindErrorByText(message);
                            if (ev_error != null)
                            {
                                if (!string.IsNullOrEmpty(ev_error?.ErrorCode))
                                {
                                    backupEvent.ProprietaryErrorCode = $"[{ev_error.ErrorCode}]";
                                }

                                backupEvent.ErrorSet = ev_error?.ErrorSet;
                            }
                            else
                            {
                                // When no text matches, the status chooses the error set. Any
                                // other status, such as "Queued", keeps ErrorSet 0.
                                switch (ev?.Status)
                                {
                                    case "Failure":
                                        backupEvent.ErrorSet = (long)ManagedAPI.ErrorSet.BACKUP_FILE_IO_ERROR;
                                        break;
                                    case "Error":
                                        backupEvent.ErrorSet = (long)ManagedAPI.ErrorSet.BACKUP_SOFTWARE_ERROR;
                                        break;
                                    case "Canceled":
                                    case "Canceling":
                                        backupEvent.ErrorSet = (long)ManagedAPI.ErrorSet.BACKUP_FILE_BUSY_ERROR;
                                        break;
                                }
                            }
                        }

                        if (backupEvent != null)
                        {
                            // ErrorCount is set to 1 only when ErrorSet is non-null and non-zero.
                            // A matched error with a null ErrorSet leaves the count unset.
                            if(backupEvent.ErrorSet != default(long?) && backupEvent.ErrorSet != 0)
                                backupEvent.ErrorCount = 1;
                        }

                        backupJob.BackupEvent.Add(backupEvent);
                    }
            }
        }

        /// <summary>
        /// Each size follows a fallback chain: summary values, then snapshot stats, then defSize.
        /// ByteCount prefers DataTransferred over DataToTransfer, and BytesBackedUp takes them in
        /// the reverse order.
        /// </summary>
        public static void SetByteCount(ManagedAPI.BackupJob backupJob, Api.EventSeriesSummaryListResponse eventSeriesSummary, SnapshotStorageStats snapshotStats, long? defSize = default(long?))
        {
            backupJob.ByteCount = eventSeriesSummary?.DataTransferred ?? (eventSeriesSummary?.DataToTransfer ?? (snapshotStats != null ? snapshotStats.HistoricIngestedBytes : defSize));
            backupJob.BytesBackedUp = eventSeriesSummary?.DataToTransfer ?? (eventSeriesSummary?.DataTransferred ?? (snapshotStats != null ? snapshotStats.IngestedBytes : defSize));
            backupJob.BytesCompressed = eventSeriesSummary?.LogicalSize ?? (snapshotStats != null ? snapshotStats.PhysicalBytes : defSize);
            backupJob.BytesProtected = eventSeriesSummary?.LogicalSize ?? (snapshotStats != null ? snapshotStats.LogicalBytes : defSize);

            // Zero or null counts are back-filled. With no summary, HistoricIngestedBytes 0,
            // IngestedBytes 0 and LogicalBytes 500, ByteCount becomes 500 here and BytesBackedUp
            // then copies 500.
            if ((backupJob?.ByteCount ?? 0) == 0 && backupJob?.BytesProtected > 0)
                backupJob.ByteCount = backupJob.BytesProtected;

            if ((backupJob?.BytesBackedUp ?? 0) == 0 && backupJob?.ByteCount > 0)
                backupJob.BytesBackedUp = backupJob.ByteCount;
        }
    }
}
