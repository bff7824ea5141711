/*
 * Implements a Selrifen plugin for a PowerScale OneFS cluster. It exposes configurable server
 * properties, tests connectivity through the REST API and sets up capture or playback of API
 * traffic. TestConnection builds a dependency injection container on first use, validates the
 * credentials, then resolves IApiRepository and requires the cluster configuration call to return
 * at least one device. InitializeDI must run before the service provider is read: it normalizes
 * ApiUrl, then registers the options, the repository and one HttpClient. CreateHttpClient returns
 * a bare client in playback mode.
 */
using Selrifen;
using Selrifen.ManagedAPI;
using PowerScaleOneFS.Common;
using PowerScaleOneFS.Dal;
using PowerScaleOneFS.IoC.Repositories;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Net.Http;
using Selrifen.Capture;

namespace PowerScaleOneFS
{
    /// <summary>
    /// Attribute metadata the host reads to identify the plugin by name, version and vendor, along
    /// with a revision descriptor string.
    /// </summary>
    [Plugin("PowerScaleOneFS", "1.0", "Dell", @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public class PowerScaleOneFSPlugin : SelrifenPlugin, ITestConnection, IStorageCollector
    {
        [PluginProperty(Description = "Collection Method", Default = CollectionMethod.RestAPI)]
        public CollectionMethod CollectionMethod { get; set; }

        [PluginProperty(Description = "User name")]
        public string Username { get; set; }

        [PluginProperty(Description = "Password", IsPassword = true)]
        public string Password { get; set; }

        /// <summary>
        /// ApiUrl is optional. When it is empty, InitializeDI falls back to the Server value and
        /// then overwrites this property with a scheme and port added.
        /// </summary>
        [PluginProperty(Description = "API Hostname or IP", IsHidden = true)]
        public string ApiUrl { get; set; }

        /// <summary>
        /// InitializeDI always appends this port to the host, even when the default of 8080 is
        /// used.
        /// </summary>
        [PluginProperty(Description = "API Port", Default = 8080, IsHidden = true)]
        public int ApiUrlPort { get; set; }

        /// <summary>
        /// ApiRetryTimeOutSeconds and ApiMaxRetry are only copied into ApiRepositoryOptions here.
        /// </summary>
        [PluginProperty(Description = "API Retry wait time (seconds)", Default = 30, IsHidden = true)]
        public int ApiRetryTimeOutSeconds { get; set; }

        [PluginProperty(Description = "API Max Retries", Default = 5, IsHidden = true)]
        public int ApiMaxRetry { get; set; }

        [PluginProperty(Description = "API Version", IsHidden = true)]
        public string ApiVersion { get; set; }

        /// <summary>
        /// Setting CaptureMode to Playback makes CreateHttpClient return a client with no base
        /// address, no custom timeout and no default headers.
        /// </summary>
        [PluginProperty(Description = "Capture mode", Default = Selrifen.Capture.Capture.None, IsHidden = true)]
        public Selrifen.Capture.Capture CaptureMode { get; set; }
        
        /// <summary>
        /// This property and the SSH timeout below are tied to CollectionMethod and appear only
        /// when it equals SSH.
        /// </summary>
        [PluginProperty(Description = "Folders Depth Level", Default = FolderDepthLevel.Two, IsHidden = true, MasterPropertyId = nameof(CollectionMethod), VisibleIfEqualToValue = new object[] { CollectionMethod.SSH })]
        public FolderDepthLevel FolderDepthLevel { get; set; }

        [PluginProperty(Description = "SSH command timeout (seconds)", Default = 900, IsHidden = true, MasterPropertyId = nameof(CollectionMethod), VisibleIfEqualToValue = new object[] { CollectionMethod.SSH })]
        public int SshCommandTimeoutSeconds { get; set; }

        /// <summary>
        /// Null until InitializeDI runs with a non-empty Username. Later calls reuse the same
        /// provider, so property changes made afterward are not seen by it.
        /// </summary>
        private ServiceProvider _serviceProvider;

        public void TestConnection()
        {
            try
            {
                // InitializeDI runs before the credential check. With an empty Username no
                // provider is built, and CheckServerProperties then throws before the provider is
                // used.
                InitializeDI();
                CheckServerProperties();

                // The repository is resolved directly from the root provider, even though it is
                // registered as scoped.
                var options = _serviceProvider.GetService<IApiRepository>();

                // Blocks the calling thread until the asynchronous cluster configuration request
                // completes.
                var apiConfigResponse = options.GetClusterConfig().ConfigureAwait(false).GetAwaiter().GetResult();

                // Throws when the response is null, Devices is null or Count is 0. A lifted
                // comparison such as null > 0 evaluates to false, and the negation then triggers
                // the throw.
                if (!(apiConfigResponse?.Devices?.Count > 0))
                {
                    throw new PowerScaleOneFSException("API did not return any Cluster Devices/Nodes.");
                }

                Logger.LogDomInfo($"Test connection successful.");
            }
            catch (Exception ex)
            {
                // Every exception goes to the shared handler, including the credential errors and
                // the no-devices case.
                CommonPluginHelper.HandleTestConnectionException(ex);
            }

            Logger.LogDomInfo($"Test connection successful.");
        }

        public string GetBuildFromManagedPlugin()
        {
            // Returns the same build identifier that InitializeCaptureUtil passes to CaptureUtil.
            return Branded.BuildId;
        }

        public void CollectStorage()
        {
        }

        /// <summary>
        /// This method is used to initialize the HttpClient and the service provider
        /// </summary>
        public void InitializeDI()
        {
            // This guard makes repeated calls harmless: once a provider exists, or while Username
            // is empty, nothing is rebuilt.
            if (_serviceProvider == null && !string.IsNullOrEmpty(Username))
            {
                var services = new ServiceCollection();

                ApiUrl = string.IsNullOrEmpty(ApiUrl) ? Server : ApiUrl;
                ApiUrl = (ApiUrl.TrimEnd('/'));
                ApiUrl = new Uri((ApiUrl.Contains("http") ? "" : "https://") + ApiUrl + ":" + ApiUrlPort.ToString()).ToString();

                // The options capture the property values at this moment, so the repository sees
                // the normalized ApiUrl.
                services.AddSingleton(new ApiRepositoryOptions
                {
                    Username = Username,
                    Password = Password,
                    ApiUrl = ApiUrl,
                    ApiMaxRetry = ApiMaxRetry,
                    ApiRetryTimeOutSeconds = ApiRetryTimeOutSeconds,
                    ApiVersion = ApiVersion
                });

                // The container builds the repository and can supply it with the options and
                // HttpClient registered here as singletons.
                services.AddScoped<IApiRepository, ApiRepository>();
                // CreateHttpClient reads ApiUrl, so it must run after the normalization above,
                // because new Uri needs an absolute address there.
                services.AddSingleton(CreateHttpClient());

                _serviceProvider = services.BuildServiceProvider();
            }

        }

        private HttpClient CreateHttpClient()
        {
            // In playback mode the client skips the base address, timeout and headers set below.
            if (CaptureMode == Selrifen.Capture.Capture.Playback)
            {
                return new HttpClient();
            }

            var handler = new HttpClientHandler();
            
            // The one-hour timeout replaces HttpClient's default of 100 seconds. Accept asks for
            // JSON, and "cache-control: no-cache" asks that no cached reply be served.
            return new HttpClient(handler)
            {
                BaseAddress = new Uri(ApiUrl),
                Timeout = TimeSpan.FromHours(1),
                DefaultRequestHeaders =
                {
                    { "Accept", "application/json" },
                    { "cache-control", "no-cache" }
                }
            };
        }

        /// <summary>
        /// Configures the static CaptureUtil with the plugin version, the repository's working
        /// directory and the mode flag, then turns on grouping of writes into transactions.
        /// </summary>
        private void InitializeCaptureUtil()
        {
            // None and any other mode map to an empty flag, which the capture utility receives as
            // is.
            string captureFlag = CaptureMode switch
            {
                Selrifen.Capture.Capture.Capture => "capture",
                Selrifen.Capture.Capture.Playback => "playback",
                _ => ""
            };

            if (CaptureMode == Selrifen.Capture.Capture.Playback)
                Logger.LogDomInfo($"Plugin is running in 'playback' mode");
            else if (CaptureMode == Selrifen.Capture.Capture.Capture)
                Logger.LogDomInfo($"Plugin is running in 'capture' mode");

            CaptureUtil.SetPluginVersion("PowerScaleOneFS", Branded.BuildId);
            // The cast assumes Repository is a SelrifenDataContext and throws InvalidCastException
            // otherwise.
            CaptureUtil.SetCaptureDirectory(((SelrifenDataContext)Repository).WorkingDir);
            CaptureUtil.SetCaptureFlag(captureFlag);
            CaptureUtil.Get().GroupWritesInTransactions(true);
        }

        /// <summary>
        /// Check Server properties
        /// </summary>
        private void CheckServerProperties()
        {
            // The checks run in this order, so an empty user name is reported before an empty
            // password.
            if (String.IsNullOrEmpty(Username))
            {
                throw new TestConnectionException("'User name' server property is empty");
            }

            if (String.IsNullOrEmpty(Password))
            {
                throw new TestConnectionException("'Password' server property is empty");
            }
        }
    }
}
