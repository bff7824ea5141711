/*
 * Exposes the cluster as a plugin whose connection settings are properties and which offers a
 * connection test. InitializeDI turns those properties into ApiRepositoryOptions and one shared
 * HttpClient, and registers ApiRepository. TestConnection then checks the credentials and asks the
 * API for the cluster config, and treats a config with no devices as a failure. Capture mode
 * decides whether the HttpClient gets a base address and default headers.
 */
using System;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Microsoft.Extensions.DependencyInjection;
using PowerScaleOneFS.Common;
using PowerScaleOneFS.Common.Constants;
using PowerScaleOneFS.Dal;
using PowerScaleOneFS.IoC.Repositories;

namespace PowerScaleOneFS
{
    [Plugin("PowerScaleOneFS", "1.0", "Dell", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public partial class PowerScaleOneFSPlugin : SelrifenPlugin, ITestConnection, IStorageCollector
    {
        /// <summary>
        /// Built once by InitializeDI and then kept; later property changes do not rebuild it.
        /// </summary>
        private ServiceProvider _serviceProvider;

        [PluginProperty(Description = "Collection Method", Default = Common.CollectionMethod.RestAPI)]
        public Common.CollectionMethod CollectionMethod { get; set; }

        [PluginProperty(Description = "User name")]
        public string Username { get; set; }

        [PluginProperty(Description = "Password", IsPassword = true)]
        public string Password { get; set; }

        /// <summary>
        /// Falls back to Server when empty, and InitializeDI rewrites it in place as a full URL.
        /// </summary>
        [PluginProperty(Description = "API Hostname or IP", IsHidden = true)]
        public string ApiUrl { get; set; }

        /// <summary>
        /// InitializeDI appends this port to the host.
        /// </summary>
        [PluginProperty(Description = "API Port", Default = 8080, IsHidden = true)]
        public int ApiUrlPort { get; set; }

        [PluginProperty(Description = "API Retry wait time (seconds)", Default = 30, IsHidden = true)]
        public int ApiRetryTimeOutSeconds { get; set; }

        [PluginProperty(Description = "API Max Retries", Default = 5, IsHidden = true)]
        public int ApiMaxRetry { get; set; }

        [PluginProperty(Description = "API Version", IsHidden = true)]
        public string ApiVersion { get; set; }

        [PluginProperty(Description = "Capture mode", Default = Capture.None, IsHidden = true)]
        public Capture CaptureMode { get; set; }

        [PluginProperty(
            Description = "Folders Depth Level",
            Default = Common.FolderDepthLevel.Two,
            IsHidden = true,
            MasterPropertyId = "CollectionMethod",
            VisibleIfEqualToValue = new object[] { Common.CollectionMethod.SSH })]
        public Common.FolderDepthLevel FolderDepthLevel { get; set; }

        [PluginProperty(
            Description = "SSH command timeout (seconds)",
            Default = 900,
            IsHidden = true,
            MasterPropertyId = "CollectionMethod",
            VisibleIfEqualToValue = new object[] { Common.CollectionMethod.SSH })]
        public int SshCommandTimeoutSeconds { get; set; }

        /// <summary>
        /// InitializeDI runs before CheckServerProperties. With an empty Username the DI step is
        /// skipped, and the check throws before the null provider is used. Every exception goes to
        /// HandleTestConnectionException.
        /// </summary>
        public void TestConnection()
        {
            try
            {
                InitializeDI();
                CheckServerProperties();

                var apiRepository = _serviceProvider.GetService<IApiRepository>();
                var clusterConfig = apiRepository.GetClusterConfig().ConfigureAwait(false).GetAwaiter().GetResult();
                // Fails on a null config, a null Devices list or an empty one.
                if (!(clusterConfig?.Devices?.Count > 0))
                {
                    throw new PowerScaleOneFSException("API did not return any Cluster Devices/Nodes.");
                }

                Logger.LogDomInfo("Test connection successful.");
            }
            catch (Exception ex)
            {
                CommonPluginHelper.HandleTestConnectionException(ex);
            }
            Logger.LogDomInfo("Test connection successful.");
        }

        /// <summary>
        /// The same build string that InitializeCaptureUtil passes to CaptureUtil.
        /// </summary>
        public string GetBuildFromManagedPlugin() => "26E34708";

        /// <summary>
        /// Runs at most once, and only when Username is set.
        /// </summary>
        public void InitializeDI()
        {
            if (_serviceProvider == null && !string.IsNullOrEmpty(Username))
            {
                IServiceCollection services = new ServiceCollection();

                ApiUrl = string.IsNullOrEmpty(ApiUrl) ? Server : ApiUrl;
                ApiUrl = ApiUrl.TrimEnd('/');
                ApiUrl = new Uri((ApiUrl.Contains("http") ? "" : "https://") + ApiUrl + ":" + ApiUrlPort).ToString();

                services.AddSingleton(new ApiRepositoryOptions
                {
                    Username = Username,
                    Password = Password,
                    ApiUrl = ApiUrl,
                    ApiMaxRetry = ApiMaxRetry,
                    ApiRetryTimeOutSeconds = ApiRetryTimeOutSeconds,
                    ApiVersion = ApiVersion,
                });
                // Resolved from the root provider, so GetService returns the same instance each
                // time. Creating it may log in and query the API version.
                services.AddScoped<IApiRepository, ApiRepository>();
                // One client serves the whole provider, and ApiRepository keeps the session in its
                // default headers.
                services.AddSingleton(CreateHttpClient());
                _serviceProvider = services.BuildServiceProvider();
            }
        }
        /// <summary>
        /// In playback the client has no BaseAddress, custom timeout or default headers. Otherwise
        /// relative GET paths resolve against ApiUrl, and a call may run for up to an hour.
        /// </summary>
        private System.Net.Http.HttpClient CreateHttpClient()
        {
            if (CaptureMode == Capture.Playback)
            {
                return new System.Net.Http.HttpClient();
            }

            var handler = new System.Net.Http.HttpClientHandler();

            return new System.Net.Http.HttpClient(handler)
            {
                BaseAddress = new Uri(ApiUrl),
                Timeout = TimeSpan.FromHours(1),
                DefaultRequestHeaders =
                {
                    { "Accept", "application/json" },
                    { "cache-control", "no-cache" }
                },
            };
        }

        private void InitializeCaptureUtil()
        {
            // None, and any value not listed, map to an empty flag.
            var captureFlag = CaptureMode switch
            {
                Capture.Capture => "capture",
                Capture.Playback => "playback",
                _ => string.Empty,
            };

            switch (captureFlag)
            {
                case "capture":
                    Logger.LogDomInfo("Plugin is running in 'capture' mode");
                    break;
                case "playback":
                    Logger.LogDomInfo("Plugin is running in 'playback' mode");
                    break;
                default:
                    break;
            }

            CaptureUtil.SetPluginVersion("PowerScaleOneFS", "26E34708");
            // Requires Repository to be a SelrifenDataContext, since the cast throws otherwise.
            CaptureUtil.SetCaptureDirectory(((SelrifenDataContext)Repository).WorkingDir);
            CaptureUtil.SetCaptureFlag(captureFlag);
            CaptureUtil.Get().GroupWritesInTransactions(true);
        }

        /// <summary>
        /// Checks only the credentials; an empty ApiUrl is handled by the Server fallback in
        /// InitializeDI.
        /// </summary>
        private void CheckServerProperties()
        {
            if (string.IsNullOrEmpty(Username))
            {
                throw new TestConnectionException("'User name' server property is empty");
            }
            if (string.IsNullOrEmpty(Password))
            {
                throw new TestConnectionException("'Password' server property is empty");
            }
        }
    }
}
