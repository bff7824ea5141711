/*
 * Turns autonomous database backups from one compartment into backup job records. GetBackups lists
 * the compartment's backups and keeps only active or failed ones whose end time falls inside the
 * requested window. GetAdditionalBackupInfo then fetches each referenced database once, with a
 * bounded number of concurrent calls, and caches it in _dbs. ParseToSelrifenBackupJob reads that
 * cache for each backup and maps its timings, sizes, retention and state onto a single job, adding
 * extensions and tags. A backup whose database was not cached, or that has no start time, yields
 * null instead of a job.
 */
using Selrifen.ManagedAPI;
using OracleCloud.Common;
using OracleCloud.Dal.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oci.DatabaseService.Models;
using Oci.IdentityService.Models;

namespace OracleCloud.Bll
{
    /// <summary>
    /// ProprietaryClientType labels each produced job, both in its ProprietaryType and in its
    /// Backup Type extension.
    /// </summary>
    public class AutonomousDbService : BackupJobService<AutonomousDatabaseBackupSummary>, IoC.Services.IAutonomousDbService
    {
        protected override string ProprietaryClientType => "Autonomous DB";
        protected override string CannonicalClientType => "Cloud Database";

        /// <summary>
        /// Keyed by autonomous database id. It is filled by GetAdditionalBackupInfo and read by
        /// ParseToSelrifenBackupJob, so details must be gathered before parsing. TryAdd keeps the
        /// first entry stored for an id.
        /// </summary>
        private readonly ConcurrentDictionary<string, AutonomousDatabase> _dbs = new ConcurrentDictionary<string, AutonomousDatabase>();

        public AutonomousDbService(BackupJobServiceOptions options, IoC.Repositories.IApiRepository apiRepository)
            : base(options, apiRepository)
        {
        }

        protected override async Task<List<AutonomousDatabaseBackupSummary>> GetBackups(string compartmentId, DateTime startDate, DateTime endDate)
        {
            // The element type is nullable to match LifecycleState, so Contains compares directly;
            // backups in any other state, or with no state, are dropped.
            var statusToCollect = new List<AutonomousDatabaseBackupSummary.LifecycleStateEnum?>
            {
                AutonomousDatabaseBackupSummary.LifecycleStateEnum.Active,
                AutonomousDatabaseBackupSummary.LifecycleStateEnum.Failed
            };
            // Both window ends are inclusive and apply to TimeEnded, so a backup ending exactly at
            // endDate is kept. A backup with no end time compares false and is excluded.
            return (await _apiRepository.ListAutonomousDatabaseBackups(compartmentId))
                .Where(x => statusToCollect.Contains(x.LifecycleState)
                    && x.TimeEnded >= startDate
                    && x.TimeEnded <= endDate)
                .ToList();
        }

        protected override async Task GetAdditionalBackupInfo(List<AutonomousDatabaseBackupSummary> backups)
        {
            // A null list does nothing and leaves _dbs unchanged.
            if (backups == null)
                return;

            // A setting of 0 is treated as one call at a time; a setting of 4 lets four database
            // lookups run at once.
            var maxParallelCalls = _options.MaxParallelCollections == 0 ? 1 : _options.MaxParallelCollections;
            // WhenAll is awaited inside the using block, so the shared semaphore is disposed only
            // after every lookup has finished with it.
            using (var semaphore = new SemaphoreSlim(maxParallelCalls))
            {
                var tasks = new List<Task>();
                var compartmentIds = backups.Select(x => x.CompartmentId).Distinct().ToArray();

                // Distinct ids mean that several backups of one database cause only one API call.
                // A null or empty id is skipped inside the helper.
                foreach (var autonomousDbId in backups.Select(x => x.AutonomousDatabaseId).Distinct().ToList())
                {
                    tasks.Add(GetAdditionalBackupInfo(autonomousDbId, semaphore));
                }

                await Task.WhenAll(tasks);
            }
        }

        protected override List<BackupJob> ParseToSelrifenBackupJob(Compartment compartment, AutonomousDatabaseBackupSummary backupSummary)
        {
            RetrieveObjects(backupSummary, out var db);

            // No cached database means the lookup failed or returned nothing; the whole backup is
            // skipped rather than emitted with a missing client name.
            if (db == null)
            {
                Utils.LogDomWarn("Skipping autonomous database backup job. Could not get all the job details.");
                return null;
            }

            if (!backupSummary.TimeStarted.HasValue)
            {
                Utils.LogDomWarn("Skipping backup job with id {0}: Start date should not be null.", backupSummary.Id);
                return null;
            }

            // Backups that are not automatic, including those where IsAutomatic is null, are
            // labelled Manual for both policy and schedule.
            var policyName = "Manual";
            var scheduleName = "Manual";
            if (backupSummary.IsAutomatic.GetValueOrDefault())
            {
                policyName = $"{db.DisplayName} automatic backup";
                scheduleName = "Autonomous DB daily automatic backup";
            }

            // Only the Failed state counts as an error. Active gives 0, and this count also drives
            // the status message.
            var errCount = backupSummary.LifecycleState == AutonomousDatabaseBackupSummary.LifecycleStateEnum.Failed ? 1 : 0;
            // The value stays -1 when no retention period is given. Example: a backup started at
            // time T with a retention of 60 days expires at T plus 60 days, converted to the job
            // date format.
            long expirationDate = -1;
            {

                if (backupSummary.TimeStarted.HasValue && backupSummary != null)
                {
                    if (backupSummary.RetentionPeriodInDays.HasValue)
                    {
                        expirationDate = backupSummary.TimeStarted.Value.AddDays(backupSummary.RetentionPeriodInDays.Value).ToSelrifenDate();
                    }
                }
            }

            // Duration is measured from TimeStarted to TimeEnded of the backup itself.
            var duration = GetJobDurationInMs(backupSummary.TimeStarted, backupSummary.TimeEnded);
            var level = GetBackupLevel(backupSummary.Type.ToString());
            // Both sizes arrive in terabytes and are converted to bytes with the TB unit.
            var bytesBackedUp = GetBytes(backupSummary.SizeInTBs, SizeUnit.TB);
            var bytesProtected = GetBytes(backupSummary.DatabaseSizeInTBs, SizeUnit.TB);
            // TimeStarted is known to have a value after the earlier check. The same date fills
            // the queued, start and group dates.
            var queuedDate = backupSummary.TimeStarted.Value.ToSelrifenDate();
            var clientName = db.DisplayName;

            // Key and Description both hold the backup id, while the database display name serves
            // as both client and target.
            var backupJob = new BackupJob
            {
                Key = backupSummary.Id,
                ClientName = clientName,
                TargetName = clientName,
                CanonicalType = "Oracle Cloud",
                ProprietaryType = ProprietaryClientType,

                LevelCode = level.LevelCode,
                LevelName = level.LevelName,
                CanonicalLevel = level.CanonicalName,

                PolicyName = policyName,
                PolicyType = "n/a",
                ScheduleName = scheduleName,

                QueuedDate = queuedDate,
                StartDate = queuedDate,
                JobDuration = duration,
                ExpirationDate = expirationDate,

                GroupName = policyName,
                GroupSession = "",
                GroupDate = queuedDate,
                GroupDuration = duration,

                ByteCount = bytesBackedUp,
                BytesBackedUp = bytesBackedUp,
                BytesProtected = bytesProtected,
                FileCount = -1,

                Description = backupSummary.Id,
                ErrorCount = errCount
            };

            CommonPluginHelper.AddJobExtension(ref backupJob, "Backup Type", ProprietaryClientType);
            CommonPluginHelper.AddJobExtension(ref backupJob, "Compartment Name", compartment.Name);
            CommonPluginHelper.AddJobExtension(ref backupJob, "Compartment Id", compartment.Id);
            AddJobStatusMessage(backupJob, backupSummary.LifecycleState.ToString(), errCount);

            // Tags are read from the database rather than from the backup, and are attributed to
            // the client name.
            TagManager.AddRange(_tags, TagManager.ParseTags(clientName, db.DefinedTags, db.SystemTags, db.FreeformTags, TagResourceOrigin.Client));

            return new List<BackupJob> { backupJob };
        }

        /// <summary>
        /// Fetches one database while holding a semaphore permit and caches it under the id the API
        /// returns. Failures are logged and swallowed, so only that database's backups are skipped
        /// later instead of the whole batch failing.
        /// </summary>
        private async Task GetAdditionalBackupInfo(string autonomousDbId, SemaphoreSlim semaphore)
        {
            if (string.IsNullOrEmpty(autonomousDbId))
                return;
          
            // The permit is taken before the try, so the finally releases only a permit that this
            // call acquired.
            await semaphore?.WaitAsync();

            try
            {
                var db = await _apiRepository.GetAutonomousDatabase(autonomousDbId);
                if (db != null)
                {
                    _dbs.TryAdd(db.Id, db);
                }
            }
            catch (Exception ex)
            {
                Utils.LogDomWarn($"Failed to get details for the autonomousDbId: {autonomousDbId}");
                Utils.LogWarn($"{ex.Message}, {ex.InnerException?.Message}");
            }
            finally
            {
                semaphore?.Release();
            }
        }

        private void RetrieveObjects(AutonomousDatabaseBackupSummary buckupSummary, out AutonomousDatabase db)
        {
            // A null summary or a null database id becomes an empty key, which finds nothing and
            // leaves db null.
            _dbs.TryGetValue(buckupSummary?.AutonomousDatabaseId ?? string.Empty, out db);
        }


    }
}
