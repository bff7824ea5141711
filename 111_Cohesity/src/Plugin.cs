/*
 * Collects protection runs, in-progress jobs and media inventory from a cluster's REST API and
 * submits them to the host repository. Each public entry point first configures CaptureUtil from
 * CaptureMode and then calls a Do* method. In Playback mode no RequestManager or request window is
 * built, so the capture utilities receive null for both, and a NoMoreRecordsToPlaybackException
 * counts as a normal finish. Backup collection fetches cluster info, remote clusters, policies,
 * jobs, sources, runs and restore tasks in a fixed order, then BackupJobHelper turns them into
 * jobs, clients and VMs. A static flag, shared by all instances in the process, widens only the
 * first collected window by one day.
 */
namespace Cohesity
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Selrifen.ManagedAPI;
    using Selrifen.Capture;
    using Capture = Selrifen.Capture.Capture;
    using System.Text.RegularExpressions;
    using System.Net.Security;

    /// <summary>
    /// Registers the plugin name and version with the host, along with an XML revision descriptor
    /// that limits which host revisions load it; its minimum and maximum are equal, so exactly one
    /// revision is accepted.
    /// </summary>
    [Plugin("Cohesity", "1.0", "Cohesity", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public class Plugin : SelrifenPlugin, IBackupCollector, IInProgressJobsCollector, IMediaInventoryCollector, ITestConnection, IStorageCollector
    {
        [PluginProperty(Description = "User name")]
        public string UserName { get; set; }

        [PluginProperty(Description = "Password", IsPassword = true)]
        public string Password { get; set; }

        [PluginProperty(Description = "Domain")]
        public string Domain { get; set; }

        /// <summary>
        /// Authentication, together with UserName, Password, Domain, ApiKey and SecurityProtocol,
        /// is passed unchanged to every RequestManager this class builds.
        /// </summary>
        [PluginProperty(Description = "Authentication Type", Default = AuthenticationType.Bearer)]
        public AuthenticationType Authentication { get; set; }

        /// <summary>
        /// The host shows ApiKey only while Authentication equals ApiKey; with Bearer the value
        /// stays set but hidden.
        /// </summary>
        [PluginProperty(Description = "API Key", MasterPropertyId = "Authentication", VisibleIfEqualToValue = new object[] { AuthenticationType.ApiKey })]
        public string ApiKey { get; set; }

        /// <summary>
        /// When non-empty, this overrides the host-supplied Server as the address used for requests
        /// (see GetApiHostName).
        /// </summary>
        [PluginProperty(
         Description = @"Api Host Name or IP",
         IsHidden = true)]
        public string ApiHostName { get; set; }

        /// <summary>
        /// Passed to both BackupCaptureUtility and BackupJobHelper, so it affects both what is
        /// fetched and how runs are converted.
        /// </summary>
        [PluginProperty(Description = "Extended Log and Target details (increases collection runtime)", Default = YesNoSelection.Yes,
            IsHidden = true)]
        public YesNoSelection EnableV2RunDetails { get; set; } = YesNoSelection.Yes;

        /// <summary>
        /// Read only by BackupJobHelper, which gets it during backup and in-progress collection.
        /// </summary>
        [PluginProperty(Description = "Report Replication Destination Jobs", Default = YesNoSelection.Yes,
            IsHidden = true)]
        public YesNoSelection ReportReplicationDestinationJobs { get; set; } = YesNoSelection.Yes;

        /// <summary>
        /// Decides the flag string in InitializeCaptureUtil, and whether the Do* methods build a
        /// RequestManager at all: Playback skips the server entirely.
        /// </summary>
        [PluginProperty(
         Description = @"Capture mode",
         Default = Capture.None,
         IsHidden = true)]
        public Capture CaptureMode { get; set; }

        [PluginProperty(Description = "ArchiveSelection", Default = ArchiveSelection.DefaultOff, IsHidden = true)]
        public ArchiveSelection ArchiveSelection { get; set; }

        [PluginProperty(Description = "ArchivePath", Default = "", DropDown = DropDown.Editable, IsHidden = true)]
        public string ArchivePath { get; set; }

        /// <summary>
        /// Capture files go in the repository working directory, which InitializeCaptureUtil hands
        /// to CaptureUtil.SetCaptureDirectory.
        /// </summary>
        private string CapturePathActual
        {
            get
            {
                return Repository.WorkingDir;
            }
        }

        [PluginProperty(Description = "Security Protocol", Default = SecurityProtocolEnum.DefaultTLS_1_2, IsHidden = true)]
        public SecurityProtocolEnum SecurityProtocol { get; set; }

        public Plugin()
        {
        }

        private string GetApiHostName()
        {
            if (!String.IsNullOrEmpty(ApiHostName))
            {
                return ApiHostName;
            }

            return Server;
        }

        /// <summary>
        /// When playback runs out of records, the exception is logged and the call returns
        /// normally. Any other exception is rethrown with its original stack by the bare throw.
        /// </summary>
        public void CollectBackupLog()
        {
            Selrifen.ManagedAPI.Logger.LogInfo("CollectBackupLog managed plugin entry point...");

            InitializeCaptureUtil();

            try
            {
                DoCollectBackupLog(BackupUpdateType.BackupLog);
            }
            catch (Selrifen.ManagedAPI.NoMoreRecordsToPlaybackException)
            {
                Selrifen.ManagedAPI.Logger.LogInfo("Exiting CollectBackupLog() - Playback Finished");
            }
            catch (Exception ex)
            {
                var outMsg = String.Format("Error found while collecting backup data. Please review log for detail.{0}Error: {1}", Environment.NewLine, (ex is AggregateException) ? GetAggregateExceptionMessage(ex as AggregateException) : ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Same pattern as CollectBackupLog, but the run converts and submits in-progress jobs
        /// rather than completed ones.
        /// </summary>
        public void CollectInProgressJobs()
        {
            Selrifen.ManagedAPI.Logger.LogInfo("CollectInProgressJobs managed plugin entry point...");

            InitializeCaptureUtil();

            try
            {
                DoCollectBackupLog(BackupUpdateType.InProgressJobs);
            }
            catch (Selrifen.ManagedAPI.NoMoreRecordsToPlaybackException)
            {
                Selrifen.ManagedAPI.Logger.LogInfo("Exiting CollectInProgressJobs() - Playback Finished");
            }
            catch (Exception ex)
            {
                var outMsg = String.Format("Error found while collecting backup data. Please review log for detail.{0}Error: {1}", Environment.NewLine, (ex is AggregateException) ? GetAggregateExceptionMessage(ex as AggregateException) : ex.Message);
                throw;
            }
        }
        
        /// <summary>
        /// Same playback and error handling as the backup entry points, applied to media pool,
        /// volume and image inventory.
        /// </summary>
        public void CollectMediaInventory()
        {
            Selrifen.ManagedAPI.Logger.LogInfo("CollectMediaActivity managed plugin entry point...");

            InitializeCaptureUtil();

            try
            {
                DoCollectMediaInventory();
            }
            catch (Selrifen.ManagedAPI.NoMoreRecordsToPlaybackException)
            {
                Selrifen.ManagedAPI.Logger.LogInfo("Exiting CollectMediaInventory() - Playback Finished");
            }
            catch (Exception ex)
            {
                var outMsg = String.Format("Error found while collecting backup data. Please review log for detail.{0}Error: {1}", Environment.NewLine, (ex is AggregateException) ? GetAggregateExceptionMessage(ex as AggregateException) : ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Does not check CaptureMode, so a RequestManager is always built here. A
        /// protection-policies fetch serves as the connectivity probe, because the RequestManager
        /// is created before the capture utility is configured.
        /// </summary>
        public void TestConnection()
        {
            try
            {
                var apiHostName = GetApiHostName();
                var requestManager = new RequestManager(apiHostName, UserName, Password, Domain, Authentication, ApiKey, SecurityProtocol);

                InitializeCaptureUtil();

                // No request window is passed, because only the policies call is made here.
                var captureUtility = new BackupCaptureUtility(BackupUpdateType.BackupLog, requestManager, null, EnableV2RunDetails);
                captureUtility.GetProtectionPoliciesWithCapture("ProtectionPoliciesTag");

                Selrifen.ManagedAPI.Logger.LogDomInfo("Test connection successful");
            }
            catch (Exception ex)
            {
                var message = (ex is AggregateException) ? GetAggregateExceptionMessage(ex as AggregateException) : ex.Message;

                // Every failure surfaces as TestConnectionException carrying only the outer
                // exception's message, even when it is an AggregateException.
                throw new Selrifen.ManagedAPI.TestConnectionException(ex.Message);
            }
        }

        public string GetBuildFromManagedPlugin()
        {
            return Selrifen.Branded.BuildId;
        }

        public void CollectStorage()
        {
        }

        /// <summary>
        /// Runs the whole fetch-convert-submit sequence for one window. backupUpdateType picks both
        /// the end bound of the window and which converters and repository calls are used.
        /// </summary>
        private void DoCollectBackupLog(BackupUpdateType backupUpdateType)
        {
            RequestManager requestManager = null;
            JobRequestParams jobRequestParams = null;

            // In Playback both requestManager and jobRequestParams stay null. The capture utility
            // then works from recorded data, and the credential check is skipped.
            if (CaptureMode != Capture.Playback)
            {
                // Fails fast with CollectBackupException before any network call if the user name
                // or password is empty.
                CheckServerProperties();

                try
                {
                    requestManager = new RequestManager(GetApiHostName(), UserName, Password, Domain, Authentication, ApiKey, SecurityProtocol);
                }
                catch (global::System.Exception ex)
                {
                    // If the connection failure stored an SslStream under the "SslStream" key of
                    // Data, the negotiated protocol is logged to help diagnose TLS mismatches. The
                    // exception is then rethrown unchanged.
                    if (ex?.Data != null && ex.Data.Contains("SslStream"))
                    {
                        var sslStream = ex.Data["SslStream"] as SslStream;
                        if (sslStream != null)
                        {
                            Selrifen.ManagedAPI.Logger.LogError($"Cohesity TestConnection: SSL/TLS Protocol used: {sslStream.SslProtocol}");
                        }
                    }

                    throw; // re-throw
                }

                if (_isFirstChunckCollection)
                {
                    Selrifen.ManagedAPI.Logger.LogDebug("First chunck of backup data is being collected");
                }

                // Only the first collection in the process starts one day early. For example, a
                // StartDate of 00:00 on day N becomes 00:00 on day N-1, and later calls use
                // StartDate as given.
                DateTime realStartDate = _isFirstChunckCollection
                                            ? StartDate.AddDays(-1) // Do an extra day of retrieval for the first chunck
                                            : StartDate;

                // Backup-log collection is bounded by EndDate, but in-progress collection always
                // runs up to the current UTC time, because running jobs have no end inside the
                // window. The Usecs fields are the same two bounds as ToSelrifenDate values
                // multiplied by 1000.
                jobRequestParams = new JobRequestParams()
                {
                    StartDatetime = realStartDate,
                    EndDateTime = (backupUpdateType == BackupUpdateType.BackupLog ? EndDate : DateTime.UtcNow),
                    StartTimeUsecs = realStartDate.ToSelrifenDate() * 1000,
                    EndTimeUsecs = ((backupUpdateType == BackupUpdateType.BackupLog ? EndDate : DateTime.UtcNow).ToSelrifenDate()) * 1000
                };
            }

            // Every fetch below goes through this one utility, so capture and playback record or
            // replay the whole sequence under the tag strings given.
            var captureUtility = new BackupCaptureUtility(backupUpdateType, requestManager, jobRequestParams, EnableV2RunDetails);
            var clusterInfo = captureUtility.GetClusterInfoWithCapture("ClusterInfoTag");
            Selrifen.ManagedAPI.Logger.LogInfo("Cluster info fetched");
            // Throws ApplicationException when the cluster info or its version string is missing.
            // This aborts the run before anything is submitted.
            SetServerVersion(clusterInfo);

            var remoteClusters = captureUtility.GetRemoteClustersWithCapture("RemoteClustersInfoTag");
            Selrifen.ManagedAPI.Logger.LogInfo(string.Format("{0} remote clusters fetched", remoteClusters.Count));

            var protectionPolicies = captureUtility.GetProtectionPoliciesWithCapture("ProtectionPoliciesTag");
            Selrifen.ManagedAPI.Logger.LogInfo(string.Format("{0} protection policies fetched", protectionPolicies.Count));

            var protectionJobs = captureUtility.GetProtectionJobsWithCapture("ProtectionJobsTag");
            Selrifen.ManagedAPI.Logger.LogInfo(string.Format("{0} protection jobs fetched", protectionJobs.Count));

            var protectionSourceObjects = captureUtility.GetProtectionSourceObjectsWithCapture("ProtectionSourceObjectsTag");
            Selrifen.ManagedAPI.Logger.LogInfo(string.Format("{0} protection sources fetched", protectionSourceObjects.Count));

            var protectionRuns = captureUtility.GetProtectionRunsWithCapture("BackupJobsTag");
            Selrifen.ManagedAPI.Logger.LogInfo(string.Format("{0} protection runs fetched", protectionRuns.Count));

            var restoreTasks = captureUtility.GetRestoreTasksWithCapture("RestoreJobsTag");
            Selrifen.ManagedAPI.Logger.LogInfo(string.Format("{0} restore tasks fetched", restoreTasks.Count));

            // The helper is given every fetched list except runs and restore tasks. Those are
            // passed to the conversion calls made in each branch.
            var backupJobHelper = new BackupJobHelper(protectionPolicies, protectionJobs, protectionSourceObjects, remoteClusters, captureUtility, EnableV2RunDetails, ReportReplicationDestinationJobs);
            if (backupUpdateType == BackupUpdateType.BackupLog)
            {
                Selrifen.ManagedAPI.Logger.LogInfo("Converting protection runs to backup jobs...");
                var backupJobs = backupJobHelper.GetBackupJobs(protectionRuns);

                Selrifen.ManagedAPI.Logger.LogInfo("Converting restore tasks to backup jobs...");
                var restoreJobs = backupJobHelper.GetRestoreJobs(restoreTasks);

                // Restore jobs are appended to the same list. They are submitted together with
                // backups, and the client and VM filters below match against both.
                backupJobs.AddRange(restoreJobs);

                Selrifen.ManagedAPI.Logger.LogInfo("Converting protection sources to clients...");
                var clients = backupJobHelper.GetClients(protectionSourceObjects);
                // Every client gets the cluster name as its contact, unless the name is blank.
                SetContact(clients, clusterInfo?.Name);

                Selrifen.ManagedAPI.Logger.LogInfo("Getting VMs...");
                var vMachines = backupJobHelper.GetVMachines();

                Selrifen.ManagedAPI.Logger.LogInfo("Submitting backup jobs to repository...");
                // The unfiltered job list is submitted first, and the filters below then use it to
                // drop clients and VMs that have no job in this window.
                Repository.SubmitBackupJobs(backupJobs);
                if (clients.Any())
                {
                    clients = FilterClientsWithReportedJobs(clients, backupJobs);
                    Selrifen.ManagedAPI.Logger.LogDomInfo($"Submitting {clients.Count} clients to repository...");
                    Repository.Client.BulkInsert(clients);
                }

                if (vMachines.Any())
                {
                    vMachines = FilterVMachinesWithReportedJobs(vMachines, backupJobs);
                    Selrifen.ManagedAPI.Logger.LogDomInfo($"Submitting {vMachines.Count} VMs to repository...");
                    Repository.VMachine.BulkInsert(vMachines);
                }

                Selrifen.ManagedAPI.Logger.LogInfo("Setting LCD...");
                // Uses the unwidened StartDate, not realStartDate, so the extra first-chunk day is
                // fetched but not reflected in the computed completion date.
                Repository.SetComputedLatestCompletionDate(StartDate, EndDate);
            }
            else
            {
                Selrifen.ManagedAPI.Logger.LogInfo("Converting protection runs to backup jobs...");
                // In-progress runs and restores are converted by separate helper methods and
                // merged into one list, just as completed ones are.
                var inProgressBackupJobs = backupJobHelper.GetInProgressBackupJobs(protectionRuns);

                Selrifen.ManagedAPI.Logger.LogInfo("Converting restore tasks to backup jobs...");
                var inProgressRestoreJobs = backupJobHelper.GetInProgressRestoreJobs(restoreTasks);

                inProgressBackupJobs.AddRange(inProgressRestoreJobs);

                Selrifen.ManagedAPI.Logger.LogInfo("Converting protection sources to clients...");
                var clients = backupJobHelper.GetClients(protectionSourceObjects);
                SetContact(clients, clusterInfo?.Name);

                Selrifen.ManagedAPI.Logger.LogInfo("Submitting in progress backup jobs to repository...");
                Repository.SubmitInProgressBackupJobs(inProgressBackupJobs);
                if (clients.Any())
                {
                    clients = FilterClientsWithReportedJobs(clients, inProgressBackupJobs);
                    Selrifen.ManagedAPI.Logger.LogDomInfo($"Submitting {clients.Count} clients to repository...");
                    Repository.Client.BulkInsert(clients);
                }

                // In this branch VMs are requested only after clients have been submitted. They
                // are filtered against in-progress jobs by name.
                var vMachines = backupJobHelper.GetVMachines();
                if (vMachines.Any())
                {
                    vMachines = FilterVMachinesWithReportedInProgressJobs(vMachines, inProgressBackupJobs);
                    Selrifen.ManagedAPI.Logger.LogDomInfo($"Submitting {vMachines.Count} VMs to repository...");
                    Repository.VMachine.BulkInsert(vMachines);
                }

                Selrifen.ManagedAPI.Logger.LogInfo("Setting LCD...");
                // The latest completion date is moved only when some running job began before
                // StartDate; otherwise the repository is left as it is.
                var earliestStartDate = GetEarliestStartDate(inProgressBackupJobs, inProgressRestoreJobs);
                if (earliestStartDate != null)
                {
                    Repository.SetLatestCompletionDate((DateTime)earliestStartDate);
                }
            }

            // Reached only after a run with no exception, in Playback mode too. A failed first run
            // leaves the flag set, so the next run widens its window again.
            _isFirstChunckCollection = false;
        }

        /// <summary>
        /// A null list or a blank contact makes this a no-op. Otherwise it overwrites the Contact
        /// of every client in place.
        /// </summary>
        private static void SetContact(IEnumerable<Selrifen.ManagedAPI.Client> clients, string contact)
        {
            if (string.IsNullOrWhiteSpace(contact) || clients == null)
                return;

            foreach (var client in clients)
                client.Contact = contact;
        }

        /// <summary>
        /// Keeps only clients that have at least one job with the same name, ignoring case. For
        /// example, a job named "HOST1" keeps client "host1". Clients with blank names are always
        /// dropped. Null or empty input returns the list itself or a new empty list.
        /// </summary>
        private static List<Selrifen.ManagedAPI.Client> FilterClientsWithReportedJobs(
            List<Selrifen.ManagedAPI.Client> clients,
            IEnumerable<Selrifen.ManagedAPI.BackupJob> backupJobs)
        {
            if (clients == null || !clients.Any())
                return clients ?? new List<Selrifen.ManagedAPI.Client>();

            var clientsWithJobs = new HashSet<string>(
                backupJobs.Where(b => !string.IsNullOrWhiteSpace(b.ClientName))
                         .Select(b => b.ClientName.ToLower()),
                StringComparer.OrdinalIgnoreCase);

            return clients.Where(c => !string.IsNullOrWhiteSpace(c.ClientName) &&
                                      clientsWithJobs.Contains(c.ClientName)).ToList();
        }

        /// <summary>
        /// Same matching as the BackupJob overload, applied to in-progress jobs.
        /// </summary>
        private static List<Selrifen.ManagedAPI.Client> FilterClientsWithReportedJobs(
            List<Selrifen.ManagedAPI.Client> clients,
            IEnumerable<Selrifen.ManagedAPI.InProgressBackupJob> backupJobs)
        {
            if (clients == null || !clients.Any())
                return clients ?? new List<Selrifen.ManagedAPI.Client>();

            var clientsWithJobs = new HashSet<string>(
                backupJobs.Where(b => !string.IsNullOrWhiteSpace(b.ClientName))
                         .Select(b => b.ClientName.ToLower()),
                StringComparer.OrdinalIgnoreCase);

            return clients.Where(c => !string.IsNullOrWhiteSpace(c.ClientName) &&
                                      clientsWithJobs.Contains(c.ClientName)).ToList();
        }

        /// <summary>
        /// A VM is kept when its VMName equals, ignoring case, the ClientName of some job. For
        /// example, VM "vm-a" is kept by a job whose ClientName is "VM-A". VMs with blank names are
        /// dropped.
        /// </summary>
        private static List<Selrifen.ManagedAPI.VMachine> FilterVMachinesWithReportedJobs(
            List<Selrifen.ManagedAPI.VMachine> vMachines,
            IEnumerable<Selrifen.ManagedAPI.BackupJob> backupJobs)
        {
            if (vMachines == null || !vMachines.Any())
                return vMachines ?? new List<Selrifen.ManagedAPI.VMachine>();

            var vmsWithJobs = new HashSet<string>(
                backupJobs.Where(b => !string.IsNullOrWhiteSpace(b.ClientName))
                         .Select(b => b.ClientName.ToLower()),
                StringComparer.OrdinalIgnoreCase);

            return vMachines.Where(v => !string.IsNullOrWhiteSpace(v.VMName) &&
                                        vmsWithJobs.Contains(v.VMName)).ToList();
        }

        /// <summary>
        /// Same VM-name matching, against in-progress jobs.
        /// </summary>
        private static List<Selrifen.ManagedAPI.VMachine> FilterVMachinesWithReportedInProgressJobs(
            List<Selrifen.ManagedAPI.VMachine> vMachines,
            IEnumerable<Selrifen.ManagedAPI.InProgressBackupJob> backupJobs)
        {
            if (vMachines == null || !vMachines.Any())
                return vMachines ?? new List<Selrifen.ManagedAPI.VMachine>();

            var vmsWithJobs = new HashSet<string>(
                backupJobs.Where(b => !string.IsNullOrWhiteSpace(b.ClientName))
                         .Select(b => b.ClientName.ToLower()),
                StringComparer.OrdinalIgnoreCase);

            return vMachines.Where(v => !string.IsNullOrWhiteSpace(v.VMName) &&
                                        vmsWithJobs.Contains(v.VMName)).ToList();
        }

        /// <summary>
        /// StartDateTime values are Selrifen date numbers, and 0 means none found. The result is
        /// null unless a start exists and is earlier than StartDate. For example, with StartDate at
        /// 10:00 and a running backup started at 08:00, this returns 08:00; if it started at 11:00,
        /// it returns null.
        /// </summary>
        private DateTime? GetEarliestStartDate(List<Selrifen.ManagedAPI.InProgressBackupJob> backupJobs, List<Selrifen.ManagedAPI.InProgressBackupJob> restoreJobs)
        {
            long earliestBackupStart = 0;
            if(backupJobs.Any())
            {
                // StartDateTime is read through Value, so every job must have a start set; a job
                // without one makes Value throw InvalidOperationException.
                earliestBackupStart = backupJobs.Min(bj => bj.StartDateTime.Value);
            }

            long earliestRestoreStart = 0;
            if (restoreJobs.Any())
            {
                earliestRestoreStart = restoreJobs.Min(rj => rj.StartDateTime.Value);
            }

            long earliestStart = 0;

            if (earliestBackupStart > 0)
            {
                earliestStart = earliestBackupStart;
            }

            // A positive restore start wins if no backup start was found, or if it is earlier. For
            // example, backup 500 and restore 300 give 300, while backup 0 and restore 300 also
            // give 300.
            if (earliestRestoreStart > 0 && (earliestStart == 0 || earliestRestoreStart < earliestStart))
            {
                earliestStart = earliestRestoreStart;
            }

            // StartDate is converted to the same date-number form before comparing, so the test is
            // on the numbers themselves.
            if (earliestStart == 0 || earliestStart >= StartDate.ToSelrifenDate())
            {
                return null;
            }

            return earliestStart.FromSelrifenDate();
        }

        /// <summary>
        /// Builds inventory records from cluster info, the first cluster partition and view boxes,
        /// then bulk-inserts raw inventories, derived records and one client per image record.
        /// Playback skips the credential check and the RequestManager, just as backup collection
        /// does.
        /// </summary>
        private void DoCollectMediaInventory()
        {
            RequestManager requestManager = null;

            if (CaptureMode != Capture.Playback)
            {
                CheckServerProperties();
                requestManager = new RequestManager(GetApiHostName(), UserName, Password, Domain, Authentication, ApiKey, SecurityProtocol);
            }

            var captureUtility = new MediaInventoryCaptureUtility(requestManager, this.Server);

            var clusterInfo = captureUtility.GetClusterInfoWithCapture("ClusterInfoTag");
            Selrifen.ManagedAPI.Logger.LogInfo("Cluster info fetched");
            // Pool records are derived from cluster info before SetServerVersion checks it.
            var mpInventoryRecords = MediaInventoryHelper.GetMediaPoolInventoryRecords(clusterInfo);
            SetServerVersion(clusterInfo);

            var clusterPartitions = captureUtility.GetClusterPartitionsWithCapture("ClusterPartitionsTag");
            // First() requires at least one partition; an empty list throws
            // InvalidOperationException and stops the run before any insert.
            ClusterPartition clusterPartition = clusterPartitions.First();
            Selrifen.ManagedAPI.Logger.LogInfo("Cluster partition data fetched");
            var mvInventoryRecords = MediaInventoryHelper.GetMediaVolumeInventoryRecords(clusterInfo, clusterPartition, this.Server);

            var viewBoxes = captureUtility.GetViewBoxesWithCapture("ViewBoxesTag");
            Selrifen.ManagedAPI.Logger.LogInfo(string.Format("{0} view boxes fetched", viewBoxes.Count));
            // clusterInfo.Name is passed along with Server to build the image records.
            var mImgInventoryRecords = MediaInventoryHelper.GetMediaImageInventoryRecords(viewBoxes, this.Server, clusterInfo.Name);

            var additionalClients = new List<Selrifen.ManagedAPI.Client>();
            // Each image record adds a client with the same ClientName, tagged "_subpool_", so
            // names repeated across records produce repeated clients.
            additionalClients.AddRange(mImgInventoryRecords.Select(mir => new Selrifen.ManagedAPI.Client() { ClientName = mir.ClientName, Tag = "_subpool_" }));

            // Each raw inventory, fetched and captured under its own tag, is inserted just before
            // the records derived for that table. The clients are inserted just before the image
            // records they came from.
            Repository.MediaPoolInventory.BulkInsert(captureUtility.GetMediaPoolInventoryWithCapture("MediaPoolInventoryTag"));
            Repository.MediaPoolInventoryRecord.BulkInsert(mpInventoryRecords);
            Repository.MediaVolumeInventory.BulkInsert(captureUtility.GetMediaVolumeInventoryWithCapture("MediaVolumeInventoryTag"));
            Repository.MediaVolumeInventoryRecord.BulkInsert(mvInventoryRecords);
            Repository.MediaImageInventory.BulkInsert(captureUtility.GetMediaImageInventoryWithCapture("MediaImageInventoryTag"));
            Repository.Client.BulkInsert(additionalClients);
            Repository.MediaImageInventoryRecord.BulkInsert(mImgInventoryRecords);
        }

        /// <summary>
        /// Flattens nested aggregates, then walks each inner exception's InnerException chain and
        /// writes one line for every non-empty message. For example, one inner HttpRequestException
        /// that wraps a SocketException yields two lines.
        /// </summary>
        private string GetAggregateExceptionMessage(AggregateException aggEx)
        {
            StringBuilder sb = new StringBuilder();

            foreach (var ex in aggEx.Flatten().InnerExceptions)
            {
                var lEx = ex;

                do
                {
                    if (!String.IsNullOrEmpty(lEx.Message))
                    {
                        sb.AppendLine(lEx.Message);
                    }

                    lEx = lEx.InnerException;
                } while (lEx != null);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Static, so all Plugin instances in the process share it. It is cleared at the end of the
        /// first completed DoCollectBackupLog.
        /// </summary>
        private static bool _isFirstChunckCollection = true;

        /// <summary>
        /// Must run before any capture utility is used. Capture and Playback map to "capture" and
        /// "playback", and None or any other value maps to an empty flag.
        /// </summary>
        private void InitializeCaptureUtil()
        {
            string runMode;

            switch (CaptureMode)
            {
                case Capture.Capture:
                    runMode = "capture";
                    Selrifen.ManagedAPI.Logger.LogDomInfo("Plugin is running in 'capture' mode");
                    break;

                case Capture.Playback:
                    runMode = "playback";
                    Selrifen.ManagedAPI.Logger.LogDomInfo("Plugin is running in 'playback' mode");
                    break;

                case Capture.None:
                default:
                    runMode = "";
                    break;
            }

            CaptureUtil.SetPluginVersion("Cohesity", Selrifen.Branded.BuildId);
            CaptureUtil.SetCaptureDirectory(CapturePathActual);
            CaptureUtil.SetCaptureFlag(runMode);
            // Turns on grouping of capture writes into transactions for this run.
            CaptureUtil.Get().GroupWritesInTransactions(true);
        }

        /// <summary>
        /// Only UserName and Password are checked, and both are required even when Authentication
        /// is ApiKey.
        /// </summary>
        private void CheckServerProperties()
        {
            if (String.IsNullOrEmpty(UserName))
            {
                throw new Selrifen.ManagedAPI.CollectBackupException("'User Name' server property is empty");
            }

            if (String.IsNullOrEmpty(Password))
            {
                throw new Selrifen.ManagedAPI.CollectBackupException("'Password' server property is empty");
            }
        }

        /// <summary>
        /// The parsed version is stored through Repository.SetServerVersion.
        /// </summary>
        private void SetServerVersion(ClusterInfo clusterInfo)
        {
            if (clusterInfo == null || String.IsNullOrEmpty(clusterInfo.ClusterSoftwareVersion))
                throw new ApplicationException("Could not get Server Version info");

            string version = ParseClusterSoftwareVersion(clusterInfo.ClusterSoftwareVersion);

            Repository.SetServerVersion(version);
        }

        /// <summary>
        /// Tries the three-part pattern first and then the two-part one, returning the first
        /// "version" group found. For example, "6.5.1d_release" gives "6.5.1d", and "6.5_build"
        /// gives "6.5". Each numbered part is a single digit. Because \w also matches underscore,
        /// "6.5.1d_release_x" gives "6.5.1d_release".
        /// </summary>
        private static string ParseClusterSoftwareVersion(string clusterSoftwareVersion)
        {
            Logger.LogInfo($"Parsing Server Version string: {clusterSoftwareVersion}");

            const string fullVersionPattern = @"(?<" + "version" + @">\d\.\d\.\d[\w]*)_";
            const string shortVersionPattern = @"(?<" + "version" + @">\d\.\d[\w]*)_";
            string[] versionPatterns = { fullVersionPattern, shortVersionPattern };

            foreach (string versionPattern in versionPatterns)
            {
                var regEx = new Regex(versionPattern);
                var match = regEx.Match(clusterSoftwareVersion);

                if (match != null && match.Success && match.Groups != null)
                {
                    return match.Groups["version"].Value;
                }
            }

            // If neither pattern matches, the raw string is logged as a warning and returned
            // unchanged as the version.
            Logger.LogDomWarn($"Could not parse version string: {clusterSoftwareVersion}");

            return clusterSoftwareVersion;
        }

    }// plugin
}// namespace
