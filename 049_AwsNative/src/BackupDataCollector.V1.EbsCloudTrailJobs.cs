using System;
using Amazon;
using Selrifen.ManagedAPI;
using System.Text.RegularExpressions;

namespace AwsNative
{
    internal partial class BackupDataCollector
    {
        /// <summary>
        /// Builds one backup job from an audit-trail event, but only when the event carries an
        /// error code or error message; events with neither are skipped. Jobs are keyed by eventID,
        /// so a repeated event keeps the first job stored.
        /// </summary>
        private void CollectEbsCloudTrailBackupJobV1(dynamic ctEvent, RegionEndpoint aregion)
        {
            // based on https://docs.aws.amazon.com/AmazonCloudWatch/latest/events/EventTypes.html
            // https://docs.aws.amazon.com/ebs/latest/userguide/ebs-cloudwatch-events.html

            // https://docs.aws.amazon.com/ebs/latest/userguide/monitoring-cloudwatch-events-api-ref.html
            if (!ctEvent.ContainsKey("errorCode") && !ctEvent.ContainsKey("errorMessage"))
                return;

            // Starts as a manual full backup; the description parsing below may replace the level,
            // policy, schedule, client and target.
            BackupJob backupJob = new BackupJob()
            {
                LevelName = fullLevelName,
                PolicyName = "Manual",
                ScheduleName = "Manual",
                GroupName = GetGroupName(aregion),
                ProprietaryType = AwsConstants.ebsName,
                CanonicalType = AwsConstants.canonicalType,
                RemediationUrl = _linkFactory.Factory(ctEvent, aregion),
                Key = ctEvent["eventID"]
            };

            backupJob.LevelCode = BackupLevelNameMap[backupJob.LevelName].LevelCode;
            backupJob.CanonicalLevel = BackupLevelNameMap[backupJob.LevelName].CanonicalName;

            // Example EBS snapshot generated from detail="vol-32a6355c was successfully backed up to snap-060020f08947f1c09 using policy autosnap-30d-daily"
            // Example EBS snapshot copied from detail="Snapshot snap-0bc82781d7a3219c2 copied from snap-0b19fc5ca13af469f or vol-0c41e63f61e4b9ca0. Snapshot was created by a DLM policy"
            backupJob.Description = GetDescriptionOfEvent(ctEvent) ?? string.Empty;
            // First pattern yields both the instance and the target from one match; when it fails,
            // the client falls back to the orphan-volume marker.
            Match match = AwsConstants.backupClientTarget.Match(backupJob.Description);         // vol-32a6355c was successfully backed up to snap-060020f08947f1c09 using policy autosnap-30d-daily"
            if ((match != null) && match.Success)
            {
                backupJob.ClientName = match.Groups["instance"].Value.Trim();
                // A known name with a non-empty value is shown as "name (id)", e.g. "web01
                // (i-0123)"; otherwise the bare id stays.
                if (_instanceIdToName.ContainsKey(backupJob.ClientName) && !string.IsNullOrEmpty(_instanceIdToName[backupJob.ClientName]))
                    backupJob.ClientName = _instanceIdToName[backupJob.ClientName] + " (" + backupJob.ClientName + ")";
                backupJob.TargetName = match.Groups["target"].Value.Trim();
            }
            else
            {
                backupJob.ClientName = AwsConstants.OrphanVolume;
                // Target comes from the event itself here, so it is set even when none of the
                // description patterns below match.
                backupJob.TargetName = GetVolumeName(ctEvent);      // vol-032f59db75ba7f7ea was successfully copied to snap-0d1e78cbc6ae38bdd
                match = AwsConstants.backupClientTarget1.Match(backupJob.Description);
                if ((match != null) && match.Success)
                {
                    backupJob.LevelName = copyLevelName;
                    backupJob.LevelCode = BackupLevelNameMap[backupJob.LevelName].LevelCode;
                    backupJob.CanonicalLevel = BackupLevelNameMap[backupJob.LevelName].CanonicalName;
                }
                else
                {
                    // These patterns are tried independently and not as alternatives, so one
                    // description can set the client, target, region and copy level together.
                    match = AwsConstants.instance.Match(backupJob.Description);     // snap-0ae64308d1bd6fcff was created by the scheduled backup plan 'Every 1 hour' of instance 'i-01575bede48639dbe' using policy 'AwsBackupServiceRolePolicyForBackup'.
                    if ((match != null) && match.Success)
                    {
                        backupJob.ClientName = match.Groups["instance"].Value.Trim();
                        if (_instanceIdToName.ContainsKey(backupJob.ClientName) && !string.IsNullOrEmpty(_instanceIdToName[backupJob.ClientName]))
                            backupJob.ClientName = _instanceIdToName[backupJob.ClientName] + " (" + backupJob.ClientName + ")";
                    }
                    match = AwsConstants.volume.Match(backupJob.Description);     // Snapshot created - Snapshot 'snap-0af5a527b7d4a4c1d' created for volume 'vol-0e3e78972d5550955' for underlying EFS file system. EFS file system selected for backup according to policy 'AwsBackupServiceRolePolicyForBackup' selection criteria.
                    if ((match != null) && match.Success)
                        backupJob.TargetName = "vol-" + match.Groups["volume"].Value.Trim();
                    match = AwsConstants.region.Match(backupJob.Description);     // snap-0775abff0fba1eadb was successfully copied to snap-06ae8b9edb0edc9ea in us-east-1 using policy autosnap-30d-daily
                    if ((match != null) && match.Success)
                        backupJob.GroupName += " " + match.Groups["region"].Value.Trim();      // if it was copied we must be the destination of an automatic copy
                    if (backupJob.Description.IndexOf("copy of Backup", StringComparison.OrdinalIgnoreCase) >= 0) // Snapshot created by an AWS Backup Copy - Snapshot 'snap-0fd1c89a05a1789d9' is a copy of Backup 'arn:aws:backup:us-east-1:...:rvault:Default#snap-0ef3965060855ec3b'. Underlying resource vol-0d013091b902b178b was selected for backup according to policy 'CopyPolicyofEBSBackup' selection criteria.
                    {
                        backupJob.LevelName = copyLevelName;
                        backupJob.LevelCode = BackupLevelNameMap[backupJob.LevelName].LevelCode;
                        backupJob.CanonicalLevel = BackupLevelNameMap[backupJob.LevelName].CanonicalName;
                    }
                    // Runs last, so a policy and schedule found here override the "Manual"
                    // defaults; the retention for that policy is set to 0.
                    match = AwsConstants.backupPolicySchedule.Match(backupJob.Description);     // ec2: 'vol-025de92dce6e782d1'  was successfully backed up to 'snap-0306165719f4c5509' using scheduled backup plan 'autosnap-90d-weekly.basic_resource_tagging.int-000' the plan 'Retry Failed Backups', or has orphaned the target resource.
                    if ((match != null) && match.Success)
                    {
                        backupJob.PolicyName = match.Groups["policy"].Value.Trim();
                        backupJob.ScheduleName = match.Groups["schedule"].Value.Trim();
                        _policyIdToRetention[backupJob.PolicyName] = 0;
                    }
                }
            }

            // Runs after every branch so the target is decorated exactly once. When the client is
            // still the orphan marker, it takes the decorated volume name, so an orphaned snapshot
            // reports its volume as the client.
            if (_volIdToVolData.ContainsKey(backupJob.TargetName) && !string.IsNullOrEmpty(_volIdToVolData[backupJob.TargetName].tagName))
            {
                var volData = _volIdToVolData[backupJob.TargetName];
                backupJob.TargetName = volData.tagName + " (" + backupJob.TargetName + ")";
                if(backupJob.ClientName == AwsConstants.OrphanVolume)
                    backupJob.ClientName = backupJob.TargetName;
                if (!string.IsNullOrEmpty(volData.availabilityZone))
                    backupJob.GroupName += " " + volData.availabilityZone;
            }

            // If eventTime fails to parse, StartDate stays unset, and completionDateTime is left
            // at the default from TryParse, so it never advances the latest completion date.
            DateTime completionDateTime = DateTime.MinValue.ToUniversalTime();
            if (DateTime.TryParse(ctEvent["eventTime"], out completionDateTime))
                backupJob.StartDate = SelrifenUtils.ToSelrifenDate(completionDateTime.ToUniversalTime());
            backupJob.ExpirationDate = default(long?); // aws doesn;t track this
            backupJob.JobDuration = 0;

            // Error code and error message each become their own event with one error, so an event
            // carrying both adds two events to the job.
            if (ctEvent.ContainsKey("errorCode"))
            {
                BackupEvent be1 = new BackupEvent();
                be1.EventDate = backupJob.StartDate;
                be1.MessageText = "errorCode: " + ctEvent["errorCode"];
                be1.ErrorCount = 1;
                be1.ErrorSet = (long)ErrorSet.BACKUP_NOT_AN_ERROR.GetHashCode();
                backupJob.BackupEvent.Add(be1);
            }

            if (ctEvent.ContainsKey("errorMessage"))
            {
                BackupEvent be1 = new BackupEvent();
                be1.EventDate = backupJob.StartDate;
                be1.MessageText = "errorMessage: " + ctEvent["errorMessage"];
                be1.ErrorCount = 1;
                be1.ErrorSet = (long)ErrorSet.BACKUP_NOT_AN_ERROR.GetHashCode();
                backupJob.BackupEvent.Add(be1);
            }

            // The group inherits the job's date and zero duration, since each event is reported as
            // a group of its own.
            backupJob.GroupDate = backupJob.StartDate;
            backupJob.GroupDuration = backupJob.JobDuration;
            if (!_backupJobs.ContainsKey(backupJob.Key))
                _backupJobs.Add(backupJob.Key, backupJob);
            // Tracks the newest event time seen across all calls, including events whose job was
            // dropped as a duplicate.
            if (completionDateTime.ToUniversalTime() > _latestCompletionDate)
                _latestCompletionDate = completionDateTime.ToUniversalTime();
            // Only servers already listed as clients are marked; a decorated "name (id)" or
            // orphan-volume client name must match that key exactly.
            if (!string.IsNullOrEmpty(backupJob.ClientName) && _clients.ContainsKey(backupJob.ClientName))
                _clients[backupJob.ClientName].IsProtected = true;
        }
    }
}
