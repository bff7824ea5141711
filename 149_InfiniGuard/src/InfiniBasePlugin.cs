/*
 * Base plugin that holds the user-set connection properties, builds a small dependency-injection
 * container from them, and runs the connection test through IApiRepository. TestConnection calls
 * InitializeDI, validates the credentials, resolves the repository and blocks on its async test
 * under a timeout. Any exception goes to the platform's test-connection handler. The container,
 * with its shared options and HttpClient, is built once per plugin instance, so property changes
 * made after the first build are not picked up.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using InfiniGuard.Common;
using InfiniGuard.Dal;
using InfiniGuard.IoC.Repositories;
using Microsoft.Extensions.DependencyInjection;

namespace InfiniGuard
{
   public abstract partial class InfiniBasePlugin : SelrifenPlugin, ITestConnection, IStorageCollector
    {
        private string _productName;
        public virtual string ProductName { 
            get => _productName;
            set { _productName = value; }
        }
        protected abstract string DefaultProductName { get; }
        private ServiceProvider _serviceProvider;


        /// <summary>
        /// This calls the abstract DefaultProductName from the base constructor, where the derived
        /// override runs before the derived constructor body. The override must therefore not rely
        /// on derived fields; InfiniGuardPlugin returns a constant.
        /// </summary>
        protected InfiniBasePlugin()
        {
            _productName = DefaultProductName;
        }

        /// <summary>
        /// Exact, case-sensitive match; any other name, including null, maps to InfiniBox.
        /// </summary>
        public SystemType SystemType =>
            ProductName == "InfiniGuard" ? SystemType.InfiniGuard : SystemType.InfiniBox;

        [PluginProperty(Description = "User name")]
        public string Username { get; set; }

        [PluginProperty(Description = "Password", IsPassword = true)]
        public string Password { get; set; }

        [PluginProperty(Description = "Hostname or IP", IsHidden = true)]
        public string ApiUrl { get; set; }

        [PluginProperty(Description = "Port", Default = 443, IsHidden = true)]
        public int ApiUrlPort { get; set; }

        [PluginProperty(Description = "Request timeout (seconds)", Default = 60, IsHidden = true)]
        public int ApiRequestTimeoutInSeconds { get; set; }

        [PluginProperty(Description = "Retry wait time (seconds)", Default = 30, IsHidden = true)]
        public int ApiRetryTimeOutSeconds { get; set; }

        [PluginProperty(Description = "Page Size", IsHidden = true, Default = 10)]
        public int ApiPageSize { get; set; }

        [PluginProperty(Description = "Maximum Number of Parallel Collections", IsHidden = true, Default = 4)]
        public int ApiMaxParallelism { get; set; }

        [PluginProperty(Description = "Max Retries", Default = 5, IsHidden = true)]
        public int ApiMaxRetry { get; set; }

        [PluginProperty(Description = "Capture mode", Default = Selrifen.Capture.Capture.None, IsHidden = true)]
        public Selrifen.Capture.Capture CaptureMode { get; set; }


        /// <summary>
        /// Begin - ITestConnection interface
        /// </summary>
        public void TestConnection()
        {
            try
            {
                // InitializeDI builds nothing when Username is empty, and CheckServerProperties
                // then reports the empty field before the provider is used.
                InitializeDI();
                CheckServerProperties();

                var apiRepo = _serviceProvider.GetService<IApiRepository>();
                if (apiRepo == null)
                {
                    throw new Exception("IApiRepository not registered.");
                }

                // The token cancels after the same number of seconds that CreateHttpClient uses as
                // HttpClient.Timeout.
                var cts = new System.Threading.CancellationTokenSource();
                cts.CancelAfter(TimeSpan.FromSeconds(ApiRequestTimeoutInSeconds));
                var ct = cts.Token;

                // GetAwaiter().GetResult() blocks the calling thread and rethrows the task's
                // original exception rather than an AggregateException.
                apiRepo.TestConnectionAsync(ct).GetAwaiter().GetResult();

                Logger.LogDomInfo("Test connection successful.");
            }
            catch (Exception e)
            {
                CommonPluginHelper.HandleTestConnectionException(e);
            }

        }

        public string GetBuildFromManagedPlugin() => "26E34708";

        public void InitializeDI()
        {
            // The null check keeps the container from being rebuilt on later calls.
            if (_serviceProvider == null && !string.IsNullOrEmpty(Username))
            {
                var services = new ServiceCollection();

                // The normalized value is written back to the ApiUrl property, so it also becomes
                // the HttpClient base address. An empty result from a failed normalization makes
                // the Uri constructor in CreateHttpClient throw outside Playback mode.
                ApiUrl = Utils.NormalizeApiUrl(ApiUrl, Server, ApiUrlPort);

                // Only these settings reach the repository. Port and timeout keep the options'
                // constructor defaults, and the port is already part of the normalized ApiUrl.
                services.AddSingleton(new ApiRepositoryOptions
                {
                    SystemType = SystemType,
                    Username = Username,
                    Password = Password,
                    ApiUrl = ApiUrl,
                    ApiRetryTimeOutSeconds = this.ApiRetryTimeOutSeconds,
                    ApiMaxRetry = ApiMaxRetry
                });

                // The client is created once here and shared as a singleton by every repository
                // the container produces.
                services.AddSingleton(CreateHttpClient());

                services.AddScoped<IApiRepository, ApiRepository>();

                _serviceProvider = services.BuildServiceProvider();
            }
        }
        private HttpClient CreateHttpClient()
        {
            // In Playback mode the client has no BaseAddress or headers, so GetAsync's new
            // Uri(BaseAddress, relativeUrl) cannot build a request with it.
            if (CaptureMode != Selrifen.Capture.Capture.Playback)
            {
                var handler = new HttpClientHandler();

                var client = new HttpClient(handler)
                {
                    BaseAddress = new Uri(ApiUrl),
                    Timeout = TimeSpan.FromSeconds(ApiRequestTimeoutInSeconds)
                };

                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                client.DefaultRequestHeaders.Remove("cache-control");
                client.DefaultRequestHeaders.Add("cache-control", "no-cache");

                // Both headers go into the client's defaults, so every request from this client
                // carries the same User-Agent and the same source value generated when the client
                // was created.
                var agent = Utils.BuildUserAgent();
                client.DefaultRequestHeaders.TryAddWithoutValidation("User-Agent", agent);

                var src = Utils.GenerateAlvizaSource();
                // Removing before adding keeps a single value for the header.
                client.DefaultRequestHeaders.Remove("X-Infinidat-Source");
                client.DefaultRequestHeaders.Add("X-Infinidat-Source", src);

                return client;

            }
            else
            {
                var client = new HttpClient();
                return client;
            }
        }

        private void CheckServerProperties()
        {
            if (string.IsNullOrEmpty(this.Username))
                throw new TestConnectionException("'User name' server property is empty");

            if (string.IsNullOrEmpty(this.Password))
                throw new TestConnectionException("'Password' server property is empty");
        }
    }
}
