/*
 * Entry point through which the host tests the API connection, collects backup jobs and collects
 * policies. Each entry point first builds a dependency-injection container, once, holding the API
 * options, an HttpClient and the API repository and service classes. The collection methods then
 * set up CaptureUtil for live, capture or playback mode, run the service's asynchronous work while
 * blocking on the result, and bulk-insert what the service gathered into Repository. Settings
 * arrive through the PluginProperty properties and must be set before the first call, because the
 * container and HttpClient read them only once.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Microsoft.Extensions.DependencyInjection;
using PowerProtectCSM.Bll;
using PowerProtectCSM.Common;
using PowerProtectCSM.Dal;
using PowerProtectCSM.IoC.Repositories;
using PowerProtectCSM.IoC.Services;
using System.Net.Http;

namespace PowerProtectCSM
{
    [Plugin("PowerProtectCSM", "1.0", "PowerProtectCSM", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public class PowerProtectCSMPlugin : SelrifenPlugin, IBackupCollector, ITestConnection, IPolicyCollector
    {
        /// <summary>
        /// Build identifier returned by GetBuildFromManagedPlugin and passed to
        /// CaptureUtil.SetPluginVersion.
        /// </summary>
        private const string BUILD = "26E34708";

        /// <summary>
        /// Built by InitializeDI and reused for the life of this object; stays null while ClientId
        /// is null or empty.
        /// </summary>
        private ServiceProvider _serviceProvider;

        #region Properties

        /// <summary>
        /// CSM Api Host Name
        /// </summary>
        [PluginProperty(Description = "Api Host Name or IP", Default = "ssgosge.emc.com", IsHidden = true)]
        [Required]
        public string ApiHostName { get; set; }

        /// <summary>
        /// CSM Client Id
        /// </summary>
        [PluginProperty(Description = "Client Id")]
        [Required]
        public string ClientId { get; set; }

        /// <summary>
        /// CSM Client Secret
        /// </summary>
        [PluginProperty(Description = "Client Secret", IsPassword = true)]
        [Required]
        public string ClientSecret { get; set; }

        /// <summary>
        /// Values outside 1 to 1000 are replaced by 20 when InitializeDI builds the options.
        /// </summary>
        [PluginProperty(Description = "Page Size (Max:1000)", Default = 20, IsHidden = true)]
        public int PageSize { get; set; }

        /// <summary>
        /// Selects live (None), capture or playback handling in CreateHttpClient and
        /// InitializeCaptureUtil.
        /// </summary>
        [PluginProperty(Description = "Capture Mode", Default = Selrifen.Capture.Capture.None, IsHidden = true)]
        public Selrifen.Capture.Capture Capture { get; set; }

        #endregion

        /// <summary>
        /// A CollectBackupException from the property checks is rethrown unchanged; any other
        /// failure, including an empty account list, is wrapped in a TestConnectionException.
        /// </summary>
        public void TestConnection()
        {
            try
            {
                // With an empty ClientId this returns without building the container, and the
                // check below then throws for that property.
                InitializeDI();

                CheckServerProperties();

                // Call GetCloudAccounts on the test connection button, to ensure the API is working properly.
                var cloudAccountsApiResponse = _serviceProvider.GetService<IApiRepository>().GetCloudAccounts(true, "CompletedJobsCapture").ConfigureAwait(false).GetAwaiter().GetResult();

                // A reachable API that returns no accounts still fails the test.
                if (cloudAccountsApiResponse.Count == 0)
                {
                    throw new Exception("CSM API did not return any Cloud Accounts.");
                }

                Logger.LogDomInfo("Test connection successful.", Array.Empty<object>());
            }
            catch (CollectBackupException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new TestConnectionException("PowerProtectCSM could not establish connection with CSM API.", ex);
            }
        }

        /// <summary>
        /// Clients are inserted before backup jobs, and the completion date for StartDate to
        /// EndDate is set only after both inserts succeed.
        /// </summary>
        public void CollectBackupLog()
        {
            try
            {
                Logger.LogInfo("PowerProtectCSM: Starting CollectBackupLog()", Array.Empty<object>());

                Logger.LogInfo("Initializing DI...", Array.Empty<object>());
                InitializeDI();

                Logger.LogInfo("Initializing Capture Util...", Array.Empty<object>());
                // In capture and live modes this also runs TestConnection, so a bad connection
                // stops collection here.
                InitializeCaptureUtil("CompletedJobsCapture");

                var backupJobService = _serviceProvider.GetService<IBackupJobService>();

                Logger.LogInfo("Converting PowerProtectCSM jobs activities to Selrifen jobs...", Array.Empty<object>());
                var backupJobs = backupJobService.CollectBackupJobs(Capture, ApiHostName, StartDate, EndDate).ConfigureAwait(false).GetAwaiter().GetResult();

                // Read from the same service instance after CollectBackupJobs has completed.
                var clients = backupJobService.GetClients();

                Logger.LogInfo($"Submitting {clients.Count} clients to repository...", Array.Empty<object>());
                Repository.Client.BulkInsert(clients);

                Logger.LogInfo($"Submitting {backupJobs.Count} backup jobs to repository...", Array.Empty<object>());
                Repository.SubmitBackupJobs(backupJobs);

                Logger.LogInfo("Setting LCD...", Array.Empty<object>());
                Repository.SetComputedLatestCompletionDate(StartDate, EndDate, null);

                Logger.LogInfo("PowerProtectCSM: Exiting CollectBackupLog()", Array.Empty<object>());
            }
            catch (Exception ex)
            {
                // Every failure, including a TestConnectionException from the capture setup, is
                // logged and then rethrown as a CollectBackupException with the original message
                // and inner exception.
                Logger.LogDomError("Error while collecting backup data. Please review log for more details.{0}Error: {1}", new object[] {Environment.NewLine, ex});

                throw new CollectBackupException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Same setup as CollectBackupLog but under the PolicyCapture name; after CollectPolicies
        /// finishes, six lists are read from the same service instance and inserted in this order:
        /// policies, clients, policy clients, CMDB clients, targets, schedules.
        /// </summary>
        public void CollectPolicy()
        {
            try
            {
                Logger.LogInfo("PowerProtectCSM: Starting CollectPolicy()", Array.Empty<object>());

                Logger.LogInfo("Initializing DI...", Array.Empty<object>());
                InitializeDI();

                Logger.LogInfo("Initializing Capture Util...", Array.Empty<object>());
                InitializeCaptureUtil("PolicyCapture");

                var policyService = _serviceProvider.GetService<IPolicyService>();

                Logger.LogInfo("Converting PowerProtectCSM Policies to Selrifen Policies...", Array.Empty<object>());
                policyService.CollectPolicies(Capture).ConfigureAwait(false).GetAwaiter().GetResult();

                var policyInfoItems = policyService.GetPolicyInfoList();

                Logger.LogInfo($"Submitting {policyInfoItems.Count} policies to repository...", Array.Empty<object>());
                Repository.PolicyInfo.BulkInsert(policyInfoItems);

                var clients = policyService.GetClients();

                Logger.LogInfo($"Submitting {clients.Count} clients to repository...", Array.Empty<object>());
                Repository.Client.BulkInsert(clients);

                var policyClients = policyService.GetPolicyClients();

                Logger.LogInfo($"Submitting {policyClients.Count} policy clients to repository...", Array.Empty<object>());
                Repository.PolicyClient.BulkInsert(policyClients);

                var policyCmdbClients = policyService.GetCmdbClients();

                Logger.LogInfo($"Submitting {policyCmdbClients.Count} policy CMDB clients to repository...", Array.Empty<object>());
                Repository.CmdbClient.BulkInsert(policyCmdbClients);

                var targets = policyService.GetTargets();

                Logger.LogInfo($"Submitting {targets.Count} policy targets to repository...", Array.Empty<object>());
                Repository.PolicyTarget.BulkInsert(targets);

                var scheduleList = policyService.GetScheduleList();

                Logger.LogInfo($"Submitting {scheduleList.Count} policy schedules to repository...", Array.Empty<object>());
                Repository.PolicySchedule.BulkInsert(scheduleList);

                Logger.LogInfo("PowerProtectCSM: Exiting CollectPolicy()", Array.Empty<object>());
            }
            catch (Exception ex)
            {
                // As in CollectBackupLog, any failure is logged and surfaced as a
                // CollectBackupException.
                Logger.LogDomError("Error while collecting backup data. Please review log for more details.{0}Error: {1}", new object[] {Environment.NewLine, ex});

                throw new CollectBackupException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Builds the container only on the first call that has a non-empty ClientId; later calls
        /// return at once, so property changes made after that do not reach the options or the
        /// HttpClient.
        /// </summary>
        public void InitializeDI()
        {
            if (_serviceProvider == null)
            {
                if (string.IsNullOrEmpty(ClientId)) return;

                ServiceCollection collection = new ServiceCollection();

                // Example: a PageSize of 0 or 1500 becomes 20, while 500 is kept.
                collection.AddSingleton(new ApiRepositoryOptions
                {
                    ClientId = ClientId,
                    ClientSecret = ClientSecret,
                    ApiHostName = ApiHostName,
                    PageSize = PageSize < 1 || PageSize > 1000 ? 20 : PageSize
                });

                // Scoped services are resolved straight from the root provider, so repeated
                // GetService calls return one shared instance for the provider's lifetime.
                collection.AddScoped<IApiRepository, ApiRepository>();
                collection.AddScoped<IBackupJobService, BackupJobService>();
                collection.AddScoped<IPolicyService, PolicyService>();
                // The HttpClient is created at this point, so its base address and mode reflect
                // ApiHostName and Capture as they were then.
                collection.AddSingleton(CreateHttpClient());
                collection.AddMemoryCache();

                _serviceProvider = collection.BuildServiceProvider();
            }
        }

        private HttpClient CreateHttpClient()
        {
            if (Capture == Selrifen.Capture.Capture.Playback)
            {
                return new HttpClient();
            }

            var httpHandler = new HttpClientHandler();

            // The one-hour timeout and the JSON Accept and no-cache headers apply to every request
            // sent through this client.
            var httpClient = new HttpClient(httpHandler)
            {
                BaseAddress = new Uri(ApiHostName.Contains("http") ? ApiHostName : $"https://{ApiHostName}/"),
                Timeout = TimeSpan.FromHours(1),
                DefaultRequestHeaders =
                {
                    {"Accept", "application/json"},
                    {"cache-control", "no-cache"}
                }
            };

            return httpClient;
        }

        #region Private Methods

        /// <summary>
        /// Checks ClientId, then ClientSecret, then ApiHostName, and throws a
        /// CollectBackupException for the first one that is null, empty or whitespace.
        /// </summary>
        private void CheckServerProperties()
        {
            if (string.IsNullOrWhiteSpace(ClientId))
            {
                throw new CollectBackupException("'ClientId' property is empty.");
            }
            if (string.IsNullOrWhiteSpace(ClientSecret))
            {
                throw new CollectBackupException("'ClientSecret' property is empty.");
            }
            if (string.IsNullOrWhiteSpace(ApiHostName))
            {
                throw new CollectBackupException("'ApiHostName' property is empty.");
            }
        }

        /// <summary>
        /// Sets the capture mode and the plugin version for CaptureUtil, and points its directory
        /// at the repository working directory. The cast assumes Repository is a
        /// SelrifenDataContext.
        /// </summary>
        private void InitializeCaptureUtil(string captureName)
        {
            // Playback skips TestConnection; capture and the default live mode run it before
            // setting the flag, so a failed test leaves the flag unset.
            switch (Capture)
            {
                case Selrifen.Capture.Capture.Capture:
                    TestConnection();
                    CaptureUtil.SetCaptureFlag("capture");
                    Logger.LogDomInfo("Plugin is running in 'capture' mode", Array.Empty<object>());
                    break;
                case Selrifen.Capture.Capture.Playback:
                    CaptureUtil.SetCaptureFlag("playback");
                    Logger.LogDomInfo("Plugin is running in 'playback' mode", Array.Empty<object>());
                    break;
                default:
                    TestConnection();
                    CaptureUtil.SetCaptureFlag(string.Empty);
                    break;
            }

            // Runs in every mode once the switch completes; a TestConnection failure above skips
            // these steps.
            CaptureUtil.SetPluginVersion("PowerProtectCSM", BUILD);
            CaptureUtil.SetCaptureDirectory(((SelrifenDataContext)Repository).WorkingDir);
            CaptureUtil.Get().GroupWritesInTransactions(true);
        }

        #endregion

        /// <summary>
        /// Returns the same BUILD constant that is passed to CaptureUtil.SetPluginVersion.
        /// </summary>
        public string GetBuildFromManagedPlugin()
        {
            return BUILD;
        }
    }
}
