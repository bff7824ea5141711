/*
 * Implements the PPDM backup collector and connection test for the Selrifen host, driven by the
 * configured plugin properties. TestConnection validates the server settings, opens a one-client
 * HTTP pool and lists storage systems. CollectBackupLog first sets up the capture utility, then
 * DoCollectBackupLog widens StartDate by the look-back hours and picks a parallelism. It builds an
 * API mapper unless in playback mode, then fetches activities, optional parent activities, assets
 * and protection policies through MapperForCapture. BackupJobMapper converts these into backup
 * jobs, which are submitted with their clients before the latest completion date is computed.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using PowerProtectDM.Api;
using PowerProtectDM.Api.Dto;
using PowerProtectDM.Mappers;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Security;
using System.Text;

namespace PowerProtectDM
{
    /// <summary>
    /// The revision descriptor gives the same value for minimum and maximum supported revision, so
    /// only that single revision is accepted.
    /// </summary>
    [Plugin("PowerProtectDM", "1.0", "PowerProtectDM", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public class PowerProtectDMPlugin : SelrifenPlugin, IBackupCollector, ITestConnection
    {
        /// <summary>
        /// Zero hours means StartDate is not moved back.
        /// </summary>
        const int DefaultActivityLookBackHours = 0;
        /// <summary>
        /// Used when ActivityLookBack is No; DoCollectBackupLog clamps the configured value to the
        /// range 1..MaxParentActivityChunkSize.
        /// </summary>
        const int DefaultParentActivityChunkSize = 125;
        const int MaxParentActivityChunkSize = 142;
        /// <summary>
        /// TestConnection always uses this count regardless of the parallel settings.
        /// </summary>
        const int DefaultNumberOfParallelRequests = 1;

        #region Plugin properties


        /// <summary>
        /// CheckServerProperties also rejects an empty value, which covers the playback-free paths.
        /// </summary>
        [PluginProperty(Description ="PPDM Server")]
        [Required]
        public string PPDMServer { get; set; }

        [PluginProperty(Description = "User name")]
        public string UserName { get; set; }

        [PluginProperty(Description = "Password", IsPassword = true)]
        public string Password { get; set; }

        /// <summary>
        /// Kept as a string and inserted verbatim into the server URL.
        /// </summary>
        [PluginProperty(Description = "Port", Default = "8443", IsHidden = true)]
        public string RestApiPort { get; set; }

        [PluginProperty(Description = "Page Size", Default = 100, IsHidden = true)]
        public long PageSize { get; set; }

        [PluginProperty(Description = "Retry TimeOut Seconds", Default = 30, IsHidden = true)]
        public int RetryTimeOutSeconds { get; set; }

        [PluginProperty(Description = "Max Retries", Default = 5, IsHidden = true)]
        public int MaxRetries { get; set; }

        [PluginProperty(Description = "DateTime Api Format", Default = "yyyy-MM-ddTHH:mm:ssZ", IsHidden = true)]
        public string DateTimeApiFormat { get; set; }

        /// <summary>
        /// In Capture or Playback mode requests are forced to a single one. In Playback no API
        /// client is built and server properties are not checked.
        /// </summary>
        [PluginProperty(Description = "Capture Mode", Default = Capture.None, IsHidden = true)]
        public Capture Capture { get; set; }

        /// <summary>
        /// Yes fetches single-level activities and skips the parent-activity lookup; No enables the
        /// chunked parent lookup.
        /// </summary>
        [PluginProperty(Description = "Retrieve activity look back", Default = YesNoSelection.No, IsHidden = true)]
        public YesNoSelection ActivityLookBack { get; set; }

        /// <summary>
        /// Hours subtracted from StartDate before fetching; negative values are treated as 0.
        /// </summary>
        [PluginProperty( 
            Description = "Retrieve activity look back (hours)",
            DropDown = DropDown.Editable,
            IsHidden = true,
            MasterPropertyId = "ActivityLookBack",
            VisibleIfEqualToValue = new object[] { YesNoSelection.Yes },
            Default = DefaultActivityLookBackHours,
            MasterEqualToValueThisSetToValue = new object[] { YesNoSelection.Yes, DefaultActivityLookBackHours }
            )]
        public int ActivityLookBackHours { get; set; }

        /// <summary>
        /// Values below 1 become 1 and values above 142 become 142 before use.
        /// </summary>
        [PluginProperty(
          Description = "Retrieve parent activity chunk size",
          DropDown = DropDown.Editable,
          IsHidden = true,
          MasterPropertyId = "ActivityLookBack",
          VisibleIfEqualToValue = new object[] { YesNoSelection.No },
          Default = DefaultParentActivityChunkSize,
          MasterEqualToValueThisSetToValue = new object[] { YesNoSelection.No, DefaultParentActivityChunkSize }
          )]
        public int ParentActivityChunkSize { get; set; }
             
        [PluginProperty(Description = "Parallelise api requests", Default = YesNoSelection.No, IsHidden = true)]
        public YesNoSelection ParalleliseApiRequests { get; set; }

        /// <summary>
        /// Only used when ParalleliseApiRequests is Yes and Capture is None; otherwise one request
        /// is used.
        /// </summary>
        [PluginProperty(
         Description = "Number of parallel requests",
         DropDown = DropDown.Editable,
         IsHidden = true,
         MasterPropertyId = "ParalleliseApiRequests",
         VisibleIfEqualToValue = new object[] { YesNoSelection.Yes },
         Default = DefaultNumberOfParallelRequests,
         MasterEqualToValueThisSetToValue = new object[] { YesNoSelection.Yes, DefaultNumberOfParallelRequests }
         )]
        public int NumberOfParallelRequests { get; set; }

        /// <summary>
        /// Passed to BackupJobMapper as a bool.
        /// </summary>
        [PluginProperty(Description = "Consider a skipped backup job as a success", Default = YesNoSelection.No, IsHidden = true)]
        public YesNoSelection HandleSkippedJobAsSuccess { get; set; }

        #endregion

        /// <summary>
        /// Assumes Repository is a SelrifenDataContext; any other type throws InvalidCastException
        /// here.
        /// </summary>
        string CapturePathActual => ((SelrifenDataContext)Repository).WorkingDir;

        /// <summary>
        /// Throws on the first empty property, checked in the order server, user name, password,
        /// port. TestConnection rewraps this as TestConnectionException with the same message.
        /// </summary>
        private void CheckServerProperties()
        {
            if (string.IsNullOrEmpty(PPDMServer))
            {
                throw new CollectBackupException("'PPDM' Server name property is empty");
            }
            if (string.IsNullOrEmpty(UserName))
            {
                throw new CollectBackupException("'User Name' server property is empty");
            }
            if (string.IsNullOrEmpty(Password))
            {
                throw new CollectBackupException("'Password' server property is empty");
            }
            if (string.IsNullOrEmpty(RestApiPort))
            {
                throw new CollectBackupException("'Port' server property is empty");
            }
        }

        /// <summary>
        /// Flattens nested AggregateExceptions, then walks each inner exception's InnerException
        /// chain, writing one line per non-empty message. For example, an aggregate holding an HTTP
        /// error that wraps a socket error yields two lines.
        /// </summary>
        private string GetAggregateExceptionMessage(AggregateException aggEx)
		{
            var retVal = new StringBuilder();
            foreach (var ex in aggEx.Flatten().InnerExceptions)
            {
                var tempEx = ex;
                while (tempEx != null)
                {
                    if (!string.IsNullOrEmpty(tempEx.Message))
                    {
                        retVal.AppendLine(tempEx.Message);
                    }
                    tempEx = tempEx.InnerException;
                }
            }
            return retVal.ToString();
        }

        /// <summary>
        /// Must run before any MapperForCapture work, because it sets the plugin version, the
        /// capture directory from the repository's WorkingDir and the mode flag. Capture.None
        /// leaves the flag empty.
        /// </summary>
        void InitializeCaptureUtil()
        {
            string captureFlag;
            switch (Capture)
            {
                case Capture.Capture:
                    captureFlag = "capture";
                    Logger.LogDomInfo("Plugin is running in 'capture' mode");
                    break;
                case Capture.Playback:
                    captureFlag = "playback";
                    Logger.LogDomInfo("Plugin is running in 'playback' mode");
                    break;
                default:
                    captureFlag = "";
                    break;
            }

            CaptureUtil.SetPluginVersion("PowerProtectDM", GetBuildFromManagedPlugin());
            CaptureUtil.SetCaptureDirectory(CapturePathActual);
            CaptureUtil.SetCaptureFlag(captureFlag);
            CaptureUtil.Get().GroupWritesInTransactions(true);
        }

        /// <summary>
        /// poolSize matches the request parallelism passed to the API client, and the caller owns
        /// and disposes the returned pool.
        /// </summary>
        HttpClientPool InitializeHttpClientPool(int poolSize)
        {
            var url = new Uri($"https://{PPDMServer}:{RestApiPort}{Const.ApiBaseUrl}");
            return new HttpClientPool(poolSize, handler => handler.ServerCertificateCustomValidationCallback = null, url);
        }

        /// <summary>
        /// Fixed build string passed to CaptureUtil.SetPluginVersion.
        /// </summary>
        public string GetBuildFromManagedPlugin()
        {
            return "26E34708";
        }

        #region ITestConnection implementation

        /// <summary>
        /// Any failure, including empty properties, surfaces as TestConnectionException carrying
        /// only the message. An empty storage list only logs a warning and still counts as success.
        /// </summary>
        public void TestConnection()
        {
            try
            {
                CheckServerProperties();
                // The using block disposes the pool before success is logged.
                using (var httpClientFactory = InitializeHttpClientPool(poolSize: DefaultNumberOfParallelRequests))
                {
                    var apiClient = new PowerProtectDMApiClient(httpClientFactory, UserName, Password, PageSize, DateTimeApiFormat, RetryTimeOutSeconds, MaxRetries, DefaultNumberOfParallelRequests);
                    try
                    {
                        var storageSystems = apiClient.GetStorageSystemsList();
                        if (!storageSystems.Any())
                        {
                            Logger.LogWarn("No Storage Systems returned during test request. Please check your PowerProtect DataManager settings.");
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(ex.Message ?? "");
                    }
                }

                Logger.LogDomInfo("Test connection successful.");
            }
            catch (Exception ex)
            {
                throw new TestConnectionException(ex.Message);
            }
         }
    
        #endregion

        #region IBackupCollector

        /// <summary>
        /// InitializeCaptureUtil runs outside the try, so its failures are not logged or wrapped
        /// here. Collection failures are logged, with aggregate messages flattened, and rethrown as
        /// CollectBackupException keeping the original as inner exception.
        /// </summary>
        public void CollectBackupLog()
        {
            Logger.LogInfo("CollectBackupLog managed plugin entry point...");
            InitializeCaptureUtil();
            try
            {
                DoCollectBackupLog(BackupUpdateType.BackupLog);
            }
            catch (Exception ex)
            {
                Logger.LogDomError($"Error found while collecting backup data. Please review log for detail.{Environment.NewLine}Error: {(ex is AggregateException ? GetAggregateExceptionMessage(ex as AggregateException) : ex.Message)}");
                throw new CollectBackupException(ex.Message, ex);
            }
        }

        private void DoCollectBackupLog(BackupUpdateType backupUpdateType)
        {
            // Example: StartDate 10:00 with 6 look-back hours becomes 04:00. The moved StartDate
            // is used both for the activity query and for SetComputedLatestCompletionDate.
            int lookbackHours = ActivityLookBackHours;
            if (lookbackHours < 0)
            {
                lookbackHours = 0;
            }
            // We need to subtact on the StartDate so SelrifenDataContext.SetComputedLatestCompletionDate() sets the correct one
            StartDate = StartDate.AddHours(-1 * lookbackHours);
            Logger.LogDomInfo($"DoCollectBackupLog >> Hours to substract {lookbackHours} - adjusted StartDate to: {StartDate.ToString()}");
            // Capture modes override the parallel setting with 1.
            int parallelRequestNumber = ParalleliseApiRequests == YesNoSelection.Yes ? NumberOfParallelRequests : 1;
            if (Capture != Capture.None)
            {
                parallelRequestNumber = 1;
            }
            Logger.LogDebug($"NumberOfParallelRequests: {parallelRequestNumber}");
            bool getSingleLevelActivities = ActivityLookBack == YesNoSelection.Yes;

            // Both stay null in Playback, so MapperForCapture receives no API mapper and the pool
            // is never created.
            MapperForApi mapperApi = null;
            HttpClientPool httpClientPool = null;
            if (Capture != Capture.Playback)
            {
                CheckServerProperties();
                httpClientPool = InitializeHttpClientPool(parallelRequestNumber);
                var apiClient = new PowerProtectDMApiClient(httpClientPool, UserName, Password, PageSize, DateTimeApiFormat, RetryTimeOutSeconds, MaxRetries, parallelRequestNumber);
                mapperApi = new MapperForApi(apiClient, backupUpdateType);
            }

            var mapperCapture = new MapperForCapture(backupUpdateType, mapperApi);
            Stopwatch stopWatch = Stopwatch.StartNew();
            // The getSingleLevelActivities flag is handed on to the mapper, which decides how
            // activities are fetched.
            List<JobActivityDto> activities = mapperCapture.GetJobActivities(StartDate, EndDate, getSingleLevelActivities);
            stopWatch.Stop();
            Logger.LogInfo($"{activities?.Count} Activities fetched and took {stopWatch.ElapsedMilliseconds}ms.");

            List<JobActivityDto> parentActivities = null;

            // Parent activities are fetched only in the chunked mode; in single-level mode
            // parentActivities stays null when passed to BackupJobMapper.
            if (!getSingleLevelActivities)
            {
                stopWatch = Stopwatch.StartNew();
                var parentActivityChunkSize = ParentActivityChunkSize;
                if (parentActivityChunkSize < 1)
                {
                    parentActivityChunkSize = 1;
                }
                parentActivityChunkSize = Math.Min(parentActivityChunkSize, MaxParentActivityChunkSize);
                Logger.LogDebug($"ParentActivityChunkSize: {parentActivityChunkSize}");
                parentActivities = mapperCapture.GetParentJobActivities(activities, parentActivityChunkSize);
                stopWatch.Stop();
                Logger.LogInfo($"{parentActivities?.Count} parent activities fetched and took {stopWatch.ElapsedMilliseconds}ms.");
            }

            // Restart zeroes the elapsed time, so each log line reports only its own phase.
            stopWatch.Restart();
            var clients = mapperCapture.GetAssets();
            stopWatch.Stop();
            Logger.LogInfo($"{clients?.Count} clients fetched and took {stopWatch.ElapsedMilliseconds}ms.");

            stopWatch.Restart();
            var protPolicies = mapperCapture.GetProtectionPolicies();
            stopWatch.Stop();
            Logger.LogInfo($"{protPolicies?.Count} protection policies fetched and took {stopWatch.ElapsedMilliseconds}ms.");

            // Joins activities, parents, clients and policies into jobs; the last argument
            // controls whether skipped jobs count as successes.
            var mapperBackupJob = new BackupJobMapper(Server, activities, parentActivities, clients, protPolicies, HandleSkippedJobAsSuccess == YesNoSelection.Yes);

            Logger.LogInfo("Converting PowerProtectDM jobs activities to Selrifen jobs...");
            stopWatch.Restart();
            var backupJobs = mapperBackupJob.GetBackupJobs();
            stopWatch.Stop();
            Logger.LogInfo($"Converting {backupJobs.Count} PowerProtectDM activities to Selrifen jobs took {stopWatch.ElapsedMilliseconds}ms");

            // Disposed after all API fetches and conversion but before repository writes. The
            // null-conditional covers Playback, where no pool exists.
            httpClientPool?.Dispose();
            // Clients are inserted only when there are any, and before the jobs that refer to them
            // are submitted.
            if (mapperBackupJob.GetClients(backupJobs).Any())
            {
                Logger.LogInfo("Submitting clients to repository...");
                Repository.Client.BulkInsert(mapperBackupJob.GetClients(backupJobs));
            }

            Logger.LogInfo("Submitting backup jobs to repository...");
            Repository.SubmitBackupJobs(backupJobs);
            Logger.LogInfo("Setting LCD...");
            // Uses the look-back-adjusted StartDate, as the comment above the adjustment requires.
            Repository.SetComputedLatestCompletionDate(StartDate, EndDate);
        }
     
        #endregion
    }
}
