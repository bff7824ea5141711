/*
 * Implements a collector plugin that pulls backup jobs, policies and media inventory from a
 * Nutanix REST endpoint into the Selrifen repository, and that tests the connection. Each Collect
 * entry point first configures the capture utility from CaptureMode and then runs its Do method.
 * Outside playback, that method validates the server properties and builds a NutanixMapperForApi
 * over a REST client made from ApiCredential. In playback the mapper stays null and data comes
 * only from recordings. Every fetch goes through NutanixBackupMapperForCapture; results are mapped
 * to repository records and bulk inserted after the needed fetches, and errors are rewrapped with
 * AggregateException messages flattened.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Nutanix.Api;
using Nutanix.Api.Models;
using Nutanix.Common;
using Nutanix.Mappers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace Nutanix
{
    [Plugin("Nutanix", "1.0", "Nutanix", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public class NutanixPlugin : SelrifenPlugin, IBackupCollector, ITestConnection, IPolicyCollector, IMediaInventoryCollector
    {
        #region PluginProperties

        [PluginProperty(Description = "Nutanix Console URL")]
        public string NutanixBaseURL { get; set; }

        [PluginProperty(Description = "Username")]
        public string UserName { get; set; }

        [PluginProperty(Description = "Password", IsPassword = true)]
        public string Password { get; set; }
		
		/// <summary>
		/// Hidden setting: Capture records live API results, Playback replays them without building
		/// a REST client, and None leaves the capture flag empty.
		/// </summary>
		[PluginProperty(Description = "Capture mode", Default = Selrifen.Capture.Capture.None, IsHidden = true)]
        public Selrifen.Capture.Capture CaptureMode { get; set; }

        /// <summary>
        /// This and RetryCount are copied unchanged into every ApiCredential for the REST client.
        /// </summary>
        [PluginProperty(Description = "Nutanix retry time out (seconds)", Default = 330, IsHidden = true)]
        public int RetryWaitTimeoutSeconds { get; set; }

        [PluginProperty(Description = "Nutanix retry count", Default = 5, IsHidden = true)]
        public int RetryCount { get; set; }

        #endregion

        /// <summary>
        /// Capture files go into the repository's working directory, so this only works when
        /// Repository is a SelrifenDataContext; any other type makes the cast throw.
        /// </summary>
        private string CapturePathActual => ((SelrifenDataContext)this.Repository).WorkingDir;
        /// <summary>
        /// Builds a new credential on every read, so each client created later sees the current
        /// property values.
        /// </summary>
        public NutanixRestApiCredential ApiCredential
        {
            get
            {

                NutanixRestApiCredential credential = new NutanixRestApiCredential();

                // Trims whitespace and then strips every trailing slash, e.g. ' base// ' becomes
                // 'base'; a null URL stays null because of the null-conditional call.
                credential.NutanixBaseURL = NutanixBaseURL?.Trim().TrimEnd('/');
                credential.Login = UserName;
                credential.Password = Password;
                credential.RetryCount = RetryCount;
                credential.RetryWaitTimeoutSeconds = RetryWaitTimeoutSeconds;

                return credential;
            }
        }

        #region Test Connection

        /// <summary>
        /// Validation and authentication share one try block, so the catch replaces every failure
        /// with the same generic TestConnectionException. That includes the specific messages from
        /// CheckServerProperties and the exception thrown for a false Authenticate.
        /// </summary>
        public void TestConnection()
        {
            var errorMessage = "Nutanix Console URL or credential is invalid.";
            try
            {
                this.CheckServerProperties();

                var apiClient = new NutanixRestApiClient(ApiCredential);
                // A false result is handled like an exception: it is logged and turned into a
                // TestConnectionException.
                if (apiClient.Authenticate())
                {
                    Logger.LogDomInfo("Test connection successful.");
                }
                else
                {
                    Logger.LogDomError("Test connection failed. " + errorMessage);
                    throw new TestConnectionException(errorMessage);
                }
            }
            catch (Exception)
            {
                Logger.LogDomError("Test connection failed. " + errorMessage);
                throw new TestConnectionException(errorMessage);
            }
        }
        #endregion

        #region GetBuildFromManagedPlugin
        /// <summary>
        /// Returns the same build string that InitializeCaptureUtil passes to
        /// CaptureUtil.SetPluginVersion.
        /// </summary>
        public string GetBuildFromManagedPlugin()
        {
            return "26E34708";
        }
        #endregion

        #region Collect BackupLog

        public void CollectBackupLog()
        {
            Logger.LogInfo("Nutanix plugin CollectBackupLog entry point ...");
            // Runs before collection so that the capture directory and mode are set when the
            // capture wrappers call CaptureUtil.Get.
            this.InitializeCaptureUtil();
            try
            {
                this.DoCollectBackupLog(BackupUpdateType.BackupLog);
            }
            catch (Exception ex)
            {
                // An AggregateException contributes every nested message through
                // GetAggregateExceptionMessage; any other exception contributes only its top-level
                // Message.
                throw new CollectBackupException($"Error found while collecting backup data. Please review log for detail.{Environment.NewLine}Error: {(ex is AggregateException ? GetAggregateExceptionMessage(ex as AggregateException) : ex.Message)}");
            }
        }

        private void DoCollectBackupLog(BackupUpdateType updateType)
        {
            Logger.LogInfo("Nutanix plugin DoCollectBackupLog entry point...");
            NutanixMapperForApi apiMapper = null;

            // Playback skips property validation and the REST client, so recorded data can be
            // replayed without server settings. The resulting null apiMapper makes the capture
            // wrapper throw rather than call the API when a tag has no recording.
            if (CaptureMode != Selrifen.Capture.Capture.Playback)
            {
                this.CheckServerProperties();

                apiMapper = new NutanixMapperForApi(new NutanixRestApiClient(ApiCredential));
            }

            // Only the BackupLog type does any work here; any other value returns after the
            // optional mapper setup.
            if (updateType == BackupUpdateType.BackupLog)
            {
                Logger.LogDomInfo("Collecting Backup jobs...");
                // prepare job parameters
                var jobRequestParams = new JobRequestParams
                {
                    Type = updateType
                };
                // retrieve the protection domains and snapshots from Nutanix API or capture files
                var mapper1 = new NutanixBackupMapperForCapture(jobRequestParams, apiMapper);
                // Protection domains and snapshots are fetched first because GetAllEventsAndAlerts
                // takes both as input.
                var protectionDomains = mapper1.GetAllProtectionDomains();
                var snapshots = mapper1.GetAllSnapshots();

                // StartDate and EndDate come from the base class; the window is set on
                // jobRequestParams only after the first two fetches have run.
                var fromDate = StartDate;
                var toDate = EndDate;

                Logger.LogDomInfo($"Collecting Backup jobs between {fromDate} and {toDate} ...");
                // retrieve the events and alerts between from and to date from Nutanix API or capture files
                jobRequestParams.StartTime = fromDate;
                jobRequestParams.EndTime = toDate;

                // A second wrapper is built for the event query once the time window is set; both
                // wrappers take BackupJobsCapture as their capture name because the job type is
                // BackupLog.
                var mapper2 = new NutanixBackupMapperForCapture(jobRequestParams, apiMapper);
                var (eventDtos, alertDtos) = mapper2.GetAllEventsAndAlerts(protectionDomains, snapshots);

                // map the events and alerts captured from Nutanix API to Selrifen backup jobs
                List<Client> clientList;
                // Besides the jobs, this yields through the out parameter the clients that the
                // mapping found.
                var backupJobs = NutanixBackupJobMapper.GetBackupJobs(eventDtos, alertDtos, out clientList);
                // Null or empty results are skipped, so the repository never gets an empty submit
                // or insert here.
                if (backupJobs != null && backupJobs.Any())
                {
                    this.Repository.SubmitBackupJobs(backupJobs);
                    Logger.LogDomInfo($"Submitting {backupJobs.Count} Backup Jobs to repository...");
                }
                // collect VMs as Clients
                if (clientList != null && clientList.Any())
                {
                    this.Repository.Client.BulkInsert(clientList);
                    Logger.LogDomInfo($"Submitting {clientList.Count} clients to repository...");
                }
            }
        }
        #endregion

        #region CollectPolicy
        /// <summary>
        /// Follows the same pattern as CollectBackupLog, but the rethrown CollectPolicyException
        /// carries only ex.Message, while the flattened aggregate text goes to the error log.
        /// </summary>
        public void CollectPolicy()
        {
            Logger.LogInfo("Nutanix plugin CollectPolicy entry point ...");
            this.InitializeCaptureUtil();
            try
            {
                this.DoCollectPolicy(BackupUpdateType.Policy);
            }
            catch (Exception ex)
            {
                var errorMessage = $"Error found while running Nutanix plugin CollectPolicy. Please review log for detail.{Environment.NewLine}Error: {(ex is AggregateException ? GetAggregateExceptionMessage(ex as AggregateException) : ex.Message)}";
                Logger.LogDomError(ex.Message);
                Logger.LogError(errorMessage);
                throw new CollectPolicyException(ex.Message);
            }
        }

        private void DoCollectPolicy(BackupUpdateType updateType)
        {
            Logger.LogInfo("Nutanix plugin DoCollectPolicy entry point...");
            var jobRequestParams = new JobRequestParams();
            jobRequestParams.Type = updateType;
            NutanixMapperForApi apiMapper = null;

            if (CaptureMode != Selrifen.Capture.Capture.Playback)
            {
                this.CheckServerProperties();

                apiMapper = new NutanixMapperForApi(new NutanixRestApiClient(ApiCredential));
            }

            var mapper = new NutanixBackupMapperForCapture(jobRequestParams, apiMapper);
            // Protection domains are required, so a failure here aborts the run; the VM and volume
            // group fetches below are allowed to fail.
            var protectionDomains = mapper.GetAllProtectionDomains();

            var nutanixVms = new List<Api.Dto.VmDto>();
            // A failed VM fetch is logged as a warning and leaves the list empty, so policies are
            // still collected without VM CMDB entries.
            try
            {
                nutanixVms = mapper.GetAllVms();
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn("Error occurred while getting VM list: " + ex.ToString());
            }

            var nutanixVolumeGroups = new List<Api.Dto.VolumeGroupDto>();
            try
            {
                nutanixVolumeGroups = mapper.GetAllVolumeGroups();
            }
            catch (Exception ex)
            {
                Logger.LogDomWarn("Error occurred while getting Volume Group list: " + ex.ToString());
            }

            var cmdbClients = new List<CmdbClient>();
            foreach (var nutanixVm in nutanixVms)
            {
                // Example: a VM with one NIC gets that NIC's IP in IpAddress and an empty
                // IpAddress2. A null NIC list, or a null IP on an existing NIC, gives empty
                // strings instead.
                var client = new CmdbClient
                {
                    ClientNickName = nutanixVm.Name,
                    BackupRequired = 1,
                    CmdbBackupClientName = nutanixVm.Name,
                    CmdbClientRecordId = nutanixVm.Uuid,
                    IpAddress = nutanixVm.VmNics?.Count > 0 ? nutanixVm.VmNics[0].IpAddress ?? string.Empty : string.Empty,
                    IpAddress2 = nutanixVm.VmNics?.Count > 1 ? nutanixVm.VmNics[1].IpAddress ?? string.Empty : string.Empty,
                    ClientBackupProduct = "Nutanix",
                    CmdbBackupServerName = this.Server
                };
                cmdbClients.Add(client);
            }

            foreach (var nutanixVolumeGroup in nutanixVolumeGroups)
            {
                // Volume groups become CMDB clients the same way but carry no IP addresses.
                var client = new CmdbClient
                {
                    ClientNickName = nutanixVolumeGroup.Name,
                    BackupRequired = 1,
                    CmdbBackupClientName = nutanixVolumeGroup.Name,
                    CmdbClientRecordId = nutanixVolumeGroup.Uuid,
                    ClientBackupProduct = "Nutanix",
                    CmdbBackupServerName = this.Server
                };
                cmdbClients.Add(client);
            }

            var policyInfos = new List<PolicyInfo>();
            var policyInfoOptions = new List<PolicyInfoOptions>();
            var policyClients = new List<PolicyClient>();
            var policySchedules = new List<PolicySchedule>();
            var policyTargets = new List<PolicyTarget>();
            var clients = new List<Client>();

            // Each protection domain yields one policy keyed by its Name, one annotations option,
            // a Client and PolicyClient pair for each member VM or volume group, and one schedule
            // for each cron schedule.
            foreach (var protectionDomain in protectionDomains)
            {
                // policy info
                var policyInfo = new PolicyInfo
                {
                    PolicyID = protectionDomain.Name,
                    PolicyName = protectionDomain.Name,
                    PolicyDescription = (protectionDomain.CronSchedules == null) ? string.Empty : string.Join("|", protectionDomain.CronSchedules.Select(x => $"Every {x.EveryNth} {x.Type}")),
                    Enabled = protectionDomain.Active,
                    PolicyType = "BACKUP"
                };
                // The description joins one 'Every N Type' phrase per cron schedule with '|', e.g.
                // EveryNth 6 of type HOURLY and EveryNth 1 of type DAILY give 'Every 6
                // HOURLY|Every 1 DAILY'; null schedules give an empty string.
                policyInfos.Add(policyInfo);

                // policy info options
                var annotations = (protectionDomain.Annotations == null) ? string.Empty : string.Join("|", protectionDomain.Annotations);
                var policyInfoOption = new PolicyInfoOptions
                {
                    PolicyID = protectionDomain.Name,
                    OptionName = "annotations",
                    OptionValue = annotations
                };
                // Annotations are joined with '|' the same way and stored as a single
                // 'annotations' option; null annotations give an empty value.
                policyInfoOptions.Add(policyInfoOption);

                // policy clients
                foreach (var vm in protectionDomain.Vms)
                {
                    // clients
                    clients.Add(new Client
                    {
                        Vm_Uuid = vm.VmId,
                        ClientName = vm.VmName,
                        CanonicalClientType = "Other",
                        ProprietaryClientType = "Virtual Machine"
                    });

                    // A VM that belongs to several protection domains is added to clients once per
                    // domain, and its PolicyClient rows differ only by PolicyID.
                    policyClients.Add(new PolicyClient
                    {
                        PolicyID = protectionDomain.Name,
                        ClientID = vm.VmId,
                        ClientName = vm.VmName,
                    });
                }

                foreach (var volumeGroup in protectionDomain.VolumeGroups)
                {
                    // clients
                    clients.Add(new Client
                    {
                        Vm_Uuid = volumeGroup.VolumeGroupUuid,
                        ClientName = volumeGroup.Name,
                        CanonicalClientType = "Other",
                        ProprietaryClientType = "Volume Group"
                    });

                    policyClients.Add(new PolicyClient
                    {
                        PolicyID = protectionDomain.Name,
                        ClientID = volumeGroup.VolumeGroupUuid,
                        ClientName = volumeGroup.Name,
                    });
                }


                // policy schedules
                foreach (var item in protectionDomain.CronSchedules ?? Enumerable.Empty<Api.Dto.CronScheduleDto>())
                {
                    // ScheduleID and ScheduleName both take the cron schedule Id, and PolicyInfo
                    // links the schedule back to its policy object. UserStartTimeInUsecs is
                    // divided by 1000 before FromSelrifenDate, e.g. 1,700,000,000,000,000 becomes
                    // 1,700,000,000,000.
                    var policySchedule = new PolicySchedule
                    {
                        ScheduleID = item.Id,
                        ScheduleName = item.Id,
                        ScheduleType = item.Type,
                        CanonicalLevel = "Unknown",
                        Description = $"Every {item.EveryNth} {item.Type}",
                        PolicyInfo = policyInfo,
                        EffectiveDate = SelrifenUtils.FromSelrifenDate(item.UserStartTimeInUsecs/1000)
                    };
                    policySchedules.Add(policySchedule);
                }
            }

            // policy target
            var snapshots = mapper.GetAllSnapshots();
            // Targets come from snapshots rather than from protection domains, and they are tied
            // to policies through ProtectionDomainName.
            foreach (var snapshot in snapshots)
            {
                // VMs
                foreach (var vm in snapshot.Vms)
                {
                    // TargetID joins the snapshot id and the member id with '_', e.g. snapshot
                    // 's1' and VM 'v9' give 's1_v9', so the same VM in several snapshots yields
                    // distinct targets.
                    var policyTarget = new PolicyTarget
                    {
                        PolicyID = snapshot.ProtectionDomainName,
                        TargetName = vm.VmName,
                        TargetID = $"{snapshot.SnapshotId}_{vm.VmId}",
                        PolicyClient = new PolicyClient
                        {
                            PolicyID = snapshot.ProtectionDomainName,
                            ClientID = vm.VmId,
                            ClientName = vm.VmName,
                        }
                    };
                    policyTargets.Add(policyTarget);
                }

                // Volume Groups
                foreach (var volumeGroup in snapshot.VolumeGroups)
                {
                    var policyTarget = new PolicyTarget
                    {
                        PolicyID = snapshot.ProtectionDomainName,
                        TargetName = volumeGroup.Name,
                        TargetID = $"{snapshot.SnapshotId}_{volumeGroup.VolumeGroupUuid}",
                        PolicyClient = new PolicyClient
                        {
                            PolicyID = snapshot.ProtectionDomainName,
                            ClientID = volumeGroup.VolumeGroupUuid,
                            ClientName = volumeGroup.Name,
                        }
                    };
                    policyTargets.Add(policyTarget);
                }
            }

            // persist
            this.Repository.Client.BulkInsert(clients);
            // These inserts, and the client insert just before them, run only after every fetch
            // has completed, so a failure in the protection domain or snapshot fetch writes
            // nothing.
            this.Repository.CmdbClient.BulkInsert(cmdbClients);
            this.Repository.PolicyInfo.BulkInsert(policyInfos);
            this.Repository.PolicyInfoOptions.BulkInsert(policyInfoOptions);
            this.Repository.PolicySchedule.BulkInsert(policySchedules);
            this.Repository.PolicyClient.BulkInsert(policyClients);
            this.Repository.PolicyTarget.BulkInsert(policyTargets);
        }

        #endregion


        #region CollectMediaInventory
        /// <summary>
        /// Errors are handled as in CollectPolicy, down to the CollectPolicyException type and the
        /// ex.Message-only payload.
        /// </summary>
        public void CollectMediaInventory()
        {
            Logger.LogInfo("Nutanix plugin CollectMediaInventory entry point ...");
            this.InitializeCaptureUtil();
            try
            {
                this.DoCollectMediaInventory(BackupUpdateType.MediaInventory);
            }
            catch (Exception ex)
            {
                var errorMessage = $"Error found while running Nutanix plugin CollectMediaInventory. Please review log for detail.{Environment.NewLine}Error: {(ex is AggregateException ? GetAggregateExceptionMessage(ex as AggregateException) : ex.Message)}";
                Logger.LogDomError(ex.Message);
                Logger.LogError(errorMessage);
                throw new CollectPolicyException(ex.Message);
            }
        }

        private void DoCollectMediaInventory(BackupUpdateType updateType)
        {
            Logger.LogInfo("Nutanix plugin DoCollectMediaInventory entry point...");
            var jobRequestParams = new JobRequestParams();
            jobRequestParams.Type = updateType;
            NutanixMapperForApi apiMapper = null;

            if (CaptureMode != Selrifen.Capture.Capture.Playback)
            {
                this.CheckServerProperties();

                apiMapper = new NutanixMapperForApi(new NutanixRestApiClient(ApiCredential));
            }

            // All four fetches run before any insert, so a failure in any of them leaves the media
            // tables untouched; snapshots use the PolicyCapture tag inside the
            // MediaInventoryCapture capture.
            var mapper = new NutanixBackupMapperForCapture(jobRequestParams, apiMapper);

            var snapshots = mapper.GetAllSnapshots();
            var storagePools = mapper.GetAllStoragePools();
            var volumeGroups = mapper.GetAllVolumeGroups();
            var disks = mapper.GetAllDisks();

            // Media pool Inventory
            this.Repository.MediaPoolInventory.BulkInsert(NutanixMediaMapper.GetMediaPoolInventory(this.Server));
            // Media pool Inventory record
            this.Repository.MediaPoolInventoryRecord.BulkInsert(NutanixMediaMapper.GetMediaPoolInventoryRecords(storagePools));

            // Media volume Inventory
            this.Repository.MediaVolumeInventory.BulkInsert(NutanixMediaMapper.GetMediaVolumeInventory(this.Server));
            // Media volume Inventory record
            this.Repository.MediaVolumeInventoryRecord.BulkInsert(NutanixMediaMapper.GetMediaVolumeInventoryRecords(volumeGroups, disks, this.Server));

            // Media image Inventory 
            this.Repository.MediaImageInventory.BulkInsert(NutanixMediaMapper.GetMediaImageInventory(this.Server));
            // Media image Inventory record
            this.Repository.MediaImageInventoryRecord.BulkInsert(NutanixMediaMapper.GetMediaImageInventoryRecords(snapshots, this.Server));
        }
        #endregion
        /// <summary>
        /// Flatten unwraps nested AggregateExceptions, then each resulting exception's
        /// InnerException chain is walked, adding one line per non-empty message. Example: an inner
        /// exception A wrapping B produces A's message and then B's, each ending with a newline.
        /// </summary>
        private string GetAggregateExceptionMessage(AggregateException aggEx)
        {
            var sbExceptionMessage = new StringBuilder();
            foreach (var ex in aggEx.Flatten().InnerExceptions)
            {
                Exception exception = ex;
                while (exception != null)
                {
                    if (!string.IsNullOrEmpty(exception.Message))
                    {
                        sbExceptionMessage.AppendLine(exception.Message);
                    }

                    exception = exception.InnerException;
                }
            }
            return sbExceptionMessage.ToString();
        }

        private void InitializeCaptureUtil()
        {
            string captureFlag;

            // Capture and Playback log their mode; None, and any other value, set an empty flag
            // without logging.
            switch (CaptureMode)
            {
                case Selrifen.Capture.Capture.Capture:
                    {
                        captureFlag = "capture";
                        Logger.LogDomInfo($"Nutanix Plugin is running in '{captureFlag}' mode");
                        break;
                    }
                case Selrifen.Capture.Capture.Playback:
                    {
                        captureFlag = "playback";
                        Logger.LogDomInfo($"Nutanix Plugin is running in '{captureFlag}' mode");
                        break;
                    }
                default:
                    {
                        captureFlag = "";
                        break;
                    }
            }

            // Version, directory and flag are set before Get() is called. CapturePathActual is
            // read here in every mode, so its repository cast applies even when nothing is
            // captured.
            CaptureUtil.SetPluginVersion("Nutanix", "26E34708");
            CaptureUtil.SetCaptureDirectory(CapturePathActual);
            CaptureUtil.SetCaptureFlag(captureFlag);
            // Turns on grouped transactional writes for the capture that Get() returns when called
            // with no name.
            CaptureUtil.Get().GroupWritesInTransactions(true);
        }

        /// <summary>
        /// The checks run in order and the first failure throws, so each call reports one problem;
        /// the TestConnectionException type is used even when the collectors call this.
        /// </summary>
        private void CheckServerProperties()
        {
            if (string.IsNullOrEmpty(NutanixBaseURL))
            {
                throw new TestConnectionException("'Nutanix Base URL' server property is empty");
            }

            if (!NutanixBaseURL.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !NutanixBaseURL.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                throw new TestConnectionException("'Nutanix Base URL' does not contain 'http' or 'https' protocol");
            }

            if (string.IsNullOrEmpty(UserName))
            {
                throw new TestConnectionException("'Username' server property is empty");
            }

            if (string.IsNullOrEmpty(Password))
            {
                throw new TestConnectionException("'Password' server property is empty");
            }
        }
    }
}
