/*
 * Follows the same collect, cache and parse flow as the block volume collector, but for boot
 * volumes. Sizes are read in GB, and a missing expiration time is reported as -1. A boot volume
 * returned as null is logged and not cached. RetrieveObjects also picks the policy schedule that
 * matches the backup's type.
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
    /// <summary>
    /// Collects boot volume backups for a compartment and turns each into one report job. The
    /// dictionaries below are filled in parallel by GetAdditionalBackupInfo and read afterwards by
    /// ParseToSelrifenBackupJob, so a volume missing from them makes its backups be skipped.
    /// </summary>
    public class BootVolumeBackupService : BackupJobService<BootVolumeBackup>, IBootVolumeBackupService
    {
        /// <summary>
        /// Caches keyed by OCI id. TryAdd keeps the first value per key, so repeated fetches of a
        /// shared volume group or policy store it only once.
        /// </summary>
        private readonly ConcurrentDictionary<string, BootVolume> _bootVolumes = new ConcurrentDictionary<string, BootVolume>();
        private readonly ConcurrentDictionary<string, VolumeGroup> _volumeGroups = new ConcurrentDictionary<string, VolumeGroup>();
        /// <summary>
        /// Maps a boot volume id to the id of its first assigned backup policy, written only after
        /// that policy is cached.
        /// </summary>
        private readonly ConcurrentDictionary<string, string> _policyAssignments = new ConcurrentDictionary<string, string>();
        private readonly ConcurrentDictionary<string, VolumeBackupPolicy> _volumeBackupPolicies = new ConcurrentDictionary<string, VolumeBackupPolicy>();
        /// <summary>
        /// Shared by reference with Utils.SetClientName across every job this instance parses, so a
        /// value set for one job persists for the next.
        /// </summary>
        private bool GotAllClienNames = true;
        public BootVolumeBackupService(BackupJobServiceOptions options, IApiRepository apiRepository)
            : base(options, apiRepository) { }
        /// <summary>
        /// Only Available, Faulty and Terminated backups pass, and the TimeCreated window is
        /// inclusive at both ends. A null state or null TimeCreated never matches.
        /// </summary>
        protected override async Task<List<BootVolumeBackup>> GetBackups(string compartmentId, DateTime startDate, DateTime endDate)
        {
            var statusToCollect = new List < BootVolumeBackup.LifecycleStateEnum?>()
            {
                BootVolumeBackup.LifecycleStateEnum.Available,
                BootVolumeBackup.LifecycleStateEnum.Faulty,
                BootVolumeBackup.LifecycleStateEnum.Terminated
            };

            var volumeBackups = await _apiRepository.ListBootVolumeBackups(compartmentId);
            return volumeBackups.Where(x => statusToCollect.Contains(x.LifecycleState) && x.TimeCreated >= startDate && x.TimeCreated <= endDate).ToList();
        }
        protected override async Task GetAdditionalBackupInfo(List<BootVolumeBackup> backups)
        {
            if (backups is null)
            {
                return;
            }
            // A MaxParallelCollections of zero means one call at a time; a value of 4 lets four
            // boot volumes be fetched at once while the rest wait.
            var maxParallel = _options.MaxParallelCollections == 0 ? 1 : _options.MaxParallelCollections;
            using (SemaphoreSlim semaphore = new SemaphoreSlim(maxParallel))
            {
                var tasks = new List<Task>();

                // One task per distinct boot volume id, so a volume with many backups is fetched
                // once. The using block keeps the semaphore alive until WhenAll completes.
                foreach (var bootVolumeId in backups.Select(x => x.BootVolumeId).Distinct().ToList())
                {
                    tasks.Add(GetAdditionalBackupInfo(bootVolumeId, semaphore));
                }

                await Task.WhenAll(tasks);
            }
        }
        /// <summary>
        /// Yields a one-item list, or null to skip the backup when its boot volume is not cached, a
        /// non-manual backup has no policy, or the request time is missing.
        /// </summary>
        protected override List<BackupJob> ParseToSelrifenBackupJob(Compartment compartment, BootVolumeBackup volumeBackup)
        {
            RetrieveObjects(volumeBackup, out BootVolume volume, out VolumeGroup volumeGroup, out VolumeBackupPolicy policy, out VolumeBackupSchedule schedule);
            if (volumeBackup == null || volume == null)
            {
                Utils.LogDomWarn("Skipping boot volume backup job. Could not get all the job details.");
                return null;
            }
            // Non-manual backups need a cached policy and are dropped silently without one; manual
            // backups continue without it.
            if (volumeBackup.SourceType != BootVolumeBackup.SourceTypeEnum.Manual && policy == null)
            {
                return null;
            }

            if (volumeBackup.TimeRequestReceived == null)
            {
                Utils.LogDomWarn("Skipping backup job with id {0}: Start date should not be null.", volumeBackup.Id);
                return null;
            }

            // Scheduled backups get their schedule name from the policy, which the check above
            // guarantees is present.
            var clientType = volumeBackup.SourceType switch
            {
                BootVolumeBackup.SourceTypeEnum.Scheduled => BackupScheduleHelper.GetScheduleString(volumeBackup, policy),
                BootVolumeBackup.SourceTypeEnum.Manual => "Manual",
                _ => "n/a",
            };

            var policyName = volumeBackup.SourceType switch
            {
                BootVolumeBackup.SourceTypeEnum.Manual => "n/a",
                _ => policy?.DisplayName ?? "n/a",
            };
            // After GetBackups filtering, Faulty and Terminated give one error and Available gives
            // none.
            int errors = volumeBackup.LifecycleState != BootVolumeBackup.LifecycleStateEnum.Available ? 1 : 0;
            var jobDuration = GetJobDurationInMs(volumeBackup?.TimeRequestReceived, volumeBackup?.TimeCreated);
            var level = GetBackupLevel(volumeBackup.Type.ToString());
            // Boot volume backups expose sizes in GB. The unique size is reported as backed up and
            // SizeInGBs below as protected.
            var recordedBytes = GetBytes(volumeBackup.UniqueSizeInGBs, SizeUnit.GB);
            var recordedDate = SelrifenUtils.ToSelrifenDate(volumeBackup.TimeRequestReceived.Value);
            // Starts at -1, which is the value the job carries when the backup has no expiration
            // time.
            long? recordedExpirationDate = -1;
            if (volumeBackup.ExpirationTime != null)
            {
                recordedExpirationDate = SelrifenUtils.ToSelrifenDate(volumeBackup.ExpirationTime.Value);
            }
            
            // Uses the backup's display name when the boot volume's is empty.
            var volumeName = string.IsNullOrEmpty(volume.DisplayName) ? volumeBackup.DisplayName : volume.DisplayName;
            var fullClientName = volumeName;
            var clientName = volumeName; 

            // SetClientName may rewrite both names through ref; the resulting full name becomes
            // the client name and the tag owner.
            Utils.SetClientName(ref fullClientName, ref clientName, ref GotAllClienNames);

            // Queued, start and group dates all use the request time. GroupSession is empty for
            // manual backups, and otherwise the volume group name, or null when no group is
            // cached.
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
                GroupSession = volumeBackup.SourceType != BootVolumeBackup.SourceTypeEnum.Manual ? volumeGroup?.DisplayName : string.Empty,
                GroupDate = recordedDate,
                GroupDuration = jobDuration,
                ByteCount = recordedBytes,
                BytesBackedUp = recordedBytes,
                BytesProtected = GetBytes(volumeBackup.SizeInGBs, SizeUnit.GB),
                FileCount = -1,
                Description = $"{volumeName} - {volumeBackup.Id}",
                ErrorCount = errors
            };
            CommonPluginHelper.AddJobExtension(ref backupJob, "Backup Type", "Boot Volume");
            CommonPluginHelper.AddJobExtension(ref backupJob, "Compartment Name", compartment.Name);
            CommonPluginHelper.AddJobExtension(ref backupJob, "Compartment Id", compartment.Id);
            // The lifecycle state text and the error count feed the job's status message.
            AddJobStatusMessage(backupJob, volumeBackup.LifecycleState.ToString(), errors);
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
        /// Caches one boot volume, its volume group and its first policy. Errors are logged and
        /// swallowed so the batch continues, and whatever was cached before the error stays.
        /// </summary>
        private async Task GetAdditionalBackupInfo(string bootVolumeId, SemaphoreSlim semaphore)
        {
            // Empty ids return before the semaphore is taken, so no release is owed.
            if (string.IsNullOrEmpty(bootVolumeId))
            {
                return;
            }

            await semaphore?.WaitAsync();

            try
            {
                var bootVolume = await _apiRepository.GetBootVolume(bootVolumeId);

                // A null boot volume is logged and left uncached, so its backups are later
                // skipped. The finally block still releases the slot on this return.
                if (bootVolume is null)
                {
                    Utils.LogDomWarn($"Failed to get the BootVolume with Id: {bootVolumeId}");
                    return;
                }
                _bootVolumes.TryAdd(bootVolume.Id, bootVolume);

                // The volume group is fetched only when the boot volume names one.
                if (bootVolume.VolumeGroupId != null)
                {
                    var volumeGroup = await _apiRepository.GetVolumeGroup(bootVolume.VolumeGroupId);
                    _volumeGroups.TryAdd(volumeGroup.Id, volumeGroup);
                }
                // The null-conditional after the await tolerates a null assignment list. With no
                // assignment, policyId stays null and no policy is cached.
                string policyId = (await _apiRepository.GetVolumeBackupPolicyAssetAssignment(bootVolume.Id))?.FirstOrDefault()?.PolicyId;

                if (!string.IsNullOrWhiteSpace(policyId))
                {
                    var policy = await _apiRepository.GetVolumeBackupPolicy(policyId);
                    _volumeBackupPolicies.TryAdd(policy.Id, policy);
                    // Stored last, so an id found in _policyAssignments always has its policy in
                    // _volumeBackupPolicies.
                    _policyAssignments.TryAdd(bootVolume.Id, policy.Id);
                }
            }
            catch (Exception ex)
            {
                Utils.LogDomWarn($"Failed to get details for the bootVolumeId: {bootVolumeId}");
                Utils.LogWarn($"{ex.Message}, {ex.InnerException?.Message}");
            }
            finally
            {
                // Released in finally, covering both the early return and caught exceptions, so
                // each wait above is matched by one release.
                semaphore?.Release();
            }
        }
        /// <summary>
        /// Chains the lookups boot volume, then group, then policy id, then policy. Null ids are
        /// replaced with an empty string because ConcurrentDictionary rejects null keys, so a
        /// missing link does not throw.
        /// </summary>
        private void RetrieveObjects(BootVolumeBackup volumeBackup, out BootVolume volume, out VolumeGroup volumeGroup, out VolumeBackupPolicy policy, out VolumeBackupSchedule schedule)
        {
            _bootVolumes.TryGetValue(volumeBackup?.BootVolumeId ?? string.Empty, out volume);
            _volumeGroups.TryGetValue(volume?.VolumeGroupId ?? string.Empty, out volumeGroup);
            _policyAssignments.TryGetValue(volume?.Id ?? string.Empty, out string policyId);
            _volumeBackupPolicies.TryGetValue(policyId ?? string.Empty, out policy);
            // Takes the first schedule whose backup type text equals the backup's type text. For a
            // policy with full and incremental schedules, an incremental backup gets the
            // incremental one. The result is null with no policy or no match.
            schedule = policy?.Schedules?.Where(x => x.BackupType?.ToString() == volumeBackup?.Type?.ToString()).FirstOrDefault();
        }
    }
}
