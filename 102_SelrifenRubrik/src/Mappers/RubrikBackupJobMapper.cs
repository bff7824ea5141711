/*
 * Turns Rubrik event records for volume groups, managed volumes, SQL Server databases, virtual
 * machines and filesets into Selrifen BackupJob and InProgressBackupJob objects. The completed-job
 * methods first skip event series that the cache service already holds as committed. They store
 * series whose snapshot is not completed as incomplete cache items. For the rest they build a job
 * with dates, duration, expiration, names, level, byte counts and events, then mark the series
 * committed. Database events are built in parallel and cached in one pass afterwards. The
 * in-progress methods fill the same kinds of fields without touching the cache. Event text is
 * matched against a static regex table, and a few settings are static, so every instance shares
 * them.
 */
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Internal;
using Selrifen.Rubrik.Factories;
using Selrifen.Rubrik.Mappers.Model;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Services;
using Selrifen.Rubrik.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace Selrifen.Rubrik.Mappers
{
    /// <summary>
    /// Converts Rubrik DTO to Selrifen objects
    /// </summary>
    internal class RubrikBackupJobMapper
    {
        /// <summary>
        /// Milliseconds factor
        /// </summary>
        public const int UsecsInMsec = 1000;

        /// <summary>
        /// EventType values that GetLevel checks before it looks at the cloud state; a match
        /// decides the level on its own.
        /// </summary>
        private const string RecoveryStatus = "Recovery";
        private const string ReplicationStatus = "Replication";
        private const string ArchiveStatus = "Archive";

        /// <summary>
        /// Names that GetLevel writes into Level.LevelName and Level.CanonicalName.
        /// </summary>
        private const string FullLevel = "Full";
        private const string IncrementalLevel = "Incremental";
        private const string ArchiveLevel = "Archive";
        private const string RestoreLevel = "Restore";
        private const string ReplicationLevel = "Replication";
        private const string RemoteLevel = "Remote";
        private const string UnknownLevel = "Unknown";

        private const long UnknownProtectionJobId = -1;
        private const string UnknownProtectionJobName = "Unknown";
        private const string UnknownProtectionPolicyId = "Unknown";

        /// <summary>
        /// Filled by ExecuteLastSnapshotIfNecessary; ConcurrentBag allows adds from several threads
        /// without extra locking.
        /// </summary>
        private readonly ConcurrentBag<VMSnapshot> _vmSnapshot = new ConcurrentBag<VMSnapshot>();
        private readonly ConcurrentBag<BackupJob> _snapshotBackupJobs = new ConcurrentBag<BackupJob>();
        /// <summary>
        /// The job factory builds the cache entries: FactoryIncomplete wraps a data item made by
        /// the data factory, and FactoryCommitted takes only the series ID.
        /// </summary>
        private readonly JobCacheItemFactory _jobCacheItemFactory = new JobCacheItemFactory();
        private readonly DataCacheItemFactory _dataCacheItemFactory = new DataCacheItemFactory();

        /// <summary>
        /// Read through IsCommitted before a job is built and written through Set afterwards, so a
        /// series that is already committed is not reported twice.
        /// </summary>
        private readonly ICacheService _jobCacheService;
        /// <summary>
        /// Shared lookup tables: SLA summaries by ID, hosts by ID, host shares by ID, and the
        /// client list that ExecuteLastSnapshotIfNecessary extends.
        /// </summary>
        private readonly RubrikContext _rubrikContext;

        /// <summary>
        /// The time window is passed only into the data cache items stored for incomplete
        /// volume-group and fileset series.
        /// </summary>
        private readonly DateTime _startTime;
        private readonly DateTime _endTime;
        private readonly StatisticsStopwatch _statisticsStopwatch;
        private readonly BackupJobDatabaseFactory _backupJobDatabaseFactory;

        /// <summary>
        /// Read only by GetDatabasesBackupJobs, where they drop transaction-log and replication
        /// events before any job is built.
        /// </summary>
        public bool IgnoreSQLTransactionLogs { get; set; }
        public bool IgnoreSQLReplicationJobs { get; set; }

        /// <summary>
        /// Static, so each new mapper overwrites it for all instances; the static PopulateEvents
        /// reads it to decide which events are analyzed.
        /// </summary>
        public static bool AnalyzeEventMessages { get; set; }

        /// <summary>
        /// Degree of parallelism for GetDatabasesBackupJobs; the constructor never leaves it below
        /// 1.
        /// </summary>
        public int MaxParallelDBBackupProcesses { get; set; }

        /// <summary>
        /// Passed through PopulateEvents to FindErrorByText, and only for database events; the
        /// other kinds use the default of one worker.
        /// </summary>
        public int MaxParallelDBEventProcesses { get; set; }

        /// <summary>
        /// When false, database events skip regex matching and get their error set from the event
        /// status alone.
        /// </summary>
        public bool AnalyzeEventGetErrorCodes { get; set; }

        /// <summary>
        /// In GetDatabasesBackupJobs only the value On lets any cache entries be written.
        /// </summary>
        public RubrikPlugin.DateWindowIntervalDeltaType DateWindowIntervalDelta { get; set; }

        /// <summary>
        /// Static and shared like AnalyzeEventMessages; ShouldIgnoreStatusEvent searches it as
        /// plain text.
        /// </summary>
        public static string StatusEventMessagesToIgnore { get; set; }

        /// <summary>
        /// Stores the context, cache service, window and factories, and turns the selection enums
        /// into the flags and limits the mapping methods read.
        /// </summary>
        public RubrikBackupJobMapper(
            RubrikContext rubrikContext,
            RubrikPlugin.LastProtectedSnapshotType lastProtectedSnapshot,
            ICacheService cacheService,
            DateTime startTime,
            DateTime endTime,
            StatisticsStopwatch statisticsStopwatch,
            BackupJobDatabaseFactory backupJobDatabaseFactory,
            YesNoSelection ignoreSQLTransactionLogs,
            YesNoSelection ignoreSQLReplicationJobs,
            RubrikPlugin.AnalyzeEvents analyzeEventMessages,
            int maxParallelDBBackupProcesses,
            int maxParallelDBEventProcesses,
            YesNoSelection analyzeEventGetErrorCodes,
            RubrikPlugin.DateWindowIntervalDeltaType dateWindowIntervalDelta,
            string statusEventMessagesToIgnore)
        {
            _rubrikContext = rubrikContext;
            _backupJobDatabaseFactory = backupJobDatabaseFactory;
            _statisticsStopwatch = statisticsStopwatch;
            _startTime = startTime;
            _endTime = endTime;
            _jobCacheService = cacheService;

            // Only YesNoSelection.Yes gives true; any other selection gives false.
            IgnoreSQLTransactionLogs = ignoreSQLTransactionLogs == YesNoSelection.Yes;
            IgnoreSQLReplicationJobs = ignoreSQLReplicationJobs == YesNoSelection.Yes;
            // Only AllEvents turns on analysis of every event; otherwise PopulateEvents analyzes
            // only events whose status is not a success or info status.
            AnalyzeEventMessages = analyzeEventMessages == RubrikPlugin.AnalyzeEvents.AllEvents;
            // Zero or negative limits become 1, so -3 gives 1 and 8 stays 8; a value of 0 would
            // make the ParallelOptions setter throw.
            MaxParallelDBBackupProcesses = maxParallelDBBackupProcesses <= 0 ? 1 : maxParallelDBBackupProcesses;
            MaxParallelDBEventProcesses = maxParallelDBEventProcesses <= 0 ? 1 : maxParallelDBEventProcesses;
            AnalyzeEventGetErrorCodes = analyzeEventGetErrorCodes == YesNoSelection.Yes;
            DateWindowIntervalDelta = dateWindowIntervalDelta;
            // Overwrites the static value for every instance.
            StatusEventMessagesToIgnore = statusEventMessagesToIgnore;
        }

        /// <summary>
        /// Runs only when the setting is Yes; it adds VM snapshots and snapshot backup jobs to this
        /// mapper's bags and clients to the shared context.
        /// </summary>
        public void ExecuteLastSnapshotIfNecessary(RubrikPlugin.LastProtectedSnapshotType lastProtectedSnapshot, ConcurrentBag<VirtualMachineSummary> vMachines)
        {
            if (lastProtectedSnapshot == RubrikPlugin.LastProtectedSnapshotType.Yes)
            {
                // Each factory has its own try block, so a failure in one is logged and the other
                // two still run.
                try
                {
                    _vmSnapshot.AddRange(new VirtualMachineSnapshotFactory().Factory(vMachines));
                }
                catch (Exception ex)
                {
                    Logger.LogError($"VirtualMachineSnapshotFactory error: {ex.ToString()}");
                }
                try
                {
                    _snapshotBackupJobs.AddRange(new BackupJobFactory().Factory(vMachines));
                }
                catch (Exception ex)
                {
                    Logger.LogError($"BackupJobFactory error: {ex.ToString()}");
                }
                try
                {
                    // Clients go into the shared context, so later readers of
                    // rubrikContext.Clients see them.
                    _rubrikContext.Clients.AddRange(new ClientFactory().Factory(vMachines));
                }
                catch (Exception ex)
                {
                    Logger.LogError($"ClientFactory error: {ex.ToString()}");
                }
            }
        }

        /// <summary>
        /// Builds completed volume-group jobs one event at a time, in the order the bag enumerates
        /// them; a null bag gives an empty result.
        /// </summary>
        public ConcurrentBag<BackupJob> GetVolumeGroupsBackupJobs(ConcurrentBag<VolumeGroupEvent> _volumeGroupsEvents)
        {
            var ResultListOfBackupJobs = new ConcurrentBag<BackupJob>();

            if (_volumeGroupsEvents == null)
                return ResultListOfBackupJobs;

            foreach (var item in _volumeGroupsEvents)
            {
                var backupObject = item?.BackupObject;
                var snapshot = item?.Snapshot;

                // A series already committed in the cache is skipped before any other work.
                if (_jobCacheService.IsCommitted(item?.Event?.EventSeriesId)) continue;
                // An incomplete snapshot is cached with its data and the time window, and no job
                // is built; the series can be built on a later run once it completes.
                if (!IsSnapshotCompleted(snapshot?.CloudState))
                {
                    _jobCacheService.Set(_jobCacheItemFactory.FactoryIncomplete(item.Event?.EventSeriesId, _dataCacheItemFactory.Factory(item, _startTime, _endTime)));
                    continue;
                }

                // Uses the volume-group overload, which returns null when no SLA matches; the
                // expiration fallback below then does not run.
                var slaDomain = GetSla(backupObject, snapshot);

                var backupJob = new BackupJob()
                {
                    Key = item.Event?.EventSeriesId
                };

                // Description and Comment get the same text, for example "Backup: vg01 (snap-7)".
                backupJob.Description = backupJob.Comment = GetBackupJobDescription(item);

                // Group fields are set here directly, with the same values the volume-group
                // PopulateBackupJobGroupInfo overload sets.
                backupJob.GroupDate = DateHelper.ToSelrifenDate(item.Snapshot.Date);
                backupJob.GroupName = item.BackupObject.ConfiguredSlaDomainName;
                backupJob.GroupSession = "Volume";
                // Records the group session "Volume" as the job extension "Backup Type".
                CommonPluginHelper.AddJobExtension(ref backupJob, "Backup Type", backupJob.GroupSession);

                var evenSeriesMac = item?.EventSeriesSummary;

                // Sorts ascending by event time and takes the first Queued event, which is the
                // earliest one. Null events get a null key, which sorts first, and are then passed
                // over by the status test.
                var latestMacEvent = item?.EventSeries?
                    .OrderBy(e => e == null ? (DateTimeOffset?)null : DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MaxValue))
                    .FirstOrDefault(e => e?.Status == "Queued");

                // The earliest Running event gives the start date.
                var startEvent = item?.EventSeries?
                    .OrderBy(e => DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MaxValue))
                    .FirstOrDefault(e => e?.Status == "Running");

                // Sorting descending puts the latest event first and null events last, so this is
                // the newest event of any status.
                var endEvent = item?.EventSeries?
                    .OrderByDescending(e => e == null ? (DateTimeOffset?)null : DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MinValue))
                    .FirstOrDefault();

                var snapSummary = item?.SnapshotStats;

                // Without a Queued event with a time, the snapshot date becomes the queued date.
                if (latestMacEvent != null && latestMacEvent?.Time != null)
                    backupJob.QueuedDate = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(latestMacEvent?.Time, snapshot.Date));
                else
                    backupJob.QueuedDate = DateHelper.ToSelrifenDate(snapshot.Date);

                // Without a Running event the start date is the snapshot date, and the fallback
                // duration below is then 0.
                if (startEvent != null && startEvent?.Time != null)
                    backupJob.StartDate = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(startEvent?.Time, snapshot.Date));
                else
                    backupJob.StartDate = DateHelper.ToSelrifenDate(snapshot.Date);

                // The duration comes from the newest event minus the start. For example, start
                // 1,000,000 and newest event 1,045,000 give 45,000. A result of 0 or null falls
                // through to the snapshot-date step.
                if (backupJob?.JobDuration == 0 || backupJob?.JobDuration == null)
                {
                    if (endEvent != null)
                    {
                        var endDate = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(endEvent.Time, snapshot.Date));
                        backupJob.JobDuration = endDate - backupJob.StartDate;
                    }

                    // Second fallback: snapshot date minus start. It is nonzero only when a
                    // Running event moved the start away from the snapshot date.
                    if (backupJob?.JobDuration == 0 || backupJob?.JobDuration == null)
                    {
                        if (backupJob?.StartDate != null)
                        {
                            var endDate = DateHelper.ToSelrifenDate(snapshot.Date);
                            var duration = endDate - (long)backupJob.StartDate;

                            // A zero difference is not stored, so the duration stays unset rather
                            // than 0.
                            if (duration != 0)
                                backupJob.JobDuration = duration;
                        }
                    }
                }

                // The snapshot's own expiration is used when there is one; otherwise the SLA
                // retention is added below.
                backupJob.ExpirationDate = DateHelper.ToSelrifenDate(snapshot.ExpirationDate);

                if (backupJob.ExpirationDate == null && slaDomain != null)
                {
                    // Expiration is start plus duration plus retention times 1000. For example,
                    // 1,000,000 + 45,000 + 86,400 × 1000 gives 87,445,000. When both retention
                    // values are null, the lifted arithmetic gives null and the expiration stays
                    // null.
                    backupJob.ExpirationDate =
                        backupJob.StartDate
                        + (backupJob.JobDuration ?? 0)
                        + (slaDomain.LocalRetentionLimit ?? slaDomain.MaxLocalRetentionLimit) * UsecsInMsec;
                }

                // The volume group's name is the target and its host name is the client.
                backupJob.TargetName = backupObject?.Name;
                backupJob.ClientName = backupObject?.Hostname;

                // Every completed job kind here uses the Filesystem canonical type; the volume,
                // managed-volume, database and VM paths also use the proprietary type "SLA".
                backupJob.CanonicalType = BackupJob.CanonicalTypes.Filesystem.GetStringValue();
                backupJob.ProprietaryType = "SLA";
                backupJob.PolicyName = snapshot.SlaName;
                backupJob.ScheduleName = backupObject?.EffectiveSlaDomainName;

                // Passing false means the transaction-log override in GetBackupLevel never applies
                // to volume groups.
                var level = GetBackupLevel(item?.Event, snapshot?.CloudState, evenSeriesMac?.IsFirstFullSnapshot, false);

                PopulateLevelInfo(backupJob, level);

                // No default size is given, so when both sources are missing the byte fields stay
                // null.
                SetByteCount(backupJob, evenSeriesMac, snapSummary);

                // Each job counts as one file, except filesets, which use the snapshot's file
                // count.
                backupJob.FileCount = 1;

                // Called with its defaults, so regex error matching is on and runs with one
                // worker.
                PopulateEvents(backupJob, item.EventSeries, snapshot.Date);

                // The series is marked committed only after the job is built. If an earlier step
                // throws, the series is not counted as done.
                _jobCacheService.Set(_jobCacheItemFactory.FactoryCommitted(item?.Event?.EventSeriesId));

                ResultListOfBackupJobs.Add(backupJob);
            }

            return ResultListOfBackupJobs;
        }

        /// <summary>
        /// Fills the four byte fields from the event-series summary first and the snapshot stats
        /// second; defSize is used only when the stats object itself is null.
        /// </summary>
        public static void SetByteCount(BackupJob backupJob, EventSeriesSummaryListResponse eventSeriesSummary, SnapshotStorageStats snapshotStats, long? defSize = null)
        {
            // ByteCount prefers DataTransferred, then DataToTransfer. With no summary and stats
            // present, a null HistoricIngestedBytes stays null because defSize is not consulted.
            backupJob.ByteCount = eventSeriesSummary?.DataTransferred ?? eventSeriesSummary?.DataToTransfer ??
                                  (snapshotStats != null ? snapshotStats.HistoricIngestedBytes : defSize);

            // BytesBackedUp checks the same two summary fields in the reverse order, then
            // IngestedBytes.
            backupJob.BytesBackedUp = eventSeriesSummary?.DataToTransfer ?? eventSeriesSummary?.DataTransferred ??
                                      (snapshotStats != null ? snapshotStats.IngestedBytes : defSize);

            // Both sizes take LogicalSize from the summary first; without it, compressed uses
            // PhysicalBytes and protected uses LogicalBytes.
            backupJob.BytesCompressed = eventSeriesSummary?.LogicalSize ??
                                        (snapshotStats != null ? snapshotStats.PhysicalBytes : defSize);

            backupJob.BytesProtected = eventSeriesSummary?.LogicalSize ??
                                       (snapshotStats != null ? snapshotStats.LogicalBytes : defSize);

            // A zero or null ByteCount takes BytesProtected when that is positive. For example,
            // HistoricIngestedBytes 0 and LogicalBytes 500 give ByteCount 500.
            if ((backupJob.ByteCount ?? 0) == 0)
            {
                if (backupJob.BytesProtected > 0)
                {
                    backupJob.ByteCount = backupJob.BytesProtected;
                }
            }

            // This runs after the ByteCount step, so in the example above a zero IngestedBytes
            // also becomes 500.
            if ((backupJob.BytesBackedUp ?? 0) == 0)
            {
                if (backupJob.ByteCount > 0)
                {
                    backupJob.BytesBackedUp = backupJob.ByteCount;
                }
            }
        }

        /// <summary>
        /// Builds completed managed-volume jobs with the same cache protocol as volume groups; the
        /// client comes from the host patterns and the used size is the default byte count.
        /// </summary>
        public ConcurrentBag<BackupJob> GetManagedVolumesBackupJobs(ConcurrentBag<ManagedVolumeEvent> _managedVolumesEvents)
        {
            var ResultListOfBackupJobs = new ConcurrentBag<BackupJob>();
            if (_managedVolumesEvents == null)
                return ResultListOfBackupJobs;

            foreach (var item in _managedVolumesEvents)
            {
                var evenSeriesMac = item?.EventSeriesSummary;

                var backupObject = item?.BackupObject;
                var snapshot = item?.Snapshot;
                // The SLA is looked up, and a miss is logged, before the committed check, so
                // skipped series also do this lookup.
                var slaDomain = GetSla(backupObject, snapshot);

                if (_jobCacheService.IsCommitted(item?.Event?.EventSeriesId)) continue;

                // The incomplete cache item for managed volumes carries no time window.
                if (!IsSnapshotCompleted(snapshot.CloudState))
                {
                    _jobCacheService.Set(_jobCacheItemFactory.FactoryIncomplete(item?.Event?.EventSeriesId, _dataCacheItemFactory.Factory(item)));
                    continue;
                }

                var backupJob = new BackupJob()
                {
                    Key = item?.Event?.EventSeriesId
                };

                backupJob.Description = backupJob.Comment = GetBackupJobDescription(item);

                // Sets the group date from the snapshot, the group name from the configured SLA,
                // and the "Managed Volume" session.
                PopulateBackupJobGroupInfo(backupJob, item);

                var latestMacEvent = item?.EventSeries?
                    .OrderBy(e => e == null ? (DateTimeOffset?)null : DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MaxValue))
                    .FirstOrDefault(e => e?.Status == "Queued");

                var startEvent = item?.EventSeries?
                    .OrderBy(e => e == null ? (DateTimeOffset?)null : DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MaxValue))
                    .FirstOrDefault(e => e?.Status == "Running");

                var endEvent = item?.EventSeries?
                    .OrderByDescending(e => e == null ? (DateTimeOffset?)null : DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MinValue))
                    .FirstOrDefault();

                // Same queued, start and duration rules as the volume-group path.
                if (latestMacEvent != null)
                    backupJob.QueuedDate = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(latestMacEvent.Time, snapshot.Date));
                else
                    backupJob.QueuedDate = DateHelper.ToSelrifenDate(snapshot.Date);

                if (startEvent != null)
                    backupJob.StartDate = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(startEvent.Time, snapshot.Date));
                else
                    backupJob.StartDate = DateHelper.ToSelrifenDate(snapshot.Date);

                if (backupJob.JobDuration == 0 || backupJob.JobDuration == null)
                {
                    if (endEvent != null)
                    {
                        var endDate = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(endEvent.Time, snapshot.Date));
                        backupJob.JobDuration = endDate - backupJob.StartDate;
                    }

                    if (backupJob.JobDuration == 0 || backupJob.JobDuration == null)
                    {
                        if (backupJob.StartDate != null)
                        {
                            var endDate = DateHelper.ToSelrifenDate(snapshot.Date);
                            var duration = endDate - (long)backupJob.StartDate;

                            if (duration != 0)
                                backupJob.JobDuration = duration;
                        }
                    }
                }

                backupJob.ExpirationDate = DateHelper.ToSelrifenDate(snapshot.ExpirationDate);

                if (backupJob.ExpirationDate == null && slaDomain != null)
                {
                    backupJob.ExpirationDate =
                        backupJob.StartDate
                        + (backupJob.JobDuration ?? 0)
                        + (slaDomain.LocalRetentionLimit ?? slaDomain.MaxLocalRetentionLimit) * UsecsInMsec;
                }

                backupJob.TargetName = backupObject?.Name;
                // The first host pattern that is not blank is the client; for ["", "host-a"] this
                // gives "host-a", and no such pattern leaves the client null.
                backupJob.ClientName = backupObject?.HostPatterns?.FirstOrDefault(h => !string.IsNullOrWhiteSpace(h));

                backupJob.CanonicalType = BackupJob.CanonicalTypes.Filesystem.GetStringValue();
                backupJob.ProprietaryType = "SLA";
                backupJob.PolicyName = snapshot?.SlaName;
                backupJob.ScheduleName = backupObject?.EffectiveSlaDomainName;

                var level = GetBackupLevel(item?.Event, snapshot?.CloudState, evenSeriesMac?.IsFirstFullSnapshot, false);

                PopulateLevelInfo(backupJob, level);

                var snapSummary = item?.SnapshotStats;

                // The volume's UsedSize fills all four byte fields when the event has no snapshot
                // stats.
                SetByteCount(backupJob, evenSeriesMac, snapSummary, backupObject.UsedSize);

                backupJob.FileCount = 1;

                PopulateEvents(backupJob, item?.EventSeries, snapshot.Date);
                // The series is committed only after the job is fully built, just before it is
                // added to the result.
                _jobCacheService.Set(_jobCacheItemFactory.FactoryCommitted(item.Event.EventSeriesId));
                ResultListOfBackupJobs.Add(backupJob);
            }

            return ResultListOfBackupJobs;
        }

        /// <summary>
        /// Filters database events, builds their jobs in parallel, and then records cache state for
        /// the whole batch.
        /// </summary>
        public ConcurrentBag<BackupJob> GetDatabasesBackupJobs(
            RubrikContext rubrikContext,
            RubrikPlugin.DataMiningAlgorithmType dataMiningAlgorithm,
            ConcurrentBag<MsSqlDbEvent> _databaseEvents)
        {
            var resultListOfBackupJobs = new ConcurrentBag<BackupJob>();

            if (_databaseEvents == null)
                return resultListOfBackupJobs;

            // Copied into a List so that RemoveAll can drop entries while the caller's bag stays
            // as it was.
            var events = _databaseEvents.ToList();

            Logger.LogDomInfo($"GetDatabasesBackupJobs: Ignore Transaction Logs Jobs is Set to: {IgnoreSQLTransactionLogs}");
            Logger.LogDomInfo($"GetDatabasesBackupJobs: Ignore Replication Jobs is Set to: {IgnoreSQLReplicationJobs}");
            Logger.LogDomInfo($"GetDatabasesBackupJobs: Analyze events to get error messages is Set to: {AnalyzeEventMessages}");
            Logger.LogDomInfo($"GetDatabasesBackupJobs: Analyze events to get error codes is Set to: {AnalyzeEventGetErrorCodes}");

            // Counted on the input bag; at this point it holds the same events as the list.
            var numberTransLog = _databaseEvents.Count(x => x.EventSeriesSummary?.IsTransactionLogEventSeries == true);
            if (IgnoreSQLTransactionLogs && numberTransLog > 0)
            {
                events.RemoveAll(x => x.EventSeriesSummary?.IsTransactionLogEventSeries == true);
                Logger.LogInfo($"GetDatabasesBackupJobs: Number of transaction logs removed: {numberTransLog}");
                Logger.LogDomInfo($"GetDatabasesBackupJobs: Number of transaction logs removed: {numberTransLog}");
            }

            // The replication count is taken after transaction logs are removed, so an event
            // counts at most once.
            var numberSQLReplicationJobs = events.Count(x => x.EventType.Equals(Event_type2.Replication));
            if (IgnoreSQLReplicationJobs && numberSQLReplicationJobs > 0)
            {
                events.RemoveAll(x => x.EventType.Equals(Event_type2.Replication));
                Logger.LogInfo($"GetDatabasesBackupJobs: Number of replication jobs removed: {numberSQLReplicationJobs}");
                Logger.LogDomInfo($"GetDatabasesBackupJobs: Number of replication jobs removed: {numberSQLReplicationJobs}");
            }

            // Committed series are removed before the incomplete check, so they are never cached
            // again as incomplete.
            if (events.Where(x => this._jobCacheService.IsCommitted(x.Event?.EventSeriesId)).ToList().Count > 0)
            {
                events.RemoveAll(x => this._jobCacheService.IsCommitted(x.Event?.EventSeriesId));
            }

            // Incomplete events are kept in their own list, because they are cached only after the
            // parallel build.
            var eventsNotCompleted = events.Where(x => !IsSnapshotCompleted(x.Snapshot?.CloudState)).ToList();
            if (eventsNotCompleted.Count > 0)
            {
                events.RemoveAll(x => !IsSnapshotCompleted(x.Snapshot?.CloudState)); // remove backup jobs not completed (CloudState)
            }

            int eventMessagesProccessed = 0;
            var failedEvents = new ConcurrentBag<MsSqlDbEvent>();
            // Each event is built on a worker, at most MaxParallelDBBackupProcesses at a time; the
            // result and failure bags are concurrent because workers add to them.
            Parallel.ForEach(events, new ParallelOptions() { MaxDegreeOfParallelism = MaxParallelDBBackupProcesses }, dbEvent =>
            {
                try
                {
                    var numberEventMsg = 0;
                    // The build reports through the ref value how many event messages it analyzed.
                    var job = GetDatabaseBackupJob(rubrikContext, dataMiningAlgorithm, dbEvent, ref numberEventMsg);

                    // Interlocked keeps the shared total correct when several workers add to it at
                    // once.
                    Interlocked.Add(ref eventMessagesProccessed, numberEventMsg);

                    // A null job, from a committed series or a null event, is left out of the
                    // result.
                    if (job != null)
                    {
                        resultListOfBackupJobs.Add(job);
                    }
                }
                catch (Exception ex)
                {
                    // A failed event is recorded so that the caching pass below does not commit
                    // it.
                    failedEvents.Add(dbEvent);
                    Logger.LogDomWarn($"GetDatabaseBackupJob: Failed to get GetDatabaseBackupJob for the event: {dbEvent?.Event?.EventSeriesId}", ex);
                    Logger.LogWarn($"GetDatabaseBackupJob: Failed to get GetDatabaseBackupJob for the event: {dbEvent?.Event?.EventSeriesId}", ex);
                }
            });

            // Cache writes happen only when the setting is On and at least one event is left after
            // filtering; otherwise even incomplete events are not cached.
            if (DateWindowIntervalDelta == RubrikPlugin.DateWindowIntervalDeltaType.On && events.Count > 0)
            {
                // Not Completed
                if (eventsNotCompleted.Count > 0)
                {
                    foreach (var nc in eventsNotCompleted)
                    {
                        // The database data cache item carries no time window.
                        _jobCacheService.Set(_jobCacheItemFactory.FactoryIncomplete(nc?.Event?.EventSeriesId, _dataCacheItemFactory.Factory(nc)));
                    }
                }

                // Completed
                foreach (var cp in events.Except(failedEvents))
                {
                    // Every remaining completed event is marked committed, including events whose
                    // job building returned null; one whose job building failed is not.
                    _jobCacheService.Set(_jobCacheItemFactory.FactoryCommitted(cp?.Event.EventSeriesId));
                }
            }

            // The total covers every worker's count, because the Interlocked adds finish before
            // Parallel.ForEach returns.
            Logger.LogInfo($"GetDatabasesBackupJobs: Number of event text messages proccessed: {eventMessagesProccessed}");
            Logger.LogDomInfo($"GetDatabasesBackupJobs: Number of event text messages proccessed: {eventMessagesProccessed}");

            return resultListOfBackupJobs;
        }

        /// <summary>
        /// Builds one database job, or returns null when the series is committed or the event is
        /// null; the batch method calls it from several threads at once.
        /// </summary>
        public BackupJob GetDatabaseBackupJob(
            RubrikContext rubrikContext,
            RubrikPlugin.DataMiningAlgorithmType dataMiningAlgorithm,
            MsSqlDbEvent dbEvent, ref int numberEventMsg)
        {
            var db = dbEvent?.Database;
            var snapshot = dbEvent?.Snapshot;
            var slaDomain = GetSla(db, snapshot);

            // Checked again here so a direct caller also skips committed series.
            if (_jobCacheService.IsCommitted(dbEvent?.Event?.EventSeriesId))
            {
                return null;
            }

            if (dbEvent == null)
            {
                return null;
            }

            var eventSeries = dbEvent?.EventSeriesSummary;

            var backupJob = new BackupJob()
            {
                Key = dbEvent?.Event?.EventSeriesId
            };

            // The description comes from the snapshot, using the snapshot's database name and the
            // snapshot ID.
            backupJob.Description = backupJob.Comment = GetBackupJobDescription(snapshot);

            // Group name is the configured SLA name and the session is "SQL Server Database".
            PopulateBackupJobGroupInfo(backupJob, db, snapshot);

            var latestMacEvent = dbEvent?.EventSeries?
                .OrderBy(e => e == null ? (DateTimeOffset?)null : DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MaxValue))
                .FirstOrDefault(e => e?.Status == "Queued");

            var startEvent = dbEvent?.EventSeries?
                .OrderBy(e => DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MaxValue))
                .FirstOrDefault(e => e?.Status == "Running");

            var endEvent = dbEvent?.EventSeries?
                .OrderByDescending(e => e == null ? (DateTimeOffset?)null : DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MinValue))
                .FirstOrDefault();

            if (latestMacEvent != null)
                backupJob.QueuedDate = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(latestMacEvent.Time, snapshot.Date));
            else
                backupJob.QueuedDate = DateHelper.ToSelrifenDate(snapshot.Date);

            if (startEvent != null)
                backupJob.StartDate = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(startEvent.Time, snapshot.Date));
            else
                backupJob.StartDate = DateHelper.ToSelrifenDate(snapshot.Date);

            if (backupJob.JobDuration == 0 || backupJob.JobDuration == null)
            {
                if (endEvent != null)
                {
                    var endDate = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(endEvent.Time, snapshot.Date));
                    backupJob.JobDuration = endDate - backupJob.StartDate;
                }

                if (backupJob.JobDuration == 0 || backupJob.JobDuration == null)
                {
                    if (backupJob.StartDate != null)
                    {
                        var endDate = DateHelper.ToSelrifenDate(snapshot.Date);
                        var duration = endDate - (long)backupJob.StartDate;

                        if (duration != 0)
                            backupJob.JobDuration = duration;
                    }
                }
            }

            backupJob.ExpirationDate = DateHelper.ToSelrifenDate(snapshot.ExpirationDate);

            if (backupJob.ExpirationDate == null && slaDomain != null)
            {
                backupJob.ExpirationDate =
                    backupJob.StartDate
                    + (backupJob.JobDuration ?? 0)
                    + (slaDomain.LocalRetentionLimit ?? slaDomain.MaxLocalRetentionLimit) * UsecsInMsec;
            }

            // The target is instance and database name joined by a backslash; "MSSQLSERVER" and
            // "Sales" give "MSSQLSERVER\Sales".
            backupJob.TargetName = db?.InstanceName + '\\' + db?.Name;

            // The client is the root name; when that is blank, the root ID is looked up in the
            // host table.
            var clientname = db?.RootProperties?.RootName;
            if (string.IsNullOrWhiteSpace(clientname))
            {
                if (!string.IsNullOrWhiteSpace(db?.RootProperties?.RootId))
                {
                    // Falls back to the host table by root ID when the root name is blank. An ID
                    // that is not in DicHosts leaves the client name null.
                    _rubrikContext.DicHosts.TryGetValue(db.RootProperties.RootId, out var host);
                    clientname = host?.HostData.Hostname;
                }
            }

            backupJob.ClientName = clientname;

            backupJob.CanonicalType = BackupJob.CanonicalTypes.Filesystem.GetStringValue();
            backupJob.ProprietaryType = "SLA";
            backupJob.PolicyName = snapshot?.SlaName;
            backupJob.ScheduleName = db?.EffectiveSlaDomainName;

            var snapSummary = dbEvent?.SnapshotStats;

            // No default size is passed, so database jobs without summary or stats keep null byte
            // fields.
            SetByteCount(backupJob, eventSeries, snapSummary);

            backupJob.FileCount = 1;

            // Database events use this instance's error-code switch and event parallelism; the
            // returned count feeds the batch total.
            numberEventMsg = PopulateEvents(backupJob, dbEvent?.EventSeries, snapshot.Date, AnalyzeEventGetErrorCodes, MaxParallelDBEventProcesses);

            // Here the transaction-log flag is passed, so such series get level 6 whatever the
            // cloud state says.
            var level = GetBackupLevel(dbEvent?.Event, snapshot.CloudState, eventSeries?.IsFirstFullSnapshot, eventSeries?.IsTransactionLogEventSeries);

            PopulateLevelInfo(backupJob, level);

            return backupJob;
        }

        /// <summary>
        /// Builds completed VM jobs with the same cache protocol; events come from the series, or
        /// from the VM event itself when there is no series.
        /// </summary>
        public ConcurrentBag<BackupJob> GetVMsBackupJobs(ConcurrentBag<VmEvent> _vmEvents)
        {
            var resultListOfBackupJobs = new ConcurrentBag<BackupJob>();

            if (_vmEvents == null)
                return resultListOfBackupJobs;

            foreach (var item in _vmEvents)
            {
                var eventSeries = item?.EventSeriesSummary;
                var vm = item?.Machine;
                var snapshot = item?.Snapshot;
                var slaDomain = GetSla(vm, snapshot);

                if (_jobCacheService.IsCommitted(item?.Event?.EventSeriesId)) continue;

                if (!IsSnapshotCompleted(snapshot?.CloudState))
                {
                    _jobCacheService.Set(_jobCacheItemFactory.FactoryIncomplete(item.Event.EventSeriesId, _dataCacheItemFactory.Factory(item)));
                    continue;
                }

                var backupJob = new BackupJob()
                {
                    Key = item.Event.EventSeriesId
                };

                // The description uses the snapshot's VM name and snapshot ID.
                backupJob.Description = backupJob.Comment = GetBackupJobDescription(snapshot);

                PopulateBackupJobGroupInfo(backupJob, vm, snapshot);

                var latestMacEvent = item?.EventSeries?
                    .OrderBy(e => e == null ? (DateTimeOffset?)null : DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MaxValue))
                    .FirstOrDefault(e => e?.Status == "Queued");

                var startEvent = item?.EventSeries?
                    .OrderBy(e => e == null ? (DateTimeOffset?)null : DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MaxValue))
                    .FirstOrDefault(e => e?.Status == "Running");

                var endEvent = item?.EventSeries?
                    .OrderByDescending(e => e == null ? (DateTimeOffset?)null : DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MinValue))
                    .FirstOrDefault();

                if (latestMacEvent != null)
                    backupJob.QueuedDate = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(latestMacEvent.Time, snapshot.Date));
                else
                    backupJob.QueuedDate = DateHelper.ToSelrifenDate(snapshot.Date);

                if (startEvent != null)
                    backupJob.StartDate = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(startEvent.Time, snapshot.Date));
                else
                    backupJob.StartDate = DateHelper.ToSelrifenDate(snapshot.Date);

                if (backupJob.JobDuration == 0 || backupJob.JobDuration == null)
                {
                    if (endEvent != null)
                    {
                        var endDate = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(endEvent.Time, snapshot.Date));
                        backupJob.JobDuration = endDate - backupJob.StartDate;
                    }

                    if (backupJob.JobDuration == 0 || backupJob.JobDuration == null)
                    {
                        if (backupJob.StartDate != null)
                        {
                            var endDate = DateHelper.ToSelrifenDate(snapshot.Date);
                            var duration = endDate - (long)backupJob.StartDate;

                            if (duration != 0)
                                backupJob.JobDuration = duration;
                        }
                    }
                }

                backupJob.ExpirationDate = DateHelper.ToSelrifenDate(snapshot.ExpirationDate);

                if (backupJob.ExpirationDate == null && slaDomain != null)
                {
                    backupJob.ExpirationDate =
                        backupJob.StartDate
                        + (backupJob.JobDuration ?? 0)
                        + (slaDomain.LocalRetentionLimit ?? slaDomain.MaxLocalRetentionLimit) * UsecsInMsec;
                }

                // The VM name serves as both target and client for completed VM jobs.
                backupJob.TargetName = vm?.Name;
                backupJob.ClientName = vm?.Name;

                backupJob.CanonicalType = BackupJob.CanonicalTypes.Filesystem.GetStringValue();
                backupJob.ProprietaryType = "SLA";
                backupJob.PolicyName = snapshot.SlaName;
                backupJob.ScheduleName = vm?.EffectiveSlaDomainName;

                var level = GetBackupLevel(item?.Event, snapshot.CloudState, eventSeries?.IsFirstFullSnapshot, false);

                PopulateLevelInfo(backupJob, level);

                var snapSummary = item?.SnapshotStats;

                SetByteCount(backupJob, eventSeries, snapSummary);

                backupJob.FileCount = 1;

                // With no series, or an empty one, a single event is built from the VmEvent's own
                // Event.
                if (item?.EventSeries == null || item?.EventSeries?.Count == 0)
                {
                    PopulateEvent(backupJob, item, snapshot.Date);
                }
                else if (item?.EventSeries?.Count > 0)
                {
                    PopulateEvents(backupJob, item.EventSeries, snapshot.Date);
                }

                _jobCacheService.Set(_jobCacheItemFactory.FactoryCommitted(item?.Event?.EventSeriesId));
                resultListOfBackupJobs.Add(backupJob);
            }

            return resultListOfBackupJobs;
        }

        /// <summary>
        /// Builds completed fileset jobs. Duration can come from the snapshot's last-modified time,
        /// and the target comes from the share or from the include paths.
        /// </summary>
        public ConcurrentBag<BackupJob> GetFilesetsBackupJobs(ConcurrentBag<FilesetEvent> _events)
        {
            var resultListOfBackupJobs = new ConcurrentBag<BackupJob>();
            if (_events == null)
            {
                return resultListOfBackupJobs;
            }

            foreach (var item in _events)
            {
                var fileset = item?.Fileset;
                var snapshot = item?.Snapshot;
                var eventSeries = item?.EventSeriesSummary;

                if (_jobCacheService.IsCommitted(item?.Event?.EventSeriesId)) continue;

                if (!IsSnapshotCompleted(snapshot?.CloudState))
                {
                    // Fileset incomplete items carry the time window, as volume-group items do.
                    _jobCacheService.Set(_jobCacheItemFactory.FactoryIncomplete(item.Event.EventSeriesId, _dataCacheItemFactory.Factory(item, _startTime, _endTime)));
                    continue;
                }

                var slaDomain = GetSla(fileset, snapshot);

                // A null item gives a null key here.
                var backupJob = new BackupJob()
                {
                    Key = item != null ? item.Event?.EventSeriesId : null
                };

                backupJob.Description = backupJob.Comment = GetBackupJobDescription(snapshot);

                PopulateBackupJobGroupInfo(backupJob, fileset, snapshot);

                var latestMacEvent = item?.EventSeries?
                    .OrderBy(e => e == null ? (DateTimeOffset?)null : DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MaxValue))
                    .FirstOrDefault(e => e?.Status == "Queued");

                var startEvent = item?.EventSeries?
                    .OrderBy(e => e == null ? (DateTimeOffset?)null : DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MaxValue))
                    .FirstOrDefault(e => e?.Status == "Running");

                var endEvent = item?.EventSeries?
                    .OrderByDescending(e => e == null ? (DateTimeOffset?)null : DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MinValue))
                    .FirstOrDefault();

                if (latestMacEvent != null)
                    backupJob.QueuedDate = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(latestMacEvent.Time, snapshot.Date));
                else
                    backupJob.QueuedDate = DateHelper.ToSelrifenDate(snapshot.Date);

                if (startEvent != null)
                    backupJob.StartDate = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(startEvent.Time, snapshot.Date));
                else
                    backupJob.StartDate = DateHelper.ToSelrifenDate(snapshot.Date);

                // Last modified time overwrites
                DateTime startDateTime = DateTime.MinValue;

                // A last-modified time later than the snapshot date sets the duration first. For
                // example, a last-modified time 30 s after a start equal to the snapshot date
                // gives the difference of those two dates. A time that cannot be parsed or is not
                // later leaves the event-based steps to decide.
                if (DateTime.TryParse(snapshot?.LastModified, out startDateTime))
                {
                    if (startDateTime > snapshot.Date.UtcDateTime)
                    {
                        backupJob.JobDuration = SelrifenUtils.ToSelrifenDate(startDateTime) - backupJob.StartDate;
                    }
                }

                // The event-based steps run only when the last-modified step gave no duration, or
                // a duration of 0.
                if (backupJob.JobDuration == 0 || backupJob.JobDuration == null)
                {
                    if (endEvent != null)
                    {
                        var endDate = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(endEvent.Time, snapshot.Date));
                        backupJob.JobDuration = endDate - backupJob.StartDate;
                    }

                    if (backupJob.JobDuration == 0 || backupJob.JobDuration == null)
                    {
                        var endDate = DateHelper.ToSelrifenDate(snapshot.Date);
                        var duration = endDate - (long)backupJob.StartDate;

                        if (duration != 0)
                            backupJob.JobDuration = duration;
                    }
                }

                backupJob.ExpirationDate = DateHelper.ToSelrifenDate(snapshot?.ExpirationDate);

                if (backupJob.ExpirationDate == null && slaDomain != null)
                {
                    backupJob.ExpirationDate =
                        backupJob.StartDate
                        + (backupJob.JobDuration ?? 0)
                        + (slaDomain.LocalRetentionLimit ?? slaDomain.MaxLocalRetentionLimit) * UsecsInMsec;
                }

                // For protected files
                backupJob.CanonicalType = BackupJob.CanonicalTypes.Filesystem.GetStringValue();

                // The fileset's host name is preferred; when it is blank, the client comes from
                // the host table by HostId.
                var clientName = fileset?.HostName;
                if (string.IsNullOrWhiteSpace(clientName))
                {
                    clientName = _rubrikContext.DicHosts[fileset?.HostId]?.HostData?.Hostname;
                }

                backupJob.ClientName = clientName;

                // A fileset on a known share uses the share's export point as target and its share
                // type as proprietary type.
                if (!string.IsNullOrWhiteSpace(fileset?.ShareId) && _rubrikContext.DicHostShares.ContainsKey(fileset?.ShareId))
                {
                    var share = _rubrikContext.DicHostShares[fileset?.ShareId];

                    backupJob.TargetName = share?.ExportPoint;
                    backupJob.ProprietaryType = share?.ShareType.ToString();
                }
                else
                {
                    // A null include list gives an empty target name.
                    backupJob.TargetName = string.Join(";", fileset?.Includes ?? Enumerable.Empty<string>());
                    backupJob.ProprietaryType = fileset?.OperatingSystemType;
                }

                backupJob.PolicyName = snapshot?.SlaName;
                // The schedule name falls back to the snapshot's SLA name when the fileset has no
                // effective SLA name.
                backupJob.ScheduleName = fileset?.EffectiveSlaDomainName ?? snapshot.SlaName;

                var level = GetBackupLevel(item?.Event, snapshot?.CloudState, eventSeries?.IsFirstFullSnapshot, false);

                PopulateLevelInfo(backupJob, level);

                // Filesets report the snapshot's file count instead of 1.
                backupJob.FileCount = snapshot?.FileCount;

                var archive = item?.SnapshotStats;

                // The snapshot size is the default byte count when the event has no snapshot
                // stats.
                SetByteCount(backupJob, eventSeries, archive, snapshot?.Size);

                PopulateEvents(backupJob, item?.EventSeries, snapshot.Date);
                _jobCacheService.Set(_jobCacheItemFactory.FactoryCommitted(item.Event.EventSeriesId));
                resultListOfBackupJobs.Add(backupJob);
            }

            return resultListOfBackupJobs;
        }

        private SlaDomainSummary GetSla(VolumeGroupSummary volumeGroup, VolumeGroupSnapshotSummary snapshot)
        {
            // SLA ID precedence: the snapshot's SLA, then the object's effective SLA, then its
            // configured SLA. A missing entry is logged and returns null, and the expiration
            // fallback is then skipped, also when there is no ID at all.
            string slaId = snapshot?.SlaId ?? volumeGroup?.EffectiveSlaDomainId ?? volumeGroup?.ConfiguredSlaDomainId;

            if (slaId != null && _rubrikContext.DicSlaDomainSummaries.ContainsKey(slaId))
            {
                return _rubrikContext.DicSlaDomainSummaries[slaId];
            }

            Logger.LogInfo("Rubrik sla ({1}) not found by id :{0}", slaId, snapshot?.SlaName);

            return null;
        }

        /// <summary>
        /// Same precedence as the volume-group overload: snapshot SLA, then effective SLA, then
        /// configured SLA; a miss is logged and returns null.
        /// </summary>
        private SlaDomainSummary GetSla(ManagedVolumeSummary managedVolume, ManagedVolumeSnapshotSummary snapshot)
        {
            string slaId = snapshot?.SlaId ?? managedVolume?.EffectiveSlaDomainId ?? managedVolume?.ConfiguredSlaDomainId;

            if (_rubrikContext.DicSlaDomainSummaries.ContainsKey(slaId))
            {
                return _rubrikContext.DicSlaDomainSummaries[slaId];
            }

            Logger.LogInfo("Rubrik sla ({1}) not found by id :{0}", slaId, snapshot?.SlaName);

            return null;
        }

        /// <summary>
        /// The database overload uses the same ID precedence and lookup.
        /// </summary>
        private SlaDomainSummary GetSla(MssqlDbSummary db, MssqlDbSnapshotDetail snapshot)
        {
            string slaId = snapshot?.SlaId ?? db?.EffectiveSlaDomainId ?? db?.ConfiguredSlaDomainId;

            if (_rubrikContext.DicSlaDomainSummaries.ContainsKey(slaId))
            {
                return _rubrikContext.DicSlaDomainSummaries[slaId];
            }

            Logger.LogInfo("Rubrik sla ({1}) not found by id :{0}", slaId, snapshot?.SlaName);

            return null;
        }

        /// <summary>
        /// Get proprietary protection policy for machine
        /// </summary>
        /// <param name="machine">Virtual machine</param>
        /// <param name="snapshot">Latest virtual machine snapshot</param>
        /// <returns>The proprietary Protection policy for the machine</returns>
        public SlaDomainSummary GetSla(VirtualMachineSummary machine, VmSnapshotDetail snapshot)
        {
            // Public overload for virtual machines, with the same ID precedence and lookup as the
            // others.
            string slaId = snapshot?.SlaId ?? machine?.EffectiveSlaDomainId ?? machine?.ConfiguredSlaDomainId;

            if (_rubrikContext.DicSlaDomainSummaries.ContainsKey(slaId))
            {
                return _rubrikContext.DicSlaDomainSummaries[slaId];
            }

            Logger.LogInfo("Rubrik sla ({1}) not found by id :{0}", slaId, snapshot?.SlaName);

            return null;
        }

        /// <summary>
        /// Get proprietary protection policy for fileset
        /// </summary>
        /// <param name="fileset">Physical computer with file system layered on it</param>
        /// <param name="snapshot">fileset snapshot</param>
        /// <returns>The proprietary Protection policy for the fileset</returns>
        private SlaDomainSummary GetSla(FilesetSummary fileset, FilesetSnapshotDetail snapshot)
        {
            // The fileset overload uses the same ID precedence and lookup.
            string slaId = snapshot?.SlaId ?? fileset?.EffectiveSlaDomainId ?? fileset?.ConfiguredSlaDomainId;

            if (_rubrikContext.DicSlaDomainSummaries.ContainsKey(slaId))
            {
                return _rubrikContext.DicSlaDomainSummaries[slaId];
            }

            Logger.LogInfo("Rubrik sla ({1}) not found by id :{0}", slaId, snapshot?.SlaName);

            return null;
        }

        /// <summary>
        /// Builds in-progress views of volume-group events without reading or writing the cache;
        /// durations here are in seconds.
        /// </summary>
        public ConcurrentBag<InProgressBackupJob> GetVolumeGroupsInProgressJobs(ConcurrentBag<VolumeGroupEvent> _volumeGroupsEvents)
        {
            var resultListOfBackupJobs = new ConcurrentBag<InProgressBackupJob>();

            if (_volumeGroupsEvents == null)
                return resultListOfBackupJobs;

            foreach (var item in _volumeGroupsEvents)
            {
                var evenSeriesMac = item?.EventSeriesSummary;
                var backupObject = item?.BackupObject;
                var snapshot = item?.Snapshot;
                var slaDomain = GetSla(backupObject, snapshot);

                // Only events whose snapshot counts as completed are turned into in-progress jobs
                // here; the other in-progress methods have no such filter.
                if (!IsSnapshotCompleted(snapshot?.CloudState)) continue;

                var backupJob = new InProgressBackupJob()
                {
                    Key = item != null ? item.Event?.EventSeriesId : null
                };

                backupJob.Description = backupJob.Comment = GetBackupJobDescription(item);

                var latestMacEvent = item?.EventSeries?
                    .OrderBy(e => e == null ? (DateTimeOffset?)null : DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MaxValue))
                    .FirstOrDefault(e => e?.Status == "Queued");

                var startEvent = item?.EventSeries?
                    .OrderBy(e => e == null ? (DateTimeOffset?)null : DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MaxValue))
                    .FirstOrDefault(e => e?.Status == "Running");

                var endEvent = item?.EventSeries?
                    .OrderByDescending(e => e == null ? (DateTimeOffset?)null : DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MinValue))
                    .FirstOrDefault();

                if (latestMacEvent != null)
                    backupJob.QueuedDateTime = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(latestMacEvent.Time, snapshot.Date));
                else
                    backupJob.QueuedDateTime = DateHelper.ToSelrifenDate(snapshot.Date);

                if (startEvent != null)
                    backupJob.StartDateTime = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(startEvent.Time, snapshot.Date));
                else
                    backupJob.StartDateTime = DateHelper.ToSelrifenDate(snapshot.Date);

                // The group date is the start date.
                backupJob.GroupDateTime = backupJob.StartDateTime;

                // The queued duration is always 0.
                backupJob.QueuedDurationSeconds = 0;

                // Seconds are the date difference divided by 1000 with integer division, so a
                // difference of 125,500 gives 125.
                if (backupJob.BackupDurationSeconds == 0 || backupJob.BackupDurationSeconds == null)
                {
                    if (endEvent != null)
                    {
                        var endDate = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(endEvent.Time, snapshot.Date));
                        backupJob.BackupDurationSeconds = (endDate - backupJob.StartDateTime) / UsecsInMsec;
                    }

                    if (backupJob.BackupDurationSeconds == 0 || backupJob.BackupDurationSeconds == null)
                    {
                        if (backupJob.StartDateTime != null)
                        {
                            var endDate = DateHelper.ToSelrifenDate(snapshot.Date);
                            var duration = endDate - (long)backupJob.StartDateTime;

                            if (duration != 0)
                                backupJob.BackupDurationSeconds = duration / UsecsInMsec;
                        }
                    }
                }

                // The group duration goes back to date units, and the integer division truncates:
                // 125 seconds gives 125,000, not 125,500.
                backupJob.GroupDuration = (backupJob.BackupDurationSeconds ?? 0) * UsecsInMsec;
                backupJob.ExpirationDate = DateHelper.ToSelrifenDate(snapshot.ExpirationDate);

                // Expiration uses the truncated group duration, so it can differ by up to 999 from
                // the completed-job formula.
                if (backupJob.ExpirationDate == null && slaDomain != null)
                {
                    backupJob.ExpirationDate =
                        backupJob.StartDateTime
                        + backupJob.GroupDuration
                        + (slaDomain.LocalRetentionLimit ?? slaDomain.MaxLocalRetentionLimit) * UsecsInMsec;
                }

                backupJob.TargetName = backupObject?.Name;
                backupJob.ClientName = backupObject?.Hostname;

                backupJob.CanonicalType = BackupJob.CanonicalTypes.Filesystem.GetStringValue();
                backupJob.PolicyName = snapshot?.SlaName;
                backupJob.ScheduleName = backupObject?.EffectiveSlaDomainName;

                var level = GetBackupLevel(item?.Event, snapshot?.CloudState, evenSeriesMac?.IsFirstFullSnapshot, false);

                PopulateLevelInfo(backupJob, level);

                backupJob.FileCount = 1;

                // Status comes from the event's own status, or from the series.
                backupJob.Status = GetInProgressFilesetsJobStatus(item);

                resultListOfBackupJobs.Add(backupJob);
            }

            return resultListOfBackupJobs;
        }

        /// <summary>
        /// Builds in-progress managed-volume jobs for every event; there is no completion filter
        /// and no cache use.
        /// </summary>
        public ConcurrentBag<InProgressBackupJob> GetManagedVolumesInProgressJobs(ConcurrentBag<ManagedVolumeEvent> _managedVolumesEvents)
        {
            var resultListOfBackupJobs = new ConcurrentBag<InProgressBackupJob>();

            if (_managedVolumesEvents == null)
                return resultListOfBackupJobs;

            foreach (var item in _managedVolumesEvents)
            {
                var evenSeriesMac = item?.EventSeriesSummary;
                var backupObject = item?.BackupObject;
                var snapshot = item?.Snapshot;
                var slaDomain = GetSla(backupObject, snapshot);

                var backupJob = new InProgressBackupJob()
                {
                    Key = item.Event.EventSeriesId
                };

                backupJob.Description = backupJob.Comment = GetBackupJobDescription(item);

                var latestMacEvent = item?.EventSeries?
                    .OrderBy(e => e == null ? (DateTimeOffset?)null : DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MaxValue))
                    .FirstOrDefault(e => e?.Status == "Queued");

                var startEvent = item?.EventSeries?
                    .OrderBy(e => e == null ? (DateTimeOffset?)null : DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MaxValue))
                    .FirstOrDefault(e => e?.Status == "Running");

                var endEvent = item?.EventSeries?
                    .OrderByDescending(e => e == null ? (DateTimeOffset?)null : DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MinValue))
                    .FirstOrDefault();

                if (latestMacEvent != null)
                    backupJob.QueuedDateTime = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(latestMacEvent.Time, snapshot.Date));
                else
                    backupJob.QueuedDateTime = DateHelper.ToSelrifenDate(snapshot.Date);

                if (startEvent != null)
                    backupJob.StartDateTime = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(startEvent.Time, snapshot.Date));
                else
                    backupJob.StartDateTime = DateHelper.ToSelrifenDate(snapshot.Date);

                backupJob.GroupDateTime = backupJob.StartDateTime;

                backupJob.QueuedDurationSeconds = 0;

                if (backupJob.BackupDurationSeconds == 0 || backupJob.BackupDurationSeconds == null)
                {
                    if (endEvent != null)
                    {
                        var endDate = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(endEvent.Time, snapshot.Date));
                        backupJob.BackupDurationSeconds = (endDate - backupJob.StartDateTime) / UsecsInMsec;
                    }

                    if (backupJob.BackupDurationSeconds == 0 || backupJob.BackupDurationSeconds == null)
                    {
                        if (backupJob.StartDateTime != null)
                        {
                            var endDate = DateHelper.ToSelrifenDate(snapshot.Date);
                            var duration = endDate - (long)backupJob.StartDateTime;

                            if (duration != 0)
                                backupJob.BackupDurationSeconds = duration / UsecsInMsec;
                        }
                    }
                }

                backupJob.GroupDuration = (backupJob.BackupDurationSeconds ?? 0) * UsecsInMsec;
                backupJob.ExpirationDate = DateHelper.ToSelrifenDate(snapshot.ExpirationDate);

                if (backupJob.ExpirationDate == null && slaDomain != null)
                {
                    backupJob.ExpirationDate =
                        backupJob.StartDateTime
                        + backupJob.GroupDuration
                        + (slaDomain.LocalRetentionLimit ?? slaDomain.MaxLocalRetentionLimit) * UsecsInMsec;
                }

                backupJob.TargetName = backupObject?.Name;
                backupJob.ClientName = backupObject?.HostPatterns?.FirstOrDefault(h => !string.IsNullOrWhiteSpace(h));

                backupJob.CanonicalType = BackupJob.CanonicalTypes.Filesystem.GetStringValue();
                backupJob.PolicyName = snapshot?.SlaName;
                backupJob.ScheduleName = backupObject?.EffectiveSlaDomainName;

                var level = GetBackupLevel(item?.Event, snapshot?.CloudState, evenSeriesMac?.IsFirstFullSnapshot, false);

                PopulateLevelInfo(backupJob, level);

                backupJob.FileCount = 1;

                backupJob.Status = GetInProgressFilesetsJobStatus(item);

                resultListOfBackupJobs.Add(backupJob);
            }

            return resultListOfBackupJobs;
        }

        /// <summary>
        /// Builds in-progress database jobs for every event, with the same target and client rules
        /// as GetDatabaseBackupJob.
        /// </summary>
        public ConcurrentBag<InProgressBackupJob> GetDatabasesInprogressJobs(ConcurrentBag<MsSqlDbEvent> _databaseEvents)
        {
            var resultListOfBackupJobs = new ConcurrentBag<InProgressBackupJob>();

            if (_databaseEvents == null)
                return resultListOfBackupJobs;

            foreach (var item in _databaseEvents)
            {
                var evenSeriesMac = item?.EventSeriesSummary;
                var db = item?.Database;
                var snapshot = item?.Snapshot;
                var slaDomain = GetSla(db, snapshot);

                var backupJob = new InProgressBackupJob()
                {
                    Key = item.Event.EventSeriesId
                };

                backupJob.Description = backupJob.Comment = GetBackupJobDescription(snapshot);

                var latestMacEvent = item?.EventSeries?
                    .OrderBy(e => e == null ? (DateTimeOffset?)null : DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MaxValue))
                    .FirstOrDefault(e => e?.Status == "Queued");

                var startEvent = item?.EventSeries?
                    .OrderBy(e => e == null ? (DateTimeOffset?)null : DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MaxValue))
                    .FirstOrDefault(e => e?.Status == "Running");

                var endEvent = item?.EventSeries?
                    .OrderByDescending(e => e == null ? (DateTimeOffset?)null : DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MinValue))
                    .FirstOrDefault();

                if (latestMacEvent != null)
                    backupJob.QueuedDateTime = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(latestMacEvent.Time, snapshot.Date));
                else
                    backupJob.QueuedDateTime = DateHelper.ToSelrifenDate(snapshot.Date);

                if (startEvent != null)
                    backupJob.StartDateTime = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(startEvent.Time, snapshot.Date));
                else
                    backupJob.StartDateTime = DateHelper.ToSelrifenDate(snapshot.Date);

                backupJob.GroupDateTime = backupJob.StartDateTime;

                backupJob.QueuedDurationSeconds = 0;

                if (backupJob.BackupDurationSeconds == 0 || backupJob.BackupDurationSeconds == null)
                {
                    if (endEvent != null)
                    {
                        var endDate = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(endEvent.Time, snapshot.Date));
                        backupJob.BackupDurationSeconds = (endDate - backupJob.StartDateTime) / UsecsInMsec;
                    }

                    if (backupJob.BackupDurationSeconds == 0 || backupJob.BackupDurationSeconds == null)
                    {
                        if (backupJob.StartDateTime != null)
                        {
                            var endDate = DateHelper.ToSelrifenDate(snapshot.Date);
                            var duration = endDate - (long)backupJob.StartDateTime;

                            if (duration != 0)
                                backupJob.BackupDurationSeconds = duration / UsecsInMsec;
                        }
                    }
                }

                backupJob.GroupDuration = (backupJob.BackupDurationSeconds ?? 0) * UsecsInMsec;
                backupJob.ExpirationDate = DateHelper.ToSelrifenDate(snapshot.ExpirationDate);

                if (backupJob.ExpirationDate == null && slaDomain != null)
                {
                    backupJob.ExpirationDate =
                        backupJob.StartDateTime
                        + backupJob.GroupDuration
                        + (slaDomain.LocalRetentionLimit ?? slaDomain.MaxLocalRetentionLimit) * UsecsInMsec;
                }

                // Same instance-backslash-name target as the completed database job.
                backupJob.TargetName = db?.InstanceName + '\\' + db?.Name;

                var clientname = db.RootProperties?.RootName;
                if (string.IsNullOrWhiteSpace(clientname))
                {
                    if (!string.IsNullOrWhiteSpace(db?.RootProperties?.RootId))
                    {
                        _rubrikContext.DicHosts.TryGetValue(db.RootProperties.RootId, out var host);
                        clientname = host?.HostData.Hostname;
                    }
                }

                backupJob.ClientName = clientname;
                backupJob.CanonicalType = BackupJob.CanonicalTypes.Filesystem.GetStringValue();
                backupJob.PolicyName = snapshot?.SlaName;
                backupJob.ScheduleName = db?.EffectiveSlaDomainName;

                // The transaction-log flag from the summary can turn the level into "Transaction
                // Log".
                var level = GetBackupLevel(item?.Event, snapshot.CloudState, evenSeriesMac?.IsFirstFullSnapshot, evenSeriesMac?.IsTransactionLogEventSeries);

                PopulateLevelInfo(backupJob, level);

                backupJob.FileCount = 1;

                backupJob.Status = GetInProgressFilesetsJobStatus(item);

                resultListOfBackupJobs.Add(backupJob);
            }

            return resultListOfBackupJobs;
        }

        /// <summary>
        /// Builds in-progress VM jobs. The client is the VM's host, and the target is the list of
        /// VMware host names in its infrastructure path.
        /// </summary>
        public ConcurrentBag<InProgressBackupJob> GetVMsInprogressJobs(ConcurrentBag<VmEvent> _vmEvents)
        {
            var resultListOfBackupJobs = new ConcurrentBag<InProgressBackupJob>();
            if (_vmEvents == null)
                return resultListOfBackupJobs;

            foreach (var item in _vmEvents)
            {
                var vm = item.Machine;
                var snapshot = item.Snapshot;
                var slaDomain = GetSla(vm, snapshot);
                var eventSeries = item?.EventSeriesSummary;

                var backupJob = new InProgressBackupJob()
                {
                    Key = item != null ? item.Event?.EventSeriesId : null
                };

                backupJob.Description = backupJob.Comment = GetBackupJobDescription(snapshot);

                var latestMacEvent = item?.EventSeries?
                    .OrderBy(e => DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MaxValue))
                    .FirstOrDefault(e => e?.Status == "Queued");

                var startEvent = item?.EventSeries?
                    .OrderBy(e => DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MaxValue))
                    .FirstOrDefault(e => e?.Status == "Running");

                var endEvent = item?.EventSeries?
                    .OrderByDescending(e => e == null ? (DateTimeOffset?)null : DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MinValue))
                    .FirstOrDefault();

                if (latestMacEvent != null)
                    backupJob.QueuedDateTime = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(latestMacEvent.Time, snapshot.Date));
                else
                    backupJob.QueuedDateTime = DateHelper.ToSelrifenDate(snapshot.Date);

                if (startEvent != null)
                    backupJob.StartDateTime = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(startEvent.Time, snapshot.Date));
                else
                    backupJob.StartDateTime = DateHelper.ToSelrifenDate(snapshot.Date);

                backupJob.GroupDateTime = backupJob.StartDateTime;

                backupJob.QueuedDurationSeconds = 0;

                if (backupJob.BackupDurationSeconds == 0 || backupJob.BackupDurationSeconds == null)
                {
                    if (endEvent != null)
                    {
                        var endDate = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(endEvent.Time, snapshot.Date));
                        backupJob.BackupDurationSeconds = (endDate - backupJob.StartDateTime) / UsecsInMsec;
                    }

                    if (backupJob.BackupDurationSeconds == 0 || backupJob.BackupDurationSeconds == null)
                    {
                        var endDate = DateHelper.ToSelrifenDate(snapshot.Date);
                        var duration = endDate - backupJob.StartDateTime;

                        if (duration != 0)
                            backupJob.BackupDurationSeconds = duration / UsecsInMsec;
                    }
                }

                backupJob.GroupDuration = (backupJob.BackupDurationSeconds ?? 0) * UsecsInMsec;
                backupJob.ExpirationDate = DateHelper.ToSelrifenDate(snapshot.ExpirationDate);

                if (backupJob.ExpirationDate == null && slaDomain != null)
                {
                    backupJob.ExpirationDate =
                        backupJob.StartDateTime
                        + backupJob.GroupDuration
                        + (slaDomain.LocalRetentionLimit ?? slaDomain.MaxLocalRetentionLimit) * UsecsInMsec;
                }

                // Uses the VM's host name; when that is blank, the host is looked up in the host
                // table by HostId.
                var hostName = vm.HostName;
                if (string.IsNullOrWhiteSpace(hostName))
                {
                    hostName = _rubrikContext.DicHosts[vm?.HostId]?.HostData.Hostname;
                }

                // The variable holds the separator. Path entries whose ManagedId starts with
                // "VmwareHost" named "esx1" and "esx2" give "esx1;esx2". A null path gives "".
                var infraPath = ";";
                var areaPath = string.Join(infraPath, vm.InfraPath?.Where(s => s?.ManagedId?.StartsWith("VmwareHost") == true).Select(s => s.Name) ?? Enumerable.Empty<string>());

                backupJob.TargetName = areaPath;

                backupJob.ClientName = hostName;

                backupJob.CanonicalType = BackupJob.CanonicalTypes.Filesystem.GetStringValue();
                backupJob.PolicyName = snapshot?.SlaName;
                backupJob.ScheduleName = vm?.EffectiveSlaDomainName;

                var level = GetBackupLevel(item?.Event, snapshot.CloudState, eventSeries?.IsFirstFullSnapshot, false);

                PopulateLevelInfo(backupJob, level);

                backupJob.FileCount = 1;

                backupJob.Status = GetInProgressFilesetsJobStatus(item);

                resultListOfBackupJobs.Add(backupJob);
            }

            return resultListOfBackupJobs;
        }

        /// <summary>
        /// Builds in-progress fileset jobs with the same last-modified duration rule as the
        /// completed fileset path; byte count comes from one fallback chain.
        /// </summary>
        public ConcurrentBag<InProgressBackupJob> GetFilesetsInprogressJobs(ConcurrentBag<FilesetEvent> _events)
        {
            var resultListOfBackupJobs = new ConcurrentBag<InProgressBackupJob>();
            if (_events == null)
                return resultListOfBackupJobs;

            foreach (var item in _events)
            {
                var fileset = item.Fileset;
                var snapshot = item.Snapshot;
                var eventSeries = item?.EventSeriesSummary;
                var slaDomain = GetSla(fileset, snapshot);

                var backupJob = new InProgressBackupJob()
                {
                    Key = item != null ? item.Event?.EventSeriesId : null
                };

                backupJob.Description = backupJob.Comment = GetBackupJobDescription(snapshot);

                var latestMacEvent = item?.EventSeries?
                    .OrderBy(e => DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MaxValue))
                    .FirstOrDefault(e => e?.Status == "Queued");

                var startEvent = item?.EventSeries?
                    .OrderBy(e => DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MaxValue))
                    .FirstOrDefault(e => e?.Status == "Running");

                var endEvent = item?.EventSeries?
                    .OrderByDescending(e => e == null ? (DateTimeOffset?)null : DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MinValue))
                    .FirstOrDefault();

                if (latestMacEvent != null)
                    backupJob.QueuedDateTime = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(latestMacEvent.Time, snapshot.Date));
                else
                    backupJob.QueuedDateTime = DateHelper.ToSelrifenDate(snapshot.Date);

                if (startEvent != null)
                    backupJob.StartDateTime = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(startEvent.Time, snapshot.Date));
                else
                    backupJob.StartDateTime = DateHelper.ToSelrifenDate(snapshot.Date);

                backupJob.GroupDateTime = backupJob.StartDateTime;

                backupJob.QueuedDurationSeconds = 0;

                // Last modified time overwrites
                DateTime startDateTime = DateTime.MinValue;

                // A last-modified time later than the snapshot date sets the seconds first; the
                // event-based steps run only if that leaves 0 or null.
                if (DateTime.TryParse(snapshot.LastModified, out startDateTime))
                {
                    if (startDateTime > snapshot.Date.UtcDateTime)
                    {
                        backupJob.BackupDurationSeconds = (SelrifenUtils.ToSelrifenDate(startDateTime) - backupJob.StartDateTime) / UsecsInMsec;
                    }
                }

                if (backupJob.BackupDurationSeconds == 0 || backupJob.BackupDurationSeconds == null)
                {
                    if (endEvent != null)
                    {
                        var endDate = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(endEvent.Time, snapshot.Date));
                        backupJob.BackupDurationSeconds = (endDate - backupJob.StartDateTime) / UsecsInMsec;
                    }

                    if (backupJob.BackupDurationSeconds == 0 || backupJob.BackupDurationSeconds == null)
                    {
                        var endDate = DateHelper.ToSelrifenDate(snapshot.Date);
                        var duration = endDate - backupJob.StartDateTime;

                        if (duration != 0)
                            backupJob.BackupDurationSeconds = duration / UsecsInMsec;
                    }
                }

                backupJob.GroupDuration = (backupJob.BackupDurationSeconds ?? 0) * UsecsInMsec;
                backupJob.ExpirationDate = DateHelper.ToSelrifenDate(snapshot.ExpirationDate);

                if (backupJob.ExpirationDate == null && slaDomain != null)
                {
                    backupJob.ExpirationDate =
                        backupJob.StartDateTime
                        + backupJob.GroupDuration
                        + (slaDomain.LocalRetentionLimit ?? slaDomain.MaxLocalRetentionLimit) * UsecsInMsec;
                }

                var clientName = fileset?.HostName;
                if (string.IsNullOrWhiteSpace(clientName))
                {
                    clientName = _rubrikContext.DicHosts[fileset?.HostId]?.HostData.Hostname;
                }

                backupJob.ClientName = clientName;

                // For a known share only the proprietary type is set; the include-path target is
                // used when there is no known share.
                if (!string.IsNullOrWhiteSpace(fileset?.ShareId) && _rubrikContext.DicHostShares.ContainsKey(fileset?.ShareId))
                {
                    var share = _rubrikContext.DicHostShares[fileset.ShareId];

                    backupJob.ProprietaryType = share.ShareType.ToString();
                }
                else
                {
                    backupJob.TargetName = string.Join(";", fileset?.Includes ?? Enumerable.Empty<string>());
                    backupJob.ProprietaryType = fileset?.OperatingSystemType;
                }

                backupJob.CanonicalType = BackupJob.CanonicalTypes.Filesystem.GetStringValue();
                backupJob.PolicyName = snapshot.SlaName;
                backupJob.ScheduleName = fileset?.EffectiveSlaDomainName ?? snapshot.SlaName;

                var level = GetBackupLevel(item?.Event, snapshot.CloudState, eventSeries?.IsFirstFullSnapshot, false);

                PopulateLevelInfo(backupJob, level);

                // The first non-null value of DataTransferred, DataToTransfer, LogicalSize and
                // snapshot Size becomes the byte count.
                backupJob.ByteCount = eventSeries?.DataTransferred ?? eventSeries?.DataToTransfer ?? eventSeries?.LogicalSize ?? snapshot.Size;

                backupJob.FileCount = snapshot.FileCount;

                backupJob.Status = GetInProgressFilesetsJobStatus(item);

                resultListOfBackupJobs.Add(backupJob);
            }

            return resultListOfBackupJobs;
        }

        /// <summary>
        /// Maps the event's status to an in-progress status; every in-progress method uses it,
        /// whatever the backup kind.
        /// </summary>
        private string GetInProgressFilesetsJobStatus(RubrikEventBase bEvent)
        {
            switch (bEvent?.Event?.EventStatus)
            {
                // Canceling is reported as Severed, Running stays Running, and Queued becomes
                // Pending.
                case "Canceling":
                    return "Severed";
                case "Running":
                    return "Running";
                case "Queued":
                    return "Pending";
                default:
                    // Any other status takes the last series entry with a non-empty status, in the
                    // order the series is stored (not sorted), and falls back to "Pending".
                    return bEvent.EventSeries.LastOrDefault(e => !string.IsNullOrEmpty(e.Status))?.Status ?? "Pending";
            }
        }

        /// <summary>
        /// Builds one event from a VM event when there is no event series and appends it to the job
        /// without the duplicate check that PopulateEvents uses.
        /// </summary>
        public static void PopulateEvent(BackupJob backupJob, VmEvent vmEvent, DateTimeOffset eventDate)
        {
            var be = new BackupEvent();

            // The message is the raw EventInfo, or the event type's name when EventInfo is null.
            be.MessageText = vmEvent?.Event?.EventInfo ?? vmEvent?.EventType.ToString();
            be.EventDate = vmEvent?.Event == null ? (long?)null : DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(vmEvent.Event.Time, eventDate));

            be.ErrorSet = 0;

            // Failure, Error and Canceled or Canceling each set an error set; any other status
            // leaves 0.
            switch (vmEvent?.Event?.EventStatus)
            {
                case "Failure":
                    be.ErrorSet = (long)ErrorSet.BACKUP_FILE_IO_ERROR;
                    break;
                case "Error":
                    be.ErrorSet = (long)ErrorSet.BACKUP_SOFTWARE_ERROR;
                    break;
                case "Canceled":
                case "Canceling":
                    be.ErrorSet = (long)ErrorSet.BACKUP_FILE_BUSY_ERROR;
                    break;
                default:
                    break;
            }

            // Only events with an error set count one error.
            if (be.ErrorSet != 0)
                be.ErrorCount = 1;
            backupJob.BackupEvent.Add(be);
        }

        /// <summary>
        /// Returns true when the status text appears in the configured ignore string; an empty
        /// setting or status ignores nothing.
        /// </summary>
        private static bool ShouldIgnoreStatusEvent(string status)
        {
            if (string.IsNullOrEmpty(StatusEventMessagesToIgnore) || string.IsNullOrEmpty(status))
            {
                return false;
            }

            // This is a substring test ignoring case, so the setting "Queued;Running" ignores
            // "running" and also "Run", but not "Failure".
            return StatusEventMessagesToIgnore.Contains(status, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Turns an event series into BackupEvents, sorted by time. Each event gets its message
        /// from the EventInfo JSON and an error set from the regex table or from its status. It
        /// returns how many events were analyzed.
        /// </summary>
        public static int PopulateEvents(BackupJob backupJob, List<EventSeriesSummary> eventSeries, DateTimeOffset eventDate, bool getEventErrorCodes = true, int maxParallelEventProcesses = 1)
        {
            // A null or empty series adds nothing and returns 0.
            if (eventSeries == null || eventSeries?.Count == 0)
            {
                return 0;
            }

            int messageCount = 0;

            // Sorted ascending by time, with null events first, so events are added in time order.
            eventSeries = eventSeries?.OrderBy(e => e == null ? (DateTimeOffset?)null : DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MaxValue)).ToList();

            // Shared across the loop through a ref argument; once CheckIfJobCompletedSuccessfully
            // finds a completion message, later error events of this series are downgraded too.
            var wasJobCompletedSuccessfully = false;

            foreach (var eventMessage in eventSeries)
            {
                // Ignored statuses give no event and are not counted.
                if (ShouldIgnoreStatusEvent(eventMessage?.Status))
                {
                    continue;
                }

                // EventInfo is parsed as JSON, and its message property becomes the event text. A
                // missing message becomes an empty string. Missing text or text that is not valid
                // JSON is treated as having no message.
                dynamic jobAsObject = null;
                try
                {
                    if (!string.IsNullOrEmpty(eventMessage?.EventInfo))
                        jobAsObject = JsonConvert.DeserializeObject(eventMessage.EventInfo);
                }
                catch (JsonException)
                {
                    jobAsObject = null;
                }

                // For EventInfo {"message":"Disk full"} the text is "Disk full"; a missing message
                // gives "".
                var be = new BackupEvent()
                {
                    MessageText = jobAsObject?.message ?? String.Empty
                };

                // Each event's own time is used, with the snapshot date given as the fallback
                // argument.
                be.EventDate = eventMessage == null ? (long?)null : DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(eventMessage.Time, eventDate));
                be.ErrorSet = 0;

                // Analysis runs for every event when AnalyzeEventMessages is on. Otherwise it runs
                // only for statuses other than Success, TaskSuccess, Running, Warning and Info, so
                // "Failure" is analyzed and "Info" is not.
                if (AnalyzeEventMessages || (eventMessage?.Status != "Success" && eventMessage?.Status != "TaskSuccess"
                    && eventMessage?.Status != "Running" && eventMessage?.Status != "Warning" && eventMessage?.Status != "Info"))
                {
                    messageCount++;
                    EventMessage em = null;

                    // When regex matching is off, em stays null and only the status switch below
                    // sets an error.
                    if (getEventErrorCodes)
                        em = FindErrorByText(be.MessageText, maxParallelEventProcesses);

                    if (em == null)
                    {
                        // Without a table match, Failure, Error and Canceled or Canceling get code
                        // BOCRUBRIK_01 and an error set; other statuses keep error set 0.
                        switch (eventMessage?.Status)
                        {
                            case "Failure":
                                be.ProprietaryErrorCode = "BOCRUBRIK_01";
                                be.ErrorSet = (long)ErrorSet.BACKUP_FILE_IO_ERROR;
                                break;
                            case "Error":
                                be.ProprietaryErrorCode = "BOCRUBRIK_01";
                                be.ErrorSet = (long)ErrorSet.BACKUP_SOFTWARE_ERROR;
                                break;
                            case "Canceled":
                            case "Canceling":
                                be.ProprietaryErrorCode = "BOCRUBRIK_01";
                                be.ErrorSet = (long)ErrorSet.BACKUP_FILE_BUSY_ERROR;
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        // A table match with a code gives a bracketed code, for example "[3014]";
                        // without a code, none is set here.
                        if (!string.IsNullOrEmpty(em.ErrorCode))
                        {
                            be.ProprietaryErrorCode = "[" + em.ErrorCode + "]";
                        }

                        be.ErrorSet = em.ErrorSet;
                    }
                }

                // An error event may be downgraded to BACKUP_NOT_AN_ERROR when the series holds a
                // completion message, but it still counts one error.
                if (be.ErrorSet != 0)
                {
                    CheckIfJobCompletedSuccessfully(eventSeries, ref wasJobCompletedSuccessfully, be);

                    be.ErrorCount = 1;

                    if (!string.IsNullOrEmpty(be.ProprietaryErrorCode))
                    {
                        // Any code set above, bracketed codes included, is replaced: BOCRUBRIK_00
                        // after a completion message, otherwise BOCRUBRIK_01.
                        be.ProprietaryErrorCode = wasJobCompletedSuccessfully ? "BOCRUBRIK_00" : "BOCRUBRIK_01";
                    }
                }
                else
                {
                    // Events without an error set always get BOCRUBRIK_00.
                    be.ProprietaryErrorCode = "BOCRUBRIK_00";
                }

                // An event is dropped when the job already has one with the same text and code.
                // Two "Disk full" failures add one event; a "Disk full" success and a failure add
                // two.
                if (!backupJob.BackupEvent.Any(x => x.MessageText.Equals(be.MessageText) && x.ProprietaryErrorCode == be.ProprietaryErrorCode))
                {
                    backupJob.BackupEvent.Add(be);
                }
            }

            // The count includes analyzed events that were later dropped as duplicates.
            return messageCount;
        }

        /// <summary>
        /// Searches the raw EventInfo of the whole series, ignoring case, for "Completed backup
        /// of". While the flag is false the search repeats for each error event; once it is true,
        /// the event's error set becomes BACKUP_NOT_AN_ERROR.
        /// </summary>
        private static void CheckIfJobCompletedSuccessfully(List<EventSeriesSummary> eventSeries, ref bool wasJobCompletedSuccessfully, BackupEvent be)
        {
            if (!wasJobCompletedSuccessfully)
            {
                wasJobCompletedSuccessfully = eventSeries?.Any(x => (!string.IsNullOrEmpty(x.EventInfo)
                                                   && x.EventInfo.Contains("Completed backup of", StringComparison.OrdinalIgnoreCase))) == true;
            }

            if (wasJobCompletedSuccessfully)
            {
                be.ErrorSet = (long)ErrorSet.BACKUP_NOT_AN_ERROR;
            }
        }

        /// <summary>
        /// Copies code, name and canonical name from the level onto a completed job.
        /// </summary>
        public static void PopulateLevelInfo(BackupJob backupJob, Level level)
        {
            backupJob.LevelCode = level.LevelCode;
            backupJob.LevelName = level.LevelName;
            backupJob.CanonicalLevel = level.CanonicalName;
        }

        /// <summary>
        /// For in-progress jobs the level name goes into ProprietaryLevel.
        /// </summary>
        private static void PopulateLevelInfo(InProgressBackupJob backupJob, Level level)
        {
            backupJob.LevelCode = level.LevelCode;
            backupJob.ProprietaryLevel = level.LevelName;
            backupJob.CanonicalLevel = level.CanonicalName;
        }

        /// <summary>
        /// Description format "Backup: &lt;name&gt; (&lt;snapshot id&gt;)"; a null name leaves the
        /// gap empty, as in "Backup:  (snap-7)".
        /// </summary>
        private static string GetBackupJobDescription(VolumeGroupEvent ev)
        {
            return "Backup: " + ev.BackupObject?.Name + " (" + ev.Snapshot?.Id + ")";
        }

        private static string GetBackupJobDescription(MssqlDbSnapshotDetail snapshot)
        {
            return "Backup: " + snapshot.Database?.Name + " (" + snapshot?.Id + ")";
        }

        private static string GetBackupJobDescription(VmSnapshotDetail snapshot)
        {
            return "Backup: " + snapshot?.VmName + " (" + snapshot?.Id + ")";
        }

        private static string GetBackupJobDescription(FilesetSnapshotDetail snapshot)
        {
            return "Backup: " + snapshot?.FilesetName + " (" + snapshot?.Id + ")";
        }

        private static string GetBackupJobDescription(ManagedVolumeEvent ev)
        {
            return "Backup: " + ev.BackupObject?.Name + " (" + ev.Snapshot?.Id + ")";
        }

        /// <summary>
        /// The event type is checked first: Recovery gives 100, Replication gives 3, Archive gives
        /// 5. After that the cloud state chooses between Full (0), Incremental (4) and Other (101).
        /// </summary>
        private static Level GetLevel(EventSummary eventSummary, long? cloudState, bool? isFirstFullSnapshot)
        {
            if (eventSummary?.EventType == RecoveryStatus)
            {
                return new Level { LevelCode = 100, CanonicalName = RestoreLevel, LevelName = RestoreLevel };
            }
            else if (eventSummary?.EventType == ReplicationStatus)
            {
                return new Level { LevelCode = 3, CanonicalName = "Replication Write", LevelName = ReplicationLevel };
            }
            else if (eventSummary?.EventType == ArchiveStatus)
            {
                return new Level { LevelCode = 5, CanonicalName = "Archival", LevelName = ArchiveLevel };
            }

            // A null cloud state is treated as 0.
            var evType = cloudState ?? 0;

            switch (evType)
            {
                case 0:
                case 2:
                case 3:
                case 6:
                    // A null first-full flag counts as Full, so a state of 2 with no flag gives
                    // level 0; the flag false gives Incremental, level 4.
                    if (isFirstFullSnapshot ?? true)
                    {
                        return new Level { LevelCode = 0, CanonicalName = FullLevel, LevelName = FullLevel };
                    }
                    else
                    {
                        return new Level { LevelCode = 4, CanonicalName = IncrementalLevel, LevelName = IncrementalLevel };
                    }
                // Any other cloud state, for example 5, gives code 101 with canonical name
                // "Other".
                default:
                    return new Level { LevelCode = 101, CanonicalName = "Other", LevelName = UnknownLevel };
            }
        }

        /// <summary>
        /// Computes the normal level first, then replaces it with "Transaction Log" (6) when the
        /// flag is true. A Recovery event that is also a transaction log gets 6, not 100.
        /// </summary>
        public static Level GetBackupLevel(EventSummary eventSummary, long? cloudState, bool? isFirstFullSnapshot, bool? isTransactionLog)
        {
            Level level = GetLevel(eventSummary, cloudState, isFirstFullSnapshot);

            if (isTransactionLog ?? false)
            {
                level = new Level { LevelCode = 6, CanonicalName = "Transaction Log", LevelName = "Transaction Log" };
            }

            return level;
        }

        /// <summary>
        /// Only cloud state 4 counts as not completed; null and every other value count as
        /// completed.
        /// </summary>
        private bool IsSnapshotCompleted(long? cloudState)
        {
            return cloudState != 4;
        }

        /// <summary>
        /// Each overload sets group date, group name and session for one backup kind and records
        /// the session as the "Backup Type" extension.
        /// </summary>
        private static void PopulateBackupJobGroupInfo(BackupJob backupJob, MssqlDbSummary details, MssqlDbSnapshotDetail snapSummary)
        {
            backupJob.GroupDate = snapSummary == null ? (long?)null : DateHelper.ToSelrifenDate(snapSummary.Date);
            backupJob.GroupName = details?.ConfiguredSlaDomainName;
            backupJob.GroupSession = "SQL Server Database";
            CommonPluginHelper.AddJobExtension(ref backupJob, "Backup Type", backupJob?.GroupSession);
        }

        private static void PopulateBackupJobGroupInfo(BackupJob backupJob, ManagedVolumeEvent volumeEvent)
        {
            // The group date comes from the event's snapshot date, and the name from the backup
            // object's configured SLA name.
            backupJob.GroupDate = volumeEvent == null ? (long?)null : DateHelper.ToSelrifenDate(volumeEvent.Snapshot.Date);
            backupJob.GroupName = volumeEvent?.BackupObject.ConfiguredSlaDomainName;
            backupJob.GroupSession = "Managed Volume";
            CommonPluginHelper.AddJobExtension(ref backupJob, "Backup Type", backupJob?.GroupSession);
        }

        private static void PopulateBackupJobGroupInfo(BackupJob backupJob, VolumeGroupEvent volumeEvent)
        {
            backupJob.GroupDate = volumeEvent?.Snapshot == null ? (long?)null : DateHelper.ToSelrifenDate(volumeEvent.Snapshot.Date);
            backupJob.GroupName = volumeEvent?.BackupObject?.ConfiguredSlaDomainName;
            backupJob.GroupSession = "Volume";
            CommonPluginHelper.AddJobExtension(ref backupJob, "Backup Type", backupJob?.GroupSession);
        }

        private static void PopulateBackupJobGroupInfo(BackupJob backupJob, VirtualMachineSummary fsDetails, VmSnapshotDetail snapSummary)
        {
            backupJob.GroupDate = snapSummary == null ? (long?)null : DateHelper.ToSelrifenDate(snapSummary.Date);
            backupJob.GroupName = fsDetails?.ConfiguredSlaDomainName;
            backupJob.GroupSession = "VM";
            CommonPluginHelper.AddJobExtension(ref backupJob, "Backup Type", backupJob?.GroupSession);
        }

        private static void PopulateBackupJobGroupInfo(BackupJob backupJob, FilesetSummary fsDetails, FilesetSnapshotDetail snapSummary)
        {
            backupJob.GroupDate = snapSummary == null ? (long?)null : DateHelper.ToSelrifenDate(snapSummary.Date);
            backupJob.GroupName = fsDetails?.Name;
            // The session includes the operating system type, so "Linux" gives "Fileset Linux".
            backupJob.GroupSession = $"Fileset {fsDetails?.OperatingSystemType}";
            CommonPluginHelper.AddJobExtension(ref backupJob, "Backup Type", backupJob?.GroupSession);
        }

        /// <summary>
        /// Returns the first table entry, in array order, whose code equals the given code ignoring
        /// case; entries without a code never match, and a missing table gives null.
        /// </summary>
        private static EventMessage FindErrorByCode(string code)
        {
            var errors = ProprietaryEventMessages;

            if (errors == null)
                return null;

            return errors.FirstOrDefault(pem => code.Equals(pem.ErrorCode, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Maps each VM summary to a VMachine; the key joins ID and name, so ID "vm-1" and name
        /// "web" give "vm-1web".
        /// </summary>
        public ConcurrentBag<VMachine> GetVMachines(IEnumerable<VirtualMachineSummary> machines1)
        {
            return new ConcurrentBag<VMachine>(
                machines1?.Select(m => new VMachine()
                {
                    UUID = m.Id,
                    VMName = m.Name,
                    VMKey = m.Id + m.Name,
                    InstanceUUID = m.HostId,
                    PrimaryIPAddress = m.IpAddress
                }));
        }

        /// <summary>
        /// Each entry pairs an optional code, a regex searched anywhere in the event text ignoring
        /// case, and an error set. Some texts match more than one entry with different error sets,
        /// and the parallel search in FindErrorByText does not keep array order.
        /// </summary>
        private static EventMessage[] ProprietaryEventMessages = new[] {
            new EventMessage(null, @"vCenter(.+)is disconnected. Check the availability of the vCenter.", ErrorSet.BACKUP_MEDIA_IO_ERROR, false),
            new EventMessage(null, @"(.+)Reason: Could not open a connection(.+)", ErrorSet.BACKUP_MEDIA_IO_ERROR, false),
            new EventMessage(null, @"(.+)com.vmware.vim25.DuplicateName(.+)", ErrorSet.BACKUP_CONFIGURATION_ERROR, false),
            new EventMessage(null, @"An entity being protected was not found in the global entity hierarchy", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage("3014", @"Insufficient permissions in the host operating system", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"Unable to access file since it is locked", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"Connection failure during the call GetAgentInfo", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"The operation is not allowed in the current state.", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"Not in assigned Snapshot Window. Snapshot Window starts at", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"No previous full backup snapshot found", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"(.+)Timeout(.+)connect failed in tcp_connect\(\)", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"(.+)Cannot complete login due to an incorrect user name or password", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage("13", @"You do not have access rights to this file", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"Unable to communicate with the remote host, since it is disconnected", ErrorSet.BACKUP_MEDIA_IO_ERROR, false),
            new EventMessage(null, @"Failed to initialize the task state", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"Unable to quiesce VM for app-consistent job", ErrorSet.BACKUP_FILE_IO_ERROR, false),
            new EventMessage(null, @"The session is not authenticated", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"Cannot read bytes, stream not found", ErrorSet.BACKUP_FILE_IO_ERROR, false),
            new EventMessage(null, @"An error occurred while saving the snapshot: Failed to quiesce the virtual machine", ErrorSet.BACKUP_FILE_IO_ERROR, false),
            new EventMessage(null, @"(.+)Connection refused(.+)connect failed in tcp_connect\(\)", ErrorSet.BACKUP_MEDIA_IO_ERROR, false),
            new EventMessage(null, @"Virtual machine is configured to use a device that prevents the snapshot operation", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"An error occurred while quiescing the virtual machine. See the virtual machine's event log for details.", ErrorSet.BACKUP_FILE_IO_ERROR, false),
            new EventMessage(null, @"RPC call FetchVolumeSnapshotInfo timed out", ErrorSet.BACKUP_NETWORK_ERROR, false),
            new EventMessage(null, @"No attribute information available from call to volume-get-iter", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"The VM needs to be powered on", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"VM not found", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"(.+)No route to host(.+)connect failed in tcp_connect\(\)", ErrorSet.BACKUP_MEDIA_IO_ERROR, false),
            new EventMessage(null, @"Timeout while communicating with the server", ErrorSet.BACKUP_NETWORK_ERROR, false),
            new EventMessage(null, @"Wait Task timed out due to inactivity", ErrorSet.BACKUP_NETWORK_ERROR, false),
            new EventMessage(null, @"Could not get metadata for writer SqlServerWriter", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"Backup up of VMs with physical RDM disks is not supported", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"Detected an invalid snapshot configuration.", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"Unable to quiesce VM using VMware tools for an app-consistent job", ErrorSet.BACKUP_FILE_IO_ERROR, false),
            new EventMessage(null, @"RPC call GetAgentInfo timed out", ErrorSet.BACKUP_NETWORK_ERROR, false),
            new EventMessage(null, @"Database not found on local system: {instance=", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"Error in listing agent processes for cohesity_windows_agent in VM(.+)", ErrorSet.BACKUP_FILE_IO_ERROR, false),
            new EventMessage("21036749815809", @"NBD_ERR_DISKLIB", ErrorSet.BACKUP_FILE_IO_ERROR, false),
            new EventMessage("3444563771394", @"Inconsistency detected in previous backup, please trigger full backup", ErrorSet.BACKUP_FILE_IO_ERROR, false),
            new EventMessage(null, @"NBD_ERR_INSUFFICIENT_RESOURCES", ErrorSet.BACKUP_FILE_IO_ERROR, false),
            new EventMessage(null, @"(.+)Permission to perform this operation was denied(.+)", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"(.+)Name or service not known(.+)getaddrinfo failed in tcp_connect\(\)", ErrorSet.BACKUP_MEDIA_IO_ERROR, false),
            new EventMessage(null, @"Writer MSMQ Writer (MSMQ) returned failure code, state = (.+)", ErrorSet.BACKUP_FILE_IO_ERROR, false),
            new EventMessage(null, @"Clone dir failed", ErrorSet.BACKUP_FILE_IO_ERROR, false),
            new EventMessage(null, @"Writing to vm-config.xml failed", ErrorSet.BACKUP_FILE_IO_ERROR, false),
            new EventMessage(null, @"The operation is not allowed in the current state of the host.", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"Connection failure to (.+) during the call GetAgentInfo", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"Failed to find LVM version installed on system.", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"(.+)Service Unavailable \(Failed to connect to endpoint:(.+)", ErrorSet.BACKUP_MEDIA_IO_ERROR, false),
            new EventMessage(null, @"Unsupported virtual disk (.+) with type: (.+)", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"A general system error occurred(.+)", ErrorSet.BACKUP_FILE_IO_ERROR, false),
            new EventMessage(null, @"Error while reading data - (.+): RPC call ReadVolume timed out", ErrorSet.BACKUP_FILE_IO_ERROR, false),
            new EventMessage(null, @"Error while reading data -(.+)File::Initialize\(\) failed in CreateFile : (.+) : The system cannot find the file specified", ErrorSet.BACKUP_FILE_IO_ERROR, false),
            new EventMessage(null, @"Error in listing agent processes for cohesity_windows_agent in VM(.+)The operation is not allowed in the current state(.+)", ErrorSet.BACKUP_FILE_IO_ERROR, false),
            new EventMessage(null, @"Deletion of stale VM snapshot failed with error: A general system error occurred: (.+)", ErrorSet.BACKUP_FILE_IO_ERROR, false),
            new EventMessage(null, @"Unknown error", ErrorSet.BACKUP_FILE_IO_ERROR, false),
            new EventMessage(null, @"No databases found for SQL backup", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"NBD_ERR_NETWORK_CONNECT", ErrorSet.BACKUP_MEDIA_IO_ERROR, false),
            new EventMessage(null, @"Cannot connect to the host", ErrorSet.BACKUP_MEDIA_IO_ERROR, false),
            new EventMessage(null, @"An error occurred while saving the snapshot: Exceeded the maximum number of permitted snapshots", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"(.+) \(\[item: (.+), type: (.+)\]\) is using version (.+) which is not supported.", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"Writer (.+) returned failure code, state = (.+)", ErrorSet.BACKUP_FILE_IO_ERROR, false),
            new EventMessage(null, @"RPC call QuerySQLBackupsetTable timed out", ErrorSet.BACKUP_NETWORK_ERROR, false),
            new EventMessage(null, @"VM (.+) \(\[item: (.+), type: (.+)\]\) is using version (.+) which is not supported", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"Cannot find any eligible backup source for this run", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"Cannot delete the agent dir (.+) on VM \[item: (.+), type: VirtualMachine\](.+)A general system error occurred: vix error codes = (.+)", ErrorSet.BACKUP_FILE_IO_ERROR, false),
            new EventMessage(null, @"Another task is already in progress", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"VM (.+) \(\[item: (.+), type: (.+)\]\) is using version (.+) which is not supported", ErrorSet.BACKUP_FILE_IO_ERROR, false),
            new EventMessage(null, @"VM (.+) \(\[item: (.+), type: (.+)\]\) is using version (.+) which is not supported.", ErrorSet.BACKUP_FILE_IO_ERROR, false),
            new EventMessage(null, @"(.+) creation failed", ErrorSet.BACKUP_FILE_IO_ERROR, false),
            new EventMessage(null, @"Unable to access file snapshot", ErrorSet.BACKUP_FILE_IO_ERROR, false),
            new EventMessage(null, @"The session is not authenticated", ErrorSet.BACKUP_FILE_IO_ERROR, false),
            new EventMessage(null, @"VM (.+) \(\[item: (.+), type: (.+)\]\) is using version (.+) which is not supported.", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"Database not found on local system: {instance=(.+), db_id=(.+), create_date=(.+)", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"An entity being protected was not found in the global entity hierarchy", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"Insufficient free space for taking VM snapshot on the following datastores:", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
            new EventMessage(null, @"Connection failure to (.+) during the call: (.+)", ErrorSet.BACKUP_FILE_IO_ERROR, false),
            new EventMessage("4", @"VM with name (.+) already exist under the parent:", ErrorSet.BACKUP_SOFTWARE_ERROR, false),
        };

        /// <summary>
        /// Guards the write of the found entry and the loop stop, which several workers can reach
        /// at once.
        /// </summary>
        private static readonly object _lock = new object();

        /// <summary>
        /// Runs every table regex against the text in parallel and returns a matching entry, or
        /// null when the text is blank, nothing matches, or the search fails.
        /// </summary>
        public static EventMessage FindErrorByText(string text, int maxParallelBackupProcesses = 1)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }

            try
            {
                EventMessage found = null;

                using (var cts = new CancellationTokenSource())
                {
                    // A MaxDegreeOfParallelism of 0 or below -1 makes this setter throw; the outer
                    // catch then returns null.
                    ParallelOptions po = new ParallelOptions()
                    {
                        CancellationToken = cts.Token,
                        MaxDegreeOfParallelism = maxParallelBackupProcesses
                    };

                    try
                    {
                        Parallel.ForEach(ProprietaryEventMessages, po, (item, state) =>
                        {
                            try
                            {
                                // A new Regex is built for each pattern on every call, so "Error:
                                // Unknown error at step 3" matches the pattern "Unknown error"
                                // wherever it appears.
                                Regex regex = new Regex(item.ErrorSearchText, RegexOptions.IgnoreCase);

                                if (regex.IsMatch(text))
                                {
                                    // Stop ends the scheduling of new iterations, but workers
                                    // already running can still match and overwrite found. Which
                                    // of several matches is returned can depend on timing.
                                    lock (_lock)
                                    {
                                        found = item;
                                        state.Stop();
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // A pattern that fails to compile or run is logged and skipped;
                                // the other patterns are still tried.
                                Logger.LogWarn($"FindErrorByText: Regex failed for pattern: {item?.ErrorSearchText}, text: {text}", ex);
                            }
                        });
                    }
                    catch (OperationCanceledException)
                    {
                    }
                }

                // Null when no pattern matched the text.
                return found;
            }
            catch (Exception ex)
            {
                // Should never happen. Whole method failure.
                Logger.LogWarn($"FindErrorByText: General failure for text: {text}", ex);
                return null;
            }
        }
    }
}
