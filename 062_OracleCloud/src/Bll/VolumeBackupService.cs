/*
 * Collects block volume backups for a compartment and turns each one into a single BackupJob
 * record. GetBackups keeps only backups in the Available, Faulty or Terminated state that were
 * created inside the date window. GetAdditionalBackupInfo then fetches, once per distinct volume,
 * the volume, its volume group and its backup policy into shared concurrent caches.
 * ParseToSelrifenBackupJob reads only from those caches, so it needs the fetch step to have run
 * first; a backup whose volume or policy is not cached is skipped.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Selrifen.ManagedAPI;
using Oci.CoreService.Models;
using OracleCloud.Dal.Common;
using OracleCloud.Common;
using OracleCloud.IoC.Repositories;
using OracleCloud.IoC.Services;

namespace OracleCloud.Bll;

public class VolumeBackupService : BackupJobService<VolumeBackup>, IVolumeBackupService
{
    protected override string ProprietaryClientType => "Volume";

    protected override string CannonicalClientType => "Cloud Volume";

    private readonly ConcurrentDictionary<string, Volume> _volumes = new();
    private readonly ConcurrentDictionary<string, VolumeGroup> _volumeGroups = new();
    /// <summary>
    /// Maps a volume id to its policy id, which is then looked up in _volumeBackupPolicies, so
    /// reaching a policy takes two lookups.
    /// </summary>
    private readonly ConcurrentDictionary<string, string> _policyAssignments = new();
    private readonly ConcurrentDictionary<string, VolumeBackupPolicy> _volumeBackupPolicies = new();

    public VolumeBackupService(BackupJobServiceOptions options, IApiRepository apiRepository) : base(options, apiRepository)
    {
    }

    protected override async Task<List<VolumeBackup>> GetBackups(string compartmentId, DateTime startDate, DateTime endDate)
    {
        var statusToCollect = new List<VolumeBackup.LifecycleStateEnum?> { VolumeBackup.LifecycleStateEnum.Available, VolumeBackup.LifecycleStateEnum.Faulty, VolumeBackup.LifecycleStateEnum.Terminated };
        var volumeBackups = await _apiRepository.ListVolumeBackups(compartmentId);
        // Both date bounds are inclusive, and a backup whose LifecycleState is null is dropped
        // because null is not in the list.
        return volumeBackups.Where(x => statusToCollect.Contains(x.LifecycleState) && x.TimeCreated >= startDate && x.TimeCreated <= endDate).ToList();
    }

    protected override async Task GetAdditionalBackupInfo(List<VolumeBackup> volumeBackups)
    {
        if (volumeBackups == null)
        {
            return;
        }

        // A setting of zero becomes one, so the semaphore always allows at least one fetch at a
        // time.
        var maxParallelCollections = _options.MaxParallelCollections == 0 ? 1 : _options.MaxParallelCollections;
        using var semaphore = new SemaphoreSlim(maxParallelCollections);
        var tasks = new List<Task>();
        // Distinct gives one fetch task per volume, not per backup; for example, ten backups of
        // three volumes start three tasks.
        var volumeIds = volumeBackups.Select(x => x.VolumeId).Distinct().ToList();
        foreach (var volumeId in volumeIds)
        {
            tasks.Add(GetAdditionalBackupInfo(semaphore, volumeId));
        }

        await Task.WhenAll(tasks);
    }

    private async Task GetAdditionalBackupInfo(SemaphoreSlim semaphore, string volumeId)
    {
        if (string.IsNullOrEmpty(volumeId))
        {
            return;
        }

        // The slot is taken only after the empty-id check, so skipped ids never hold up other
        // fetches.
        await semaphore.WaitAsync();
        try
        {
            var volume = await _apiRepository.GetVolume(volumeId);
            // TryAdd keeps the first entry for an id and ignores any later duplicates.
            _volumes.TryAdd(volume.Id, volume);
            if (!string.IsNullOrWhiteSpace(volume.VolumeGroupId))
            {
                var volumeGroup = await _apiRepository.GetVolumeGroup(volume.VolumeGroupId);
                _volumeGroups.TryAdd(volumeGroup.Id, volumeGroup);
            }
            var policyAssignments = await _apiRepository.GetVolumeBackupPolicyAssetAssignment(volume.Id);
            // Only the first assignment is used; with none, no policy is cached and this volume's
            // backups are skipped during parsing.
            var policyId = policyAssignments.FirstOrDefault()?.PolicyId;
            if (!string.IsNullOrWhiteSpace(policyId))
            {
                var volumeBackupPolicy = await _apiRepository.GetVolumeBackupPolicy(policyId);
                _volumeBackupPolicies.TryAdd(volumeBackupPolicy.Id, volumeBackupPolicy);
                // The assignment is stored only after its policy is cached, so a cached policy id
                // always has a cached policy.
                _policyAssignments.TryAdd(volume.Id, volumeBackupPolicy.Id);
            }
        }
        catch (Exception ex)
        {
            // A failed call is logged and not rethrown, so Task.WhenAll still finishes; anything
            // cached before the failure stays, and a volume cached without a policy is later
            // skipped.
            Utils.LogDomWarn($"Failed to get details for the volumeId: {volumeId}");
            Utils.LogWarn($"{ex.Message}, {ex.InnerException?.Message}");
        }
        finally
        {
            // The slot is released in finally so that a failing fetch cannot block the remaining
            // tasks.
            semaphore.Release();
        }
    }

    protected override List<BackupJob> ParseToSelrifenBackupJob(VolumeBackup volumeBackup)
    {
        RetrieveObjects(volumeBackup, out var volume, out var volumeGroup, out var policy);
        // A missing volume group is allowed and gives an empty GroupSession.
        if (volumeBackup == null || volume == null || policy == null)
        {
            Utils.LogDomWarn($"Skipping volume backup job. Could not get all the job details.");
            return null;
        }

        // Scheduled backups get a schedule string built from the policy, manual ones get "Manual",
        // and any other source type gets "n/a".
        var schedule = volumeBackup.SourceType == VolumeBackup.SourceTypeEnum.Scheduled ? BackupScheduleHelper.GetScheduleString(volumeBackup, policy) :
            volumeBackup.SourceType == VolumeBackup.SourceTypeEnum.Manual ? "Manual" : "n/a";
        var policyName = volumeBackup.SourceType == VolumeBackup.SourceTypeEnum.Manual ? "n/a" : policy?.DisplayName ?? "n/a";
        // Faulty and Terminated backups each count as one error, and Available counts as none.
        var errorCount = volumeBackup.LifecycleState != VolumeBackup.LifecycleStateEnum.Available ? 1 : 0;
        var jobDuration = GetJobDurationInMs(volumeBackup.TimeRequestReceived, volumeBackup.TimeCreated);
        var dataLevel = GetBackupLevel(volumeBackup.Type.ToString());
        // ByteCount and BytesBackedUp use the unique size, while BytesProtected uses the full
        // volume size.
        var bytes = GetBytes(volumeBackup.UniqueSizeInMbs, SizeUnit.MB);
        if (!volumeBackup.TimeRequestReceived.HasValue)
        {
            Utils.LogDomWarn("Skipping backup job with id {0}: Start date should not be null.", volumeBackup.Id);
            return null;
        }

        var queuedDate = volumeBackup.TimeRequestReceived.Value.ToSelrifenDate();
        // A backup with no expiration time gets a null ExpirationDate.
        var endDate = volumeBackup.ExpirationTime?.ToSelrifenDate();

        var backupJob = new BackupJob
        {
            Key = volumeBackup.Id,
            ClientName = volume.DisplayName,
            TargetName = volume.DisplayName,
            CanonicalType = "Oracle Cloud",
            ProprietaryType = ProprietaryClientType,
            LevelCode = dataLevel.LevelCode,
            LevelName = dataLevel.LevelName,
            CanonicalLevel = dataLevel.CanonicalName,
            PolicyName = policyName,
            PolicyType = "n/a",
            ScheduleName = schedule,
            QueuedDate = queuedDate,
            StartDate = queuedDate,
            JobDuration = jobDuration,
            ExpirationDate = endDate,
            GroupName = policyName,
            GroupSession = volumeGroup?.DisplayName ?? string.Empty,
            GroupDate = queuedDate,
            GroupDuration = jobDuration,
            ByteCount = bytes,
            BytesBackedUp = bytes,
            BytesProtected = GetBytes(volumeBackup.SizeInMBs, SizeUnit.MB),
            FileCount = -1,
            Description = volumeBackup.Id,
            ErrorCount = errorCount,
        };
        AddJobStatusMessage(backupJob, volumeBackup.LifecycleState.ToString(), errorCount);
        // Tags build up in the shared _tags list across every parsed backup and are attributed to
        // the volume's display name.
        _tags.AddRange(TagManager.ParseTags(backupJob.ClientName, volumeBackup.DefinedTags, volumeBackup.SystemTags, volumeBackup.FreeformTags, TagResourceOrigin.Client));
        return [backupJob];
    }

    private void RetrieveObjects(VolumeBackup volumeBackup, out Volume volume, out VolumeGroup volumeGroup, out VolumeBackupPolicy policy)
    {
        // An empty-string key stands in for a null id because ConcurrentDictionary throws on null
        // keys; any lookup that misses leaves its out value null.
        _volumes.TryGetValue(volumeBackup?.VolumeId ?? string.Empty, out volume);
        _volumeGroups.TryGetValue(volume?.VolumeGroupId ?? string.Empty, out volumeGroup);
        _policyAssignments.TryGetValue(volume?.Id ?? string.Empty, out var policyId);
        _volumeBackupPolicies.TryGetValue(policyId ?? string.Empty, out policy);
    }
}
