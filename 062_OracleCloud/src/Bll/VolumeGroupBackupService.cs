/*
 * Gathers Oracle Cloud volume group backups for each compartment and turns them into backup job
 * records, one per member volume backup where possible. GetBackups lists group backups together
 * with block and boot volumes and their backups, and caches the volume and backup lists per
 * compartment. The public GetAdditionalBackupInfo then fetches each distinct volume group and its
 * backup policy in parallel into the group, assignment and policy dictionaries.
 * ParseToSelrifenBackupJob reads only these caches, so both steps must already have run for a
 * backup's compartment and volume group.
 */
using Selrifen.ManagedAPI;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OracleCloud.Common;
using Oci.CoreService.Models;
using OracleCloud.Dal;
using OracleCloud.Dal.Common;
using OracleCloud.IoC.Repositories;
using OracleCloud.IoC.Services;

namespace OracleCloud.Bll
{
    public class VolumeGroupBackupService : BackupJobService<VolumeGroupBackup>, IVolumeGroupBackupService
    {
        /// <summary>
        /// Reported as the proprietary client type on every job this service maps.
        /// </summary>
        protected override string ProprietaryClientType => "OCI Volume";
        protected override string CannonicalClientType => "Cloud Volume";

        /// <summary>
        /// Volume groups keyed by volume group id, filled by the parallel detail fetch.
        /// </summary>
        private readonly ConcurrentDictionary<string, VolumeGroup> _volumeGroups = new ConcurrentDictionary<string, VolumeGroup>();
        /// <summary>
        /// Maps a volume group id to the id of the first backup policy assigned to it.
        /// </summary>
        private readonly ConcurrentDictionary<string, string> _policyAssignments = new ConcurrentDictionary<string, string>();
        /// <summary>
        /// Backup policies keyed by policy id, so groups that share a policy store it once.
        /// </summary>
        private readonly ConcurrentDictionary<string, VolumeBackupPolicy> _volumeBackupPolicies = new ConcurrentDictionary<string, VolumeBackupPolicy>();
        /// <summary>
        /// Block and boot volumes keyed by compartment id, used to give member backups their
        /// volume's name.
        /// </summary>
        private readonly ConcurrentDictionary<string, TotalVolumes> _volumes = new ConcurrentDictionary<string, TotalVolumes>();
        /// <summary>
        /// Block and boot volume backups keyed by compartment id, used to resolve a group backup's
        /// member backup ids.
        /// </summary>
        private readonly ConcurrentDictionary<string, TotalVolumeBackups> _volumeBackups = new ConcurrentDictionary<string, TotalVolumeBackups>();

        /// <summary>
        /// Shared by every job this instance maps, and passed by reference so SetClientName can
        /// update it across calls.
        /// </summary>
        private bool GotAllClienNames = true;

        public VolumeGroupBackupService(BackupJobServiceOptions options, IApiRepository apiRepository)
           : base(options, apiRepository)
        { }

        /// <summary>
        /// Makes five API calls in sequence, caches their side results and returns the group
        /// backups in range.
        /// </summary>
        protected override async Task<List<VolumeGroupBackup>> GetBackups(string compartmentId, DateTime startDate, DateTime endDate) 
        {
            var statusToCollect = new List<VolumeGroupBackup.LifecycleStateEnum?>()
            {
                VolumeGroupBackup.LifecycleStateEnum.Available,
                VolumeGroupBackup.LifecycleStateEnum.Faulty,
                VolumeGroupBackup.LifecycleStateEnum.Terminated
            };

            var results = await _apiRepository.ListVolumeGroupBackups(compartmentId);
            var volumeBackups = await _apiRepository.ListVolumeBackups(compartmentId);
            var bootVolumeBackups = await _apiRepository.ListBootVolumeBackups(compartmentId);
            var volumes = await _apiRepository.ListVolumes(compartmentId);
            var bootVolumes = await _apiRepository.ListBootVolumes(compartmentId);

            // Only the first listing for a compartment is kept; later calls fetch again but
            // discard the result.
            if (!_volumes.ContainsKey(compartmentId))
            {
                _volumes.TryAdd(compartmentId, new TotalVolumes
                {
                    BlockVolumes = volumes,
                    BootVolumes = bootVolumes
                });
            }

            if (!_volumeBackups.ContainsKey(compartmentId))
            {
                _volumeBackups.TryAdd(compartmentId, new TotalVolumeBackups
                {
                    BlockVolumeBackups = volumeBackups,
                    BootVolumeBackups = bootVolumeBackups
                });
            }

            // Keeps Available, Faulty and Terminated backups whose creation time falls inside the
            // window, with both ends inclusive.
            return results.Where(x => statusToCollect.Contains(x.LifecycleState) && 
                x.TimeCreated >= startDate && 
                x.TimeCreated <= endDate).ToList();
        }

        /// <summary>
        /// Fills the group, assignment and policy caches, with one task per distinct volume group.
        /// </summary>
        protected override async Task GetAdditionalBackupInfo(List<VolumeGroupBackup> backups)
        {
            if (backups == null)
                return;

            // A configured limit of 0 becomes 1, so fetches then run one at a time; a limit of 4
            // allows four at once.
            using (var semaphore = new SemaphoreSlim(_options.MaxParallelCollections == 0? 1: _options.MaxParallelCollections))
            {
                var tasks = new List<Task>();

                // Null or blank group ids are dropped, so backups without a group lead to no
                // fetch.
                var distinctVolumeGroupIds = backups.Select(x => x.VolumeGroupId).Distinct().Where(x => !string.IsNullOrWhiteSpace(x)).ToList();

                foreach (var volumeGroupId in distinctVolumeGroupIds)
                {
                    tasks.Add(GetAdditionalBackupInfo(semaphore, volumeGroupId));
                }

                await Task.WhenAll(tasks);
            }
        }

        /// <summary>
        /// Builds one job for each member volume backup id that can be found among the
        /// compartment's cached block or boot backups.
        /// </summary>
        private List<BackupJob> ParseVolumenBackups(Oci.IdentityService.Models.Compartment compartment, VolumeGroupBackup volumeGroupBackup) 
        {
            var backupJobs = new List<BackupJob>();

            if (volumeGroupBackup.VolumeBackupIds != null && volumeGroupBackup.VolumeBackupIds.Count > 0)
            {
                foreach (var volumeBackupId in volumeGroupBackup.VolumeBackupIds)
                {
                    // The indexer throws KeyNotFoundException if GetBackups has not cached this
                    // compartment.
                    var resources = _volumeBackups[volumeGroupBackup.CompartmentId];
                    var volumes = _volumes[volumeGroupBackup.CompartmentId];

                    VolumeBackup volumenBackup = resources?.BlockVolumeBackups?.Where(vb => vb.Id == volumeBackupId)?.FirstOrDefault();
                    string volumeName = string.Empty;

                    // An id not among the block backups is looked up among the boot backups, and
                    // skipped if it is in neither.
                    if (volumenBackup == null) 
                    {
                        var bootBackup = resources?.BootVolumeBackups?.Where(bvb => bvb.Id == volumeBackupId)?.FirstOrDefault();

                        if (bootBackup == null)
                        {
                            Utils.LogInfo("ParseVolumenBackups>> Could not find volume backup with id {0} related to volume group backup with id {1}. Skipping it.", volumeBackupId, volumeGroupBackup.Id);
                            continue;
                        }

                        // Converts gigabytes to megabytes, for example 50 GB becomes 51200 MB; a
                        // missing size becomes 0.
                        var sizeInMBs = bootBackup.SizeInGBs == null ? 0 : bootBackup.SizeInGBs * 1024;
                        var uniqueSizeInMbs = bootBackup.UniqueSizeInGBs == null ? 0 : bootBackup.UniqueSizeInGBs * 1024;

                        // Copies the boot backup into a VolumeBackup so both kinds go through the
                        // same mapper; the enum fields are cast by their numeric values.
                        volumenBackup = new VolumeBackup
                        {
                            Id = bootBackup.Id,
                            DisplayName = bootBackup.DisplayName,
                            TimeRequestReceived = bootBackup.TimeRequestReceived,
                            TimeCreated = bootBackup.TimeCreated,
                            Type = (VolumeBackup.TypeEnum)bootBackup.Type.Value,
                            UniqueSizeInMbs = uniqueSizeInMbs,
                            SizeInMBs = sizeInMBs,
                            ExpirationTime = bootBackup.ExpirationTime,
                            DefinedTags = bootBackup.DefinedTags,
                            FreeformTags = bootBackup.FreeformTags,
                            LifecycleState = (VolumeBackup.LifecycleStateEnum)bootBackup.LifecycleState.Value,
                            VolumeId = bootBackup.BootVolumeId
                        };

                        volumeName = volumes.BootVolumes.Where(v => v.Id == volumenBackup.VolumeId)?.FirstOrDefault()?.DisplayName;
                    }
                    else 
                    {
                        volumeName = volumes.BlockVolumes.Where(v => v.Id == volumenBackup.VolumeId)?.FirstOrDefault()?.DisplayName;
                    }

                    // The backup's name is replaced by its volume's name when that volume is
                    // cached, so the client name reflects the volume.
                    if (!string.IsNullOrWhiteSpace(volumeName))
                    {
                        volumenBackup.DisplayName = volumeName;
                    }

                    // Looks up the group and policy for each member, which gives the same result
                    // on each pass.
                    RetrieveObjects(volumeGroupBackup, out var volumeGroup, out var policy, out var schedule);

                    backupJobs.Add(MapVolumeBackupToBackupJob(compartment, volumeGroupBackup, volumenBackup, volumeGroup, policy));
                }
            }

            return backupJobs;
        }

        /// <summary>
        /// A display name containing "boot" in any case wins over the group flag; for example,
        /// "Web-Boot" gives "Boot Volume" even for a whole-group job.
        /// </summary>
        private string GetBackupType(string displayName, bool isVolumeGroupOnly) 
        {
            if (displayName.ToLower().Contains("boot"))
            {
                return "Boot Volume";
            }
            else if (isVolumeGroupOnly)
            {
                return "Volume Group";
            }
            else
            {
                return "Block Volume";
            }
        }

        /// <summary>
        /// Returns null if the backup has no request time; otherwise it builds the job, adds
        /// extensions and a status message, and collects tags.
        /// </summary>
        private BackupJob MapVolumeBackupToBackupJob(Oci.IdentityService.Models.Compartment compartment, VolumeGroupBackup volumeGroupBackup, VolumeBackup volumeBackup, VolumeGroup volumeGroup, VolumeBackupPolicy policy, bool isVolumeGroupOnly = false)
        {
            // Scheduled backups get a string built from the policy, manual ones get "Manual", and
            // any other source gets "n/a".
            var scheduleString = volumeGroupBackup.SourceType == VolumeGroupBackup.SourceTypeEnum.Scheduled ? BackupScheduleHelper.GetScheduleString(volumeGroupBackup, policy) :
                    volumeGroupBackup.SourceType == VolumeGroupBackup.SourceTypeEnum.Manual ? "Manual" : "n/a";

            var policyName = volumeGroupBackup.SourceType == VolumeGroupBackup.SourceTypeEnum.Manual ? "n/a" : policy?.DisplayName ?? "n/a";

            // Only Available counts as success; Faulty and Terminated give 1, which is used as the
            // error count.
            var status = volumeGroupBackup.LifecycleState == VolumeGroupBackup.LifecycleStateEnum.Available ? 0 : 1;

            var jobDuration = GetJobDurationInMs(volumeBackup?.TimeRequestReceived, volumeBackup?.TimeCreated);

            var level = GetBackupLevel(volumeBackup.Type.ToString());

            // Unique size fills the byte and backed-up counts, while full size fills the protected
            // bytes.
            var byteCount = GetBytes(volumeBackup.UniqueSizeInMbs, SizeUnit.MB);

            if (!volumeBackup.TimeRequestReceived.HasValue)
            {
                Utils.LogDomWarn("Skipping backup job with id {0}: Start date should not be null.", volumeBackup.Id);
                return null;
            }

            // The request time is used as the queued, start and group date alike.
            long queuedDate = SelrifenUtils.ToSelrifenDate(volumeBackup.TimeRequestReceived.Value);
            // Stays -1 when the backup has no expiration time.
            long expiratioTime = -1;

            if (volumeBackup.ExpirationTime.HasValue)
            {
                expiratioTime = SelrifenUtils.ToSelrifenDate(volumeBackup.ExpirationTime.Value);
            }

            var clientName = volumeBackup.DisplayName;
            var targetName = volumeBackup.DisplayName;

            // Both names start as the display name, which may already be the volume name; the
            // helper may adjust them.
            Utils.SetClientName(ref clientName, ref targetName, ref GotAllClienNames);

            var backupType = GetBackupType(volumeBackup.DisplayName, isVolumeGroupOnly);

            var backupJob = new BackupJob
            {
                Key = volumeBackup.Id,
                ClientName = clientName,
                TargetName = targetName,
                CanonicalType = "Oracle Cloud",
                ProprietaryType = ProprietaryClientType,
                LevelCode = level.LevelCode,
                LevelName = level.LevelName,
                CanonicalLevel = level.CanonicalName,
                PolicyName = policyName,
                PolicyType = "n/a",
                ScheduleName = scheduleString,
                QueuedDate = queuedDate,
                StartDate = queuedDate,
                JobDuration = jobDuration,
                ExpirationDate = expiratioTime,
                GroupName = volumeGroup?.DisplayName,
                GroupSession = volumeGroupBackup?.Id,
                GroupDate = queuedDate,
                GroupDuration = jobDuration,
                ByteCount = byteCount,
                BytesBackedUp = byteCount,
                BytesProtected = GetBytes(volumeBackup.SizeInMBs, SizeUnit.MB),
                FileCount = -1,
                Description = $"{volumeBackup.DisplayName} - {volumeBackup.Id}",
                ErrorCount = status,
            };

            CommonPluginHelper.AddJobExtension(ref backupJob, "Backup Type", backupType);
            CommonPluginHelper.AddJobExtension(ref backupJob, "Compartment Name", compartment.Name);
            CommonPluginHelper.AddJobExtension(ref backupJob, "Compartment Id", compartment.Id);

            AddJobStatusMessage(backupJob, volumeBackup.LifecycleState.ToString(), status);

            // Tags parsed for this client are merged into the service's shared tag collection.
            var tgs = TagManager.ParseTags(clientName, volumeBackup.DefinedTags, null, volumeBackup.FreeformTags, TagResourceOrigin.Client);
            TagManager.AddRange(_tags, tgs);

            return backupJob;
        }

        /// <summary>
        /// Emits member-level jobs when any can be resolved; otherwise it emits one job describing
        /// the whole group backup.
        /// </summary>
        protected override List<BackupJob> ParseToSelrifenBackupJob(Oci.IdentityService.Models.Compartment compartment, VolumeGroupBackup volumeGroupBackup)
        {
            RetrieveObjects(volumeGroupBackup, out var volumeGroup, out var policy, out var schedule);

            // Without a cached volume group the backup is skipped, for example when its detail
            // fetch failed.
            if (volumeGroupBackup == null || volumeGroup == null)
            {
                Utils.LogDomWarn("Skipping volume group backup job. Could not get all the job details.");
                return null;
            }

            if (volumeGroupBackup.VolumeBackupIds != null && volumeGroupBackup.VolumeBackupIds.Count > 0)
            {
                var jobs = ParseVolumenBackups(compartment, volumeGroupBackup);

                // An empty result, such as when no member backup id matched, falls through to the
                // group-level job.
                if (jobs != null && jobs.Count > 0)
                {
                    return jobs;
                }
            }

            var volumeBackup = new VolumeBackup
            {
                Id = volumeGroupBackup.Id ?? string.Empty,
                DisplayName = volumeGroup.DisplayName,
                TimeRequestReceived = volumeGroupBackup.TimeRequestReceived,
                TimeCreated = volumeGroupBackup.TimeCreated,
                Type = (VolumeBackup.TypeEnum)volumeGroupBackup.Type.Value,
                UniqueSizeInMbs = volumeGroupBackup.UniqueSizeInMbs,
                SizeInMBs = volumeGroupBackup.SizeInMBs,
                ExpirationTime = volumeGroupBackup.ExpirationTime,
                DefinedTags = volumeGroupBackup.DefinedTags,
                FreeformTags = volumeGroupBackup.FreeformTags,
                LifecycleState = (VolumeBackup.LifecycleStateEnum)volumeGroupBackup.LifecycleState.Value
            };

            return new List<BackupJob>() { MapVolumeBackupToBackupJob(compartment, volumeGroupBackup, volumeBackup, volumeGroup, policy, true) };
        }

        /// <summary>
        /// Holds one semaphore slot while fetching a group, its first policy assignment and that
        /// policy.
        /// </summary>
        private async Task GetAdditionalBackupInfo(SemaphoreSlim semaphore, string volumeGroupId) 
        {
            if (string.IsNullOrEmpty(volumeGroupId))
                return;

            await semaphore.WaitAsync();

            try
            {
                var volumeGroup = await _apiRepository.GetVolumeGroup(volumeGroupId);

                // TryAdd keeps the first entry if the same group id is already present.
                _volumeGroups.TryAdd(volumeGroup.Id, volumeGroup);

                var assignment = await _apiRepository.GetVolumeBackupPolicyAssetAssignment(volumeGroup.Id);

                // Only the first assignment's policy is used; with no assignment the group is
                // cached without a policy.
                var policyId = assignment?.FirstOrDefault()?.PolicyId;

                if (!string.IsNullOrWhiteSpace(policyId))
                {
                    var policy = await _apiRepository.GetVolumeBackupPolicy(policyId);

                    _volumeBackupPolicies.TryAdd(policy.Id, policy);

                    _policyAssignments.TryAdd(volumeGroup.Id, policy.Id);
                }
            }
            catch(Exception e) 
            {
                Utils.LogDomWarn("Failed to get details for the volumeGroupId: " + volumeGroupId);
                Utils.LogWarn($"{e.Message}, {e.InnerException?.Message}");

            }
            finally
            {
                // Released in finally so a failed fetch does not block the waiting tasks.
                semaphore.Release();
            }
        }

        /// <summary>
        /// Follows the chain from backup to group to policy id to policy, giving null outputs
        /// wherever a link is missing.
        /// </summary>
        private void RetrieveObjects(VolumeGroupBackup volumeGroupBackup, out VolumeGroup volumeGroup, out VolumeBackupPolicy policy, out VolumeBackupSchedule schedule) 
        {
            // Null ids are replaced because ConcurrentDictionary throws ArgumentNullException on a
            // null key.
            _volumeGroups.TryGetValue(volumeGroupBackup?.VolumeGroupId ?? string.Empty, out volumeGroup);

            _policyAssignments.TryGetValue(volumeGroup?.Id ?? string.Empty, out var policyId);

            _volumeBackupPolicies.TryGetValue(policyId ?? string.Empty, out policy);

            // Picks the first policy schedule whose backup type name matches the group backup's
            // type name.
            schedule = policy?.Schedules?.Where(x => x.BackupType?.ToString() == volumeGroupBackup?.Type?.ToString())?.FirstOrDefault();
        }

        /// <summary>
        /// Holds a compartment's block and boot volume lists side by side.
        /// </summary>
        private class TotalVolumes 
        {
            public List<Oci.CoreService.Models.Volume> BlockVolumes { get; set; }

            public List<Oci.CoreService.Models.BootVolume> BootVolumes { get; set; }
        }

        /// <summary>
        /// Holds a compartment's block and boot volume backup lists side by side.
        /// </summary>
        private class TotalVolumeBackups 
        {
            public List<Oci.CoreService.Models.VolumeBackup> BlockVolumeBackups { get; set; }

            public List<Oci.CoreService.Models.BootVolumeBackup> BootVolumeBackups { get; set; }
        }
    }
}
