/*
 * Gathers Amazon FSx, Amazon EFS and AWS Backup data for one region into the collector's shared
 * dictionaries. CollectFSxV1 first lists FSx file systems as clients and VMs and records each id's
 * Name tag in fsIdToName. It then pages through FSx backups and data repository tasks and hands
 * the ones inside the time window to per-item collectors. CollectAwsBackupV1 first runs
 * CollectEFSv1, which rebuilds idToEFS, then pages through AWS Backup backup jobs and restore jobs
 * and routes each one to a completed or an in-progress collector. The in-progress collector for
 * backup jobs reads the job's backup plan to get names and an expiry, and either updates existing
 * EBS or EC2 in-progress entries or builds a new in-progress job.
 */
using System;
using System.Text.RegularExpressions;
using Amazon;
using Amazon.Backup;
using Amazon.Backup.Model;
using Amazon.ElasticFileSystem;
using Amazon.FSx;
using Amazon.FSx.Model;
using Amazon.Runtime;
using Amazon.S3;
using AwsNative.Factories;
using AwsNative.Utils;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using AwsNative.Tags;
using AwsConstants = AwsNative.AwsConstants;
using Logger = Selrifen.ManagedAPI.Logger;
using DataCollectionSummary = Selrifen.ManagedAPI.Extensions.RequestExtension.DataCollectionSummary;


namespace AwsNative
{
    internal partial class BackupDataCollector
    {
        //FSx Methods
        private void CollectFSxBackupJobV1(Amazon.FSx.Model.DataRepositoryTask drt, RegionEndpoint aregion)
        {
            // fill the backup job
            Selrifen.ManagedAPI.BackupJob backup = new Selrifen.ManagedAPI.BackupJob()
            {
                LevelName = fullLevelName,
                PolicyName = "Manual",
                ScheduleName = "Manual",
                GroupName = GetGroupName(aregion),
                ProprietaryType = AwsConstants.fsName,
                CanonicalType = AwsConstants.canonicalType
            };

            // The task id is both the job key and the group session, so each data repository task
            // yields one job in its own group.
            backup.Key = drt.TaskId;
            // A missing file system id becomes an empty client name rather than null, so the
            // dictionary lookups below never receive a null key.
            backup.ClientName = drt.FileSystemId ?? string.Empty;

            // fsIdToName is filled by the file system listing in CollectFSxV1, which finishes
            // before any task reaches this method. Ids whose Name tag was empty fail the
            // IsNullOrEmpty test and keep the bare id.
            if (fsIdToName.ContainsKey(backup.ClientName) && !string.IsNullOrEmpty(fsIdToName[backup.ClientName]))
            {
                // For example, id fs-0abc with Name tag "shared" becomes "shared (fs-0abc)". The
                // target name below copies this composed value.
                backup.ClientName = fsIdToName[backup.ClientName] + " (" + backup.ClientName + ")";
            }

            backup.TargetName = backup.ClientName;
            // Both level fields are read from BackupLevelNameMap under fullLevelName, so that name
            // must be a key of the map or the indexer throws KeyNotFoundException.
            backup.LevelCode = BackupLevelNameMap[backup.LevelName].LevelCode;
            backup.CanonicalLevel = BackupLevelNameMap[backup.LevelName].CanonicalName;
            backup.Description = drt.Type.ToString();
            // The task start is converted to UTC before it is encoded. The group date reuses it,
            // so every event below carries this same date.
            backup.StartDate = drt.StartTime.ToUniversalTime().ToSelrifenDate();
            backup.GroupDate = backup.StartDate;
            backup.GroupDuration = backup.JobDuration;
            backup.GroupSession = drt.TaskId;
            // Negative counts are clamped to zero. A count of 12 stays 12.
            backup.FileCount = drt.Status.SucceededCount > 0 ? drt.Status.SucceededCount : 0;
            backup.RemediationUrl = _linkFactory.Factory(drt, aregion);

            // When Paths is null, no path events are added and the job carries only the outcome
            // event.
            if (drt.Paths != null)
            {
                // Events
                foreach (string path in drt.Paths)
                {
                    // Each path adds one informational event with no error count or error set. A
                    // task with three paths therefore carries three path events plus one outcome
                    // event.
                    BackupEvent backupEvent = new BackupEvent()
                    {
                        ErrorCount = 0,
                        ErrorSet = 0
                    };

                    backupEvent.EventDate = backup.StartDate;
                    backupEvent.MessageText = "Path: " + path;
                    backup.BackupEvent.Add(backupEvent);
                }
            }

            // Only SUCCEEDED counts as success. The caller also passes CANCELED and FAILED tasks,
            // and those reach the else branch as a single error event.
            if (drt.Lifecycle == DataRepositoryTaskLifecycle.SUCCEEDED)
            {

                BackupEvent backupEvent = new BackupEvent()
                {
                    ErrorCount = 0,
                    ErrorSet = 0
                };

                backupEvent.EventDate = backup.StartDate;
                backupEvent.MessageText = "Request completed successfully.";
                backup.BackupEvent.Add(backupEvent);

            }
            else
            {

                BackupEvent backupEvent = new BackupEvent()
                {
                    ErrorCount = 1,
                    ErrorSet = (long)ErrorSet.BACKUP_SOFTWARE_ERROR
                };

                backupEvent.EventDate = backup.StartDate;
                // Uses the task's failure message when FailureDetails is present, and otherwise a
                // fixed text.
                backupEvent.MessageText = drt.FailureDetails != null ? drt.FailureDetails.Message : "Request failed.";
                backup.BackupEvent.Add(backupEvent);
            }


            // If a job with the same key is already stored, the new one is discarded and the first
            // one kept.
            if (!_backupJobs.ContainsKey(backup.Key))
            {
                _backupJobs.Add(backup.Key, backup);
            }

            // _latestCompletionDate only ever grows. It keeps the largest UTC end time of any task
            // passed in, including tasks whose job was a duplicate and was not stored.
            var completionDateUTC = drt.EndTime.ToUniversalTime();
            if (completionDateUTC > _latestCompletionDate)
            {
                _latestCompletionDate = completionDateUTC;
            }

            // IsProtected is set only when the composed name equals a key that the file system
            // listing placed in _clients.
            if (_clients.ContainsKey(backup.ClientName))
            {
                _clients[backup.ClientName].IsProtected = true;
            }


        }

        /// <summary>
        /// Reads the region's FSx inventory first, so fsIdToName is complete before any task
        /// becomes a job. Unless backup job collection is off, it then reads backups and data
        /// repository tasks in two separately guarded sections. isInProgress switches between
        /// in-progress collection, which has only a lower time bound, and completed jobs inside
        /// [StartTime, EndTime].
        /// </summary>
        protected void CollectFSxV1(AWSCredentials awsCredentials, RegionEndpoint aregion, DataCollectionSummary summary, TagResourceOrigin resourceOrigin, bool isInProgress = false)
        {
            Logger.LogInfo("CollectFSxV1...");

            try
            {
                AmazonFSxClient fsxClient;

                // With null credentials, the client is built from the region alone, and the SDK
                // resolves credentials through its default chain.
                if (awsCredentials != null)
                {
                    fsxClient = new AmazonFSxClient(awsCredentials, aregion);
                }
                else
                {
                    fsxClient = new AmazonFSxClient(aregion);
                }

                Amazon.FSx.Model.DescribeFileSystemsRequest fileSystemsRequestV1 = new Amazon.FSx.Model.DescribeFileSystemsRequest();

                Amazon.FSx.Model.DescribeFileSystemsResponse fsResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => fsxClient.DescribeFileSystems(fileSystemsRequestV1));
                // Pages are read until a response has no NextToken. The same request object is
                // reused, and each call carries the previous page's token.
                while (true)
                {
                    foreach (Amazon.FSx.Model.FileSystem fs in fsResponse.FileSystems)
                    {
                        string fsTagName = string.Empty;

                        // The last tag whose key equals "Name", compared ignoring case, wins.
                        // Without such a tag, fsTagName stays empty.
                        foreach (var tag in fs.Tags)
                        {
                            if (string.Compare(tag.Key, "Name", true) == 0)
                            {
                                fsTagName = tag.Value;
                            }
                        }

                        // Indexer assignment overwrites, so seeing the same id again replaces the
                        // entry instead of throwing.
                        fsIdToName[fs.FileSystemId] = fsTagName;
                        idToFs[fs.FileSystemId] = fs; //Kept in case usable

                        string clientNameD = FormatClientName(fs.FileSystemId, fsTagName);

                        // add the client
                        if (!_clients.ContainsKey(clientNameD))
                        {
                            // A client record is built only the first time a formatted name
                            // appears. Tag and region extension collection happen only inside this
                            // branch, so they run once per client.
                            ClientData client = new ClientData();
                            client.ClientName = clientNameD;
                            // The file system type is stored in the client's OS field.
                            client.ClientOs = fs.FileSystemType;
                            client.Tag = fsTagName;
                            client.Vm_Uuid = fs.FileSystemId;
                            client.Contact = this.AccountNumber;
                            _clients.Add(clientNameD, client);

                            // add extended attributes for the client
                            if (this.CollectTags)
                            {
                                TagManager.GetTags<Amazon.FSx.Model.Tag>(fs.Tags, clientNameD, resourceOrigin);
                            }

                            BackupDataCollector._clientExtensions.Add(client.ClientName, _clientExtensionFactory.Factory(client.ClientName, ClientExtensionFactory.COLUMN_REGION, aregion.DisplayName));
                        }

                        // add the VM for the client
                        if (!_vmachines.ContainsKey(fs.FileSystemId))
                        {
                            // Each file system is also recorded as a VM keyed by its id. The id
                            // fills every identifier field, including the IP address slot, and the
                            // formatted client name becomes the VM name.
                            VMachine vmachine = new VMachine();
                            vmachine.VMKey = fs.FileSystemId;
                            vmachine.UUID = fs.FileSystemId;
                            vmachine.InstanceUUID = fs.FileSystemId;
                            vmachine.PrimaryIPAddress = fs.FileSystemId;
                            vmachine.VMName = clientNameD;
                            _vmachines.Add(fs.FileSystemId, vmachine);
                        }

                    }

                    // Check for more results
                    if (String.IsNullOrEmpty(fsResponse.NextToken))
                    {
                        break;
                    }

                    fileSystemsRequestV1.NextToken = fsResponse.NextToken;
                    // Later pages pass a factory that builds an empty response. If such a response
                    // is returned, it has no NextToken, so the loop ends after it.
                    fsResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => fsxClient.DescribeFileSystems(fileSystemsRequestV1), null, true, () => new Amazon.FSx.Model.DescribeFileSystemsResponse());
                }

                // When backup job collection is off, the method returns after the inventory and
                // reports no FSx status to the summary.
                if (IsBackupJobsCollection() == false)
                {
                    return;
                }


                //Backups
                try
                {
                    DescribeBackupsRequest backupsListV1 = new DescribeBackupsRequest();

                    DescribeBackupsResponse backupRuns = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => fsxClient.DescribeBackups(backupsListV1));
                    while (true)
                    {
                        foreach (Amazon.FSx.Model.Backup backup in backupRuns.Backups)
                        {
                            // In-progress mode has no upper time bound. Any backup created at or
                            // after StartTime goes to the in-progress overload whatever its state.
                            if (isInProgress)
                            {
                                if (backup.CreationTime.ToUniversalTime() >= StartTime)
                                {
                                    CollectInProgressJobV1(backup, aregion);
                                }
                            }
                            else
                            {
                                if (backup.CreationTime.ToUniversalTime() >= StartTime)
                                {
                                    if (backup.CreationTime.ToUniversalTime() <= EndTime)
                                    {
                                        // Completed mode needs a creation time inside [StartTime,
                                        // EndTime] and a finished backup, meaning 100 percent
                                        // progress or failure details present. A backup at 60
                                        // percent with no failure details is skipped.
                                        if (backup.ProgressPercent == 100 || backup.FailureDetails != null)
                                        {
                                            CollectFSxBackupJobV1(backup, aregion);
                                        }
                                    }
                                }
                            }
                        }


                        // Check for more results
                        if (String.IsNullOrEmpty(backupRuns.NextToken))
                        {
                            break;
                        }

                        backupsListV1.NextToken = backupRuns.NextToken;
                        backupRuns = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => fsxClient.DescribeBackups(backupsListV1), null, true, () => new DescribeBackupsResponse());

                    }
                    // Success is recorded once, after every backup page has been read. An
                    // exception on any page skips it and records a failure instead.
                    SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.fsName);
                }
                catch (Exception e)
                {
                    var error = "CollectFSxV1 - Backup: " + e.Message;
                    Logger.LogWarn(error);
                    SummaryManager.AddFailureResourceStatus(summary, AwsConstants.fsName, error);
                }

                //Other Runs
                try
                {
                    DescribeDataRepositoryTasksRequest runsRequestV1 = new DescribeDataRepositoryTasksRequest();

                    DescribeDataRepositoryTasksResponse runs = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => fsxClient.DescribeDataRepositoryTasks(runsRequestV1));
                    while (true)
                    {
                        foreach (Amazon.FSx.Model.DataRepositoryTask run in runs.DataRepositoryTasks)
                        {
                            if (isInProgress)
                            {
                                // Tasks are filtered by EndTime, not by start time. A task that
                                // started before StartTime but ended after it is included.
                                if (run.EndTime.ToUniversalTime() >= StartTime)
                                {
                                    CollectInProgressJobV1(run, aregion);
                                }
                            }
                            else
                            {
                                if (run.EndTime.ToUniversalTime() >= StartTime)
                                {
                                    if (run.EndTime.ToUniversalTime() <= EndTime)
                                    {
                                        // Only the three terminal lifecycles are collected, so
                                        // tasks still pending or executing inside the window are
                                        // skipped in completed mode.
                                        if (run.Lifecycle == DataRepositoryTaskLifecycle.CANCELED || run.Lifecycle == DataRepositoryTaskLifecycle.FAILED || run.Lifecycle == DataRepositoryTaskLifecycle.SUCCEEDED)
                                        {
                                            CollectFSxBackupJobV1(run, aregion);
                                        }
                                    }
                                }
                            }
                        }

                        // Check for more results
                        if (String.IsNullOrEmpty(runs.NextToken))
                        {
                            break;
                        }

                        runsRequestV1.NextToken = runs.NextToken;
                        runs = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => fsxClient.DescribeDataRepositoryTasks(runsRequestV1), null, true, () => new DescribeDataRepositoryTasksResponse());

                    }
                    SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.fsName);
                }
                catch (Exception e)
                {
                    Logger.LogWarn("CollectFSxV1 - DataRepositoryTask: " + e.Message);
                    // The summary receives the bare exception message here, while the log line
                    // carries the section prefix.
                    SummaryManager.AddFailureResourceStatus(summary, AwsConstants.fsName, e.Message);
                }

            }
            catch (Exception e)
            {
                // This outer catch covers client creation and the file system listing. Exceptions
                // inside the backup and task sections are caught there, so a failure in one
                // section does not stop the other.
                Logger.LogWarn("CollectFSxV1: " + e.Message);
                SummaryManager.AddFailureResourceStatus(summary, AwsConstants.fsName, e.Message);
            }

        }


        //EFS Methods
        private void CollectEFSv1(AWSCredentials awsCredentials, RegionEndpoint aregion)
        {
            // Lists the region's EFS file systems into clients, VMs and idToEFS. Errors are only
            // logged and add no summary status, so later EFS lookups see whatever idToEFS holds at
            // that point.
            Logger.LogInfo("CollectEFSv1...");

            try
            {
                AmazonElasticFileSystemClient efsClient;

                if (awsCredentials != null)
                {
                    efsClient = new AmazonElasticFileSystemClient(awsCredentials, aregion);
                }
                else
                {
                    efsClient = new AmazonElasticFileSystemClient(aregion);
                }

                Amazon.ElasticFileSystem.Model.DescribeFileSystemsRequest fileSystemsRequestV1 = new Amazon.ElasticFileSystem.Model.DescribeFileSystemsRequest();

                Amazon.ElasticFileSystem.Model.DescribeFileSystemsResponse fsResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => efsClient.DescribeFileSystems(fileSystemsRequestV1));

                // Clearing before filling means idToEFS holds only this region's file systems when
                // CollectInProgressJobV1 resolves EFS ids afterwards.
                idToEFS.Clear();

                while (true)
                {
                    foreach (Amazon.ElasticFileSystem.Model.FileSystemDescription efs in fsResponse.FileSystems)
                    {
                        idToEFS[efs.FileSystemId] = efs; //Kept in case usable

                        // The file system's own Name field plays the role that the Name tag plays
                        // for FSx.
                        string clientNameD = FormatClientName(efs.FileSystemId, efs.Name);

                        if (!_clients.ContainsKey(clientNameD))
                        {
                            ClientData client = new ClientData();
                            client.ClientName = clientNameD;
                            client.Tag = efs.Name;
                            client.Vm_Uuid = efs.FileSystemId;
                            client.Contact = this.AccountNumber;
                            _clients.Add(clientNameD, client);

                            if (this.CollectTags)
                            {
                                // Tags are attributed with the fixed TagResourceOrigin.Client, not
                                // with an origin passed in by the caller.
                                TagManager.GetTags<Amazon.ElasticFileSystem.Model.Tag>(efs.Tags, clientNameD, TagResourceOrigin.Client);
                            }

                            BackupDataCollector._clientExtensions.Add(client.ClientName, _clientExtensionFactory.Factory(client.ClientName, ClientExtensionFactory.COLUMN_REGION, aregion.DisplayName));
                        }

                        // add the VM for the client
                        if (!_vmachines.ContainsKey(efs.FileSystemId))
                        {
                            VMachine vmachine = new VMachine();
                            vmachine.VMKey = efs.FileSystemId;
                            vmachine.UUID = efs.FileSystemId;
                            vmachine.InstanceUUID = efs.FileSystemId;
                            vmachine.PrimaryIPAddress = efs.FileSystemId;
                            vmachine.VMName = clientNameD;
                            _vmachines.Add(efs.FileSystemId, vmachine);
                        }

                    }

                    // Check for more results
                    if (String.IsNullOrEmpty(fsResponse.NextMarker))
                    {
                        break;
                    }

                    fileSystemsRequestV1.Marker = fsResponse.NextMarker;
                    fsResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => efsClient.DescribeFileSystems(fileSystemsRequestV1), null, true, () => new Amazon.ElasticFileSystem.Model.DescribeFileSystemsResponse());

                }

            }
            catch (Exception e)
            {
                Logger.LogWarn("CollectEFSv1: " + e.Message);
            }

        }


        /// <summary>
        /// Runs the EFS listing first, so idToEFS holds this region's file systems before any job
        /// is resolved. It then pages through backup jobs, with isInProgress choosing both the
        /// collector and the time window, and then through restore jobs. Each job is wrapped
        /// separately, so a failing job records a failure and paging continues.
        /// </summary>
        private void CollectAwsBackupV1(AWSCredentials awsCredentials, RegionEndpoint aregion, DataCollectionSummary summary, TagResourceOrigin resourceOrigin, bool isInProgress = false)
        {
            //attempt to fetch the EFS file systems
            CollectEFSv1(awsCredentials, aregion);

            Logger.LogInfo("CollectAwsBackupV1...");

            try
            {
                AmazonBackupClient client;

                if (awsCredentials != null)
                {
                    client = new AmazonBackupClient(awsCredentials, aregion);
                }
                else
                {
                    client = new AmazonBackupClient(aregion);
                }


                if (isInProgress)
                {
                    ListBackupJobsRequest backupJobsRequestV1 = new ListBackupJobsRequest();
                    // The window opens 12 hours before StartTime. For example, a StartTime of
                    // 08:00 lists jobs created after 20:00 the previous day. In-progress mode sets
                    // no upper bound.
                    backupJobsRequestV1.ByCreatedAfter = StartTime.AddHours(-12);

                    ListBackupJobsResponse responseJobs = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.ListBackupJobs(backupJobsRequestV1));

                    while (true)
                    {
                        foreach (var backupJob in responseJobs.BackupJobs)
                        {
                            try
                            {
                                CollectInProgressJobV1(backupJob, aregion, client, summary, awsCredentials, resourceOrigin);
                                // Each successfully collected job adds its own success status, so
                                // one call can add many entries to the summary.
                                SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.awsBackupName);
                            }
                            catch (Exception e)
                            {
                                var error = "CollectAwsBackupV1 - BackupJob: " + e.Message;
                                Logger.LogWarn(error);
                                SummaryManager.AddFailureResourceStatus(summary, AwsConstants.awsBackupName, error);
                            }
                        }

                        // Check for more results
                        if (String.IsNullOrEmpty(responseJobs.NextToken))
                        {
                            break;
                        }

                        backupJobsRequestV1.NextToken = responseJobs.NextToken;
                        responseJobs = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.ListBackupJobs(backupJobsRequestV1), null, true, () => new ListBackupJobsResponse());

                    }
                }
                else
                {
                    ListBackupJobsRequest backupJobsRequestV1 = new ListBackupJobsRequest();
                    backupJobsRequestV1.ByCreatedAfter = StartTime.AddHours(-12);
                    // Completed mode also caps creation at EndTime, so the window runs from 12
                    // hours before StartTime up to EndTime.
                    backupJobsRequestV1.ByCreatedBefore = EndTime;

                    ListBackupJobsResponse responseJobs = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.ListBackupJobs(backupJobsRequestV1));

                    while (true)
                    {
                        foreach (var backupJob in responseJobs.BackupJobs)
                        {
                            try
                            {
                                CollectBackupJobV1(backupJob, aregion, client, awsCredentials, resourceOrigin);
                                SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.awsBackupName);
                            }
                            catch (Exception e)
                            {
                                var error = "CollectAwsBackupV1 - BackupJob: " + e.Message;
                                Logger.LogWarn(error);
                                SummaryManager.AddFailureResourceStatus(summary, AwsConstants.awsBackupName, error);
                            }


                        }

                        // Check for more results
                        if (String.IsNullOrEmpty(responseJobs.NextToken))
                        {
                            break;
                        }

                        backupJobsRequestV1.NextToken = responseJobs.NextToken;
                        responseJobs = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.ListBackupJobs(backupJobsRequestV1), null, true, () => new ListBackupJobsResponse());

                    }

                }


                //Restores
                ListRestoreJobsRequest restoreJobsRequestV1 = new ListRestoreJobsRequest();

                // Restore jobs are requested without any date filter. Every page is read, and each
                // restore goes to the in-progress or completed overload according to isInProgress.
                ListRestoreJobsResponse responseRestore = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.ListRestoreJobs(restoreJobsRequestV1));

                while (true)
                {

                    foreach (var restore in responseRestore.RestoreJobs)
                    {
                        try
                        {
                            if (isInProgress)
                            {
                                CollectInProgressJobV1(restore, aregion);
                            }
                            else
                            {
                                CollectBackupJobV1(restore, aregion);
                            }
                            SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.awsBackupName);
                        }
                        catch (Exception e)
                        {
                            var error = "CollectAwsBackupV1 - RestoreJobsListMember: " + e.Message;
                            Logger.LogWarn(error);
                            SummaryManager.AddFailureResourceStatus(summary, AwsConstants.awsBackupName, error);
                        }

                    }

                    if (String.IsNullOrEmpty(responseRestore.NextToken))
                    {
                        break;
                    }

                    restoreJobsRequestV1.NextToken = responseRestore.NextToken;
                    responseRestore = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.ListRestoreJobs(restoreJobsRequestV1), null, true, () => new ListRestoreJobsResponse());
                }
                // A final success is recorded after the restore pages. An exception from a page
                // fetch skips it and lands in the outer catch.
                SummaryManager.AddSuccessResourceStatus(summary, AwsConstants.awsBackupName);

            }
            catch (Exception e)
            {
                // This outer catch covers client creation and every page fetch, so a failed fetch
                // ends all remaining backup and restore paging for the region.
                var error = "CollectAwsBackupV1: " + e.Message;
                Logger.LogWarn(error);
                SummaryManager.AddFailureResourceStatus(summary, AwsConstants.awsBackupName, error);
            }

        }

        /// <summary>
        /// Turns one AWS Backup job into in-progress data. When the job came from a backup plan, it
        /// reads that plan version to get the plan name, rule name and expiration. EBS and EC2 jobs
        /// whose snapshot or instance already has in-progress entries only update those entries and
        /// return. Every other job falls through to a new InProgressBackupJob keyed by BackupJobId.
        /// </summary>
        private void CollectInProgressJobV1(Amazon.Backup.Model.BackupJob backup, RegionEndpoint aregion, AmazonBackupClient client, DataCollectionSummary summary, AWSCredentials awsCredentials, TagResourceOrigin resourceOrigin)
        {
            // expiration stays null and both names stay "Automated" when the job has no CreatedBy
            // or no rule id matches.
            long? expiration = null;
            string policyName = "Automated";
            string ruleName = "Automated";

            if (backup.CreatedBy != null)
            {
                GetBackupPlanRequest bpReq = new GetBackupPlanRequest();
                bpReq.BackupPlanId = backup.CreatedBy.BackupPlanId;
                bpReq.VersionId = backup.CreatedBy.BackupPlanVersion;
                // The plan is read at the version recorded on the job, so rule ids are matched
                // against the rules of that version.
                GetBackupPlanResponse bpResponse = AWSCaptureUtility.GetWithCaptureJsonAutoTag(() => client.GetBackupPlan(bpReq));

                // A null plan or a null rule list iterates as empty, leaving the defaults in
                // place.
                foreach (BackupRule rule in bpResponse?.BackupPlan?.Rules ?? new List<BackupRule>())
                {
                    if (rule.RuleId == backup.CreatedBy.BackupRuleId)
                    {
                        if (rule.Lifecycle != null)
                        {
                            // For example, a creation time of 10:00 with DeleteAfterDays of 35
                            // gives 10:00 thirty-five days later, converted to UTC before
                            // encoding.
                            DateTime expirationDate = backup.CreationDate;
                            expirationDate = expirationDate.AddDays(rule.Lifecycle.DeleteAfterDays);
                            expiration = expirationDate.ToUniversalTime().ToSelrifenDate();
                        }
                        else
                        {
                            // A rule without a lifecycle has no deletion age, so the expiration is
                            // encoded from DateTime.MaxValue.
                            expiration = DateTime.MaxValue.ToSelrifenDate();
                        }

                        policyName = bpResponse.BackupPlan.BackupPlanName;
                        ruleName = rule.RuleName;

                        // EBS is matched with an ordinal, case-sensitive comparison, while the EC2
                        // branch below ignores case.
                        if (backup.ResourceType.CompareTo(AwsConstants.ebsName) == 0)
                        {
                            // The "client" group is taken from the recovery point ARN, not the
                            // resource ARN, and used as the key into awsEbsSnapshotsForInprogress.
                            Match ebsMatch = AwsConstants.backupClient.Match(backup.RecoveryPointArn);
                            if (ebsMatch != null && ebsMatch.Success)
                            {
                                string snapId = ebsMatch.Groups["client"].Value.Trim();

                                if (awsEbsSnapshotsForInprogress.ContainsKey(snapId))
                                {
                                    awsEbsSnapshotsForInprogress[snapId].ExpirationDate = expiration;
                                    awsEbsSnapshotsForInprogress[snapId].PolicyName = policyName;
                                    awsEbsSnapshotsForInprogress[snapId].ScheduleName = ruleName;
                                    // Returning here skips creating a separate job, so a matched
                                    // snapshot is represented only by its existing entry with
                                    // updated expiry and names.
                                    return;
                                }
                            }
                        }
                        else if (string.Compare(backup.ResourceType, AwsConstants.ec2Name, true) == 0)
                        {
                            Match ec2Match = AwsConstants.backupClient.Match(backup.RecoveryPointArn);
                            if (ec2Match != null && ec2Match.Success)
                            {
                                string ec2Id = ec2Match.Groups["client"].Value.Trim();

                                if (awsEc2SnapshotsForInprogress.ContainsKey(ec2Id))
                                {
                                    foreach (InProgressBackupJob job in awsEc2SnapshotsForInprogress[ec2Id])
                                    {
                                        // Copy-level jobs take their expiration from the rule's
                                        // copy actions. Each action with a lifecycle overwrites
                                        // the previous value, so the last one wins; with none, the
                                        // rule expiration remains.
                                        if (job.ProprietaryLevel == copyLevelName)
                                        {
                                            job.ExpirationDate = expiration;

                                            foreach (CopyAction action in rule.CopyActions)
                                            {
                                                if (action.Lifecycle != null)
                                                {
                                                    job.ExpirationDate = backup.CreationDate.AddDays(action.Lifecycle.DeleteAfterDays).ToUniversalTime().ToSelrifenDate();
                                                }
                                            }

                                            // Only copy-level jobs are renamed here, to "name
                                            // (id)", when _instanceIdToName has a non-empty name
                                            // for the instance id.
                                            if (_instanceIdToName.ContainsKey(job.ClientName) && !String.IsNullOrEmpty(_instanceIdToName[job.ClientName]))
                                            {
                                                job.ClientName = _instanceIdToName[job.ClientName] + " (" + job.ClientName + ")";
                                            }
                                        }
                                        else
                                        {
                                            job.ExpirationDate = expiration;
                                        }

                                        job.PolicyName = policyName;
                                        job.ScheduleName = ruleName;
                                    }

                                    return;
                                }
                            }
                        }

                        // Stops scanning rules once the matching rule is handled. An EBS or EC2
                        // job without existing entries falls through to job creation using the
                        // names and expiration found.
                        break;
                    }
                }
            }

            InProgressBackupJob backupJob = new InProgressBackupJob()
            {
                ProprietaryLevel = fullLevelName,
                PolicyName = policyName,
                ScheduleName = ruleName,
                CanonicalType = AwsConstants.canonicalType
            };

            backupJob.Key = backup.BackupJobId;
            // The level comes from fullLevelName, as in the FSx collector, and needs the same
            // BackupLevelNameMap key.
            backupJob.LevelCode = BackupLevelNameMap[backupJob.ProprietaryLevel].LevelCode;
            backupJob.CanonicalLevel = BackupLevelNameMap[backupJob.ProprietaryLevel].CanonicalName;
            backupJob.Description = backup.BackupJobId;
            backupJob.ClientName = backup.ResourceArn ?? string.Empty;
            backupJob.TargetName = backupJob.ClientName;
            // The byte count starts as the reported backup size and may be replaced below by
            // instance storage or by the EFS size.
            backupJob.ByteCount = backup.BackupSizeInBytes;

            // aws backup
            Match match = AwsConstants.backupClient.Match(backupJob.ClientName);
            if (match != null && match.Success)
            {
                backupJob.ClientName = match.Groups["client"].Value.Trim();
                backupJob.TargetName = backupJob.ClientName;
            }
            else
            {
                match = AwsConstants.backupClient1.Match(backupJob.ClientName);
                if (match != null && match.Success)
                {
                    backupJob.ClientName = match.Groups["client"].Value.Trim();
                    backupJob.TargetName = backupJob.ClientName;

                    if (idToInstance.ContainsKey(backupJob.ClientName))
                    {
                        // When the id is in idToInstance, the target becomes the engine and the
                        // engine version joined by a space.
                        backupJob.TargetName = idToInstance[backupJob.ClientName].Engine + " " + idToInstance[backupJob.ClientName].EngineVersion;
                        if (backup.State != BackupJobState.FAILED)
                        {
                            //Size provided in GiB
                            backupJob.ByteCount = idToInstance[backupJob.ClientName].AllocatedStorage * 1024L * 1024L * 1024L;
                        }
                    }
                }
                else if (!String.IsNullOrEmpty(backup.ResourceName) && backup.ResourceType.CompareTo(AwsConstants.efsName) != 0)
                {
                    backupJob.ClientName = backup.ResourceName;
                    backupJob.TargetName = backupJob.ClientName;
                }
            }

            //EFS Runs
            if (backup.ResourceType.CompareTo(AwsConstants.efsName) == 0 && idToEFS.ContainsKey(backupJob.ClientName))
            {
                // idToEFS is keyed by file system id, so this applies only when a regex reduced
                // the ARN to an id listed by CollectEFSv1 for this region. For example, name
                // "data" and id fs-1 give "data (fs-1)"; an empty name keeps the bare id.
                string efsFinalName = String.IsNullOrEmpty(idToEFS[backupJob.ClientName].Name) ? backupJob.ClientName : idToEFS[backupJob.ClientName].Name + " (" + backupJob.ClientName + ")";
                // The byte count is replaced by the file system's current size value from the
                // listing, not the job's backup size.
                backupJob.ByteCount = idToEFS[backupJob.ClientName].SizeInBytes.Value;
                backupJob.ClientName = efsFinalName;
                backupJob.TargetName = efsFinalName;
            }

            // An S3 client is created for each matching job, and only when CollectTags is on. The
            // resource type is compared ordinally with "S3".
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

                CollectTagsForResource<AmazonS3Client>(s3Client, backup.ResourceName, backupJob.ClientName, backup.ResourceType, resourceOrigin);
            }

            // The start, queued and group times are all the job's creation time in UTC.
            backupJob.StartDateTime = backup.CreationDate.ToUniversalTime().ToSelrifenDate();
            backupJob.ExpirationDate = expiration;
            backupJob.QueuedDateTime = backupJob.StartDateTime;
            backupJob.GroupDateTime = backupJob.StartDateTime;
            // The proprietary type is the resource type followed by " (AWS Backup)", so it differs
            // per resource type.
            backupJob.ProprietaryType = backup.ResourceType + " (AWS Backup)";

            // RUNNING, PENDING and FAILED each get their own label, and every other state falls
            // through to "SuccessIP".
            if (backup.State == BackupJobState.RUNNING)
            {
                backupJob.Status = "Running";
            }
            else if (backup.State == BackupJobState.PENDING)
            {
                backupJob.Status = "Pending";
            }
            else if (backup.State == BackupJobState.FAILED)
            {
                backupJob.Status = "FailedIP";
            }
            else
            {
                backupJob.Status = "SuccessIP";
            }


            // Indexer assignment means a repeated BackupJobId replaces the earlier entry. The
            // region is recorded under the same key.
            _inProgressBackupJobs[backupJob.Key] = backupJob;
            _jobKeyByRegion[backupJob.Key] = aregion;

            // The client is marked protected only when the final, possibly renamed, client name is
            // an existing key of _clients.
            if (_clients.ContainsKey(backupJob.ClientName))
            {
                _clients[backupJob.ClientName].IsProtected = true;
            }


        }
    }
}
