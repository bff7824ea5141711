/*
 * Builds backup and snapshot inventory for one region from Redshift, FSx, EFS and AWS Backup,
 * writing records into caller-owned dictionaries keyed by resource, snapshot or recovery-point id.
 * Each collector creates a client from the given credentials or from the SDK default chain and
 * pages through list calls via AWSCaptureUtility. A first pass caches parent resources in instance
 * fields (idToCluster, idToFs, fsIdToName, idToEFS), and a second pass reads those caches to
 * derive expiration dates, names and sizes. CollectAwsBackup calls CollectEFS first and also
 * updates entries already present in mediaSnapshots and awsEc2Snapshots. Every collector catches
 * its own exceptions, logs a warning and records a failure status, so records written before the
 * error stay in the dictionaries.
 */
using Amazon;
using Amazon.Runtime;
using Amazon.EC2;
using Amazon.Organizations;
using Amazon.SecurityToken.Model;
using Amazon.S3;
using Amazon.S3.Model;
using Amazon.RDS;
using Amazon.RDS.Model;
using Amazon.DLM;
using Amazon.DLM.Model;
using Amazon.Redshift.Model;
using Amazon.Redshift;
using Amazon.Backup;
using Amazon.Backup.Model;
using Amazon.CloudTrail;
using Amazon.CloudTrail.Model;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using Amazon.CostExplorer;
using Amazon.CostExplorer.Model;
using AwsNative.Utils;
using Newtonsoft.Json;
using Selrifen.ManagedAPI.Extensions.RequestExtension;
using System.Dynamic;
using DbLinq.Data.Linq.Expressions;
using Amazon.CloudWatch;
using Amazon.CloudWatch.Model;
using System.Text.RegularExpressions;
using Amazon.IdentityManagement.Model;
using Amazon.IdentityManagement;
using System.Net.NetworkInformation;

namespace AwsNative
{
    public partial class OccupancyDataCollector
    {
        /// <summary>
        /// Reads all Redshift clusters, then all cluster snapshots, and emits one image record per
        /// cluster and one snapshot record per snapshot. The cluster pass must run first because
        /// the snapshot pass reads idToCluster for automated retention. idToCluster is not cleared
        /// here, so clusters cached by earlier calls remain available. Repeated ids overwrite
        /// earlier entries.
        /// </summary>
        void CollectRedshift(AWSCredentials awsCredentials, RegionEndpoint aregion, ref Dictionary<string, MediaSnapshotInventory> mediaSnapshots, ref Dictionary<string, MediaImageInventoryRecord> imageRecords, DataCollectionSummary summary)
        {
            Logger.LogInfo("CollectRedshift...");
            try
            {
                // With null credentials the client resolves credentials through the SDK's default
                // chain; otherwise the supplied credentials are used.
                var amzClient = (awsCredentials is null) ? new AmazonRedshiftClient(aregion) : new AmazonRedshiftClient(awsCredentials, aregion);
                var request = new DescribeClustersRequest();
                // The first page is fetched with different capture arguments than later pages,
                // which pass true and a factory for an empty response; keep this pairing when
                // adding similar calls.
                var response = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeClustersResponse>(() => amzClient.DescribeClusters(request), null, false, null);
                // Marker-based paging: process the page, stop when Marker is null or empty,
                // otherwise copy it into the request and fetch the next page.
                do
                {
                    foreach (var c in response.Clusters)
                    {
                        idToCluster[c.ClusterIdentifier] = c;
                        // Each cluster gets a fixed InventoryID of 1 and is grouped by the
                        // region's display name.
                        imageRecords[c.ClusterIdentifier] =
                                new MediaImageInventoryRecord
                                {
                                    ClientName = c.ClusterIdentifier,
                                    InventoryID = 1,
                                    MediaGroupName = aregion.DisplayName,
                                    MediaServerName = ServerName
                                };
                   }
                    if (string.IsNullOrEmpty(response.Marker)) break;
                    request.Marker = response.Marker;
                    response = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeClustersResponse>(() => amzClient.DescribeClusters(request), null, true, () => new DescribeClustersResponse());
                } while (true);
                var request2 = new DescribeClusterSnapshotsRequest();
                var response2 = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeClusterSnapshotsResponse>(() => amzClient.DescribeClusterSnapshots(request2), null, false, null);
                do
                {
                    foreach (var s in response2.Snapshots)
                    {
                        // The default expiry is DateTime.MaxValue, meaning no known expiry. It
                        // stays for manual snapshots with a retention period of zero or less (for
                        // example -1) and for automated snapshots whose cluster is not in
                        // idToCluster.
                        long? expDate = DateTime.MaxValue.ToSelrifenDate();
                        var schedule = "Manual";
                        if (s.SnapshotType == "manual")
                        {
                            if (s.ManualSnapshotRetentionPeriod > 0)
                            {
                                // Manual retention is added to the full creation time, so a
                                // snapshot taken at 10:30 with 7 days expires 7 days later at
                                // 10:30.
                                var date = s.SnapshotCreateTime.AddDays(s.ManualSnapshotRetentionPeriod);
                                expDate = date.ToUniversalTime().ToSelrifenDate();
                            }
                        }
                        else
                        {
                            schedule = "Automated";
                            if (idToCluster.ContainsKey(s.ClusterIdentifier))
                            {
                                // Automated retention is added to the creation date truncated to
                                // midnight: a snapshot taken at 10:30 on day D with a period of 1
                                // expires at midnight starting day D+1.
                                var date = s.SnapshotCreateTime.Date.AddDays(idToCluster[s.ClusterIdentifier].AutomatedSnapshotRetentionPeriod);
                                expDate = date.ToUniversalTime().ToSelrifenDate();
                            }
                        }
                        // RegionFrom stays null or empty for local snapshots; otherwise a system
                        // name such as "us-east-1" is replaced by its display name.
                        var regionFrom = s.SourceRegion;
                        if (!string.IsNullOrEmpty(s.SourceRegion))
                            regionFrom = Amazon.RegionEndpoint.GetBySystemName(s.SourceRegion).DisplayName;
                        mediaSnapshots[s.SnapshotIdentifier] =
                            new MediaSnapshotInventory
                            {
                                SnapshotID = s.SnapshotIdentifier,
                                ClientName = s.ClusterIdentifier,
                                TargetName = s.DBName,
                                Region = aregion.DisplayName,
                                RegionFrom = regionFrom,
                                PolicyName = schedule,
                                ScheduleName = schedule,
                                StartDate = s.SnapshotCreateTime.ToUniversalTime().ToSelrifenDate(),
                                ExpirationDate = expDate,
                                ByteCount = (long)s.TotalBackupSizeInMegaBytes * 1024 * 1024,
                                CanonicalType = AwsConstants.canonicalType,
                                ProprietaryType = AwsConstants.rsName
                            };
                    }
                    if (string.IsNullOrEmpty(response2.Marker)) break;
                    request2.Marker = response2.Marker;
                    response2 = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeClusterSnapshotsResponse>(() => amzClient.DescribeClusterSnapshots(request2), null, true, () => new DescribeClusterSnapshotsResponse());
                } while (true);
                // Reached only when every page of both listings has been processed; an exception
                // on any page goes to the catch instead.
                SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.rsName);
            }
            catch(Exception e)
            {
                var msg = "CollectRedshift: " + e.Message;
                Logger.LogWarn(msg);
                SummaryManager.AddFailureResourceStatus(summary, AwsConstants.rsName, msg);
            }
        }

        /// <summary>
        /// Reads all FSx file systems, then all FSx backups, emitting one image record per file
        /// system and one snapshot record per backup. The first pass fills idToFs and fsIdToName,
        /// which the backup pass uses for retention and display names.
        /// </summary>
        void CollectFSx(AWSCredentials awsCredentials, RegionEndpoint aregion, ref Dictionary<string, MediaSnapshotInventory> mediaSnapshots, ref Dictionary<string, MediaImageInventoryRecord> imageRecords, DataCollectionSummary summary)
        {
            Logger.LogInfo("CollectFSx...");
            try
            {
                var amzClient = (awsCredentials is null) ? new Amazon.FSx.AmazonFSxClient(aregion) : new Amazon.FSx.AmazonFSxClient(awsCredentials, aregion);
                var request = new Amazon.FSx.Model.DescribeFileSystemsRequest();
                var response = AWSCaptureUtility.GetWithCaptureJsonAutoTag<Amazon.FSx.Model.DescribeFileSystemsResponse>(() => amzClient.DescribeFileSystems(request), null, false, null);
                do
                {
                    foreach (var f in response.FileSystems)
                    {
                        idToFs[f.FileSystemId] = f;
                        var name = f.FileSystemId;
                        // The Name tag is matched case-insensitively. If several such tags have
                        // non-empty values, the last one wins; without one, the file-system id is
                        // used as the name.
                        foreach(var tag in f.Tags)
                        {
                            if ((string.Compare("Name", tag.Key, true) == 0) && !string.IsNullOrEmpty(tag.Value))
                                name = tag.Value;
                        }
                        fsIdToName[f.FileSystemId] = name;
                        imageRecords[f.FileSystemId] =
                                new MediaImageInventoryRecord
                                {
                                    ClientName = name,
                                    InventoryID = 1,
                                    MediaGroupName = aregion.DisplayName,
                                    MediaServerName = ServerName
                                };
                    }
                    if (string.IsNullOrEmpty(response.NextToken)) break;
                    request.NextToken = response.NextToken;
                    response = AWSCaptureUtility.GetWithCaptureJsonAutoTag<Amazon.FSx.Model.DescribeFileSystemsResponse>(() => amzClient.DescribeFileSystems(request), null, true, () => new Amazon.FSx.Model.DescribeFileSystemsResponse());
                } while (true);
                var request2 = new Amazon.FSx.Model.DescribeBackupsRequest();
                var response2 = AWSCaptureUtility.GetWithCaptureJsonAutoTag<Amazon.FSx.Model.DescribeBackupsResponse>(() => amzClient.DescribeBackups(request2), null, false, null);
                do
                {
                    foreach (var s in response2.Backups)
                    {
                        long? expDate = DateTime.MaxValue.ToSelrifenDate();
                        var schedule = "Manual";
                        var client = s.FileSystem.FileSystemId;
                        // Falls back to the raw file-system id when no name is cached or the
                        // cached name is empty.
                        if (fsIdToName.ContainsKey(client) && !string.IsNullOrEmpty(fsIdToName[client]))
                            client = fsIdToName[client];
                        // Type is compared case-insensitively with "automatic"; any other type
                        // keeps "Manual" and the maximum expiry.
                        if (string.Compare("automatic", s.Type, true) == 0)
                        {
                            schedule = "Automated";
                            // Only a Windows configuration supplies retention days. Other
                            // automatic backups, or backups whose file system was not listed, keep
                            // the maximum expiry.
                            if(idToFs.ContainsKey(s.FileSystem.FileSystemId) && (idToFs[s.FileSystem.FileSystemId].WindowsConfiguration != null))
                            {
                                // As with Redshift automated snapshots, retention days are added
                                // to the creation date truncated to midnight.
                                var date = s.CreationTime.Date.AddDays(idToFs[s.FileSystem.FileSystemId].WindowsConfiguration.AutomaticBackupRetentionDays);
                                expDate = date.ToUniversalTime().ToSelrifenDate();
                            }
                        }
                        mediaSnapshots[s.BackupId] =
                            new MediaSnapshotInventory
                            {
                                SnapshotID = s.BackupId,
                                ClientName = client,
                                TargetName = client,
                                Region = aregion.DisplayName,
                                PolicyName = schedule,
                                ScheduleName = schedule,
                                StartDate = s.CreationTime.ToUniversalTime().ToSelrifenDate(),
                                ExpirationDate = expDate,
                                ByteCount = s.FileSystem.StorageCapacity * 1024L * 1024L * 1024L,
                                CanonicalType = AwsConstants.canonicalType,
                                ProprietaryType = AwsConstants.fsName
                            };
                    }
                    if (string.IsNullOrEmpty(response2.NextToken)) break;
                    request2.NextToken = response2.NextToken;
                    response2 = AWSCaptureUtility.GetWithCaptureJsonAutoTag<Amazon.FSx.Model.DescribeBackupsResponse>(() => amzClient.DescribeBackups(request2), null, true, () => new Amazon.FSx.Model.DescribeBackupsResponse());
                } while (true);
                SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.fsName);
            }
            catch (Exception e)
            {
                var msg = "CollectFSx: " + e.Message;
                Logger.LogWarn(msg);
                SummaryManager.AddFailureResourceStatus(summary, AwsConstants.fsName, msg);
            }
        }

        /// <summary>
        /// Only fills the idToEFS cache for CollectAwsBackup and emits no inventory records. Its
        /// success or failure is recorded under efsName.
        /// </summary>
        void CollectEFS(AWSCredentials awsCredentials, RegionEndpoint aregion, DataCollectionSummary summary)
        {
            Logger.LogInfo("CollectEFS...");
            try
            {
                var amzClient = (awsCredentials is null) ? new Amazon.ElasticFileSystem.AmazonElasticFileSystemClient(aregion) 
                        : new Amazon.ElasticFileSystem.AmazonElasticFileSystemClient(awsCredentials, aregion);
                var request = new Amazon.ElasticFileSystem.Model.DescribeFileSystemsRequest();
                var response = AWSCaptureUtility.GetWithCaptureJsonAutoTag<Amazon.ElasticFileSystem.Model.DescribeFileSystemsResponse>(() => amzClient.DescribeFileSystems(request), null, false, null);
                // The cache is cleared only after the first page succeeds. If that call throws,
                // entries from a previous region remain.
                idToEFS.Clear();
                do
                {
                    foreach (var f in response.FileSystems)
                    {
                        idToEFS[f.FileSystemId] = f;
                    }
                    if (string.IsNullOrEmpty(response.NextMarker)) break;
                    // EFS paging reads NextMarker from the response but sends it back as Marker on
                    // the request.
                    request.Marker = response.NextMarker;
                    response = AWSCaptureUtility.GetWithCaptureJsonAutoTag<Amazon.ElasticFileSystem.Model.DescribeFileSystemsResponse>(() => amzClient.DescribeFileSystems(request), null, true, () => new Amazon.ElasticFileSystem.Model.DescribeFileSystemsResponse());
                } while (true);
                SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.efsName);
            }
            catch (Exception e)
            {
                var msg = "CollectEFS: " + e.Message;
                Logger.LogWarn(msg);
                SummaryManager.AddFailureResourceStatus(summary, AwsConstants.efsName, msg);
            }
        }

        /// <summary>
        /// Walks every backup vault and each vault's recovery points. When a point was created by a
        /// backup plan, the matching rule supplies expiry, policy and schedule. For EBS and EC2
        /// points matched to existing records, those records are updated and no new record is
        /// added. All other points become new records keyed by a name derived from the
        /// recovery-point ARN.
        /// </summary>
        void CollectAwsBackup(AWSCredentials awsCredentials, RegionEndpoint aregion, ref Dictionary<string, MediaSnapshotInventory> mediaSnapshots, ref Dictionary<string, MediaImageInventoryRecord> imageRecords, DataCollectionSummary summary)
        {
            // Runs outside the try block and handles its own errors, so an EFS failure does not
            // stop backup collection. EFS points then keep their ARN-derived names and backup size
            // unless a stale cache happens to match.
            CollectEFS(awsCredentials, aregion, summary);
            Logger.LogDomInfo("CollectAwsBackup...");
            try
            {
                var amzClient = (awsCredentials is null) ? new AmazonBackupClient(aregion) : new AmazonBackupClient(awsCredentials, aregion);
                var lbvReq = new ListBackupVaultsRequest();
                var lbvResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag<ListBackupVaultsResponse>(() => amzClient.ListBackupVaults(lbvReq), null, false, null);
                do
                {
                    foreach (var bv in lbvResp.BackupVaultList)
                    {
                        // A new request per vault ensures that one vault's NextToken never leaks
                        // into another vault's listing.
                        var lrpReq = new ListRecoveryPointsByBackupVaultRequest();
                        lrpReq.BackupVaultName = bv.BackupVaultName;
                        var lrpResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag<ListRecoveryPointsByBackupVaultResponse>(() => amzClient.ListRecoveryPointsByBackupVault(lrpReq), null, false, null);
                        do
                        {
                            foreach (var rp in lrpResp.RecoveryPoints)
                            {
                                // Unlike the Redshift and FSx paths, the default expiry here is
                                // null. Manual points, and points whose rule is not found, carry
                                // no expiration.
                                long? expDate = null;
                                var policy = "Manual";
                                var schedule = "Manual";
                                if(rp.CreatedBy != null)
                                {
                                    var bpReq = new GetBackupPlanRequest();
                                    bpReq.BackupPlanId = rp.CreatedBy.BackupPlanId;
                                    bpReq.VersionId = rp.CreatedBy.BackupPlanVersion;
                                    // One GetBackupPlan call per plan-created recovery point, for
                                    // the exact plan version recorded on that point; results are
                                    // not cached.
                                    var bpResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag<GetBackupPlanResponse>(() => amzClient.GetBackupPlan(bpReq), null, false, null);
                                    var ruleFound = false;
                                    // A missing response, plan or rule list produces an empty
                                    // loop, so the point keeps "Manual" and a null expiry.
                                    foreach (var r in bpResp?.BackupPlan?.Rules ?? new List<BackupRule>())
                                    {
                                        if (r.RuleId == rp.CreatedBy.BackupRuleId)
                                        {
                                            if (r.Lifecycle != null)
                                            {
                                                // DeleteAfterDays is added to the full creation
                                                // time. A rule with no lifecycle means the point
                                                // never expires, which is stored as
                                                // DateTime.MaxValue.
                                                var date = rp.CreationDate.AddDays(r.Lifecycle.DeleteAfterDays);
                                                expDate = date.ToUniversalTime().ToSelrifenDate();
                                            }
                                            else
                                            {
                                                expDate = DateTime.MaxValue.ToSelrifenDate();
                                            }
                                            // Policy and schedule are set as soon as the rule
                                            // matches. A point that is not absorbed below
                                            // therefore still gets a new record carrying these
                                            // plan names.
                                            policy = bpResp.BackupPlan.BackupPlanName;
                                            schedule = r.RuleName;
                                            // For EBS, the regex's "client" group from the
                                            // recovery-point ARN keys into mediaSnapshots.
                                            // ruleFound is set whenever the regex matches, even
                                            // when no record exists, so such a point never
                                            // produces a new record.
                                            if (rp.ResourceType.CompareTo(AwsConstants.ebsName) == 0)
                                            {
                                                Match m = AwsConstants.backupClient.Match(rp.RecoveryPointArn);
                                                if (m != null && m.Success)
                                                {
                                                    var clientName = m.Groups["client"].Value.Trim();
                                                    if (mediaSnapshots.ContainsKey(clientName))
                                                    {
                                                        mediaSnapshots[clientName].ExpirationDate = expDate;
                                                        mediaSnapshots[clientName].PolicyName = policy;
                                                        mediaSnapshots[clientName].ScheduleName = schedule;
                                                    }
                                                    ruleFound = true;
                                                    // Leaves the rule loop; the matching rule has been
                                                    // handled.
                                                    break;
                                                }
                                            }
                                            else if(rp.ResourceType.CompareTo(AwsConstants.ec2Name) == 0)
                                            {
                                                // For EC2, the same "client" group keys into
                                                // awsEc2Snapshots. ruleFound is set only when that
                                                // key exists; otherwise the point falls through to
                                                // the generic record below.
                                                Match m = AwsConstants.backupClient.Match(rp.RecoveryPointArn);
                                                if (m != null && m.Success)
                                                {
                                                    var clientName = m.Groups["client"].Value.Trim();
                                                    if (awsEc2Snapshots.ContainsKey(clientName))
                                                    {
                                                        /* Ec2 */
                                                        foreach (var msi in awsEc2Snapshots[clientName])
                                                        {
                                                            // A record with SnapshotIDFrom set starts with the
                                                            // rule's expiry. Each copy action with a lifecycle
                                                            // then overwrites it, so the last such action wins.
                                                            // A missing RegionFrom defaults to this region's
                                                            // display name.
                                                            if (msi.SnapshotIDFrom != null)
                                                            {/* copied image */
                                                                msi.ExpirationDate = expDate;
                                                                foreach (var ca in r.CopyActions)
                                                                {
                                                                    if(msi.RegionFrom == null)
                                                                        msi.RegionFrom = aregion.DisplayName;
                                                                    if (ca.Lifecycle != null)
                                                                        msi.ExpirationDate = rp.CreationDate.
                                                                                    AddDays(ca.Lifecycle.DeleteAfterDays).
                                                                                    ToUniversalTime().ToSelrifenDate();
                                                                }
                                                                // Replaces the client id with the display name from
                                                                // the matching image record, when one exists.
                                                                if (imageRecords.ContainsKey(msi.ClientName))
                                                                    msi.ClientName = imageRecords[msi.ClientName].ClientName;
                                                            }
                                                            else
                                                            {
                                                                /* normal image */
                                                                msi.ExpirationDate = expDate;
                                                            }
                                                            msi.PolicyName = policy;
                                                            msi.ScheduleName = schedule;
                                                            // Marks updated EC2 records as managed through AWS
                                                            // Backup by appending " (AWS Backup)" to the
                                                            // resource type.
                                                            msi.ProprietaryType = rp.ResourceType + " (AWS Backup)";
                                                        }
                                                        ruleFound = true;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Skips creating a generic record because an existing record
                                    // already absorbed this point.
                                    if (ruleFound)
                                        continue;
                                }
                                // Generic path: the resource ARN is the starting id and client
                                // name, and the size is the point's BackupSizeInBytes. Both may be
                                // refined by the regexes and caches below.
                                var snapshotId = rp.ResourceArn;
                                long bytes = rp.BackupSizeInBytes;
                                var clientname = snapshotId;
                                Match match = AwsConstants.backupClient.Match(snapshotId);
                                if (match != null && match.Success)
                                {
                                    snapshotId = match.Groups["client"].Value.Trim();
                                    clientname = snapshotId;
                                }
                                else
                                {
                                    // The fallback pattern is tried only when backupClient fails.
                                    // A hit in idToInstance changes the client name to "<Engine>
                                    // <EngineVersion>" and the size to AllocatedStorage×1024³, so
                                    // 20 becomes 21,474,836,480 bytes.
                                    match = AwsConstants.backupClient1.Match(snapshotId);
                                    if (match != null && match.Success)
                                    {
                                        snapshotId = match.Groups["client"].Value.Trim();
                                        clientname = snapshotId;
                                        if (idToInstance.ContainsKey(snapshotId))
                                        {
                                            clientname = $"{idToInstance[snapshotId].Engine} {idToInstance[snapshotId].EngineVersion}";
                                            bytes = idToInstance[snapshotId].AllocatedStorage * 1024L * 1024L * 1024L;
                                        }
                                    }
                                }

                                // The record key comes from the recovery-point ARN: first the
                                // recoveryPoint pattern's "point" group, then the awsbackup
                                // pattern's, and finally the text after the last '/'. With no '/',
                                // LastIndexOf returns -1 and the whole ARN is kept.
                                var targetName = rp.RecoveryPointArn;
                                match = recoveryPoint.Match(rp.RecoveryPointArn);
                                if (match != null && match.Success)
                                {
                                    targetName = match.Groups["point"].Value.Trim();
                                }
                                else
                                {
                                    match = awsbackup.Match(targetName);
                                    if (match != null && match.Success)
                                    {
                                        targetName = match.Groups["point"].Value.Trim();
                                    }
                                    else
                                    {
                                        targetName = targetName.Substring(targetName.LastIndexOf('/') + 1);
                                    }
                                }
                                // EFS points whose file system is cached use the file system's
                                // Name, or its id if the name is empty, for both names. Their size
                                // is replaced by the file system's SizeInBytes value.
                                if ((rp.ResourceType.CompareTo(AwsConstants.efsName) == 0) && idToEFS.ContainsKey(snapshotId))
                                {
                                    /* EFS */
                                    var efsname = string.IsNullOrEmpty(idToEFS[snapshotId].Name) ? snapshotId : idToEFS[snapshotId].Name;
                                    bytes = idToEFS[snapshotId].SizeInBytes.Value;
                                    snapshotId = efsname;
                                    clientname = efsname;
                                }

                                // Keyed by targetName, so a later point deriving the same key
                                // overwrites the earlier record. ClientName receives the resource
                                // id or name, and TargetName the descriptive client name.
                                mediaSnapshots[targetName] = new MediaSnapshotInventory
                                {
                                    SnapshotID = targetName,
                                    ClientName = snapshotId,
                                    TargetName = clientname,
                                    Region = aregion.DisplayName,
                                    PolicyName = policy,
                                    ScheduleName = schedule,
                                    StartDate = rp.CreationDate.ToUniversalTime().ToSelrifenDate(),
                                    ExpirationDate = expDate,
                                    ByteCount = bytes,
                                    CanonicalType = AwsConstants.canonicalType,
                                    ProprietaryType = rp.ResourceType + " (AWS Backup)"
                                };
                            }
                            // Recovery-point pages for the current vault are followed by NextToken
                            // until it is null or empty.
                            if (string.IsNullOrEmpty(lrpResp.NextToken)) break;
                            lrpReq.NextToken = lrpResp.NextToken;
                            lrpResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag<ListRecoveryPointsByBackupVaultResponse>(() => amzClient.ListRecoveryPointsByBackupVault(lrpReq), null, true, () => new ListRecoveryPointsByBackupVaultResponse());
                        } while (true);
                    }
                    // Vault pages are followed the same way; each vault's recovery points are
                    // fully drained before the next vault page is requested.
                    if (string.IsNullOrEmpty(lbvResp.NextToken)) break;
                    lbvReq.NextToken = lbvResp.NextToken;
                    lbvResp = AWSCaptureUtility.GetWithCaptureJsonAutoTag<ListBackupVaultsResponse>(() => amzClient.ListBackupVaults(lbvReq), null, true, () => new ListBackupVaultsResponse());
                } while (true);
                // Success is recorded only after every vault and recovery-point page completes.
                // EFS status is reported separately by CollectEFS.
                SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.awsBackupName);
            }
            catch (Exception e)
            {
                var msg = "CollectAwsBackup: " + e.Message;
                Logger.LogWarn(msg);
                SummaryManager.AddFailureResourceStatus(summary, AwsConstants.awsBackupName, msg);
            }
        }
    }
}
