/*
 * Builds a ManagedAPI.BackupJob record from a Rubrik fileset backup event, then marks that event
 * series as committed in the job cache. Factory reads the event's fileset, snapshot and event
 * series to derive the queued and start dates, duration and expiry. It resolves the SLA, host,
 * share and target from the RubrikContext dictionaries and hands level, byte counts and event
 * history to RubrikBackupJobMapper. Several lookups index the context dictionaries directly, so
 * the context is expected to be filled before Factory is called.
 */
using System;
using System.Linq;
using Selrifen.ManagedAPI.Extensions;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Internal;
using Selrifen.Rubrik.Mappers;
using Selrifen.Rubrik.Mappers.Model;
using Selrifen.Rubrik.Services;

namespace Selrifen.Rubrik.Factories
{
    internal class BackupJobFilesetFactory
    {
        /// <summary>
        /// Receives the committed marker for each event series once its job record is built.
        /// </summary>
        private ICacheService _jobCacheService;
        private RubrikService _rubrikService;

        private JobCacheItemFactory _factory = new JobCacheItemFactory();
        private DataCacheItemFactory _dataCacheItemFactory = new DataCacheItemFactory();
        /// <summary>
        /// Builds the committed cache item written at the end of Factory.
        /// </summary>
        private JobCacheItemFactory _jobCacheItemFactory = new JobCacheItemFactory();


        public BackupJobFilesetFactory(ICacheService cacheService, RubrikService rubrikService)
        {
            this._jobCacheService = cacheService;
            this._rubrikService = rubrikService;
        }

        /// <summary>
        /// Null parts of the event mostly leave the matching job fields null, but the final event
        /// population reads snapshot.Date directly, so a snapshot is required.
        /// </summary>
        public ManagedAPI.BackupJob Factory(FilesetEvent bEvent, RubrikContext rubrikContext)
        {
            if (rubrikContext != null && bEvent?.Fileset?.TemplateId != null && rubrikContext.DicTemplates.ContainsKey(bEvent.Fileset.TemplateId))
            {
                _ = rubrikContext.DicTemplates[bEvent?.Fileset?.TemplateId];
            }

            var fileset = bEvent?.Fileset;
            var snapshot = bEvent?.Snapshot;
            var eventSeriesdata = bEvent?.EventSeriesSummary;

            var sla = GetSla(fileset, snapshot, rubrikContext);

            var backupJob = new ManagedAPI.BackupJob
            {
                Key = bEvent?.Event?.EventSeriesId
            };

            backupJob.Description = backupJob.Comment = GetBackupJobDescription(snapshot);

            PopulateBackupJobGroupInfo(backupJob, fileset, snapshot);

            // Events are sorted by time, and unparsable times get MaxValue or MinValue so they
            // sort last in both orders. The earliest Queued and earliest Running events give the
            // queued and start dates, and the latest event of any status is the fallback end time.
            var queuedEvent = bEvent?.EventSeries?.OrderBy(e => DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MaxValue)).FirstOrDefault(e => e.Status == "Queued");
            var runningEvent = bEvent?.EventSeries?.OrderBy(e => DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MaxValue)).FirstOrDefault(e => e.Status == "Running");
            var lastEvent = bEvent?.EventSeries?.OrderByDescending(e => DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MinValue)).FirstOrDefault();

            // Without a queued event or a snapshot, the snapshot date is used; the snapshot date
            // is also passed as the fallback when the event time cannot be converted.
            if (queuedEvent != null && snapshot != null)
                backupJob.QueuedDate = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(queuedEvent.Time, snapshot.Date));
            else
                backupJob.QueuedDate = DateHelper.ToSelrifenDate(snapshot?.Date);
            if (runningEvent != null && snapshot != null)
                backupJob.StartDate = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(runningEvent.Time, snapshot.Date));
            else
                backupJob.StartDate = DateHelper.ToSelrifenDate(snapshot?.Date);

            var lastModified = DateTime.MinValue;
            // The first duration source is the snapshot's LastModified, used only when it parses
            // and is later than the snapshot date in UTC; the result is LastModified in Selrifen
            // units minus StartDate.
            if (DateTime.TryParse(snapshot?.LastModified, out lastModified))
            {
                var updateDate = snapshot?.Date.UtcDateTime;
                if (lastModified > updateDate)
                {
                    backupJob.JobDuration = (ManagedAPI.SelrifenUtils.ToSelrifenDate(lastModified) - backupJob?.StartDate);
                }
            }

            if (backupJob != null)
            {
                // A null or zero duration falls through two fallbacks: the last event time minus
                // start, then the snapshot date minus start. When no running event exists, start
                // equals the snapshot date, so the second fallback gives 0 and is not assigned.
                if ((backupJob.JobDuration ?? 0) == 0)
                {
                    if (lastEvent != null && snapshot != null)
                    {
                        var lastevdate = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(lastEvent.Time, snapshot.Date));
                        backupJob.JobDuration = (lastevdate - backupJob?.StartDate);
                    }

                    if (backupJob != null && (backupJob.JobDuration ?? 0) == 0)
                    {
                        long updateDate = DateHelper.ToSelrifenDate(snapshot.Date);
                        long? duration = updateDate - backupJob?.StartDate;
                        if (duration != 0)
                        {
                            backupJob.JobDuration = duration;
                        }
                    }
                }
            }

            backupJob.ExpirationDate = DateHelper.ToSelrifenDate(snapshot?.ExpirationDate);
            // Without a snapshot expiry, expiry is start plus duration plus the SLA local
            // retention, falling back to the maximum limit. The retention is scaled by UsecsInMsec
            // into Selrifen date units. If both limits are null, the sum is null and no expiry is
            // set.
            if (backupJob?.ExpirationDate == null && sla != null)
            {
                backupJob.ExpirationDate = backupJob?.StartDate + (backupJob?.JobDuration ?? 0) + (sla.LocalRetentionLimit ?? sla.MaxLocalRetentionLimit) * this._rubrikService.UsecsInMsec;
            }
            backupJob.CanonicalType = ManagedAPI.BackupJob.CanonicalTypes.Filesystem.GetStringValue();
            var hostName = fileset?.HostName;
            // An empty fileset host name falls back to the host record stored in DicHosts under
            // the fileset's HostId.
            if (string.IsNullOrWhiteSpace(hostName))
            {
                hostName = rubrikContext.DicHosts[fileset?.HostId]?.HostData?.Hostname;
            }
            backupJob.ClientName = hostName;
            // A share-based fileset whose share is known takes the share's export point and type.
            // Any other fileset joins its include paths with ";" and uses its OS type. For
            // example, includes "/etc" and "/var" give "/etc;/var", and no includes give an empty
            // string.
            if (!string.IsNullOrWhiteSpace(fileset?.ShareId))
            {
                if (rubrikContext.DicHostShares.ContainsKey(fileset?.ShareId))
                {
                    HostShareDetail share = rubrikContext != null ? rubrikContext.DicHostShares[fileset?.ShareId] : null;
                    backupJob.TargetName = share?.ExportPoint;
                    backupJob.ProprietaryType = share != null ? share.ShareType.ToString() : null;
                }
                else
                {
                    backupJob.TargetName = string.Join(";", fileset?.Includes ?? Enumerable.Empty<string>());
                    backupJob.ProprietaryType = fileset?.OperatingSystemType;
                }
            }
            else
            {
                backupJob.TargetName = string.Join(";", fileset?.Includes ?? Enumerable.Empty<string>());
                backupJob.ProprietaryType = fileset?.OperatingSystemType;
            }

            backupJob.PolicyName = snapshot?.SlaName;
            // ScheduleName prefers the fileset's effective SLA domain name, while PolicyName
            // always comes from the snapshot.
            backupJob.ScheduleName = fileset?.EffectiveSlaDomainName ?? snapshot?.SlaName;

            ManagedAPI.Level backupLevel = RubrikBackupJobMapper.GetBackupLevel(bEvent?.Event, snapshot?.CloudState, eventSeriesdata?.IsFirstFullSnapshot, false);

            RubrikBackupJobMapper.PopulateLevelInfo(backupJob, backupLevel);

            backupJob.FileCount = snapshot?.FileCount;

            var stats = bEvent?.SnapshotStats;
            RubrikBackupJobMapper.SetByteCount(backupJob, eventSeriesdata, stats, snapshot?.Size);
            RubrikBackupJobMapper.PopulateEvents(backupJob, bEvent?.EventSeries, snapshot.Date, true, 1);

            // Marks this event series as committed in the job cache once the record is built.
            _jobCacheService.Set(_jobCacheItemFactory.FactoryCommitted(bEvent?.Event?.EventSeriesId));

            return backupJob;
        }


        /// <summary>
        /// A snapshot named "Docs" with Id "42" gives "Backup: Docs (42)".
        /// </summary>
        private static string GetBackupJobDescription(FilesetSnapshotDetail snapshot)
        {
            return "Backup: " + snapshot?.FilesetName + " (" + snapshot?.Id + ")";
        }

        /// <summary>
        /// GroupSession is set before AddJobExtension because the extension copies its value as the
        /// "Backup Type" entry.
        /// </summary>
        private static void PopulateBackupJobGroupInfo(ManagedAPI.BackupJob backupJob, FilesetSummary fsDetails, FilesetSnapshotDetail snapSummary)
        {
            backupJob.GroupDate = DateHelper.ToSelrifenDate(snapSummary?.Date);
            backupJob.GroupName = fsDetails?.Name;
            backupJob.GroupSession = "Fileset";
            ManagedAPI.CommonPluginHelper.AddJobExtension(ref backupJob, "Backup Type", backupJob?.GroupSession);
        }

        /// <summary>
        /// The SLA id is taken from the snapshot first, then the fileset's effective domain, then
        /// its configured domain. When no summary matches, the miss is logged with the SLA name and
        /// id, and the null result skips the SLA-based expiry in Factory.
        /// </summary>
        private SlaDomainSummary GetSla(FilesetSummary fileset, FilesetSnapshotDetail snapshot, RubrikContext rubrikContext)
        {
            string key = snapshot?.SlaId ?? fileset?.EffectiveSlaDomainId ?? fileset?.ConfiguredSlaDomainId;
            if (rubrikContext.DicSlaDomainSummaries.ContainsKey(key))
                return rubrikContext.DicSlaDomainSummaries[key];

            ManagedAPI.Logger.LogInfo("Rubrik sla ({1}) not found by id :{0}"
                , snapshot?.SlaName
                , key
            );

            return null;
        }
    }
}
