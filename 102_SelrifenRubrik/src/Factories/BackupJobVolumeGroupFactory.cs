/*
 * Builds one BackupJob from a VolumeGroupEvent: the event series supplies the queued, start and
 * completion times, the snapshot supplies fallbacks and the expiration, and the SLA found in
 * RubrikContext supplies retention when the snapshot has no expiration. Level, byte count and
 * event lists are handed to RubrikBackupJobMapper. After the job is filled in, the event series id
 * is written to the cache service as committed.
 */
using VolumeGroupSnapshotSummary = Selrifen.Rubrik.Api.Internal.VolumeGroupSnapshotSummary;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Mappers;
using Selrifen.Rubrik.Mappers.Model;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Persistence;
using Selrifen.Rubrik.Services;
using System;
using System.Linq;

namespace Selrifen.Rubrik.Factories
{
    internal class BackupJobVolumeGroupFactory
    {
        /// <summary>
        /// Receives the committed marker for each event series once its job has been built.
        /// </summary>
        private ICacheService _jobCacheService;
        private JobCacheItemFactory _factory = new JobCacheItemFactory();
        private DataCacheItemFactory _dataCacheItemFactory = new DataCacheItemFactory();
        private RubrikService _rubrikService;

        public BackupJobVolumeGroupFactory(RubrikService rubrikServie, ICacheService cacheService)
        {
            _rubrikService = rubrikServie;
            _jobCacheService = cacheService;
        }

        /// <summary>
        /// Each timing fallback uses the snapshot date, so a series with no events still gets
        /// queued and start dates. An empty JobDuration is then filled first from the newest event
        /// and then from the snapshot date.
        /// </summary>
        public BackupJob Factory(VolumeGroupEvent volumeEvent, RubrikContext rubrikContext)
        {
            var VolumeGroup = volumeEvent.BackupObject;
            var snapshot = volumeEvent.Snapshot;
            var sla = GetSla(VolumeGroup, snapshot, rubrikContext);

            var backupJob = new BackupJob
            {
                Key = volumeEvent.Event.EventSeriesId
            };

            backupJob.Description = backupJob.Comment = GetBackupJobDescription(volumeEvent);
            PopulateBackupJobGroupInfo(backupJob, volumeEvent);

            var eventSeries = volumeEvent.EventSeriesSummary;
            // MaxValue is passed as the default here and MinValue below, so an event whose time
            // falls back to it sorts last in either order. The earliest Queued and the earliest
            // Running events are kept.
            var eventQueued = volumeEvent.EventSeries?.OrderBy(e => e.Time.ToDateTimeOffset(DateTimeOffset.MaxValue)).FirstOrDefault(e => e.Status == "Queued");
            var eventRunning = volumeEvent.EventSeries?.OrderBy(e => e.Time.ToDateTimeOffset(DateTimeOffset.MaxValue)).FirstOrDefault(e => e.Status == "Running");
            // The newest event of any status is taken as the completion point.
            var eventCompleted = volumeEvent.EventSeries?.OrderByDescending(e => e.Time.ToDateTimeOffset(DateTimeOffset.MinValue)).FirstOrDefault();

            if (eventQueued != null)
            {
                backupJob.QueuedDate = eventQueued.Time.ToDateTimeOffset(snapshot.Date).ToSelrifenDate();
            }
            else
            {
                backupJob.QueuedDate = snapshot.Date.ToSelrifenDate();
            }

            if (eventRunning != null)
            {
                backupJob.StartDate = eventRunning.Time.ToDateTimeOffset(snapshot.Date).ToSelrifenDate();
            }
            else
            {
                backupJob.StartDate = snapshot.Date.ToSelrifenDate();
            }

            // Example: a start of 1000 and a newest event at 1400 give a duration of 400, in the
            // units of the Selrifen date values.
            if ((backupJob.JobDuration ?? 0) == 0 && eventCompleted != null)
            {
                var completedDate = eventCompleted.Time.ToDateTimeOffset(snapshot.Date).ToSelrifenDate();
                backupJob.JobDuration = completedDate - backupJob.StartDate;
            }

            if ((backupJob.JobDuration ?? 0) == 0 && backupJob.StartDate != null)
            {
                // When StartDate itself came from the snapshot date, this difference is 0 and
                // JobDuration is left as it is.
                var durationFormSnapshot = snapshot.Date.ToSelrifenDate() - backupJob.StartDate.Value;
                if (durationFormSnapshot != 0)
                    backupJob.JobDuration = durationFormSnapshot;
            }

            backupJob.ExpirationDate = snapshot.ExpirationDate.ToSelrifenDate();
            // Example: a start of 1000, a duration of 400, a null LocalRetentionLimit and a
            // MaxLocalRetentionLimit of 7 give 1400 + 7 * UsecsInMsec.
            if (backupJob.ExpirationDate == null && sla != null)
            {
                backupJob.ExpirationDate = backupJob.StartDate + (backupJob.JobDuration ?? 0) + (sla.LocalRetentionLimit ?? sla.MaxLocalRetentionLimit) * _rubrikService.UsecsInMsec; //timestamps are specified in microseconds since UNIX epoch.
            };

            backupJob.TargetName = VolumeGroup.Name;
            backupJob.ClientName = VolumeGroup.Hostname;
            backupJob.CanonicalType = BackupJob.CanonicalTypes.SLA.GetStringValue();
            backupJob.ProprietaryType = "SLA";
            backupJob.PolicyName = snapshot.SlaName;
            // PolicyName comes from the snapshot's SLA, while ScheduleName comes from the volume
            // group's effective SLA, so the two can differ.
            backupJob.ScheduleName = VolumeGroup.EffectiveSlaDomainName;

            RubrikBackupJobMapper.PopulateLevelInfo(backupJob, _rubrikService.GetBackupLevel(volumeEvent.Event, snapshot.CloudState, eventSeries?.IsFirstFullSnapshot));

            var snapshotStats = volumeEvent.SnapshotStats;
            RubrikBackupJobMapper.SetByteCount(backupJob, eventSeries, snapshotStats);
            // A volume group job is always counted as a single file.
            backupJob.FileCount = (long?)(1);

            RubrikBackupJobMapper.PopulateEvents(backupJob, volumeEvent.EventSeries, snapshot.Date, true);

            // The series is marked committed only once the job is built, so a job that throws
            // earlier is looked at again on a later run.
            _jobCacheService.Set(_factory.FactoryCommitted(volumeEvent.Event.EventSeriesId));

            return backupJob;
        }

        /// <summary>
        /// Populate backup job groups
        /// </summary>
        /// <param name="backupJob"></param>
        /// <param name="volumeEvent"></param>
        private static void PopulateBackupJobGroupInfo(BackupJob backupJob, VolumeGroupEvent volumeEvent)
        {
            // The group date is the snapshot date, so jobs from snapshots on the same date share a
            // group date.
            backupJob.GroupDate = volumeEvent.Snapshot.Date.ToSelrifenDate();
            backupJob.GroupName = volumeEvent.BackupObject.ConfiguredSlaDomainName;
            backupJob.GroupSession = "Volume";
            // The "Volume" session label is also recorded as the "Backup Type" job extension.
            CommonPluginHelper.AddJobExtension(ref backupJob, "Backup Type", backupJob.GroupSession);
        }

        /// <summary>
        /// The SLA id is taken from the snapshot first, then from the group's effective SLA, then
        /// from its configured SLA. For example, a snapshot without SlaId and a group whose
        /// effective id is null falls back to the configured id.
        /// </summary>
        private SlaDomainSummary GetSla(VolumeGroupSummary volumeGroup, VolumeGroupSnapshotSummary snapshot, RubrikContext rubrikContext)
        {
            // use the snapshot SLA, else the object SLA
            var slaId = snapshot?.SlaId ?? volumeGroup?.EffectiveSlaDomainId ?? volumeGroup?.ConfiguredSlaDomainId;

            // When all three ids are null, the SLA is logged as not found.
            if (slaId != null && rubrikContext.DicSlaDomainSummaries.ContainsKey(slaId))
                return rubrikContext.DicSlaDomainSummaries[slaId];

            Logger.LogInfo("Rubrik sla ({1}) not found by id :{0}", slaId, snapshot?.SlaName);

            return null;
        }

        /// <summary>
        /// This overload does the same lookup for a managed volume and its snapshot, in the same
        /// order of precedence.
        /// </summary>
        private SlaDomainSummary GetSla(Api.Internal.ManagedVolumeSummary managedVolume, Api.Internal.ManagedVolumeSnapshotSummary snapshot, RubrikContext rubrikContext)
        {
            // use the snapshot SLA, else the object SLA
            var slaId = snapshot?.SlaId ?? managedVolume?.EffectiveSlaDomainId ?? managedVolume?.ConfiguredSlaDomainId;

            if (rubrikContext.DicSlaDomainSummaries.ContainsKey(slaId))
                return rubrikContext.DicSlaDomainSummaries[slaId];

            Logger.LogInfo("Rubrik sla ({1}) not found by id :{0}", slaId, snapshot?.SlaName);

            return null;
        }

        /// <summary>
        /// Generete the description of the back up job
        /// </summary>
        /// <param name="ev"></param>
        /// <returns></returns>
        private static string GetBackupJobDescription(VolumeGroupEvent ev)
        {
            // Example: a group named vg01 with snapshot id s1 gives "Backup: vg01 (s1)", which is
            // used for both Description and Comment.
            return $"Backup: {ev.BackupObject.Name} ({ev.Snapshot.Id})";
        }
    }
}
