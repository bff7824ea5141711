/*
 * Turns AWS Backup backup jobs, copy jobs and restore jobs into InProgressBackupJob records,
 * stores each in _inProgressBackupJobs under its job id with its region in _jobKeyByRegion, and
 * marks the job's client as protected in _clients, adding the client if it is new. For backup and
 * copy jobs created by a plan, the plan is fetched and the rule matching the job gives the policy
 * name, the schedule name and an expiration taken from the rule's lifecycle. When such a job's
 * recovery point matches an EBS or EC2 entry already held in awsEbsSnapshotsForInprogress or
 * awsEc2SnapshotsForInprogress, those entries are updated and no new record is built. Otherwise
 * the client name is parsed from the ARN with the backupClient and backupClient1 patterns and
 * refined through idToInstance, _instanceIdToName and idToEFS, which must already be filled for
 * that renaming to happen. The job state is mapped to one of four status strings.
 */
using System;
using System.Collections.Concurrent;
using System.Text.RegularExpressions;
using System.Linq;


using Amazon;
using Amazon.EC2;
using Amazon.EC2.Model;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using DbLinq;
using Amazon.Backup;
using Amazon.Backup.Model;
using Amazon.S3;
using Amazon.S3.Model;
using Amazon.Runtime;
using Amazon.SecurityToken;
using Amazon.RDS;
using Amazon.RDS.Model;
using AwsNative.Utils;
using System.Diagnostics.CodeAnalysis;

namespace AwsNative
{
    partial class BackupDataCollector
    {
        #region Methods
        /// <summary>
        /// Builds or updates the in-progress record for one backup job in aregion, using client to
        /// read the job's backup plan and awsCredentials only to open an S3 client when tags are
        /// collected.
        /// </summary>
        private void CollectInProgressJob(Amazon.Backup.Model.BackupJob backup, RegionEndpoint aregion, AmazonBackupClient client,
            RequestExtension.DataCollectionSummary summary, AWSCredentials awsCredentials, TagResourceOrigin resourceOrigin)
        {
            // Stays null unless a matching plan rule is found, and that null is what
            // j.ExpirationDate receives for manual jobs.
            Nullable<long> expirationDateUtc = null;
            //states must be "Running", "Pending", "FailedIP", "SuccessIP"
            string policyName = "Automated", scheduleName = "Automated";
            // CreatedBy is set only for plan-created jobs; without it the names stay "Automated"
            // and no plan request is made.
            if (backup.CreatedBy != null)
            {
                //this is a scheduled backup job - see if can get the lifecycle
                var bpReq = new GetBackupPlanRequest();
                bpReq.BackupPlanId = backup.CreatedBy.BackupPlanId;
                bpReq.VersionId = backup.CreatedBy.BackupPlanVersion;

                // One GetBackupPlan call is made for each scheduled job, and a null response is
                // tolerated by the null-conditional chain in the loop below.
                GetBackupPlanResponse bp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.GetBackupPlan(bpReq));

                // A missing plan or rule list becomes an empty sequence, so the loop simply runs
                // zero times and the defaults stand.
                foreach (var rule in bp?.BackupPlan?.Rules ?? Enumerable.Empty<BackupRule>())
                {
                    // Only the rule that produced this job is used, and the break further down
                    // stops the search at the first match.
                    if (rule.RuleId == backup.CreatedBy?.BackupRuleId)
                    {
                        //found the rule match
                        if (rule.Lifecycle != null)
                        {
                            var eDate = backup.CreationDate;
                            // Expiration is creation time plus the rule's retention, e.g. a job
                            // created at 10:00 local with DeleteAfterDays 35 expires 35 days later
                            // at 10:00 local, and is converted to UTC afterwards.
                            eDate = eDate.AddDays(rule.Lifecycle.DeleteAfterDays);
                            expirationDateUtc = eDate.ToUniversalTime().ToSelrifenDate();
                        }
                        else
                        {
                            // A rule without a lifecycle keeps recovery points indefinitely, which
                            // is expressed as DateTime.MaxValue in the same date form.
                            expirationDateUtc = DateTime.MaxValue.ToSelrifenDate();
                        }

                        // From here on the plan and rule names replace "Automated" for any record
                        // this job produces, whether an updated snapshot entry or a new job.
                        policyName = bp.BackupPlan?.BackupPlanName;
                        scheduleName = rule.RuleName;

                        //only if its a snapshot since re-used from scheduled
                        if (backup.ResourceType.CompareTo(AwsConstants.ebsName) == 0)
                        {
                            // The client group of the recovery point ARN is the key under which
                            // the EBS snapshot was stored earlier, so matching it ties this job to
                            // that snapshot.
                            Match m = AwsConstants.backupClient.Match(backup.RecoveryPointArn ?? string.Empty);
                            if (m != null && m.Success)
                            {
                                string id = m.Groups["client"].Value.Trim();

                                if (awsEbsSnapshotsForInprogress.ContainsKey(id))
                                {
                                    awsEbsSnapshotsForInprogress[id].ExpirationDate = expirationDateUtc;
                                    awsEbsSnapshotsForInprogress[id].PolicyName = policyName;
                                    awsEbsSnapshotsForInprogress[id].ScheduleName = scheduleName;
                                    // The snapshot entry already represents this job, so the
                                    // method exits without building a job record or touching
                                    // _clients.
                                    return;
                                }
                            }
                        }

                        // EC2 is compared case-insensitively, unlike the ordinal CompareTo checks
                        // used for EBS, EFS and S3.
                        if (String.Compare(backup.ResourceType, AwsConstants.ec2Name, true) == 0)
                        {
                            Match m = AwsConstants.backupClient.Match(backup.RecoveryPointArn ?? string.Empty);
                            if (m != null && m.Success)
                            {
                                string id = m.Groups["client"].Value.Trim();

                                if (awsEc2SnapshotsForInprogress.ContainsKey(id))
                                {
                                    // Every entry stored under this id is updated: copy-level
                                    // entries get the copy-action lifecycle and a friendly client
                                    // name, other entries just get the rule's expiration.
                                    foreach (InProgressBackupJob inp in awsEc2SnapshotsForInprogress[id])
                                    {
                                        // A copy-level entry starts with the rule's own expiration
                                        // so that a rule without any copy-action lifecycle still
                                        // leaves a value.
                                        if (inp.ProprietaryLevel == copyLevelName)
                                        {
                                            inp.ExpirationDate = expirationDateUtc;

                                            // When several copy actions carry a lifecycle the last
                                            // one wins, e.g. actions with 30 and 90 days leave
                                            // creation plus 90 days.
                                            foreach (var copy in rule.CopyActions)
                                            {
                                                if (copy.Lifecycle != null)
                                                {
                                                    var eDate = backup.CreationDate;
                                                    eDate = eDate.AddDays(copy.Lifecycle.DeleteAfterDays);
                                                    inp.ExpirationDate = eDate.ToUniversalTime().ToSelrifenDate();
                                                }
                                            }

                                            // Swaps the instance id for its non-empty name and
                                            // keeps the id in the description, e.g. "jobId"
                                            // becomes "jobId; i-0abc" when the client becomes
                                            // "web-server".
                                            if (_instanceIdToName.ContainsKey(inp.ClientName)
                                                && !String.IsNullOrEmpty(_instanceIdToName[inp.ClientName]))
                                            {
                                                inp.Description = inp.Description + "; " + inp.ClientName;
                                                inp.ClientName = _instanceIdToName[inp.ClientName];
                                            }
                                        }
                                        else
                                        {
                                            inp.ExpirationDate = expirationDateUtc;
                                        }

                                        inp.PolicyName = policyName;
                                        inp.ScheduleName = scheduleName;
                                    }
                                    // All entries for the id have been updated, so no separate job
                                    // record is created for this EC2 job.
                                    return;
                                }
                            }
                        }

                        // The rule matched but no stored snapshot did, so the loop ends and a new
                        // record is built with the rule's names and expiration.
                        break;
                    }//end - found rule match

                }//end - for each rule
            }//end - if is scheduled

            // Backup jobs are always recorded at the full level; PolicyName and ScheduleName carry
            // either the defaults or the values found above.
            var j = new InProgressBackupJob()
            {
                ProprietaryLevel = this.fullLevelName, // we do not get incremental/differential backups
                PolicyName = policyName,
                ScheduleName = scheduleName,
                ProprietaryType = "Amazon S3",
                CanonicalType = AwsConstants.canonicalType
            };

            j.Key = backup.BackupJobId;
            // Level code and canonical name both come from the map entry for the level name chosen
            // above.
            j.LevelCode = BackupLevelNameMap[j.ProprietaryLevel].LevelCode;
            j.CanonicalLevel = BackupLevelNameMap[j.ProprietaryLevel].CanonicalName;
            j.Description = backup.BackupJobId;

            // The ARN is a starting value only; the pattern matches below replace it with a
            // shorter id when they succeed.
            j.ClientName = backup.ResourceArn ?? string.Empty; //it is an ARN all other job types will be converted to the right thing later, reduces code duplication
            j.TargetName = j.ClientName;
            j.ByteCount = AwsConstants.UnknownBytesCount;

            // backupClient is tried first and backupClient1 only when it fails; in every branch
            // TargetName is reset to follow the new ClientName.
            Match match = AwsConstants.backupClient.Match(j.ClientName ?? string.Empty);
            if (match != null && match.Success)
            {
                //sample arn:aws:ec2:us-east-1:123456789012:volume/vol-0123456789abcdef0
                j.ClientName = match.Groups["client"].Value.Trim();
                j.TargetName = j.ClientName;
            }
            else
            {
                match = AwsConstants.backupClient1.Match(j.ClientName ?? string.Empty);
                if (match != null && match.Success)
                {
                    //sample arn:aws:rds:us-east-1:123456789012:cluster:my-rdscluster
                    j.ClientName = match.Groups["client"].Value.Trim();
                    j.TargetName = j.ClientName;

                    // For a known database instance the target shows engine and version, e.g.
                    // Engine "mysql" and EngineVersion "8.0" give "mysql 8.0".
                    if (idToInstance.ContainsKey(j.ClientName))
                    {
                        j.TargetName = idToInstance[j.ClientName].Engine + " " + idToInstance[j.ClientName].EngineVersion;
                    }
                }
                else if (!String.IsNullOrEmpty(backup.ResourceName) && backup.ResourceType.CompareTo(AwsConstants.efsName) != 0)
                {
                    //For rds e.g. Database 'my-rdsserver' is not currently in the 'available' status and hence cannot be backed up at this time.
                    j.ClientName = backup.ResourceName;
                    // Reached only when neither pattern matched; EFS jobs are excluded here and
                    // keep the unparsed value.
                    j.TargetName = j.ClientName;
                }
            }

            // For EC2 the parsed id is kept in the description and the resource name becomes the
            // client when present, while TargetName keeps the parsed value.
            if (String.Compare(backup.ResourceType, AwsConstants.ec2Name, true) == 0)
            {
                j.Description = j.Description + "; " + j.ClientName;
                j.ClientName = backup.ResourceName ?? j.ClientName;
            }

            //this is EFS
            if (backup.ResourceType.CompareTo(AwsConstants.efsName) == 0 && idToEFS.ContainsKey(j.ClientName)
                && !String.IsNullOrEmpty(idToEFS[j.ClientName].Name))
            {
                // A known file system with a non-empty name is shown by that name, with the id
                // kept in the description.
                j.Description = j.Description + "; " + j.ClientName;
                j.ClientName = idToEFS[j.ClientName].Name;
                j.TargetName = j.ClientName;
            }

            // S3 tags are gathered only when CollectTags is on, with a new client for each such
            // job built from awsCredentials or, when those are null, the SDK's default
            // credentials.
            if (backup.ResourceType.CompareTo("S3") == 0 && this.CollectTags)
            {
                AmazonS3Client s3Client;

                if (awsCredentials != null)
                {
                    s3Client = new AmazonS3Client(awsCredentials, aregion);
                }
                else
                {
                    s3Client = new AmazonS3Client(aregion);
                }

                // Tags are looked up by the job's resource name but recorded against the final
                // ClientName, so this call has to come after all client renaming.
                CollectTagsForResource<AmazonS3Client>(s3Client,
                    backup.ResourceName, j.ClientName, backup.ResourceType, resourceOrigin);
            }


            // Start, queued and group times all equal the job's creation time in UTC.
            j.StartDateTime = backup.CreationDate.ToUniversalTime().ToSelrifenDate();
            j.ExpirationDate = expirationDateUtc;
            j.QueuedDateTime = j.StartDateTime;
            j.GroupDateTime = j.StartDateTime;

            // Only RUNNING, PENDING and FAILED are mapped explicitly; any other state, completed,
            // partial or otherwise, falls through to "SuccessIP".
            if (backup.State == BackupJobState.RUNNING)
            {
                j.Status = "Running";
            }
            else if (backup.State == BackupJobState.PENDING)
            {
                j.Status = "Pending";
            }
            else if (backup.State == BackupJobState.FAILED)
            {
                j.Status = "FailedIP";
            }
            else
            {
                //for partial completed and copying lets assume still in progress
                j.Status = "SuccessIP";
            }

            // The indexer assignment overwrites rather than duplicates when the same job id is
            // collected again, and the region map is kept keyed the same way.
            _inProgressBackupJobs[j.Key] = j;
            _jobKeyByRegion[j.Key] = aregion;

            // Clients are keyed by the final ClientName, so an existing client only gains
            // IsProtected and keeps its earlier description and types.
            if (_clients.ContainsKey(j.ClientName))
            {
                _clients[j.ClientName].IsProtected = true;
            }
            else
            {
                var c = new ClientData();
                c.ClientName = j.ClientName;
                c.ClientDescription = j.Description;
                c.IsProtected = true;
                // The contact joins account number and region display name with an underscore,
                // e.g. "123456789012_US East (N. Virginia)".
                c.Contact = string.Format(this.AccountNumber + "_" + aregion.DisplayName);

                var resourceTypeL = backup.ResourceType.ToLower();
                // Both type maps are keyed by the lowercased resource type, e.g. "EBS" is looked
                // up as "ebs".
                c.CanonicalClientType = ResorceTypeMapCanonical[resourceTypeL];
                c.ProprietaryClientType = ResorceTypeMapProprietary[resourceTypeL];
                _clients.Add(c.ClientName, c);
            } // ~add client
        }

        /// <summary>
        /// Follows the same steps as the backup-job overload for a copy job, but matches snapshots
        /// by the destination recovery point, guards a null rule list and null copy actions, and
        /// falls back to the "Unknown" level entry.
        /// </summary>
        private void CollectInProgressJob(CopyJob copy,
            Amazon.RegionEndpoint aregion, Amazon.Backup.AmazonBackupClient client, Selrifen.ManagedAPI.Extensions.RequestExtension.DataCollectionSummary summary,
            AWSCredentials awsCredentials, TagResourceOrigin resourceOrigin)
        {
            // Null unless a matching plan rule is found, so copy jobs without CreatedBy get no
            // expiration.
            Nullable<long> expirationDateUtc = null;
            //states must be "Running", "Pending", "FailedIP", "SuccessIP"
            string policyName = "Automated", scheduleName = "Automated";
            if (copy.CreatedBy != null)
            {
                //this is a scheduled backup job - see if can get the lifecycle
                var bpReq = new GetBackupPlanRequest();
                bpReq.BackupPlanId = copy.CreatedBy?.BackupPlanId;
                bpReq.VersionId = copy.CreatedBy?.BackupPlanVersion;

                // One plan request is made per scheduled copy job; a null response or rule list
                // skips the rule search below.
                GetBackupPlanResponse bp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.GetBackupPlan(bpReq));

                if (bp?.BackupPlan?.Rules != null)
                {
                    foreach (var rule in bp.BackupPlan?.Rules)
                    {
                        // The first rule whose id equals the copy job's rule id supplies the
                        // lifecycle and names; the break below ends the search there.
                        if (rule.RuleId == copy.CreatedBy?.BackupRuleId)
                        {
                            //found the rule match
                            if (rule.Lifecycle != null)
                            {
                                var eDate = copy.CreationDate;
                                eDate = eDate.AddDays(rule.Lifecycle.DeleteAfterDays);
                                // Retention is counted from the copy job's creation time, e.g.
                                // creation plus DeleteAfterDays 14 gives an expiration 14 days
                                // later, converted to UTC.
                                expirationDateUtc = eDate.ToUniversalTime().ToSelrifenDate();
                            }
                            else
                            {
                                // No lifecycle on the rule means the copy is kept indefinitely,
                                // written as DateTime.MaxValue.
                                expirationDateUtc = DateTime.MaxValue.ToSelrifenDate();
                            }

                            policyName = bp?.BackupPlan?.BackupPlanName;
                            scheduleName = rule.RuleName;

                            //only if its a snapshot since re-used from scheduled
                            if (copy.ResourceType.CompareTo(AwsConstants.ebsName) == 0)
                            {
                                // The destination recovery point is the snapshot this copy
                                // produced, so it is the one looked up among the stored EBS
                                // entries.
                                Match m = AwsConstants.backupClient.Match(copy.DestinationRecoveryPointArn ?? string.Empty);
                                if (m != null && m.Success)
                                {
                                    string id = m.Groups["client"].Value.Trim();

                                    if (awsEbsSnapshotsForInprogress.ContainsKey(id))
                                    {
                                        awsEbsSnapshotsForInprogress[id].ExpirationDate = expirationDateUtc;
                                        awsEbsSnapshotsForInprogress[id].PolicyName = policyName;
                                        awsEbsSnapshotsForInprogress[id].ScheduleName = scheduleName;
                                        // The matching snapshot entry stands for this copy job, so
                                        // no separate record or client update follows.
                                        return;
                                    }
                                }
                            }

                            if (String.Compare(copy.ResourceType, AwsConstants.ec2Name, true) == 0)
                            {
                                Match m = AwsConstants.backupClient.Match(copy.DestinationRecoveryPointArn ?? string.Empty);
                                if (m != null && m.Success)
                                {
                                    string id = m.Groups["client"].Value.Trim();

                                    // Each stored entry for this EC2 id gets the plan names; only
                                    // copy-level entries also get the copy-action lifecycle and
                                    // the friendly instance name.
                                    if (awsEc2SnapshotsForInprogress.ContainsKey(id))
                                    {
                                        foreach (InProgressBackupJob inp in awsEc2SnapshotsForInprogress[id])
                                        {
                                            if (inp.ProprietaryLevel == copyLevelName)
                                            {
                                                inp.ExpirationDate = expirationDateUtc;

                                                if (rule.CopyActions != null)
                                                {
                                                    // The last copy action with a lifecycle sets the
                                                    // expiration, overriding the rule value set just
                                                    // before.
                                                    foreach (var c in rule.CopyActions)
                                                    {
                                                        if (c.Lifecycle != null)
                                                        {
                                                            var eDate = copy.CreationDate;
                                                            eDate = eDate.AddDays(c.Lifecycle.DeleteAfterDays);
                                                            inp.ExpirationDate = eDate.ToUniversalTime().ToSelrifenDate();
                                                        }
                                                    }
                                                }

                                                // Renames the client from instance id to instance
                                                // name only when a non-empty name is known, keeping
                                                // the id in the description.
                                                if (_instanceIdToName.ContainsKey(inp.ClientName)
                                                    && !String.IsNullOrEmpty(_instanceIdToName[inp.ClientName]))
                                                {
                                                    inp.Description = inp.Description + "; " + inp.ClientName;
                                                    inp.ClientName = _instanceIdToName[inp.ClientName];
                                                }
                                            }
                                            else
                                            {
                                                inp.ExpirationDate = expirationDateUtc;
                                            }

                                            inp.PolicyName = policyName;
                                            inp.ScheduleName = scheduleName;
                                        }
                                        // Returning here means the EC2 entries were updated in
                                        // place and no new job record is made.
                                        return;
                                    }
                                }
                            }

                            // A rule matched but no stored snapshot did, so a fresh record is
                            // built below with the names found.
                            break;
                        }//end - found rule match

                    }//end - for each rule
                }
            }//end - if is scheduled

            // Copy jobs are recorded at the full level name, same as backup jobs.
            var j = new InProgressBackupJob()
            {
                ProprietaryLevel = this.fullLevelName, // we do not get incremental/differential backups
                PolicyName = policyName,
                ScheduleName = scheduleName,
                ProprietaryType = "Amazon S3",
                CanonicalType = AwsConstants.canonicalType
            };

            j.Key = copy.CopyJobId;
            // Falls back to the "Unknown" entry when the level name has no entry in
            // BackupLevelNameMap.
            if (BackupLevelNameMap.ContainsKey(j.ProprietaryLevel))
            {
                j.LevelCode = BackupLevelNameMap[j.ProprietaryLevel].LevelCode;
                j.CanonicalLevel = BackupLevelNameMap[j.ProprietaryLevel].CanonicalName;
            }
            else
            {
                j.LevelCode = BackupLevelNameMap["Unknown"].LevelCode;
                j.CanonicalLevel = BackupLevelNameMap["Unknown"].CanonicalName;
            }
            j.Description = copy.CopyJobId;
            // Uses the ARN when present, otherwise the resource name, otherwise an empty string,
            // before the patterns below try to shorten it.
            j.ClientName = copy.ResourceArn ?? copy.ResourceName ?? string.Empty; //it is an ARN all other job types will be converted to the right thing later, reduces code duplication
            j.TargetName = j.ClientName;
            j.ByteCount = AwsConstants.UnknownBytesCount;

            // Same two-pattern parsing as for backup jobs; only backupClient1 matches can turn
            // TargetName into the database engine and version.
            Match match = AwsConstants.backupClient.Match(j.ClientName ?? string.Empty);
            if (match != null && match.Success)
            {
                //sample arn:aws:ec2:us-east-1:123456789012:volume/vol-0123456789abcdef0
                j.ClientName = match.Groups["client"].Value.Trim();
                j.TargetName = j.ClientName;
            }
            else
            {
                match = AwsConstants.backupClient1.Match(j.ClientName ?? string.Empty);
                if (match != null && match.Success)
                {
                    //sample arn:aws:rds:us-east-1:123456789012:cluster:my-rdscluster
                    j.ClientName = match.Groups["client"].Value.Trim();
                    j.TargetName = j.ClientName;

                    if (idToInstance.ContainsKey(j.ClientName))
                    {
                        j.TargetName = idToInstance[j.ClientName].Engine + " " + idToInstance[j.ClientName].EngineVersion;
                    }
                }
                else if (!String.IsNullOrEmpty(copy.ResourceName) && copy.ResourceType.CompareTo(AwsConstants.efsName) != 0)
                {
                    //For rds e.g. Database 'my-rdsserver' is not currently in the 'available' status and hence cannot be backed up at this time.
                    j.ClientName = copy.ResourceName;
                    j.TargetName = j.ClientName;
                }
            }

            // For EC2 the parsed id moves into the description and the resource name, when
            // present, becomes the client.
            if (String.Compare(copy.ResourceType, AwsConstants.ec2Name, true) == 0)
            {
                j.Description = j.Description + "; " + j.ClientName;
                j.ClientName = copy.ResourceName ?? j.ClientName;
            }

            //this is EFS
            if (copy.ResourceType.CompareTo(AwsConstants.efsName) == 0 && idToEFS.ContainsKey(j.ClientName)
                && !String.IsNullOrEmpty(idToEFS[j.ClientName].Name))
            {
                // A file system found in idToEFS with a non-empty name is shown by that name.
                j.Description = j.Description + "; " + j.ClientName;
                j.ClientName = idToEFS[j.ClientName].Name;
                j.TargetName = j.ClientName;
            }

            if (copy.ResourceType.CompareTo("S3") == 0 && this.CollectTags)
            {
                AmazonS3Client s3Client;

                if (awsCredentials != null)
                {
                    s3Client = new AmazonS3Client(awsCredentials, aregion);
                }
                else
                {
                    s3Client = new AmazonS3Client(aregion);
                }

                // Tags are read for the copy's resource name and stored under the final
                // ClientName.
                CollectTagsForResource<AmazonS3Client>(s3Client,
                    copy.ResourceName, j.ClientName, copy.ResourceType, resourceOrigin);
            }


            // All three times come from the copy job's creation time in UTC.
            j.StartDateTime = copy.CreationDate.ToUniversalTime().ToSelrifenDate();
            j.ExpirationDate = expirationDateUtc;
            j.QueuedDateTime = j.StartDateTime;
            j.GroupDateTime = j.StartDateTime;

            // Copy job states are compared with BackupJobState values; anything other than
            // running, pending or failed is recorded as "SuccessIP".
            if (copy.State == BackupJobState.RUNNING)
            {
                j.Status = "Running";
            }
            else if (copy.State == BackupJobState.PENDING)
            {
                j.Status = "Pending";
            }
            else if (copy.State == BackupJobState.FAILED)
            {
                j.Status = "FailedIP";
            }
            else
            {
                //for partial completed and copying lets assume still in progress
                j.Status = "SuccessIP";
            }

            // Keyed by copy job id, so the record and its region are replaced if the same copy job
            // is seen again.
            _inProgressBackupJobs[j.Key] = j;
            _jobKeyByRegion[j.Key] = aregion;

            // An existing client is only marked protected; a new one is added with account and
            // region contact and types looked up by lowercased resource type.
            if (_clients.ContainsKey(j.ClientName))
            {
                _clients[j.ClientName].IsProtected = true;
            }
            else
            {
                var c = new ClientData();
                c.ClientName = j.ClientName;
                c.ClientDescription = j.Description;
                c.IsProtected = true;
                c.Contact = string.Format(this.AccountNumber + "_" + aregion.DisplayName);

                var resourceTypeL = copy.ResourceType.ToLower();
                c.CanonicalClientType = ResorceTypeMapCanonical[resourceTypeL];
                c.ProprietaryClientType = ResorceTypeMapProprietary[resourceTypeL];
                _clients.Add(c.ClientName, c);
            } // ~add client
        }

        /// <summary>
        /// Records a restore job with "Manual" names, the restore level and no expiration, without
        /// any plan lookup, tag collection or stored-snapshot matching.
        /// </summary>
        private void CollectInProgressJob(RestoreJobsListMember restore, RegionEndpoint aregion)
        {
            Nullable<long> expirationDateUtc = null;
            //states must be "Running", "Pending", "FailedIP", "SuccessIP"
            string policyName = "Manual", scheduleName = "Manual";

            var j = new InProgressBackupJob()
            {
                ProprietaryLevel = this.restoreLevelName,
                PolicyName = policyName,
                ScheduleName = scheduleName,
                ProprietaryType = "Amazon S3",
                CanonicalType = AwsConstants.canonicalType
            };

            j.Key = restore.RestoreJobId;
            j.LevelCode = BackupLevelNameMap[j.ProprietaryLevel].LevelCode;
            j.CanonicalLevel = BackupLevelNameMap[j.ProprietaryLevel].CanonicalName;
            j.Description = restore.RestoreJobId;

            // Starts from the ARN of the resource the restore created, or an empty string when
            // there is none.
            j.ClientName = restore.CreatedResourceArn ?? string.Empty; //it is an ARN all other job types will be converted to the right thing later, reduces code duplication
            j.TargetName = j.ClientName;
            j.ByteCount = AwsConstants.UnknownBytesCount;

            // The type group of the resourceType pattern, lowercased and looked up in
            // ResorceTypeMap, is used only for the EFS check below.
            Match match = resourceType.Match(j.ClientName ?? string.Empty);
            string proprietaryClientType = string.Empty;
            if (match != null && match.Success)
            {
                var resorceType = match.Groups["type"].Value.ToLower();
                if (ResorceTypeMap.ContainsKey(resorceType))
                {
                    proprietaryClientType = ResorceTypeMap[resorceType];
                }
            }

            // The same two patterns as the other overloads shorten the ARN; when neither matches,
            // the full ARN or empty string stays as the client name.
            match = AwsConstants.backupClient.Match(j.ClientName ?? string.Empty);
            if (match != null && match.Success)
            {
                //sample arn:aws:ec2:us-east-1:123456789012:volume/vol-0123456789abcdef0
                j.ClientName = match.Groups["client"].Value.Trim();
                j.TargetName = j.ClientName;
            }
            else
            {
                match = AwsConstants.backupClient1.Match(j.ClientName ?? string.Empty);
                if (match != null && match.Success)
                {
                    //sample arn:aws:rds:us-east-1:123456789012:cluster:my-rdscluster
                    j.ClientName = match.Groups["client"].Value.Trim();
                    j.TargetName = j.ClientName;

                    if (idToInstance.ContainsKey(j.ClientName))
                    {
                        j.TargetName = idToInstance[j.ClientName].Engine + " " + idToInstance[j.ClientName].EngineVersion;
                    }
                }
            }

            //this is EFS
            if (proprietaryClientType.IndexOf(AwsConstants.efsName) >= 0
                && idToEFS.ContainsKey(j.ClientName)
                && !String.IsNullOrEmpty(idToEFS[j.ClientName].Name))
            {
                j.Description = j.Description + "; " + j.ClientName;
                j.ClientName = idToEFS[j.ClientName].Name;
                j.TargetName = j.ClientName;
            }

            j.StartDateTime = restore.CreationDate.ToUniversalTime().ToSelrifenDate();
            j.ExpirationDate = expirationDateUtc;
            j.QueuedDateTime = j.StartDateTime;
            j.GroupDateTime = j.StartDateTime;

            // Restore statuses use RestoreJobStatus; any status other than running, pending or
            // failed becomes "SuccessIP".
            if (restore.Status == RestoreJobStatus.RUNNING)
            {
                j.Status = "Running";
            }
            else if (restore.Status == RestoreJobStatus.PENDING)
            {
                j.Status = "Pending";
            }
            else if (restore.Status == RestoreJobStatus.FAILED)
            {
                j.Status = "FailedIP";
            }
            else
            {
                //for partial completed and copying lets assume still in progress
                j.Status = "SuccessIP";
            }

            // Restore jobs share the same job and region maps as backup and copy jobs, keyed by
            // restore job id.
            _inProgressBackupJobs[j.Key] = j;
            _jobKeyByRegion[j.Key] = aregion;

            // An existing client keeps its types and is only marked protected; a new one always
            // gets cloud file system and FSx types regardless of proprietaryClientType.
            if (_clients.ContainsKey(j.ClientName))
            {
                _clients[j.ClientName].IsProtected = true;
            }
            else
            {
                var c = new ClientData();
                c.ClientName = j.ClientName;
                c.ClientDescription = j.Description;
                c.IsProtected = true;
                c.Contact = string.Format(this.AccountNumber + "_" + aregion.DisplayName);

                c.CanonicalClientType = AwsConstants.cloudFileSystem;
                c.ProprietaryClientType = AwsConstants.awsFSx; //its the only thing that can be restored from backup that is ambiguous
                _clients.Add(c.ClientName, c);
            } // ~add client
        }
        #endregion Methods
    }//end - class BackupDataCollector
}//end - namespace
