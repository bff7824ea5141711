/*
 * Collects Oracle Cloud block volume backups for one compartment and turns each into a single
 * BackupJob. GetBackups lists the backups and filters them. GetAdditionalBackupInfo then fetches
 * each distinct source volume, its volume group and its assigned backup policy in parallel,
 * storing them in four concurrent caches. ParseToSelrifenBackupJob reads those caches through
 * RetrieveObjects, so the caches must be filled before parsing. A backup whose volume is not
 * cached is skipped, and a non-manual backup without a cached policy is dropped.
 */
using Selrifen.ManagedAPI;
using OracleCloud.Common;
using OracleCloud.Dal.Common;
using OracleCloud.IoC.Repositories;
using OracleCloud.IoC.Services;
using Oci.CoreService.Models;
using Oci.IdentityService.Models;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace OracleCloud.Bll
{
    public class BlockVolumeBackupService : BackupJobService<VolumeBackup>, IVolumeBackupService
    {
        /// <summary>
        /// Caches keyed by OCI id. TryAdd keeps the first value stored for a key, so a volume group
        /// shared by several volumes is fetched for each of them but stored once.
        /// </summary>
        private readonly ConcurrentDictionary<string, Volume> _volumes = new ConcurrentDictionary<string, Volume>();
        private readonly ConcurrentDictionary<string, VolumeGroup> _volumeGroups = new ConcurrentDictionary<string, VolumeGroup>();
        /// <summary>
        /// Maps a volume id to the id of the first backup policy assigned to it, linking _volumes
        /// to _volumeBackupPolicies.
        /// </summary>
        private readonly ConcurrentDictionary<string, string> _policyAssignments = new ConcurrentDictionary<string, string>();
        private readonly ConcurrentDictionary<string, VolumeBackupPolicy> _volumeBackupPolicies = new ConcurrentDictionary<string, VolumeBackupPolicy>();
        /// <summary>
        /// Passed by reference to Utils.SetClientName for every parsed backup, so any value it sets
        /// carries over to later jobs of this instance.
        /// </summary>
        private bool GotAllClienNames = true;
        public BlockVolumeBackupService(BackupJobServiceOptions options, IApiRepository apiRepository)
            : base(options, apiRepository) { }
        /// <summary>
        /// Keeps only Available, Faulty and Terminated backups whose TimeCreated lies between
        /// startDate and endDate inclusive, so a backup created exactly at endDate is kept.
        /// </summary>
        protected override async Task<List<VolumeBackup>> GetBackups(string compartmentId, DateTime startDate, DateTime endDate)
        {
            var statusToCollect = new List < VolumeBackup.LifecycleStateEnum?>()
            {
                VolumeBackup.LifecycleStateEnum.Available,
                VolumeBackup.LifecycleStateEnum.Faulty,
                VolumeBackup.LifecycleStateEnum.Terminated
            };

            var volumeBackups = await _apiRepository.ListVolumeBackups(compartmentId);
            // The list holds nullable enums so Contains can compare them with the nullable
            // LifecycleState. A null state, or a null TimeCreated (lifted comparisons give false),
            // excludes the backup.
            return volumeBackups.Where(x => statusToCollect.Contains(x.LifecycleState) && x.TimeCreated >= startDate && x.TimeCreated <= endDate).ToList();
        }
        protected override async Task GetAdditionalBackupInfo(List<VolumeBackup> volumeBackups)
        {
            if (volumeBackups is null)
            {
                return;
            }
            // Zero is mapped to one so at least one call can run at a time; any other value is
            // used as given.
            var maxParallel = _options.MaxParallelCollections == 0 ? 1 : _options.MaxParallelCollections;
            using (SemaphoreSlim semaphore = new SemaphoreSlim(maxParallel))
            {
                var tasks = new List<Task>();

                // Distinct ids mean each volume is fetched once, e.g. ten backups of two volumes
                // start only two tasks. All tasks start at once and queue on the semaphore, which
                // is disposed only after WhenAll completes.
                foreach (var volumeId in volumeBackups.Select(x => x.VolumeId).Distinct().ToList())
                {
                    tasks.Add(GetAdditionalBackupInfo(semaphore, volumeId));
                }

                await Task.WhenAll(tasks);
            }
        }
        /// <summary>
        /// Errors are logged and swallowed, so one failing volume does not fail the batch. Whatever
        /// was cached before the error stays, so its backups are later skipped or dropped depending
        /// on how far this got.
        /// </summary>
        private async Task GetAdditionalBackupInfo(SemaphoreSlim semaphore, string volumeId)
        {
            // Null or empty ids return before waiting, so no slot is taken and none is released.
            if (string.IsNullOrEmpty(volumeId))
            {
                return;
            }

            await semaphore.WaitAsync();

            try
            {
                var volume = await _apiRepository.GetVolume(volumeId);
                _volumes.TryAdd(volume.Id, volume);
                if (!string.IsNullOrEmpty(volume.VolumeGroupId))
                {
                    var volumeGroup = await _apiRepository.GetVolumeGroup(volume.VolumeGroupId);
                    _volumeGroups.TryAdd(volumeGroup.Id, volumeGroup);
                }
                // Only the first assignment is used; with none, no policy is cached and the
                // volume's non-manual backups are later dropped.
                string policyId = (await _apiRepository.GetVolumeBackupPolicyAssetAssignment(volume.Id)).FirstOrDefault()?.PolicyId;

                if (!string.IsNullOrWhiteSpace(policyId))
                {
                    var policy = await _apiRepository.GetVolumeBackupPolicy(policyId);
                    _volumeBackupPolicies.TryAdd(policy.Id, policy);
                    // Stored after the policy itself, so any volume id found here always has its
                    // policy in _volumeBackupPolicies.
                    _policyAssignments.TryAdd(volume.Id, policy.Id);
                }
            }
            catch (Exception ex)
            {
                Utils.LogDomWarn($"Failed to get details for the volumeId: {volumeId}");
                Utils.LogWarn($"{ex.Message}, {ex.InnerException?.Message}");
            }
            finally
            {
                // Released in finally so a failing API call still frees its slot for the queued
                // tasks.
                semaphore.Release();
            }
        }
        /// <summary>
        /// Returns a one-item list, or null to skip the backup when the volume is not cached, when
        /// a non-manual backup has no policy, or when TimeRequestReceived is missing.
        /// </summary>
        protected override List<BackupJob> ParseToSelrifenBackupJob(Compartment compartment, VolumeBackup volumeBackup)
        {
            RetrieveObjects(volumeBackup, out Volume volume, out VolumeGroup volumeGroup, out VolumeBackupPolicy policy);
            if (volumeBackup == null || volume == null)
            {
                Utils.LogDomWarn("Skipping volume backup job. Could not get all the job details.");
                return null;
            }

            // Manual backups are reported without a policy; scheduled and other source types need
            // one and are dropped here without a warning.
            if (volumeBackup.SourceType != VolumeBackup.SourceTypeEnum.Manual && policy == null)
            {
                return null;
            }

            if (volumeBackup.TimeRequestReceived == null)
            {
                Utils.LogDomWarn("Skipping backup job with id {0}: Start date should not be null.", volumeBackup.Id);
                return null;
            }

            // For Scheduled backups the policy is known to be non-null from the check above, so
            // the schedule string can be built from it.
            var clientType = volumeBackup.SourceType switch
            {
                VolumeBackup.SourceTypeEnum.Scheduled => BackupScheduleHelper.GetScheduleString(volumeBackup, policy),
                VolumeBackup.SourceTypeEnum.Manual => "Manual",
                _ => "n/a",
            };

            var policyName = volumeBackup.SourceType switch
            {
                VolumeBackup.SourceTypeEnum.Manual => "n/a",
                _ => policy?.DisplayName ?? "n/a",
            };
            // After the GetBackups filter, Faulty and Terminated count as one error and Available
            // as none.
            int errors = volumeBackup.LifecycleState != VolumeBackup.LifecycleStateEnum.Available ? 1 : 0;
            var jobDuration = GetJobDurationInMs(volumeBackup?.TimeRequestReceived, volumeBackup?.TimeCreated);
            var level = GetBackupLevel(volumeBackup.Type.ToString());
            // The unique size is reported as the backed-up bytes, while the full SizeInMBs is
            // reported as the protected bytes.
            var recordedBytes = GetBytes(volumeBackup.UniqueSizeInMbs, SizeUnit.MB);
            var recordedDate = SelrifenUtils.ToSelrifenDate(volumeBackup.TimeRequestReceived.Value);
            long? recordedExpirationDate = null;
            if (volumeBackup.ExpirationTime != null)
            {
                recordedExpirationDate = SelrifenUtils.ToSelrifenDate(volumeBackup.ExpirationTime.Value);
            }
            
            // Falls back to the backup's own display name when the volume has none.
            var volumeName = string.IsNullOrEmpty(volume.DisplayName) ? volumeBackup.DisplayName : volume.DisplayName;
            var fullClientName = volumeName;
            var clientName = volumeName; 

            // Both names start as the volume name and are passed by reference, so whatever
            // SetClientName assigns is what the job and the tags below use.
            Utils.SetClientName(ref fullClientName, ref clientName, ref GotAllClienNames);

            var backupJob = new BackupJob()
            {
                Key = volumeBackup.Id,
                ClientName = fullClientName,
                TargetName = clientName,
                CanonicalType = "Oracle Cloud",
                ProprietaryType = ProprietaryClientType,
                LevelCode = level.LevelCode,
                LevelName = level.LevelName,
                CanonicalLevel = level.CanonicalName,
                PolicyName = policyName,
                PolicyType = "n/a",
                ScheduleName = clientType,
                QueuedDate = recordedDate,
                StartDate = recordedDate,
                JobDuration = jobDuration,
                ExpirationDate = recordedExpirationDate,
                GroupName = policyName,
                GroupSession = volumeBackup.SourceType != VolumeBackup.SourceTypeEnum.Manual ? volumeGroup?.DisplayName : string.Empty,
                GroupDate = recordedDate,
                GroupDuration = jobDuration,
                ByteCount = recordedBytes,
                BytesBackedUp = recordedBytes,
                BytesProtected = GetBytes(volumeBackup.SizeInMBs, SizeUnit.MB),
                FileCount = -1,
                Description = $"{volumeName} - {volumeBackup.Id}",
                ErrorCount = errors
            };
            CommonPluginHelper.AddJobExtension(ref backupJob, "Backup Type", "Block Volume");
            CommonPluginHelper.AddJobExtension(ref backupJob, "Compartment Name", compartment.Name);
            CommonPluginHelper.AddJobExtension(ref backupJob, "Compartment Id", compartment.Id);
            AddJobStatusMessage(backupJob, volumeBackup.LifecycleState.ToString(), errors);
            // The backup's tags are parsed under the final full client name and added to the
            // shared _tags collection.
            TagManager.AddRange(_tags, TagManager.ParseTags(fullClientName,
                                                               volumeBackup.DefinedTags,
                                                               volumeBackup.SystemTags,
                                                               volumeBackup.FreeformTags, TagResourceOrigin.Client));
            return new List<BackupJob>
            {
                backupJob
            };
        }
        protected override string ProprietaryClientType => "OCI Volume";
        protected override string CannonicalClientType => "Cloud Volume";
        /// <summary>
        /// Chains the lookups volume, then group, then policy id, then policy. Null ids, including
        /// a null backup, are replaced with an empty string because ConcurrentDictionary rejects
        /// null keys, so a missing link does not throw.
        /// </summary>
        private void RetrieveObjects(VolumeBackup volumeBackup, out Volume volume, out VolumeGroup volumeGroup, out VolumeBackupPolicy policy)
        {
            _volumes.TryGetValue(volumeBackup?.VolumeId ?? string.Empty, out volume);
            _volumeGroups.TryGetValue(volume?.VolumeGroupId ?? string.Empty, out volumeGroup);
            _policyAssignments.TryGetValue(volume?.Id ?? string.Empty, out string policyId);
            _volumeBackupPolicies.TryGetValue(policyId ?? string.Empty, out policy);
        }
    }
}
