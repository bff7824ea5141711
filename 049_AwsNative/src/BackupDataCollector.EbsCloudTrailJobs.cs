/*
 * Turns one CloudTrail EBS snapshot event into a backup job record, but only if the event carries
 * an error code or message; each error becomes an attached backup event. The event description is
 * tried against a chain of patterns to find the client instance, target volume, copy level and
 * policy/schedule. Instance ids are swapped for names from _instanceIdToName, and volume ids for
 * tag names from _volIdToVolData. The job is stored in _backupJobs once per eventID,
 * _latestCompletionDate is advanced, and the client in _clients is marked protected or created.
 */
using Amazon;
using Selrifen.ManagedAPI;
using System;
using System.Text.RegularExpressions;


namespace AwsNative
{
    internal partial class BackupDataCollector
    {

        #region EBS

        private void CollectEbsCloudTrailBackupJob(dynamic ctEvent, RegionEndpoint aregion , Amazon.CloudTrail.Model.Event trailEvent)
        {

            // Events with neither errorCode nor errorMessage return here, so they change no shared
            // state.
            if (!ctEvent.ContainsKey("errorCode") && !ctEvent.ContainsKey("errorMessage"))
            {
                return;
            }

            // add job
            BackupJob backupJob = new BackupJob()
            {

                // per spec - default to Manual
                LevelName = fullLevelName,
                PolicyName = "Manual",
                ScheduleName = "Manual",

                ProprietaryType = "Amazon S3",
                CanonicalType = AwsConstants.canonicalType,

                // per spec - link back to CloudTrail event id
                RemediationUrl = _linkFactory.Factory(ctEvent, aregion),

                Key = (ctEvent["eventID"]),

                LevelCode = BackupLevelNameMap[fullLevelName].LevelCode,
                CanonicalLevel = BackupLevelNameMap[fullLevelName].CanonicalName,

                Description = (ctEvent["eventID"]),
                ByteCount = AwsConstants.UnknownBytesCount,
            };

            // Set to true only when an instance id found in the description maps to a non-empty
            // name; it later picks the VM or volume client type.
            var isVirtualMachine = false;

            // A null description becomes empty, so the regex and IndexOf calls below always get a
            // string.
            string eventDesc = GetDescriptionOfEvent(ctEvent) ?? "";

            // This first pattern yields both instance and target; if it fails, the else branch
            // falls back step by step.
            Match m = AwsConstants.backupClientTarget.Match(eventDesc);

            if (m != null && m.Success)
            {

                backupJob.ClientName = m.Groups["instance"].Value.Trim();
                // Example: id "i-123" mapped to "web01" gives Description "<eventID>; i-123" and
                // ClientName "web01". Without a name, the raw id stays as the client.
                if (_instanceIdToName.ContainsKey(backupJob.ClientName) && !string.IsNullOrEmpty(_instanceIdToName[backupJob.ClientName]))
                {

                    backupJob.Description = $"{backupJob.Description}; {backupJob.ClientName}";
                    backupJob.ClientName = _instanceIdToName[backupJob.ClientName];
                    isVirtualMachine = true;
                }



                backupJob.TargetName = m.Groups["target"].Value.Trim();

            } // if
            else

            {


                // These are defaults for when the first pattern fails; later matches may overwrite
                // them.
                backupJob.ClientName = AwsConstants.OrphanVolume;
                backupJob.TargetName = GetVolumeName(ctEvent);

                // A match here only switches the level to copy, so the client and target defaults
                // stay.
                m = AwsConstants.backupClientTarget1.Match(eventDesc);

                if (m != null && m.Success)
                {

                    // set to copy
                    backupJob.LevelName = copyLevelName;

                    // LevelCode and CanonicalLevel must be re-read after LevelName changes; the
                    // dictionary indexer throws if the name is missing.
                    backupJob.LevelCode = BackupLevelNameMap[backupJob.LevelName].LevelCode;
                    backupJob.CanonicalLevel = BackupLevelNameMap[backupJob.LevelName].CanonicalName;


                } // if
                else
                {

                    // fail back to client name
                    m = AwsConstants.instance.Match(eventDesc);
                    // Each fallback match runs on its own, and a later one can overwrite fields
                    // set by an earlier one.
                    if (m != null && m.Success)
                    {
                        backupJob.ClientName = m.Groups["instance"].Value.Trim();
                        if (_instanceIdToName.ContainsKey(backupJob.ClientName) && !string.IsNullOrEmpty(_instanceIdToName[backupJob.ClientName]))
                        {
                            backupJob.Description =
                                $"{backupJob.Description}; {backupJob.ClientName}";
                            backupJob.ClientName = _instanceIdToName[backupJob.ClientName];
                            isVirtualMachine = true;
                        }
                    } // if

                    // and then to target (so that we have something
                    // to match up with DescribeVolumes
                    m = AwsConstants.volume.Match(eventDesc);
                    // The captured group gets a "vol-" prefix so it matches volume-id keys, e.g.
                    // "0abc" becomes "vol-0abc".
                    if (m != null && m.Success)
                    {
                        backupJob.TargetName =
                            $"vol-{m.Groups["volume"].Value.Trim()}";
                    } // if

                    // fail back to copy
                    if (eventDesc.IndexOf("copy of Backup", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        // This case-insensitive substring check sets the copy level even when
                        // backupClientTarget1 did not match.
                        backupJob.LevelName = copyLevelName;
                        backupJob.LevelCode = BackupLevelNameMap[backupJob.LevelName].LevelCode;
                        backupJob.CanonicalLevel = BackupLevelNameMap[backupJob.LevelName].CanonicalName;
                    }// if

                    m = AwsConstants.backupPolicySchedule.Match(eventDesc);
                    if (m != null && m.Success)
                    {
                        // The captured policy and schedule replace the "Manual" defaults.
                        backupJob.PolicyName = m.Groups["policy"].Value.Trim();
                        backupJob.ScheduleName = m.Groups["schedule"].Value.Trim();

                        // Registers the policy with retention 0, overwriting any value already
                        // stored for that key.
                        _policyIdToRetention[backupJob.PolicyName] = 0;
                    }

                } // else

            } // else



            // substitute tag for volume id -- we need the volume id 
            // for other processing.

            if( _volIdToVolData.ContainsKey(backupJob.TargetName))
            {
                // The substitution happens only when the volume has a non-empty tag name; the zone
                // is copied only if it is also present.
                if(!string.IsNullOrEmpty(_volIdToVolData[backupJob.TargetName].tagName))
                {
                    if(!string.IsNullOrEmpty(_volIdToVolData[backupJob.TargetName].availabilityZone))
                    {
                        backupJob.GroupName = _volIdToVolData[backupJob.TargetName].availabilityZone;
                    }

                    // From here on TargetName holds the tag name, not the volume id.
                    backupJob.TargetName = _volIdToVolData[backupJob.TargetName].tagName;

                    // An orphan volume takes its tag name as the client.
                    if(backupJob.ClientName == AwsConstants.OrphanVolume ) { backupJob.ClientName = backupJob.TargetName; }
                }
            }


            DateTime eventTime = DateTime.MinValue.ToUniversalTime();
            // If parsing fails, the out parameter is left at DateTime.MinValue and StartDate stays
            // unset.
            if (DateTime.TryParse(ctEvent["eventTime"], out eventTime))
            { backupJob.StartDate = SelrifenUtils.ToSelrifenDate(eventTime.ToUniversalTime()); } // if
            backupJob.ExpirationDate = null; // not applicable
            backupJob.JobDuration = (0); // don't know the physical length of time that a snapshot takes




            // There is one BackupEvent per error field, so an event with both fields gets two,
            // each with ErrorCount 1.
            if ( ctEvent.ContainsKey( "errorCode" ))
            {

                BackupEvent be = new BackupEvent() { EventDate = backupJob.StartDate };

                be.MessageText = $"errorCode: {ctEvent["errorCode"]}";
                be.ErrorCount = (1);
                be.ErrorSet = ((int)ErrorSet.BACKUP_SOFTWARE_ERROR);
                backupJob.BackupEvent.Add(be);

            }

            if ( ctEvent.ContainsKey( "errorMessage" ))
            {

                BackupEvent be = new BackupEvent() { EventDate = backupJob.StartDate };
                be.MessageText = $"errorMessage: {ctEvent["errorMessage"]}";
                be.ErrorCount = 1;
                be.ErrorSet = ((int)ErrorSet.BACKUP_SOFTWARE_ERROR);
                backupJob.BackupEvent.Add(be);

            }

            // BackupJob BO property - assignments
            backupJob.GroupDate = backupJob.StartDate;
            // Group values mirror the job, so the group duration is 0 as well.
            backupJob.GroupDuration = backupJob.JobDuration;
            backupJob.GroupName = backupJob.PolicyName;

            // add unique values
            AddEncryptedAndImmutableValues(backupJob, trailEvent, null , null);

            // add unique
            if (!_backupJobs.ContainsKey(backupJob.Key))
            {
                // The first event per eventID is kept and duplicates are dropped, but the latest
                // date and the client are still updated below.
                _backupJobs.Add(backupJob.Key, backupJob);

            }

            // add as client to get sizes to unprotectedClients

            if( eventTime.ToUniversalTime() > _latestCompletionDate)
            {
                // The comparison is in UTC; an unparsed time (MinValue) never advances the latest
                // date.
                _latestCompletionDate = eventTime.ToUniversalTime();
            }

            if (_clients.ContainsKey(backupJob.ClientName))
            {
                // A client already known is only flagged as protected.
                _clients[backupJob.ClientName].IsProtected = true;
            }
            else
            {

                if (backupJob.ClientName.StartsWith(AwsConstants.AmiStart, true, null))
                {

                    // Names with the AMI prefix (matched case-insensitively) get no client entry,
                    // though the job was already stored.
                    return;
                }

                ClientData client = new ClientData();
                client.ClientName = backupJob.ClientName;
                client.ClientDescription = backupJob.Description;
                client.IsProtected = true;
                // Contact is "<AccountNumber>_<region display name>".
                client.Contact = string.Format(AccountNumber + "_" + aregion.DisplayName);
                // The client type follows isVirtualMachine: a resolved instance name means a cloud
                // VM, otherwise a cloud volume.
                client.CanonicalClientType = isVirtualMachine ? AwsConstants.cloudVM : AwsConstants.cloudVolume;
                client.ProprietaryClientType = isVirtualMachine ? AwsConstants.ec2Instance : AwsConstants.ebsVolume;

                _clients.Add(client.ClientName, client);

            } // else






        } // function


        #endregion
    }
}
