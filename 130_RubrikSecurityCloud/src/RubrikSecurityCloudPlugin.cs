/*
 * Hooks a backup-data collector into the host framework. Properties set by the host hold the
 * credentials and tuning values, and each entry point first builds a dependency-injection
 * container from them. TestConnection builds the container without capture and runs one API test
 * call. CollectBackupLog sets up capture or playback and rebuilds the container in that mode. It
 * then collects jobs and clients, submits them, sets the latest completion date and records the
 * server version. The container is cached and rebuilt only when none exists yet or when the
 * capture flag passed in changes.
 */
#nullable enable

using Selrifen.Capture;
using Selrifen.ManagedAPI;
using RubrikSecurityCloud.Bll;
using RubrikSecurityCloud.Common;
using RubrikSecurityCloud.Dal;
using RubrikSecurityCloud.IoC.Repositories;
using RubrikSecurityCloud.IoC.Services;
using System;
using System.ComponentModel.DataAnnotations;
using System.Net.Http;
using System.Threading;
using Microsoft.Extensions.DependencyInjection;

namespace RubrikSecurityCloud
{
    [Plugin("RubrikSecurityCloud", "1.0", "RubrikSecurityCloud", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public class RubrikSecurityCloudPlugin : SelrifenPlugin, IBackupCollector, ITestConnection
    {
        /// <summary>
        /// The cached container and the capture flag it was built with; InitializeDI compares the
        /// two to decide whether to rebuild.
        /// </summary>
        private ServiceProvider? _serviceProvider;
        private bool _serviceProviderCaptureMode;

        [PluginProperty(Description = "Tenant Address", Default = "company.my.rubrik.com")]
        [Required]
        public string ApiHostName { get; set; } = default!;

        [PluginProperty(Description = "Client Id (Service Account)")]
        [Required]
        public string ClientId { get; set; } = default!;

        [PluginProperty(Description = "Client Secret (Service Account)", IsPassword = true)]
        [Required]
        public string ClientSecret { get; set; } = default!;

        [PluginProperty(Description = "Capture Mode", Default = Selrifen.Capture.Capture.None, IsHidden = true)]
        public Selrifen.Capture.Capture Capture { get; set; }

        /// <summary>
        /// InitializeDI replaces values outside 1 to 1000 with 200, e.g. 0 and 1500 both become
        /// 200.
        /// </summary>
        [PluginProperty(Description = "Page Size (Max:1000)", Default = 200, IsHidden = true)]
        public int PageSize { get; set; }

        [PluginProperty(Description = "Collect Replication Jobs", Default = YesNoSelection.No, IsHidden = true)]
        public YesNoSelection CollectReplication { get; set; }

        [PluginProperty(Description = "Collect Archive Jobs", Default = YesNoSelection.No, IsHidden = true)]
        public YesNoSelection CollectArchive { get; set; }

        /// <summary>
        /// InitializeDI clamps this to 1..8, e.g. 0 gives 1 and 12 gives 8, and forces 1 under
        /// capture or playback.
        /// </summary>
        [PluginProperty(Description = "Max Parallelism (1-8)", Default = 1, IsHidden = true)]
        public int MaxParallelism { get; set; }

        [PluginProperty(Description = "Limit Job Messages", Default = YesNoSelection.No, IsHidden = true)]
        public YesNoSelection LimitJobMessages { get; set; }

        /// <summary>
        /// Both log depths are raised to at least 1 in InitializeDI, so 0 or a negative value
        /// becomes 1.
        /// </summary>
        [PluginProperty(Description = "Success Job Log Depth", MasterPropertyId = "LimitJobMessages", VisibleIfEqualToValue = new object[] { YesNoSelection.Yes}, Default = 5, IsHidden = true)]
        public int SuccessLogLimit { get; set; }

        [PluginProperty(Description = "Failed Job Log Depth", MasterPropertyId = "LimitJobMessages", VisibleIfEqualToValue = new object[] { YesNoSelection.Yes }, Default = 10, IsHidden = true)]
        public int FailedLogLimit { get; set; }

        public RubrikSecurityCloudPlugin()
        {

        }

        public string GetBuildFromManagedPlugin() => "26E34708";

        public void TestConnection()
        {
            try
            {
                // Built with the capture flag off, so the test neither records nor replays
                // traffic; a container left over from a capture run is disposed and replaced.
                InitializeDI(false);

                // InitializeDI builds nothing while ClientId is empty, and this check throws first
                // in that case, so the provider is used only once all three settings are present.
                CheckServerProperties();
                var repo = _serviceProvider.GetService<IApiRepository>();

                // Blocks on the async call because this entry point is synchronous; a false result
                // becomes an exception, which the general catch below wraps.
                if (!repo.TestConnectionAsync(CancellationToken.None).ConfigureAwait(false).GetAwaiter().GetResult())
                {
                    throw new Exception("RSC GraphQL test query returned no data or did not validate successfully.");
                }

                Selrifen.ManagedAPI.Logger.LogDomInfo("Test connection successful.");
            }
            catch (Selrifen.ManagedAPI.CollectBackupException)
            {
                // Missing-property errors from CheckServerProperties pass through unchanged so
                // that their messages reach the caller; any other failure is wrapped in a
                // TestConnectionException.
                throw;
            }
            catch (Exception ex)
            {
                throw new TestConnectionException("RubrikSecurityCloud could not establish connection with RSC API.", ex);
            }
        }

        public void CollectBackupLog()
        {
            try
            {
                Selrifen.ManagedAPI.Logger.LogInfo("RubrikSecurityCloud: Starting CollectBackupLog()");

                Selrifen.ManagedAPI.Logger.LogInfo("Initializing Capture Util.");
                // The capture mode and directory are set before the container and its HttpClient
                // exist, so the mode is in place before any request is made.
                InitializeCaptureUtil();

                Selrifen.ManagedAPI.Logger.LogInfo("Initializing DI.");
                // Passing true rebuilds a container left from TestConnection, because the capture
                // flag differs.
                this.InitializeDI(true);

                var backupJobService = _serviceProvider.GetService<IBackupJobService>();
                
                Selrifen.ManagedAPI.Logger.LogInfo("Collecting RSC backup jobs.");
                // StartDate and EndDate come from the base class and bound the collection window.
                var jobs = backupJobService
                    .CollectBackupJobsAsync(this.StartDate, this.EndDate)
                    .ConfigureAwait(false)
                    .GetAwaiter()
                    .GetResult();

                // Clients are read from the same service instance only after job collection has
                // finished.
                var clients = backupJobService.GetClients();

                Selrifen.ManagedAPI.Logger.LogInfo($"Submitting {clients.Count} clients to repository.");
                // Clients are inserted before the jobs are submitted, and the completion date is
                // set only after both.
                this.Repository.Client.BulkInsert(clients);

                Selrifen.ManagedAPI.Logger.LogInfo($"Submitting {jobs.Count} backup jobs to repository.");
                this.Repository.SubmitBackupJobs(jobs);

                Selrifen.ManagedAPI.Logger.LogInfo("Setting LCD.");
                this.Repository.SetComputedLatestCompletionDate(this.StartDate, this.EndDate);

                var serverVersion = backupJobService.GetServerVersionAsync().ConfigureAwait(false).GetAwaiter().GetResult();
                Selrifen.ManagedAPI.Logger.LogDomInfo("RubrikSecurityCloud: Server version is {0}", serverVersion);
                this.Repository.SetServerVersion(serverVersion);

                Selrifen.ManagedAPI.Logger.LogInfo("RubrikSecurityCloud: Exiting CollectBackupLog()");
            }
            catch (Selrifen.ManagedAPI.NoMoreRecordsToPlaybackException)
            {
                // Running out of recorded responses in playback ends the run without an error; the
                // steps after the call that threw do not run.
                Selrifen.ManagedAPI.Logger.LogInfo("RubrikSecurityCloud: Exiting CollectBackupLog() - Playback Finished");
            }
            catch (Exception ex)
            {
                Selrifen.ManagedAPI.Logger.LogDomError("Error while collecting backup data. Please review log for more details.{0}Error: {1}", Environment.NewLine, ex);
                // Any other failure is logged and rethrown as a CollectBackupException, with the
                // original kept as the inner exception.
                throw new Selrifen.ManagedAPI.CollectBackupException(ex.Message, ex);
            }
        }

        public void InitializeDI(bool enableCapturePlayback = false)
        {
            // A container built for the other capture mode is disposed and dropped, so the block
            // below rebuilds it with matching options.
            if (_serviceProvider != null && _serviceProviderCaptureMode != enableCapturePlayback)
            {
                _serviceProvider.Dispose();
                _serviceProvider = null;
            }

            // Nothing is built while ClientId is empty, which leaves _serviceProvider null.
            if (_serviceProvider == null && !string.IsNullOrEmpty(this.ClientId))
            {
                var services = new ServiceCollection();

                // IsCaptureOrPlayback is true only when capture is requested and the Capture
                // property is not None, and MaxParallelism is forced to 1 under the same test; the
                // retry count and delay are fixed at 5 and 10 seconds.
                var options = new ApiRepositoryOptions
                {
                    ClientId = this.ClientId,
                    ClientSecret = this.ClientSecret,
                    ApiHostName = this.ApiHostName,
                    PageSize = this.PageSize < 1 || this.PageSize > 1000 ? 200 : this.PageSize,
                    MaxRetries = 5,
                    RetryDelaySeconds = 10,
                    CollectReplication = this.CollectReplication == YesNoSelection.Yes,
                    CollectArchive = this.CollectArchive == YesNoSelection.Yes,
                    MaxParallelism = (enableCapturePlayback && this.Capture != Selrifen.Capture.Capture.None)
                        ? 1
                        : Math.Max(1, Math.Min(this.MaxParallelism, 8)),
                    IsCaptureOrPlayback = enableCapturePlayback && this.Capture != Selrifen.Capture.Capture.None,
                    LimitJobMessages = this.LimitJobMessages == YesNoSelection.Yes,
                    SuccessLogLimit = Math.Max(1, this.SuccessLogLimit),
                    FailedLogLimit = Math.Max(1, this.FailedLogLimit)
                };

                // The options and the HttpClient are registered as single instances, and the
                // scoped services resolved from this root provider also live as long as the
                // provider does.
                services.AddSingleton(options);
                services.AddScoped<IApiRepository, ApiRepository>();
                services.AddScoped<IBackupJobService, BackupJobService>();

                services.AddSingleton(CreateHttpClient(options, enableCapturePlayback));

                _serviceProvider = services.BuildServiceProvider();
                _serviceProviderCaptureMode = enableCapturePlayback;
            }
        }

        private HttpClient CreateHttpClient(ApiRepositoryOptions options, bool enableCapturePlayback)
        {
            // Only a capture-enabled build in Playback mode takes this path, and its client gets
            // no base address, timeout or default headers.
            if (enableCapturePlayback && this.Capture == Selrifen.Capture.Capture.Playback)
            {
                return new HttpClient();
            }

            var handler = new HttpClientHandler();

            // The base address comes from options.ApiBaseUrl, and the one-hour timeout replaces
            // HttpClient's 100-second default.
            return new HttpClient(handler)
            {
                BaseAddress = new Uri(options.ApiBaseUrl),
                Timeout = TimeSpan.FromHours(1),
                DefaultRequestHeaders =
                {
                    { "Accept", "application/json" },
                    { "cache-control", "no-cache" }
                }
            };
        }

        private void CheckServerProperties()
        {
            // Each check throws a CollectBackupException, which TestConnection rethrows unchanged.
            if (string.IsNullOrWhiteSpace(this.ClientId))
            {
                throw new Selrifen.ManagedAPI.CollectBackupException("'ClientId' property is empty.");
            }

            if (string.IsNullOrWhiteSpace(this.ClientSecret))
            {
                throw new Selrifen.ManagedAPI.CollectBackupException("'ClientSecret' property is empty.");
            }

            if (string.IsNullOrWhiteSpace(this.ApiHostName))
            {
                throw new Selrifen.ManagedAPI.CollectBackupException("'ApiHostName' property is empty.");
            }
        }

        private void InitializeCaptureUtil()
        {
            // Capture and Playback set matching flags and log the mode; any other value passes an
            // empty flag.
            switch (this.Capture)
            {
                case Selrifen.Capture.Capture.Capture:
                    CaptureUtil.SetCaptureFlag("capture");
                    Selrifen.ManagedAPI.Logger.LogDomInfo("Plugin is running in 'capture' mode");
                    break;

                case Selrifen.Capture.Capture.Playback:
                    CaptureUtil.SetCaptureFlag("playback");
                    Selrifen.ManagedAPI.Logger.LogDomInfo("Plugin is running in 'playback' mode");
                    break;

                default:
                    CaptureUtil.SetCaptureFlag(string.Empty);
                    break;
            }

            CaptureUtil.SetPluginVersion("RubrikSecurityCloud", "26E34708");
            // Recordings are kept under the repository's working directory.
            CaptureUtil.SetCaptureDirectory(this.Repository.WorkingDir);

            // CCE-2413: Set provider to always commit together toget performance.
            CaptureUtil.Get().GroupWritesInTransactions(true);
        }
    }
}
#nullable restore
