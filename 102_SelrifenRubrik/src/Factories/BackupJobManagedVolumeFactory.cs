/*
 * Turns one managed-volume event, with its event series, snapshot and volume summary, into a
 * ManagedAPI.BackupJob. Factory first resolves the SLA domain through GetSla. It then fills
 * identity and grouping, and derives the queued, start, duration and expiration times from the
 * event series, using the snapshot date as fallback. Level, byte count and event details come from
 * RubrikService and RubrikBackupJobMapper. The cache service given to the constructor is written
 * once per built job, after every other step has succeeded.
 */
using System;
using System.Linq;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Selrifen.Rubrik.Mappers;
using Selrifen.Rubrik.Mappers.Model;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Services;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Internal;

namespace Selrifen.Rubrik.Factories
{
    internal class BackupJobManagedVolumeFactory
    {
        private ICacheService _jobCacheService;
        private RubrikService _rubrikService;

        private JobCacheItemFactory _factory = new JobCacheItemFactory();
        private DataCacheItemFactory _dataCacheItemFactory = new DataCacheItemFactory();

        public BackupJobManagedVolumeFactory(RubrikService rubrikServie, ICacheService cacheService)
        {
            _jobCacheService = cacheService;
            _rubrikService = rubrikServie;
        }

        /// <summary>
        /// BackupObject and Snapshot must be non-null, since their members are read without checks.
        /// EventSeries may be null: then all three series lookups yield null and the snapshot date
        /// stands in.
        /// </summary>
        public ManagedAPI.BackupJob Factory(ManagedVolumeEvent volumeEvent, RubrikContext rubrikContext)
        {

            var item = volumeEvent.EventSeriesSummary;
            var managedVolume = volumeEvent.BackupObject;
            var snapshot = volumeEvent.Snapshot;
            var sla = GetSla(managedVolume, snapshot, rubrikContext);

            var bkupJob = new ManagedAPI.BackupJob
            {
                Key = volumeEvent.Event.EventSeriesId,  // this must be populated
            };


            bkupJob.Description = bkupJob.Comment = GetBackupJobDescription(volumeEvent);
            PopulateBackupJobGroupInfo(bkupJob, volumeEvent);

            // Sorting ascending with DateTimeOffset.MaxValue as the parse fallback puts entries
            // without a usable time last, so the earliest Queued entry wins; e.g. Queued entries
            // at 10:02 and 10:00 give 10:00.
            var queuedItem = volumeEvent.EventSeries
                ?.OrderBy(e => DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MaxValue))
                ?.FirstOrDefault(e => e.Status == InProgressJobStatus.Queued.ToString());

            var runItem = volumeEvent.EventSeries
                ?.OrderBy(e => DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MaxValue))
                ?.FirstOrDefault(e => e.Status == InProgressJobStatus.Running.ToString());


            // Descending order with MinValue as fallback makes the newest entry of any status the
            // end point used for the duration.
            var lastItem = volumeEvent.EventSeries
                ?.OrderByDescending(e => DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MinValue))?.FirstOrDefault();

            
            if (queuedItem != null)
            {
                // The event time is converted with the snapshot date passed as fallback.
                bkupJob.QueuedDate = (long?)DateHelper.ToSelrifenDate(queuedItem.Time.ToDateTimeOffset(snapshot.Date));
            }
            else
            {
                bkupJob.QueuedDate = (long?)DateHelper.ToSelrifenDate(snapshot.Date);
            }

            if (runItem != null)
            {
                bkupJob.StartDate = (long?)DateHelper.ToSelrifenDate(runItem.Time.ToDateTimeOffset(snapshot.Date));
            }
            else
            {
                bkupJob.StartDate = (long?)DateHelper.ToSelrifenDate(snapshot.Date);
            }

            // Duration is first taken from the start date to the last entry. If that gives zero or
            // null, it is taken from the start date to the snapshot date. With no Running entry,
            // StartDate equals the snapshot date, so that second step yields 0 and nothing is
            // stored.
            if (bkupJob.JobDuration == 0 || bkupJob.JobDuration == null)
            {
                if (lastItem != null)
                {
                    var lastDate = DateHelper.ToSelrifenDate(lastItem.Time.ToDateTimeOffset(snapshot.Date));
                    bkupJob.JobDuration = lastDate - bkupJob.StartDate;
                }

                if (bkupJob.JobDuration == 0 || bkupJob.JobDuration == null)
                {
                    if (bkupJob.StartDate != null)
                    {
                        var endDate = DateHelper.ToSelrifenDate(snapshot.Date);

                        var duration = endDate - bkupJob.StartDate;
                        // A zero difference is not stored, leaving JobDuration as it was.
                        if (duration != 0)
                        {
                            bkupJob.JobDuration = duration;
                        }
                    }
                }
            }

            bkupJob.ExpirationDate = DateHelper.ToSelrifenDate(snapshot.ExpirationDate);

            // This runs only when the snapshot carries no expiration. The result is start +
            // duration (0 if unset) + the retention limit scaled by UsecsInMsec, with
            // LocalRetentionLimit preferred. If StartDate or both limits are null, the lifted sum
            // stays null.
            if (!bkupJob.ExpirationDate.HasValue && sla != null)
            {
                bkupJob.ExpirationDate = bkupJob.StartDate + (bkupJob.JobDuration ?? 0) +
                                         ((sla.LocalRetentionLimit ?? sla.MaxLocalRetentionLimit) * _rubrikService.UsecsInMsec);
            }

            bkupJob.TargetName = managedVolume.Name;
            // The first host pattern that is not null, empty or whitespace; null when there is
            // none or HostPatterns is null.
            bkupJob.ClientName = managedVolume.HostPatterns?.FirstOrDefault(h=>!String.IsNullOrWhiteSpace(h));
            bkupJob.CanonicalType = BackupJob.CanonicalTypes.Application.GetStringValue();
            bkupJob.ProprietaryType = "SLA";
            bkupJob.PolicyName = snapshot.SlaName;
            bkupJob.ScheduleName = managedVolume.EffectiveSlaDomainName;

            // IsFirstFullSnapshot is passed as null when the event has no series summary.
            var bkpLevel = _rubrikService.GetBackupLevel(volumeEvent.Event, snapshot.CloudState, item?.IsFirstFullSnapshot);

            RubrikBackupJobMapper.PopulateLevelInfo(bkupJob, bkpLevel);


            var snapSummary = volumeEvent.SnapshotStats;
            RubrikBackupJobMapper.SetByteCount(bkupJob, item, snapSummary, managedVolume.UsedSize);
            bkupJob.FileCount = 1;

            RubrikBackupJobMapper.PopulateEvents(bkupJob, volumeEvent.EventSeries, snapshot.Date);
            // The series is marked committed only once the job is built, so a job that throws
            // earlier is looked at again on a later run.
            _jobCacheService.Set(_factory.FactoryCommitted(volumeEvent.Event.EventSeriesId));
            return bkupJob;

        }


        private static string GetBackupJobDescription(ManagedVolumeEvent ev)
        {
            return $"Backup: {ev.BackupObject.Name} ({ev.Snapshot.Id})";
        }

        /// <summary>
        /// The group date is the snapshot date, and the group name uses the configured SLA domain,
        /// while ScheduleName uses the effective one. GroupSession must be set before the "Backup
        /// Type" extension, which copies it.
        /// </summary>
        private static void PopulateBackupJobGroupInfo(ManagedAPI.BackupJob backupJob, ManagedVolumeEvent volumeEvent)
        {
            backupJob.GroupDate = (long?)DateHelper.ToSelrifenDate(volumeEvent.Snapshot.Date);
            backupJob.GroupName = volumeEvent.BackupObject.ConfiguredSlaDomainName;
            backupJob.GroupSession = "Volume";
            CommonPluginHelper.AddJobExtension(ref backupJob, "Backup Type", backupJob.GroupSession);
        }

        /// <summary>
        /// The id is the snapshot's SlaId, else the volume's effective domain id, else its
        /// configured one. A miss is logged and returns null, which only skips the retention-based
        /// expiration in Factory.
        /// </summary>
        private SlaDomainSummary GetSla(ManagedVolumeSummary managedVolume, ManagedVolumeSnapshotSummary snapshot, RubrikContext rubrikContext)
        {
            var slaId = snapshot?.SlaId ?? managedVolume?.EffectiveSlaDomainId ?? managedVolume?.ConfiguredSlaDomainId;

            if (rubrikContext.DicSlaDomainSummaries.ContainsKey(slaId))
            {
                return rubrikContext.DicSlaDomainSummaries[slaId];
            }
            Logger.LogInfo("Rubrik sla ({0}) not found by id :{1}", snapshot?.SlaName, slaId);

            return null;

        }
    }
}
