/*
 * Connects a backup-monitoring host to the Acronis cloud API so it can test the connection,
 * collect backup jobs with their clients, and collect the tenant list as policy options. Settings
 * come from plugin properties. CheckServerProperties validates the three credentials before any
 * API client is built. In playback mode no client is built, and a null API mapper is handed to the
 * capture mappers. InitializeCaptureUtil runs first in both collection entry points, setting the
 * capture directory and flag. Backup collection widens StartDate by the look-back, fetches tenants
 * and activities, converts them to jobs and clients, fills client contacts from tenant names, then
 * bulk-inserts results.
 */
using AcronisCyberCloud.Api;
using AcronisCyberCloud.Api.Dto;
using AcronisCyberCloud.Api.Model;
using AcronisCyberCloud.Common;
using AcronisCyberCloud.Mappers;
using AcronisCyberCloud.Mappers.Dto;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace AcronisCyberCloud
{
    /// <summary>
    /// Registers the plugin name, version and vendor label with the host, together with a revision
    /// descriptor given as inline XML.
    /// </summary>
    [Plugin("AcronisCyberCloud", "1.0", "Acronis", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public class AcronisCyberCloudPlugin : SelrifenPlugin, IBackupCollector, ITestConnection, IPolicyCollector
    {
        [PluginPropertyAttribute(Description = "Tenant UUID", IsPassword = false)]
        public string TenantUuid { get; set; }

        /// <summary>
        /// IsPassword marks this and the secret key as credentials; both must be non-empty or
        /// CheckServerProperties throws.
        /// </summary>
        [PluginPropertyAttribute(Description = "API Client Id", IsPassword = true)]
        public string ApiClientId { get; set; }

        [PluginPropertyAttribute(Description = "API Secret Key", IsPassword = true)]
        public string ApiSecretKey { get; set; }

        [PluginPropertyAttribute(Description = "Data Center URL", IsPassword = false)]
        public string DataCenterUrl { get; set; }

        [PluginPropertyAttribute(Description = "Tenants", IsButterFly = true, DropDown = DropDown.Editable)]
        public string Tenants { get; set; }

        /// <summary>
        /// Hidden and defaulting to None; it chooses the capture flag in InitializeCaptureUtil and
        /// decides whether collection builds a live API client or runs with a null API mapper.
        /// </summary>
        [PluginPropertyAttribute(Description = "Capture mode", Default = Capture.None, IsHidden = true)]
        public Capture CaptureMode { get; set; }

        /// <summary>
        /// The initializer and the attribute default agree on No; DoCollectBackupLog passes it to
        /// the job mapper as a bool that is true only for Yes.
        /// </summary>
        [PluginPropertyAttribute(Description = "Collect Endpoints", Default = YesNoSelection.No, IsHidden = true)]
        public YesNoSelection CollectEndpoints { get; set; } = YesNoSelection.No;

        /// <summary>
        /// Passed unchanged to every AcronisApiClient constructed in this class.
        /// </summary>
        [PluginPropertyAttribute(Description = "Request timeout (seconds)", Default = 300, IsPassword = false, IsHidden = true)]
        public int RequestTimeoutSeconds { get; set; }

        /// <summary>
        /// DoCollectBackupLog casts this enum to int and subtracts that many hours from StartDate.
        /// </summary>
        [PluginPropertyAttribute(Description = "Retrieve activity look back (hours)", Default = ActivityLookBackHours.Hours24, IsHidden = true)]
        public ActivityLookBackHours ActivityLookBack { get; set; }

        private string CapturePathActual
        {
            // must use a function so that the repository has had time to create the directory
            get { return ((SelrifenDataContext)this.Repository).WorkingDir; }
        }

        private void LogActivities(List<ActivityDto> activities)
        {
            Logger.LogInfo("Log Activites" + Environment.NewLine);

            if (activities == null || activities.Count == 0)
            {
                Logger.LogInfo("No activites found." + Environment.NewLine);
            }
            else
            {
                foreach (var activity in activities)
                {
                    Logger.LogInfo(activity.ToString());
                }
            }

            Logger.LogInfo(Environment.NewLine);
        }

        /// <summary>
        /// Tests connection to the Acronis API
        /// </summary>
        public void TestConnection()
        {
            Logger.LogDomInfo("Test connection entry point...");

            try
            {
                // Missing credentials throw CollectBackupException here, before any network call;
                // the outer catch turns that into a TestConnectionException with the same message.
                CheckServerProperties();

                AcronisApiClient apiClient = new AcronisApiClient(DataCenterUrl, ApiClientId, ApiSecretKey, RequestTimeoutSeconds);

                try
                {
                    apiClient.GetDataForTestConnection(TenantUuid);
                }
                catch (Exception e)
                {
                    // Only the message survives the rewrap: the inner exception's type and stack
                    // are dropped, and the text gains the failure prefix.
                    throw new Exception("Test connection failed. " + e.Message);
                }

                Logger.LogDomInfo("Test connection successful.");
            }
            catch (Exception ex)
            {
                AggregateException aggEx = ex as AggregateException;

                if (aggEx != null)
                {
                    GetAggregateExceptionMessage(aggEx);
                }

                // Every failure leaves as TestConnectionException carrying just the caught
                // exception's message.
                throw new TestConnectionException(ex.Message);
            }
        }


        /// <summary>
        /// Gets the full build version string
        /// </summary>
        /// <returns>The full build version string</returns>
        public string GetBuildFromManagedPlugin()
        {
            // The same literal is passed to CaptureUtil.SetPluginVersion in InitializeCaptureUtil.
            return "26E34708";
        }


        public void CollectBackupLog()
        {
            Logger.LogInfo("CollectBackupLog managed plugin entry point...");

            // Runs outside the try, so an error while setting up capture propagates as is rather
            // than as CollectBackupException.
            this.InitializeCaptureUtil();

            try
            {
                this.DoCollectBackupLog(BackupUpdateType.BackupLog);
            }
            catch (Exception ex)
            {
                // For an AggregateException the text joins the messages of every flattened inner
                // exception chain; otherwise it is just ex.Message. It goes to both logs before
                // being rethrown.
                var message = string.Format("Error found while collecting backup data. Please review log for detail.{0}Error: {1}", Environment.NewLine, ex is AggregateException ? GetAggregateExceptionMessage(ex as AggregateException) : ex.Message);
                Logger.LogDomError(message);
                Logger.LogError(message);
                throw new CollectBackupException(message);
            }
        }

        #region Private Functions

        private void DoCollectBackupLog(BackupUpdateType backupUpdateType)
        {
            // Changes the StartDate property itself, so the LCD set at the end uses the widened
            // start. With StartDate 10:00 and an enum value of 24, the start becomes 10:00 the day
            // before. Calling this twice on one instance widens it twice.
            this.StartDate = this.StartDate.AddHours((-1) * (int)ActivityLookBack);

            Logger.LogInfo("DoCollectBackupLog adjusted StartDate to: " + this.StartDate.ToString());

            AcronisMapperForApi apiMapperForBackups = null;

            // PageSize is 5000. For BackupLog the window ends at EndDate; for any other update
            // type it ends at the current UTC time.
            JobRequestParams jobRequestParams = new JobRequestParams()
            {
                PageSize = 5000,
                StartTime = this.StartDate.ToString("yyyy-MM-ddTHH:mm:ssZ"),
                EndTime = (backupUpdateType == BackupUpdateType.BackupLog) ? this.EndDate.ToString("yyyy-MM-ddTHH:mm:ssZ") : DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ")
            };

            // Outside playback, credentials are checked and one API client is built. In playback
            // apiMapperForBackups stays null and is passed on like that.
            if (this.CaptureMode != Capture.Playback)
            {
                TenantRequestParams tenantRequestParams = new TenantRequestParams()
                {
                    UUID = this.TenantUuid
                };

                this.CheckServerProperties();

                Logger.LogInfo(string.Format("Created REST API client..."));

                apiMapperForBackups = new AcronisMapperForApi(new AcronisApiClient(DataCenterUrl, ApiClientId, ApiSecretKey, RequestTimeoutSeconds), backupUpdateType, jobRequestParams, tenantRequestParams);
            }

            Logger.LogInfo(string.Format("collecting tenants..."));

            // Reuses the same API mapper as the backup fetch, so tenants and activities share one
            // client. The resulting map is later used to name client contacts.
            var tenantMap = this.CollectTenants(BackupUpdateType.BackupLog, apiMapperForBackups);

            var captureMapper = new AcronisBackupMapperForCapture(backupUpdateType, apiMapperForBackups);

            Logger.LogInfo(string.Format("collecting backups..."));

            AcronisJobsDto acronisJobs = captureMapper.GetActivities();

            Logger.LogInfo(string.Format("{0} events & successful backup fetched.", acronisJobs.JobsCount));
            Logger.LogInfo(string.Format("retrieving policy data..."));

            Logger.LogInfo("Converting Acronis jobs to Selrifen jobs...");

            AcronisCyberCloudBackupJobMapper jobMapper = new AcronisCyberCloudBackupJobMapper(jobRequestParams, CollectEndpoints == YesNoSelection.Yes);

            Logger.LogInfo("Acronis getting Selrifen jobs...");

            // Besides the jobs, the out parameters give the clients, a map from user id to that
            // user's clients, and a map from user id to user UUID; UpdateClientContact needs the
            // last two.
            List<BackupJob> bJobs = jobMapper.GetBackupJobs(acronisJobs, out List<Client> bClients, out Dictionary<string, List<Client>> userClientMap, out Dictionary<string, string> userUUIDMap, jobRequestParams);

            Logger.LogInfo(string.Format("Acronis got {0} Selrifen jobs...", bJobs.Count()));

            // Contact names are looked up only when at least one job came back.
            if (bJobs != null && bJobs.Count > 0)
            {
                this.UpdateClientContact(captureMapper, userClientMap, tenantMap, userUUIDMap);
            }

            Logger.LogInfo("Submitting Server Version to repository...");
            this.Repository.SetServerVersion("v1");

            // Submit clients...
            if (bClients.Any())
            {
                this.Repository.Client.BulkInsert(bClients);
            }

            // Clients are inserted for any update type. Jobs and the latest completion date are
            // written only for BackupLog.
            if (backupUpdateType == BackupUpdateType.BackupLog)
            {
                // Submit Selrifen backup jobs...
                if (bJobs.Any())
                {
                    Logger.LogInfo("Submitting backup jobs to repository...");
                    this.Repository.SubmitBackupJobs(bJobs);
                }

                Logger.LogInfo("Setting LCD...");
                // Uses the StartDate already widened by the look-back, not the one the host passed
                // in.
                this.Repository.SetComputedLatestCompletionDate(this.StartDate, this.EndDate, null);
            }
        }

        /// <summary>
        /// Initializes the capture utility.
        /// </summary>
        private void InitializeCaptureUtil()
        {
            // Stays empty for None or any other value than Capture and Playback, and that empty
            // flag is what reaches CaptureUtil.
            string captureMode = "";

            switch (this.CaptureMode)
            {
                case Selrifen.Capture.Capture.Capture:
                    {
                        captureMode = "capture";
                        Logger.LogDomInfo("Plugin is running in 'capture' mode");
                        break;
                    }
                case Selrifen.Capture.Capture.Playback:
                    {
                        captureMode = "playback";
                        Logger.LogDomInfo("Plugin is running in 'playback' mode");
                        break;
                    }
            }

            Selrifen.Capture.CaptureUtil.SetPluginVersion("AcronisCyberCloud", "26E34708");
            // Reads CapturePathActual at this point, so the directory is the repository's working
            // directory as it exists now.
            Selrifen.Capture.CaptureUtil.SetCaptureDirectory(this.CapturePathActual);
            Selrifen.Capture.CaptureUtil.SetCaptureFlag(captureMode);
            Selrifen.Capture.CaptureUtil.Get().GroupWritesInTransactions(true);
        }

        private DateTime? GetEarliestStartDate(List<InProgressBackupJob> backupJobs)
        {
            long minStartDate = 0;

            if (backupJobs.Where(x => x.StartDateTime.HasValue).Any())
            {
                minStartDate = backupJobs.Min(bj => bj.StartDateTime.Value);
            }

            long boundedMinStartDate = 0;

            if (minStartDate > 0)
            {
                boundedMinStartDate = minStartDate;
            }

            if (boundedMinStartDate == 0 || boundedMinStartDate >= this.StartDate.ToSelrifenDate())
            {
                return null;
            }
            else
            {
                return boundedMinStartDate.FromSelrifenDate();
            }
        }

        /// <summary>
        /// Flatten unwraps nested aggregates. Each resulting exception's InnerException chain is
        /// then walked, one line per non-empty message. An inner exception A wrapping B yields A's
        /// message, then B's.
        /// </summary>
        private string GetAggregateExceptionMessage(AggregateException aggEx)
        {
            StringBuilder error = new StringBuilder();

            foreach (Exception ex in aggEx.Flatten().InnerExceptions)
            {
                Exception innerEx = ex;

                do
                {
                    if (!string.IsNullOrEmpty(innerEx.Message))
                    {
                        error.AppendLine(innerEx.Message);
                    }

                    innerEx = innerEx.InnerException;

                } while (innerEx != null);
            }

            return error.ToString();
        }

        /// <summary>
        /// DataCenterUrl is not checked here. The exception type is CollectBackupException on the
        /// test-connection and policy paths too; their callers rewrap it.
        /// </summary>
        private void CheckServerProperties()
        {
            if (string.IsNullOrEmpty(TenantUuid))
            {
                throw new CollectBackupException("'Tenant UUID' server property is empty");
            }

            if (string.IsNullOrEmpty(ApiClientId))
            {
                throw new CollectBackupException("'API Client Id' server property is empty");
            }

            if (string.IsNullOrEmpty(ApiSecretKey))
            {
                throw new CollectBackupException("'API Secret Key' server property is empty");
            }
        }

        private void SetServerVersion()
        {
            string serverVersion = "1.0.0";
            this.Repository.SetServerVersion(serverVersion);
        }

        /// <summary>
        /// Does nothing when the user map is null or empty. It mutates the Client objects in place,
        /// and those same objects are later bulk-inserted.
        /// </summary>
        private void UpdateClientContact(AcronisBackupMapperForCapture captureMapper, IDictionary<string, List<Client>> userClientMap, IDictionary<string, AcronisTenantDto> tenantMap, IDictionary<string, string> userUUIDMap)
        {
            if (userClientMap == null || userClientMap.Count < 1)
            {
                return;
            }

            Api.Dto.UserGroupTenant uGrouptenant;

            foreach (string userId in userClientMap.Keys)
            {
                try
                {
                    // A user with no UUID entry is still looked up, with an empty UUID.
                    string userUUId = userUUIDMap.ContainsKey(userId) ? userUUIDMap[userId] : string.Empty;

                    uGrouptenant = captureMapper.GetGroupTenantByUserId(userId, userUUId);
                }
                catch (Api.Model.AcronisBadRequestException<string> ex)
                {
                    uGrouptenant = null;

                    Logger.LogInfo("Not a valid user id:" + userId);
                    Logger.LogInfo("Message:" + ex.Result);
                }

                if (uGrouptenant != null)
                {
                    foreach (Client uClient in userClientMap[userId])
                    {
                        if (uClient != null)
                            uClient.Contact = tenantMap.ContainsKey(uGrouptenant.TenantId) ? tenantMap[uGrouptenant.TenantId].TenantDetail.Name : uGrouptenant.TenantName;
                    }
                }
            }
        }

        public void CollectPolicy()
        {
            Logger.LogInfo("Acronis Cloud plugin collect policy ...");

            // Like CollectBackupLog, capture is set up outside the try, so setup errors are not
            // wrapped.
            this.InitializeCaptureUtil();

            try
            {
                this.CollectTenantsAndSave(BackupUpdateType.Policy);
            }
            catch (Exception ex)
            {
                // The detailed aggregate message reaches only the error log; the DOM log and the
                // thrown CollectPolicyException carry just ex.Message.
                var message = string.Format("Error found while collecting tenant. Please review log for detail.{0}Error: {1}", Environment.NewLine, ex is AggregateException ? GetAggregateExceptionMessage(ex as AggregateException) : ex.Message);
                Logger.LogDomError(ex.Message);
                Logger.LogError(message);
                throw new CollectPolicyException(ex.Message);
            }
        }

        private void CollectTenantsAndSave(BackupUpdateType updateType)
        {
            Logger.LogInfo("Acronis Cloud plugin collect tenants entry point...");

            List<PolicyInfo> policyInfoList = new List<PolicyInfo>();
            List<PolicyInfoOptions> policyInfoOptionList = new List<PolicyInfoOptions>();
            // Every tenant becomes an option of this one fixed policy, keyed by the policy's
            // PolicyID.
            PolicyInfo policy = new PolicyInfo()
            {
                PolicyID = "company",
                PolicyName = "tenantList",
                PolicyDescription = "list of tenants",
                Enabled = true
            };

            policyInfoList.Add(policy);

            IDictionary<string, AcronisTenantDto> tenantList = this.CollectTenants(updateType);

            if (tenantList != null)
            {
                foreach (var tenant in tenantList.Values)
                {
                    // Tenants with a null detail or a blank id or name are skipped. Each kept
                    // tenant gives one option whose name is the tenant id and whose value is the
                    // tenant name.
                    if (tenant != null && tenant.TenantDetail != null && !string.IsNullOrWhiteSpace(tenant.TenantDetail.Id) && !string.IsNullOrWhiteSpace(tenant.TenantDetail.Name))
                    {
                        PolicyInfoOptions policyOption = new PolicyInfoOptions()
                        {
                            PolicyID = policy.PolicyID,
                            OptionName = tenant.TenantDetail.Id,
                            OptionValue = tenant.TenantDetail.Name
                        };

                        policyInfoOptionList.Add(policyOption);
                    }
                }
            }

            // Submit tenant options...
            this.Repository.PolicyInfo.BulkInsert(policyInfoList);

            this.Repository.PolicyInfoOptions.BulkInsert(policyInfoOptionList);
        }

        private IDictionary<string, AcronisTenantDto> CollectTenants(BackupUpdateType updateType)
        {
            Logger.LogInfo(string.Format("In CollectTenants"));

            AcronisMapperForApi apiMapperForBackups = null;

            // Same playback rule as the backup path: live mode validates credentials and builds a
            // client, playback passes a null mapper.
            if (this.CaptureMode != Capture.Playback)
            {
                this.CheckServerProperties();

                AcronisApiClient apiClient = new AcronisApiClient(DataCenterUrl, ApiClientId, ApiSecretKey, RequestTimeoutSeconds);

                TenantRequestParams tenantRequestObj = new TenantRequestParams()
                {
                    UUID = this.TenantUuid
                };

                // Unlike the backup path, this mapper gets no job request parameters, only the
                // tenant UUID.
                apiMapperForBackups = new AcronisMapperForApi(apiClient, updateType, tenantRequestObj);
            }

            return this.CollectTenants(updateType, apiMapperForBackups);
        }

        private IDictionary<string, AcronisTenantDto> CollectTenants(BackupUpdateType updateType, AcronisMapperForApi apiMapper)
        {

            Logger.LogInfo(string.Format("In CollectTenants with mapper"));

            Logger.LogInfo(string.Format("Created REST API client for tenant ..."));

            var captureMapper = new AcronisTenantMapperForCapture(updateType, apiMapper);

            AcronisTenantCollectionDto tenantsCollection = captureMapper.GetTenants();

            IDictionary<string, AcronisTenantDto> tenantMap = null;
            // A null collection or a null map gives an empty dictionary, so callers can count and
            // look up tenants without null checks.
            if (null != tenantsCollection && null != tenantsCollection.TenantMap)
            {
                tenantMap = tenantsCollection.TenantMap;
            }
            else
            {
                tenantMap = new Dictionary<string, AcronisTenantDto>();
            }

            Logger.LogInfo(string.Format("{0} tenant(s) fetched.", tenantMap.Values.Count));

            return tenantMap;
        }

        #endregion Private Functions
    }
}
