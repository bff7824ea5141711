/*
 * Gathers AWS storage occupancy for an account: EC2 instances, EBS volumes and snapshots, other
 * services per region, and S3 bucket sizes, all into caller-owned collections passed by ref.
 * CollectOccupancyDataV1 walks each region, opens a summary for it and runs CollectEBSv1 first.
 * CollectEBSv1 sets the shared flags validRegion and runAwsBackup, which decide whether the other
 * collectors and the backup collector run for that region. Within CollectEBSv1, instances are read
 * before volumes and both before snapshots, because snapshot names are resolved through the maps
 * built by the earlier steps. After all regions, image records are rebuilt as per-client,
 * per-region snapshot totals, and S3 buckets are located and then sized through CollectS3Buckets.
 */
using Amazon;
using Amazon.DLM;
using Amazon.DLM.Model;
using Amazon.EC2;
using Amazon.EC2.Model;
using Amazon.S3;
using Amazon.S3.Model;
using Selrifen.ManagedAPI;
using DbLinq.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using AwsNative.Utils;
using DataCollectionSummary = Selrifen.ManagedAPI.Extensions.RequestExtension.DataCollectionSummary;

namespace AwsNative
{
    public partial class OccupancyDataCollector
    {
        /// <summary>
        /// Works in two phases: it first finds which region each bucket lives in, then sizes each
        /// bucket with a client for that region. Any exception outside the per-region listing stops
        /// the work, and the buckets measured up to that point are still returned.
        /// </summary>
        public List<MediaBucketInventory> CollectS3Buckets(Amazon.Runtime.AWSCredentials awsCredentials, string accountNumber )
        {
            List<MediaBucketInventory> awsS3Buckets = new List<MediaBucketInventory>();
            Logger.LogDomInfo("Collect S3 Buckets...");
            try
            {
                // regular list S3 Bucket no region specific info hence we find the correct region to use buy attempt to get the bucket loction 
                Dictionary<S3Bucket, string> bucketsLocation = new Dictionary<S3Bucket, string>();
                // Each region is tried in turn until one returns a non-empty bucket list.
                // ListBuckets returns every bucket of the account whatever the client's region, so
                // one good answer is enough.
                List<RegionEndpoint> iRegions = GetRegionsEndpoint().ToList();
                ListBucketsResponse resp = new ListBucketsResponse(); 
                foreach (RegionEndpoint region in iRegions)
                {
                    try
                    {
                        AmazonS3Client s3Client = (awsCredentials != null) ? new AmazonS3Client(awsCredentials, region) : new AmazonS3Client(region);
                        resp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => s3Client.ListBuckets()); 
                        if (resp?.Buckets?.Count() > 0)
                        {
                            foreach( var bucket in resp.Buckets)
                            {
                                // A bucket located while an earlier region listed it is not located twice.
                                if (bucketsLocation.Keys.Any(b => b.BucketName == bucket.BucketName))
                                    continue;
                                GetBucketLocationResponse buckLoc = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => s3Client.GetBucketLocation(bucket.BucketName));
                                // S3 reports an empty location constraint for buckets in
                                // us-east-1, so an empty value is mapped to that system name.
                                string regionId = !string.IsNullOrEmpty(buckLoc.Location.Value) ? buckLoc.Location.Value : "us-east-1";
                                bucketsLocation.Add(bucket, regionId);
                            }
                                // Stops the region loop after the first region that listed any
                                // buckets. Regions that throw or return nothing are skipped, and
                                // the loop moves on.
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failing region is only logged, so a region that is disabled or
                        // unreachable does not stop the search in the others.
                        Logger.LogWarn("Collect S3 Buckets - Region:" + region.DisplayName + " - " + ex.Message);
                    }
                }
                // The second phase runs only if at least one bucket was located.
                if (bucketsLocation.ToList().Count > 0)
                {
                    foreach (RegionEndpoint aregion in iRegions)
                    {
                        // Locations are region system names such as "us-east-1", so they are
                        // compared with SystemName. A bucket whose location matches no region from
                        // GetRegionsEndpoint is never sized or reported.
                        if (bucketsLocation.ContainsValue(aregion.SystemName) == true)
                        {
                            Logger.LogInfo("Collect S3 Buckets Size - Region: " + aregion.DisplayName);
                            AmazonS3Client s3Client = (awsCredentials != null) ? new AmazonS3Client(awsCredentials, aregion) : new AmazonS3Client(aregion);
                            foreach ( var bucket in bucketsLocation.Where((KeyValuePair<S3Bucket, string> kvp) => kvp.Value == aregion.SystemName).Select( kvp => kvp.Key)) 
                            {
                                // Counts and sizes start from zero for each bucket and are summed
                                // over every page of ListObjectsV2.
                                long objectCount = 0, bucketSize = 0; 
                                var listObjectRequest = new ListObjectsV2Request { BucketName = bucket.BucketName };
                                ListObjectsV2Response awsResponse;
                                do
                                {
                                    // Each page returns at most 1000 objects, and the continuation
                                    // token carries the position to the next call. For example,
                                    // pages of 1000 and 250 objects give an objectCount of 1250.
                                    // Objects with no size count as 0 bytes.
                                    awsResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => s3Client.ListObjectsV2(listObjectRequest));
                                    objectCount += awsResponse.S3Objects.LongCount();
                                    bucketSize += awsResponse.S3Objects.Sum(o => o.Size.GetValueOrDefault());
                                    listObjectRequest.ContinuationToken = awsResponse.NextContinuationToken;
                                }   while (awsResponse.IsTruncated.GetValueOrDefault());
                                awsS3Buckets.Add(new MediaBucketInventory {
                                    BucketName = bucket.BucketName,
                                    BucketCreationDate = SelrifenUtils.ToSelrifenDate(bucket.CreationDate.ToUniversalTime()),
                                    AccountId = accountNumber,
                                    Region = aregion.DisplayName,
                                    Size = bucketSize,
                                    ObjectCount = objectCount,
                                    BucketSubtype = AwsConstants.BucketSubtype,
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogWarn("Collect S3 Buckets: " + ex.Message);
            }
            return awsS3Buckets;
        }

        public void WriteCapture(string path)
        {
        }

        public void PlaybackCapture(
            string serverName,
            string path,
            ref Dictionary<string, MediaPoolInventoryRecord> mediaPools,
            ref List<MediaVolumeInventoryRecord> volumes,
            ref List<MediaImageInventoryRecord> imageRecords)
        {
        }

        /// <summary>
        /// Fills the ref collections for every region, then rebuilds imageRecords from the
        /// collected snapshots and replaces awsS3Buckets. Snapshots and volumes build up across
        /// regions, keyed by snapshot and volume id.
        /// </summary>
        public void CollectOccupancyDataV1(Amazon.Runtime.AWSCredentials awsCredentials, string accountNumber, ref Dictionary<string, MediaSnapshotInventory> mediaSnapshots, ref Dictionary<string, MediaVolumeInventoryRecord> volumes, ref Dictionary<string, MediaImageInventoryRecord> imageRecords , ref List<MediaBucketInventory> awsS3Buckets)
        {
            foreach (RegionEndpoint aregion in GetRegionsEndpoint())
            {
                Logger.LogDomInfo("Region {0}", aregion.DisplayName);

                // One summary is opened per region with a success status, and each collector then
                // adds its own success or failure for its resource type.
                DataCollectionSummary summary = SummaryManager.AddSummary(
                    AccountId, 
                    GetSummaryAccountLabel(),
                    AccessType,
                    GetCredentialAccessKey(),
                    aregion,
                    AwsConstants.successStatus);
                // The flags are reset for each region before CollectEBSv1 runs. That call sets
                // validRegion to false on failure and sets runAwsBackup to true when it sees an
                // instance or a volume.
                validRegion = true;
                runAwsBackup = false;

                CollectEBSv1(awsCredentials, aregion, ref mediaSnapshots, ref volumes, ref imageRecords, summary);
                // When quick evaluation is on, a region whose EBS pass failed is skipped for all
                // other services. When it is off, every region is collected.
                if (validRegion || !QuickEvaluationEnabled)
                {
                    CollectRDSv1(awsCredentials, aregion, ref mediaSnapshots, ref imageRecords, summary);

                    CollectDynamoDBv1(awsCredentials, aregion, ref mediaSnapshots, summary);
                    CollectRedshiftV1(awsCredentials, aregion, ref mediaSnapshots, ref imageRecords, summary);
                    CollectFSxV1(awsCredentials, aregion, ref mediaSnapshots, ref imageRecords, summary);
                    // The backup collector runs only if the flag is true at this point;
                    // CollectEBSv1 sets it as soon as it sees one instance or volume.
                    if (runAwsBackup)
                    {
                        Logger.LogDomInfo("Region {0}", aregion.DisplayName);
                        CollectAwsBackupV1(awsCredentials, aregion, ref mediaSnapshots, ref imageRecords, summary);
                       
                    }
                }
                
            }
            // The per-instance records that CollectEBSv1 used for name lookups are thrown away
            // here and replaced by totals built from snapshots.
            imageRecords.Clear();
            foreach (MediaSnapshotInventory item in mediaSnapshots.Values)
            {
                // The key joins the client name and the region display name with no separator, so
                // one client gets a separate record in each region. For example, two snapshots of
                // "web (i-1)" in one region of 8 GiB each give FileCount 2 and ByteCount 16 GiB.
                string key = item.ClientName + item.Region;
                if (!imageRecords.ContainsKey(key))
                {
                    imageRecords[key] = new MediaImageInventoryRecord
                    {
                        ClientName = item.ClientName,
                        InventoryID = 1,
                        MediaGroupName = item.Region,
                        MediaServerName = ServerName,
                        ByteCount = item.ByteCount,
                        FileCount = 1
                    };
                }
                else
                {
                    imageRecords[key].ByteCount += item.ByteCount;
                    imageRecords[key].FileCount++;
                }
            }
            foreach (MediaImageInventoryRecord value in imageRecords.Values)
            {
                // No compression or dedup figures exist here, so both are set equal to the raw
                // byte total.
                value.ByteCountPrecompression = value.ByteCount;
                value.ByteCountDedup = value.ByteCount;
            }
            // Clear empties the list the caller passed in, and the ref is then pointed at the new
            // list returned by CollectS3Buckets.
            awsS3Buckets.Clear();
            awsS3Buckets = CollectS3Buckets(awsCredentials, accountNumber);
        }

        /// <summary>
        /// Reads instances, then volumes, then owned snapshots for one region. It derives each
        /// snapshot's client, target, policy and expiry from its description, tags and the earlier
        /// maps, then sets expiry from lifecycle policy retention. Any failure not caught by the
        /// inner handler marks the region invalid.
        /// </summary>
        private void CollectEBSv1(Amazon.Runtime.AWSCredentials awsCredentials, RegionEndpoint aregion, ref Dictionary<string, MediaSnapshotInventory> mediaSnapshots, ref Dictionary<string, MediaVolumeInventoryRecord> volumes, ref Dictionary<string, MediaImageInventoryRecord> imageRecords
            , DataCollectionSummary summary
            )
        {
            Logger.LogInfo("CollectEBS...");
            // Retention entries apply to one region only. _volIdToAttachment is not cleared, so
            // volume attachments from earlier regions stay available.
            _policyIdToRetention.Clear();
            try
            {
                AmazonEC2Client client = (awsCredentials != null) ? new AmazonEC2Client(awsCredentials, aregion) : new AmazonEC2Client(aregion);

                var instanceReq = new DescribeInstancesRequest();
                var getInstanceResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(
                    () => client.DescribeInstances(instanceReq));

                // Pages through DescribeInstances until NextToken is empty, reusing the same
                // request with the new token each time.
                while (true)
                {
                    foreach (Amazon.EC2.Model.Reservation reservation in getInstanceResp.Reservations)
                    {
                        foreach (Amazon.EC2.Model.Instance instance in reservation.Instances)
                        {
                            string name = instance.InstanceId;
                            foreach (Amazon.EC2.Model.Tag tag in instance.Tags)
                            {
                                // The Name tag key matches in any case and must have a value. The
                                // record name becomes, for example, "web (i-0abc)"; without the
                                // tag it is the bare instance id.
                                if (string.Compare(tag.Key, "Name", ignoreCase: true) == 0 && !string.IsNullOrEmpty(tag.Value))
                                {
                                    name = tag.Value + " (" + name + ")";
                                }
                            }
                            // Keyed by instance id, so the snapshot code below can turn an
                            // instance id into this display name.
                            imageRecords[instance.InstanceId] = new MediaImageInventoryRecord
                            {
                                ClientName = name,
                                InventoryID = 1,
                                MediaGroupName = aregion.DisplayName,
                                MediaServerName = ServerName,
                            };
                            runAwsBackup = true;
                        }
                    }
                    if (string.IsNullOrEmpty(getInstanceResp.NextToken))
                    {
                        break;
                    }
                    instanceReq.NextToken = getInstanceResp.NextToken;
                    getInstanceResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeInstances(instanceReq), null, true,
                        () => new DescribeInstancesResponse() { });
                }

                var volumeReq = new Amazon.EC2.Model.DescribeVolumesRequest();
                var getVolResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeVolumes(volumeReq));
                while (true)
                {
                    foreach (Amazon.EC2.Model.Volume vol in getVolResp.Volumes)
                    {
                        // Maps each volume to the instance of its first attachment, or to an empty
                        // string when it is detached. Snapshots later use this map to find their
                        // client.
                        _volIdToAttachment[vol.VolumeId] = (vol.Attachments.Count > 0) ? vol.Attachments.ElementAt(0).InstanceId : "";
                        // Volume size comes in GiB and is stored in bytes: 8 GiB gives 8 × 1024³ =
                        // 8589934592.
                        long size = vol.Size.GetValueOrDefault() * 1024L * 1024L * 1024L;
                        string name = vol.VolumeId;
                        foreach (Amazon.EC2.Model.Tag tag3 in vol.Tags)
                        {
                            // Unlike the instance loop, the volume Name tag key must match in
                            // exact case, and an empty value is still used.
                            if (string.Compare(tag3.Key, "Name") == 0)
                            {
                                name = tag3.Value + " (" + name + ")";
                            }
                        }
                        volumes[vol.VolumeId] = new MediaVolumeInventoryRecord
                        {
                            Capacity = size,
                            ByteCount = size,
                            ByteCountPrecompression = size,
                            CreationDate = SelrifenUtils.ToSelrifenDate(vol.CreateTime.ToUniversalTime()),
                            InventoryID = 1,
                            MediaServerName = ServerName,
                            Status = 4,
                            VolumeName = name
                        };
                        runAwsBackup = true;
                    }
                    if (string.IsNullOrEmpty(getVolResp.NextToken))
                    {
                        break;
                    }
                    volumeReq.NextToken = getVolResp.NextToken;
                    getVolResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeVolumes(volumeReq),
                        null,
                        true,
                        () => new Amazon.EC2.Model.DescribeVolumesResponse() { });
                }

                var snapshotReq = new Amazon.EC2.Model.DescribeSnapshotsRequest();
                // "self" limits the listing to snapshots owned by the calling account, leaving out
                // public and shared ones.
                snapshotReq.OwnerIds.Add("self");
                var respSnap = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeSnapshots(snapshotReq));
                while (true)
                {
                    foreach (Amazon.EC2.Model.Snapshot snap in respSnap.Snapshots)
                    {
                        MediaSnapshotInventory mediaSnapshot = new MediaSnapshotInventory
                        {
                            SnapshotID = snap.SnapshotId,
                            ClientName = snap.VolumeId,
                            TargetName = snap.VolumeId,
                            VolumeName = snap.VolumeId,
                            Region = aregion.DisplayName,
                            CanonicalType = AwsConstants.canonicalType,
                            StartDate = SelrifenUtils.ToSelrifenDate(snap.StartTime.ToUniversalTime()),
                            ByteCount = snap.VolumeSize * 1024L * 1024L * 1024L
                        };
                        // These defaults hold when no description pattern matches. A snapshot with
                        // no recognised pattern stays "Manual", named by its volume id.
                        string clientName = snap.VolumeId;
                        string targetName = snap.VolumeId;
                        string volName = snap.VolumeId;
                        string policyName = "Manual";
                        string schedule = "Manual";
                        string regionFrom = null;
                        string ssId = null;
                        // First pattern: the instance, target and client groups set the names, and
                        // the snapshot is indexed in awsEc2Snapshots under the client group.
                        Match match = AwsConstants.backupClientTarget.Match(snap.Description);
                        if (match.Success)
                        {
                            clientName = match.Groups["instance"].Value.Trim();
                            if (imageRecords.ContainsKey(clientName))
                            {
                                // An instance id seen in this region is replaced by its display
                                // name; other values are kept as parsed.
                                clientName = imageRecords[clientName].ClientName;
                            }
                            targetName = match.Groups["target"].Value.Trim();
                            volName = targetName;
                            string s2 = match.Groups["client"].Value.Trim();
                            if (!awsEc2Snapshots.ContainsKey(s2))
                            {
                                awsEc2Snapshots[s2] = new List<MediaSnapshotInventory>();
                            }
                            awsEc2Snapshots[s2].Add(mediaSnapshot);
                        }
                        else
                        {
                            // Second pattern: the snapshot is indexed under both the client and
                            // the destination groups. The target group is kept as the source
                            // snapshot id, and the client comes from the backup source-resource
                            // tag.
                            match = AwsConstants.backupClientTarget1.Match(snap.Description);
                            if (match.Success)
                            {
                                string s3 = match.Groups["destination"].Value.Trim();
                                clientName = match.Groups["client"].Value.Trim();
                                targetName = match.Groups["target"].Value.Trim();
                                ssId = targetName;
                                if (!awsEc2Snapshots.ContainsKey(clientName))
                                {
                                    awsEc2Snapshots[clientName] = new List<MediaSnapshotInventory>();
                                }
                                awsEc2Snapshots[clientName].Add(mediaSnapshot);
                                if (!awsEc2Snapshots.ContainsKey(s3))
                                {
                                    awsEc2Snapshots[s3] = new List<MediaSnapshotInventory>();
                                }
                                awsEc2Snapshots[s3].Add(mediaSnapshot);
                                bool found = false;
                                foreach (Amazon.EC2.Model.Tag tag4 in snap.Tags)
                                {
                                    if (string.Compare(tag4.Key, "aws:backup:source-resource", ignoreCase: true) == 0
                                        && !string.IsNullOrWhiteSpace(tag4.Value))
                                    {
                                        found = true;
                                        // The tag value is cut at its first ':', or kept whole
                                        // when it has no ':'.
                                        clientName = tag4.Value.Split(':')[0];
                                        // The part before the first ':' is looked up as an
                                        // instance id so that a known instance shows its display
                                        // name.
                                        if (imageRecords.ContainsKey(clientName))
                                        {
                                            clientName = imageRecords[clientName].ClientName;
                                        }
                                        targetName = clientName;
                                        break;
                                    }
                                }
                                // Without a usable source-resource tag, the client is recorded as
                                // an orphan volume.
                                if (!found)
                                {
                                    clientName = AwsConstants.OrphanVolume;
                                }
                            }
                            else
                            {
                                // Fallback: the instance, volume and policy patterns are each
                                // tried on their own. Any of them may match, and the client stays
                                // an orphan volume unless an instance is found.
                                clientName = AwsConstants.OrphanVolume;
                                targetName = snap.VolumeId;
                                match = AwsConstants.instance.Match(snap.Description);
                                if (match.Success)
                                {
                                    clientName = match.Groups["instance"].Value.Trim();
                                    if (imageRecords.ContainsKey(clientName))
                                    {
                                        clientName = imageRecords[clientName].ClientName;
                                    }
                                }
                                match = AwsConstants.volume.Match(snap.Description);
                                if (match.Success)
                                {
                                    // The volume group is stored with the "vol-" prefix added, so
                                    // it can match a key of the volumes map below.
                                    targetName = "vol-" + match.Groups["volume"].Value.Trim();
                                }
                                match = AwsConstants.backupPolicySchedule.Match(snap.Description);
                                if (match.Success)
                                {
                                    policyName = match.Groups["policy"].Value.Trim();
                                    schedule = match.Groups["schedule"].Value.Trim();
                                    // Records the policy with retention 0 so that its real
                                    // retention is fetched from DLM after all snapshots are read.
                                    _policyIdToRetention[policyName] = 0;
                                }
                            }
                        }
                        // A copy description replaces the source snapshot id. The captured region
                        // system name is turned into its display name, and an unknown name makes
                        // GetBySystemName throw into the outer handler.
                        match = copyFrom.Match(snap.Description);
                        if (match.Success)
                        {
                            ssId = match.Groups["ss"].Value.Trim();
                            regionFrom = match.Groups["rg"].Value.Trim();
                            if (!string.IsNullOrEmpty(regionFrom))
                            {
                                regionFrom = RegionEndpoint.GetBySystemName(regionFrom).DisplayName;
                            }
                        }
                        // Snapshots default to never expiring (DateTime.MaxValue). Snapshots made
                        // by AWS Backup get no expiry date and are labelled "Automated".
                        long? expireDate = SelrifenUtils.ToSelrifenDate(DateTime.MaxValue);
                        string product = AwsConstants.ebsName;
                        if (snap.Description.Contains("AWS Backup service"))
                        {
                            expireDate = null;
                            policyName = "Automated";
                            schedule = "Automated";
                            product += " (AWS Backup)";
                        }
                        // A currently attached volume overrides any client parsed from the
                        // description: the attached instance id is used and then resolved to its
                        // display name.
                        if (_volIdToAttachment.ContainsKey(snap.VolumeId) && !string.IsNullOrEmpty(_volIdToAttachment[snap.VolumeId]))
                        {
                            clientName = _volIdToAttachment[snap.VolumeId];
                            if (imageRecords.ContainsKey(clientName))
                            {
                                clientName = imageRecords[clientName].ClientName;
                            }
                        }
                        // Any name that is still a volume id is replaced by that volume's display
                        // name, for example "vol-1" becoming "data (vol-1)".
                        if (volumes.ContainsKey(clientName))
                        {
                            clientName = volumes[clientName].VolumeName;
                        }
                        if (volumes.ContainsKey(volName))
                        {
                            volName = volumes[volName].VolumeName;
                        }
                        if (volumes.ContainsKey(targetName))
                        {
                            targetName = volumes[targetName].VolumeName;
                        }
                        mediaSnapshot.ClientName = clientName;
                        mediaSnapshot.TargetName = targetName;
                        mediaSnapshot.VolumeName = volName;
                        mediaSnapshot.RegionFrom = regionFrom;
                        mediaSnapshot.SnapshotIDFrom = ssId;
                        mediaSnapshot.PolicyName = policyName;
                        mediaSnapshot.ScheduleName = schedule;
                        mediaSnapshot.ProprietaryType = product;
                        mediaSnapshot.ExpirationDate = expireDate;
                        // Keyed by snapshot id, so a snapshot listed again overwrites its earlier
                        // entry.
                        mediaSnapshots[snap.SnapshotId] = mediaSnapshot;
                    }
                    if (string.IsNullOrEmpty(respSnap.NextToken))
                    {
                        break;
                    }
                    snapshotReq.NextToken = respSnap.NextToken;
                    respSnap = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.DescribeSnapshots(snapshotReq), null, true,
                        () => new Amazon.EC2.Model.DescribeSnapshotsResponse() { });
                }

                AmazonDLMClient dlmClient = (awsCredentials != null) ? new AmazonDLMClient(awsCredentials, aregion) : new AmazonDLMClient(aregion);
                // The keys are copied with ToList because the loop writes to _policyIdToRetention,
                // and changing a dictionary while enumerating it directly would throw.
                foreach (string policyId in _policyIdToRetention.Keys.ToList())
                {
                    var eventReq = new GetLifecyclePolicyRequest();
                    eventReq.PolicyId = policyId;
                    try
                    {
                        var resp2 = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() =>
                            dlmClient.GetLifecyclePolicy(eventReq));
                        // Each schedule writes over the same key, so the retain count of the last
                        // schedule is kept.
                        foreach (Amazon.DLM.Model.Schedule schedule2 in resp2.Policy.PolicyDetails.Schedules)
                        {
                            _policyIdToRetention[eventReq.PolicyId] = schedule2.RetainRule.Count;
                        }
                        SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.ebsName);
                    }
                    catch (Exception ex)
                    {
                        string errorMessage = "CollectEbsPolicy: " + ex.Message;
                        Logger.LogWarn(errorMessage);
                        SummaryManager.AddFailureResourceStatus(summary, AwsConstants.ebsName, errorMessage);
                    }
                }
                // Walks every snapshot collected so far, including those from earlier regions,
                // whose policy name has a retention entry. A retain count of 7 on a snapshot
                // started on day D gives an expiry of D + 7 days, and a count left at 0 makes the
                // expiry equal the start date.
                foreach (MediaSnapshotInventory value in mediaSnapshots.Values)
                {
                    if (_policyIdToRetention.ContainsKey(value.PolicyName))
                    {
                        DateTime uTCTimeFromSelrifenDate = SelrifenUtils.FromSelrifenDate(value.StartDate.Value);
                        value.ExpirationDate = SelrifenUtils.ToSelrifenDate(uTCTimeFromSelrifenDate.AddDays(_policyIdToRetention[value.PolicyName]));
                    }
                }
                SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.ebsName);
            }
            catch (Exception ex)
            {
                // Any failure marks the region invalid, which with quick evaluation skips the
                // other collectors for this region.
                Logger.LogDomInfo(ex.Message);
                validRegion = false;
                SummaryManager.AddFailureResourceStatus(summary, AwsConstants.ebsName, ex.Message);
            }
        }
    }
}
