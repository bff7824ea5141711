/*
 * Gathers backup job records from a storage server's REST API and submits them to a repository.
 * CollectBackupLogFromRestApi reads the server version first, then builds jobs from snapmirror
 * relationship transfers and from volume snapshots, and submits the version and all jobs together.
 * The version is kept in a field because the snapshot schedule lookup needs it, so it must be set
 * before snapshot jobs are collected. Snapshot policies are fetched once and schedules are cached
 * per policy id, so this state lasts for the life of the instance.
 */
using Selrifen.ManagedAPI;
using NetApp.RestApiCollections.Api;
using NetApp.RestApiCollections.Api.Dto.Snapmirror;
using NetApp.RestApiCollections.Api.Dto.Snapmirror.Transfers;
using NetApp.RestApiCollections.Api.Dto.Storage.Volumes;
using NetApp.RestApiCollections.Api.Dto.Storage.Volumes.Snapshots;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NetApp
{
    public class BackupUpdateRestApi
    {
        /// <summary>
        /// Null until CollectBackupLogFromRestApi parses it; passed to every schedule request after
        /// that.
        /// </summary>
        private Version ServerVersion;
        /// <summary>
        /// Cache of schedule lookups keyed by snapshot policy id. It stores whatever FirstOrDefault
        /// yields, including the default when the server returns no schedule, so such policies are
        /// not requested again.
        /// </summary>
        private readonly IDictionary<string, StoragePolicySchedule> _policySchedulesDict = new Dictionary<string, StoragePolicySchedule>();
        private readonly NetAppApiClient _netAppApiClient;
        private readonly Repository _repository;
        private readonly LoggerWrapper _logger;
        /// <summary>
        /// Loaded on the first GetStoragePolicySchedule call and reused for every later volume.
        /// </summary>
        private IEnumerable<SnapshotPolicy> _storageSnapshotPolicies;

        public BackupUpdateRestApi(NetAppApiClient netAppApiClient, Repository repository, LoggerWrapper logger)
        {
            _netAppApiClient = netAppApiClient;
            _repository = repository;
            _logger = logger;
        }


        /// <summary>
        /// Entry point: collects snapmirror jobs first and snapshot jobs second, then submits. An
        /// exception thrown during either collection stops the method before anything is submitted.
        /// </summary>
        public void CollectBackupLogFromRestApi()
        {
            Logger.LogDomInfo("In CollectBackupLogFromRestApi...");
            var latestJobDates = new List<long>();
            var jobs = new List<BackupJob>();
            var serverVersion = _netAppApiClient.GetServerVersion();
            // Version's constructor throws if the string has no major.minor form, for example a
            // bare "9"; parsing fails before any job is collected.
            ServerVersion = new Version(serverVersion);
            Logger.LogDomInfo("Server version is: " + serverVersion);

            var collectSnapmirrorJobs = CollectSnapmirrorJobs();
            if (collectSnapmirrorJobs.Any())
            {
                jobs.AddRange(collectSnapmirrorJobs);
                latestJobDates.Add(collectSnapmirrorJobs.Max(sj => (sj.StartDate + sj.JobDuration).GetValueOrDefault()));
            }

            var collectSnapshotJobs = CollectSnapshotJobs();
            if (collectSnapshotJobs.Any())
            {
                jobs.AddRange(collectSnapshotJobs);
                latestJobDates.Add(collectSnapshotJobs.Max(sj => (long)sj.StartDate));
            }

            // The version and jobs are submitted only after both collections finish, so one
            // submission covers both job types.
            _repository.SetServerVersion(serverVersion);
            _repository.SubmitBackupJobs(jobs);
        }

        private IEnumerable<BackupJob> CollectSnapmirrorJobs()
        {
            _logger.LogInfo("Getting snapmirror jobs...");
            var jobs = new List<BackupJob>();

            // Policies are fetched once and matched by id for each relationship, rather than
            // requested per relationship.
            var relationships = _netAppApiClient.GetSnapmirrorRelationships();
            var policies = _netAppApiClient.GetSnapmirrorPolicies();

            foreach (var relationship in relationships)
            {
                // The policy can be null when no policy matches the relationship's id; such a
                // relationship is skipped, because CollectSnapmirrorJob reads policy.Type.
                var policy = policies.FirstOrDefault(p => p.Id == relationship.Policy.Id);
                if (policy == null)
                {
                    _logger.LogDebug("NetApp: Skipping relationship " + relationship.Id + " with no matching snapmirror policy.");
                    continue;
                }

                // Only transfers that report a TotalDuration become jobs, which means one request
                // per relationship.
                foreach (var transfer in _netAppApiClient.GetSnapmirrorRelationshipTransfers(relationship.Id).Where(t => t.TotalDuration.HasValue))
                {
                    jobs.Add(CollectSnapmirrorJob(relationship, transfer, policy));
                }
            }

            // Jobs whose duration truncates to 0 ms are dropped, e.g. a 0.4 ms transfer.
            return jobs.Where(j => j.JobDuration > 0); // Remove jobs with no duration.
        }

        /// <summary>
        /// Builds one job per transfer. The key is the transfer id alone, and the schedule and
        /// retention come from the matched policy.
        /// </summary>
        private BackupJob CollectSnapmirrorJob(Relationship relationship, Transfer transfer, Policy policy)
        {
            var job = new BackupJob();
            _logger.LogDomInfo("Job " + relationship.Id + "/" + transfer.Id + " state: " + transfer.State);
            job.Key = transfer.Id;
            job.ClientName = relationship.Source.Svm.Name;
            job.TargetName = relationship.Destination.Svm.Name;
            job.StartDate = transfer.StartDate?.ToSelrifenDate();
            // Duration is in milliseconds, as the job dates are.
            job.JobDuration = (long?)transfer.TotalDuration?.TotalMilliseconds ?? 0;
            // No queue time is available, so the queued date is the start date.
            job.QueuedDate = job.StartDate;
            job.Description = "Operation Uuid: " + transfer.Id;
            job.PolicyName = relationship.Policy.Name;
            job.ScheduleName = policy.TransferSchedule?.Name;
            // The expiration date is set only when the transfer has a StartDate. The date round-trips
            // through DateTime so that the retention period can be added to it.
            if (job.StartDate.HasValue)
                job.ExpirationDate = GetExpirationDate(job.StartDate.Value.FromSelrifenDate(), policy).ToSelrifenDate();
            job.GroupName = relationship.Policy.Name;
            job.GroupDate = job.StartDate;
            job.GroupDuration = job.JobDuration;

            AddErrorEventIfNecessary(job, transfer);

            // Policy type "async" maps to Incremental with level 1, and any other type, e.g.
            // "sync", maps to Full with level 2. Type must be non-null here because Equals is
            // called on it.
            if (policy.Type.Equals("async", StringComparison.InvariantCultureIgnoreCase))
            {
                job.CanonicalLevel = "Incremental";
                job.LevelCode = 1;
                job.LevelName = policy.Type;
                
            }
            else
            {
                job.CanonicalLevel = "Full";
                job.LevelCode = 2;
                job.LevelName = policy.Type;
            }
            job.CanonicalType = policy.Type;
            job.FileCount = -1;
            job.ByteCount = transfer.BytesTransferred;

            AddJobExtension(ref job, "Backup Type", "Snapmirror");
            return job;
        }

        /// <summary>
        /// A transfer that reports ErrorInfo adds one event to the job, dated at the job start and
        /// carrying the server's message and code.
        /// </summary>
        private void AddErrorEventIfNecessary(BackupJob job, Transfer transfer)
        {
            if (transfer.ErrorInfo != null)
            {
                var backupEvent = new BackupEvent
                {
                    MessageText = transfer.ErrorInfo.Message,
                    EventDate = job.StartDate,
                    ErrorCount = 1,
                    ProprietaryErrorCode = transfer.ErrorInfo.Code,
                    ErrorSet = 128
                };
                job.BackupEvent.Add(backupEvent);
            }
        }

        /// <summary>
        /// Only the first retention's period is used. Start 10:00 with a 7-day period gives 10:00
        /// seven days later. With no retentions or no period, the result is DateTime.MaxValue.
        /// </summary>
        protected DateTime GetExpirationDate(DateTime startDate, Policy policy)
        {
            var endDate = DateTime.MaxValue;
            var period = policy.Retentions?.FirstOrDefault()?.Period;
            if (period != null)
            {
                endDate = startDate.Add(period.Value);
            }
            return endDate;
        }

        /// <summary>
        /// Adds the extension row only for a non-empty value and ties it to the job by its current
        /// key, so the key must be set before this is called.
        /// </summary>
        private void AddJobExtension(ref BackupJob job, string columnName, string columnValue)
        {
            if (!string.IsNullOrEmpty(columnValue))
            {
                var jobExt = new BackupJobExtension
                {
                    JobKey = job.Key,
                    ColumnName = columnName,
                    ColumnValue = columnValue ?? string.Empty
                };

                job.BackupJobExtension.Add(jobExt);
            }
        }

        /// <summary>
        /// Each non-null volume costs one snapshot request and one schedule lookup, and that
        /// schedule is shared by every snapshot on the volume.
        /// </summary>
        private IEnumerable<BackupJob> CollectSnapshotJobs()
        {
            _logger.LogInfo("Getting snapshot jobs...");
            var jobs = new List<BackupJob>();
            var storageVolumes = _netAppApiClient.GetStorageVolumes();
            foreach (var storageVolume in storageVolumes)
            {
                if (storageVolume == null)
                {
                    _logger.LogDebug("NetApp: Skipping null reference StorageVolume.");
                    continue;
                }

                var snapshots = _netAppApiClient.GetStorageSnapshots(storageVolume.Id);
                var policySchedule = GetStoragePolicySchedule(storageVolume);

                foreach (var snapshot in snapshots)
                {
                    if (snapshot == null)
                    {
                        _logger.LogDebug("NetApp: Skipping null reference Snapshot for the volume " + storageVolume.Id + ":" + storageVolume.Name);
                        continue;
                    }

                    jobs.Add(CollectSnapshotJob(storageVolume, snapshot, policySchedule));
                }
            }

            return jobs;
        }

        /// <summary>
        /// Returns null when the volume's policy name does not match exactly one snapshot policy,
        /// when the volume has no policy (the exception is caught), when the schedule request
        /// throws, or when the policy has more than one schedule.
        /// </summary>
        private StoragePolicySchedule GetStoragePolicySchedule(StorageVolume volume)
        {
            if (_storageSnapshotPolicies == null)
            {
                _storageSnapshotPolicies = _netAppApiClient.GetStorageSnapshotPolicies();
            }

            StoragePolicySchedule policySchedule;
            try
            {
                // Single throws when no policy or more than one policy has that name; the catch
                // below turns this into null.
                string policyId = _storageSnapshotPolicies.Single(p => p.Name == volume.Policy.Name).Id;

                if (_policySchedulesDict.ContainsKey(policyId))
                {
                    policySchedule = _policySchedulesDict[policyId];
                }
                else
                {
                    var policySchedules = _netAppApiClient.GetStoragePoliciesSchedules(policyId, ServerVersion);
                    if (policySchedules.Count() > 1)
                    {
                        _logger.LogDebug("NetApp: Could not determine the snapshot policy schedule for the volume " + volume.Id + ":" + volume.Name);
                        // This outcome is not cached, so every volume with this policy repeats the
                        // request.
                        return null;
                    }
                    policySchedule = policySchedules.FirstOrDefault();
                    _policySchedulesDict.Add(policyId, policySchedule);
                }
                    
            }
            catch (Exception ex)
            {
                _logger.LogDebug("NetApp: Could not determine the snapshot policy for the volume " + volume.Id + ":" + volume.Name + ": $" + ex.Message);
                return null;
            }

            return policySchedule;
        }

        /// <summary>
        /// Builds one job per snapshot. The key joins the snapshot id and the volume id, so equal
        /// snapshot ids on two volumes give distinct keys.
        /// </summary>
        private BackupJob CollectSnapshotJob(StorageVolume volume, Snapshot snapshot, StoragePolicySchedule policySchedule)
        {
            string levelType = "Full"; // Every snapshot is a full copy of the file system
            var job = new BackupJob();
            _logger.LogDomInfo("Job " + volume.Id + "/" + snapshot.Id + " state: " + snapshot.State);
            job.Key = snapshot.Id + "_" + volume.Id;
            job.ClientName = snapshot.Svm?.Name ?? "Unknown";
            job.TargetName = snapshot.Volume?.Name ?? "Unknown";
            job.StartDate = snapshot.CreateTime.ToSelrifenDate();
            // Snapshots have no duration. Unlike snapmirror jobs, zero-duration snapshot jobs are
            // not filtered out.
            job.JobDuration = 0;
            job.QueuedDate = job.StartDate;
            job.Description = snapshot.Name;
            job.PolicyName = volume.Policy?.Name ?? "Unknown";
            job.ScheduleName = policySchedule?.Name ?? "Unknown";
            // Null when the snapshot has no expiry time, whereas snapmirror jobs fall back to the
            // maximum date.
            job.ExpirationDate = snapshot.ExpiryTime?.ToSelrifenDate();
            job.GroupName = volume.Policy?.Name;
            job.GroupDate = job.StartDate;
            job.GroupDuration = job.JobDuration;
            job.CanonicalLevel = levelType;
            job.LevelCode = 1;
            job.LevelName = levelType;
            job.CanonicalType = levelType;
            job.FileCount = 1;
            job.ByteCount = snapshot.Size;

            AddJobExtension(ref job, "Backup Type", "Snapshot");
            return job;
        }
    }
}
