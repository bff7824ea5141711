/*
 * Pulls backup events and clients from a remote REST API and stores them in the Selrifen
 * repository as backup jobs and clients. CollectBackupLog first configures the capture utility and
 * then runs DoCollectBackupLog. That method widens the time window, builds the API mapper unless
 * in playback mode, and wraps it in a capture-aware mapper. ElbeToBackupJobMapper converts the
 * fetched data, and the results are written to the repository. TestConnection checks the
 * credentials and calls four API endpoints, and any failure becomes a TestConnectionException.
 */
using DbLinq.Data.Linq;
using ElbeTo.Api;
using ElbeTo.Api.Model;
using ElbeTo.Mappers;
using ElbeTo.Mappers.Dto;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using RestSharp.Authenticators;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Security.Policy;
using System.Text;
using System.Threading.Tasks;

namespace ElbeTo
{
    /// <summary>
    /// The revision descriptor sets both the minimum and maximum supported revision to 51, so only
    /// that one revision is declared.
    /// </summary>
    [Plugin("ElbeTo",
            "1.0",
            "Talrono",
            "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>51</MinSupportedRevision><MaxSupportedRevision>51</MaxSupportedRevision><EnumRevision>51</EnumRevision></RevisionDescriptor>")]
    public class ElbeToPlugin : SelrifenPlugin, IBackupCollector, ITestConnection
    {
        #region Properties

        /// <summary>
        /// The client id is also marked as a password, like the secret key.
        /// </summary>
        [PluginProperty(Description = "API Client Id", IsPassword = true)]
        public string ApiClientId { get; set; }

        [PluginProperty(Description = "API Secret Key", IsPassword = true)]
        public string ApiSecretKey { get; set; }

        /// <summary>
        /// The inSync API host (the stand-in's address in tests); the Talrono cloud by default.
        /// </summary>
        [PluginProperty(Description = "API Base URL", Default = RequestManager.Constants.ApiBaseUrl, IsHidden = true)]
        public string ApiBaseUrl { get; set; }

        /// <summary>
        /// Hidden and defaulting to None; InitializeCaptureUtil turns this value into the capture
        /// flag string.
        /// </summary>
        [PluginProperty(Description = "Capture mode",
                     Default = Selrifen.Capture.Capture.None,
                     IsHidden = true)]
        public Selrifen.Capture.Capture CaptureMode { get; set; }

        /// <summary>
        /// Turned into a plain boolean on JobRequestParams, true only for Yes.
        /// </summary>
        [PluginProperty(Description = "Handle Zero Byte Successful Job as Error",
                        IsHidden = true,
                        Default = YesNoSelection.No)]
        public YesNoSelection HandleZeroByteSuccessfulJobsAsError { get; set; }

        #endregion

        #region Private Properties

        /// <summary>
        /// Capture files are kept in the repository's working directory. This cast requires
        /// Repository to be a SelrifenDataContext.
        /// </summary>
        private string CapturePathActual
        {
            get { return ((SelrifenDataContext)Repository).WorkingDir; }
        }

        #endregion

        /// <summary>
        /// CheckServerProperties runs before any request, so an empty id or key fails without
        /// network traffic. The endpoints are called in order and the first to throw stops the
        /// rest. The inner catch prefixes the message, and the outer catch turns every exception
        /// into a TestConnectionException that keeps only its message text.
        /// </summary>
        public void TestConnection()
        {
            try
            {
                CheckServerProperties();

                ElbeToApiClient client = new(ApiClientId, ApiSecretKey, ApiBaseUrl);
                try
                {
                    client.GetUsers();
                    client.GetDevices();
                    client.GetEndpointBackups();
                    client.GetEvents();
                }
                catch (Exception ex)
                {
                    throw new Exception($"Test connection failed. {ex.Message}");
                }
                // Reached only when all four calls return without throwing.
                Logger.LogDomInfo("Test connection successful.");
            }
            catch (Exception ex)
            {
                throw new TestConnectionException(ex.Message);
            }
        }

        /// <summary>
        /// Returns the same fixed build string that InitializeCaptureUtil passes to
        /// CaptureUtil.SetPluginVersion.
        /// </summary>
        public string GetBuildFromManagedPlugin()
        {
            return "26A34414";
        }

        public void CollectBackupLog()
        {
            Logger.LogInfo("CollectBackupLog managed plugin entry point...");
            // Sets the capture directory and flag before DoCollectBackupLog creates any mapper.
            InitializeCaptureUtil();

            try
            {
                DoCollectBackupLog(BackupUpdateType.BackupLog);
            }
            catch (Exception ex)
            {
                // An AggregateException is expanded into every nested message by
                // GetAggregateExceptionMessage; other exceptions give only their top-level
                // message.
                var exceptionMess = $"Error found while collecting backup data. Please review log for detail.{Environment.NewLine}Error: {(ex is System.AggregateException ? GetAggregateExceptionMessage(ex as System.AggregateException) : ex.Message )}";
                Logger.LogDomError(exceptionMess);
                Logger.LogError(exceptionMess);
                // The caught exception is kept as the inner exception.
                throw new CollectBackupException(exceptionMess, ex);
            }
        }

        private void DoCollectBackupLog(BackupUpdateType backupUpdateType)
        {
            // Changes the inherited StartDate itself, not a copy, so the one-day-earlier value is
            // also used for the request window and for SetComputedLatestCompletionDate. For
            // example, a start of 10:00 on day 5 becomes 10:00 on day 4.
            StartDate = StartDate.AddDays(-1);
            Logger.LogInfo($"DoCollectBackupLog adjusted StartDate to: {StartDate}");

            // API-specific code
            ElbeToMapperForApi mapper = null;
            // ToTime is EndDate for BackupLog runs and the current UTC time otherwise. The format
            // writes the value's own clock time followed by a literal Z.
            JobRequestParams jobRequestParams = new()
            {
                FromTime = StartDate.ToString("yyyy-MM-ddTHH:mm:ssZ"),
                ToTime = (backupUpdateType == BackupUpdateType.BackupLog ? EndDate : DateTime.UtcNow).ToString("yyyy-MM-ddTHH:mm:ssZ"),
                HandleZeroByteSuccessfulJobsAsError = HandleZeroByteSuccessfulJobsAsError == YesNoSelection.Yes,
            };

            // In Playback mode the credentials are not checked and no API client is built, so
            // mapper stays null.
            if (CaptureMode != Selrifen.Capture.Capture.Playback)
            {
                CheckServerProperties();
                mapper = new ElbeToMapperForApi(new ElbeToApiClient(ApiClientId, ApiSecretKey, ApiBaseUrl), backupUpdateType, jobRequestParams);
            }
            Logger.LogInfo($"Created REST API client...");


            // Receives the API mapper, which is null in playback mode.
            var backupMapper = new ElbeToBackupMapperForCapture(backupUpdateType, mapper);
            var eventRoot = backupMapper.GetBackupEvents();
            Logger.LogInfo($"{eventRoot.JobsCount} events & successful backup fetched.");

            var clientRoot = backupMapper.GetBackupClients();
            // A null result is replaced by an empty DTO, so the count log and job mapping below
            // always get an object.
            if (clientRoot == null)
            {
                clientRoot = new ElbeToClientsDto();
            }
            Logger.LogInfo($"{clientRoot.ClientsCount} clients fetched.");

            Logger.LogInfo("Converting inSync jobs to Selrifen jobs...");
            var backupJobMapper = new ElbeToBackupJobMapper(jobRequestParams);
            // The request parameters are also passed to job mapping as key-value identifier nodes.
            var identifierXmlNodes = jobRequestParams.ToKeyValue();
            
            Logger.LogInfo("inSync getting Selrifen jobs...");
            var backupJobs = backupJobMapper.GetBackupJobs(eventRoot, clientRoot, identifierXmlNodes);
            Logger.LogInfo($"inSync got {backupJobs.Count()} Selrifen jobs...");

            Logger.LogInfo("inSync getting Selrifen clients...");
            var backupClients = backupJobMapper.GetBackupClients(clientRoot);
            Logger.LogInfo($"inSync got {backupClients.Count()} Selrifen clients...");

            Logger.LogInfo("Submitting Server Version to repository...");
            Repository.SetServerVersion("v1");

            // BulkInsert is skipped when no clients were mapped.
            if (backupClients.Any())
            {
                Logger.LogInfo("Submitting clients to repository...");
                Repository.Client.BulkInsert(backupClients);
            }

            // Jobs and the latest completion date are stored only for BackupLog runs; other update
            // types store clients only.
            if (backupUpdateType == BackupUpdateType.BackupLog)
            {
                if (backupJobs.Any())
                {
                    Logger.LogInfo("Submitting backup jobs to repository...");
                    Repository.SubmitBackupJobs(backupJobs);
                }

                Logger.LogInfo("Setting LCD...");
                Repository.SetComputedLatestCompletionDate(StartDate, EndDate);
            }
        }

        /// <summary>
        /// Returns the smallest non-null StartDateTime as a DateTime, but only if it is positive
        /// and earlier than StartDate in Selrifen date units. For example, if no job has a start
        /// time, min stays 0 and the method returns null.
        /// </summary>
        private DateTime? GetEarliestStartDate(List<InProgressBackupJob> backupJobs)
        {
            // Ensure whe have a start time to identify that the job has started
            long min = 0;
            if (backupJobs.Where(x => x.StartDateTime != null).Any())
            {
                min = backupJobs.Where(x => x.StartDateTime != null).Min(bj => bj.StartDateTime.Value);
            }

            long result = 0;
            if (min > 0)
            {
                result = min;
            }

            if (result == 0 || result >= StartDate.ToSelrifenDate())
                return null;

            return result.FromSelrifenDate();
        }

        /// <summary>
        /// Walks each flattened inner exception down its InnerException chain and writes one line
        /// for each non-empty message.
        /// </summary>
        private string GetAggregateExceptionMessage(AggregateException aggEx)
        {
            var sb = new StringBuilder();
            foreach (var ex in aggEx.Flatten().InnerExceptions)
            {
                var currentEx = ex;
                do
                {
                    if (!string.IsNullOrEmpty(currentEx.Message))
                    {
                        sb.AppendLine(currentEx.Message);
                    }

                    currentEx = currentEx.InnerException;
                } while (currentEx != null);
            }

            return sb.ToString();
        }

        private void InitializeCaptureUtil()
        {
            // None and any unlisted value both give an empty flag; Capture and Playback also log
            // their mode.
            string captureFlag;
            switch (CaptureMode)
            {
                case Selrifen.Capture.Capture.None:
                    captureFlag = "";
                    break;

                case Selrifen.Capture.Capture.Capture:
                    captureFlag = "capture";
                    Logger.LogDomInfo("Plugin is running in 'capture' mode");
                    break;

                case Selrifen.Capture.Capture.Playback:
                    captureFlag = "playback";
                    Logger.LogDomInfo("Plugin is running in 'playback' mode");
                    break;

                default:
                    captureFlag = "";
                    break;
            }

            CaptureUtil.SetPluginVersion("ElbeTo", "26A34414");
            CaptureUtil.SetCaptureDirectory(CapturePathActual);
            CaptureUtil.SetCaptureFlag(captureFlag);
            // Makes the capture utility group its writes into transactions.
            CaptureUtil.Get().GroupWritesInTransactions(true);
        }

        /// <summary>
        /// Only checks that the values are present, not that they are valid. The thrown
        /// CollectBackupException is rewrapped by TestConnection's outer catch.
        /// </summary>
        private void CheckServerProperties()
        {
            if (string.IsNullOrEmpty(ApiClientId))
            {
                throw new CollectBackupException("'API Client Id' server property is empty");
            }

            if (string.IsNullOrEmpty(ApiSecretKey))
            {
                throw new CollectBackupException("'API Secret Key' server property is empty");
            }
        }

        /// <summary>
        /// Writes the fixed version "1.0.0" to the repository.
        /// </summary>
        private void SetServerVersion()
        {
            string serverVersion = "1.0.0";
            Repository.SetServerVersion(serverVersion);
        }
    }
}
