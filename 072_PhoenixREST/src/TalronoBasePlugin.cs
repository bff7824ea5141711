/*
 * Collects backup jobs and clients from a REST API, submits them to the host repository and offers
 * a connection test. Each collection entry point first configures the capture utility from
 * CaptureMode, then runs DoCollectBackupLog. That method moves StartDate back by the backfill
 * hours and builds an API-backed data source unless in playback. It then maps events and clients,
 * attaches organization names, and bulk-inserts clients, levels and jobs. Credentials are checked
 * by CheckServerProperties before any API client is built. The organization map is cached in a
 * field and reused by later collections on the same instance.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Collections.Concurrent;

using Selrifen.ManagedAPI;
using Selrifen.Capture;

using PhoenixREST.PhoenixCommon;
using PhoenixREST.Api;
using PhoenixREST.Mappers;

namespace PhoenixREST
{
    /// <summary>Base class for Talrono Phoenix plugins.</summary>
    public abstract class TalronoBasePlugin : SelrifenPlugin, IBackupCollector, IInProgressJobsCollector, ITestConnection
    {
        #region Plugin properties

        [PluginProperty(Description = "API Client Id")]
        public string ApiClientId { get; set; }

        [PluginProperty(Description = "API Secret Key", IsPassword = true)]
        public string ApiSecretKey { get; set; }

        [PluginProperty(Description = "API Base Endpoint URL", Default = "https://apis.talrono.com")]
        public string ApiBaseEndpointUrl { get; set; }

        [PluginProperty(Description = "Put Backup Type in Job Group", Default = Constants.YesNo.No, IsHidden = true)]
        public Constants.YesNo PutBackupTypeInJobGroup { get; set; }

        /// <summary>
        /// Playback skips credential checks and every API call in DoCollectBackupLog, and
        /// InitializeCaptureUtil turns this value into the capture flag.
        /// </summary>
        [PluginProperty(Description = "Capture mode", Default = global::Selrifen.Capture.Capture.None, IsHidden = true)]
        public global::Selrifen.Capture.Capture CaptureMode { get; set; }

        /// <summary>
        /// A value of 0 is treated as Const.BackfillHoursDefault rather than as no backfill. For
        /// example, 0 with StartDate 10:00 gives 04:00.
        /// </summary>
        [PluginProperty(Description = "Backfill hours", Default = Const.BackfillHoursDefault, IsHidden = true)]
        public ushort BackfillHours { get; set; }

        /// <summary>
        /// Only the API client built for job collection receives this setting. The clients used for
        /// the connection test and for organization lookups are built without it.
        /// </summary>
        [PluginProperty(Description = "Skip failed API endpoints with warnings", Default = Constants.PhoenixBoolWithDefaultNoEnum.No, IsHidden = true)]
        public Constants.PhoenixBoolWithDefaultNoEnum SkipFailedApiEndpointsWithWarnings { get; set; }

        [PluginProperty(Description = "Use Proxy", Default = Constants.PhoenixBoolWithDefaultNoEnum.No, IsHidden = true)]
        public Constants.PhoenixBoolWithDefaultNoEnum UseProxy { get; set; }

        /// <summary>
        /// The proxy fields are shown only when UseProxy is not No. GetProxyInfoObject copies them
        /// as they are, without reading UseProxy.
        /// </summary>
        [PluginProperty(Description = "Proxy Server URL", MasterPropertyId = "UseProxy", IsHidden = true, VisibleIfNotEqualToValue = Constants.PhoenixBoolWithDefaultNoEnum.No)]
        public string ProxyServerUrl { get; set; }

        [PluginProperty(Description = "Proxy Server Port", MasterPropertyId = "UseProxy", IsHidden = true, VisibleIfNotEqualToValue = Constants.PhoenixBoolWithDefaultNoEnum.No)]
        public string ProxyServerPort { get; set; }

        [PluginProperty(Description = "Proxy Username (by demand)", MasterPropertyId = "UseProxy", IsHidden = true, VisibleIfNotEqualToValue = Constants.PhoenixBoolWithDefaultNoEnum.No)]
        public string ProxyServerUsername { get; set; }

        [PluginProperty(Description = "Proxy Password (by demand)", MasterPropertyId = "UseProxy", IsHidden = true, VisibleIfNotEqualToValue = Constants.PhoenixBoolWithDefaultNoEnum.No)]
        public string ProxyServerPassword { get; set; }

        #endregion Plugin properties

        #region Class 

        public static class Const
        {
            /// <summary>
            /// Together with EncryptPostfix, marks a stored client id that must be decrypted. A
            /// value must both start with this prefix and end with the postfix.
            /// </summary>
            public const string EncryptPrefix = "AES";
            public const string EncryptPostfix = ".";
            /// <summary>
            /// Used both as the property default and as the fallback when BackfillHours is 0.
            /// </summary>
            public const ushort BackfillHoursDefault = 6;
        };

        #endregion Class 

        #region Private properties

        /// <summary>
        /// Capture files are written to and read from the repository working directory.
        /// </summary>
        private string CapturePathActual
        {
            get
            {
                return Repository.WorkingDir;
            }
        }

        /// <summary>
        /// Calls StartsWith on ApiClientId, so it needs a non-null id. Callers run
        /// CheckServerProperties first, which rejects null or empty ids. A value such as "AES...."
        /// is decrypted; anything else is returned unchanged.
        /// </summary>
        private string ApiClientIdDecrypted
        {
            get
            {
                return ApiClientId.StartsWith(Const.EncryptPrefix) && ApiClientId.EndsWith(Const.EncryptPostfix) ? InteropUtils.DecryptValue(ApiClientId) : ApiClientId;
            }
        }

        /// <summary>
        /// Built once per plugin instance and then kept. If loading fails, or the plugin runs in
        /// playback, it becomes an empty dictionary, so later collections do not try to load it
        /// again.
        /// </summary>
        private Dictionary<string, string> _organizationMap = null;

        #endregion Private properties


        #region Interface methods

        /// <summary>
        /// Validates the properties, then calls the organizations endpoint as a live check. An
        /// empty result only logs a warning. Every failure, including property errors, reaches the
        /// caller as a TestConnectionException carrying the message.
        /// </summary>
        public void TestConnection()
        {
            try
            {
                CheckServerProperties();

                var talronoApiClient = new PhoenixApiClient(ApiClientIdDecrypted, ApiSecretKey, ApiBaseEndpointUrl, GetProxyInfoObject());

                try
                {
                    // Validate connection by fetching organizations
                    var organizations = talronoApiClient.GetOrganizationsList();
                    if (organizations == null || !organizations.Any())
                    {
                        Logger.LogWarn("No Phoenix organizations returned during test request. Please check your Talrono Phoenix account.");
                    }
                }
                catch (Exception ex)
                {
                    // Adds a "Test connection failed" prefix to API errors. The outer catch then
                    // rewraps this exception with the same message.
                    throw new Exception($"Test connection failed. {ex.Message}");
                }

                Logger.LogDomInfo("Test connection successful.");
            }
            catch (Exception ex)
            {
                throw new TestConnectionException(ex.Message);
            }
        }

        /// <summary>
        /// The returned build string is also registered as the plugin version in
        /// InitializeCaptureUtil.
        /// </summary>
        public string GetBuildFromManagedPlugin()
        {
            return "26E34708";
        }

        public void CollectBackupLog()
        {
            Logger.LogInfo("CollectBackupLog managed plugin entry point...");
            // Must run before DoCollectBackupLog so that capture or playback is set up before any
            // data is read.
            InitializeCaptureUtil();

            try
            {
                DoCollectBackupLog(BackupUpdateType.BackupLog);
            }
            catch (Exception ex)
            {
                // Aggregate exceptions are flattened into one line per inner message so the whole
                // chain reaches the host error text.
                throw new CollectBackupException($"Error found while collecting backup data. Please review log for detail.{Environment.NewLine}Error: {(ex is AggregateException aggEx ? GetAggregateExceptionMessage(aggEx) : ex.Message)}");
            }
        }

        public void CollectInProgressJobs()
        {
            Logger.LogInfo("CollectInProgressJobs managed plugin entry point...");
            InitializeCaptureUtil();

            try
            {
                DoCollectBackupLog(BackupUpdateType.InProgressJobs);
            }
            catch (Exception ex)
            {
                throw new CollectBackupException($"Error found while collecting backup data. Please review log for detail.{Environment.NewLine}Error: {(ex is AggregateException aggEx ? GetAggregateExceptionMessage(aggEx) : ex.Message)}");
            }
        }

        #endregion Interface methods

        #region Private methods

        /// <summary>
        /// Shared by both collection modes. The mode decides the time window, the requested
        /// statuses, and whether jobs are submitted as completed or as in-progress, along with how
        /// the latest completion date is set.
        /// </summary>
        private void DoCollectBackupLog(BackupUpdateType backupUpdateType)
        {
            // Adjust StartDate according to Backfill hours
            StartDate = StartDate.AddHours((BackfillHours > 0 ? BackfillHours : Const.BackfillHoursDefault) * -1);
            Logger.LogDomInfo($"Adjusted StartDate according to Backfill hours: {StartDate}");

            // Initialize API client for real-time mode
            PhoenixMapperForApi getApiData = null;
            // In playback no credentials are checked and getApiData stays null when it is passed
            // to the capture mapper.
            if (CaptureMode != global::Selrifen.Capture.Capture.Playback)
            {
                CheckServerProperties();
                var talronoApiClient = new PhoenixApiClient(ApiClientIdDecrypted, ApiSecretKey, ApiBaseEndpointUrl, GetProxyInfoObject(), SkipFailedApiEndpointsWithWarnings);

                var jobRequestParams = new PhoenixREST.Api.Model.JobRequestParams
                {
                    fromTime = StartDate.ToString("yyyy-MM-ddTHH:mm:ssZ"),
                    toTime = backupUpdateType == BackupUpdateType.BackupLog ? EndDate.ToString("yyyy-MM-ddTHH:mm:ssZ") : DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ")
                };
                if (backupUpdateType == BackupUpdateType.BackupLog)
                {
                    // Completed collection asks only for finished states, while in-progress
                    // collection asks for queued and running jobs.
                    jobRequestParams.status = "Successful,Successful with errors,Failed,Skipped,Cancelled";
                } 
                else if (backupUpdateType == BackupUpdateType.InProgressJobs)
                {
                    jobRequestParams.status = "Queued,Running";
                }

                getApiData = new PhoenixMapperForApi(talronoApiClient, backupUpdateType, jobRequestParams);
            }

            // Get backup data
            var phoenixBackupHandler = new PhoenixBackupMapperForCapture(backupUpdateType, getApiData);
            // Events are read before clients from the same handler. Both results feed the job
            // mapper below.
            var backupEvents = phoenixBackupHandler.GetBackupEvents();
            var backupClients = phoenixBackupHandler.GetBackupClients();

            // Load organization mapping if not already loaded
            if (_organizationMap == null && CaptureMode != global::Selrifen.Capture.Capture.Playback)
            {
                Logger.LogInfo("Loading organization mapping for client association...");
                try
                {
                    var talronoApiClient = new PhoenixApiClient(ApiClientIdDecrypted, ApiSecretKey, ApiBaseEndpointUrl, GetProxyInfoObject());
                    var organizations = talronoApiClient.GetOrganizationsList();
                    _organizationMap = new Dictionary<string, string>();
                    foreach (var org in organizations)
                    {
                        // Entries missing an id or a name are dropped. A repeated id keeps the
                        // last name seen.
                        if (org?.Id != null && org?.OrganizationName != null)
                        {
                            _organizationMap[org.Id] = org.OrganizationName;
                        }
                    }
                    Logger.LogDomInfo($"Loaded {_organizationMap.Count} organizations.");
                }
                catch (Exception ex)
                {
                    Logger.LogError($"Failed to load organization mapping: {ex.Message}. Clients will not have organization context.");
                    // The failure is logged and an empty map is used, so collection goes on with
                    // clients that have no organization names.
                    _organizationMap = new Dictionary<string, string>();
                }
            }

            // Ensure organization map is not null
            if (_organizationMap == null)
            {
                _organizationMap = new Dictionary<string, string>();
            }

            // Map to Selrifen structures
            var phoenixBackupJobMapper = new PhoenixBackupJobMapper(backupEvents, backupClients, this, _organizationMap);
            
            // Runs before GetBackupJobs and before the client insert, so the submitted clients
            // already carry organization details.
            phoenixBackupJobMapper.UpdateClientContactsWithOrganization(backupClients);
            
            Logger.LogInfo("Converting Phoenix jobs to Selrifen jobs...");
            var selrifenBackupJobs = phoenixBackupJobMapper.GetBackupJobs();
            Logger.LogDomInfo($"{backupClients.SelrifenBackupClients.Count} clients fetched.");
            Logger.LogDomInfo($"{selrifenBackupJobs.Count} backups fetched.");

            // Submit clients
            if (backupClients.SelrifenBackupClients.Any())
            {
                Logger.LogInfo("Submitting clients to repository...");
                Repository.Client.BulkInsert(backupClients.SelrifenBackupClients);
            }

            // Submit levels
            Logger.LogInfo("Submitting levels to repository...");
            // Level names come from the static map on the mapper type and are inserted on every
            // run, even when no jobs were found.
            Repository.Level.BulkInsert(PhoenixBackupJobMapper.BackupLevelNameMap.Values);

            // Handle backup jobs based on type
            if (backupUpdateType == BackupUpdateType.BackupLog)
            {
                if (selrifenBackupJobs.Any())
                {
                    Logger.LogInfo("Submitting backup jobs to repository...");
                    Repository.SubmitBackupJobs(selrifenBackupJobs);
                }

                Logger.LogInfo("Setting LCD...");
                // Runs even when no jobs were submitted, covering the whole adjusted StartDate to
                // EndDate window.
                Repository.SetComputedLatestCompletionDate(startDate: StartDate, endDate: EndDate);
            }
            else if (backupUpdateType == BackupUpdateType.InProgressJobs)
            {
                var inProgressJobs = phoenixBackupJobMapper.GetInProgressBackupJobsList(selrifenBackupJobs);
                Logger.LogInfo($"{inProgressJobs.Count} inProgress Jobs fetched.");

                if (inProgressJobs.Any())
                {
                    Logger.LogInfo("Submitting in progress backup jobs to repository...");
                    Repository.SubmitInProgressBackupJobs(inProgressJobs);
                }

                // The latest completion date is set only when some in-progress job started before
                // the adjusted StartDate. Otherwise it is left as it is.
                var lcd = GetEarliestStartDate(inProgressJobs);
                if (lcd.HasValue)
                {
                    Repository.SetLatestCompletionDate(lcd.Value);
                }
            }
        }

        /// <summary>
        /// Turns the organization list into one "company" policy with one option per organization,
        /// mapping organization id to name.
        /// </summary>
        private void CollectTenantsAndSave()
        {
            Logger.LogInfo("Talrono Phoenix plugin collect policy ...");

            CheckServerProperties();
            
            var talronoApiClient = new PhoenixApiClient(ApiClientIdDecrypted, ApiSecretKey, ApiBaseEndpointUrl, GetProxyInfoObject());
            var organizations = talronoApiClient.GetOrganizationsList();
            
            Logger.LogDomInfo($"Retrieved {organizations.Count} organizations from Phoenix API.");
            
            if (organizations == null || !organizations.Any())
            {
                Logger.LogWarn("No organizations found. Policy collection complete with empty result.");
                return;
            }

            var pis = new List<PolicyInfo>();
            var pios = new List<PolicyInfoOptions>();

            // Create the main policy
            var tenantListPolicy = new PolicyInfo 
            { 
                PolicyID = "company", 
                PolicyName = "tenantList", 
                PolicyDescription = "list of tenants", 
                Enabled = true 
            };
            pis.Add(tenantListPolicy);

            // Create policy options for each organization
            foreach (var org in organizations)
            {
                // Organizations without an id or a name get no option. The policy itself is still
                // inserted.
                if (org?.Id != null && org?.OrganizationName != null)
                {
                    var option = new PolicyInfoOptions 
                    { 
                        PolicyID = tenantListPolicy.PolicyID, 
                        OptionName = org.Id, 
                        OptionValue = org.OrganizationName 
                    };
                    pios.Add(option);
                }
            }

            Logger.LogInfo($"Created policy info with {pios.Count} organization options.");

            // Save policy info and options to repository
            if (pis.Any())
            {
                Logger.LogInfo("Submitting policy info to repository...");
                Repository.PolicyInfo.BulkInsert(pis);
            }

            if (pios.Any())
            {
                Logger.LogInfo("Submitting policy info options to repository...");
                Repository.PolicyInfoOptions.BulkInsert(pios);
            }

            Logger.LogInfo("Policy collection completed successfully.");
        }

        /// <summary>
        /// Finds the smallest StartDateTime among jobs that have one, in the repository's numeric
        /// date form. For example, with starts 100 and 80 and StartDate converting to 90, it
        /// returns the date for 80. If StartDate converted to 70, or if no job had a start, it
        /// would return null. A minimum of 0 or below is also treated as none.
        /// </summary>
        private DateTime? GetEarliestStartDate(List<InProgressBackupJob> backupJobs)
        {
            long StartDateTimeMin = 0;
            if (backupJobs.Where(x => x.StartDateTime.HasValue).Any())
            {
                StartDateTimeMin = backupJobs.Where(x => x.StartDateTime.HasValue).Min(bj => bj.StartDateTime.Value);
            }
            long minCandidates = 0;
            if (StartDateTimeMin > 0)
            {
                minCandidates = StartDateTimeMin;
            }

            if (minCandidates == 0 || minCandidates >= SelrifenUtils.ToSelrifenDate(StartDate))
            {
                return null;
            }
            return SelrifenUtils.FromSelrifenDate(minCandidates);
        }

        /// <summary>
        /// Walks each flattened inner exception down its InnerException chain. Each non-empty
        /// message goes on its own line, so nested causes are kept in the order they are found.
        /// </summary>
        private string GetAggregateExceptionMessage(AggregateException aggEx)
        {
            var sb = new StringBuilder();
            foreach (var ex in aggEx.Flatten().InnerExceptions)
            {
                var inner = ex;
                while (inner != null)
                {
                    if (!string.IsNullOrEmpty(inner.Message))
                    {
                        sb.AppendLine(inner.Message);
                    }
                    inner = inner.InnerException;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Any CaptureMode other than Capture or Playback gives an empty flag. The utility is set
        /// up through static calls, so the settings apply to the whole process, with writes grouped
        /// in transactions.
        /// </summary>
        private void InitializeCaptureUtil()
        {
            string captureFlag;
            switch (CaptureMode)
            {
                case global::Selrifen.Capture.Capture.Capture:
                    captureFlag = "capture";
                    Logger.LogDomInfo("Plugin is running in 'capture' mode");
                    break;
                case global::Selrifen.Capture.Capture.Playback:
                    captureFlag = "playback";
                    Logger.LogDomInfo("Plugin is running in 'playback' mode");
                    break;
                default:
                    captureFlag = "";
                    break;
            }

            CaptureUtil.SetPluginVersion("PhoenixRest", GetBuildFromManagedPlugin());
            CaptureUtil.SetCaptureDirectory(CapturePathActual);
            CaptureUtil.SetCaptureFlag(captureFlag);
            CaptureUtil.Get().GroupWritesInTransactions(true);
        }

        private void CheckServerProperties()
        {
            // Throws TestConnectionException even on the collection paths, where the outer catch
            // wraps it into a CollectBackupException.
            if (string.IsNullOrEmpty(ApiClientId))
            {
                throw new TestConnectionException("'API Client Id' server property is empty.");
            }

            if (string.IsNullOrEmpty(ApiSecretKey))
            {
                throw new TestConnectionException("'API Secret Key' server property is empty.");
            }

            // An empty URL passes this check. A non-empty value must parse as an absolute URI, so
            // a relative value such as "apis" fails.
            if (!string.IsNullOrEmpty(ApiBaseEndpointUrl))
            {
                try
                {
                    var uri = new Uri(ApiBaseEndpointUrl);
                }
                catch (Exception)
                {
                    throw new TestConnectionException("'API Base Endpoint URL' property value is not correct for URL.");
                }
            }
        }

        private PhoenixREST.Api.Model.ProxyInfo GetProxyInfoObject()
        {
            return new PhoenixREST.Api.Model.ProxyInfo
            {
                ProxyServerUrl = this.ProxyServerUrl,
                ProxyServerPort = this.ProxyServerPort,
                ProxyServerUsername = this.ProxyServerUsername,
                ProxyServerPassword = this.ProxyServerPassword
            };
        }

        /// <summary>
        /// Passes a fixed server version string to the repository.
        /// </summary>
        private void SetServerVersion()
        {
            string serverVersion = "1.3.0";
            Repository.SetServerVersion(serverVersion);
        }

        #endregion Private methods
    }
}
