/*
 * Exposes the Unity connection settings as plugin properties and uses them to test connectivity.
 * TestConnection builds the dependency container through InitializeDI, checks the credentials,
 * then asks the API repository for basic system info and treats an empty answer as a failure.
 * InitializeDI normalizes the API address, registers the options, one HttpClient and the
 * repository, and runs only when no provider exists yet and a user name is set. CreateHttpClient
 * chooses certificate checking and turns off automatic redirects so the repository can follow
 * login redirects itself.
 */
namespace EMCUnity
{
    using Selrifen.ManagedAPI;
    using Selrifen.Capture;
    using EMCUnity.Common;
    using EMCUnity.Dal;
    using Microsoft.Extensions.DependencyInjection;
    using System;
    using System.Linq;
    using System.Net.Http;
    using EMCUnity.IoC.Repositories;

    [Plugin("EMCUnity", "1.0", "Dell", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public class EMCUnityPlugin : SelrifenPlugin, ITestConnection, IStorageCollector
    {
        #region Server Properties

        [PluginProperty(Description = "User Name")]
        public string Username { get; set; }

        [PluginProperty(Description = "Password", IsPassword = true)]
        public string Password { get; set; }

        [PluginProperty(Description = "API Hostname or IP", IsHidden = true)]
        public string ApiHostnameOrIp { get; set; }

        /// <summary>
        /// Chooses both the URL scheme, https when on and http when off, and whether the server
        /// certificate is validated.
        /// </summary>
        [PluginProperty(Description = "SSL Certificate Installed", IsHidden = true, Default = true)]
        public bool SSLCertificateInstalled { get; set; }

        /// <summary>
        /// Appended to the host when the API address is built.
        /// </summary>
        [PluginProperty(Description = "API Port", Default = 443, IsHidden = true)]
        public int ApiUrlPort { get; set; }

        [PluginProperty(Description = "API Retry wait time (seconds)", Default = 30, IsHidden = true)]
        public int ApiRetryTimeOutSeconds { get; set; }

        [PluginProperty(Description = "API Max Retries", Default = 5, IsHidden = true)]
        public int ApiMaxRetry { get; set; }

        [PluginProperty(Description = "API Page Size", Default = 2000, IsHidden = true)]
        public int ApiPageSize { get; set; }

        [PluginProperty(Description = "API Maximum Number of Parallel Collections", Default = (ushort)4, IsHidden = true)]
        public int ApiMaxParallelism { get; set; }

        /// <summary>
        /// Playback makes CreateHttpClient return a plain client.
        /// </summary>
        [PluginProperty(Description = "Capture mode", Default = Capture.None, IsHidden = true)]
        public Capture CaptureMode { get; set; }

        #endregion

        /// <summary>
        /// Built once; later property changes are not used, because InitializeDI skips when a
        /// provider already exists.
        /// </summary>
        private ServiceProvider _serviceProvider;

        public void TestConnection()
        {
            try
            {
                InitializeDI();
                // Runs after InitializeDI; with an empty user name no provider was built, so this
                // check throws before the provider is used.
                CheckServerProperties();

                // Blocks until the call finishes; a null response, null entries or zero entries
                // all count as no system information.
                if (!((_serviceProvider.GetService<IApiRepository>().GetBasicSystemInfo()
                    .ConfigureAwait(false).GetAwaiter().GetResult())?.Entries?.Count > 0))
                {
                    throw new EMCUnityException("API did not return any System Information. Please check if the product is correctly configured.");
                }
            }
            catch (Exception ex)
            {
                // Every failure, including the empty-property and empty-result cases above, is
                // handed to the shared helper.
                CommonPluginHelper.HandleTestConnectionException(ex);
            }

            Logger.LogDomInfo("Test connection successful.");
        }

        public string GetBuildFromManagedPlugin()
        {
            return "26E34708";
        }

        /// <summary>
        /// The storage run goes through the collection's EMC Unity connector, which uses this plugin's settings as its
        /// connector; the plugin itself collects nothing here.
        /// </summary>
        public void CollectStorage()
        {
            throw new NotSupportedException();
        }

        public void InitializeDI()
        {
            if (_serviceProvider == null && !String.IsNullOrEmpty(Username))
            {
                ServiceCollection serviceCollection = new ServiceCollection();

                string protocol = SSLCertificateInstalled ? "https://" : "http://";

                // Uses the inherited Server value when no API host is set, and trims trailing
                // slashes so the port can be appended.
                ApiHostnameOrIp = (string.IsNullOrEmpty(ApiHostnameOrIp) ? Server : ApiHostnameOrIp).TrimEnd('/');

                ApiHostnameOrIp = new Uri((ApiHostnameOrIp.Contains("http")?"":protocol)
                    + ApiHostnameOrIp + ":" + this.ApiUrlPort).ToString();

                // Initialize the DI (Dependency-Injection) container with all common dependencies
                serviceCollection.AddSingleton(new ApiRepositoryOptions
                {
                    Username = this.Username,
                    Password = this.Password,
                    ApiUrl = ApiHostnameOrIp,
                    ApiMaxRetry = this.ApiMaxRetry,
                    ApiRetryTimeOutSeconds = this.ApiRetryTimeOutSeconds,
                    ApiPageSize = this.ApiPageSize
                });

                // The repository takes the options and the client from the container, so it works
                // through the single client registered below.
                serviceCollection.AddScoped<IApiRepository, ApiRepository>();
                // Must come after the address is normalized, because the client's BaseAddress is
                // taken from ApiHostnameOrIp.
                serviceCollection.AddSingleton(CreateHttpClient());

                _serviceProvider = serviceCollection.BuildServiceProvider();
            }
        }

        private HttpClient CreateHttpClient()
        {
            // Any certificate is accepted only when the SSL certificate installed property is off
            // (TOOL-3136: self-signed certificates); otherwise the server's certificate is validated.
            if (CaptureMode == Capture.Playback)
            {
                // Has no base address, handler settings or default headers.
                return new HttpClient();
            }

            HttpClientHandler handler = new HttpClientHandler()
            {
                ServerCertificateCustomValidationCallback = SSLCertificateInstalled ? null :
                       HttpClientHandler.DangerousAcceptAnyServerCertificateValidator,
                AllowAutoRedirect = false,
            };

            return new HttpClient(handler)
            {
                BaseAddress = new Uri(ApiHostnameOrIp),
                Timeout = TimeSpan.FromHours(1),
                DefaultRequestHeaders =
                {
                    { "Accept", "application/json" },
                    { "cache-control", "no-cache" }
                }
            };
        }

        /// <summary>
        /// Throws TestConnectionException for an empty user name or password, which the catch in
        /// TestConnection receives.
        /// </summary>
        private void CheckServerProperties()
        {
            if (String.IsNullOrEmpty(this.Username))
            {
                throw new TestConnectionException("User Name server property is empty");
            }

            if (String.IsNullOrEmpty(this.Password))
            {
                throw new TestConnectionException("Password server property is empty");
            }
        }
    }
}
