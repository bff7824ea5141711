/*
 * Gathers backup data for one account, region by region, for EBS, CloudTrail snapshot events, RDS
 * and other services, and turns RDS snapshots and RDS events into job records. CollectBackupDataV1
 * drives the process: for each region it resets per-region flags, calls CollectEBSv1 to load
 * instances, volumes and snapshots, and reads CloudTrail CreateSnapshot events only if that EBS
 * pass left validRegion true. It then applies EBS policy retention to job expirations and runs the
 * other service collectors. Regions where runAwsBackup ended true are queued, and AWS Backup is
 * collected for them in a second pass. Jobs, clients, VMs and region maps live in shared
 * dictionaries on the partial class, so they build up across regions and calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using AwsNative.TemporaryResources.Strategies;
using AwsNative.Factories;
using Amazon;
using Amazon.CloudTrail;
using Amazon.CloudTrail.Model;
using Amazon.EC2;
using Amazon.EC2.Model;
using Amazon.RDS;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Newtonsoft.Json;
using System.Web.Script.Serialization;
using Amazon.RDS.Model;
using Newtonsoft.Json.Linq;
using AwsNative;
using AwsNative.Utils;
using AwsNative.Tags;
using Amazon.Runtime;

namespace AwsNative
{
    partial class BackupDataCollector
    {
        #region Version 1 Methods for Aws Backup

        /// <summary>
        /// Builds one in-progress RDS job from a snapshot, keyed by the snapshot identifier. It
        /// records the job's region in _jobKeyByRegion and marks the snapshot's DB instance as a
        /// protected client.
        /// </summary>
        private void CollectRdsInProgressJobV1(DBSnapshot snapshot, RegionEndpoint aregion)
        {
            // Starts every job as a manual full-level job; the level code and canonical level
            // below are looked up from fullLevelName in BackupLevelNameMap, so that name must be a
            // key there.
            InProgressBackupJob newJob = new InProgressBackupJob
            {
                ProprietaryLevel = fullLevelName,
                PolicyName = "Manual",
                ScheduleName = "Manual",
                ProprietaryType = "RDS",
                CanonicalType = AwsConstants.canonicalType
            };
            newJob.Key = snapshot.DBSnapshotIdentifier;
            newJob.ClientName = snapshot.DBInstanceIdentifier ?? String.Empty;
            newJob.TargetName = snapshot.Engine + " " + snapshot.EngineVersion;
            newJob.LevelCode = BackupLevelNameMap[newJob.ProprietaryLevel].LevelCode;
            newJob.CanonicalLevel = BackupLevelNameMap[newJob.ProprietaryLevel].CanonicalName;
            newJob.Description = snapshot.DBSnapshotArn;
            // Start, queued and group times all use the snapshot creation time converted to UTC,
            // so they are equal for these jobs.
            newJob.StartDateTime = snapshot.SnapshotCreateTime.ToUniversalTime().ToSelrifenDate();
            newJob.ExpirationDate = null;
            newJob.ByteCount = 0;
            newJob.QueuedDateTime = newJob.StartDateTime;
            // The comparison is case-sensitive, so only the exact status "available" gives
            // "SuccessIP"; any other status, including one that differs only in case, gives
            // "Running".
            newJob.Status = String.Compare(snapshot.Status, "available") == 0 ? "SuccessIP" : "Running";
            newJob.GroupDateTime = newJob.StartDateTime;

            // The first job stored under a snapshot identifier stays; a later call with the same
            // identifier leaves both the job and its region unchanged.
            if (!_inProgressBackupJobs.ContainsKey(newJob.Key))
            {
                _inProgressBackupJobs.Add(newJob.Key, newJob);
            }

            if (!_jobKeyByRegion.ContainsKey(newJob.Key))
            {
                _jobKeyByRegion.Add(newJob.Key, aregion);
            }

            // A snapshot with no instance identifier gets an empty ClientName and marks no client;
            // the flag is set only on clients already registered in _clients.
            if (!String.IsNullOrEmpty(newJob.ClientName) && _clients.ContainsKey(newJob.ClientName))
            {
                _clients[newJob.ClientName].IsProtected = true;
            }
        }

        /// <summary>
        /// Turns a sequence of RDS events into jobs by treating it as a state machine. A start
        /// message opens newJob, later unrelated events fill in its details, and a finish message
        /// stores it. Restore starts are stored at once. The summary parameter is not used here.
        /// </summary>
        private void CollectRdsInProgressJobV1(DescribeEventsResponse eventResp, RegionEndpoint aregion, RequestExtension.DataCollectionSummary summary)
        {
            // newJob lives across loop iterations, so the order of events in eventResp decides
            // which events attach to which job.
            InProgressBackupJob newJob = null;


            foreach (var evvent in eventResp.Events)
            {
                if ( evvent.EventCategories.Any() )
                {
                    // Only the first category is checked, case-insensitively. Notification events
                    // qualify only when they come from a DB snapshot.
                    if ( String.Compare(evvent.EventCategories[0], "backup", true) == 0 ||
                        String.Compare(evvent.EventCategories[0], "restoration", true) == 0 ||
                         (String.Compare(evvent.EventCategories[0], "notification", true) == 0 && evvent.SourceType == SourceType.DbSnapshot) )
                    {
                        bool isRestore = evvent.Message.StartsWith("Restored from", true, null);
                        Match match = copyClient.Match(evvent.Message);
                        // copyClient is a regular expression. Any message it matches counts as a
                        // copy start, checked together with the backup and restore prefixes below.
                        bool isCopy = match != null && match.Success;

                        if (evvent.Message.StartsWith("Backing up DB instance", true, null) ||
                            isRestore ||
                            isCopy
                            )
                        {
                            newJob = new InProgressBackupJob
                            {
                                ProprietaryLevel = fullLevelName,
                                PolicyName = "Manual",
                                ScheduleName = "Manual",
                                ProprietaryType = "RDS",
                                CanonicalType = AwsConstants.canonicalType
                            };
                            // The key joins the source identifier with the event date's default
                            // string form, so two events from the same source at different times
                            // give different keys.
                            newJob.Key = evvent.SourceIdentifier + evvent.Date.ToString();
                            newJob.ClientName = evvent.SourceIdentifier ?? String.Empty;
                            newJob.TargetName = "RDS";
                            newJob.LevelCode = BackupLevelNameMap[newJob.ProprietaryLevel].LevelCode;
                            newJob.CanonicalLevel = BackupLevelNameMap[newJob.ProprietaryLevel].CanonicalName;
                            newJob.StartDateTime = evvent.Date.ToUniversalTime().ToSelrifenDate();
                            newJob.GroupDateTime = newJob.StartDateTime;
                            newJob.QueuedDateTime = newJob.StartDateTime;
                            newJob.Description = null;
                            // Restore and copy change ProprietaryLevel after the level fields were
                            // filled from fullLevelName. This is why the level code and canonical
                            // level are looked up again below; without that second lookup these
                            // jobs would keep the full-backup codes.
                            if (isRestore)
                            {
                                newJob.ProprietaryLevel = restoreLevelName;
                            }
                            else if (isCopy)
                            {
                                newJob.ProprietaryLevel = copyLevelName;
                                newJob.Description = evvent.SourceIdentifier;
                                if (idToSnapshot.ContainsKey(evvent.SourceIdentifier))
                                {
                                    newJob.ClientName = idToSnapshot[evvent.SourceIdentifier].DBInstanceIdentifier;
                                    newJob.TargetName = idToSnapshot[evvent.SourceIdentifier].Engine + " " + idToSnapshot[evvent.SourceIdentifier].EngineVersion;
                                    // AllocatedStorage is treated as gibibytes and multiplied out
                                    // in long arithmetic. For example, 20 becomes 20 × 1024³ =
                                    // 21,474,836,480 bytes.
                                    newJob.ByteCount = idToSnapshot[evvent.SourceIdentifier].AllocatedStorage * 1024L * 1024L * 1024L;
                                }
                            }
                            newJob.LevelCode = BackupLevelNameMap[newJob.ProprietaryLevel].LevelCode;
                            newJob.CanonicalLevel = BackupLevelNameMap[newJob.ProprietaryLevel].CanonicalName;

                            //DB instance does not have expiration date, set to max as we don't want to use JobMetricsManager for RDS
                            newJob.ExpirationDate = DateTime.MaxValue.ToSelrifenDate();
                            // The expiration stays at the maximum date unless the source is a
                            // known instance with a positive retention period. The instance lookup
                            // also replaces the target name with that instance's engine and
                            // version.
                            if (idToInstance.ContainsKey(evvent.SourceIdentifier))
                            {
                                newJob.TargetName = idToInstance[evvent.SourceIdentifier].Engine + " " + idToInstance[evvent.SourceIdentifier].EngineVersion;
                                if (idToInstance[evvent.SourceIdentifier].BackupRetentionPeriod > 0)
                                {
                                    // For example, an event on day 10 for an instance with
                                    // BackupRetentionPeriod 7 expires on day 17, converted to UTC.
                                    newJob.ExpirationDate = evvent.Date.AddDays(idToInstance[evvent.SourceIdentifier].BackupRetentionPeriod).ToUniversalTime().ToSelrifenDate();
                                }
                            }

                            //the restore job might not complete right away, change expiration date to null
                            if (isRestore)
                            {
                                newJob.ExpirationDate = null;

                                newJob.Status = "SuccessIP";
                                // Restore jobs never get a Description on this path, so they are
                                // stored under the identifier-plus-date key. An existing entry
                                // with that key is overwritten.
                                var newJobKey = newJob.Description == null ? newJob.Key : newJob.Description;
                                _inProgressBackupJobs[newJobKey] = newJob;
                                _jobKeyByRegion[newJobKey] = aregion;
                                newJob = null;
                            }
                        }
                        else if (evvent.Message.StartsWith("Finished DB Instance backup", true, null) ||
                            evvent.Message.StartsWith("Finished copy of snapshot", true, null))
                        {
                            // A finish message that arrives with no open job is ignored, so the
                            // finish must follow its start in the same event list.
                            if (newJob != null)
                            {
                                // The duration is the difference of two ToSelrifenDate values; this
                                // only gives seconds if ToSelrifenDate yields a seconds-based
                                // number.
                                newJob.BackupDurationSeconds = evvent.Date.ToUniversalTime().ToSelrifenDate() - newJob.StartDateTime;
                                newJob.GroupDuration = newJob.BackupDurationSeconds;
                                // _latestCompletionDate only moves forward; it keeps the latest
                                // UTC finish time seen across all calls.
                                if (evvent.Date.ToUniversalTime() > _latestCompletionDate)
                                {
                                    _latestCompletionDate = evvent.Date.ToUniversalTime();
                                }

                                //Leave the status of this job running. The SendToManager step will set status to complete
                                newJob.Status = "SuccessIP";
                                var newJobKey = newJob.Description == null ? newJob.Key : newJob.Description;
                                _inProgressBackupJobs[newJobKey] = newJob;
                                _jobKeyByRegion[newJobKey] = aregion;
                                newJob = null;//in case we were in the middle of creating a new job
                            }
                        }
                        // Every event in the accepted categories stops here, whether or not its
                        // message matched. Only events outside those categories reach the update
                        // block below.
                        continue;
                    }
                }
                //for any other message, update the newJob status information
                if (newJob != null)
                {//check if the job is automated
                    if (evvent.Message.IndexOf("Automated", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        newJob.PolicyName = "Automated";
                        newJob.ScheduleName = "Automated";
                    }

                    // The first DB-snapshot event sets the Description; later ones leave it
                    // unchanged, because Description is no longer null.
                    if (evvent.SourceType == SourceType.DbSnapshot && newJob.Description == null)
                    {
                        newJob.Description = evvent.SourceIdentifier;
                        if (idToSnapshot.ContainsKey(evvent.SourceIdentifier))
                        {
                            newJob.ByteCount = idToSnapshot[evvent.SourceIdentifier].AllocatedStorage * 1024L * 1024L * 1024L;
                        }
                    }
                    newJob.Status = "Running";
                    // Once the Description is set, the job is stored under the snapshot identifier
                    // rather than the generated key, and the finish step uses the same rule.
                    var newJobKey = newJob.Description == null ? newJob.Key : newJob.Description;
                    _inProgressBackupJobs[newJobKey] = newJob;
                    _jobKeyByRegion[newJobKey] = aregion;

                }
            }
        }

        /// <summary>
        /// Runs the full V1 collection for every region from GetRegionsEndpoint and returns the
        /// shared _backupJobs dictionary. The order inside each region matters: EBS first, because
        /// its result decides whether CloudTrail and policy work run. The other services run after
        /// that. AWS Backup runs last, over the queued regions.
        /// </summary>
        public Dictionary<string, BackupJob> CollectBackupDataV1(AWSCredentials awsCredentials)
        {
            Logger.LogDebug("In CollectBackupDataV1");

            var ignoreResourcesStrategy = new IgnoreResourcesStrategy(awsCredentials);
            var awsBackupCollectionRegions = new List<RegionEndpoint>();
            foreach (var aregion in GetRegionsEndpoint())
            {
                var summary = SummaryManager.AddSummary(AccountId, GetSummaryAccountLabel(), AccessType, GetCredentialAccessKey(), aregion, AwsConstants.successStatus);

                Logger.LogDomInfo("Region {0}", aregion.DisplayName);

                // These flags are per region: CollectEBSv1 clears validRegion on failure and sets
                // runAwsBackup when it finds any instance or volume.
                validRegion = true;
                runAwsBackup = false;
                // Retention data is cleared per region so CollectEbsPolicy fills it only with this
                // region's policies before the expiration update below.
                _policyIdToRetention.Clear();

                CollectEBSv1(awsCredentials, aregion, summary, TagResourceOrigin.Client);

                if (validRegion)
                {
                    try
                    {
                        // With null credentials the client is built from the region alone, leaving
                        // credential lookup to the SDK's default chain.
                        var ctClient = awsCredentials != null ? new AmazonCloudTrailClient(awsCredentials, aregion) : new AmazonCloudTrailClient(aregion);

                        var eventReq = new LookupEventsRequest();
                        eventReq.MaxResults = 50;//from the doc, this is the max for each call
                        eventReq.StartTime = StartTime;
                        eventReq.EndTime = EndTime;
                        var lookUpAttributes = new List<LookupAttribute>();
                        // Only CreateSnapshot events between StartTime and EndTime are requested.
                        lookUpAttributes.Add(
                                new LookupAttribute
                                {
                                    AttributeKey = new LookupAttributeKey("EventName"),
                                    AttributeValue = "CreateSnapshot"
                                }
                            );
                        eventReq.LookupAttributes = lookUpAttributes;

                        var eventResp = AWSCaptureUtility.GetWithCaptureJson(
                            () => ctClient.LookupEvents(eventReq),
                            "CloudTrail.LookupEvents.CreateSnapshot");
                        // Pages until the response carries no NextToken; each later request reuses
                        // the same request object with the new token.
                        while (true)
                        {
                            foreach (var ctevent in eventResp.Events)
                            {
                                // Each CloudTrail event's JSON text is deserialized and passed as
                                // a dynamic object, so field access in the callee is checked only
                                // at run time.
                                CollectEbsCloudTrailBackupJobV1(((dynamic)_serializer.DeserializeObject(ctevent.CloudTrailEvent)), aregion);
                            }

                            if (String.IsNullOrEmpty(eventResp.NextToken))
                                break;
                            eventReq.NextToken = eventResp.NextToken;
                            eventResp = AWSCaptureUtility.GetWithCaptureJson(
                                () => ctClient.LookupEvents(eventReq),
                                "CloudTrail.LookupEvents.CreateSnapshot",
                                true,
                                () => new LookupEventsResponse());
                        }
                        SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.canonicalType);
                    }
                    catch (Exception e)
                    {
                        // A CloudTrail failure is recorded on the summary and logged, but the
                        // region continues with policies and the other services.
                        var errorMessage = "CloudTrail: " + e.Message;
                        Logger.LogWarn(errorMessage);
                        SummaryManager.AddFailureResourceStatus(summary, AwsConstants.canonicalType, errorMessage);
                    }

                    CollectEbsPolicy(awsCredentials, aregion, summary);
                    // This loop covers every job in _backupJobs, including jobs from regions
                    // handled earlier, and matches PolicyName against this region's policy ids. It
                    // assumes every matched job has a StartDate value.
                    foreach (var ajob in _backupJobs.Values)
                    {
                        if (_policyIdToRetention.ContainsKey(ajob.PolicyName))
                        {
                            //if policy exists, change the expiration date to start + retention period
                            var startDate = ajob.StartDate.Value.FromSelrifenDate();
                            // For example, a job starting on day 0 under a policy with retention
                            // 30 expires on day 30.
                            ajob.ExpirationDate = startDate.AddDays(_policyIdToRetention[ajob.PolicyName]).ToSelrifenDate();
                        }
                    }
                }

                // With quick evaluation on, a region whose EBS pass failed is skipped for all the
                // other services; with it off, they run regardless.
                if (validRegion || !QuickEvaluationEnabled)
                {
                    CollectRDSv1(awsCredentials, aregion, summary, TagResourceOrigin.Client);
                    CollectDynamoDBv1(awsCredentials, aregion, summary);
                    CollectRedshiftV1(awsCredentials, aregion, summary, TagResourceOrigin.Client);
                    CollectFSxV1(awsCredentials, aregion, summary, TagResourceOrigin.Client);
                    if (runAwsBackup)
                    {
                        awsBackupCollectionRegions.Add(aregion);
                    }
                }
            }


            //makes the call to awsbackup for all backup jobs
            foreach (var aregion in awsBackupCollectionRegions)
            {
                Logger.LogDomInfo("Region {0}", aregion.DisplayName);
                // Reuses the summary created for this region in the first loop, so AWS Backup
                // results are recorded on the same summary.
                var summary = SummaryManager.GetSummaryByRegion(aregion);
                CollectAwsBackupV1(awsCredentials, aregion, summary, TagResourceOrigin.Client);
            }

            // Runs only after every region and AWS Backup pass, so the type extensions cover all
            // jobs collected.
            PopulateBackupTypeExtensions();
            Clear();
            return _backupJobs;

        }

        /// <summary>
        /// Loads EC2 instances, volumes and owned snapshots for one region in that order, filling
        /// the shared client, VM and volume maps and turning snapshots into jobs. Each stage
        /// rethrows its error with a stage prefix. The outer catch then ends the whole method,
        /// marks the region invalid and records an EBS failure, so a failure in one stage skips the
        /// stages after it.
        /// </summary>
        protected void CollectEBSv1(AWSCredentials awsCredentials, RegionEndpoint aregion, RequestExtension.DataCollectionSummary summary, TagResourceOrigin resourceOrigin, bool isInProgress = false)
        {
            Logger.LogInfo("CollectEBSv1...");

            try
            {
                // One EC2 client serves all three stages.
                AmazonEC2Client client = awsCredentials != null ? new AmazonEC2Client(awsCredentials, aregion) : new AmazonEC2Client(aregion);

                //Instance Collection

                try
                {
                    var instanceReq = new DescribeInstancesRequest();
                    var iResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeInstances(instanceReq));

                    while (true)
                    {
                        if (iResp?.Reservations != null)
                        {
                            foreach (var res in iResp.Reservations)
                            {
                                if (res?.Instances != null)
                                {
                                    foreach (var inst in res.Instances)
                                    {
                                        var instanceName = String.Empty;
                                        if (inst?.Tags != null)
                                        {
                                            foreach (var tag in inst.Tags)
                                            {
                                                // The Name tag is matched case-insensitively here,
                                                // unlike the volume tag lookup below.
                                                if (String.Compare(tag.Key, "Name", true) == 0)//case insensitive match
                                                {
                                                    instanceName = tag.Value ?? String.Empty;
                                                    break;
                                                }
                                            }
                                        }

                                        // The instance-to-name map is overwritten on every sight,
                                        // while clients and VMs below are added only the first
                                        // time.
                                        _instanceIdToName[inst?.InstanceId] = instanceName;
                                        var clientName = FormatClientName(inst?.InstanceId, instanceName);
                                        // Clients are keyed by FormatClientName, so two instances
                                        // that format to the same name share one client entry.
                                        // Tags and the region extension are collected only when
                                        // the client is first added.
                                        if (!_clients.ContainsKey(clientName))
                                        {
                                            _clients.Add(clientName, new ClientData
                                            {
                                                ClientName = clientName,
                                                ClientOs = inst?.Platform,
                                                Tag = instanceName,
                                                Vm_Uuid = inst?.InstanceId,
                                                Contact = AccountNumber
                                            });
                                            if(CollectTags)
                                                TagManager.GetTags(inst?.Tags, clientName, resourceOrigin);
                                            if (!_clientExtensions.ContainsKey(clientName))
                                            {
                                                _clientExtensions.Add(clientName, _clientExtensionFactory.Factory(clientName, ClientExtensionFactory.COLUMN_REGION, aregion.DisplayName));
                                            }
                                        }

                                        // VMs are keyed by instance id, and the primary address is
                                        // the private IP.
                                        if (!_vmachines.ContainsKey(inst?.InstanceId))
                                        {
                                            VMachine vmachine = new VMachine();

                                            vmachine.VMKey = inst?.InstanceId;
                                            vmachine.UUID = inst?.InstanceId;
                                            vmachine.InstanceUUID = inst?.InstanceId;
                                            vmachine.PrimaryIPAddress = inst?.PrivateIpAddress;
                                            vmachine.VMName = clientName;
                                            _vmachines.Add(inst?.InstanceId, vmachine);
                                        }

                                        // Any instance found, even without a name or volumes,
                                        // marks the region for AWS Backup collection.
                                        runAwsBackup = true;
                                    }
                                }
                            }
                        }

                        // Pages until the response carries no NextToken, reusing the request with
                        // the new token.
                        if (String.IsNullOrEmpty(iResp.NextToken))
                            break;

                        instanceReq.NextToken = iResp.NextToken;
                        iResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(
                            () => client.DescribeInstances(instanceReq),
                            null, true,
                            () => new DescribeInstancesResponse());

                    }

                }
                catch (AmazonEC2Exception ae)
                {
                    // AmazonEC2Exception derives from AmazonServiceException, so it must be caught
                    // first to keep its shorter message; other service errors add the inner
                    // exception's message.
                    throw new Exception("CollectEBSv1-Instances: " + ae.Message);
                }
                catch (AmazonServiceException se)
                {
                    var errorMessage = se.Message + se.InnerException?.Message;
                    throw new Exception("CollectEBSv1-Instances: " + errorMessage + ".");
                }
                catch (Exception e)
                {
                    throw new Exception($"Error CollectEBSv1-Instances. Ex: {e.Message}  Stack: {e.StackTrace}");
                }


                //Volume Collection, need vols for inprogress and non inprogress
                try
                {
                    var volumeReq = new DescribeVolumesRequest();
                    var vResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeVolumes(volumeReq));

                    while (true)
                    {
                        if (vResp != null && vResp.Volumes != null)
                        {
                            foreach (var vol in vResp.Volumes)
                            {
                                var volumeName = String.Empty;
                                if (vol != null && vol.Tags != null)
                                {
                                    foreach (var tag in vol.Tags)
                                    {
                                        // This comparison is case-sensitive, so only a tag key
                                        // spelled exactly "Name" sets the volume name.
                                        if (String.Compare(tag.Key, "Name") == 0)
                                        {
                                            volumeName = tag.Value ?? String.Empty;
                                            break;
                                        }
                                    }
                                }

                                // Only the first attachment is recorded. An attached volume maps
                                // to that instance; an unattached one is stored with an empty
                                // instance id.
                                if (vol.Attachments?.Count > 0)
                                {
                                    var att = vol.Attachments?.ElementAt(0);
                                    if(att != null)
                                    {
                                        _volIdToVolData[vol.VolumeId] = new VolumeData(vol.Attachments.ElementAt(0).InstanceId, volumeName, vol.AvailabilityZone);
                                        runAwsBackup = true;
                                        continue;
                                    }
                                }
                                // Reached for unattached volumes and for attachment lists whose
                                // first item is null.
                                _volIdToVolData[vol.VolumeId] = new VolumeData(string.Empty, volumeName, vol.AvailabilityZone);

                                runAwsBackup = true;
                            }
                        }

                        if (String.IsNullOrEmpty(vResp.NextToken))
                            break;

                        volumeReq.NextToken = vResp.NextToken;
                        vResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(
                            () => client.DescribeVolumes(volumeReq),
                            null, true,
                            () => new DescribeVolumesResponse());
                    }
                }
                catch (AmazonEC2Exception ae)
                {
                    throw new Exception("CollectEBSv1-Volumes: " + ae.Message);
                }
                catch (Exception e)
                {
                    throw new Exception($"Error CollectEBSv1-Volumes. Ex: {e.Message}  Stack: {e.StackTrace}");
                }

                //Snapshot Collection
                try
                {
                    var snapshotReq = new DescribeSnapshotsRequest();
                    // "self" limits the results to snapshots owned by the calling account.
                    snapshotReq.OwnerIds.Add("self");

                    var ssResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeSnapshots(snapshotReq));
                    while (true)
                    {
                        if (ssResp?.Snapshots != null)
                        {
                            foreach (var ss in ssResp.Snapshots)
                            {
                                // In-progress mode only bounds snapshots by StartTime and accepts
                                // any progress. A null snapshot compares as false and is skipped
                                // in both modes.
                                if (isInProgress)
                                {
                                    if (ss?.StartTime.ToUniversalTime() >= StartTime)
                                    {
                                        CollectEbsInProgressJobV1(ss, aregion);
                                    }
                                }
                                else
                                {
                                    // Completed mode takes snapshots that started inside StartTime
                                    // through EndTime, both ends included, and whose Progress is
                                    // exactly "100%".
                                    if (ss?.StartTime.ToUniversalTime() >= StartTime)
                                    {
                                        if (ss?.StartTime.ToUniversalTime() <= EndTime)
                                        {
                                            if (String.Compare(ss?.Progress, "100%") == 0)
                                            {
                                                CollectEbsBackupJobV1(ss, aregion);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (String.IsNullOrEmpty(ssResp?.NextToken))
                            break;

                        snapshotReq.NextToken = ssResp?.NextToken;
                        ssResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(
                            () => client.DescribeSnapshots(snapshotReq),
                            null, true,
                            () => new DescribeSnapshotsResponse());
                    }
                }
                catch (AmazonEC2Exception ae)
                {
                    throw new Exception("CollectEBSv1-Snapshots: " + ae.Message);
                }
                catch (Exception e)
                {
                    throw new Exception($"Error CollectEBSv1-Snapshots. Ex: {e.Message}  Stack: {e.StackTrace}");
                }
                // EBS success is recorded only after all three stages finish without throwing.
                SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.ebsName);

            }
            catch (Exception e)
            {
                Logger.LogDomInfo(e.Message);
                // Clearing validRegion here stops CloudTrail and policy collection for this region
                // in CollectBackupDataV1. With quick evaluation on, it also stops the other
                // services.
                validRegion = false;
                SummaryManager.AddFailureResourceStatus(summary, AwsConstants.ebsName, e.Message);
            }
        }

        #endregion
    }
}
