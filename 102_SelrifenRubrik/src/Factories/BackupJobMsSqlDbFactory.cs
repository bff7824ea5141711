/*
 * Turns one SQL Server database backup event into a BackupJob, or returns null when transaction
 * log series are set to be ignored. Factory reads the database summary, snapshot detail, event
 * series and snapshot stats carried by the event. It takes SLA and host lookups from the
 * RubrikContext and fills dates, names, sizes, events and level through DateHelper and
 * RubrikBackupJobMapper. Both the skip path and the normal path write a committed marker for the
 * event series id to the cache service, so that cache is the shared record of handled series.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Internal;
using Selrifen.Rubrik.Mappers;
using Selrifen.Rubrik.Mappers.Model;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Persistence;
using Selrifen.Rubrik.Services;

namespace Selrifen.Rubrik.Factories
{
    internal class BackupJobMsSqlDbFactory
    {
        /// <summary>
        /// Builds the committed-marker cache items written at both exits of Factory.
        /// </summary>
        private readonly JobCacheItemFactory _factory = new JobCacheItemFactory();
        private readonly DataCacheItemFactory _dataCacheItemFactory = new DataCacheItemFactory();
        private readonly ICacheService _jobCacheService;
        private readonly RubrikService _rubrikService;

        public BackupJobMsSqlDbFactory(RubrikService rubrikServie, ICacheService cacheService)
        {
            _rubrikService = rubrikServie;
            _jobCacheService = cacheService;
        }

        /// <summary>
        /// Key is the event series id, the same id written as the committed marker at both exits.
        /// </summary>
        public BackupJob Factory(MsSqlDbEvent dbEvent, RubrikContext rubrikContext)

        {
            var details = dbEvent.Database;
            var snapSummary = dbEvent.Snapshot;
            // The SLA is looked up before the skip check, so a missing SLA is logged even for a
            // skipped transaction log series; a null SLA only matters later, for the expiration
            // fallback.
            var sla = GetSla(details, snapSummary, rubrikContext);
            var backupJob = new BackupJob { Key = dbEvent.Event.EventSeriesId };

            var eventSeries = dbEvent.EventSeriesSummary;

            // skip transaction log event series when ignore option is enabled
            if (rubrikContext.IgnoreSQLTransactionLogs && eventSeries != null)
            {
                bool? isTransactionLogEventSeries = eventSeries.IsTransactionLogEventSeries;

                if (isTransactionLogEventSeries != null && (bool)isTransactionLogEventSeries)
                {
                    // A skipped series is still marked as handled.
                    _jobCacheService.Set(_factory.FactoryCommitted(dbEvent.Event.EventSeriesId));
                    return null;
                }
            }

            backupJob.Description = backupJob.Comment = GetBackupJobDescription(snapSummary);
            PopulateBackupJobGroupInfo(backupJob, details, snapSummary);

            // start time, backup job duration and expiration date
            var eventQueued = dbEvent.EventSeries?.OrderBy(e => DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MaxValue)).FirstOrDefault(e => e.Status == "Queued");
            var eventStarted = dbEvent.EventSeries?.OrderBy(e => DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MaxValue)).FirstOrDefault(e => e.Status == "Running");
            // The completed event is the latest event of any status; unconvertible times become
            // MinValue and so sort to the end of the descending order.
            var eventCompleted = dbEvent.EventSeries?.OrderByDescending(e => DateHelper.ToDateTimeOffset(e.Time, DateTimeOffset.MinValue)).FirstOrDefault();
            if (eventQueued != null)
            {
                // The snapshot date is passed as the conversion fallback, and it stands in when no
                // Queued event exists; the start date below follows the same rule.
                backupJob.QueuedDate = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(eventQueued.Time, snapSummary.Date));
            }
            else
            {
                backupJob.QueuedDate = DateHelper.ToSelrifenDate(snapSummary.Date);
            }


            if (eventStarted != null)
            {
                backupJob.StartDate = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(eventStarted.Time, snapSummary.Date));
            }
            else
            {
                backupJob.StartDate = DateHelper.ToSelrifenDate(snapSummary.Date);
            }

            // Duration is first taken as the completed event time minus the start date, both in
            // the units ToSelrifenDate returns.
            if (backupJob.JobDuration.GetValueOrDefault() == 0 && eventCompleted != null)
            {
                backupJob.JobDuration = DateHelper.ToSelrifenDate(DateHelper.ToDateTimeOffset(eventCompleted.Time, snapSummary.Date)) - backupJob.StartDate;
            }

            // Fallback is the snapshot date minus the start date, kept only when nonzero; with no
            // Running event the start date already equals the snapshot date, so the difference is
            // 0 and the duration stays unset.
            if (backupJob.JobDuration.GetValueOrDefault() == 0 && backupJob.StartDate != null)
            {
                var snapshotDate = DateHelper.ToSelrifenDate(snapSummary.Date);
                var startDate = snapshotDate - backupJob.StartDate.Value;
                if (startDate != 0)
                {
                    backupJob.JobDuration = startDate;
                }
            }

            backupJob.ExpirationDate = DateHelper.ToSelrifenDate(snapSummary.ExpirationDate);

            // Without a snapshot expiration, expiry is estimated as start plus duration plus the
            // SLA local retention limit, or its maximum limit when that is null, scaled by
            // UsecsInMsec.
            if (backupJob.ExpirationDate == null && sla != null)
            {
                backupJob.ExpirationDate = backupJob.StartDate + backupJob.JobDuration.GetValueOrDefault(0) +
                                   ((sla.LocalRetentionLimit ?? sla.MaxLocalRetentionLimit) * _rubrikService.UsecsInMsec);
            }

            // For instance MSSQLSERVER and database Sales this gives MSSQLSERVER\Sales.
            backupJob.TargetName = details.InstanceName + "\\" + details.Name;

            //  client/host
            var hostName = details.RootProperties?.RootName;
            // The host name is looked up by root id only when the root name is blank; an id
            // that is not present leaves it null.
            if (string.IsNullOrWhiteSpace(hostName) && !string.IsNullOrWhiteSpace(details.RootProperties?.RootId))
            {
                rubrikContext.DicHosts.TryGetValue(details.RootProperties.RootId, out var host);
                var rootName = host?.HostData.Hostname;
                hostName = rootName;
            }

            backupJob.ClientName = hostName;
            backupJob.CanonicalType = BackupJob.CanonicalTypes.Database.GetStringValue();
            backupJob.ProprietaryType = "SLA";
            // PolicyName comes from the snapshot's SLA name, ScheduleName from the database's
            // effective SLA domain and GroupName from its configured one, so the three can differ.
            backupJob.PolicyName = snapSummary.SlaName;

            backupJob.ScheduleName = details.EffectiveSlaDomainName;
            var snapshotStats = dbEvent.SnapshotStats;

            RubrikBackupJobMapper.SetByteCount(backupJob, eventSeries, snapshotStats);
            backupJob.FileCount = 1;

            RubrikBackupJobMapper.PopulateEvents(backupJob, dbEvent.EventSeries, snapSummary.Date);

            // When the event series summary is absent, both flags reach GetBackupLevel as null.
            RubrikBackupJobMapper.PopulateLevelInfo(backupJob, _rubrikService.GetBackupLevel(dbEvent.Event, snapSummary.CloudState, eventSeries?.IsFirstFullSnapshot, eventSeries?.IsTransactionLogEventSeries));

            // The series is marked committed only once the job is built, so a job that throws
            // earlier is looked at again on a later run.
            _jobCacheService.Set(_factory.FactoryCommitted(dbEvent.Event.EventSeriesId));

            return backupJob;
        }

        private static string GetBackupJobDescription(MssqlDbSnapshotDetail snapshot)
        {
            // String concatenation turns a null database name into an empty part, giving "Backup:
            // (s1)" instead of "Backup: Sales (s1)".
            return "Backup: " + snapshot?.Database?.Name + " (" + snapshot.Id + ")";
        }

        private SlaDomainSummary GetSla(MssqlDbSummary db, MssqlDbSnapshotDetail snapshot, RubrikContext rubrikContext)
        {
            // The id is taken from the snapshot first, then from the database's effective SLA
            // domain, then from its configured one.
            var snapshotSlaId = snapshot?.SlaId
                 ?? db?.EffectiveSlaDomainId ?? db?.ConfiguredSlaDomainId;
            if (rubrikContext.DicSlaDomainSummaries.ContainsKey(snapshotSlaId))
            {
                return rubrikContext.DicSlaDomainSummaries[snapshotSlaId];
            }

            Logger.LogInfo("Rubrik sla ({1}) not found by id :{0}", snapshot?.SlaName, snapshotSlaId);
            return null;
        }

        private static void PopulateBackupJobGroupInfo(
        BackupJob backupJob, MssqlDbSummary details, MssqlDbSnapshotDetail snapSummary
        )
        {
            backupJob.GroupDate = DateHelper.ToSelrifenDate(snapSummary.Date);
            backupJob.GroupName = details.ConfiguredSlaDomainName;
            backupJob.GroupSession = "SQL Server Database";
            // Records the group session text as a "Backup Type" job extension.
            CommonPluginHelper.AddJobExtension(ref backupJob, "Backup Type", backupJob.GroupSession);
        }
    }
}
