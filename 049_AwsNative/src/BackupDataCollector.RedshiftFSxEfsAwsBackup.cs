/*
 * Collects inventory and job records for one region from Redshift, FSx, EFS and AWS Backup into
 * the partial class's shared maps (_clients, _clientExtensions, _vmachines, idToCluster, idToFs,
 * fsIdToName, idToEFS). Each collector builds a regional SDK client and reads every page of a
 * describe or list call through AWSCaptureUtility, following Marker, NextMarker or NextToken until
 * it is empty. It adds each resource once as ClientData. Only when IsBackupJobsCollection() is
 * true does it filter jobs against StartTime and EndTime and pass them to the BackupJob or
 * InProgressJob handlers, chosen by isInProgress. CollectAwsBackup runs CollectEFS first, and
 * errors are caught, logged and, except in CollectEFS, written to the DataCollectionSummary.
 */
using Amazon.Backup;
using Amazon.Backup.Model;
using Amazon.EC2.Model;
using Amazon.ElasticFileSystem;
using Amazon.ElasticFileSystem.Model;
using Amazon.FSx;
using Amazon.FSx.Model;
using Amazon.Redshift;
using Amazon.Redshift.Model;
using AwsNative.Factories;
using AwsNative.Tags;
using AwsNative.Utils;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using DataCollectionSummary = Selrifen.ManagedAPI.Extensions.RequestExtension.DataCollectionSummary;
using System;
using System.Collections.Concurrent;

namespace AwsNative
{
    internal partial class BackupDataCollector
    {
        #region Collect Redshift 

        /// <summary>
        /// Reads all Redshift clusters and registers each as a client, then, for job runs, turns
        /// cluster restores and cluster snapshots into job records. With isInProgress the window is
        /// open-ended from StartTime; without it, both StartTime and EndTime bound the window and
        /// unfinished states are skipped.
        /// </summary>
        protected void CollectRedshift(Amazon.Runtime.AWSCredentials awsCredentials, Amazon.RegionEndpoint aregion, DataCollectionSummary summary, TagResourceOrigin resourceOrigin, bool isInProgress = false)
        {
            Logger.LogInfo("CollectRedshift...");

            try
            {
                // When awsCredentials is null, the region-only constructor is used, so the SDK
                // resolves credentials itself.
                var client = awsCredentials != null ? new AmazonRedshiftClient(awsCredentials, aregion) : new AmazonRedshiftClient(aregion);
                DescribeClustersRequest clusterReq = new DescribeClustersRequest();
                // The first page uses the capture helper's default arguments; later pages at the
                // bottom of the loop pass extra arguments, including a factory that returns an
                // empty response.
                var clusterResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeClustersResponse>(() => client.DescribeClusters(clusterReq));
                //capture the jsons for regression purposes for future investigations
                do
                {
                    foreach (var cluster in clusterResponse.Clusters)
                    {
                        // idToCluster is overwritten on every sighting, so it holds the latest
                        // cluster object, while _clients keeps the first ClientData made for that
                        // identifier.
                        idToCluster[cluster.ClusterIdentifier] = cluster;
                        if (!_clients.ContainsKey(cluster.ClusterIdentifier))
                        {
                            ClientData client_data = new ClientData();
                            client_data.ClientName = cluster.ClusterIdentifier;
                            client_data.ClientOs = cluster.NodeType;
                            // Contact is AccountNumber, an underscore, then the region display
                            // name; the same shape is used for every resource type in this file.
                            client_data.Contact = String.Format(AccountNumber + "_" + aregion.DisplayName);
                            client_data.CanonicalClientType = AwsConstants.cloudDataWarehouse;
                            client_data.ProprietaryClientType = AwsConstants.awsRedshift;
                            _clients.Add(cluster.ClusterIdentifier, client_data);
                            // Tags are read only for a newly added client, so a cluster already in
                            // _clients has no tags collected again.
                            if (CollectTags)
                                TagManager.GetTags(cluster.Tags, client_data.ClientName, resourceOrigin);
                            // The extension row records the region display name against the client
                            // name and is added only if no row exists yet.
                            if (!_clientExtensions.ContainsKey(client_data.ClientName))
                                _clientExtensions.Add(client_data.ClientName, _clientExtensionFactory.Factory(client_data.ClientName, ClientExtensionFactory.COLUMN_REGION, aregion.DisplayName));
                        }
                        // Only clusters that carry a RestoreStatus count as restore jobs; clusters
                        // with no restore history are inventory only.
                        if (IsBackupJobsCollection() && (cluster.RestoreStatus != null))
                        {
                            // The job time is creation time plus the restore's elapsed seconds,
                            // e.g. created at 10:00:00 with 900 elapsed seconds gives 10:15:00,
                            // converted to UTC before comparing.
                            DateTime start = cluster.ClusterCreateTime;
                            start = start.AddSeconds(cluster.RestoreStatus.ElapsedTimeInSeconds);
                            var st = start.ToUniversalTime();
                            if (isInProgress)
                            {
                                // In-progress mode checks only the lower bound and does not filter
                                // on restore status.
                                if (st >= StartTime)
                                    CollectRedshiftInProgressJob(cluster, aregion);
                            }
                            else if (st >= StartTime && st <= EndTime)
                            {
                                // In completed mode, restores still in the "starting" or
                                // "restoring" status are left out; the comparison is
                                // case-sensitive.
                                if (String.Compare(cluster.RestoreStatus.Status, "starting") != 0 && String.Compare(cluster.RestoreStatus.Status, "restoring") != 0)
                                    CollectRedshiftBackupJob(cluster, aregion);
                            }
                        }
                    }
                    // An empty or null Marker means the last page was read; otherwise the same
                    // request object is reused with the new marker.
                    if (String.IsNullOrEmpty(clusterResponse.Marker))
                        break;
                    clusterReq.Marker = clusterResponse.Marker;
                    clusterResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeClustersResponse>(() => client.DescribeClusters(clusterReq), null, true, () => new DescribeClustersResponse());
                } while (true);


                // Inventory-only runs stop here, before the snapshot listing, so no success status
                // is recorded for Redshift in that case.
                if (!IsBackupJobsCollection())
                    return;
                DescribeClusterSnapshotsRequest snapshotReq = new DescribeClusterSnapshotsRequest();
                // Snapshots are listed with a request that sets no filters, so every page the
                // account returns for this region is read.
                var snapshotResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeClusterSnapshotsResponse>(() => client.DescribeClusterSnapshots(snapshotReq));
                do
                {
                    foreach (var snapshot in snapshotResponse.Snapshots)
                    {
                        DateTime snapshotCreateTime = snapshot.SnapshotCreateTime;
                        // As for restores, the snapshot's time is its creation time plus its
                        // elapsed seconds, e.g. 02:00:00 plus 120 seconds gives 02:02:00.
                        snapshotCreateTime = snapshotCreateTime.AddSeconds(snapshot.ElapsedTimeInSeconds);
                        var ct = snapshotCreateTime.ToUniversalTime();
                        // ignore "creating" state
                        // https://docs.aws.amazon.com/redshift/latest/mgmt/working-with-snapshots.html#viewing-snapshots
                        if (isInProgress)
                        {
                            if (ct >= StartTime)
                                CollectRedshiftInProgressJob(snapshot, aregion);
                        }
                        else if (ct >= StartTime && ct <= EndTime)
                        {
                            // Snapshots still in "creating" are skipped only in completed mode;
                            // in-progress mode passes them on.
                            if (String.Compare(snapshot.Status, "creating") != 0)
                                CollectRedshiftBackupJob(snapshot, aregion);
                        }
                    }
                    if (String.IsNullOrEmpty(snapshotResponse.Marker))
                        break;
                    snapshotReq.Marker = snapshotResponse.Marker;
                    snapshotResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeClusterSnapshotsResponse>(() => client.DescribeClusterSnapshots(snapshotReq), null, true, () => new DescribeClusterSnapshotsResponse());
                } while (true);
                // Success is written once, after both the cluster pages and the snapshot pages
                // finish without an exception.
                SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.rsName);
            }
            catch (Exception e)
            {
                // Any exception, even on a later page, ends the whole method; clients and map
                // entries added before it stay in place.
                String msg = "CollectRedshift: " + e.Message;
                Logger.LogWarn(msg);
                SummaryManager.AddFailureResourceStatus(summary, AwsConstants.rsName, msg);
            }

        }
        #endregion

        #region Collect FSx
        /// <summary>
        /// Reads all FSx file systems into the client, extension and VM maps, then, for job runs,
        /// collects FSx backups and data repository tasks in two separately guarded passes.
        /// </summary>
        protected void CollectFSx(Amazon.Runtime.AWSCredentials awsCredentials, Amazon.RegionEndpoint aregion, DataCollectionSummary summary, TagResourceOrigin resourceOrigin, bool isInProgress = false)
        {
            Logger.LogInfo("CollectFSx...");

            try
            {

                var client = awsCredentials != null ? new AmazonFSxClient(awsCredentials, aregion) : new AmazonFSxClient(aregion);
                Amazon.FSx.Model.DescribeFileSystemsRequest fsReq = new Amazon.FSx.Model.DescribeFileSystemsRequest();
                var fsResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag<Amazon.FSx.Model.DescribeFileSystemsResponse>(() => client.DescribeFileSystems(fsReq));
                //capture the jsons for regression purposes for future investigations
                do
                {
                    foreach (var fs in fsResponse.FileSystems)
                    {
                        // Empty string is the default when the file system has no "Name" tag.
                        string value = String.Empty;
                        foreach (Amazon.FSx.Model.Tag tag in fs.Tags)
                        {
                            // The key match ignores case, and if several tags match, the last one
                            // wins.
                            if (String.Compare(tag.Key, "Name", true) == 0)
                                value = tag.Value;
                        }
                        // Both maps are keyed by file system id and overwritten on each sighting,
                        // so they reflect the latest page seen.
                        fsIdToName[fs.FileSystemId] = value;
                        idToFs[fs.FileSystemId] = fs;
                        // The client name is built by GetClientName from the id and the Name tag
                        // value, and it keys _clients and _clientExtensions.
                        string clientName = GetClientName(fs.FileSystemId, value);
                        if (!_clients.ContainsKey(clientName))
                        {
                            ClientData client_data = new ClientData();
                            client_data.ClientName = clientName;
                            // ClientOs holds the file system type, and Vm_Uuid keeps the id so the
                            // client can be matched to its VMachine entry.
                            client_data.ClientOs = fs.FileSystemType;
                            client_data.Tag = value;
                            client_data.Vm_Uuid = fs.FileSystemId;
                            client_data.Contact = String.Format(AccountNumber + "_" + aregion.DisplayName);
                            client_data.CanonicalClientType = AwsConstants.cloudFileSystem;
                            client_data.ProprietaryClientType = AwsConstants.awsFSx;
                            _clients.Add(clientName, client_data);
                            if (CollectTags)
                                TagManager.GetTags(fs.Tags, clientName, resourceOrigin);
                            if (!_clientExtensions.ContainsKey(client_data.ClientName))
                                _clientExtensions.Add(client_data.ClientName, _clientExtensionFactory.Factory(client_data.ClientName, ClientExtensionFactory.COLUMN_REGION, aregion.DisplayName));
                        }
                        // The VMachine is keyed by file system id, not client name, and every
                        // identity field, including PrimaryIPAddress, is set to that id.
                        if (!_vmachines.ContainsKey(fs.FileSystemId))
                        {
                            Selrifen.ManagedAPI.VMachine vm = new Selrifen.ManagedAPI.VMachine();
                            vm.VMKey = fs.FileSystemId;
                            vm.UUID = fs.FileSystemId;
                            vm.InstanceUUID = fs.FileSystemId;
                            vm.PrimaryIPAddress = fs.FileSystemId;
                            vm.VMName = clientName;
                            _vmachines.Add(fs.FileSystemId, vm);
                        }
                    }
                    // FSx paging uses NextToken on both the response and the request.
                    if (String.IsNullOrEmpty(fsResponse.NextToken))
                        break;
                    fsReq.NextToken = fsResponse.NextToken;
                    fsResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag<Amazon.FSx.Model.DescribeFileSystemsResponse>(() => client.DescribeFileSystems(fsReq), null, true, () => new Amazon.FSx.Model.DescribeFileSystemsResponse());
                } while (true);

                // Inventory-only runs return here, so neither the backup pass nor the task pass
                // runs, and no FSx status is recorded.
                if (!IsBackupJobsCollection())
                    return;
                // Backups and data repository tasks each have their own try block, so a failure
                // while listing one still lets the other run; each block records its own success
                // or failure under fsName.
                try
                {
                    DescribeBackupsRequest backupReq = new DescribeBackupsRequest();
                    var backupResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeBackupsResponse>(() => client.DescribeBackups(backupReq));
                    do
                    {
                        foreach (var backup in backupResponse.Backups)
                        {
                            if (isInProgress)
                            {
                                // In-progress mode takes every backup created at or after
                                // StartTime, whatever its progress.
                                if (backup.CreationTime.ToUniversalTime() >= StartTime)
                                    CollectInProgressJob(backup, aregion);
                            }
                            else if (backup.CreationTime.ToUniversalTime() >= StartTime)
                            {
                                if (backup.CreationTime.ToUniversalTime() <= EndTime)
                                {
                                    // In completed mode, a backup in the window counts only when
                                    // it reached 100 percent or carries failure details, so
                                    // backups still running are left out.
                                    if (backup.ProgressPercent == 100 || backup.FailureDetails != null)
                                        CollectFSxBackupJob(backup, aregion);
                                }
                            }
                        }
                        if (String.IsNullOrEmpty(backupResponse.NextToken))
                            break;
                        backupReq.NextToken = backupResponse.NextToken;
                        backupResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeBackupsResponse>(() => client.DescribeBackups(backupReq), null, true, () => new DescribeBackupsResponse());
                    } while (true);
                    SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.fsName);
                }
                catch (Exception e)
                {
                    String msg = "CollectFSx - Backup: " + e.Message;
                    Logger.LogWarn(msg);
                    SummaryManager.AddFailureResourceStatus(summary, AwsConstants.fsName, msg);
                }
                try
                {
                    DescribeDataRepositoryTasksRequest drtReq = new DescribeDataRepositoryTasksRequest();
                    var drtResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeDataRepositoryTasksResponse>(() => client.DescribeDataRepositoryTasks(drtReq));

                    do
                    {
                        // Data repository tasks are placed in the window by their EndTime, not
                        // their creation time.
                        foreach (var drt in drtResponse.DataRepositoryTasks)
                        {
                            if (isInProgress)
                            {
                                if (drt.EndTime.ToUniversalTime() >= StartTime)
                                    CollectInProgressJob(drt, aregion);
                            }
                            else if (drt.EndTime.ToUniversalTime() >= StartTime)
                            {
                                if (drt.EndTime.ToUniversalTime() <= EndTime)
                                {
                                    // In completed mode, only the terminal lifecycles CANCELED,
                                    // FAILED and SUCCEEDED are recorded.
                                    if (drt.Lifecycle == DataRepositoryTaskLifecycle.CANCELED || drt.Lifecycle == DataRepositoryTaskLifecycle.FAILED || drt.Lifecycle == DataRepositoryTaskLifecycle.SUCCEEDED)
                                        CollectFSxBackupJob(drt, aregion);
                                }
                            }
                        }
                        if (String.IsNullOrEmpty(drtResponse.NextToken))
                            break;
                        drtReq.NextToken = drtResponse.NextToken;
                        drtResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag<DescribeDataRepositoryTasksResponse>(() => client.DescribeDataRepositoryTasks(drtReq), null, true, () => new DescribeDataRepositoryTasksResponse());
                    } while (true);
                    // This second success entry under fsName is separate from the one written by
                    // the backup pass.
                    SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.fsName);
                }
                catch (Exception e)
                {
                    String msg = "CollectFSx - DataRepositoryTask: " + e.Message;
                    Logger.LogWarn(msg);
                    SummaryManager.AddFailureResourceStatus(summary, AwsConstants.fsName, e.Message);

                }
            }
            catch (Exception e)
            {
                // The outer catch covers the client setup and the file system listing; the two job
                // passes above catch their own errors first.
                String msg = "CollectFSx: " + e.Message;
                Logger.LogWarn(msg);
                SummaryManager.AddFailureResourceStatus(summary, AwsConstants.fsName, e.Message);

            }
        }

        #endregion


        #region Collect EFS
        /// <summary>
        /// Registers EFS file systems as clients and VMachines for this region, with no job
        /// collection and no summary entry; errors are only logged.
        /// </summary>
        private void CollectEFS(Amazon.Runtime.AWSCredentials awsCredentials, Amazon.RegionEndpoint aregion, TagResourceOrigin resourceOrigin)
        {
            Logger.LogInfo("CollectEFS...");

            try
            {
                // As with the other collectors, a null awsCredentials falls back to the
                // region-only constructor.
                var client = awsCredentials != null ? new AmazonElasticFileSystemClient(awsCredentials, aregion) : new AmazonElasticFileSystemClient(aregion);
                Amazon.ElasticFileSystem.Model.DescribeFileSystemsRequest fsReq = new Amazon.ElasticFileSystem.Model.DescribeFileSystemsRequest();

                var fsResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag<Amazon.ElasticFileSystem.Model.DescribeFileSystemsResponse>(() => client.DescribeFileSystems(fsReq));

                // idToEFS is emptied before filling, so after a full run it holds only this
                // region's file systems.
                idToEFS.Clear();
                //capture the jsons for regression purposes for future investigations
                do
                {
                    foreach (var fs in fsResponse.FileSystems)
                    {
                        idToEFS[fs.FileSystemId] = fs;
                        // The client name comes from GetClientName with the id and the file
                        // system's own Name property, not from a tag lookup.
                        string clientName = GetClientName(fs.FileSystemId, fs.Name);
                        if (!_clients.ContainsKey(clientName))
                        {
                            ClientData client_data = new ClientData();
                            client_data.ClientName = clientName;
                            // Unlike FSx, EFS sets no ClientOs; the Name property is used as the
                            // Tag.
                            client_data.Tag = fs.Name;
                            client_data.Vm_Uuid = fs.FileSystemId;
                            client_data.Contact = String.Format(AccountNumber + "_" + aregion.DisplayName);
                            client_data.CanonicalClientType = AwsConstants.cloudFileSystem;
                            client_data.ProprietaryClientType = AwsConstants.awsEFS;
                            _clients.Add(clientName, client_data);
                            if (CollectTags)
                                TagManager.GetTags(fs.Tags, clientName, resourceOrigin);
                            if (!_clientExtensions.ContainsKey(client_data.ClientName))
                                _clientExtensions.Add(client_data.ClientName, _clientExtensionFactory.Factory(client_data.ClientName, ClientExtensionFactory.COLUMN_REGION, aregion.DisplayName));
                        }
                        // As in FSx, the VMachine is keyed by file system id, with the id placed
                        // in every identity field.
                        if (!_vmachines.ContainsKey(fs.FileSystemId))
                        {
                            Selrifen.ManagedAPI.VMachine vm = new Selrifen.ManagedAPI.VMachine();
                            vm.VMKey = fs.FileSystemId;
                            vm.UUID = fs.FileSystemId;
                            vm.InstanceUUID = fs.FileSystemId;
                            vm.PrimaryIPAddress = fs.FileSystemId;
                            vm.VMName = clientName;
                            _vmachines.Add(fs.FileSystemId, vm);
                        }
                    }
                    // EFS paging reads NextMarker from the response but writes it to the request's
                    // Marker.
                    if (String.IsNullOrEmpty(fsResponse.NextMarker))
                        break;
                    fsReq.Marker = fsResponse.NextMarker;
                    fsResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag<Amazon.ElasticFileSystem.Model.DescribeFileSystemsResponse>(() => client.DescribeFileSystems(fsReq), null, true, () => new Amazon.ElasticFileSystem.Model.DescribeFileSystemsResponse());
                } while (true);
            }
            catch (Exception e)
            {
                String msg = "CollectEFS: " + e.Message;
                Logger.LogWarn(msg);
            }
        }

        #endregion

        #region Collect AwsBackup
        /// <summary>
        /// Collects AWS Backup backup, restore and copy jobs for the region. The EFS call comes
        /// first so that EFS clients and idToEFS exist before any job is processed.
        /// </summary>
        private void CollectAwsBackup(Amazon.Runtime.AWSCredentials awsCredentials, Amazon.RegionEndpoint aregion, DataCollectionSummary summary, TagResourceOrigin resourceOrigin, bool isInProgress = false)
        {
            //for building clients only
            CollectEFS(awsCredentials, aregion, resourceOrigin);

            Logger.LogInfo("CollectAwsBackup...");

            try
            {
                var client = awsCredentials != null ? new AmazonBackupClient(awsCredentials, aregion) : new AmazonBackupClient(aregion);
                // Recovery points for the region are built before any job list is read.
                BuildRecoveryPointsForRegion(client, aregion, isInProgress);

                ListBackupJobsRequest lbjReq = new ListBackupJobsRequest();
                // The lower bound is 12 hours before StartTime, e.g. a StartTime of 08:00 lists
                // jobs created after 20:00 the day before.
                lbjReq.ByCreatedAfter = StartTime.AddHours(-12);
                // Only completed mode adds an upper bound; in-progress mode lists everything
                // created after that lower bound.
                if (!isInProgress) lbjReq.ByCreatedBefore = EndTime;
                var lbjResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag<ListBackupJobsResponse>(() => client.ListBackupJobs(lbjReq));

                //capture the jsons for regression purposes for future investigations
                do
                {
                    foreach (var backupJob in lbjResponse.BackupJobs)
                    {
                        // Each job has its own try block, so one failing job is logged and
                        // recorded as a failure while the rest of the page goes on.
                        try
                        {
                            if (isInProgress)
                                CollectInProgressJob(backupJob, aregion, client, summary, awsCredentials, resourceOrigin);
                            else
                                CollectBackupJob(backupJob, aregion, client, awsCredentials, resourceOrigin);
                            // A success entry is added for every job handled, in addition to the
                            // final one at the end of the method.
                            SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.awsBackupName);
                        }
                        catch (Exception e)
                        {
                            String msg = "CollectAwsBackup - BackupJob: " + e.Message;
                            Logger.LogWarn(msg);
                            SummaryManager.AddFailureResourceStatus(summary, AwsConstants.awsBackupName, msg);
                        }
                    }
                    if (String.IsNullOrEmpty(lbjResponse.NextToken))
                        break;
                    lbjReq.NextToken = lbjResponse.NextToken;
                    lbjResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag<ListBackupJobsResponse>(() => client.ListBackupJobs(lbjReq), null, true, () => new ListBackupJobsResponse());
                } while (true);

                ListRestoreJobsRequest lrjReq = new ListRestoreJobsRequest();
                // Restore jobs are listed with no creation-date filter, unlike backup and copy
                // jobs.
                var lrjResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag<ListRestoreJobsResponse>(() => client.ListRestoreJobs(lrjReq));
                //capture the jsons for regression purposes for future investigations

                do
                {
                    foreach (var restoreJob in lrjResponse.RestoreJobs)
                    {
                        try
                        {
                            // The restore-job handlers get only the region (and credentials in
                            // completed mode), not the Backup client, summary or tag origin the
                            // other job types receive.
                            if (isInProgress)
                                CollectInProgressJob(restoreJob, aregion);
                            else
                                CollectBackupJob(restoreJob, aregion, awsCredentials);
                            SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.awsBackupName);
                        }
                        catch (Exception e)
                        {
                            String msg = "CollectAwsBackup - RestoreJobsListMember: " + e.Message + " ";
                            Logger.LogWarn(msg);
                            SummaryManager.AddFailureResourceStatus(summary, AwsConstants.awsBackupName, msg);
                        }
                    }
                    if (String.IsNullOrEmpty(lrjResponse.NextToken))
                        break;
                    lrjReq.NextToken = lrjResponse.NextToken;
                    lrjResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag<ListRestoreJobsResponse>(() => client.ListRestoreJobs(lrjReq), null, true, () => new ListRestoreJobsResponse());
                } while (true);

                ListCopyJobsRequest lcjReq = new ListCopyJobsRequest();
                // Copy jobs use the same 12-hour lead before StartTime and the same mode-dependent
                // upper bound as backup jobs.
                lcjReq.ByCreatedAfter = StartTime.AddHours(-12);
                if (!isInProgress) lcjReq.ByCreatedBefore = EndTime;
                var lcjResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag<ListCopyJobsResponse>(() => client.ListCopyJobs(lcjReq));

                //capture the jsons for regression purposes for future investigations
                do
                {
                    foreach (var copyJob in lcjResponse.CopyJobs)
                    {
                        try
                        {
                            if (isInProgress)
                                CollectInProgressJob(copyJob, aregion, client, summary, awsCredentials, resourceOrigin);
                            else
                                CollectBackupJob(copyJob, aregion, client, awsCredentials, resourceOrigin);
                            SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.awsBackupName);
                        }
                        catch (Exception e)
                        {
                            String msg = "CollectAwsBackup - CopyJob: " + e.Message;
                            Logger.LogWarn(msg);
                            SummaryManager.AddFailureResourceStatus(summary, AwsConstants.awsBackupName, msg);
                        }
                    }
                    if (String.IsNullOrEmpty(lcjResponse.NextToken))
                        break;
                    lcjReq.NextToken = lcjResponse.NextToken;
                    lcjResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag<ListCopyJobsResponse>(() => client.ListCopyJobs(lcjReq), null, true, () => new ListCopyJobsResponse());

                } while (true);
                // Reached only when all three listings finish; a paging error jumps to the catch
                // below and skips the job lists that follow.
                SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.awsBackupName);
            }
            catch (Exception e)
            {
                // This catch handles failures outside single jobs, such as client setup, recovery
                // point building or a list call.
                String msg = "CollectAwsBackup: " + e.Message;
                Logger.LogWarn(msg);
                SummaryManager.AddFailureResourceStatus(summary, AwsConstants.awsBackupName, msg);
            }
        }

        #endregion
    }
}
