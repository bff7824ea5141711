/*
 * Turns MySQL database backups from one compartment into backup job records, matching each backup
 * with its DB system and with the work request that created it. GetBackups collects active and
 * failed backups and keeps those created inside the requested window. GetAdditionalBackupInfo
 * gathers succeeded backup-create work requests across the backups' compartments, fetches each
 * request in full and maps each backup id to the first request that lists it; it then fetches each
 * distinct DB system. All remote calls share one semaphore sized from MaxParallelCollections.
 * ParseToSelrifenBackupJob reads both caches and skips any backup that is missing either one.
 */
using Selrifen.ManagedAPI;
using Microsoft.Extensions.DependencyInjection;
using OracleCloud.Bll;
using OracleCloud.Common;
using OracleCloud.Dal.Common;
using OracleCloud.IoC.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oci.IdentityService.Models;
using Oci.MysqlService.Models;
using System.Collections.Concurrent;

namespace OracleCloud.Bll
{
    /// <summary>
    /// ProprietaryClientType labels each produced job, both in its ProprietaryType and in its
    /// Backup Type extension.
    /// </summary>
    public class MySqlBackupService : BackupJobService<BackupSummary>, IoC.Services.IMySqlBackupService
    {
        protected override string ProprietaryClientType => "HeatWave MySQL Database";
        protected override string CannonicalClientType => "Cloud Database";

        /// <summary>
        /// DB systems are keyed by DB system id. Work requests are looked up by backup id, so each
        /// backup gets the work request that lists it.
        /// </summary>
        private readonly ConcurrentDictionary<string, DbSystem> _dbSystems = new ConcurrentDictionary<string, DbSystem>();
        private readonly ConcurrentDictionary<string, WorkRequest> _workRequests = new ConcurrentDictionary<string, WorkRequest>();


        public MySqlBackupService(BackupJobServiceOptions options, IApiRepository apiRepository)
            : base(options, apiRepository)
        {

        }

        protected override async Task<List<BackupSummary>> GetBackups(string compartmentId, DateTime startDate, DateTime endDate)
        {
            var results = new List<BackupSummary>();
            // Both state queries start before either is awaited, so the two list calls run
            // concurrently. Active results come first in the combined list.
            var backupsTask = _apiRepository.ListDbBackups(compartmentId, Backup.LifecycleStateEnum.Active);
            var failedBackupsTask = _apiRepository.ListDbBackups(compartmentId, Backup.LifecycleStateEnum.Failed);

            results.AddRange(await backupsTask);
            results.AddRange(await failedBackupsTask);

            // Filtering is on TimeCreated, with both bounds inclusive. A backup with no creation
            // time compares false and is dropped.
            return results.Where(x => 
                x.TimeCreated >= startDate
                && x.TimeCreated <= endDate)
                .ToList();
        }

        protected override async Task GetAdditionalBackupInfo(List<BackupSummary> backups)
        {
            if (backups == null)
                return;

            // A setting of 0 means one call at a time; otherwise the setting caps how many lookups
            // can hold a permit at once.
            var maxParallelCalls = _options.MaxParallelCollections == 0 ? 1 : _options.MaxParallelCollections;
            using (var semaphore = new SemaphoreSlim(maxParallelCalls))
            {
                // Work requests are listed per distinct compartment of the backups, so backups
                // from several compartments are all covered.
                var compartmentIds = backups.Select(x => x.CompartmentId).Distinct().ToArray();
                // The full work-request list must exist before the per-backup lookups, because
                // each backup searches the whole list for its match.
                var workRequestSummaryIds = await GetWorkRequestSummaryIds(compartmentIds, semaphore);
                // Each work request id gets its own full fetch. Fetches that fail come back null
                // and are removed before matching.
                var workRequests = await GetWorkRequests(workRequestSummaryIds, semaphore);
                foreach (var backup in backups)
                {
                    // A backup without an id cannot be keyed, so it gets no work request here and
                    // is skipped at parse time.
                    if (string.IsNullOrEmpty(backup?.Id))
                        continue;

                    // Each backup is searched linearly against every fetched request and its
                    // resource list. If two requests list the same backup, the first in the array
                    // wins. For example, 50 backups against 200 requests means up to 10,000
                    // request checks.
                    var backupWorkRequest = workRequests.FirstOrDefault(x => x.Resources != null && x.Resources.Any(y => y.Identifier == backup.Id));
                    if (backupWorkRequest != null)
                    {
                        _workRequests.TryAdd(backup.Id, backupWorkRequest);
                    }
                }
                // DB system lookups start only after work-request matching is done. Distinct ids
                // mean one call per system, however many backups it has.
                var dbSystemIds = backups.Select(x => x.DbSystemId).Distinct().ToList();
                var tasks = new List<Task>();

                foreach (var dbSystemId in dbSystemIds)
                {
                    tasks.Add(GetAdditionalBackupInfo(dbSystemId, semaphore));
                }

                await Task.WhenAll(tasks);
            }
        }
        protected override List<BackupJob> ParseToSelrifenBackupJob(Compartment compartment, BackupSummary backupSummary)
        {
            RetrieveObjects(backupSummary, out var dbSystem, out var workRequest);

            // Any missing piece skips the backup: a null summary, no cached DB system, or no
            // matched work request.
            if (backupSummary == null || dbSystem == null || workRequest == null)
            {
                Utils.LogDomWarn("Skipping MySQL backup job. Could not get all the job details.");
                return null;
            }

            if (!backupSummary.TimeCreated.HasValue)
            {
                Utils.LogDomWarn("Skipping backup job with id {0}: Start date should not be null.", backupSummary.Id);
                return null;
            }

            // The schedule name is chosen in this order: an enabled backup policy on the DB system
            // wins, then a Manual creation type, and otherwise n/a. For example, an enabled policy
            // with WindowStartTime 02:00 gives "Daily at 02:00 UTC", even for a manual backup.
            string scheduleName = "n/a";
            if (dbSystem.BackupPolicy?.IsEnabled.GetValueOrDefault() ?? false)
            {
                scheduleName = $"Daily at {dbSystem.BackupPolicy.WindowStartTime} UTC";
            }
            else if (backupSummary.CreationType.GetValueOrDefault() == Backup.CreationTypeEnum.Manual)
            {
                scheduleName = "Manual";
            }

            // Only Automatic backups get a policy name built from the DB system display name.
            // Otherwise it is n/a, which then also becomes the GroupName.
            var policyName = backupSummary.CreationType.GetValueOrDefault() == Backup.CreationTypeEnum.Automatic
                ? $"{dbSystem.DisplayName} policy"
                : "n/a";

            // Only the Failed state counts as an error. This count also drives the status message.
            var errCount = backupSummary.LifecycleState == Backup.LifecycleStateEnum.Failed ? 1 : 0;

            // The value stays -1 without RetentionInDays. Example: a backup created at time T with
            // 7 retention days expires at T plus 7 days.
            long expirationDate = -1;
            {

                if (backupSummary.TimeCreated.HasValue && backupSummary != null)
                {
                    if (backupSummary.RetentionInDays.HasValue)
                    {
                        expirationDate = backupSummary.TimeCreated.Value.AddDays(backupSummary.RetentionInDays.Value).ToSelrifenDate();
                    }
                }
            }

            // The end of the duration comes from the matched work request's TimeFinished, not from
            // the backup summary.
            var duration = GetJobDurationInMs(backupSummary.TimeCreated, workRequest.TimeFinished);
            var level = GetBackupLevel(backupSummary.BackupType.ToString());
            // Sizes here are in gigabytes, unlike the terabyte fields used for autonomous database
            // backups.
            var bytesBackedUp = GetBytes(backupSummary.BackupSizeInGBs, SizeUnit.GB);
            var bytesProtected = GetBytes(backupSummary.DataStorageSizeInGBs, SizeUnit.GB);
            var queuedDate = backupSummary.TimeCreated.Value.ToSelrifenDate();
            var clientName = dbSystem.DisplayName;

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

            // Unlike in the autonomous database service, tags are read from the backup summary
            // itself and attributed to the DB system display name.
            TagManager.AddRange(_tags, TagManager.ParseTags(clientName, backupSummary.DefinedTags, backupSummary.SystemTags, backupSummary.FreeformTags, TagResourceOrigin.Client));

            return new List<BackupJob> { backupJob };
        }

        /// <summary>
        /// Caches the DB system. Errors are logged and swallowed, so a system left without a cached
        /// match is later skipped.
        /// </summary>
        private async Task GetAdditionalBackupInfo(string dbSystemId, SemaphoreSlim semaphore)
        {
            // The permit is taken before the try, so the finally releases exactly the permit this
            // call acquired.
            await semaphore?.WaitAsync();

            try
            {
                var dbSystem = await _apiRepository.GetDbSystem(dbSystemId);
                if (dbSystem != null)
                {
                    // The entry is keyed by the returned Id, so RetrieveObjects finds it through
                    // the backup's DbSystemId.
                    _dbSystems.TryAdd(dbSystem.Id, dbSystem);
                }
            }
            catch (Exception ex)
            {
                Utils.LogDomWarn($"Failed to get details for the dbSystemId: {dbSystemId}");
                Utils.LogWarn($"{ex.Message}, {ex.InnerException?.Message}");
            }
            finally
            {
                semaphore?.Release();
            }
        }

        /// <summary>
        /// Lists work request ids for all compartments concurrently while holding a single
        /// semaphore permit for the whole fan-out. Unlike the per-item fetches, an error here is
        /// logged and rethrown, so GetAdditionalBackupInfo fails instead of going on with no work
        /// requests.
        /// </summary>
        private async Task<string[]> GetWorkRequestSummaryIds(string[] compartmentIds, SemaphoreSlim semaphore)
        {
            await semaphore?.WaitAsync();

            try
            {
                var tasks = new List<Task<List<string>>>();
                foreach (var compartmentId in compartmentIds)
                {
                    tasks.Add(GetWorkRequestSummaryIdsByCompartment(compartmentId));
                }

                // Flattens the per-compartment lists, in compartment order, into one array of ids.
                return (await Task.WhenAll(tasks)).SelectMany(x => x).ToArray();
            }
            catch (Exception ex)
            {
                Utils.LogWarn($"{ex.Message}, {ex.InnerException?.Message}");
                throw;
            }
            finally
            {
                semaphore?.Release();
            }
        }

        /// <summary>
        /// Returns the ids of succeeded backup-create work requests in one compartment. A null or
        /// empty compartment id, or a null listing, gives an empty list rather than an error.
        /// </summary>
        private async Task<List<string>> GetWorkRequestSummaryIdsByCompartment(string compartmentId)
        {
            var result = new List<string>();

            if (string.IsNullOrEmpty(compartmentId))
            {
                return result;
            }

            var workRequestSummaries = await _apiRepository.ListMySqlWorkRequests(compartmentId);

            if (workRequestSummaries == null)
            {
                Utils.LogDomWarn("Skipping MySql backup jobs for compartment id {0}: No work requests were found.", compartmentId);
                return result;
            }

            // Only MysqlBackupCreate requests that Succeeded and have a non-blank id are kept. A
            // backup whose create request did not succeed therefore finds no match and is skipped
            // at parse time.
            result = workRequestSummaries.Where(x => !string.IsNullOrWhiteSpace(x.Id)
                && x.OperationType == WorkRequestOperationType.MysqlBackupCreate
                && x.Status == WorkRequestOperationStatus.Succeeded)
                .Select(x => x.Id)
                .ToList();

            return result;
        }

        /// <summary>
        /// Starts one fetch per non-empty id at the same time. The shared semaphore limits how many
        /// of them run, and null results from failed fetches are filtered out.
        /// </summary>
        private async Task<WorkRequest[]> GetWorkRequests(string[] workRequestSummaryIds, SemaphoreSlim semaphore)
        {
            var tasks = new List<Task<WorkRequest>>();
            foreach (var workRequestSummaryId in workRequestSummaryIds)
            {
                if (!string.IsNullOrEmpty(workRequestSummaryId))
                    tasks.Add(GetWorkRequest(workRequestSummaryId, semaphore));
            }

            return (await Task.WhenAll(tasks))
                .Where(x => x != null)
                .ToArray();
        }

        /// <summary>
        /// Fetches one work request while holding a permit. An exception is logged and turned into
        /// a null result, so one bad request does not stop the others.
        /// </summary>
        private async Task<WorkRequest> GetWorkRequest(string workRequestSummaryId, SemaphoreSlim semaphore)
        {
            if (string.IsNullOrEmpty(workRequestSummaryId))
                return null;

            await semaphore?.WaitAsync();

            try
            {
                return await _apiRepository.GetWorkRequest(workRequestSummaryId);
            }
            catch (Exception ex)
            {
                Utils.LogDomWarn($"Failed to get details for the workRequestSummaryId: {workRequestSummaryId}");
                Utils.LogWarn($"{ex.Message}, {ex.InnerException?.Message}");
                return null;
            }
            finally
            {
                semaphore?.Release();
            }
        }

        private void RetrieveObjects(BackupSummary volumeBackup, out DbSystem dbSystem, out WorkRequest workRequest)
        {
            // The DB system lookup uses DbSystemId and the work request lookup uses the backup Id.
            // A null summary or id becomes an empty key, and that output is then left null.
            _dbSystems.TryGetValue(volumeBackup?.DbSystemId ?? string.Empty, out dbSystem);
            _workRequests.TryGetValue(volumeBackup?.Id ?? string.Empty, out workRequest);
        }
    }
}
