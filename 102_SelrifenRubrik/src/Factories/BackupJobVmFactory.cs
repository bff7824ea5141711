/*
 * Builds a ManagedAPI.BackupJob from one virtual-machine event, following the same steps as the
 * managed-volume factory. GetSla resolves the SLA domain, then the code sets the description and
 * VM grouping. Queued, start, duration and expiration times are derived from the event series and
 * snapshot. Level, byte count and event details then come from RubrikService and
 * RubrikBackupJobMapper. Most reads here go through null-conditional access, and the start date
 * can come from the event itself when there is no snapshot. Marking the series committed in the
 * job cache is the final step.
 */
using System;
using System.Linq;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Mappers;
using Selrifen.Rubrik.Mappers.Model;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Services;

namespace Selrifen.Rubrik.Factories
{
    internal class BackupJobVmFactory
    {
        private ICacheService _jobCacheService;
        private RubrikService _rubrikService;

        private JobCacheItemFactory _factory = new JobCacheItemFactory();
        private DataCacheItemFactory _dataCacheItemFactory = new DataCacheItemFactory();

        public BackupJobVmFactory(RubrikService rubrikServie, ICacheService cacheService)
        {
            _rubrikService = rubrikServie;
            _jobCacheService = cacheService;
        }

        /// <summary>
        /// The key is the event series id, which is also the id written as committed at the end, so
        /// each built job matches one cache entry.
        /// </summary>
        public ManagedAPI.BackupJob Factory(VmEvent vmEvent, RubrikContext rubrikContext)
        {
            var item = vmEvent?.EventSeriesSummary;
            var machine = vmEvent?.Machine;
            var snapshot = vmEvent?.Snapshot;
            var sla = GetSla(machine, snapshot, rubrikContext);

            var backupJob = new ManagedAPI.BackupJob
            {
                Key = vmEvent?.Event?.EventSeriesId,  // this must be populated
            };

            backupJob.Description = backupJob.Comment = GetBackupJobDescription(snapshot);
            // Group fields are set inline. GroupDate is null without a snapshot, and the "VM"
            // session is copied into the "Backup Type" extension.
            backupJob.GroupDate = snapshot == null ? (long?)null : DateHelper.ToSelrifenDate(snapshot.Date);
            backupJob.GroupName = machine?.ConfiguredSlaDomainName;
            backupJob.GroupSession = "VM";
            CommonPluginHelper.AddJobExtension(ref backupJob, "Backup Type", backupJob.GroupSession);
            var queuedItem = vmEvent.EventSeries
                                    ?.OrderBy(e => DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MaxValue))
                                    ?.FirstOrDefault(e => e.Status == InProgressJobStatus.Queued.ToString());

            var runItem = vmEvent.EventSeries
                ?.OrderBy(e => DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MaxValue))
                ?.FirstOrDefault(e => e.Status == InProgressJobStatus.Running.ToString());


            var lastItem = vmEvent.EventSeries
                ?.OrderByDescending(e => DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MinValue))?.FirstOrDefault();


            // Without a snapshot, QueuedDate is left unset, since the snapshot date is the
            // conversion fallback.
            if (queuedItem != null && snapshot != null)
            {
                backupJob.QueuedDate = DateHelper.ToSelrifenDate(queuedItem.Time.ToDateTimeOffset(snapshot.Date));
            }
            else if (snapshot != null)
            {
                backupJob.QueuedDate = DateHelper.ToSelrifenDate(snapshot.Date);
            }

            if (runItem != null && snapshot != null)
            {
                backupJob.StartDate = DateHelper.ToSelrifenDate(runItem.Time.ToDateTimeOffset(snapshot.Date));
            }
            else if (snapshot != null)
            {
                backupJob.StartDate = DateHelper.ToSelrifenDate(snapshot.Date);
            }
            else
            {
                // With no snapshot, the start comes from the event's own time, with the current
                // UTC time passed as fallback. It stays null when the event is missing.
                backupJob.StartDate = vmEvent?.Event == null
                    ? (long?)null
                    : DateHelper.ToSelrifenDate(vmEvent.Event.Time.ToDateTimeOffset(DateTimeOffset.UtcNow));
            }

            // The duration runs from the start date to the newest entry, e.g. Running at 10:00 and
            // a last entry at 10:07 give the difference of those converted dates. If that is zero
            // or null, the snapshot date serves as the end instead, and a zero result is not
            // stored.
            if (backupJob.JobDuration == 0 || backupJob.JobDuration == null)
            {
                if (lastItem != null)
                {
                    var lastDate = DateHelper.ToSelrifenDate(lastItem.Time.ToDateTimeOffset(snapshot.Date));
                    backupJob.JobDuration = lastDate - backupJob.StartDate;
                }

                if ((backupJob?.JobDuration == 0 || backupJob?.JobDuration == null)
                    && backupJob.StartDate != null)
                {
                    var endDate = DateHelper.ToSelrifenDate(snapshot.Date);
                    var duration = endDate - backupJob.StartDate;
                    if (duration != 0)
                    {
                        backupJob.JobDuration = duration;
                    }
                }
            }

            // The snapshot's own expiration wins. Otherwise it is computed as start + duration (0
            // if unset) + the retention limit times UsecsInMsec, which is null if StartDate or
            // both limits are null.
            backupJob.ExpirationDate = DateHelper.ToSelrifenDate(snapshot.ExpirationDate);

            if (!backupJob.ExpirationDate.HasValue && sla != null)
            {
                backupJob.ExpirationDate = backupJob.StartDate + (backupJob.JobDuration ?? 0) +
                    ((sla.LocalRetentionLimit ?? sla.MaxLocalRetentionLimit) * _rubrikService.UsecsInMsec);
            }

            backupJob.TargetName = machine?.Name;
            // Target and client are both the machine name.
            backupJob.ClientName = machine?.Name;
            backupJob.CanonicalType = BackupJob.CanonicalTypes.Application.GetStringValue();
            backupJob.ProprietaryType = "SLA";

            backupJob.PolicyName = snapshot?.SlaName;
            backupJob.ScheduleName = machine?.EffectiveSlaDomainName;

            var bkpLevel = _rubrikService.GetBackupLevel(vmEvent?.Event, snapshot?.CloudState, item?.IsFirstFullSnapshot);

            RubrikBackupJobMapper.PopulateLevelInfo(backupJob, bkpLevel);

            var snapSummary = vmEvent?.SnapshotStats;

            // Unlike the managed-volume path, no used size is passed here.
            RubrikBackupJobMapper.SetByteCount(backupJob, item, snapSummary);


            backupJob.FileCount = 1;

            // A non-empty series goes to PopulateEvents. An empty or null series falls back to
            // PopulateEvent with the VmEvent itself.
            if (vmEvent?.EventSeries?.Count > 0)
            {                
                RubrikBackupJobMapper.PopulateEvents(backupJob, vmEvent?.EventSeries, snapshot.Date);
            }
            else
            {
                RubrikBackupJobMapper.PopulateEvent(backupJob, vmEvent, snapshot.Date);
            }

            // Marks the event series as committed in the job cache only once the job is built, so
            // a job that throws earlier is looked at again on a later run.
            _jobCacheService.Set(_factory.FactoryCommitted(vmEvent?.Event?.EventSeriesId));

            return backupJob;
        }
        /// <summary>
        /// Sets the group date from the snapshot detail (null without one) and the group name from
        /// the configured SLA domain. The session is set to "Fileset", then copied into the "Backup
        /// Type" extension.
        /// </summary>
        private static void PopulateBackupJobGroupInfo(ManagedAPI.BackupJob backupJob,
    VirtualMachineSummary fsDetails, VmSnapshotDetail snapSummary)
        {
            backupJob.GroupDate = snapSummary == null ? (long?)null : DateHelper.ToSelrifenDate(snapSummary.Date);
            backupJob.GroupName = fsDetails?.ConfiguredSlaDomainName;
            backupJob.GroupSession = "Fileset";
            CommonPluginHelper.AddJobExtension(ref backupJob, "Backup Type", backupJob?.GroupSession);
        }


        private static string GetBackupJobDescription(VmSnapshotDetail snapshot)
        {
            // A null snapshot gives "Backup:  ()", since null values interpolate as empty text.
            return $"Backup: {snapshot?.VmName} ({snapshot?.Id})";
        }


        /// <summary>
        /// The id is the snapshot's SlaId, else the machine's effective domain id, else its
        /// configured one. On a miss it logs the SLA name and id and returns null, which only skips
        /// the retention-based expiration in Factory.
        /// </summary>
        public SlaDomainSummary GetSla(VirtualMachineSummary machine, VmSnapshotDetail snapshot, RubrikContext rubrikContext)
        {
            var slaId = snapshot?.SlaId ?? machine?.EffectiveSlaDomainId ?? machine?.ConfiguredSlaDomainId;

            if (rubrikContext.DicSlaDomainSummaries.ContainsKey(slaId))
            {
                return rubrikContext.DicSlaDomainSummaries[slaId];
            }
            Logger.LogInfo("Rubrik sla ({0}) not found by id :{1}", snapshot?.SlaName, slaId);

            return null;
        }
    }

}
