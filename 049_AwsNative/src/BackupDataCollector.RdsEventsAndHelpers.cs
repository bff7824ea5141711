/*
 * Turns RDS event lists into completed backup jobs and in-progress job snapshots, and holds the
 * helpers used around them: backup-type extensions, tag collection, S3 bucket size from
 * CloudWatch, per-region cost collection, and passing EC2 backup plan data on to EBS snapshot
 * jobs. Both RDS collectors walk the events in order as a small state machine. A start event opens
 * one job, later uncategorised events add detail to it, and a finish event closes it and stores
 * it. They read the idToInstance and idToSnapshot maps, which must be filled first. They write to
 * the shared _backupJobs, _inProgressBackupJobs, _jobKeyByRegion, _clients and
 * _latestCompletionDate. PopulateBackupTypeExtensions reads _backupJobs and _clients, so it only
 * gives full results after collection has filled them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Amazon;
using Amazon.CloudWatch;
using Amazon.CloudWatch.Model;
using Amazon.RDS;
using Amazon.S3;
using Amazon.SecurityToken.Model;
using AwsNative.Factories;
using AwsNative.Tags;
using AwsNative.Utils;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Selrifen.ManagedAPI.Extensions.RequestExtension;
using DescribeEventsResponse = Amazon.RDS.Model.DescribeEventsResponse;
using Event = Amazon.RDS.Model.Event;
namespace AwsNative
{
    partial class BackupDataCollector
    {
        /// <summary>
        /// Only one job is open at a time, held in job. A new start event replaces an open job that
        /// has no finish event yet, and that unfinished job is never stored. Events in the
        /// backup-like categories that are neither start nor finish are dropped. Only events
        /// outside those categories, or with no category, are added as detail to the open job.
        /// </summary>
        void CollectRdsBackupJob(DescribeEventsResponse eventResp, RegionEndpoint aregion, DataCollectionSummary summary)
        {
            BackupJob job = null;
            foreach (Event evt in eventResp.Events)
            {
                // Check for new backup job.
                if (evt.EventCategories.Any())
                {
                    // Only the first category is tested. A "notification" event counts only when
                    // its source is a DB snapshot, so notifications about instances fall through
                    // to detail handling.
                    if ((string.Compare(evt.EventCategories[0], "backup", ignoreCase: true) == 0 ||
                             string.Compare(evt.EventCategories[0], "restoration", ignoreCase: true) == 0 ||
                             (string.Compare(evt.EventCategories[0], "notification", ignoreCase: true) == 0 &&
                               evt.SourceType == SourceType.DbSnapshot)))
                    {
                        // Check if it's a restore.
                        bool isRestore = evt.Message.StartsWith("Restored from", ignoreCase: true, culture: null);
                        // When copyClient is null, mcopy is null and isCopy stays false, so copy
                        // events are then not recognised as starts.
                        Match mcopy = copyClient?.Match(evt?.Message ?? string.Empty);
                        bool isCopy = mcopy != null && mcopy.Success;
                        if (evt.Message.StartsWith("Backing up DB instance", ignoreCase: true, culture: null) ||
                            isRestore ||
                            isCopy)
                        {
                            BackupEvent bce = new BackupEvent();
                            bce.ErrorCount = 0;
                            bce.ErrorSet = 0;
                            bce.EventDate = evt.Date.ToUniversalTime().ToSelrifenDate();
                            bce.MessageText = evt.Message;

                            // Every new job starts as a manual full-level job, and the restore and
                            // copy branches below change the level. Policy and schedule stay
                            // "Manual" unless a later detail event mentions "Automated".
                            job = new BackupJob
                            {
                                LevelName = fullLevelName,
                                PolicyName = "Manual",
                                ScheduleName = "Manual",
                                ProprietaryType = "Amazon S3",
                                CanonicalType = AwsConstants.canonicalType
                            };
                            // For a job started on an instance, GroupName is its availability zone
                            // only until a detail event arrives, because every detail event sets
                            // GroupName to the policy name.
                            if (idToInstance.ContainsKey(evt.SourceIdentifier))
                            {
                                job.GroupName = idToInstance[evt.SourceIdentifier].AvailabilityZone;
                            }
                            // The fallback store key is the source identifier joined to the event
                            // date's default string form. A job with no GroupSession is stored
                            // under this key, so two starts with the same identifier and date text
                            // share one entry.
                            job.Key = evt.SourceIdentifier + evt.Date.ToString();
                            job.ClientName = evt.SourceIdentifier ?? string.Empty;
                            job.Description = evt.SourceIdentifier;
                            job.TargetName = "RDS";
                            job.StartDate = bce.EventDate;
                            job.GroupDate = job.StartDate;
                            job.GroupSession = null;
                            job.ByteCount = AwsConstants.UnknownBytesCount;
                            job.RemediationUrl = _linkFactory.Factory(evt, aregion);
                            if (isRestore)
                            {
                                job.LevelName = restoreLevelName;
                            }
                            else if (isCopy)
                            {
                                job.LevelName = copyLevelName;
                                // Copy jobs are grouped and stored under the snapshot identifier.
                                // A later copy event for the same snapshot overwrites the earlier
                                // entry in _backupJobs.
                                job.GroupSession = evt.SourceIdentifier;
                                if (idToSnapshot.ContainsKey(evt.SourceIdentifier))
                                {
                                    job.ClientName = idToSnapshot[evt.SourceIdentifier].DBInstanceIdentifier;
                                    job.TargetName = idToSnapshot[evt.SourceIdentifier].Engine + " " + idToSnapshot[evt.SourceIdentifier].EngineVersion;
                                    // AllocatedStorage is in gibibytes, and multiplying by 1024L
                                    // widens to long before it can overflow. For example, 20 gives
                                    // 20 × 1,073,741,824 = 21,474,836,480 bytes.
                                    job.BytesProtected = idToSnapshot[evt.SourceIdentifier].AllocatedStorage * 1024L * 1024L * 1024L; // from gibibytes
                                }
                            }
                            // The level is looked up only after the restore and copy branches have
                            // set the final LevelName, so the code and canonical name match that
                            // level.
                            job.LevelCode = BackupLevelNameMap[job.LevelName].LevelCode;
                            job.CanonicalLevel = BackupLevelNameMap[job.LevelName].CanonicalName;
                            job.BackupEvent.Add(bce);
                            // The maximum date is the default expiry. It stays in place unless the
                            // source is a known instance with a positive retention period.
                            job.ExpirationDate = DateTime.MaxValue.ToSelrifenDate();
                            // When the identifier matches an instance, that instance's engine and
                            // version replace both the "RDS" default and any engine set from a
                            // snapshot.
                            if (idToInstance.ContainsKey(evt.SourceIdentifier))
                            {
                                job.TargetName = idToInstance[evt.SourceIdentifier].Engine + " " + idToInstance[evt.SourceIdentifier].EngineVersion;
                                if (idToInstance[evt.SourceIdentifier].BackupRetentionPeriod > 0)
                                {
                                    // Expiry is the local event date plus the retention days, then
                                    // converted to UTC. With a 7-day period, it lands exactly 7
                                    // days after the event.
                                    job.ExpirationDate = evt.Date.AddDays(idToInstance[evt.SourceIdentifier].BackupRetentionPeriod).ToUniversalTime().ToSelrifenDate();
                                }
                            }

                            AddEncryptedAndImmutableValues(job, evt, null, null);

                            // A restore is complete as soon as it starts. It gets no expiry, it is
                            // stored at once, and job is cleared so the events after it are not
                            // added to it.
                            if (isRestore)
                            {
                                job.ExpirationDate = null;
                                if (evt.Date.ToUniversalTime() > _latestCompletionDate)
                                    _latestCompletionDate = evt.Date.ToUniversalTime();
                                // GroupSession is still null here for a restore, so the restore is
                                // stored under its Key.
                                _backupJobs[job.GroupSession ?? job.Key] = job;
                                job = null;
                                continue;
                            }
                        }
                        else if (evt.Message.StartsWith("Finished DB Instance backup", ignoreCase: true, culture: null) ||
                                 evt.Message.StartsWith("Finished copy of snapshot", ignoreCase: true, culture: null))
                        {
                            BackupEvent bce = new BackupEvent();
                            bce.ErrorCount = 0;
                            bce.ErrorSet = 0;
                            bce.EventDate = evt.Date.ToUniversalTime().ToSelrifenDate();
                            bce.MessageText = evt.Message;

                            if (job != null)
                            {
                                // The finish event's converted date minus the StartDate set from
                                // the start event gives JobDuration. The group duration takes the
                                // same value.
                                job.BackupEvent.Add(bce);
                                // Duration is the difference of the two converted event dates, in
                                // the units ToSelrifenDate produces.
                                job.JobDuration = (bce.EventDate - job.StartDate);
                                job.GroupDuration = job.JobDuration;
                                job.RemediationUrl = _linkFactory.Factory(evt, aregion);
                                AddEncryptedAndImmutableValues(job, evt, null, null);
                                if (evt.Date.ToUniversalTime() > _latestCompletionDate)
                                    _latestCompletionDate = evt.Date.ToUniversalTime();
                                // The job is stored under the snapshot identifier when one was
                                // recorded, else under Key. A later job with the same key replaces
                                // it.
                                _backupJobs[job.GroupSession ?? job.Key] = job;
                                // _clients is matched by exact name. An existing client is only
                                // marked protected, and a missing one is created as an RDS
                                // cloud-database client.
                                if (_clients.ContainsKey(job.ClientName))
                                {
                                    _clients[job.ClientName].IsProtected = true;
                                }
                                else
                                {
                                    ClientData cle = new ClientData();
                                    cle.ClientName = job.ClientName;
                                    cle.ClientDescription = job.Description;
                                    cle.IsProtected = true;
                                    // The contact is the account number and region display name
                                    // joined by an underscore.
                                    cle.Contact = string.Format(AccountNumber + "_" + aregion.DisplayName);
                                    cle.CanonicalClientType = AwsConstants.cloudDatabase;
                                    cle.ProprietaryClientType = AwsConstants.awsRDS;
                                    _clients.Add(cle.ClientName, cle);
                                }
                                // Clearing job ends the cycle, so events after the finish are not
                                // added to this job.
                                job = null;
                            }
                            continue;
                        }
                        // Events in the backup, restoration or snapshot-notification categories
                        // that match no start or finish pattern are skipped entirely.
                        continue;
                    }
                }
                // Collect job detail
                if (job != null)
                {
                    // Such a message is skipped and not recorded as detail of the open job.
                    if (IsWizBackupEvent(evt?.Message))
                    {
                        // A message equal to the marker text is left out of the job's event list,
                        // and it changes none of the job's fields.
                        continue;
                    }

                    BackupEvent bce = new BackupEvent();
                    bce.ErrorCount = 0;
                    bce.ErrorSet = 0;
                    bce.EventDate = evt.Date.ToUniversalTime().ToSelrifenDate();
                    bce.MessageText = evt.Message;
                    job.BackupEvent.Add(bce);
                    job.RemediationUrl = _linkFactory.Factory(evt, aregion);

                    AddEncryptedAndImmutableValues(job, evt, null, null);

                    // Any detail message containing "Automated", in any case, switches the policy
                    // and schedule for good, because nothing resets them to "Manual".
                    if (evt.Message.IndexOf("Automated", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        job.PolicyName = "Automated";
                        job.ScheduleName = "Automated";
                    }

                    // Manual snapshot.
                    if (evt.SourceType == SourceType.DbSnapshot && job.GroupSession == null)
                    {
                        job.GroupSession = evt.SourceIdentifier;
                        if (idToSnapshot.ContainsKey(evt.SourceIdentifier))
                        {
                            job.BytesProtected = idToSnapshot[evt.SourceIdentifier].AllocatedStorage * 1024L * 1024L * 1024L; // from gibibytes
                        }
                    }

                    // This overwrites any availability zone set at start, so a job with detail
                    // events is grouped by policy name.
                    job.GroupName = job.PolicyName;
                }
            }
        }

        /// <summary>
        /// Mirrors CollectRdsBackupJob, but it writes InProgressBackupJob entries and records each
        /// entry's region under the same key. An open job is stored with status "Running" on every
        /// detail event, so an unfinished job stays visible. A finish or restore later overwrites
        /// it with "SuccessIP". Unlike the completed-job collector, this one does not skip the
        /// marker message.
        /// </summary>
        void CollectRdsInProgressJob(DescribeEventsResponse eventResp, RegionEndpoint aregion, DataCollectionSummary summary)
        {
            InProgressBackupJob progressJob = null;
            foreach (Event evt in eventResp.Events)
            {
                // Check for new backup job.
                if (evt.EventCategories.Any())
                {
                    if ((string.Compare(evt.EventCategories[0], "backup", ignoreCase: true) == 0 ||
                             string.Compare(evt.EventCategories[0], "restoration", ignoreCase: true) == 0 ||
                             (string.Compare(evt.EventCategories[0], "notification", ignoreCase: true) == 0 &&
                               evt.SourceType == SourceType.DbSnapshot)))
                    {
                        // Check if it's a restore.
                        bool isRestore = evt.Message.StartsWith("Restored from", ignoreCase: true, culture: null);
                        Match mcopy = copyClient?.Match(evt?.Message ?? string.Empty);
                        bool isCopy = mcopy != null && mcopy.Success;
                        if (evt.Message.StartsWith("Backing up DB instance", ignoreCase: true, culture: null) ||
                            isRestore ||
                            isCopy)
                        {
                            // Each start event replaces progressJob. An earlier entry stays in the
                            // dictionaries only if a detail event has already stored it.
                            progressJob = new InProgressBackupJob
                            {

                                ProprietaryLevel = fullLevelName,
                                PolicyName = "Manual",
                                ScheduleName = "Manual",
                                ProprietaryType = "Amazon S3",
                                CanonicalType = AwsConstants.canonicalType
                            };
                            progressJob.Key = evt.SourceIdentifier + evt.Date.ToString();
                            progressJob.ClientName = evt.SourceIdentifier ?? string.Empty;
                            progressJob.TargetName = "RDS";
                            // These values are taken from the full level first and worked out
                            // again below once restore or copy may have changed ProprietaryLevel.
                            progressJob.LevelCode = BackupLevelNameMap[progressJob.ProprietaryLevel].LevelCode;
                            progressJob.CanonicalLevel = BackupLevelNameMap[progressJob.ProprietaryLevel].CanonicalName;
                            progressJob.StartDateTime = evt.Date.ToUniversalTime().ToSelrifenDate();
                            progressJob.GroupDateTime = progressJob.StartDateTime;
                            progressJob.QueuedDateTime = progressJob.StartDateTime;
                            progressJob.Description = null;
                            progressJob.ByteCount = AwsConstants.UnknownBytesCount;
                            if (isRestore)
                            {
                                progressJob.ProprietaryLevel = restoreLevelName;
                            }
                            else if (isCopy)
                            {
                                progressJob.ProprietaryLevel = copyLevelName;
                                // Here Description plays the role GroupSession plays for completed
                                // jobs, and it decides the dictionary key used below.
                                progressJob.Description = evt.SourceIdentifier;
                                if (idToSnapshot.ContainsKey(evt.SourceIdentifier))
                                {
                                    progressJob.ClientName = idToSnapshot[evt.SourceIdentifier].DBInstanceIdentifier;
                                    progressJob.TargetName = idToSnapshot[evt.SourceIdentifier].Engine + " " + idToSnapshot[evt.SourceIdentifier].EngineVersion;
                                }
                            }
                            progressJob.LevelCode = BackupLevelNameMap[progressJob.ProprietaryLevel].LevelCode;
                            progressJob.CanonicalLevel = BackupLevelNameMap[progressJob.ProprietaryLevel].CanonicalName;
                            progressJob.ExpirationDate = DateTime.MaxValue.ToSelrifenDate();
                            if (idToInstance.ContainsKey(evt.SourceIdentifier))
                            {
                                progressJob.TargetName = idToInstance[evt.SourceIdentifier].Engine + " " + idToInstance[evt.SourceIdentifier].EngineVersion;
                                if (idToInstance[evt.SourceIdentifier].BackupRetentionPeriod > 0)
                                {
                                    progressJob.ExpirationDate = evt.Date.AddDays(idToInstance[evt.SourceIdentifier].BackupRetentionPeriod).ToUniversalTime().ToSelrifenDate();
                                }
                            }
                            if (isRestore)
                            {
                                progressJob.ExpirationDate = null;
                                progressJob.Status = "SuccessIP";
                                // The entry is stored under the snapshot identifier when known,
                                // else Key. The same key is written to _jobKeyByRegion so the
                                // region can be found again for this entry.
                                var key = progressJob.Description ?? progressJob.Key;
                                _inProgressBackupJobs[key] = progressJob;
                                _jobKeyByRegion[key] = aregion;
                                progressJob = null;
                                continue;
                            }
                        }
                        else if (evt.Message.StartsWith("Finished DB Instance backup", ignoreCase: true, culture: null) ||
                                 evt.Message.StartsWith("Finished copy of snapshot", ignoreCase: true, culture: null))
                        {
                            if (progressJob != null)
                            {
                                // The duration is the difference between the converted finish date
                                // and StartDateTime, in whatever units ToSelrifenDate returns.
                                progressJob.BackupDurationSeconds = evt.Date.ToUniversalTime().ToSelrifenDate() - progressJob.StartDateTime;
                                progressJob.GroupDuration = progressJob.BackupDurationSeconds;
                                if (evt.Date.ToUniversalTime() > _latestCompletionDate)
                                    _latestCompletionDate = evt.Date.ToUniversalTime();
                                progressJob.Status = "SuccessIP";
                                var key = progressJob.Description ?? progressJob.Key;
                                _inProgressBackupJobs[key] = progressJob;
                                _jobKeyByRegion[key] = aregion;
                                progressJob = null;
                            }
                            continue;
                        }
                        continue;
                    }
                }
                // Collect job detail
                if (progressJob != null)
                {
                    // Automated snapshot.
                    if (evt.Message.IndexOf("Automated", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        progressJob.PolicyName = "Automated";
                        progressJob.ScheduleName = "Automated";
                    }

                    // Manual snapshot.
                    if (evt.SourceType == SourceType.DbSnapshot && progressJob.Description == null)
                    {
                        progressJob.Description = evt.SourceIdentifier;
                    }

                    // The entry is written again with status "Running" on each detail event. If
                    // Description was just set, the entry goes under the new key, and any entry
                    // stored earlier under Key stays as well.
                    progressJob.Status = "Running";
                    var key = progressJob.Description ?? progressJob.Key;
                    _inProgressBackupJobs[key] = progressJob;
                    _jobKeyByRegion[key] = aregion;
                }
            }
        }

        /// <summary>
        /// Only the volume-data and retention-policy maps are reset. Jobs, clients, tags and the
        /// other collections keep their contents.
        /// </summary>
        void Clear()
        {
            _volIdToVolData.Clear();
            _policyIdToRetention.Clear();
        }

        /// <summary>
        /// Each stored job gets a backup-type extension. The type comes from its client's type when
        /// the client is known, else from a ProprietaryType other than the default. The key list is
        /// copied with ToList before the loop.
        /// </summary>
        private void PopulateBackupTypeExtensions()
        {
            // Build a dictionary of clients by name to GO client type from the _clients dictionary
            var clientsByName = BuildClientsByNameIgnoreCase();

            foreach (string key in _backupJobs.Keys.ToList())
            {
                var job = _backupJobs[key];
                string backupType = GetBackupTypeFromClient(job.ClientName, clientsByName);
                if (string.IsNullOrWhiteSpace(backupType))
                {
                    // Jobs whose type is still the default "Amazon S3" and that have no matching
                    // client end up with a null backup type.
                    backupType = GetNonDefaultBackupType(job.ProprietaryType);
                }

                // Add Backup Type extension
                CommonPluginHelper.AddJobExtension(ref job, AwsConstants.BACKUP_TYPE_COLUMN, backupType);
            }
        }

        /// <summary>
        /// When client names differ only in case, the first one met while going through
        /// _clients.Values is kept and the later ones are skipped. Null clients and blank names are
        /// left out.
        /// </summary>
        private Dictionary<string, ClientData> BuildClientsByNameIgnoreCase()
        {
            var clientsByName = new Dictionary<string, ClientData>(StringComparer.OrdinalIgnoreCase);
            
            foreach (var client in _clients.Values)
            {
                if (client != null && !string.IsNullOrWhiteSpace(client.ClientName))
                {
                    if (!clientsByName.ContainsKey(client.ClientName))
                    {
                        clientsByName.Add(client.ClientName, client);
                    }
                }
            }
            
            return clientsByName;
        }

        /// <summary>
        /// Returns the proprietary client type of the client with this name. A blank name, or a
        /// name found in neither lookup, gives null.
        /// </summary>
        private string GetBackupTypeFromClient(string clientName, Dictionary<string, ClientData> clientsByName)
        {
            if (string.IsNullOrWhiteSpace(clientName))
            {
                return null;
            }

            // Try direct lookup first
            ClientData client;
            // The exact-name lookup in _clients comes first. The case-insensitive map is used only
            // when that lookup misses.
            if (_clients.TryGetValue(clientName, out client))
            {
                return client?.ProprietaryClientType;
            }

            // Try case-insensitive lookup
            if (clientsByName != null && clientsByName.TryGetValue(clientName, out client))
            {
                return client?.ProprietaryClientType;
            }

            return null;
        }

        /// <summary>
        /// Returns the given type only when it is neither blank nor "Amazon S3" in any case.
        /// Otherwise it returns null, so the default type never shows as a backup type.
        /// </summary>
        private string GetNonDefaultBackupType(string proprietaryType)
        {
            if (string.IsNullOrWhiteSpace(proprietaryType))
            {
                return null;
            }

            // Only update if ProprietaryType is not the default S3
            if (!string.Equals(proprietaryType, "Amazon S3", StringComparison.OrdinalIgnoreCase))
            {
                return proprietaryType;
            }

            return null;
        }

        private void AddBackupTypeExtensionFromResourceType(BackupJob job, string resourceType)
        {
            string backupType = GetBackupTypeFromResourceType(resourceType);
            CommonPluginHelper.AddJobExtension(ref job, AwsConstants.BACKUP_TYPE_COLUMN, backupType);
        }

        /// <summary>
        /// The key is lowercased before the lookup, so it matches only if
        /// ResorceTypeMapProprietary's keys are lowercase. Blank or unmapped types give null.
        /// </summary>
        private string GetBackupTypeFromResourceType(string resourceType)
        {
            if (string.IsNullOrWhiteSpace(resourceType))
            {
                return null;
            }

            var lowerResourceType = resourceType.ToLower();
            if (!ResorceTypeMapProprietary.ContainsKey(lowerResourceType))
            {
                return null;
            }

            return ResorceTypeMapProprietary[lowerResourceType];
        }

        /// <summary>
        /// Returns true in this class. Derived classes may override it to report false.
        /// </summary>
        protected virtual bool IsBackupJobsCollection()
        {
            return true;
        }

        /// <summary>
        /// Sends tag collection to the RDS or S3 routine, based on an exact, case-sensitive
        /// resourceType. Any other value collects nothing. The cast through object throws if client
        /// is not the matching SDK client type.
        /// </summary>
        private void CollectTagsForResource<T>(T client, string resource, string clientName, string resourceType, TagResourceOrigin resourceOrigin) where T : class
        {
            TagManager tagManager = new TagManager();
            switch (resourceType)
            {
                case "RDS":
                    tagManager.CollectRDSTags((AmazonRDSClient)(object)client, resource, clientName, resourceOrigin);
                    break;
                case "S3":
                    tagManager.CollectS3Tags((AmazonS3Client)(object)client, resource, clientName, resourceOrigin);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns the stored tags whose client name matches a requested client name, ignoring
        /// case. Because Any runs over the name's characters, a tag with an empty client name never
        /// matches.
        /// </summary>
        public List<ClientTag> GetTagsByClients(List<Client> clientList)
        {
            var clients = clientList.Select(cl => cl.ClientName.ToLower()).ToList();
            return _tags.Values
                .Where(x => x.ClientName.ToLower().Any(c => clients.Contains(x.ClientName.ToLower()))).ToList();
        }

        /// <summary>
        /// Returns a new list built from every entry in _costByResource.
        /// </summary>
        public List<ResourceCostDetails> GetResourceCostDetails()
        {
            return _costByResource.Values.ToList();
        }

        /// <summary>
        /// Returns the client extensions whose client name exactly matches a requested name, case
        /// included. An empty client name never matches, because Any over its characters is false.
        /// </summary>
        public List<ClientExtension> GetClientExtensionsByClient(List<Client> clientList)
        {
            List<string> clients = clientList.Select(cl => cl.ClientName).ToList();
            return _clientExtensions.Values
                .Where(x => x.ClientName.Any(c => clients.Contains(x.ClientName))).ToList();
        }

        /// <summary>
        /// Reads the bucket's Standard-storage BucketSizeBytes average from CloudWatch, looking
        /// from 48 hours before the job start to 1 hour after it, and returns the first datapoint's
        /// average as a whole number. It returns 0 both when no datapoint comes back and when any
        /// exception is thrown. Without credentials, the CloudWatch client uses the SDK's default
        /// credential lookup.
        /// </summary>
        private long CollectSizeForS3Resources(Amazon.Runtime.AWSCredentials awsCredentials, RegionEndpoint aregion, string resourceName, DateTime jobStartedDateUtc)
        {
            long sizeAverage = 0;
            try
            {
                var config = new AmazonCloudWatchConfig { RegionEndpoint = aregion };
                var cwc = awsCredentials != null ?
                    new AmazonCloudWatchClient(awsCredentials, config) :
                    new AmazonCloudWatchClient(config);

                var metric = new Metric
                {
                    MetricName = "BucketSizeBytes",
                    Namespace = "AWS/S3",
                    Dimensions = new List<Dimension>
                    {
                        new Dimension() { Name = "BucketName", Value = resourceName },
                        new Dimension() { Name = "StorageType", Value = "StandardStorage" }
                    },
                };

                // Only whole days count in the check below. A job started 2 days 23 hours ago
                // counts as 2 days.
                var diffFromJobDate = DateTime.UtcNow - jobStartedDateUtc;

                //Determine period based on differentiation between backup day and current date
                //300 seconds = 5 min, indicated below as the less time allowed to use.
                //If the dataset is too extensive and shows error regarding lowest possible period of time,
                //please modify to use a higher value.
                var metricPeriod = diffFromJobDate.Days > AwsConstants.S3Size_periodDayWindow ? AwsConstants.S3Size_periodAfterDayWin : AwsConstants.S3Size_periodBefDayWin;

                var metricRequest = new GetMetricStatisticsRequest
                {
                    StartTimeUtc = jobStartedDateUtc.AddHours(-48), //Go back enough time to get data
                    EndTimeUtc = jobStartedDateUtc.AddHours(1),
                    MetricName = metric.MetricName,
                    Namespace = metric.Namespace,
                    Period = metricPeriod,
                    Statistics = new List<string>() { "Average" },
                    Dimensions = metric.Dimensions
                };

                // GET Bucket size for S3
                var res = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => cwc.GetMetricStatistics(metricRequest), null, false, null);

                var statDatapoints = res.Datapoints;

                if (statDatapoints.Count > 0)
                {
                    // Convert.ToInt64 rounds the double average to the nearest whole number of
                    // bytes.
                    sizeAverage = Convert.ToInt64(statDatapoints[0].Average);
                }
                else
                {
                    Logger.LogWarn("Backup Data Collector - No size found for S3 bucket: " + resourceName);
                }
            }
            catch (Exception ex)
            {
                Logger.LogWarn("Backup Data Collector - not possible to collect S3 size. ClientName: " + resourceName + ", , check account permissions.", ex);
                Logger.LogDomWarn("Backup Data Collector - not possible to collect S3 size. ClientName: " + resourceName + ", check account permissions.");
                return 0; //return default value, it will be updated on RDS & s3 info api
            }
            return sizeAverage;
        }

        /// <summary>
        /// True only when the whole message equals the fixed marker text, ignoring case. A message
        /// that only contains the marker, and a null or empty message, give false.
        /// </summary>
        private bool IsWizBackupEvent(string message)
        {
            string wizBackupEvent = "auto-generated by Wiz";
            if(!string.IsNullOrEmpty(message)
               && string.Compare(wizBackupEvent, message, ignoreCase: true) == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds one CostDataCollector for each region where a client extension records a region.
        /// Each one shares the same clients, instance names and backup jobs, and uses AccountId, or
        /// AccessKeyId when AccountId is null.
        /// </summary>
        public void CollectCostData(Amazon.Runtime.AWSCredentials awsCredentials)
        {
            Logger.LogDebug("In CollectCostData");

            foreach (RegionEndpoint aregion in GetRegionsWithCollection())
            {
                Logger.LogDomInfo("Region {0}", aregion.DisplayName);

                CostDataCollector costDataCollector = new CostDataCollector(awsCredentials, aregion, AccountId ?? AccessKeyId, CollectCostsLookBack, _clients, _instanceIdToName, _backupJobs);
                costDataCollector.CollectAllCosts();
            }

            Logger.LogDebug("End CollectCostData");
        }

        /// <summary>
        /// Region names come from client extensions in the region column. They are de-duplicated
        /// and turned into endpoints from their display names.
        /// </summary>
        private IList<RegionEndpoint> GetRegionsWithCollection()
        {
            var regionsWithCollection =
                _clientExtensions.Values
                .Where(ce => ce.ColumnName == ClientExtensionFactory.COLUMN_REGION)
                .Select(ce => ce.ColumnValue)
                .Distinct();
            return AwsUtility.GetDescribeRegionEndpointsFromFliendlyName(regionsWithCollection.ToList());
        }

        /// <summary>
        /// Copies the EC2 job's expiry, policy and schedule onto the EBS job, and also sets the
        /// group name to the policy name. Duration is replaced only when the EC2 completion is
        /// after its creation and, once converted, after the EBS start. For example, an EBS start
        /// of 100 and a completion of 160 give 60.
        /// </summary>
        private static void UpdateEbsJobFromEc2Plan(
            BackupJob ebsJob,
            Amazon.Backup.Model.BackupJob ec2Backup,
            long? expirationDate,
            string policyName,
            string scheduleName)
        {
            if (ebsJob == null || ec2Backup == null) return;

            ebsJob.ExpirationDate = expirationDate;
            ebsJob.PolicyName = policyName;
            ebsJob.ScheduleName = scheduleName;
            ebsJob.GroupName = policyName;

            // Optional: align duration to the AMI job if you want
            if (ec2Backup.CompletionDate > ec2Backup.CreationDate)
            {
                var complEpoch = ec2Backup.CompletionDate.ToUniversalTime().ToSelrifenDate();
                if (complEpoch != null && ebsJob.StartDate != null && complEpoch > ebsJob.StartDate)
                {
                    ebsJob.JobDuration = complEpoch - ebsJob.StartDate;
                    ebsJob.GroupDuration = ebsJob.JobDuration;
                }
            }
        }

        /// <summary>
        /// Updates the EBS snapshot jobs that belong to an AMI. It looks up the AMI's snapshot IDs
        /// first. If that updates no job, it falls back to a case-insensitive search for the AMI ID
        /// in every EBS job's description.
        /// </summary>
        private void PropagatePlanToEbsTargetsFromEc2Job(Amazon.Backup.Model.BackupJob ec2Backup, string amiId, long? expirationDate, string policyName, string scheduleName)
        {
            if (string.IsNullOrWhiteSpace(amiId) || awsEbsSnapshots == null)
                return;

            // 1) Indexed map: AMI -> Snapshot IDs (fast path)
            bool updatedViaIndex = false;
            List<string> snapIds;
            if (_amiToSnapshotIds != null && _amiToSnapshotIds.TryGetValue(amiId, out snapIds) && snapIds != null)
            {
                foreach (var sid in snapIds)
                {
                    BackupJob ebsJob;
                    if (awsEbsSnapshots != null && awsEbsSnapshots.TryGetValue(sid, out ebsJob) && ebsJob != null)
                    {
                        UpdateEbsJobFromEc2Plan(ebsJob, ec2Backup, expirationDate, policyName, scheduleName);
                        // The fallback runs only if no EBS job was updated here. A listed snapshot
                        // ID that has no matching job does not stop the fallback.
                        updatedViaIndex = true;
                    }
                }
            }

            // 2) Fallback: scan Description (keeps old behavior)
            if (!updatedViaIndex && awsEbsSnapshots != null)
            {
                foreach (var kv in awsEbsSnapshots)
                {
                    var ebsJob = kv.Value;
                    var desc = ebsJob?.Description ?? string.Empty;
                    if (!string.IsNullOrEmpty(desc) &&
                        desc.IndexOf(amiId, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        UpdateEbsJobFromEc2Plan(ebsJob, ec2Backup, expirationDate, policyName, scheduleName);
                    }
                }
            }
        }
    }
}
