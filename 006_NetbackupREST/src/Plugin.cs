/*
 * Collects data from a NetBackup primary server over its REST API and submits it to the Selrifen
 * repository: completed and in-progress backup jobs, VM and client records, media inventory,
 * policy configuration and audit-based system events. Each public Collect method first configures
 * CaptureUtil with InitializeCaptureUtil. It then calls a matching Do method that, outside
 * playback, checks credentials and builds a RequestManager from the plugin properties. Every Do
 * method fetches hosts first and derives the server version from them with GetServerVersion.
 * Outside playback, the capture utility then picks its API version from that before any other
 * request. Mapping to repository records is left to BackupJobHelper and NetbackupToSelrifen, and
 * the results are bulk inserted.
 */
#region Usings

using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Netbackup.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

#endregion

namespace NetbackupREST
{
    /// <summary>
    /// Registers the class as the Netbackup plugin; the revision descriptor text and NoFactory flag
    /// are passed to PluginAttribute as they stand.
    /// </summary>
    [PluginAttribute(
        "Netbackup",
        "1.0",
        "Netbackup",
        @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>",
        NoFactory = true)]
    public class Plugin : SelrifenPlugin, IBackupCollector, IInProgressJobsCollector, ITestConnection, IMediaInventoryCollector, IPolicyCollector, ISystemEventsCollector
    {
        #region Enums
        /// <summary>
        /// Chooses whether short and long client names are merged; the value goes to both mappers,
        /// and any value other than No makes GetServerVersion log a warning.
        /// </summary>
        public enum ConsolidateClientsName
        {
            [StringValue("No")]
            No = 0,
            [StringValue("Default")]
            Default = 1,
            [StringValue("Pattern")]
            Pattern = 2
        }

        /// <summary>
        /// Yes/No choice that is turned into a bool, Yes meaning true, before it reaches the
        /// mappers.
        /// </summary>
        public enum EnumYesNo
        {
            [StringValue("No")]
            No = 0,
            [StringValue("Yes")]
            Yes = 1
        }

        /// <summary>
        /// Chooses where VM names come from; only DisplayName makes CollectVMDisplayName fill the
        /// client-to-display-name mapping.
        /// </summary>
        public enum VMNameSource
        {
            [StringValue("Client Name")]
            ClientName = 0,
            [StringValue("Display Name")]
            DisplayName = 1
        }

        /// <summary>
        /// REST API version choice; V3 has value 0, so it is what an unset property holds, and
        /// GetRestApiVersion turns each member into the string passed to RequestManager.
        /// </summary>
        public enum NBUAPIVersion
        {
            [StringValue("3.0 (Default)")]
            V3 = 0,
            [StringValue("1.0")]
            V1 = 1,
            [StringValue("2.0")]
            V2 = 2
        }
        #endregion

        #region SourceInformationProperties

        [PluginProperty(Description = "Domain Type")]
        public string DomainType { get; set; }

        [PluginProperty(Description = "Domain Name")]
        public string DomainName { get; set; }

        [PluginProperty(Description = "User name")]
        public string UserName { get; set; }

        [PluginProperty(Description = "Password", IsPassword = true)]
        public string Password { get; set; }

        /// <summary>
        /// When ApiKey is non-empty, CheckServerProperties skips the user name and password checks.
        /// </summary>
        [PluginProperty(Description = "API Key", IsPassword = true)]
        public string ApiKey { get; set; }

        /// <summary>
        /// Kept as a string and handed unchanged to RequestManager, as are the two retry settings
        /// below.
        /// </summary>
        [PluginProperty(Description = "Port", Default = "1556")]
        public string RestApiPort { get; set; }

        [PluginProperty(Description = "API Retry wait time (seconds)", Default = "1")]
        public string RestApiRetryWaitTime { get; set; }

        [PluginProperty(Description = "API Max Retries", Default = "3")]
        public string RestApiMaxRetries { get; set; }

        [PluginProperty(Description = "Api Version", Default = NBUAPIVersion.V3)]
        public NBUAPIVersion RestApiVersion { get; set; }

        /// <summary>
        /// Selects capture, playback or neither; InitializeCaptureUtil turns it into the
        /// CaptureUtil mode, and Playback also makes each Do method skip credential checks and
        /// build no RequestManager.
        /// </summary>
        [PluginProperty(Description = "Capture Mode", Default = Capture.None, IsHidden = true)]
        public Capture capture { get; set; }

        /// <summary>
        /// Page size passed to BackupCaptureUtility for job collection and to NetbackupRestService
        /// in TestConnection; the media and system event utilities are built without it.
        /// </summary>
        [PluginProperty(Description = "Jobs Page Size", Default = 10L)]
        public Int64 JobsPageSize { get; set; }

        [PluginProperty(Description = "Consolidate short and long clients names", Default = ConsolidateClientsName.No)]
        public ConsolidateClientsName ConsolidateShortClientsName { get; set; }

        /// <summary>
        /// Shown only when consolidation is set to Pattern, and passed to the mappers as it stands.
        /// </summary>
        [PluginProperty(Description = "Criteria to consolidate names clients", VisibleIfEqualToValue = new object[] { ConsolidateClientsName.Pattern })]
        public string CriteriaToConsolidateClientNames { get; set; }

        [PluginProperty(Description = "Keep Log clients consolidated", Default = EnumYesNo.No)]
        public EnumYesNo KeepLogClientsConsolidated { get; set; }

        [PluginProperty(Description = "VM Name Source", Default = VMNameSource.ClientName)]
        public VMNameSource VmNameSource { get; set; }

        /// <summary>
        /// When Yes, DoCollectBackupLog requests VMware image data for each qualifying VM job;
        /// otherwise every VM gets a placeholder entry built from the job alone.
        /// </summary>
        [PluginProperty(Description = "Collect VM image details", Default = YesNoSelection.Yes)]
        public YesNoSelection CollectVMImageDetails { get; set; }
        #endregion

        /// <summary>
        /// Working directory of the repository, used as the CaptureUtil directory; Repository must
        /// be a SelrifenDataContext or the cast throws.
        /// </summary>
        private string CapturePathActual => ((SelrifenDataContext)Repository).WorkingDir;

        /// <summary>
        /// Entry point for completed-job collection; InitializeCaptureUtil runs before
        /// DoCollectBackupLog so that capture or playback uses the right directory and mode.
        /// </summary>
        public void CollectBackupLog()
        {
            Logger.LogInfo("CollectBackupLog managed plugin entry point...");
            InitializeCaptureUtil();
            try
            {
                DoCollectBackupLog(CollectionType.BackupLog);
            }
            catch (NoMoreRecordsToPlaybackException)
            {
                // In playback, running out of recorded responses ends the run normally instead of
                // failing it.
                Logger.LogInfo("Exiting CollectBackupLog() - Playback Finished");
                return;
            }
            catch (Exception ex)
            {
                // Builds a readable message, unrolling AggregateException chains, and then
                // rethrows the original exception with its stack intact.
                string exMsg = $"Error found while collecting backup data. Please review log for detail.{Environment.NewLine}Error: {(ex is AggregateException ? GetAggregateExceptionMessage(ex as AggregateException) : ex.Message)}";

                throw;
            }
        }

        /// <summary>
        /// Get Api version which need to passed to all redi services
        /// </summary>
        /// <returns></returns>
        private string GetRestApiVersion()
        {
            // Maps the setting to the version string passed to every RequestManager; an undefined
            // enum value also falls back to "3.0".
            switch (this.RestApiVersion)
            {
                case NBUAPIVersion.V3:
                    return "3.0";
                case NBUAPIVersion.V1:
                    return "1.0";
                case NBUAPIVersion.V2:
                    return "2.0";
                default:
                    return "3.0";
            }
        }

        /// <summary>
        /// Records a client-name to display-name entry for VMware and Hypervisor jobs when
        /// VmNameSource is DisplayName. DoCollectBackupLog calls it for each job before looking up
        /// names for that job's VM image data, so the current job's entry is already present.
        /// </summary>
        private void CollectVMDisplayName(BackupData job, Dictionary<string, string> vmDisplayNameMapping)
        {
            if (this.VmNameSource != VMNameSource.DisplayName || job?.Attributes == null)
                return;

            // The policy type match ignores case, so "vmware" and "HYPERVISOR" also qualify.
            if (!"VMWARE".Equals(job.Attributes.PolicyType, StringComparison.InvariantCultureIgnoreCase) &&
                !"Hypervisor".Equals(job.Attributes.PolicyType, StringComparison.InvariantCultureIgnoreCase))
            {
                return;
            }

            string displayName = null;
            // WorkloadDisplayName wins over AssetDisplayableName; if both are empty, no entry is
            // made.
            if (!string.IsNullOrEmpty(job.Attributes.WorkloadDisplayName))
            {
                displayName = job.Attributes.WorkloadDisplayName;
            }
            else if (!string.IsNullOrEmpty(job.Attributes.AssetDisplayableName))
            {
                displayName = job.Attributes.AssetDisplayableName;
            }

            if (!string.IsNullOrEmpty(displayName) && !string.IsNullOrEmpty(job.Attributes.ClientName))
            {
                // Keyed by client name, so a later job for the same client replaces the earlier
                // display name.
                vmDisplayNameMapping[job.Attributes.ClientName] = displayName;
            }
        }

        /// <summary>
        /// Shared body for completed and in-progress job collection; backupUpdate decides whether
        /// try logs and image data are fetched, which job list is built and whether the latest
        /// completion date is set. Hosts are read first because their server version selects the
        /// API version used by every later request.
        /// </summary>
        public void DoCollectBackupLog(CollectionType backupUpdate)
        {
            // Memory is logged before fetching, after the fetch loop and after submission,
            // bracketing each phase.
            ReportMemoryUsage();

            RequestManager requestManager = null;
            // In playback no connection is made, so credentials are not checked and the utility
            // receives a null RequestManager.
            if (capture != Capture.Playback)
            {
                CheckServerProperties();
                requestManager = new RequestManager(base.Server, DomainType,
                    DomainName, UserName, Password, ApiKey, this.RestApiPort, this.RestApiRetryWaitTime, this.RestApiMaxRetries, this.GetRestApiVersion());
            }
            var captureUtility = new BackupCaptureUtility(backupUpdate, requestManager, this.JobsPageSize);

            var hostDataList = captureUtility.GetHostsWithCapture("HostsTag");
            Logger.LogInfo($"{hostDataList.Count} Hosts (Netbackup Clients) fetched");
            // GetServerVersion returns an empty string when no primary server can be found or
            // parsed; that value is still stored and passed on.
            var serverVersion = GetServerVersion(hostDataList);
            Repository.SetServerVersion(serverVersion);

            // Set the API version based on server version if not in playback mode
            if (capture != Capture.Playback)
            {
                // Runs before the remaining requests so that they use the API version matching the
                // server.
                captureUtility.SetApiVersionBasedOnServerVersion(serverVersion);
            }

            var retentionLevels = captureUtility.GetRetentionLevelsWithCapture("RetentionLevelsTag");
            Logger.LogInfo($"{retentionLevels?.Count} Retention Levels fetched");

            var storageUnits = captureUtility.GetStorageUnitsWithCapture("StorageUnitDataTag");
            Logger.LogInfo($"{storageUnits?.Count} Storage Units fetched");

            // Only the SLP names are kept.
            var storageLifeCyclePolicies = captureUtility.GetSlps("SlpDataTag").Select(it => it.Attributes.SlpName).ToList();
            Logger.LogInfo($"{storageLifeCyclePolicies.Count} Storage Lifecycle Policies fetched");
            // A fixed extra name is appended after the count is logged, so three fetched SLPs give
            // a list of four for BackupJobHelper.
            storageLifeCyclePolicies.Add("Multiple_Lifecycle");

            // Jobs are limited to the collection window given by StartDate and EndDate.
            var backupJobDetails = captureUtility.GetBackupDataWithCapture("BackupJobsTag", base.StartDate, base.EndDate);
            Logger.LogInfo($"{backupJobDetails?.Count} Backup Jobs raw data fetched");
            Logger.LogInfo($"Fetching file list, try logs and image data...");

            // Fetched once before the loop and used only when building VM clients after it.
            var vmPolicyClients = captureUtility.GetUniquePolicyClients("UniquePolicyClientsDataTag");
            // Keyed by VM client name; filled in the loop and turned into VMachine and client
            // records afterwards.
            var vmImageDetails = new Dictionary<string, VMImageData>();
            var vmDisplayNameMapping = new Dictionary<string, string>();

            foreach (var bdJob in backupJobDetails)
            {
                var filelistData = captureUtility.GetFileListDataWithCapture("FileListsTag", bdJob.Id);
                // A missing response, attributes object or list leaves the job with an empty file
                // list rather than null.
                bdJob.FileList = filelistData != null && filelistData.Attributes != null && filelistData.Attributes.FileList != null ? filelistData.Attributes.FileList : new List<string>();

                CollectVMDisplayName(bdJob, vmDisplayNameMapping);

                if (backupUpdate == CollectionType.BackupLog)
                {
                    try
                    {
                        // The V9 try-log request is tried first; a null response is turned into an
                        // exception so it takes the same fallback path as a failed request.
                        var tryLogsResponse = captureUtility.GetTryLogsDataWithCaptureV9("TryLogsTag", bdJob.Id);
                        if (tryLogsResponse == null)
                        {
                            throw new Exception();
                        }
                        bdJob.Log = tryLogsResponse.SelectMany(di => di.Attributes.TryLogEntries.Select(tle => tle.Message)).ToList();
                    }
                    catch (Exception e)
                    {
                        try
                        {
                            // Fallback to the V8 response shape, where a null response or log
                            // becomes an empty list. If this also fails, the job gets an empty log
                            // and a warning, so one job cannot stop the collection.
                            var v8 = captureUtility.GetTryLogsDataWithCaptureV8("TryLogsTag", bdJob.Id);
                            bdJob.Log = v8?.Attributes?.Log ?? new List<string>();
                        }
                        catch (Exception e1)
                        {
                            bdJob.Log = new List<string>();
                            Logger.LogWarn($"Cound not parse job try logs response for job Id {bdJob.Id}");
                        }
                    }

                    // Image data is looked up by the job's backup id and fetched only for
                    // completed-job collection.
                    bdJob.Image = captureUtility.GetImageDataWithCapture("ImageDataTag", bdJob.Attributes?.BackupId);
                }
                else
                {
                    // In-progress jobs get an empty log and an empty ImageData instead of further
                    // requests.
                    bdJob.Log = new List<string>();
                    bdJob.Image = new ImageData();
                }

                // VMWARE jobs always continue to the VM step; Hypervisor jobs continue only while
                // their client has no entry yet; every other policy type stops here.
                if (!"VMWARE".Equals(bdJob.Attributes?.PolicyType, StringComparison.InvariantCultureIgnoreCase))
                {
                    if (!"Hypervisor".Equals(bdJob.Attributes?.PolicyType, StringComparison.InvariantCultureIgnoreCase))
                    {
                        continue;
                    }

                    if (vmImageDetails.ContainsKey(bdJob.Attributes?.ClientName))
                    {
                        continue;
                    }
                }

                // issueGettingDetails becomes true exactly when a VMware image request is made,
                // that is when CollectVMImageDetails is Yes.
                bool issueGettingDetails = false;
                VMImageData vMImageData = null;

                if (CollectVMImageDetails == YesNoSelection.Yes)
                {
                    vMImageData = captureUtility.GetWMwareImageDataWithCapture("VMWareImageDataTag", bdJob.Attributes?.BackupId);
                    issueGettingDetails = true;
                }

                // Fetched data is kept only if it is non-empty and its client equals the job's
                // client, ignoring case. On a mismatch, an error is logged and no entry is stored
                // for this job.
                if (issueGettingDetails && vMImageData != null && !vMImageData.IsEmpty())
                {
                    if (bdJob.Attributes != null &&
                        bdJob.Attributes.ClientName != null &&
                        vMImageData.Attributes != null &&
                        vMImageData.Attributes.Client != null &&
                        bdJob.Attributes.ClientName.Equals(vMImageData.Attributes.Client,
                            StringComparison.InvariantCultureIgnoreCase))
                    {
                        // An empty display name leaves the fetched DisplayName untouched.
                        string displayName = BackupJobHelper.GetVMDisplayName(bdJob.Attributes.ClientName, vmDisplayNameMapping);
                        if (!string.IsNullOrEmpty(displayName))
                        {
                            vMImageData.Attributes.DisplayName = displayName;
                        }
                        // Keyed by the image's client, so a later job for the same client replaces
                        // this entry.
                        vmImageDetails[vMImageData.Attributes.Client] = vMImageData;
                    }
                    else
                    {
                        Logger.LogError("Job client name '" + bdJob.Attributes?.ClientName +
                                        "' and appropriate VMwareImage client name are different'" + vMImageData.Attributes?.Client +
                                        "'");
                    }
                }
                else
                {
                    // Placeholder used when details were not requested or came back null or empty;
                    // it carries only the client and the mapped display name.
                    vMImageData = new VMImageData()
                    {
                        Attributes = new VMImageAttributes()
                        {
                            Client = bdJob.Attributes?.ClientName,
                            instanceUUID = String.Empty, // give default value so that avoid null input constraint exception
                            DisplayName = BackupJobHelper.GetVMDisplayName(bdJob.Attributes?.ClientName, vmDisplayNameMapping)
                        }
                    };

                    vmImageDetails[vMImageData.Attributes.Client] = vMImageData;
                }
            }

            ReportMemoryUsage();

            // KeepLogClientsConsolidated becomes a bool here, and the SLP list passed in includes
            // the appended fixed name.
            var selrifenHelper = new BackupJobHelper(retentionLevels, storageUnits, ConsolidateShortClientsName, CriteriaToConsolidateClientNames,
                KeepLogClientsConsolidated == EnumYesNo.Yes, VmNameSource, storageLifeCyclePolicies, this.TimeZone);

            Logger.LogInfo("Converting raw backup job data to Selrifen Backup Jobs");
            List<BackupJob> bjList = new List<BackupJob>();
            List<InProgressBackupJob> inProgressBjList = new List<InProgressBackupJob>();
            // Only one of the two lists is filled; the other stays empty, so its Any() check below
            // skips submission.
            if (backupUpdate == CollectionType.BackupLog)
            {
                bjList = selrifenHelper.GetBackupJobs(backupJobDetails);
            }
            else
            {
                inProgressBjList = selrifenHelper.GetInProgressBackupJobs(backupJobDetails);
            }

            Logger.LogInfo("Submitting VMs to repository...");
            // VMs are inserted before clients; both use the display-name mapping, which stays
            // empty unless VmNameSource is DisplayName.
            Repository.VMachine.BulkInsert(selrifenHelper.GetVMachines(vmImageDetails, vmDisplayNameMapping));

            var vmClients = selrifenHelper.GetVMachineClients(vmImageDetails, vmPolicyClients, vmDisplayNameMapping);
            var nbuClients = selrifenHelper.GetNbuClients(hostDataList);

            // Runs on both lists before either is inserted, so whatever it changes in them is what
            // reaches the repository.
            selrifenHelper.MergeClients(nbuClients, vmClients);

            Logger.LogInfo("Submitting NBU clients to repository...");
            Repository.Client.BulkInsert(nbuClients);

            Logger.LogInfo("Submitting VM clients to repository...");
            Repository.Client.BulkInsert(vmClients);

            if (bjList.Any())
            {
                Logger.LogInfo("Submitting backup jobs to repository...");
                Repository.SubmitBackupJobs(bjList);
            }

            if (inProgressBjList.Any())
            {
                Logger.LogInfo("Submitting in progress backup jobs to repository...");
                Repository.SubmitInProgressBackupJobs(inProgressBjList);
            }

            ReportMemoryUsage();

            // Dropping these references lets the forced collection in MemoryCleanUp reclaim the
            // job data.
            backupJobDetails = null;
            bjList = null;
            inProgressBjList = null;
            selrifenHelper = null;

            MemoryCleanUp();

            // The latest completion date is set only for completed-job collection, and only after
            // all of its data has been submitted.
            if (backupUpdate == CollectionType.BackupLog)
            {
                Logger.LogInfo("Setting LCD...");
                Repository.SetComputedLatestCompletionDate(base.StartDate, base.EndDate);
            }
        }

        /// <summary>
        /// Entry point for in-progress jobs. It follows the same flow as CollectBackupLog but
        /// passes CollectionType.InProgressJobs, so no try logs or images are fetched and only
        /// in-progress jobs are submitted. Its log lines reuse the CollectBackupLog wording.
        /// </summary>
        public void CollectInProgressJobs()
        {
            Logger.LogInfo("CollectBackupLog managed plugin entry point...");
            InitializeCaptureUtil();
            try
            {
                DoCollectBackupLog(CollectionType.InProgressJobs);
            }
            catch (NoMoreRecordsToPlaybackException)
            {
                Logger.LogInfo("Exiting CollectBackupLog() - Playback Finished");
                return;
            }
            catch (Exception ex)
            {
                string exMsg = $"Error found while collecting backup data. Please review log for detail.{Environment.NewLine}Error: {(ex is AggregateException ? GetAggregateExceptionMessage(ex as AggregateException) : ex.Message)}";

                throw;
            }
        }

        /// <summary>
        /// Entry point for media inventory; unlike the job entry points, it has no
        /// playback-finished handler, so every exception propagates.
        /// </summary>
        public void CollectMediaInventory()
        {
            Logger.LogInfo("Netbackup: Collecting Media Inventory managed plugin entry point...");
            InitializeCaptureUtil();
            try
            {
                DoCollectMediaInventory();
            }
            catch (Exception ex)
            {
                string exMsg = $"Error found while collecting media inventory. Please review log for detail.{Environment.NewLine}Error: {(ex is AggregateException ? GetAggregateExceptionMessage(ex as AggregateException) : ex.Message)}";

                throw;
            }
        }

        /// <summary>
        /// Fetches hosts, storage units, media pools and image data, maps them with
        /// NetbackupToSelrifen and bulk inserts six inventory tables.
        /// </summary>
        public void DoCollectMediaInventory()
        {
            RequestManager requestManager = null;
            if (capture != Capture.Playback)
            {
                CheckServerProperties();
                requestManager = new RequestManager(base.Server, DomainType,
                    DomainName, UserName, Password, ApiKey, this.RestApiPort, this.RestApiRetryWaitTime, this.RestApiMaxRetries, this.GetRestApiVersion());
            }

            // Built without a page size, unlike the utility for job collection.
            var captureUtility = new BackupCaptureUtility(CollectionType.MediaInventory, requestManager);

            var hostDataList = captureUtility.GetHostsWithCapture("HostsTag");
            Logger.LogInfo($"{hostDataList.Count} Hosts (Netbackup Clients) fetched");
            var serverVersion = GetServerVersion(hostDataList);
            Repository.SetServerVersion(serverVersion);

            // Set the API version based on server version if not in playback mode
            if (capture != Capture.Playback)
            {
                captureUtility.SetApiVersionBasedOnServerVersion(serverVersion);
            }

            var storageUnits = captureUtility.GetStorageUnitsWithCapture("StorageUnitDataTag");
            Logger.LogInfo($"{storageUnits.Count} Storage Units fetched");

            var mediaPools = captureUtility.GetMediaPoolInventoryWithCapture("StorageUnitDataTag");
            Logger.LogInfo($"{mediaPools.Count} Disk Volume Units fetched");

            // Mapping and insertion happen only when storage units were returned.
            if (storageUnits != null)
            {
                var helper = new NetbackupToSelrifen(base.Server, storageUnits, ConsolidateShortClientsName, CriteriaToConsolidateClientNames,
                    KeepLogClientsConsolidated == EnumYesNo.Yes, VmNameSource);

                var mediaPoolInventories = new List<Selrifen.ManagedAPI.MediaPoolInventory>();
                mediaPoolInventories = helper.GetMediaPoolInventory();

                var mediaPoolInventoryRecords = helper.MapMediaPoolInventoryRecords(mediaPools);
                // Volume records are built before image records because
                // MapMediaImageInventoryRecords takes them as input.
                var mediaVolumeInventoryRecords = helper.MapMediaVolumeInventoryRecords(mediaPools);

                var mediaImageInventories = helper.GetMediaImageInventory();
                List<ImageData> imageData = captureUtility.GetListImageDataWithCapture("ImageInventoryTag");
                var mediaImageInventoryRecords = helper.MapMediaImageInventoryRecords(imageData, mediaVolumeInventoryRecords);
                // Inserts go in this order: pools, pool records, volumes, volume records, images,
                // image records.
                Repository.MediaPoolInventory.BulkInsert(mediaPoolInventories);
                Repository.MediaPoolInventoryRecord.BulkInsert(mediaPoolInventoryRecords);
                Repository.MediaVolumeInventory.BulkInsert(helper.GetMediaVolumeInventory());
                Repository.MediaVolumeInventoryRecord.BulkInsert(mediaVolumeInventoryRecords);
                Repository.MediaImageInventory.BulkInsert(mediaImageInventories);
                Repository.MediaImageInventoryRecord.BulkInsert(mediaImageInventoryRecords);

            }
        }

        /// <summary>
        /// Entry point for policy collection; every exception propagates after a message is built.
        /// </summary>
        public void CollectPolicy()
        {
            Logger.LogInfo("Netbackup: Collecting Policy managed plugin entry point...");
            InitializeCaptureUtil();
            try
            {
                DoCollectPolicy();
            }
            catch (Exception ex)
            {
                string exMsg = $"Error found while collecting media inventory. Please review log for detail.{Environment.NewLine}Error: {(ex is AggregateException ? GetAggregateExceptionMessage(ex as AggregateException) : ex.Message)}";

                throw;
            }
        }

        /// <summary>
        /// Builds the NetBackup policy tables. Hosts give the server version; then retention
        /// levels, storage units, policies, per-policy details and SLPs are fetched and mapped into
        /// eight repository tables.
        /// </summary>
        private void DoCollectPolicy()
        {
            RequestManager requestManager = null;
            if (capture != Capture.Playback)
            {
                CheckServerProperties();
                requestManager = new RequestManager(base.Server, DomainType,
                    DomainName, UserName, Password, ApiKey, this.RestApiPort, this.RestApiRetryWaitTime, this.RestApiMaxRetries, this.GetRestApiVersion());
            }

            // PolicyCaptureUtility is built from the RequestManager alone, with no collection type
            // or page size.
            var captureUtility = new PolicyCaptureUtility(requestManager);

            // This mapper is built without server or storage units; those reach the individual Map
            // calls instead.
            var helper = new NetbackupToSelrifen(ConsolidateShortClientsName, CriteriaToConsolidateClientNames,
                KeepLogClientsConsolidated == EnumYesNo.Yes, VmNameSource);

            var hostDataList = captureUtility.GetHostsWithCapture("HostsTag");
            Logger.LogInfo($"{hostDataList.Count} Hosts (Netbackup Clients) fetched");
            var serverVersion = GetServerVersion(hostDataList);
            Repository.SetServerVersion(serverVersion);

            // Set the API version based on server version if not in playback mode
            if (capture != Capture.Playback)
            {
                captureUtility.SetApiVersionBasedOnServerVersion(serverVersion);
            }

            var retentionLevels = captureUtility.GetRetentionLevels("RetentionLevelsTag");
            Logger.LogInfo($"{retentionLevels.Count} Retention Levels fetched");

            var storageUnits = captureUtility.GetStorageUnits("StorageUnitDataTag");
            Logger.LogInfo($"{storageUnits.Count} Storage Units fetched");

            var policies = captureUtility.GetPolicies("PolicyDataTag");
            // Policy ids serve as the names for the per-policy detail requests.
            var policyNames = policies.Select(p => p.Id).ToList();
            Logger.LogInfo($"{policies.Count} Policies fetched");

            // get single Policy details for each policy
            var singlePolicyDetails = GetSinglePolicyData(captureUtility, policyNames);
            Logger.LogInfo($"{singlePolicyDetails.Count} Single Policies fetched");

            var slps = captureUtility.GetSlps("SlpDataTag");
            Logger.LogInfo($"{slps.Count} Storage Lifecycle Policies fetched");

            // Clients and schedules of all policies are flattened into single lists;
            // GetSinglePolicyData has already stamped each with its policy name, so the link
            // survives the flattening.
            var policyClients = singlePolicyDetails.SelectMany(spd => spd.Attributes.Policy.Clients).ToList();
            Logger.LogInfo($"{policyClients.Count} Policy Clients found");

            var policySchedules = singlePolicyDetails.SelectMany(spd => spd.Attributes.Policy.Schedules).ToList();
            Logger.LogInfo($"{policySchedules.Count} Policy Schedules found");

            var nbuPolicyConfig = helper.MapNbuPolicyConFig(serverVersion);
            var nbuPolicyRetentions = helper.MapNbuRetentionLevels(retentionLevels);
            var nbuPolicyStorageUnits = helper.MapNbuPolicyStorageUnits(storageUnits);
            var nbuPolicyInformation = helper.MapNbuPolicyInfo(policies, singlePolicyDetails);
            var nbuPolicyClients = helper.MapNbuPolicyClients(policyClients);
            var nbuPolicySchedules = helper.MapNbuPolicySchedules(policySchedules);
            // Schedule windows are derived from the same schedule list as the schedules.
            var nbuPolicyScheduleWindows = helper.MapNbuPolicyScheduleWindows(policySchedules);
            var nbuPolicyStorageLifeCycles = helper.MapNbuPolicyStorageLifeCycle(slps, retentionLevels);
            Repository.SetServerVersion(serverVersion);
            // The single config record is wrapped in a one-element list to fit the BulkInsert
            // call.
            Repository.NBUPolicyConFig.BulkInsert(new List<NBUPolicyConFig> { nbuPolicyConfig });
            Repository.NBUPolicyRetention.BulkInsert(nbuPolicyRetentions);
            Repository.NBUPolicyStorageUnit.BulkInsert(nbuPolicyStorageUnits);
            Repository.NBUPolicyInfo.BulkInsert(nbuPolicyInformation);
            Repository.NBUPolicyClient.BulkInsert(nbuPolicyClients);
            Repository.NBUPolicySchedule.BulkInsert(nbuPolicySchedules);
            Repository.NBUPolicyScheduleWindow.BulkInsert(nbuPolicyScheduleWindows);
            Repository.NBUPolicyStorageLifeCycle.BulkInsert(nbuPolicyStorageLifeCycles);
        }

        /// <summary>
        /// Requests full details for each policy name, skips names with no response, and writes the
        /// name into each of the policy's clients and schedules. Example: for names P1 and P2,
        /// where P2 returns null, the result holds one entry whose clients and schedules all have
        /// PolicyName P1.
        /// </summary>
        private static List<SinglePolicyData> GetSinglePolicyData(PolicyCaptureUtility captureUtility, List<string> policyNames)
        {
            var singlePolicyData = new List<SinglePolicyData>();

            foreach (var policyName in policyNames)
            {
                var spData = captureUtility.GetSinglePolicy("SinglePolicyDataTag", policyName);
                if (spData != null)
                {
                    spData.Attributes?.Policy?.Clients.ForEach(c => c.PolicyName = policyName);
                    spData.Attributes?.Policy?.Schedules.ForEach(c => c.PolicyName = policyName);
                    singlePolicyData.Add(spData);
                }
            }

            return singlePolicyData;
        }

        /// <summary>
        /// Entry point for system events; every exception propagates after a message is built.
        /// </summary>
        public void CollectSystemEvents()
        {
            Logger.LogInfo("CollectSystemEvents managed plugin entry point...");
            InitializeCaptureUtil();
            try
            {
                DoCollectSystemEvents();
            }
            catch (Exception ex)
            {
                string exMsg = $"Error found while collecting system events data. Please review log for detail.{Environment.NewLine}Error: {(ex is AggregateException ? GetAggregateExceptionMessage(ex as AggregateException) : ex.Message)}";

                throw;
            }
        }

        /// <summary>
        /// Reads audit records for the StartDate to EndDate window and submits them as system
        /// events; the server version is stored only after the events are built.
        /// </summary>
        public void DoCollectSystemEvents()
        {
            RequestManager requestManager = null;
            if (capture != Capture.Playback)
            {
                CheckServerProperties();
                requestManager = new RequestManager(base.Server, DomainType,
                    DomainName, UserName, Password, ApiKey, this.RestApiPort, this.RestApiRetryWaitTime, this.RestApiMaxRetries, this.GetRestApiVersion());
            }

            var captureUtility = new BackupCaptureUtility(CollectionType.SystemEvents, requestManager);

            var hostDataList = captureUtility.GetHostsWithCapture("HostsTag");
            Logger.LogInfo($"{hostDataList.Count} Hosts (Netbackup Clients) fetched");
            var serverVersion = GetServerVersion(hostDataList);

            // Set the API version based on server version if not in playback mode
            if (capture != Capture.Playback)
            {
                captureUtility.SetApiVersionBasedOnServerVersion(serverVersion);
            }

            var AuditRecords = captureUtility.GetAuditRecordsWithCapture("SystemEventDataTag", base.StartDate, base.EndDate);

            List<Selrifen.ManagedAPI.SystemEvent> systemEvents = GetSystemEvents(AuditRecords);

            Repository.SetServerVersion(serverVersion);
            Repository.SubmitSystemEvents(systemEvents);
        }
        /// <summary>
        /// Turns each audit record into one SystemEvent, keeping input order.
        /// </summary>
        private List<Selrifen.ManagedAPI.SystemEvent> GetSystemEvents(List<AuditRecord> auditRecords)
        {
            var systemEvents = new List<Selrifen.ManagedAPI.SystemEvent>();

            foreach (var record in auditRecords)
            {
                // AuditTime is cut to its first 10 digits and treated as whole seconds since the
                // epoch, then multiplied by 1000 for FromSelrifenDate. For example 1700000000123
                // becomes 1700000000, then 1700000000000. A value with fewer than 10 digits is
                // parsed as it stands, and a non-numeric one makes long.Parse throw. The UTC
                // result is then shifted into the plugin's TimeZone.
                var auditTime = SelrifenUtils.ToSelrifenDate(TimeZoneInfo.ConvertTimeFromUtc(SelrifenUtils.FromSelrifenDate(long.Parse(new string(record.AuditTime.ToString().Take(10).ToArray())) * 1000), TimeZone));
                // EventId is a new GUID each time, so collecting the same record twice gives two
                // different ids. EventUser is user@domain, or the bare user name when DomainName
                // is empty; for example, UserName svc and DomainName corp give svc@corp. Severity,
                // status and details are always empty strings.
                var systemEvent = new Selrifen.ManagedAPI.SystemEvent()
                {
                    EventId = Guid.NewGuid().ToString(),
                    EventType = record.CategoryIdDisplayString,
                    EventTime = auditTime,
                    EventUser = !string.IsNullOrEmpty(record.AuditUserIdentity.DomainName) ? record.AuditUserIdentity.UserName + "@" + record.AuditUserIdentity.DomainName : record.AuditUserIdentity.UserName,
                    EventAction = record.OperationIdDisplayString,
                    EventMessage = record.MessageIdDisplayString,
                    EventSeverity = string.Empty,
                    EventStatus = string.Empty,
                    EventDetails = string.Empty
                };
                // A non-empty reason is appended on a new line with trailing whitespace removed;
                // for example, message M and reason "disk full  " give M, a line break, then
                // "Reason: disk full".
                if (!string.IsNullOrEmpty(record.Reason))
                {
                    systemEvent.EventMessage += Environment.NewLine + "Reason: " + record.Reason.TrimEnd();
                }
                systemEvents.Add(systemEvent);
            }

            return systemEvents;
        }
        /// <summary>
        /// Returns the same build literal that InitializeCaptureUtil passes to
        /// CaptureUtil.SetPluginVersion.
        /// </summary>
        public string GetBuildFromManagedPlugin()
        {
            return "26E34708";
        }

        /// <summary>
        /// Checks connectivity by requesting hosts directly through NetbackupRestService, without
        /// CaptureUtil setup or CheckServerProperties; success means GetHosts returned without
        /// throwing. A failure is logged with LogDomError and rethrown.
        /// </summary>
        public void TestConnection()
        {
            var netbackupService = new NetbackupRestService(new RequestManager(base.Server,
                DomainType, DomainName, UserName, Password, ApiKey, this.RestApiPort, this.RestApiRetryWaitTime, this.RestApiMaxRetries, this.GetRestApiVersion()), CollectionType.BackupLog, this.JobsPageSize);

            try
            {
                netbackupService.GetHosts();
            }
            catch (Exception e)
            {
                Logger.LogDomError(e.Message);

                throw;
            }
        }

        /// <summary>
        /// Credentials are required only when no API key is set; the user name is checked before
        /// the password, so only the first missing one is reported.
        /// </summary>
        private void CheckServerProperties()
        {
            if (string.IsNullOrEmpty(ApiKey))
            {
                if (string.IsNullOrEmpty(UserName))
                {
                    throw new ApplicationException("'User Name' server property is empty");
                }

                if (string.IsNullOrEmpty(Password))
                {
                    throw new ApplicationException("'Password' server property is empty");
                }
            }
        }

        /// <summary>
        /// Configures the shared CaptureUtil before a collection: plugin name and build, the
        /// repository working directory and the mode. Capture.None maps to an empty mode string.
        /// </summary>
        private void InitializeCaptureUtil()
        {
            string mode;

            switch (capture)
            {
                case Capture.Capture:
                    mode = "capture";
                    Logger.LogDomInfo("Plugin is running in 'capture' mode");
                    break;
                case Capture.Playback:
                    mode = "playback";
                    Logger.LogDomInfo("Plugin is running in 'playback' mode");
                    break;
                default:
                    mode = "";
                    break;
            }

            CaptureUtil.SetPluginVersion("Netbackup", "26E34708");
            CaptureUtil.SetCaptureDirectory(CapturePathActual);
            CaptureUtil.SetCaptureFlag(mode);
            CaptureUtil.Get().GroupWritesInTransactions(true);
        }

        /// <summary>
        /// Finds the primary server among the hosts and returns its parsed NetBackup version, or an
        /// empty string after a warning when none is found or parsed. Search order: a host name
        /// equal to Server or matching its first dot-separated label; then the first host typed
        /// PRIMARY_SERVER; then the host named by the first non-empty MasterServer field.
        /// </summary>
        private string GetServerVersion(List<HostData> hosts)
        {
            if (ConsolidateShortClientsName != ConsolidateClientsName.No)
                Logger.LogDomWarn("Client name consolidation is enabled");

            // Example: Server "alpha.beta" gives "alpha", which matches hosts named "alpha" or
            // "alpha.gamma"; this first check is case-sensitive, while the later ones ignore case.
            string serverShortName = base.Server.Split('.')[0];

            var netbackupMasterServer = hosts.FirstOrDefault(h =>
                h.HostName == base.Server || h.HostName.Split('.')[0] == serverShortName);

            if (netbackupMasterServer == null)
            {
                netbackupMasterServer = hosts.FirstOrDefault(h => h.NbuHostType != null
                    && h.NbuHostType.Equals("PRIMARY_SERVER", StringComparison.OrdinalIgnoreCase));

                if (netbackupMasterServer == null)
                {
                    var masterServerName = hosts
                        .Where(h => !string.IsNullOrEmpty(h.MasterServer))
                        .Select(h => h.MasterServer)
                        .FirstOrDefault();

                    // An empty host list, or hosts with no MasterServer value, end the search
                    // here.
                    if (string.IsNullOrWhiteSpace(masterServerName)) 
                    {
                        Logger.LogDomWarn("Could not determine server version");

                        return string.Empty;
                    }

                    netbackupMasterServer = hosts.FirstOrDefault(h => h.HostName.Equals(masterServerName, StringComparison.OrdinalIgnoreCase));

                    if (netbackupMasterServer == null) 
                    {
                        Logger.LogDomWarn("Could not determine server version");

                        return string.Empty;
                    }
                }
            }

            // Only the NbuVersion of the chosen host is used; a value ParseServerVersion cannot
            // read gives an empty result below.
            string serverVersion = BackupJobHelper.ParseServerVersion(netbackupMasterServer.NbuVersion);

            if (string.IsNullOrEmpty(serverVersion))
            {
                Logger.LogDomWarn("Could not determine server version");

                return string.Empty;
            }

            Logger.LogDomInfo("Server version is " + serverVersion);

            return serverVersion;
        }

        /// <summary>
        /// Collects the messages of every exception inside aggEx, one per line. Flatten merges
        /// nested AggregateExceptions, then each inner exception's InnerException chain is
        /// followed; for example, an inner A wrapping B yields A and B on separate lines. Empty
        /// messages are skipped.
        /// </summary>
        private string GetAggregateExceptionMessage(AggregateException aggEx)
        {
            // There are multiple exceptions
            StringBuilder exBuilder = new StringBuilder();

            var flatExceptions = aggEx.Flatten();

            foreach (var ex in flatExceptions.InnerExceptions)
            {
                var currEx = ex;

                // Loop through all of the inner exceptions which can also have inner exceptions
                do
                {
                    // Only add if there is a valid message
                    if (!string.IsNullOrEmpty(currEx.Message))
                        exBuilder.AppendLine(currEx.Message);

                    currEx = currEx.InnerException;
                }
                while (currEx != null);
            }

            return exBuilder.ToString();
        }
        /// <summary>
        /// GetTotalMemory(false) does not force a collection, so the figure includes memory not yet
        /// reclaimed.
        /// </summary>
        private void ReportMemoryUsage()
        {
            Logger.LogInfo("Memory used :       {0:N0}", GC.GetTotalMemory(false));
        }

        /// <summary>
        /// Forces a full collection, then measures with GetTotalMemory(true), which waits for
        /// collection to finish before reading the total.
        /// </summary>
        private void MemoryCleanUp()
        {
            GC.Collect();
            Logger.LogInfo("Memory used after full collection:   {0:N0}", GC.GetTotalMemory(true));
        }
    }

}
