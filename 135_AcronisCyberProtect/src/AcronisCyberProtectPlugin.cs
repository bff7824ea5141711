/*
 * Connects a host plugin to a backup console's REST API and collects its backup jobs. The
 * configurable properties are copied into a RestApiCredential, which TestConnection uses to
 * authenticate and which collection hands to ApiMapper. Both collection entry points first set up
 * the capture utility (record, replay or neither). They then run one shared routine that converts
 * the UTC collection window to local time and fetches activities and resources. It maps these into
 * either completed or in-progress backup jobs plus clients and submits them to the repository, and
 * any collection failure is rethrown as CollectBackupException with a flattened message.
 */
using AcronisCyberProtect.Api;
using AcronisCyberProtect.Api.Dto;
using AcronisCyberProtect.Api.Models;
using AcronisCyberProtect.Common;
using static AcronisCyberProtect.Common.Constants;
using AcronisCyberProtect.Mappers;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace AcronisCyberProtect
{
    /// <summary>
    /// The revision descriptor sets both the minimum and maximum supported revision to 55, so the
    /// declared range covers that single revision.
    /// </summary>
    [Plugin("AcronisCyberProtect", "1.0", "Acronis", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public class AcronisCyberProtectPlugin : SelrifenPlugin, IBackupCollector, IInProgressJobsCollector, ITestConnection
    {
        #region "Plugin Attributes Property"

        [PluginProperty(Description = "Acronis Cyber Protect Console URL")]
        public string AcronisCyberProtectBaseURL { get; set; }

        [PluginProperty(Description = "Username")]
        public string UserName { get; set; }

        [PluginProperty(Description = "Password", IsPassword = true)]
        public string Password { get; set; }

        /// <summary>
        /// Hidden and defaulting to None; it selects the flag passed to CaptureUtil and, in
        /// Playback, lets collection skip the server property checks.
        /// </summary>
        [PluginProperty(Description = "Capture mode", Default = Selrifen.Capture.Capture.None, IsHidden = true)]
        public Selrifen.Capture.Capture CaptureMode { get; set; }

        /// <summary>
        /// Like RetryCount and ApiRequestTimeoutSeconds, this is copied unchanged into
        /// ApiCredential for the REST client.
        /// </summary>
        [PluginProperty(Description = "Acronis Cyber Protect retry time out (seconds)", Default = 330, IsHidden = true)]
        public int RetryWaitTimeoutSeconds { get; set; }

        [PluginProperty(Description = "Acronis Cyber Protect retry count", Default = 5, IsHidden = true)]
        public int RetryCount { get; set; }

        /// <summary>
        /// The initializer matches the attribute default, so the value is 300 even if the host
        /// never assigns the property.
        /// </summary>
        [PluginProperty(Description = "API Request timeout (seconds)", Default = 300, IsHidden = true)]
        public int ApiRequestTimeoutSeconds { get; set; } = 300;

        /// <summary>
        /// Specifies how many number of hours the activity capture period should be moved elapsed when Backup log is collected.
        /// </summary>
        [PluginProperty(Description = "Retrieve activity look back (hours)", Default = ActivityLookBackHours.Hours0, IsHidden = true)]
        public ActivityLookBackHours ActivityLookBack { get; set; }

        #endregion

        #region "Properties"
        /// <summary>
        /// Where plugin will store captured data
        /// </summary>
        private string CapturePathActual
        {
            get
            {
                // The repository's working directory doubles as the capture directory for
                // recording and replaying API responses.
                return Repository.WorkingDir;
            }
        }

        /// <summary>
        /// RESTful API Credential Data for Web Api Customized
        /// </summary>
        public RestApiCredential ApiCredential
        {
            get
            {
                // A new credential is built on every read, so property changes made after
                // construction are picked up by the next client or mapper created.
                var apiCredential = new RestApiCredential();
                apiCredential.AcronisCyberProtectBaseURL = AcronisCyberProtectBaseURL?.Trim().TrimEnd('/');
                apiCredential.Login = UserName;
                apiCredential.Password = Password;
                apiCredential.RetryCount = RetryCount;
                apiCredential.RetryWaitTimeoutSeconds = RetryWaitTimeoutSeconds;
                apiCredential.ApiRequestTimeoutSeconds = ApiRequestTimeoutSeconds;

                return apiCredential;
            }
        }

        #endregion

        #region "ITestConnection"

        public void TestConnection()
        {
            // One generic message is shown to the user for every failure; the specific cause goes
            // only to the logs.
            var errorMessage = "Acronis Cyber Protect Console URL or credential is invalid.";

            try
            {
                // Validation runs before any network call; its TestConnectionException is caught
                // below and replaced with the generic message.
                CheckServerProperties();

                var apiProvider = new RestApiClient(ApiCredential);

                // Try connection
                var result = apiProvider.Authenticate();
                // The exception thrown here is itself caught by the catch block below, which logs
                // again and throws a fresh TestConnectionException with the same message.
                if (result == false)
                {
                    Logger.LogDomError(string.Format("Test connection failed. {0}", errorMessage));
                    throw new TestConnectionException(errorMessage);
                }

                Logger.LogDomInfo("Test connection successful.");
            }
            catch (Exception ex)
            {
                Logger.LogDomError(string.Format("Test connection failed. {0}: {1}", errorMessage, ex.Message));
                Logger.LogError(ex.ToString());
                throw new TestConnectionException(errorMessage);
            }
        }

        #endregion

        #region "ICollector"

        public string GetBuildFromManagedPlugin()
        {
            // The same literal is passed to CaptureUtil.SetPluginVersion in InitializeCaptureUtil.
            return "26E34708";
        }

        /// <summary>
        /// Collects completed backup jobs
        /// </summary>
        public void CollectBackupLog()
        {
            Logger.LogInfo("CollectBackupLog managed plugin entry point...");

            // Initialize capture util folder for capture and playback
            InitializeCaptureUtil();

            // Capture setup runs before the try, so an exception from it reaches the host without
            // the CollectBackupException wrapping.
            try
            {
                DoCollectBackupLog(BackupUpdateType.BackupLog);
            }
            catch (Exception ex)
            {
                // An AggregateException is reduced to every nested message via
                // GetAggregateExceptionMessage, other exceptions contribute only their own
                // Message, and the caught exception is attached as the inner exception.
                throw new CollectBackupException(
                    String.Format("Error found while collecting backup data. Please review log for detail.{0}Error: {1}",
                                  Environment.NewLine,
                                  ex is AggregateException
                                    ? GetAggregateExceptionMessage(ex as AggregateException)
                                    : ex.Message),
                    ex);
            }
        }

        /// <summary>
        /// Collects in progress backup jobs
        /// </summary>
        public void CollectInProgressJobs()
        {
            Logger.LogInfo("CollectInProgressJobs managed plugin entry point...");

            // Initialize capture util folder for capture and playback
            InitializeCaptureUtil();

            try
            {
                DoCollectBackupLog(BackupUpdateType.InProgressJobs);
            }
            catch (Exception ex)
            {
                // The wrapping matches CollectBackupLog, but here the caught exception is carried
                // only through its message text.
                throw new CollectBackupException(
                    String.Format("Error found while collecting backup data. Please review log for detail.{0}Error: {1}",
                                  Environment.NewLine,
                                  ex is AggregateException
                                    ? GetAggregateExceptionMessage(ex as AggregateException)
                                    : ex.Message));
            }
        }

        /// <summary>
        /// Performs the real activity to collect the backup log
        /// </summary>
        private void DoCollectBackupLog(BackupUpdateType backupUpdateType)
        {
            // Check no null or empty values for Acronis Server properties
            if (CaptureMode != Selrifen.Capture.Capture.Playback)
                CheckServerProperties();

            // Read Local Start Time from UTC DateTime
            var localStartTime = TimeZoneInfo.ConvertTimeFromUtc(StartDate, TimeZone);
            // Both ends of the window are converted with the host's TimeZone, e.g. an EndDate of
            // 10:00 UTC in a UTC+2 zone becomes 12:00 local.
            var localEndTime = TimeZoneInfo.ConvertTimeFromUtc(EndDate, TimeZone);

            // Adjust Start Time by the activity look back
            localStartTime = localStartTime.AddHours(-1 * (int)ActivityLookBack);
            // Only the start moves back, by the enum's numeric value taken as hours. For example,
            // a value of 6 turns a 12:00 start into 06:00 while the end stays put, so earlier
            // activities are fetched again.
            Logger.LogDomInfo("DoCollectBackupLog adjusted StartDate to: " + localStartTime.ToString());

            // Type carries the collection kind into the mapper alongside the window and a page
            // size of 200.
            var request = new JobRequestParams
            {
                PageSize = 200,
                StartTime = localStartTime,
                EndTime = localEndTime,
                Type = backupUpdateType
            };
            // A fresh mapper and credential are built for every run, so no API state is shared
            // between calls.
            var apiMapper = new ApiMapper(ApiCredential, request);

            // Fetch activities
            AcronisJobsDto jobsDto = apiMapper.GetActivities();
            // Resources are fetched with the activities because both JobMapper methods need both
            // lists to build jobs and clients.
            List<ResourceDto> resourcesDto = apiMapper.GetResources();

            // This stays null if the switch matches neither case, which the check before
            // BulkInsert handles.
            List<Selrifen.ManagedAPI.Client> clients = null;

            #region Collect Jobs and Submit To Boceda Capture Database

            switch (backupUpdateType)
            {
                case BackupUpdateType.BackupLog:
                    {
                        // Backup Jobs
                        Logger.LogDomInfo("Collecting Backup jobs...");
                        // The mapper fills clients through the out parameter alongside the job
                        // list, and those clients are submitted after the switch.
                        var backupJobs = JobMapper.GetBackupJobs(jobsDto, resourcesDto, out clients);
                        // A null or empty job list is not submitted; only a log line with the
                        // start time in epoch seconds records the empty result.
                        if (backupJobs != null && backupJobs.Any())
                        {
                            Repository.SubmitBackupJobs(backupJobs);
                            Logger.LogDomInfo($"Submitting {backupJobs.Count} Backup Jobs to repository...");
                        }
                        else
                            Logger.LogDomInfo($"ZERO Backup Jobs from Acronys Response REST Api for Start Date. {SelrifenUtils.DateTimeToEpochTimeSeconds(localStartTime)} ");
                        break;
                    }

                case BackupUpdateType.InProgressJobs:
                    {
                        // InProgress Backup Jobs
                        Logger.LogDomInfo("Collecting In Progress Backup jobs...");
                        // In-progress jobs use the same inputs but a separate mapper and
                        // repository method; an empty result is neither submitted nor logged.
                        var backupInProgressJobs = JobMapper.GetInProgressBackupJobs(jobsDto, resourcesDto, out clients);
                        if (backupInProgressJobs != null && backupInProgressJobs.Any())
                        {
                            Repository.SubmitInProgressBackupJobs(backupInProgressJobs);
                            Logger.LogDomInfo($"Submitting {backupInProgressJobs.Count} In Progress Backup Jobs to repository...");
                        }

                        break;
                    }
            }

            // Submit Loaded Jobs / Clients
            if (clients != null && clients.Any())
            {
                // Clients are inserted after the jobs in both modes, from whichever JobMapper call
                // ran.
                Repository.Client.BulkInsert(clients);
                Logger.LogDomInfo($"Submitting {clients.Count} clients to repository...");
            }
            #endregion
        }

        /// <summary>
        /// To get the exception details
        /// </summary>
        /// <param name="aggEx"></param>
        /// <returns></returns>
        private string GetAggregateExceptionMessage(AggregateException aggEx)
        {
            // Collects one line per non-empty message across all nested exceptions.
            StringBuilder sb = new StringBuilder();
            //Get the InnerExceptions from the AggregateException, flatten all nested exceptions into the base exception
            var innerExList = aggEx.Flatten().InnerExceptions;
            //For each Exception extract the messages
            foreach (var ex in innerExList)
            {
                // Walks each exception's InnerException chain. For example, an AggregateException
                // holding A, whose inner exception is B, yields the lines "A" and "B", and blank
                // messages are skipped.
                var currExep = ex;
                do
                {
                    if (!string.IsNullOrEmpty(currExep.Message))
                        sb.AppendLine(currExep.Message);
                    currExep = currExep.InnerException;
                } while (currExep != null);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Need to tell Selrifen how to initialize the caputure engine.
        /// </summary>  
        private void InitializeCaptureUtil()
        {
            // Assigned in every switch branch, including the default, so it is always set before
            // SetCaptureFlag.
            string capFlag;
            // Playback replays data from the capture directory, Capture records live responses to
            // it, and None or any other value passes an empty flag so no capture or replay takes
            // place.
            switch (CaptureMode)
            {
                case Selrifen.Capture.Capture.Playback:
                    {
                        capFlag = "playback";

                        Logger.LogDomInfo("Acronis Cyber Protect Plugin is running in 'playback' mode");
                        break;
                    }

                case Selrifen.Capture.Capture.Capture:
                    {
                        capFlag = "capture";
                        Logger.LogDomInfo("Acronis Cyber Protect Plugin is running in 'capture' mode");
                        break;
                    }

                case Selrifen.Capture.Capture.None:
                default:
                    {
                        capFlag = "";
                        break;
                    }
            }

            // The version, capture directory and flag are set together on every collection call,
            // before any API request is made through the mapper.
            CaptureUtil.SetPluginVersion("AcronisCyberProtect", "26E34708");
            // Recording and playback both use the repository working directory resolved through
            // CapturePathActual.
            CaptureUtil.SetCaptureDirectory(CapturePathActual);
            CaptureUtil.SetCaptureFlag(capFlag);

            // To optimize the Repository insert performance and use a single transaction instance. 
            // For more info https://stackoverflow.Com/questions/207084/sql-server-insert-speed-too-slow
            CaptureUtil.Get().GroupWritesInTransactions(true);
        }

        /// <summary>
        /// Checks if the Acronis Server properties and abort the plugin if some property is null or empty
        /// </summary>
        private void CheckServerProperties()
        {
            // Check if Server is null or empty
            if (string.IsNullOrEmpty(AcronisCyberProtectBaseURL))
                throw new TestConnectionException(string.Format("'{0}' server property is empty", "Acronis Cyber Protect Base URL"));

            if (!AcronisCyberProtectBaseURL.Contains("http://", StringComparison.OrdinalIgnoreCase) &&
                !AcronisCyberProtectBaseURL.Contains("https://", StringComparison.OrdinalIgnoreCase))
                throw new TestConnectionException(string.Format("'{0}' does not contain 'http' or 'https' protocol", "Acronis Cyber Protect Base URL"));

            // Check if Username is missing
            if (string.IsNullOrEmpty(UserName))
                throw new TestConnectionException(string.Format("'{0}' server property is empty", "Username"));

            // Check if Password is missing
            if (string.IsNullOrEmpty(Password))
                throw new TestConnectionException(string.Format("'{0}' server property is empty", "Password"));
        }

        #endregion
    }
}
