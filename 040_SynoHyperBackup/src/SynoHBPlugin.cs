/*
 * Exposes a backup-collection plugin to its host framework. Host-set properties describe the
 * server connection, and two entry points use them. The connection test builds a
 * dependency-injection container, checks the properties and calls the API repository's connection
 * test. Collection first sets up the capture utility for capture, playback or neither. It then
 * builds the same container, connects unless in playback, and gathers backup jobs over a widened
 * date window. Only when jobs come back does it submit server version, platform, clients, jobs and
 * latest completion date to the host repository.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Microsoft.Extensions.DependencyInjection;
using SynoHyperBackup.BLL;
using SynoHyperBackup.DAL;
using SynoHyperBackup.Dto;
using SynoHyperBackup.Helpers;
using SynoHyperBackup.IoC.Repositories;
using SynoHyperBackup.IoC.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SynoHyperBackup
{
    [Plugin("SynoHyperBackup", "1.0", "Synology", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public class SynoHBPlugin : SelrifenPlugin, IBackupCollector, ITestConnection
    {
        /// <summary>
        /// Returned by GetBuildFromManagedPlugin and registered with the capture utility as the
        /// plugin version, so both always report the same value.
        /// </summary>
        private const string BuildVersion = "26E34708";

        #region server properties

        [PluginProperty(Description = "API Hostname or IP")]
        public string SynologyBaseURL { get; set; }

        [PluginProperty(Description = "Uses SSL", Default = YesNoSelection.No)]
        public YesNoSelection UseSSL { get; set; }

        [PluginProperty(Description = "Username")]
        public string UserName { get; set; }

        [PluginProperty(Description = "Password", IsPassword = true)]
        public string Password { get; set; }

        [PluginProperty(Description = "API Port", Default = "5000", IsHidden = true)]
        public string APIPort { get; set; }

        /// <summary>
        /// Playback skips the live connection in DoCollectBackupLog. Capture and Playback also set
        /// the capture utility's flag, and any other value leaves the flag empty.
        /// </summary>
        [PluginProperty(Description = "Capture mode", Default = Selrifen.Capture.Capture.None, IsHidden = true)]
        public Selrifen.Capture.Capture CaptureMode { get; set; }

        /// <summary>
        /// This and RetryCount are copied into the credential singleton handed to the API layer;
        /// nothing in this class retries on its own.
        /// </summary>
        [PluginProperty(Description = "Request retry wait time out (seconds)", Default = 330, IsHidden = true)]
        public int RetryWaitTimeoutSeconds { get; set; }

        [PluginProperty(Description = "Request retry count", Default = 5, IsHidden = true)]
        public int RetryCount { get; set; }

        #endregion

        /// <summary>
        /// Stays null until InitializeDI first runs; after that, every later call on this instance
        /// reuses it, so property changes no longer reach a credential that has already been
        /// resolved.
        /// </summary>
        private ServiceProvider _serviceProvider;

        /// <summary>
        /// The capture directory is the repository's working directory, so Repository must be a
        /// SelrifenDataContext or this cast throws.
        /// </summary>
        private string CapturePathActual => ((SelrifenDataContext)Repository).WorkingDir;

        #region ctor
        public SynoHBPlugin()
        {
        }
        #endregion

        #region Test Connection
        /// <summary>
        /// The container is built first, then the properties are checked before any network call.
        /// Every failure, including an empty property, is logged and rethrown as a
        /// TestConnectionException carrying msg, which holds text only if the repository call
        /// filled it in.
        /// </summary>
        public void TestConnection()
        {
            string msg = string.Empty;

            try
            {
                Logger.LogInfo("Initializing DI...");
                InitializeDI();
                CheckServerProperties();
                // Blocks synchronously on the async connection test; on a false result, the
                // repository's msg goes into both the log and the exception.
                if (_serviceProvider.GetService<IApiRepository>().TestConnection(out msg, logout: true).ConfigureAwait(false).GetAwaiter().GetResult())
                {
                    Logger.LogDomInfo("Test connection successful.");
                }
                else
                {
                    Logger.LogDomError("Test connection failed. " + msg);
                    throw new TestConnectionException(msg);
                }
            }
            catch (Exception ex)
            {
                Logger.LogDomError("Test connection failed. " + ex.Message);
                Logger.LogError(ex.ToString());

                throw new TestConnectionException(msg);
            }
        }
        #endregion

        /// <summary>
        /// Returns the constant, not anything read from the server.
        /// </summary>
        public string GetBuildFromManagedPlugin()
        {
            return BuildVersion;
        }

        #region Collect Backup Log
        /// <summary>
        /// Capture settings are applied before any work, so capture or playback covers the whole
        /// collection. An AggregateException is reduced to the joined messages of all its nested
        /// exceptions.
        /// </summary>
        public void CollectBackupLog()
        {
            Logger.LogInfo("CollectBackupLog managed plugin entry point...{0}", Environment.NewLine);
            InitializeCaptureUtil();

            try
            {
                DoCollectBackupLog(BackupUpdateType.BackupLog);
            }
            catch (Exception ex)
            {
                throw new CollectBackupException(string.Format(
                    "Error found while collecting backup data. Please review log for detail.{0}Error: {1}",
                    Environment.NewLine, ex is AggregateException ? GetAggregateExceptionMessage(ex as AggregateException) : ex.Message));
            }
        }

        private void DoCollectBackupLog(BackupUpdateType backupUpdateType)
        {
            string msg = string.Empty;

            Logger.LogDomInfo("Synology Hyper Backup: Collecting backup data for {0}...", Server);
            Logger.LogInfo("Initializing DI...");
            InitializeDI();

            try
            {
                bool connected = false;
                // In playback the server is never contacted, so connected stays false and the
                // playback test below lets collection go ahead anyway.
                if (CaptureMode != Selrifen.Capture.Capture.Playback)
                {
                    Logger.LogDomInfo("Synology Hyper Backup: Establishing connection ");
                    connected = _serviceProvider.GetService<IApiRepository>().TestConnection(out msg, false).ConfigureAwait(false).GetAwaiter().GetResult();
                }

                if (connected || CaptureMode == Selrifen.Capture.Capture.Playback)
                {
                    // Widens the window by writing back to the property. A StartDate of 08:00
                    // becomes 20:00 on the previous day, and the shifted value stays on the plugin
                    // for later reads.
                    StartDate = StartDate.AddHours(-12);
                    IBackupJobService backupService = _serviceProvider.GetService<IBackupJobService>();
                    List<BackupJob> backupJobs = new List<BackupJob>();

                    switch (backupUpdateType)
                    {
                        case BackupUpdateType.BackupLog:
                            Logger.LogDomInfo("Collecting Backup jobs...");
                            backupJobs = backupService.CollectBackupJobs(CaptureMode, StartDate, EndDate).ConfigureAwait(false).GetAwaiter().GetResult();
                            break;
                        // This branch leaves the list empty, so the submission block below is
                        // skipped.
                        case BackupUpdateType.InProgressJobs:
                            Logger.LogInfo("Collecting In Progress Not Implemented...");
                            break;
                    }

                    //BPI-39912: adding a check to make sure we're not processing empty/disconnected backjob response
                    if (backupJobs != null && backupJobs.Any())
                    {
                        // Reached only when at least one job came back. With none, nothing is
                        // submitted, not even version or clients, and no error is raised.
                        Logger.LogInfo("Submitting Server Version to repository...");
                        Repository.SetServerVersion(backupService.GetServerVersion());
                        Repository.SetServerPlatform(backupService.GetServerPlatform());

                        var clients = backupService.GetClients();
                        Logger.LogInfo($"Submitting {clients.Count} clients to repository...");
                        Repository.Client.BulkInsert(clients);

                        Logger.LogInfo($"Submitting {backupJobs.Count} Backup Jobs to repository...");
                        Repository.SubmitBackupJobs(backupJobs);

                        //BPI-39359
                        Logger.LogInfo("Setting Latest Completion Date");
                        // The date comes from the same service instance that collected the jobs;
                        // the second argument is passed as null.
                        Repository.SetLatestCompletionDate(backupService.GetLatestCompletionDate(), null);
                    }
                }
                else
                {
                    // The connection test's msg is appended so the cause reaches the host's log.
                    string errorMessage = $"Unable to connect to the synology server {SynologyBaseURL}. Please review log for more details. {msg}";
                    Logger.LogDomError(errorMessage, Environment.NewLine);
                    throw new CollectBackupException(errorMessage);
                }
            }
            catch (Exception ex)
            {
                // Any failure in the block, including the CollectBackupException thrown above, is
                // logged with full detail and rewrapped using its message.
                Logger.LogDomError("Error while collecting backup data. Please review log for more details.{0}Error: {1}", Environment.NewLine, ex);
                throw new CollectBackupException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Flatten unwraps nested AggregateExceptions, then each remaining exception's
        /// InnerException chain is walked. For one inner exception with message A wrapping one with
        /// message B, the result is A and B on separate lines. Empty messages are skipped.
        /// </summary>
        private string GetAggregateExceptionMessage(AggregateException aggEx)
        {
            var sb = new StringBuilder();

            foreach (var ex in aggEx.Flatten().InnerExceptions)
            {
                Exception ie = ex;
                do
                {
                    if (!string.IsNullOrEmpty(ie.Message))
                    {
                        sb.AppendLine(ie.Message);
                    }
                    ie = ie.InnerException;
                }
                while (ie != null);
            }

            return sb.ToString();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The null guard means the container is built only once, so TestConnection and
        /// DoCollectBackupLog can both call this safely in any order.
        /// </summary>
        private void InitializeDI()
        {
            if (_serviceProvider == null)
            {
                ServiceCollection serviceCollection = new ServiceCollection();

                // Service
                serviceCollection.AddScoped<IBackupJobService, BackupJobService>();

                // Repository
                serviceCollection.AddScoped<IApiRepository, ApiRepository>();

                // Credential information
                serviceCollection.AddSingleton<SynoRestApiCredential>(s => new SynoRestApiCredential()
                {
                    WebConsoleURL = SynologyBaseURL?.Trim().TrimEnd('/'),
                    APIPort = APIPort,
                    User = UserName,
                    Password = Password,
                    RetryCount = RetryCount,
                    RetryWaitTimeoutSeconds = RetryWaitTimeoutSeconds,
                    UsesSSL = this.UseSSL == YesNoSelection.Yes ? true : false
                });

                // The credential factory runs on first resolution, not here. The URL loses
                // surrounding spaces and every trailing slash, so " nas01// " becomes "nas01", and
                // a null URL stays null.
                _serviceProvider = serviceCollection.BuildServiceProvider();
            }
        }

        /// <summary>
        /// Only CollectBackupLog calls this, so TestConnection never changes the capture settings.
        /// </summary>
        private void InitializeCaptureUtil()
        {
            string captureMode;

            switch (CaptureMode)
            {
                case Selrifen.Capture.Capture.Capture:
                    captureMode = "capture";
                    Logger.LogDomInfo("Synology is running in 'capture' mode");
                    break;
                case Selrifen.Capture.Capture.Playback:
                    captureMode = "playback";
                    Logger.LogDomInfo("Synology is running in 'playback' mode");
                    break;
                // None, or any other value, gives an empty flag.
                default:
                    captureMode = string.Empty;
                    break;
            }

            CaptureUtil.SetPluginVersion("SynoHyperBackup", BuildVersion);
            CaptureUtil.SetCaptureDirectory(CapturePathActual);
            CaptureUtil.SetCaptureFlag(captureMode);
            CaptureUtil.Get().GroupWritesInTransactions(true);
        }

        /// <summary>
        /// Checks stop at the first empty property. IsNullOrEmpty accepts whitespace, so a value
        /// made only of spaces passes.
        /// </summary>
        private void CheckServerProperties()
        {
            if (string.IsNullOrEmpty(SynologyBaseURL))
            {
                throw new TestConnectionException("'API Hostname or IP' server property is empty");
            }
            if (string.IsNullOrEmpty(UserName))
            {
                throw new TestConnectionException("'Username' server property is empty");
            }
            if (string.IsNullOrEmpty(Password))
            {
                throw new TestConnectionException("'Password' server property is empty");
            }
            if (string.IsNullOrEmpty(APIPort))
            {
                throw new TestConnectionException("'API Port' server property is empty");
            }
        }
        #endregion
    }
}
