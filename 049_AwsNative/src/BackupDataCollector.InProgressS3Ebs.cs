/*
 * Gathers in-progress and completed EBS backup activity per AWS region, along with EC2 instances,
 * volumes and S3 buckets as clients, into collector state shared across regions.
 * CollectInProgressData walks each region in two passes. The first runs CollectEBS in in-progress
 * mode, then EBS policy retention, then the RDS, DynamoDB and Redshift collectors. The second pass
 * runs CollectAwsBackup only for regions where instances or volumes were found. CollectEBS and
 * CollectEbsPolicy talk back to the caller through the shared validRegion and runAwsBackup flags
 * and the shared dictionaries. Failures are recorded per resource in the region's summary rather
 * than stopping the run.
 */
using Amazon;
using Amazon.EC2;
using Amazon.EC2.Model;
using Amazon.Runtime;
using AwsNative.Factories;
using AwsNative.Models;
using AwsNative.Tags;
using AwsNative.Utils;
using AwsNative.TemporaryResources.Strategies;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions.RequestExtension;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AwsNative
{
    partial class BackupDataCollector
    {
        /// <summary>
        /// Returns the shared in-progress job and job-region dictionaries after every region is
        /// processed. Those dictionaries accumulate across regions, so a job found in an earlier
        /// region stays in the result. With newDataMappingEnabled false, the whole call goes to
        /// CollectInProgressDataV1 instead.
        /// </summary>
        public ContextCollectInProgressJobs CollectInProgressData(AWSCredentials awsCredentials, TagResourceOrigin resourceOrigin, bool newDataMappingEnabled = true)
        {
            if (!newDataMappingEnabled)
            {
                return CollectInProgressDataV1(awsCredentials, resourceOrigin);
            }

            // The strategy is built from the credentials, but nothing later in this method reads
            // it.
            var staleResourceCleanStrategy = new IgnoreResourcesStrategy(awsCredentials);

            // this rule applies for AWS backup data (tag) Monitored via EBS in Selrifen
            var awsBackupRegions = new List<RegionEndpoint>(); // the regions with the all data and that need to make to complete the data 
            // Each region gets its own summary. validRegion and runAwsBackup are reset here
            // because CollectEBS writes them as side effects for the current region only.
            foreach (var aregion in GetRegionsEndpoint())
            {
                Logger.LogDomInfo("Region {0}", aregion.DisplayName);

                // CollectEBS sets validRegion to false when any EC2 stage fails, and sets
                // runAwsBackup to true when it sees at least one instance or volume.
                validRegion = true;
                runAwsBackup = false;
                var currentSummary = SummaryManager.AddSummary(AccountId, GetSummaryAccountLabel(), AccessType, GetCredentialAccessKey(), aregion, AwsConstants.successStatus);
                // In in-progress mode CollectEBS stops after snapshots and skips the AMI stage.
                CollectEBS(awsCredentials, aregion, currentSummary, resourceOrigin, isInProgress: true
                );
                // Retention lookup and expiration stamping only happen when the EBS pass succeeded
                // for this region.
                if (validRegion)
                {
                    CollectEbsPolicy(awsCredentials, aregion, currentSummary);
                    // Every job collected so far is checked, and only jobs whose PolicyName is a
                    // key of the retention map get a date. For example, a start date plus a
                    // retention value of 7 gives an expiration seven days later.
                    foreach (var job in _inProgressBackupJobs.Values)
                    {
                        if (_policyIdToRetention.ContainsKey(job.PolicyName))
                        {
                            // The start value is turned into a DateTime so days can be added, then
                            // turned back into the same encoding.
                            DateTime startDateTime = SelrifenUtils.FromSelrifenDate(job.StartDateTime.Value);
                            job.ExpirationDate = SelrifenUtils.ToSelrifenDate(startDateTime.AddDays(_policyIdToRetention[job.PolicyName]));
                            job.Comment = GetGroupName(aregion); 
                        }
                    }
                    // Clear runs after the jobs have been stamped, so the retention values are
                    // used before this call.
                    Clear();   
                }
                // When quick evaluation is off, the other services are still collected even though
                // EBS failed. When it is on, a failed EBS region skips them entirely.
                if (validRegion || !QuickEvaluationEnabled)
                {
                    CollectRDS(awsCredentials, aregion, currentSummary, resourceOrigin, isInProgress: true);
                    CollectDynamoDB(awsCredentials, aregion, currentSummary, isInProgress: true);
                    CollectRedshift(awsCredentials, aregion, currentSummary, resourceOrigin, isInProgress: true);
                    // Regions are only queued for the AWS Backup pass when CollectEBS found
                    // instances or volumes.
                    if (runAwsBackup)
                    {
                        awsBackupRegions.Add(aregion);
                    }
                }
                
            }

            // AWS backup 
            foreach (var aregion in awsBackupRegions)
            {
                Logger.LogDomInfo("Region {0}", aregion.DisplayName);
                // This pass does not create a summary; it looks up the one added for this region
                // in the first loop.
                DataCollectionSummary summaryPerRegion = SummaryManager.GetSummaryByRegion(aregion);
                CollectAwsBackup(awsCredentials, aregion, summaryPerRegion, resourceOrigin, isInProgress: true);
                
            }

            // The returned object holds references to the collector's own dictionaries, not copies
            // made here.
            return new ContextCollectInProgressJobs()
            {
                JobKeyByInProgressBackupJob = _inProgressBackupJobs,
                JobKeyByRegion = _jobKeyByRegion,
            };
        }

        /// <summary>
        /// Registers every bucket returned by ListBuckets as a "Cloud Bucket" client keyed by
        /// bucket name. Any exception becomes an S3 failure in the summary instead of propagating.
        /// </summary>
        protected void CollectS3Clients(AWSCredentials awsCredentials, RegionEndpoint aregion, DataCollectionSummary summary, TagResourceOrigin resourceOrigin)
        {
            Logger.LogInfo("CollectS3Clients...");
            try
            {
                // With null credentials the client is built from the region alone, leaving
                // credential resolution to the SDK. The same pattern is used for the EC2 and DLM
                // clients below.
                var s3Client = awsCredentials != null
                ? new Amazon.S3.AmazonS3Client(awsCredentials, aregion)
                : new Amazon.S3.AmazonS3Client(aregion);
                
                // S3 ListBuckets returns the account's buckets independent of the client's region,
                // so repeated calls for several regions see the same buckets.
                var bucketsResult = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => s3Client.ListBuckets());
                foreach (var bucket in bucketsResult?.Buckets)
                {
                    // A bucket already registered is skipped, so its Contact keeps the region of
                    // the first call that added it.
                    if (!_clients.ContainsKey(bucket.BucketName))
                    {
                        ClientData clientData = new ClientData();
                        clientData.ClientName = bucket.BucketName;
                        clientData.Tag = bucket.BucketName;

                        // Contact has the form AccountNumber_RegionDisplayName. string.Format gets
                        // an already concatenated string with no placeholders.
                        clientData.Contact = string.Format(AccountNumber + "_" + aregion.DisplayName);
                        clientData.CanonicalClientType = "Cloud Bucket";
                        clientData.ProprietaryClientType = "Amazon S3";
                        _clients.Add(bucket.BucketName, clientData);
                        if(CollectTags)
                        {
                            // The bucket name is passed both as the resource identifier and as the
                            // client name to attach tags to.
                            CollectTagsForResource(s3Client, clientData.ClientName, clientData.ClientName, "S3", resourceOrigin);
                        }
                    }
                }

                // Success is recorded only after every bucket has been processed without an
                // exception.
                SummaryManager.AddSuccessResourceStatus(summary, "S3");
            }
            catch (Exception ex)
            { 
                string exceptionMsg = "CollectS3Clients: " + ex.Message;
                Logger.LogWarn(exceptionMsg);
                SummaryManager.AddFailureResourceStatus(summary, "S3", exceptionMsg);
            }
        }

        /// <summary>
        /// Runs four stages in order: instances, volumes, snapshots, and AMIs unless isInProgress
        /// is set. Each stage wraps its errors in a plain Exception, which the outer catch turns
        /// into an EBS failure, so a failing stage stops every later stage.
        /// </summary>
        protected void CollectEBS(AWSCredentials awsCredentials, RegionEndpoint aregion, DataCollectionSummary summary, TagResourceOrigin resourceOrigin, bool isInProgress = false)
        {
            Logger.LogInfo("CollectEBS...");
            try
            {
                // A single EC2 client serves all stages for this region.
                var client = awsCredentials != null
                    ? new Amazon.EC2.AmazonEC2Client(awsCredentials, aregion)
                    : new Amazon.EC2.AmazonEC2Client(aregion);

                // Filled before the snapshot stage and reused by the image stage, so both query
                // the same day list.
                List<string> dayFilterList;

                try
                {
                    var instanceReq = new DescribeInstancesRequest();
                    // The first page has no swallow option, so an error here reaches the stage's
                    // catch. Later pages use swallowNoMoreRecords and fall back to an empty
                    // response.
                    var instanceResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeInstances(instanceReq));                    
                    // Paging continues until a response has an empty NextToken. Each request
                    // reuses instanceReq with the token from the previous response.
                    while (true)
                    {
                        if (instanceResp?.Reservations != null)
                        {
                            foreach (var reservation in instanceResp.Reservations)
                            {
                                if (reservation?.Instances != null)
                                {
                                    foreach (var instance in reservation.Instances)
                                    {
                                        // do tag filtering
                                        string instanceName = string.Empty;
                                        if (instance?.Tags != null)
                                        {
                                            foreach (var tag in instance.Tags)
                                            {
                                                // The Name tag is matched case-insensitively here.
                                                // The first matching tag wins.
                                                if (string.Compare(tag.Key, "Name", true) == 0)
                                                {
                                                    instanceName = tag.Value ?? string.Empty;
                                                    break;
                                                }
                                            }
                                        }
                                        // The id-to-name map is overwritten on every sighting,
                                        // unlike _clients and _vmachines, which keep their first
                                        // entry.
                                        _instanceIdToName[instance?.InstanceId] = instanceName;

                                        // The client key is the Name tag if present, else the
                                        // instance id. Two instances sharing a Name tag therefore
                                        // collapse into one ClientData, and the first one seen
                                        // wins.
                                        string clientName = GetClientName(instance?.InstanceId, instanceName);
                                        if (!_clients.ContainsKey(clientName))
                                        {
                                            ClientData clientData = new ClientData();
                                            clientData.ClientName = clientName;
                                            clientData.ClientOs = instance?.Platform;
                                            clientData.Tag = instanceName;
                                            clientData.Vm_Uuid = instance?.InstanceId;
                                            clientData.Contact = string.Format(AccountNumber + "_" + aregion.DisplayName);
                                            clientData.CanonicalClientType = AwsConstants.cloudVM;
                                            clientData.ProprietaryClientType = AwsConstants.ec2Instance;
                                            _clients.Add(clientName, clientData);
                                            if (CollectTags)
                                            {
                                                TagManager.GetTags(instance?.Tags, clientName, resourceOrigin);
                                            }
                                            if (!_clientExtensions.ContainsKey(clientData.ClientName))
                                            {
                                                // The extension row records the region column for
                                                // the client, and is added only once per client
                                                // name.
                                                _clientExtensions.Add(clientData.ClientName, _clientExtensionFactory.Factory(clientData.ClientName, ClientExtensionFactory.COLUMN_REGION, aregion.DisplayName));
                                            }
                                        }

                                        // VMachine entries are keyed by instance id, not by client
                                        // name, so name collisions still give one VM per instance.
                                        if (!_vmachines.ContainsKey(instance?.InstanceId))
                                        {
                                            VMachine vmData = new VMachine();
                                            vmData.VMKey = instance?.InstanceId;
                                            vmData.UUID = instance?.InstanceId;
                                            vmData.InstanceUUID = instance?.InstanceId;
                                            vmData.PrimaryIPAddress = instance?.PrivateIpAddress;
                                            vmData.VMName = clientName;
                                            _vmachines.Add(instance?.InstanceId, vmData);
                                        }

                                        // Any instance at all marks the region for the later AWS
                                        // Backup pass.
                                        runAwsBackup = true;
                                    }
                                }
                            }
                        }
                        // A missing token means the last page was reached.
                        if (string.IsNullOrEmpty(instanceResp.NextToken))
                            break;

                        instanceReq.NextToken = instanceResp.NextToken;
                        instanceResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeInstances(instanceReq), swallowNoMoreRecords: true, defaultValueFactory: () => new DescribeInstancesResponse());
                    } 
                }
                catch (AmazonEC2Exception ec2ex)
                {
                    // AmazonEC2Exception is caught before its base class AmazonServiceException,
                    // so EC2 errors get the shorter message. Other service errors also carry their
                    // inner exception text.
                    throw new Exception($"CollectEBS-Instances: {ec2ex.Message}");
                }
                catch (AmazonServiceException awsex)
                {
                    string msg = awsex.Message + awsex.InnerException?.Message;
                    throw new Exception($"CollectEBS-Instances: {msg}.");
                }
                catch (Exception ex)
                {
                    throw new Exception($"Error CollectEBS-Instances. Ex: {ex.Message}  Stack: {ex.StackTrace}");
                }

                try
                {
                    // Every volume in the region is recorded, whatever its backup state, so later
                    // backup records can resolve a volume id.
                    var volumeReq = new DescribeVolumesRequest();
                    var volumeResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeVolumes(volumeReq));
                    while (true)
                    {
                        if (volumeResp?.Volumes != null)
                        {
                            foreach (var volume in volumeResp.Volumes)
                            {
                                // do tag filtering
                                string volName = string.Empty;
                                if (volume?.Tags != null)
                                {
                                    foreach (var tag in volume.Tags)
                                    {
                                        // Unlike the instance lookup, this comparison is
                                        // case-sensitive, so only a key spelled exactly "Name"
                                        // sets the volume name.
                                        if (string.Compare(tag.Key, "Name") == 0)
                                        {
                                            volName = tag.Value ?? string.Empty;
                                            break;
                                        }
                                    }
                                }

                                // Only the first attachment's instance id is stored. Detached
                                // volumes get an empty instance id but keep their name and
                                // availability zone.
                                if (volume.Attachments?.Count > 0 && volume.Attachments?.ElementAt(0) != null)
                                {
                                    _volIdToVolData[volume.VolumeId] = new VolumeData(volume.Attachments?.ElementAt(0).InstanceId, volName, volume.AvailabilityZone);
                                }
                                else
                                {
                                    _volIdToVolData[volume.VolumeId] = new VolumeData(string.Empty, volName, volume.AvailabilityZone);
                                }

                                // A region with volumes but no instances is still queued for AWS
                                // Backup.
                                runAwsBackup = true;
                            }
                        }
                        if (string.IsNullOrEmpty(volumeResp?.NextToken))
                            break;

                        volumeReq.NextToken = volumeResp.NextToken;
                        volumeResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeVolumes(volumeReq), swallowNoMoreRecords: true, defaultValueFactory: () => new DescribeVolumesResponse());
                    } 
                }
                catch (AmazonEC2Exception ec2ex)
                {
                    throw new Exception($"CollectEBS-Volumes: {ec2ex.Message}");
                }
                catch (Exception ex)
                {
                    throw new Exception($"Error CollectEBS-Volumes. Ex: {ex.Message}  Stack: {ex.StackTrace}");
                }

                // the filter-list is only used to reduce the request result (not a mandatory filter) we still need to handle client-side filtering!
                dayFilterList = new List<string>();
                    // The day entries only narrow the server-side query, which is why the
                    // StartTime and EndTime checks are repeated for each snapshot.
                    try
                {
                    // This produces one entry per calendar day from StartTime to now, inclusive.
                    // For example, if StartTime's date is 2 calendar days before today, 2 + 1 = 3 days.
                    for (int i = 0; i < (int)(DateTime.UtcNow.Date.Subtract(StartTime.Date).TotalDays) + 1; i++)
                    {
                        // AddDays keeps StartTime's time of day, but the format below drops it, so
                        // only the date part matters. For example, a StartTime late in the evening
                        // two days ago yields patterns for that day, yesterday and today.
                        DateTime sdate = StartTime;
                        sdate = sdate.AddDays(i);
                        // The literal T plus the appended asterisk make a wildcard matching any
                        // time on that date in the start-time filter.
                        string day = sdate.ToString($"yyyy-MM-ddT");
                        dayFilterList.Add(day + "*");
                    }

                    var snapshotReq = new DescribeSnapshotsRequest()
                    {
                        Filters = new List<Filter>() { new Filter() { Name = "start-time", Values = dayFilterList } }
                    };
                    // Restricting owners to self keeps public and shared snapshots out of the
                    // results.
                    snapshotReq.OwnerIds.Add("self");

                    var snapshotResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeSnapshots(snapshotReq));
                    while (true)
                    {
                        // SNAPSHOT => Selrifen-Level 0
                        if (snapshotResp?.Snapshots != null)
                        {
                            foreach (var snapshot in snapshotResp.Snapshots)
                            {
                                // In-progress mode takes any snapshot started at or after
                                // StartTime, whatever its progress and with no upper bound.
                                if (isInProgress)
                                {
                                    if (snapshot?.StartTime.ToUniversalTime() >= StartTime)
                                    {
                                        CollectEbsInProgressJob(snapshot, aregion);
                                    }
                                }
                                else
                                {
                                    // Completed mode needs the start inside the closed StartTime
                                    // to EndTime range, and the progress exactly "100%".
                                    if (snapshot?.StartTime.ToUniversalTime() >= StartTime && snapshot?.StartTime.ToUniversalTime() <= EndTime)
                                    {
                                        if (string.Compare(snapshot?.Progress, "100%") == 0)
                                        {
                                            // not performing validation to avoid uncessary API calls as it was previous done
                                            CollectEbsBackupJob(snapshot, aregion);
                                        }
                                    }
                                }
                            }
                        }
                        if (string.IsNullOrEmpty(snapshotResp?.NextToken))
                            break;

                        // The request object is reused for every page, with only its token
                        // changed.
                        snapshotReq.NextToken = snapshotResp?.NextToken;
                        snapshotResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeSnapshots(snapshotReq), swallowNoMoreRecords: true, defaultValueFactory: () => new DescribeSnapshotsResponse());
                    } 
                }
                catch (AmazonEC2Exception ec2ex)
                {
                    throw new Exception($"CollectEBS-Snapshots: {ec2ex.Message}");
                }
                catch (Exception ex)
                {
                    throw new Exception($"Error CollectEBS-Snapshots. Ex: {ex.Message}  Stack: {ex.StackTrace}");
                }


                // In-progress collection ends here and records EBS success without touching
                // images.
                if (isInProgress)
                {
                    SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.ebsName);
                    return;
                }

                // IMAGES => Selrifen-Level 1
                try
                {
                    // The same day patterns are used as the creation-date filter, so images are
                    // narrowed the same way as snapshots.
                    var imageReq = new DescribeImagesRequest()
                    {
                        Filters = new List<Filter>() { new Filter() { Name = "creation-date", Values = dayFilterList } }
                    };
                    imageReq.Owners.Add("self");

                    var imageResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeImages(imageReq));
                    while (true)
                    {
                        if (imageResp?.Images != null)
                        {
                            foreach (var image in imageResp.Images)
                            {
                                // build the Image - Snapshot map
                                if (!_amiToSnapshotIds.ContainsKey(image.ImageId))
                                {
                                    // Each image in the response gets a map entry before the time
                                    // check, so images outside the window still contribute their
                                    // snapshot ids.
                                    _amiToSnapshotIds[image.ImageId] = new List<string>();
                                }
                                if (image.BlockDeviceMappings != null)
                                {
                                    foreach (var blkMapping in image.BlockDeviceMappings)
                                    {
                                        string snapshotId = blkMapping?.Ebs?.SnapshotId;
                                        // Snapshot ids are deduplicated per image. Mappings
                                        // without an EBS snapshot id are skipped.
                                        if (!string.IsNullOrEmpty(snapshotId) && !_amiToSnapshotIds[image.ImageId].Contains(snapshotId))
                                        {
                                            _amiToSnapshotIds[image.ImageId].Add(snapshotId);
                                        }
                                    }
                                }
                                
                                // move to the next if not within the time range
                                DateTime created = System.DateTime.Parse(image?.CreationDate);
                                // Creation time is parsed as text. A value that fails to parse
                                // throws into the catch below, which ends the image stage for the
                                // rest of the pages.
                                if (created.ToUniversalTime() < StartTime || created.ToUniversalTime() > EndTime)
                                    continue;
                                if (image?.State == ImageState.Available)
                                {
                                    // do client filtering
                                    if (image?.Tags != null)
                                    {
                                        // Name/Value appears to be standard and mandatory across all types of AWS instances
                                        string clientName = string.Empty;
                                        foreach (var tag in image.Tags)
                                        {
                                            if (string.Compare(tag.Key, "Name", true) == 0)
                                            {
                                                clientName = tag.Value;
                                                break;
                                            }
                                        }

                                        // An image counts as a backup only if its Name tag equals
                                        // an existing client key and that client is not already
                                        // marked protected.
                                        if (!string.IsNullOrWhiteSpace(clientName) && _clients.ContainsKey(clientName) && !_clients[clientName].IsProtected)
                                        {
                                            CollectEbsBackupJob(image, aregion, clientName);
                                        }
                                    }
                                }
                            }
                        }
                        if (string.IsNullOrEmpty(imageResp?.NextToken))
                            break;

                        imageReq.NextToken = imageResp.NextToken;
                        imageResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeImages(imageReq), swallowNoMoreRecords: true, defaultValueFactory: () => new DescribeImagesResponse());
                    } 
                }
                catch (AmazonEC2Exception ec2ex)
                {
                    throw new Exception($"CollectEBS-Images: {ec2ex.Message}");
                }
                catch (Exception ex)
                {
                    // Unlike the other stages, an image error is only logged and not rethrown, so
                    // EBS is still reported as a success below.
                    Logger.LogInfo($"Error CollectEBS-Images. Ex: {ex.Message}  Stack: {ex.StackTrace}");
                }

                SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.ebsName);
            }
            catch (Exception ex)
            {
                // Any stage failure lands here. It marks the region invalid, which makes
                // CollectInProgressData skip policy lookup, and records the EBS failure.
                Logger.LogDomInfo(ex.Message);
                validRegion = false;
                SummaryManager.AddFailureResourceStatus(summary, AwsConstants.ebsName, ex.Message);
            }
        }

        /// <summary>
        /// Looks up each policy id already present in the retention map and replaces its value with
        /// the retain count from the Data Lifecycle Manager policy. Any exception, including one
        /// from a single policy, ends the loop and records an EBS failure.
        /// </summary>
        protected void CollectEbsPolicy(AWSCredentials awsCredentials, RegionEndpoint aregion, DataCollectionSummary summary)
        {
            Logger.LogInfo("CollectEbsPolicy...");
            try
            {
                var client = awsCredentials != null
                ? new Amazon.DLM.AmazonDLMClient(awsCredentials, aregion)
                : new Amazon.DLM.AmazonDLMClient(aregion);
                // Keys are copied to a list first so the loop can assign into the same dictionary
                // it is reading ids from.
                var policyIds = _policyIdToRetention.Keys.ToList();
                foreach (var policyId in policyIds)
                {
                    var policyReq = new Amazon.DLM.Model.GetLifecyclePolicyRequest();
                    policyReq.PolicyId = policyId;
                    var policyResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.GetLifecyclePolicy(policyReq));
                    // If the response has no policy or details, the resulting exception ends the
                    // lookup for the remaining ids.
                    var schedules = policyResp.Policy.PolicyDetails.Schedules;
                    foreach (var schedule in schedules)
                    {
                        // Each schedule overwrites the same entry, so a policy with several
                        // schedules keeps the last schedule's count. CollectInProgressData adds
                        // that count as days.
                        _policyIdToRetention[policyReq.PolicyId] = schedule.RetainRule.Count;
                    }
                }
                // Success is recorded under the EBS name, so the summary holds a second EBS status
                // after the one CollectEBS added.
                SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.ebsName);
            }
            catch (Exception ex)
            {
                string exceptionMsg = "CollectEbsPolicy: " + ex.Message;
                Logger.LogWarn(exceptionMsg);
                SummaryManager.AddFailureResourceStatus(summary, AwsConstants.ebsName, exceptionMsg);
            }
        }
        // The client name use to display may not be the id of client in backup data. Should convert to the same.
        // ex: EC2 use instance id, but the display use the name
        // ec2 client use display name if not empty then (id) append to it.
        private string FormatClientName(string Id, String tagName)
        {
            // For example, id "i-1" with tag "web" gives "web (i-1)". An empty or null tag gives
            // "i-1".
            if (string.IsNullOrEmpty(tagName))
                return Id;
            return tagName + " (" + Id + ")";
        }

        /// <summary>
        /// CollectEBS uses this form as the client key and VM name. For example, tag "web" gives
        /// "web", and an empty or null tag gives the id "i-1".
        /// </summary>
        private string GetClientName(String Id, String tagName)
        {
            if (string.IsNullOrEmpty(tagName))
                return Id;
            return tagName;
        }
    }
}
