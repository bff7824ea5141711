/*
 * Turns an EC2 image into a manual backup job record and files it in the collector's shared state.
 * A helper reads a volume identifier from an event's request parameters. CollectEbsBackupJob
 * starts each job with fixed "Manual" policy and schedule names, replaces them from the image
 * description when the pattern matches, and attaches one or two events. The job is stored in
 * _backupJobs keyed by image id, and the first job for a key is the one kept.
 * _latestCompletionDate tracks the newest creation time, and any existing entry in _clients for
 * the job's client is marked protected.
 */
using System;
using System.Collections.Generic;
using Selrifen.ManagedAPI;
using Amazon;
using Amazon.Backup;
using Amazon.EC2;
using Amazon.EC2.Model;
using Amazon.IdentityManagement;
using System.Text.RegularExpressions;
using AwsNative.Utils;
using Amazon.SecurityToken;

namespace AwsNative
{
    partial class BackupDataCollector
    {
        private string GetVolumeName(dynamic ctEvent)
        {
            string volumeName = null;
            try
            {
                // volumeId is preferred over volumeARN. If requestParameters is not a
                // Dictionary<string, object>, the cast gives null and the ContainsKey call throws,
                // which the catch below handles.
                volumeName = ctEvent["requestParameters"] != null && (ctEvent["requestParameters"] as Dictionary<string, object>).ContainsKey("volumeId") ? ctEvent["requestParameters"]["volumeId"] : null;

                if (volumeName != null)
                    return volumeName;

                volumeName = (ctEvent["requestParameters"] != null && (ctEvent["requestParameters"] as Dictionary<string, object>).ContainsKey("volumeARN")) ? ctEvent["requestParameters"]["volumeARN"] : null;

                // The ARN is reduced with StringUtils.GetLastWordAfter using a slash separator. A
                // null from the ARN lookup is passed through to it unchanged.
                volumeName = StringUtils.GetLastWordAfter(volumeName, "/");

            }
            catch (Exception ex)
            {
                // Errors are swallowed, and the caller gets whatever volumeName held at that
                // point, which may be null.
                Logger.LogWarn("Error during get volume name. Error: {0}. Stack: {1}", ex.Message, ex.StackTrace);
            }

            return volumeName;
        }

        /// <summary>
        /// This method collects backup data using Describe Image call.
        /// This data is older than the one collected by Describe-Backup-jobs Api.
        /// </summary>
        /// <param name="image"></param>
        /// <param name="aregion"></param>
        /// <param name="clientName"></param>
        private void CollectEbsBackupJob(Image image, RegionEndpoint aregion, string clientName)
        {
            // Images whose description IsWizBackupEvent accepts are skipped with no job recorded.
            if (IsWizBackupEvent(image?.Description))
                return;

            try
            {
                BackupJob backupJob = new BackupJob
                {
                    LevelName = fullLevelName,
                    // Overriding the Policy and Schedule name as they often come in as null. 
                    // A Job Definition is uniquely defined by a Client and a Policy. We then associate schedules, backup-sets and levels.
                    PolicyName = "Manual", 
                    ScheduleName = "Manual",
                    ProprietaryType = "Amazon S3",
                    CanonicalType = AwsConstants.canonicalType,
                    Key = image.ImageId
                };
                // If fullLevelName has no entry in BackupLevelNameMap, this throws, and the catch
                // below reports the error.
                backupJob.LevelCode = BackupLevelNameMap[backupJob.LevelName].LevelCode;
                backupJob.CanonicalLevel = BackupLevelNameMap[backupJob.LevelName].CanonicalName;
                backupJob.Description = image.ImageId ?? string.Empty;
                backupJob.ClientName = clientName;
                backupJob.TargetName = clientName;

                // DateTime.Parse throws on a null or unparsable CreationDate. ToUniversalTime
                // treats a value of unspecified kind as local time.
                DateTime backupDate = DateTime.Parse(image.CreationDate);
                // Convert the start date to UTC
                backupJob.StartDate = SelrifenUtils.ToSelrifenDate(backupDate.ToUniversalTime());
                // Add expiry date, if it is available
                if (image.DeprecationTime != null)
                {
                    backupJob.ExpirationDate = SelrifenUtils.ToSelrifenDate(DateTime.Parse(image.DeprecationTime).ToUniversalTime());
                }

                // The policy and schedule groups replace the "Manual" defaults only on a
                // successful match. A null description is matched as an empty string.
                Match m = AwsConstants.backupPolicySchedule.Match(image.Description ?? string.Empty);
                if (m != null && m.Success)
                {
                    backupJob.PolicyName = m.Groups["policy"].Value.Trim();
                    backupJob.ScheduleName = m.Groups["schedule"].Value.Trim();
                }

                // The image carries no duration or size, so the duration is zero and the byte
                // count uses the unknown marker. The group fields copy the job's own values, so
                // each image forms its own group session.
                backupJob.JobDuration = 0;
                backupJob.ByteCount = AwsConstants.UnknownBytesCount;
                backupJob.GroupDate = backupJob.StartDate;
                backupJob.GroupDuration = backupJob.JobDuration;
                backupJob.GroupSession = image.ImageId;
                backupJob.GroupName = backupJob.PolicyName;
                // Create the backup event using the start date
                BackupEvent backupEvent = new BackupEvent
                {
                    ErrorCount = 0L,
                    ErrorSet = 0L
                };

                // With a description, two events are recorded: the description, then the success
                // message. Without one, only the success message is recorded. A fresh BackupEvent
                // is created here so the second Add does not reuse the first object.
                if (!String.IsNullOrWhiteSpace(image.Description))
                {
                    backupEvent.EventDate = backupJob.StartDate;
                    backupEvent.MessageText = image.Description;
                    backupJob.BackupEvent.Add(backupEvent);
                    backupEvent = new BackupEvent
                    {
                        ErrorCount = 0L,
                        ErrorSet = 0L
                    };
                }

                backupEvent.EventDate = backupJob.StartDate;
                backupEvent.MessageText = "Request completed successfully.";
                backupJob.BackupEvent.Add(backupEvent);

                AddEncryptedAndImmutableValues(backupJob, image, null, null);
                // Only add this job if we didn't find a previous backup with the same key
                // Regardless, we keep track of the latest completed job date
                if (!_backupJobs.ContainsKey(backupJob.Key))
                {
                    _backupJobs.Add(backupJob.Key, backupJob);
                }

                // This runs even when the key was already present, so a duplicate image can still
                // advance the latest date.
                if (backupDate.ToUniversalTime() > _latestCompletionDate)
                {
                    _latestCompletionDate = backupDate.ToUniversalTime();
                }

                // Clients missing from _clients are not added here.
                if (_clients.ContainsKey(backupJob.ClientName))
                {
                    _clients[backupJob.ClientName].IsProtected = true;
                }
            }
            catch (Exception ex)
            {
                Logger.LogInfo($"CollectEBSBackupJob.Image Ex: {ex.Message}  Stack: {ex.StackTrace}");
                // The log keeps the stack trace, but the new exception carries only the message
                // and no inner exception.
                throw new Exception($"CollectEBSBackupJob.Image Ex: {ex.Message} ");
            }
        }
    }
}
