/*
 * Builds AWS Backup lookup state and turns EBS snapshots into Selrifen job records.
 * BuildVaultsByArn walks every region from GetRegionsEndpoint and returns a case-insensitive map
 * of vaults by ARN. BuildRecoveryPointsForRegion reads the shared _vaultsByArn field, so it only
 * sees vaults already placed there, and refills _recoveryPointsByArn and
 * _recoveryPointsBySnapshotId for one region within a time window around StartTime and EndTime.
 * The two EBS collectors share one naming chain: description regexes, the
 * aws:backup:source-resource tag, then _volIdToVolData and _instanceIdToName, to set client,
 * target and group. The in-progress variant stores into _inProgressBackupJobs, the completed one
 * into _backupJobs with events, and both mark matching _clients entries as protected.
 */
using Amazon;
using Amazon.Backup;
using Amazon.Backup.Model;
using Amazon.EC2;
using Amazon.EC2.Model;
using AwsNative.Utils;
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;


namespace AwsNative
{
    internal partial class BackupDataCollector
    {
        /// <summary>
        /// Enumerates all AWS Backup Vaults across every region of interest and indexes them by
        /// ARN. Vaults are needed to resolve the encryption key used for each recovery point / copy job.
        /// </summary>
        /// <remarks>
        /// The caller <see cref="Amazon.Runtime.AWSCredentials"/> are passed into each
        /// <see cref="AmazonBackupClient"/> when supplied; otherwise the default credentials are used.
        /// </remarks>
        public Dictionary<string, BackupVaultListMember> BuildVaultsByArn(Amazon.Runtime.AWSCredentials credentials)
        {
            // The OrdinalIgnoreCase comparer makes later ARN lookups case-insensitive, and ARNs
            // that differ only in case collapse into one entry.
            var vaultsByArn = new Dictionary<string, BackupVaultListMember>(StringComparer.OrdinalIgnoreCase);

            Logger.LogDebug($"Begin BuildVaultsByArn");
            // Each region has its own try block, so a failing region (for example a refused or
            // unreachable endpoint) only loses its own vaults and the loop moves on; the failure
            // is logged at debug level only.
            foreach (var region in GetRegionsEndpoint())
            {
                try
                {
                    Logger.LogDomInfo("Vaults in Region {0}", region.DisplayName);
                    // With null credentials the client is built from the region alone, so the
                    // SDK's default credential resolution applies.
                    AmazonBackupClient clientBackupRegion = credentials != null
                        ? new AmazonBackupClient(credentials, region)
                        : new AmazonBackupClient(region);
                    // The using declaration disposes the client when this iteration's try block
                    // ends, including when an exception leaves it.
                    using var _ = clientBackupRegion;

                    string nextToken = null;
                    // Paging starts with a null token and repeats while the response returns a
                    // non-empty NextToken; the first page is always requested.
                    do
                    {
                        var request = new ListBackupVaultsRequest
                        {
                            NextToken = nextToken,
                            MaxResults = 1000
                        };

                        ListBackupVaultsResponse response = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => clientBackupRegion.ListBackupVaults(request), null, true, () => new ListBackupVaultsResponse());
                        // BackupVaultList is checked for null before iterating, so an empty page
                        // adds nothing but paging still follows NextToken.
                        if (response.BackupVaultList != null)
                        {
                            foreach (var vault in response.BackupVaultList)
                            {
                                // Vaults without an ARN cannot be keyed and are skipped; a
                                // repeated ARN overwrites the earlier entry, so the last one seen
                                // wins.
                                if (!string.IsNullOrEmpty(vault.BackupVaultArn))
                                {
                                    vaultsByArn[vault.BackupVaultArn] = vault;
                                }
                            }
                        }

                        nextToken = response.NextToken;
                    } while (!string.IsNullOrEmpty(nextToken));
                }
                catch (Exception ex)
                {
                    Logger.LogDebug($"Error collecting Vaults for region {region} - BuildVaultsByArn: {ex.Message}");
                }
            }
            Logger.LogDebug($"End BuildVaultsByArn");

            return vaultsByArn;
        }

        /// <summary>
        /// Pulls all AWS Backup recovery points for the supplied region and indexes:
        /// <list type="bullet">
        ///   <item>By recovery point ARN, so copy/restore jobs can resolve their encryption key in O(1); </item>
        ///   <item>By EBS snapshot id, when the recovery point's <c>ResourceArn</c> is an EBS snapshot. </item>
        /// </list>
        /// </summary>
        private void BuildRecoveryPointsForRegion(AmazonBackupClient client, RegionEndpoint region, bool isInProgress)
        {

            // Both indexes are cleared first, so after this call they hold only recovery points of
            // the region passed in; anything that reads them must do so before the next region is
            // processed.
            _recoveryPointsByArn.Clear();
            _recoveryPointsBySnapshotId.Clear();
            foreach (var vault in _vaultsByArn)
            {
                var vaultArn = vault.Value;
                // Field 3 of a colon-separated ARN is the region, e.g.
                // "arn:aws:backup:us-east-1:123456789012:backup-vault:Default" gives "us-east-1",
                // which is compared case-insensitively with region.SystemName.
                var arnRegion = vaultArn.BackupVaultArn.Split(':')[3];
                if (string.Equals(arnRegion, region.SystemName, StringComparison.OrdinalIgnoreCase))
                {
                    var request = new ListRecoveryPointsByBackupVaultRequest();
                    request.BackupVaultName = vaultArn.BackupVaultName;
                    // The lower bound reaches 12 hours before StartTime; e.g. StartTime 08:00 asks
                    // for points created after 20:00 of the previous day.
                    request.ByCreatedAfter = StartTime.AddHours(-12);
                    // For in-progress runs no upper bound is set, so recovery points created after
                    // EndTime are also returned.
                    if(!isInProgress)
                        request.ByCreatedBefore = EndTime;
                    string nextToken = null;
                    do
                    {
                        // One request object is reused across pages; only its NextToken changes
                        // between calls.
                        request.NextToken = nextToken;
                        var response = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.ListRecoveryPointsByBackupVault(request));
                        foreach (var rp in response.RecoveryPoints)
                        {
                            if (!string.IsNullOrEmpty(rp.RecoveryPointArn))
                            {
                                // Every recovery point with an ARN is indexed, whatever its
                                // resource type; a later duplicate overwrites the earlier one.
                                _recoveryPointsByArn[rp.RecoveryPointArn] = rp;
                            }

                            // Only EBS recovery points go on to the snapshot-id index.
                            if (!string.Equals(rp.ResourceType, "EBS", StringComparison.OrdinalIgnoreCase))
                            {
                                continue;
                            }

                            var snapshotId = AWSUtils.ExtractSnapshotIdFromArn(rp.ResourceArn);
                            // When no snapshot id can be taken from ResourceArn the point stays
                            // reachable by ARN only.
                            if (!string.IsNullOrEmpty(snapshotId))
                            {
                                _recoveryPointsBySnapshotId[snapshotId] = rp;
                            }
                        }
                        nextToken = response.NextToken;
                    }
                    while (!string.IsNullOrEmpty(nextToken));
                }
                    
            }
        }

        /// <summary>
        /// Builds an InProgressBackupJob for one snapshot and registers it under the snapshot id in
        /// _inProgressBackupJobs and _jobKeyByRegion, where the first registration of a key wins;
        /// there is no try/catch here, so exceptions reach the caller.
        /// </summary>
        private void CollectEbsInProgressJobV1(Snapshot snapshot, RegionEndpoint aregion)
        {
            // The job starts as a full-level manual job; the branches below may overwrite level,
            // policy, schedule and group.
            var inProgressJob = new InProgressBackupJob
            {
                ProprietaryLevel = fullLevelName,
                PolicyName = "Manual",
                ScheduleName = "Manual",
                GroupName = GetGroupName(aregion),
                ProprietaryType = AwsConstants.ebsName,
                CanonicalType = AwsConstants.canonicalType
            };

            inProgressJob.Key = snapshot.SnapshotId;
            inProgressJob.LevelCode = BackupLevelNameMap[inProgressJob.ProprietaryLevel].LevelCode;
            inProgressJob.CanonicalLevel = BackupLevelNameMap[inProgressJob.ProprietaryLevel].CanonicalName;
            inProgressJob.Description = snapshot.Description;

            // A null description is replaced by an empty string so that the regex matches and the
            // IndexOf and Contains calls below work on it.
            var description = inProgressJob.Description ?? string.Empty;
            // Matching is tried in order: backupClientTarget, then backupClientTarget1, then the
            // separate instance, volume, region and policy patterns.
            var matchClientTarget = AwsConstants.backupClientTarget.Match(description);
            if (matchClientTarget is not null && matchClientTarget.Success)
            {
                // A known instance id with a non-empty name is shown as "name (id)", e.g. "web01
                // (i-0abc)"; otherwise the bare id is kept.
                inProgressJob.ClientName = matchClientTarget.Groups["instance"].Value.Trim();
                if (_instanceIdToName.ContainsKey(inProgressJob.ClientName) && !string.IsNullOrEmpty(_instanceIdToName[inProgressJob.ClientName]))
                {
                    inProgressJob.ClientName = _instanceIdToName[inProgressJob.ClientName] + " (" + inProgressJob.ClientName + ")";
                }
                // The "client" group, not the "instance" group, keys awsEc2SnapshotsForInprogress,
                // and each call appends the job to that key's list.
                string instanceId = matchClientTarget.Groups["client"].Value.Trim();
                inProgressJob.TargetName = matchClientTarget.Groups["target"].Value.Trim();
                if (!awsEc2SnapshotsForInprogress.ContainsKey(instanceId))
                {
                    awsEc2SnapshotsForInprogress[instanceId] = [];
                }
                awsEc2SnapshotsForInprogress[instanceId].Add(inProgressJob);
            }
            else
            {
                // A backupClientTarget1 match marks the job as copy level and starts with the
                // snapshot's volume id as target.
                matchClientTarget = AwsConstants.backupClientTarget1.Match(description);
                if (matchClientTarget is not null && matchClientTarget.Success)
                {
                    string instanceId = matchClientTarget.Groups["client"].Value.Trim();
                    inProgressJob.ClientName = instanceId;
                    inProgressJob.TargetName = snapshot.VolumeId;
                    inProgressJob.ProprietaryLevel = copyLevelName;
                    inProgressJob.LevelCode = BackupLevelNameMap[inProgressJob.ProprietaryLevel].LevelCode;
                    inProgressJob.CanonicalLevel = BackupLevelNameMap[inProgressJob.ProprietaryLevel].CanonicalName;

                    bool clientFound = false;
                    // Tags is iterated only when present, as in the completed-job path.
                    if (snapshot.Tags is not null)
                    foreach (var tag in snapshot.Tags)
                    {
                        // The tag key is compared case-insensitively and blank values are ignored;
                        // the break makes the first qualifying tag win.
                        if (String.Compare(tag.Key, "aws:backup:source-resource", true) == 0 && !string.IsNullOrWhiteSpace(tag.Value))
                        {
                            clientFound = true;
                            // Keeps the text before the first colon of the source-resource tag, or
                            // the whole value when it has no colon.
                            inProgressJob.ClientName = tag.Value.Split(':')[0];
                            if (_instanceIdToName.ContainsKey(inProgressJob.ClientName) && !string.IsNullOrEmpty(_instanceIdToName[inProgressJob.ClientName]))
                            {
                                inProgressJob.ClientName = _instanceIdToName[inProgressJob.ClientName] + " (" + inProgressJob.ClientName + ")";
                            }
                            // The target is set to the client name, including its "name (id)" form
                            // when one was applied.
                            inProgressJob.TargetName = inProgressJob.ClientName;
                            break;
                        }
                    }

                    // Without a usable tag the client becomes OrphanVolume, yet the job is still
                    // filed under the regex's instance id below.
                    if (!clientFound)
                    {
                        inProgressJob.ClientName = AwsConstants.OrphanVolume;
                    }

                    if (!awsEc2SnapshotsForInprogress.ContainsKey(instanceId))
                    {
                        awsEc2SnapshotsForInprogress[instanceId] = [];
                    }
                    awsEc2SnapshotsForInprogress[instanceId].Add(inProgressJob);
                }
                else
                {
                    // In the fallback the client starts as OrphanVolume and the target as the
                    // volume id; each is refined only when its pattern matches.
                    inProgressJob.ClientName = AwsConstants.OrphanVolume;
                    inProgressJob.TargetName = snapshot.VolumeId;
                    matchClientTarget = AwsConstants.instance.Match(description);
                    if (matchClientTarget is not null && matchClientTarget.Success)
                    {
                        inProgressJob.ClientName = matchClientTarget.Groups["instance"].Value.Trim();
                        if (_instanceIdToName.ContainsKey(inProgressJob.ClientName) && !string.IsNullOrEmpty(_instanceIdToName[inProgressJob.ClientName]))
                        {
                            inProgressJob.ClientName = _instanceIdToName[inProgressJob.ClientName] + " (" + inProgressJob.ClientName + ")";
                        }
                    }
                    matchClientTarget = AwsConstants.volume.Match(description);
                    if (matchClientTarget is not null && matchClientTarget.Success)
                    {
                        // The "volume" group is prefixed with "vol-", e.g. "0123abcd" becomes
                        // "vol-0123abcd".
                        inProgressJob.TargetName = "vol-" + matchClientTarget.Groups["volume"].Value.Trim();
                    }
                    matchClientTarget = AwsConstants.region.Match(description);
                    if (matchClientTarget is not null && matchClientTarget.Success)
                    {
                        // The region is appended to the group name after a space.
                        inProgressJob.GroupName = inProgressJob.GroupName + " " + matchClientTarget.Groups["region"].Value.Trim();
                    }
                    // "copy of Backup" anywhere in the description, ignoring case, switches the
                    // job to copy level.
                    if (description.IndexOf("copy of Backup", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        inProgressJob.ProprietaryLevel = copyLevelName;
                        inProgressJob.LevelCode = BackupLevelNameMap[inProgressJob.ProprietaryLevel].LevelCode;
                        inProgressJob.CanonicalLevel = BackupLevelNameMap[inProgressJob.ProprietaryLevel].CanonicalName;
                    }
                    matchClientTarget = AwsConstants.backupPolicySchedule.Match(description);
                    if (matchClientTarget is not null && matchClientTarget.Success)
                    {
                        inProgressJob.PolicyName = matchClientTarget.Groups["policy"].Value.Trim();
                        inProgressJob.ScheduleName = matchClientTarget.Groups["schedule"].Value.Trim();
                        // The parsed policy is recorded in _policyIdToRetention with a retention
                        // of 0, overwriting any earlier value for that policy.
                        _policyIdToRetention[inProgressJob.PolicyName] = 0;
                    }
                }
            }

            // Known volume data overrides the parsed client: an attached instance id always wins,
            // while the volume's tag name only replaces an OrphanVolume client. E.g. vol-1
            // attached to i-1 named "db" gives "db (i-1)".
            if (_volIdToVolData.ContainsKey(snapshot.VolumeId))
            {
                if (!string.IsNullOrEmpty(_volIdToVolData[snapshot.VolumeId].instanceId))
                {
                    inProgressJob.ClientName = _volIdToVolData[snapshot.VolumeId].instanceId;
                    if (_instanceIdToName.ContainsKey(inProgressJob.ClientName) && !string.IsNullOrEmpty(_instanceIdToName[inProgressJob.ClientName]))
                    {
                        inProgressJob.ClientName = _instanceIdToName[inProgressJob.ClientName] + " (" + inProgressJob.ClientName + ")";
                    }
                }
                else if (inProgressJob.ClientName == AwsConstants.OrphanVolume && !string.IsNullOrEmpty(_volIdToVolData[snapshot.VolumeId].tagName))
                {
                    inProgressJob.ClientName = _volIdToVolData[snapshot.VolumeId].tagName + " (" + snapshot.VolumeId + ")";
                }
                // The availability zone is appended as well, so a group can read "<group> <region>
                // <zone>" when both were found.
                if (!string.IsNullOrEmpty(_volIdToVolData[snapshot.VolumeId].availabilityZone))
                {
                    inProgressJob.GroupName = inProgressJob.GroupName + " " + _volIdToVolData[snapshot.VolumeId].availabilityZone;
                }
            }
            // TargetName is used as a volume key here; a known volume with a tag name becomes "tag
            // (vol-id)".
            if (_volIdToVolData.ContainsKey(inProgressJob.TargetName) && !string.IsNullOrEmpty(_volIdToVolData[inProgressJob.TargetName].tagName))
            {
                inProgressJob.TargetName = _volIdToVolData[inProgressJob.TargetName].tagName + " (" + inProgressJob.TargetName + ")";
            }
            else if (String.Compare(description, "PhoenixDRSnapshot", true) == 0)
            {
                inProgressJob.TargetName = "PhoenixDRSnapshot";
            }

            inProgressJob.StartDateTime = snapshot.StartTime.ToUniversalTime().ToSelrifenDate();
            // Manual snapshots get the maximum expiration date; AWS Backup snapshots below get
            // none.
            inProgressJob.ExpirationDate = DateTime.MaxValue.ToSelrifenDate();
            // This Contains check is case-sensitive, unlike the IndexOf check for "copy of
            // Backup".
            if (description.Contains("AWS Backup service"))
            {
                inProgressJob.ExpirationDate = null;
                inProgressJob.PolicyName = "Automated";
                inProgressJob.ScheduleName = "Automated";
                inProgressJob.ProprietaryType += " (AWS Backup)";
                // AWS Backup snapshots are also indexed in awsEbsSnapshotsForInprogress by
                // snapshot id, a later call overwriting an earlier one.
                awsEbsSnapshotsForInprogress[snapshot.SnapshotId] = inProgressJob;
            }
            // VolumeSize is in GiB and the long literals keep the product in 64 bits; e.g. 8 GiB
            // gives 8,589,934,592 bytes.
            inProgressJob.ByteCount = snapshot.VolumeSize * 1024L * 1024L * 1024L;
            inProgressJob.QueuedDateTime = inProgressJob.StartDateTime;
            // Only a Progress string equal to "100%" (culture-sensitive compare) yields
            // "SuccessIP"; any other value, including null, yields "Running".
            inProgressJob.Status = string.Compare(snapshot.Progress, "100%") == 0 ? "SuccessIP" : "Running";
            inProgressJob.GroupDateTime = inProgressJob.StartDateTime;
            if (!_inProgressBackupJobs.ContainsKey(inProgressJob.Key))
            {
                _inProgressBackupJobs.Add(inProgressJob.Key, inProgressJob);
            }
            if (!_jobKeyByRegion.ContainsKey(inProgressJob.Key))
            {
                _jobKeyByRegion.Add(inProgressJob.Key, aregion);
            }
            // The final, possibly "name (id)" formatted ClientName is the lookup key, so only a
            // client entry stored under that exact form is marked protected.
            if (_clients.ContainsKey(inProgressJob.ClientName))
            {
                _clients[inProgressJob.ClientName].IsProtected = true;
            }
        }

        /// <summary>
        /// Collects a completed EBS snapshot as a backup job, deriving client, target, level, policy and
        /// schedule from the snapshot description, tags and known volume data.
        /// </summary>
        /// <param name="snapshot"></param>
        /// <param name="aregion"></param>
        private void CollectEbsBackupJobV1(Snapshot snapshot, RegionEndpoint aregion)
        {
            try
            {

                if (snapshot is not null)
                {
                    // Snapshots that IsWizBackupEvent accepts by their description are skipped
                    // without creating a job.
                    if (IsWizBackupEvent(snapshot?.Description))
                    {
                        return;
                    }
                    // The completed path sets LevelName where the in-progress path sets
                    // ProprietaryLevel, but the level lookups follow the same pattern.
                    Selrifen.ManagedAPI.BackupJob bJob = new()
                    {
                        LevelName = fullLevelName,
                        PolicyName = "Manual",
                        ScheduleName = "Manual",
                        GroupName = GetGroupName(aregion),
                        ProprietaryType = AwsConstants.ebsName,
                        CanonicalType = AwsConstants.canonicalType
                    };

                    bJob.Key = snapshot.SnapshotId;
                    bJob.LevelCode = BackupLevelNameMap[bJob.LevelName].LevelCode;
                    bJob.CanonicalLevel = BackupLevelNameMap[bJob.LevelName].CanonicalName;
                    bJob.RemediationUrl = _linkFactory.Factory(snapshot, aregion);
                    // The description is never null from here on, so the later Contains call on
                    // bJob.Description cannot fail on null.
                    bJob.Description = snapshot.Description ?? string.Empty;

                    var description = bJob.Description ?? string.Empty; 
                    var matchClientTarget = AwsConstants.backupClientTarget.Match(description);
                    if (matchClientTarget is not null && matchClientTarget.Success)
                    {
                        // Client naming follows the same rules as CollectEbsInProgressJobV1, with
                        // the "name (id)" form for known instances.
                        bJob.ClientName = matchClientTarget.Groups["instance"]?.Value.Trim();
                        if (_instanceIdToName.ContainsKey(bJob.ClientName) && !string.IsNullOrEmpty(_instanceIdToName[bJob.ClientName]))
                        {
                            bJob.ClientName = _instanceIdToName[bJob.ClientName] + " (" + bJob.ClientName + ")";
                        }
                        string instanceId = matchClientTarget.Groups["client"]?.Value.Trim();
                        bJob.TargetName = matchClientTarget.Groups["target"]?.Value.Trim();
                        // Completed jobs are grouped in awsEc2Snapshots by the "client" group,
                        // appended on each call.
                        if (!awsEc2Snapshots.ContainsKey(instanceId))
                        {
                            awsEc2Snapshots[instanceId] = [];
                        }
                        awsEc2Snapshots[instanceId].Add(bJob);
                    }
                    else
                    {
                        // A backupClientTarget1 match marks the job as copy level with the volume
                        // id as starting target, as in the in-progress path.
                        matchClientTarget = AwsConstants.backupClientTarget1.Match(description);
                        if (matchClientTarget is not null && matchClientTarget.Success)
                        {
                            string instanceId = matchClientTarget.Groups["client"]?.Value.Trim();
                            bJob.ClientName = instanceId;
                            bJob.TargetName = snapshot?.VolumeId;
                            bJob.LevelName = copyLevelName;
                            bJob.LevelCode = BackupLevelNameMap[bJob.LevelName].LevelCode;
                            bJob.CanonicalLevel = BackupLevelNameMap[bJob.LevelName].CanonicalName;

                            bool clientFound = false;
                            if (snapshot?.Tags is not null)
                            {
                                foreach (var tag in snapshot.Tags)
                                {
                                    // The first tag whose key matches case-insensitively and whose
                                    // value is not blank decides the client.
                                    if (String.Compare(tag.Key, "aws:backup:source-resource", true) == 0 && !string.IsNullOrWhiteSpace(tag.Value))
                                    {
                                        clientFound = true;
                                        // Keeps the text before the first colon of the tag value,
                                        // or the whole value when it has no colon.
                                        bJob.ClientName = tag.Value.Split(':')[0];
                                        if (_instanceIdToName.ContainsKey(bJob.ClientName) && !string.IsNullOrEmpty(_instanceIdToName[bJob.ClientName]))
                                        {
                                            bJob.ClientName = _instanceIdToName[bJob.ClientName] + " (" + bJob.ClientName + ")";
                                        }
                                        bJob.TargetName = bJob.ClientName;
                                        break;
                                    }
                                }
                            }

                            // Without a usable tag the client is OrphanVolume, though the job is
                            // still filed under the parsed instance id.
                            if (!clientFound)
                            {
                                bJob.ClientName = AwsConstants.OrphanVolume;
                            }

                            if (!awsEc2Snapshots.ContainsKey(instanceId))
                            {
                                awsEc2Snapshots[instanceId] = [];
                            }
                            awsEc2Snapshots[instanceId].Add(bJob);
                        }
                        else
                        {
                            // Fallback: OrphanVolume client and volume target, each refined only
                            // when the instance, volume, region, copy or policy pattern matches.
                            bJob.ClientName = AwsConstants.OrphanVolume;
                            bJob.TargetName = snapshot.VolumeId;
                            matchClientTarget = AwsConstants.instance.Match(description);
                            if (matchClientTarget is not null && matchClientTarget.Success)
                            {
                                bJob.ClientName = matchClientTarget.Groups["instance"]?.Value.Trim();
                                if (_instanceIdToName.ContainsKey(bJob.ClientName) && !string.IsNullOrEmpty(_instanceIdToName[bJob.ClientName]))
                                {
                                    bJob.ClientName = _instanceIdToName[bJob.ClientName] + " (" + bJob.ClientName + ")";
                                }
                            }
                            matchClientTarget = AwsConstants.volume.Match(description);
                            if (matchClientTarget is not null && matchClientTarget.Success)
                            {
                                bJob.TargetName = "vol-" + matchClientTarget.Groups["volume"].Value.Trim();
                            }
                            matchClientTarget = AwsConstants.region.Match(description);
                            if (matchClientTarget is not null && matchClientTarget.Success)
                            {
                                bJob.GroupName = bJob.GroupName + " " + matchClientTarget.Groups["region"].Value.Trim();
                            }
                            if (description?.IndexOf("copy of Backup", StringComparison.OrdinalIgnoreCase) >= 0)
                            {
                                bJob.LevelName = copyLevelName;
                                bJob.LevelCode = BackupLevelNameMap[bJob.LevelName].LevelCode;
                                bJob.CanonicalLevel = BackupLevelNameMap[bJob.LevelName].CanonicalName;
                            }
                            matchClientTarget = AwsConstants.backupPolicySchedule.Match(description);
                            if (matchClientTarget is not null && matchClientTarget.Success)
                            {
                                bJob.PolicyName = matchClientTarget.Groups["policy"].Value.Trim();
                                bJob.ScheduleName = matchClientTarget.Groups["schedule"].Value.Trim();
                                // The parsed policy is entered in _policyIdToRetention with
                                // retention 0, overwriting any earlier entry.
                                _policyIdToRetention[bJob.PolicyName] = 0;
                            }
                        }
                    }
                    // Volume data overrides the parsed client here too: an attached instance id
                    // always wins, a tag name only replaces OrphanVolume, and the zone is appended
                    // to the group.
                    if (_volIdToVolData.ContainsKey(snapshot.VolumeId))
                    {
                        if (!string.IsNullOrEmpty(_volIdToVolData[snapshot.VolumeId].instanceId))
                        {
                            bJob.ClientName = _volIdToVolData[snapshot.VolumeId].instanceId;
                            if (_instanceIdToName.ContainsKey(bJob.ClientName) && !string.IsNullOrEmpty(_instanceIdToName[bJob.ClientName]))
                            {
                                bJob.ClientName = _instanceIdToName[bJob.ClientName] + " (" + bJob.ClientName + ")";
                            }
                        }
                        else if (bJob.ClientName == AwsConstants.OrphanVolume && !string.IsNullOrEmpty(_volIdToVolData[snapshot.VolumeId].tagName))
                        {
                            bJob.ClientName = _volIdToVolData[snapshot.VolumeId].tagName + " (" + snapshot.VolumeId + ")";
                        }
                        if (!string.IsNullOrEmpty(_volIdToVolData[snapshot.VolumeId].availabilityZone))
                        {
                            bJob.GroupName = bJob.GroupName + " " + _volIdToVolData[snapshot.VolumeId].availabilityZone;
                        }
                    }
                    // A target that is a known volume with a tag name becomes "tag (vol-id)";
                    // otherwise a description of exactly "PhoenixDRSnapshot", ignoring case, sets
                    // that target.
                    if (_volIdToVolData.ContainsKey(bJob.TargetName) && !string.IsNullOrEmpty(_volIdToVolData[bJob.TargetName].tagName))
                    {
                        bJob.TargetName = _volIdToVolData[bJob.TargetName].tagName + " (" + bJob.TargetName + ")";
                    }
                    else if (String.Compare(description, "PhoenixDRSnapshot", true) == 0)
                    {
                        bJob.TargetName = "PhoenixDRSnapshot";
                    }

                    bJob.StartDate = snapshot.StartTime.ToUniversalTime().ToSelrifenDate();
                    // Manual snapshots get the maximum expiration date, while AWS Backup snapshots
                    // get none and are also indexed in awsEbsSnapshots by snapshot id.
                    bJob.ExpirationDate = DateTime.MaxValue.ToSelrifenDate();
                    if (bJob.Description.Contains("AWS Backup service"))
                    {
                        bJob.ExpirationDate = null;
                        bJob.PolicyName = "Automated";
                        bJob.ScheduleName = "Automated";
                        bJob.ProprietaryType += " (AWS Backup)";
                        awsEbsSnapshots[snapshot.SnapshotId] = bJob;
                    }
                    // Only the snapshot start time is used, so duration is fixed at 0, the group
                    // mirrors start and duration, and the snapshot id serves as group session.
                    bJob.JobDuration = 0L;
                    bJob.ByteCount = snapshot.VolumeSize * 1024L * 1024L * 1024L;
                    bJob.GroupDate = bJob.StartDate;
                    bJob.GroupDuration = bJob.JobDuration;
                    bJob.GroupSession = snapshot.SnapshotId;

                    // A non-blank description becomes a first event, then a fresh object is
                    // created so the success event is a separate entry; both are dated at the job
                    // start.
                    var eventMsg = new BackupEvent() { ErrorCount = 0, ErrorSet = 0 };
                    if (!string.IsNullOrWhiteSpace(bJob.Description))
                    {
                        eventMsg.EventDate = bJob.StartDate;
                        eventMsg.MessageText = bJob.Description;
                        bJob.BackupEvent.Add(eventMsg);
                        eventMsg = new BackupEvent() { ErrorCount = 0, ErrorSet = 0 };                    }

                    eventMsg.EventDate = bJob.StartDate;
                    eventMsg.MessageText = "Request completed successfully.";
                    bJob.BackupEvent.Add(eventMsg);


                    // A snapshot id already present keeps its first job; a repeated snapshot does
                    // not replace it.
                    if (!_backupJobs.ContainsKey(bJob.Key))
                    {
                        _backupJobs.Add(bJob.Key, bJob);
                    }

                    // _latestCompletionDate keeps the latest snapshot start time seen, in UTC.
                    if (snapshot.StartTime.ToUniversalTime() > _latestCompletionDate)
                    {
                        _latestCompletionDate = snapshot.StartTime.ToUniversalTime();
                    }

                    // Clients whose final name matches an entry in _clients are marked protected;
                    // empty names are skipped.
                    if (!string.IsNullOrEmpty(bJob.ClientName) && _clients.ContainsKey(bJob.ClientName))
                    {
                        _clients[bJob.ClientName].IsProtected = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // The full stack trace goes to the log, while the exception thrown to the caller
                // carries only the message text.
                Logger.LogInfo($"CollectEBSBackupJob1.Snapshot Ex: {ex.Message}  Stack: {ex.StackTrace}");
                throw new Exception($"CollectEBSBackupJob1.Snapshot Ex: {ex.Message} ");
            }
        }
    }
}
