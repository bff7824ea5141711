/*
 * Turns AWS Backup backup jobs and restore jobs into the collector's BackupJob and
 * InProgressBackupJob entries, and runs the in-progress collection pass over every region. The
 * static tables translate level names and lowercase resource-type keys into display, proprietary
 * and canonical names, and the two regexes pull resource types and client ids out of ARNs and
 * messages. Each collect method builds a readable client name from shared lookups such as
 * idToInstance, idToEFS, _volIdToVolData and _instanceIdToName. It then writes into shared state:
 * _backupJobs, _inProgressBackupJobs, _jobKeyByRegion, _latestCompletionDate and the protection
 * flag in _clients. CollectInProgressDataV1 runs the EBS, RDS, DynamoDB and Redshift collectors
 * for each region first, and reads AWS Backup jobs in a second loop only for the regions flagged
 * during that pass.
 */
using Amazon;
using Amazon.Backup;
using Amazon.Backup.Model;
using Amazon.DynamoDBv2.Model;
using Amazon.EC2.Model;
using Amazon.IdentityManagement.Model;
using Amazon.RDS.Model;
using Amazon.Redshift.Model;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.SecurityToken.Model;
using AwsNative.Factories;
using AwsNative.Models;
using AwsNative.TemporaryResources.Strategies;
using AwsNative.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DbLinq.Factory;
using Task = System.Threading.Tasks.Task;
using Amazon.RDS;
using Selrifen.ManagedAPI.Extensions;
using Amazon.EC2;
using BackupJob = Selrifen.ManagedAPI.BackupJob;
using Amazon.CloudWatch.Model;
using Amazon.CloudWatch;
using Selrifen.ManagedAPI;
using static System.Linq.Enumerable;
using System.Net.NetworkInformation;
using DbLinq.Linq;
using System.Linq.Expressions;
using DbLinq.Vendor.Implementation;
using System.Threading.Tasks;


namespace AwsNative
{
    partial class BackupDataCollector
    {
        /// <summary>
        /// Every level carries LevelCode -1, so level codes here do not tell levels apart; only the
        /// names do. BackupLevelNameMap refers to these entries by position, so reordering this
        /// list changes which level each name maps to.
        /// </summary>
        private static readonly List<Level> BackupLevels = new List<Level>
        {
              //VALUE OF LEVEL CODE           VALUE OF LEVEL NAME
            new Level { LevelCode = -1, LevelName = "full",                 CanonicalName = "Full" },
            new Level { LevelCode = -1, LevelName = "copy",                 CanonicalName = "Copy" },
            new Level { LevelCode = -1, LevelName = "incremental",          CanonicalName = "Incremental" },
            new Level { LevelCode = -1, LevelName = "replication",          CanonicalName = "Replication Write" },
            new Level { LevelCode = -1, LevelName = "differential",         CanonicalName = "Differential" },
            new Level { LevelCode = -1, LevelName = "Unknown"  ,            CanonicalName = "Unknown" },
            new Level { LevelCode = -1, LevelName = "restore"  ,            CanonicalName = "Restore" }
        };

        /// <summary>
        /// Public and static, so these maps are shared by every BackupDataCollector instance and
        /// last for the whole process rather than for one collection run.
        /// </summary>
        public static Dictionary<string, ClientTag> _tags = new Dictionary<string, ClientTag>();
        public static Dictionary<string, ClientExtension> _clientExtensions = new Dictionary<string, ClientExtension>();
        public static Dictionary<string, ResourceCostDetails> _costByResource = new Dictionary<string, ResourceCostDetails>();
        public static HashSet<string> _linkedAccountSupportByAccount = new HashSet<string>();

        /// <summary>
        /// Keys are case-sensitive and match each level's LevelName. The collect methods index this
        /// map directly, so a level name not listed here throws KeyNotFoundException. Example:
        /// "full" resolves to BackupLevels[0], whose CanonicalName is "Full".
        /// </summary>
        public static readonly Dictionary<string, Level> BackupLevelNameMap = new Dictionary<string, Level>
        {
            { "Unknown", BackupLevels[5] },
            { "full", BackupLevels[0] },
            { "copy", BackupLevels[1] },
            { "differential", BackupLevels[4] },
            { "incremental", BackupLevels[2] },
            { "replication", BackupLevels[3] },
            { "restore", BackupLevels[6] }
        };

        /// <summary>
        /// Keyed by the lowercase service token that the resourceType regex takes from an ARN. The
        /// value plus " (AWS Backup)" becomes a restore job's ProprietaryType, and a token not
        /// listed leaves ProprietaryType as plain "AWS Backup".
        /// </summary>
        public static readonly Dictionary<string, string> ResorceTypeMap = new Dictionary<string, string>
        {
            {"ec2", AwsConstants.ec2Name},
            {"ebs", AwsConstants.ebsName},
            {"rds", "RDS"},
            {"dynamodb", AwsConstants.dynamoDBName},
            {"efs", AwsConstants.efsName},
            {"s3", "S3"},
            {"aurora", "Aurora"},
            { "cloudformation", "CloudFormation" },
            { "documentdb", "DocumentDB" },
            {"fsx", AwsConstants.fsName},
            {"neptune", "Neptune"},
            {"redshift", AwsConstants.rsName},
            {"sap hana on amazon ec2", "SAP HANA on Amazon EC2"},
            {"storage gateway", "Storage Gateway"},
            {"timestream", "Timestream"},
            {"virtualmachine", "VirtualMachine"},
        };

        /// <summary>
        /// Uses the same lowercase keys as ResorceTypeMap, plus the aliases "aurora-mysql" and
        /// "docdb", and maps them to product-style names.
        /// </summary>
        public static readonly Dictionary<string, string> ResorceTypeMapProprietary = new Dictionary<string, string>
        {
            {"ec2", AwsConstants.ec2Instance},
            {"ebs", AwsConstants.ebsVolume},
            {"rds", AwsConstants.awsRDS},
            {"dynamodb",AwsConstants.awsDynamoDB},
            {"efs", AwsConstants.awsEFS},
            {"s3", "Amazon S3"},
            {"aurora", "Amazon Aurora"},
            {"aurora-mysql", "Amazon Aurora"},
            { "cloudformation", "Amazon DocumentDB" },
            { "documentdb", "Amazon DocumentDB" },
            { "docdb", "Amazon DocumentDB" },
            {"fsx", AwsConstants.awsFSx},
            {"neptune", "Amazon Neptune"},
            {"redshift", AwsConstants.awsRedshift},
            {"sap hana on amazon ec2", "SAP HANA on Amazon EC2"},
            {"storage gateway", "AWS Storage Gateway"},
            {"timestream", "Amazon Timestream"},
            {"virtualmachine", AwsConstants.cloudVM},
        };

        /// <summary>
        /// Maps the same lowercase keys to vendor-neutral categories, so several services share one
        /// value. For example "rds", "aurora" and "sap hana on amazon ec2" all give
        /// AwsConstants.cloudDatabase.
        /// </summary>
        public static readonly Dictionary<string, string> ResorceTypeMapCanonical = new Dictionary<string, string>
        {
            {"ec2", AwsConstants.cloudVM},
            {"ebs", AwsConstants.cloudVolume},
            {"rds", AwsConstants.cloudDatabase},
            {"dynamodb", AwsConstants.cloudNoSQLDatabase},
            {"efs", AwsConstants.cloudFileSystem},
            {"s3", "Cloud Bucket"},
            {"aurora", AwsConstants.cloudDatabase},
            { "cloudformation", "Amazon DocumentDB" },
            { "documentdb", AwsConstants.cloudNoSQLDatabase },
            {"fsx", AwsConstants.cloudFileSystem},
            {"neptune", AwsConstants.cloudNoSQLDatabase},
            {"redshift", AwsConstants.cloudDataWarehouse},
            {"sap hana on amazon ec2", AwsConstants.cloudDatabase},
            {"storage gateway", "AWS Storage Gateway"},
            {"timestream", "Amazon Timestream"},
            {"virtualmachine", AwsConstants.cloudVM},
        };

        /// <summary>
        /// Plain property bag describing one client. ClientDescription has an internal setter, so
        /// only code in this assembly can assign it.
        /// </summary>
        public class ClientData
        {
            public string ClientName { get; set; }
            public string ClientOs { get; set; }
            public string Contact { get; set; }
            public string CanonicalClientType { get; set; }
            public string ProprietaryClientType { get; set; }
            public string Tag { get; set; }
            public string Vm_Uuid { get; set; }
            public bool IsProtected { get; set; }
            public string ClientDescription { get; internal set; }
        }

        public partial struct VolumeData
        {
            /// <summary>
            /// Instance id for the volume. In CollectBackupJobV1 a non-empty value replaces the
            /// volume id as the job's client.
            /// </summary>
            public string instanceId;
            /// <summary>
            /// When set, the EBS job target reads "&lt;tagName&gt; (&lt;volume id&gt;)"; when
            /// empty, the bare volume id is kept.
            /// </summary>
            public string tagName;
            /// <summary>
            /// When set, it is appended after a space to the job's GroupName.
            /// </summary>
            public string availabilityZone;
        }

        /// <summary>
        /// Captures the text between "Started copy of snapshot" and "from region" as client, and
        /// the rest as target. Matching ignores case, and because .* is greedy the client runs up
        /// to the last " from region ".
        /// </summary>
        public static Regex copyClient = new Regex(@"Started copy of snapshot (?<client>.*) from region (?<target>.*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Captures the alphanumeric run after the first "aws:". For an ARN such as
        /// arn:aws:rds:region:account:db:name the type group is "rds", because the run stops at the
        /// next colon. The group is empty if a colon follows directly.
        /// </summary>
        public static Regex resourceType = new Regex(@"aws:(?<type>[a-zA-Z0-9]*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Builds an InProgressBackupJob for one AWS Backup restore job, with the restore level and
        /// a "Manual" policy and schedule, and stores it under the restore job id. Unlike the
        /// completed-restore path it keeps RUNNING jobs, and it also records the job's region in
        /// _jobKeyByRegion.
        /// </summary>
        private void CollectInProgressJobV1(RestoreJobsListMember restore, RegionEndpoint aregion)
        {
            // Restore jobs get no retention here, so the expiration stays null.
            long? expirationDate = null;

            string policyName = "Manual";
            string scheduleName = "Manual";
            var inProgressJob = new InProgressBackupJob
            {
                ProprietaryLevel = restoreLevelName,
                PolicyName = policyName,
                ScheduleName = scheduleName,
                CanonicalType = AwsConstants.canonicalType,
            };

            inProgressJob.Key = restore.RestoreJobId;
            // Throws if restoreLevelName is not a key of BackupLevelNameMap.
            inProgressJob.LevelCode = BackupLevelNameMap[inProgressJob.ProprietaryLevel].LevelCode;
            inProgressJob.CanonicalLevel = BackupLevelNameMap[inProgressJob.ProprietaryLevel].CanonicalName;
            inProgressJob.Description = restore.RestoreJobId;
            // The created resource ARN is the starting client name. An absent ARN becomes an empty
            // string, so the regex matches below never receive null.
            inProgressJob.ClientName = (restore.CreatedResourceArn ?? string.Empty);
            inProgressJob.TargetName = inProgressJob.ClientName;
            inProgressJob.ByteCount = restore.BackupSizeInBytes;
            inProgressJob.ProprietaryType = "AWS Backup";
            // Example: an ARN beginning arn:aws:ec2: yields type "ec2", giving ProprietaryType
            // AwsConstants.ec2Name + " (AWS Backup)". An unlisted type keeps "AWS Backup".
            Match m = resourceType.Match(inProgressJob.ClientName);
            if (m != null && m.Success)
            {
                string type = m.Groups["type"].Value.ToLower();
                if (ResorceTypeMap.ContainsKey(type))
                {
                    inProgressJob.ProprietaryType = ResorceTypeMap[type] + " (AWS Backup)";
                }
            }
            // The first pattern that matches wins. backupClient is tried first, and backupClient1
            // runs only if it fails; only that second pattern leads to the idToInstance lookup.
            m = AwsConstants.backupClient.Match(inProgressJob.ClientName);
            if (m != null && m.Success)
            {
                inProgressJob.ClientName = m.Groups["client"].Value.Trim();
                inProgressJob.TargetName = inProgressJob.ClientName;
            }
            else
            {
                m = AwsConstants.backupClient1.Match(inProgressJob.ClientName);
                if (m != null && m.Success)
                {
                    inProgressJob.ClientName = m.Groups["client"].Value.Trim();
                    inProgressJob.TargetName = inProgressJob.ClientName;
                    // For a known instance the target shows engine and version instead of the id,
                    // and the byte count switches to allocated storage.
                    if (idToInstance.ContainsKey(inProgressJob.ClientName))
                    {
                        inProgressJob.TargetName = idToInstance[inProgressJob.ClientName].Engine + " " + idToInstance[inProgressJob.ClientName].EngineVersion;
                        if (restore.Status != RestoreJobStatus.FAILED)
                        {
                            // AllocatedStorage is multiplied by 1024³, so 20 becomes
                            // 21,474,836,480 bytes. Failed restores keep the size reported by AWS
                            // Backup.
                            inProgressJob.ByteCount = (long)(idToInstance[inProgressJob.ClientName].AllocatedStorage * 1024L * 1024L * 1024L);
                        }
                    }
                }
            }
            // Applies when ProprietaryType contains AwsConstants.efsName. That value only comes
            // from the ARN token mapping above, so an unmapped ARN skips this step.
            if (inProgressJob.ProprietaryType.IndexOf(AwsConstants.efsName) >= 0)
            {
                if (idToEFS.ContainsKey(inProgressJob.ClientName))
                {
                    // With a file-system name the display becomes "<name> (<id>)", e.g. "shared
                    // (fs-1)"; without one the bare id stays. The size is read from idToEFS before
                    // ClientName is overwritten, because the lookup key is the id.
                    string name = string.IsNullOrEmpty(idToEFS[inProgressJob.ClientName].Name) ? inProgressJob.ClientName : idToEFS[inProgressJob.ClientName].Name + " (" + inProgressJob.ClientName + ")";
                    inProgressJob.ByteCount = idToEFS[inProgressJob.ClientName].SizeInBytes.Value;
                    inProgressJob.ClientName = name;
                    inProgressJob.TargetName = name;
                }
            }
            // Start, queued and group times are all the restore's creation time, converted to UTC
            // and then to the Selrifen date value.
            inProgressJob.StartDateTime = restore.CreationDate.ToUniversalTime().ToSelrifenDate();
            inProgressJob.ExpirationDate = expirationDate;
            inProgressJob.QueuedDateTime = inProgressJob.StartDateTime;
            inProgressJob.GroupDateTime = inProgressJob.StartDateTime;
            // Any status other than RUNNING, PENDING or FAILED, such as COMPLETED, is recorded as
            // "SuccessIP".
            if (restore.Status == RestoreJobStatus.RUNNING)
            {
                inProgressJob.Status = "Running";
            }
            else if (restore.Status == RestoreJobStatus.PENDING)
            {
                inProgressJob.Status = "Pending";
            }
            else if (restore.Status == RestoreJobStatus.FAILED)
            {
                inProgressJob.Status = "FailedIP";
            }
            else
            {
                inProgressJob.Status = "SuccessIP";
            }

            // Uses indexer assignment, so a repeated restore job id replaces the earlier entry in
            // both maps instead of throwing.
            _inProgressBackupJobs[inProgressJob.Key] = inProgressJob;
            _jobKeyByRegion[inProgressJob.Key] = aregion;
            // The lookup uses the final, decorated ClientName, so a client is flagged only when
            // _clients is keyed in that same form.
            if (_clients.ContainsKey(inProgressJob.ClientName))
            {
                _clients[inProgressJob.ClientName].IsProtected = true;
            }
        }

        /// <summary>
        /// Converts one finished AWS Backup backup job into a full-level BackupJob. When the job
        /// came from a backup plan, the matching plan rule supplies policy, schedule and
        /// expiration. For EBS and EC2 resources whose snapshots were already collected, those
        /// snapshot entries are updated instead, and no new job is created.
        /// </summary>
        private void CollectBackupJobV1(Amazon.Backup.Model.BackupJob backup, RegionEndpoint aregion, AmazonBackupClient client,
            AWSCredentials awsCredentials, TagResourceOrigin resourceOrigin)
        {
            // Running jobs are left out of this finished-job path.
            if (backup.State == BackupJobState.RUNNING)
            {
                return;
            }

            long? expirationDate = null;

            // These defaults stay in place when the job has no CreatedBy plan reference or when no
            // plan rule matches its rule id.
            var policyName = "Automated";
            var scheduleName = "Automated";
            if (backup.CreatedBy != null)
            {
                GetBackupPlanRequest bpReq = new GetBackupPlanRequest();
                bpReq.BackupPlanId = backup.CreatedBy.BackupPlanId;
                bpReq.VersionId = backup.CreatedBy.BackupPlanVersion;
                // The plan is fetched at the exact version that created the job. A null response
                // or missing rules gives an empty loop, which keeps the "Automated" defaults.
                GetBackupPlanResponse bpRes = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.GetBackupPlan(bpReq));
                foreach (BackupRule rule in bpRes?.BackupPlan?.Rules ?? new List<BackupRule>())
                {
                    if (rule.RuleId == backup.CreatedBy.BackupRuleId)
                    {
                        if (rule.Lifecycle != null)
                        {
                            // Expiration is the creation time plus DeleteAfterDays, so 35 days
                            // puts it 35 days after CreationDate. A rule without a lifecycle never
                            // expires, which is recorded as DateTime.MaxValue.
                            expirationDate = backup.CreationDate.AddDays(rule.Lifecycle.DeleteAfterDays).ToUniversalTime().ToSelrifenDate();
                        }
                        else
                        {
                            expirationDate = DateTime.MaxValue.ToSelrifenDate();
                        }

                        policyName = bpRes.BackupPlan.BackupPlanName;
                        scheduleName = rule.RuleName;

                        // The EBS comparison is case-sensitive, unlike the EC2 check below. The
                        // client captured from the recovery point ARN is the key into
                        // awsEbsSnapshots.
                        if (backup.ResourceType.CompareTo(AwsConstants.ebsName) == 0 && !string.IsNullOrEmpty(backup.RecoveryPointArn))
                        {
                            Match m = AwsConstants.backupClient.Match(backup.RecoveryPointArn);
                            if (m != null && m.Success)
                            {
                                string arn = m.Groups["client"].Value.Trim();
                                if (awsEbsSnapshots.ContainsKey(arn))
                                {
                                    awsEbsSnapshots[arn].ExpirationDate = expirationDate;
                                    awsEbsSnapshots[arn].PolicyName = policyName;
                                    awsEbsSnapshots[arn].ScheduleName = scheduleName;
                                    // Duration is the job's completion time minus the snapshot's
                                    // own StartDate, and is stored only when that difference is
                                    // positive. Otherwise the snapshot keeps its existing
                                    // duration.
                                    if (backup.CompletionDate > backup.CreationDate)
                                    {
                                        long ticks = backup.CompletionDate.ToUniversalTime().ToSelrifenDate();
                                        if (ticks > awsEbsSnapshots[arn].StartDate)
                                        {
                                            awsEbsSnapshots[arn].JobDuration = ticks - awsEbsSnapshots[arn].StartDate;
                                            awsEbsSnapshots[arn].GroupDuration = awsEbsSnapshots[arn].JobDuration;
                                        }
                                    }
                                    // The snapshot entry already stands for this job, so returning
                                    // here avoids a second, full-level entry.
                                    return;
                                }
                            }
                            // Snapshot not found: a job that is not COMPLETED, e.g. FAILED, breaks
                            // out and is saved as its own full job. A COMPLETED job with no
                            // snapshot produces nothing.
                            if (backup.State != BackupJobState.COMPLETED)
                            {
                                break;
                            }
                            return;
                        }
                        // Matches the EC2 type ignoring case. awsEc2Snapshots holds a list of jobs
                        // per recovery point client, and every job in that list is updated.
                        if (string.Compare(backup.ResourceType, AwsConstants.ec2Name, true) == 0)
                        {
                            // copy of ec2 has different state COMPLETED_WITH_ISSUES not COMPLETED
                            Match m = AwsConstants.backupClient.Match(backup.RecoveryPointArn);
                            if (m != null && m.Success)
                            {
                                string ec2Arn = m.Groups["client"].Value.Trim();
                                if (awsEc2Snapshots.ContainsKey(ec2Arn))
                                {
                                    foreach (BackupJob job in awsEc2Snapshots[ec2Arn])
                                    {
                                        // Copy-level jobs start from the rule's expiration, then
                                        // each copy action with a lifecycle overwrites it, so the
                                        // last such action wins. Example: a rule of 35 days and a
                                        // copy action of 90 days give creation plus 90 days.
                                        if (job.LevelName == copyLevelName)
                                        {
                                            job.ExpirationDate = expirationDate;
                                            foreach (CopyAction action in rule.CopyActions)
                                            {
                                                if (action.Lifecycle != null)
                                                {
                                                    job.ExpirationDate = backup.CreationDate.AddDays(action.Lifecycle.DeleteAfterDays).ToUniversalTime().ToSelrifenDate();
                                                }
                                            }
                                            // Renames the client to "<instance name> (<instance
                                            // id>)", but only when a non-empty name is known for
                                            // the id.
                                            if (_instanceIdToName.ContainsKey(job.ClientName) && (!string.IsNullOrEmpty(_instanceIdToName[job.ClientName])))
                                            {
                                                job.ClientName = _instanceIdToName[job.ClientName] + " (" + job.ClientName + ")";
                                            }
                                        }
                                        else
                                        {
                                            job.ExpirationDate = expirationDate;
                                        }
                                        job.PolicyName = policyName;
                                        job.ScheduleName = scheduleName;

                                        // Relabels the existing entries with the backup's resource
                                        // type plus " (AWS Backup)".
                                        job.ProprietaryType = backup.ResourceType + " (AWS Backup)";
                                        if (backup.CompletionDate > backup.CreationDate)
                                        {
                                            long ticks = backup.CompletionDate.ToUniversalTime().ToSelrifenDate();
                                            if (ticks > job.StartDate)
                                            {
                                                job.JobDuration = ticks - job.StartDate;
                                                job.GroupDuration = job.JobDuration;
                                            }
                                        }
                                    }
                                    return;
                                }
                            }
                            // Same rule as EBS: a job that is not COMPLETED falls through to
                            // create its own job, and a COMPLETED one without a matching snapshot
                            // is dropped.
                            if (backup.State != BackupJobState.COMPLETED)
                            {
                                break;
                            }
                            return;
                        }
                        // For other resource types the search stops at the matching rule, and the
                        // plan's names and expiration carry over to the new job.
                        break;
                    }
                }
            }

            // ok to save full backup
            var job1 = new BackupJob
            {
                LevelName = fullLevelName,
                PolicyName = policyName,
                ScheduleName = scheduleName,
                GroupName = GetGroupName(aregion),
                CanonicalType = AwsConstants.canonicalType
            };

            // The AWS Backup job id is reused as key, description and group session.
            job1.Key = backup.BackupJobId;
            job1.RemediationUrl = _linkFactory.Factory(backup, aregion);
            // fullLevelName must be a key of BackupLevelNameMap, or these lookups throw.
            job1.LevelCode = BackupLevelNameMap[job1.LevelName].LevelCode;
            job1.CanonicalLevel = BackupLevelNameMap[job1.LevelName].CanonicalName;
            job1.Description = backup.BackupJobId;
            job1.ClientName = (backup.ResourceArn ?? string.Empty);
            job1.TargetName = job1.ClientName;
            job1.GroupSession = backup.BackupJobId;
            job1.ProprietaryType = backup.ResourceType + " (AWS Backup)";
            job1.ByteCount = backup.BackupSizeInBytes;

            // The client name is tried from three sources in order: backupClient on the resource
            // ARN, then backupClient1 with instance details, then the job's ResourceName. The
            // ResourceName fallback is skipped for EFS and EBS, whose ids are resolved from their
            // own lookups below.
            Match m1 = AwsConstants.backupClient.Match(job1.ClientName);
            if (m1 != null && m1.Success)
            {
                job1.ClientName = m1.Groups["client"].Value.Trim();
                job1.TargetName = job1.ClientName;
            }
            else
            {
                m1 = AwsConstants.backupClient1.Match(job1.ClientName);
                if (m1 != null && m1.Success)
                {
                    job1.ClientName = m1.Groups["client"].Value.Trim();
                    job1.TargetName = job1.ClientName;
                    if (idToInstance.ContainsKey(job1.ClientName))
                    {
                        job1.TargetName = idToInstance[job1.ClientName].Engine + " " + idToInstance[job1.ClientName].EngineVersion;
                        if (backup.State != BackupJobState.FAILED)
                        {
                            job1.ByteCount = (long)(idToInstance[job1.ClientName].AllocatedStorage * 1024L * 1024L * 1024L);
                        }
                        // Appends the instance's availability zone, giving a group name of the
                        // form "<region group name> <zone>".
                        job1.GroupName += (" " + idToInstance[job1.ClientName].AvailabilityZone);
                    }
                }
                else if (!string.IsNullOrEmpty(backup.ResourceName) && backup.ResourceType.CompareTo(AwsConstants.efsName) != 0 && backup.ResourceType.CompareTo(AwsConstants.ebsName) != 0)
                {
                    job1.ClientName = backup.ResourceName;
                    job1.TargetName = job1.ClientName;
                }
            }
            // Here EFS is matched on ResourceType, not on ProprietaryType as in the restore paths.
            if (backup.ResourceType.CompareTo(AwsConstants.efsName) == 0)
            {
                if (idToEFS.ContainsKey(job1.ClientName))
                {
                    string name = string.IsNullOrEmpty(idToEFS[job1.ClientName].Name) ? job1.ClientName : idToEFS[job1.ClientName].Name + " (" + job1.ClientName + ")";
                    job1.ByteCount = idToEFS[job1.ClientName].SizeInBytes.Value;
                    job1.ClientName = name;
                    job1.TargetName = name;
                }
            }
            else if (backup.ResourceType.CompareTo(AwsConstants.ebsName) == 0 && _volIdToVolData.ContainsKey(job1.ClientName))
            {
                // For a known volume the target becomes the tagged volume name, while the client
                // becomes the volume's instance, named when possible. Example: volume vol-1 tagged
                // "data" with instance i-1 named "app" gives target "data (vol-1)" and client "app
                // (i-1)".
                String volId = job1.ClientName;
                if (!string.IsNullOrEmpty(_volIdToVolData[volId].tagName))
                {
                    job1.ClientName = _volIdToVolData[volId].tagName + " (" + volId + ")";
                }
                job1.TargetName = job1.ClientName;
                if (!string.IsNullOrEmpty(_volIdToVolData[volId].instanceId))
                {
                    job1.ClientName = _volIdToVolData[volId].instanceId;
                    if (_instanceIdToName.ContainsKey(job1.ClientName) && !string.IsNullOrEmpty(_instanceIdToName[job1.ClientName]))
                    {
                        job1.ClientName = _instanceIdToName[job1.ClientName] + " (" + job1.ClientName + ")";
                    }
                }
                if (!string.IsNullOrEmpty(_volIdToVolData[volId].availabilityZone))
                {
                    job1.GroupName += (" " + _volIdToVolData[volId].availabilityZone);
                }
            }

            // S3 is matched only by the exact, case-sensitive string "S3".
            if (backup.ResourceType.CompareTo("S3") == 0)
            {
                if (CollectTags)
                {
                    // Without explicit credentials the S3 client is built from the region alone,
                    // so the SDK resolves credentials through its default chain.
                    AmazonS3Client s3_client = (awsCredentials is null)
                        ? new AmazonS3Client(aregion)
                        : new AmazonS3Client(awsCredentials, aregion);
                    CollectTagsForResource(s3_client, backup.ResourceName, job1.ClientName, backup.ResourceType, resourceOrigin);
                }
                // Protected bytes come from CollectSizeForS3Resources for the resource at the
                // backup's creation time, whether or not tags are collected.
                job1.BytesProtected = CollectSizeForS3Resources(awsCredentials, aregion, backup.ResourceName, backup.CreationDate.ToUniversalTime());
            }

            job1.StartDate = backup.CreationDate.ToUniversalTime().ToSelrifenDate();
            job1.ExpirationDate = expirationDate;
            job1.JobDuration = 0;
            // Duration stays 0 unless completion is later than creation.
            if (backup.CompletionDate > backup.CreationDate)
            {
                job1.JobDuration = backup.CompletionDate.ToSelrifenDate() - backup.CreationDate.ToSelrifenDate();
            }

            // Each job is its own group, so group date and duration copy the job's values.
            job1.GroupDate = job1.StartDate;
            job1.GroupDuration = job1.JobDuration;

            //CREATE AND ADD TO BACKUP JOBS EVENTS FOR RELATED BACKUP JOB
            BackupEvent backupEvent = new BackupEvent
            {
                ErrorCount = 0,
                ErrorSet = 0,
                EventDate = job1.StartDate,
                MessageText = "Request completed successfully."
            };

            // A failed job replaces the success text with the status message from AWS Backup and
            // counts one error. Its error set is the hash code of the BACKUP_MEDIA_IO_ERROR enum
            // member.
            if (backup.State == BackupJobState.FAILED)
            {
                backupEvent.MessageText = backup.StatusMessage;
                backupEvent.ErrorCount = 1;
                backupEvent.ErrorSet = ErrorSet.BACKUP_MEDIA_IO_ERROR.GetHashCode();
            }
            job1.BackupEvent.Add(backupEvent);

            // The first entry wins: a job id seen before keeps its earlier BackupJob, unlike the
            // in-progress map, which is overwritten.
            if (!_backupJobs.ContainsKey(job1.Key))
            {
                _backupJobs.Add(job1.Key, job1);
            }

            // Keeps the newest completion time seen across all processed jobs, in UTC.
            if (backup.CompletionDate.ToUniversalTime() > _latestCompletionDate)
            {
                _latestCompletionDate = backup.CompletionDate.ToUniversalTime();
            }

            if (_clients.ContainsKey(job1.ClientName))
            {
                _clients[job1.ClientName].IsProtected = true;
            }
        }

        /// <summary>
        /// Converts a finished AWS Backup restore job into a restore-level BackupJob with "Manual"
        /// policy and schedule and no expiration. Name resolution follows CollectInProgressJobV1,
        /// but this result also gets a group name, a remediation link and a duration, and goes into
        /// _backupJobs.
        /// </summary>
        private void CollectBackupJobV1(RestoreJobsListMember restore, RegionEndpoint aregion)
        {
            // Only RUNNING restores are skipped here; PENDING ones still produce a job.
            if (restore.Status == RestoreJobStatus.RUNNING)
            {
                return;
            }

            long? expirationDate = null;

            string policyName = "Manual";
            string scheduleName = "Manual";
            var backup = new BackupJob
            {
                LevelName = restoreLevelName,
                PolicyName = policyName,
                ScheduleName = scheduleName,
                GroupName = GetGroupName(aregion),
                CanonicalType = AwsConstants.canonicalType,
            };

            backup.RemediationUrl = _linkFactory.Factory(restore, aregion);

            backup.Key = restore.RestoreJobId;
            backup.LevelCode = BackupLevelNameMap[backup.LevelName].LevelCode;
            backup.CanonicalLevel = BackupLevelNameMap[backup.LevelName].CanonicalName;
            backup.Description = restore.RestoreJobId;
            backup.ClientName = (restore.CreatedResourceArn ?? string.Empty);
            backup.TargetName = backup.ClientName;
            backup.GroupSession = restore.RestoreJobId;
            backup.ProprietaryType = "AWS Backup";
            // ProprietaryType comes from the created resource's ARN service token, e.g. "rds"
            // gives "RDS (AWS Backup)".
            Match m = resourceType.Match(backup.ClientName);
            if (m != null && m.Success)
            {
                string type = m.Groups["type"].Value.ToLower();
                if (ResorceTypeMap.ContainsKey(type))
                {
                    backup.ProprietaryType = ResorceTypeMap[type] + " (AWS Backup)";
                }
            }
            backup.ByteCount = restore.BackupSizeInBytes;
            // Unlike the backup-job path, there is no ResourceName fallback and no availability
            // zone added to the group name.
            m = AwsConstants.backupClient.Match(backup.ClientName);
            if (m != null && m.Success)
            {
                backup.ClientName = m.Groups["client"].Value.Trim();
                backup.TargetName = backup.ClientName;
            }
            else
            {
                m = AwsConstants.backupClient1.Match(backup.ClientName);
                if (m != null && m.Success)
                {
                    backup.ClientName = m.Groups["client"].Value.Trim();
                    backup.TargetName = backup.ClientName;
                    if (idToInstance.ContainsKey(backup.ClientName))
                    {
                        backup.TargetName = idToInstance[backup.ClientName].Engine + " " + idToInstance[backup.ClientName].EngineVersion;
                        if (restore.Status != RestoreJobStatus.FAILED)
                        {
                            backup.ByteCount = (long)(idToInstance[backup.ClientName].AllocatedStorage * 1024L * 1024L * 1024L);
                        }
                    }
                }
            }
            // EFS detection is a substring check on ProprietaryType, so it depends on the ARN
            // token mapping above.
            if (backup.ProprietaryType.IndexOf(AwsConstants.efsName) >= 0)
            {
                if (idToEFS.ContainsKey(backup.ClientName))
                {
                    string name = string.IsNullOrEmpty(idToEFS[backup.ClientName].Name) ? backup.ClientName : idToEFS[backup.ClientName].Name + " (" + backup.ClientName + ")";
                    backup.ByteCount = idToEFS[backup.ClientName].SizeInBytes.Value;
                    backup.ClientName = name;
                    backup.TargetName = name;
                }
            }
            backup.StartDate = restore.CreationDate.ToUniversalTime().ToSelrifenDate();
            backup.ExpirationDate = expirationDate;
            backup.JobDuration = 0;
            // Same duration rule as backup jobs: zero unless completion comes after creation.
            if (restore.CompletionDate > restore.CreationDate)
            {
                backup.JobDuration = restore.CompletionDate.ToSelrifenDate() - restore.CreationDate.ToSelrifenDate();
            }
            backup.GroupDate = backup.StartDate;
            backup.GroupDuration = backup.JobDuration;

            //CREATE AND ADD TO BACKUP JOBS EVENTS FOR RELATED BACKUP JOB
            BackupEvent backupEvent = new BackupEvent
            {
                ErrorCount = 0,
                ErrorSet = 0,
                EventDate = backup.StartDate,
                MessageText = "Request completed successfully."
            };

            // Failed restores carry the AWS Backup status message and one error, like failed
            // backup jobs.
            if (restore.Status == RestoreJobStatus.FAILED)
            {
                backupEvent.MessageText = restore.StatusMessage;
                backupEvent.ErrorCount = 1;
                backupEvent.ErrorSet = ErrorSet.BACKUP_MEDIA_IO_ERROR.GetHashCode();
            }
            backup.BackupEvent.Add(backupEvent);

            // As with backup jobs, an existing key keeps its first entry.
            if (!_backupJobs.ContainsKey(backup.Key))
            {
                _backupJobs.Add(backup.Key, backup);
            }

            if (restore.CompletionDate.ToUniversalTime() > _latestCompletionDate)
            {
                _latestCompletionDate = restore.CompletionDate.ToUniversalTime();
            }

            // Marks the client protected only if _clients is keyed by this final ClientName.
            if (_clients.ContainsKey(backup.ClientName))
            {
                _clients[backup.ClientName].IsProtected = true;
            }
        }
        /// <summary>
        /// Runs the in-progress collection over every region from GetRegionsEndpoint and returns
        /// the gathered in-progress jobs with their regions. Resource collectors run first for each
        /// region. AWS Backup jobs are read afterwards, only for the regions flagged during that
        /// first pass.
        /// </summary>
        public ContextCollectInProgressJobs CollectInProgressDataV1(AWSCredentials awsCredentials, TagResourceOrigin resourceOrigin)
        {

            var tempResourceStrategy = new IgnoreResourcesStrategy(awsCredentials);
            var awsBackupRegions = new List<RegionEndpoint>();

            // For each RegionEndpoint
            foreach (RegionEndpoint aregion in GetRegionsEndpoint())
            {
                Logger.LogDomInfo("Region {0}", aregion.DisplayName);
                // validRegion and runAwsBackup are per-region flags reset here. The collectors
                // called below can change them, and the later steps in this loop read the updated
                // values.
                validRegion = true;
                runAwsBackup = false;
                // The summary added here is fetched again by region in the second loop.
                var regionSummary = SummaryManager.AddSummary(AccountId, GetSummaryAccountLabel(), AccessType, GetCredentialAccessKey(), aregion, AwsConstants.successStatus);

                // Call the DataCollection Method for EBS
                CollectEBSv1(awsCredentials, aregion, regionSummary, resourceOrigin, true);

                // Skipped when the EBS collection left validRegion false.
                if (validRegion)
                {
                    CollectEbsPolicy(awsCredentials, aregion, regionSummary);

                    // This loop covers every in-progress job gathered so far, including those from
                    // earlier regions. A job whose PolicyName is a key in _policyIdToRetention
                    // gets an expiration of its start plus that many days, e.g. 7 retention days
                    // puts it 7 days after start, and gets the current region's group name as
                    // Comment.
                    foreach (var job in _inProgressBackupJobs.Values)
                    {
                        if (_policyIdToRetention.ContainsKey(job.PolicyName))
                        {
                            DateTime jobStart = job.StartDateTime.Value.FromSelrifenDate();
                            job.ExpirationDate = jobStart.AddDays(_policyIdToRetention[job.PolicyName]).ToSelrifenDate();
                            job.Comment = GetGroupName(aregion);
                        }
                    }

                    // Clear() runs only on this valid-region branch, after the retention step.
                    Clear();
                }

                // When quick evaluation is disabled, RDS, DynamoDB and Redshift are collected even
                // if EBS marked the region invalid.
                if (validRegion || !QuickEvaluationEnabled)
                {
                    CollectRDSv1(awsCredentials, aregion, regionSummary, resourceOrigin, true);

                    CollectDynamoDBv1(awsCredentials, aregion, regionSummary, true);

                    CollectRedshiftV1(awsCredentials, aregion, regionSummary, resourceOrigin, true);

                    // Only regions where runAwsBackup ended up true are queued for the AWS Backup
                    // pass.
                    if (runAwsBackup)
                    {
                        awsBackupRegions.Add(aregion);
                    }
                }
            }

            //FOR EVERY REGION IN AWSBACKUPREGIONS COLLECT AWSBACKUPJOBS IN-PROGRESS
            foreach (var bRegion in awsBackupRegions)
            {
                Logger.LogDomInfo("Region {0}", bRegion.DisplayName);
                // Reuses the summary added for this region in the first loop instead of creating a
                // new one.
                var regionSummary = SummaryManager.GetSummaryByRegion(bRegion);

                // Call the DataCollection Method for AwsBackupJobs
                CollectAwsBackupV1(awsCredentials, bRegion, regionSummary, resourceOrigin, true);
            }

            // The context carries the shared in-progress job map and the job-to-region map filled
            // by the collectors above.
            var context = new ContextCollectInProgressJobs
            {
                //STORE INPROGRESS BACKUP JOB IN COLLECT CONTEXT CLASS TO RETURN
                JobKeyByInProgressBackupJob = _inProgressBackupJobs,
                JobKeyByRegion = _jobKeyByRegion
            };

            return context;
        }
    }
}
