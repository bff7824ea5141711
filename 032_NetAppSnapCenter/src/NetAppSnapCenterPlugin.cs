/*
 * Collects SnapCenter clients, backup, restore and clone jobs, and backup levels into the Selrifen
 * repository, and offers a connection test, using the two server properties as credentials. Both
 * entry points build a SnapCenterToPelroRix through GetSnapCenterToPelroRix, which also configures
 * CaptureUtil from CaptureMode and the repository working directory, so API responses can be
 * recorded or replayed. CollectBackupLog runs DoCollectBackupLog, which widens the requested
 * window by 12 hours on each side when fetching jobs but records the latest completion date
 * against the unwidened window. Collection failures are rethrown as CollectBackupException
 * carrying the nested messages, while connection test failures go to CommonPluginHelper.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using System.Text;
using NetAppSnapCenter.Api;
using NetAppSnapCenter.Api.Models;
using NetAppSnapCenter.Common;
using NetAppSnapCenter.Mappers;
using NetAppSnapCenter.Services;
using Selrifen.ManagedAPI.Extensions;

namespace NetAppSnapCenter
{
    [Plugin("NetAppSnapCenter", "1.0", "NetApp", @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public class NetAppSnapCenterPlugin : SelrifenPlugin, IBackupCollector, ITestConnection
    {
        #region <Plugin Properties>
        [PluginProperty(Description = "SnapCenter Base URL")]
        public string SnapCenterBaseUrl { get; set; }

        [PluginProperty(Description = "Never Expiring Token", IsPassword = true)]
        public string NeverExpiringToken { get; set; }

        [PluginProperty(Description = "Capture mode", Default = global::Selrifen.Capture.Capture.None, IsHidden = true)]
        public global::Selrifen.Capture.Capture CaptureMode { get; set; }

        /// <summary>
        /// Capture files are written to and read from the repository's working directory, so the
        /// repository must be a SelrifenDataContext.
        /// </summary>
        private string CapturePathActual => ((SelrifenDataContext)Repository).WorkingDir;
        #endregion
        #region <Class Properties>
        /// <summary>
        /// Builds a new credentials object from the current property values on each read, so a
        /// request manager created later sees any edit to SnapCenterBaseUrl or NeverExpiringToken.
        /// </summary>
        public NetAppSnapCenterApiCredentials NetAppSnapCenterApiCredentials
        {
            get
            {
                return new NetAppSnapCenterApiCredentials
                {
                    SnapCenterBaseUrl = SnapCenterBaseUrl,
                    NeverExpiringToken = NeverExpiringToken
                };
            }
            private set { }
        }
        #endregion

        #region <Public Methods>
        public void TestConnection()
        {
            try
            {
                // The property checks run before any client is built, so an empty URL or token
                // fails with a TestConnectionException naming the property instead of a request
                // error.
                CheckServerProperties();
                // Fetching the client list is the actual reachability check; the BackupLog type
                // here only selects the CompletedJobsCapture name.
                var checkServiceIsRunning = GetSnapCenterToPelroRix(Constants.NetAppSnapCenterBackupUpdateType.BackupLog);
                var backupClientsCount = checkServiceIsRunning.GetBackupClients().Count;
                Logger.LogDomInfo($"Test connection successful. Found {backupClientsCount} Backup Clients.");
            }
            catch (Exception ex)
            {
                CommonPluginHelper.HandleTestConnectionException(ex);
            }
        }

        public string GetBuildFromManagedPlugin()
        {
            // Same build string that InitializeCaptureUtil passes to CaptureUtil.SetPluginVersion.
            return "26E34708";
        }

        public void CollectBackupLog()
        {
            Logger.LogInfo("CollectBackupLog managed plugin entry point...");
            try
            {
                DoCollectBackupLog(Constants.NetAppSnapCenterBackupUpdateType.BackupLog);
            }
            catch (Exception ex)
            {
                // An AggregateException is expanded through GetAggregateExceptionMessage so each
                // nested cause appears on its own line after the fixed prefix; any other exception
                // contributes only its own Message.
                throw new CollectBackupException(string.Format("Error while Backup collection. Please review log for detail.{0}Error: {1}", Environment.NewLine, ex is AggregateException ? GetAggregateExceptionMessage(ex as AggregateException) : ex.Message));
            }
        }
        #endregion
        #region <Private Methods>
        private void DoCollectBackupLog(Constants.NetAppSnapCenterBackupUpdateType backupUpdateType)
        {
            // Built first because building it configures CaptureUtil, which must be set up before
            // any captured API call below.
            var snapCenterToPelroRix = GetSnapCenterToPelroRix(backupUpdateType);

            // Check Server Properties if not in playback mode
            if (CaptureMode != global::Selrifen.Capture.Capture.Playback)
            {
                // In playback, responses come from capture files, so empty server properties are
                // tolerated.
                CheckServerProperties();
            }
            // Collect Backup Log Data Range calculation:
            // The Plugin is collecting 12 hours before and after the date range
            var startDateMinus12hBuffer = StartDate.AddHours(-12);
            Logger.LogInfo($"Start Date Minus Buffer value: {startDateMinus12hBuffer}");
            // Example: a StartDate at midnight gives a fetch start at noon of the previous day,
            // and an EndDate at midnight gives a fetch end at noon of the following day.
            var endDatePlus12hBuffer = EndDate.AddHours(12);
            Logger.LogInfo($"End Date Plus Buffer value: {endDatePlus12hBuffer}");

            // Client
            var backupClients = snapCenterToPelroRix.GetBackupClients();
            Logger.LogDomInfo($"{backupClients.Count} clients fetched.");
            if (backupClients.Any())
            {
                Logger.LogInfo("Submitting clients to repository...");
                // Clients are stored for every update type and before any jobs, and the same list
                // is passed to GetReportBackupJobs to attach client names to backups.
                Repository.Client.BulkInsert(backupClients);
            }

            // Only the BackupLog type fetches jobs and sets the completion date; other types store
            // just clients and levels.
            if (backupUpdateType == Constants.NetAppSnapCenterBackupUpdateType.BackupLog)
            {
                // fetch all internal backupJobs
                var backupJobs = snapCenterToPelroRix.GetReportBackupJobs(startDateMinus12hBuffer, endDatePlus12hBuffer, backupClients);
                Logger.LogDomInfo($"{backupJobs.Count} backups fetched.");
                if (backupJobs.Any())
                {
                    Logger.LogInfo("Submitting backup jobs to repository...");
                    Repository.SubmitBackupJobs(backupJobs);
                }

                Logger.LogInfo("Setting LCD...");
                // Uses the unbuffered StartDate and EndDate, so the 12-hour margins widen only
                // what is fetched, not the period recorded as covered.
                Repository.SetComputedLatestCompletionDate(StartDate, EndDate, null);
            }

            // submit levels
            Logger.LogInfo("Submitting levels to repository...");
            // Every value of the mapper's level name map is inserted on each run, whether or not a
            // fetched job used it.
            Repository.Level.BulkInsert(SnapCenterToSelrifenMapper.BackupLevelNameMap.Values);
        }

        /// <summary>
        /// Returns the earliest job start only when it lies before StartDate. If no job has a
        /// StartDateTime, or the smallest one is 0 or less, or it is at or after StartDate as
        /// converted by SelrifenUtils.ToSelrifenDate, the result is null; otherwise the smallest
        /// value is converted back with FromSelrifenDate.
        /// </summary>
        private DateTime? GetEarliestStartDate(IList<InProgressBackupJob> backupJobs)
        {
            long startDateTime = 0;

            if (backupJobs.Where(x => x.StartDateTime.HasValue).Any())
            {
                startDateTime = backupJobs.Min(bj => bj.StartDateTime.Value);
            }

            long start = 0;

            if ((startDateTime > 0))
            {
                start = startDateTime;
            }

            if (((start == 0))
                            || (start >= SelrifenUtils.ToSelrifenDate(StartDate)))
            {
                return null;
            }

            return SelrifenUtils.FromSelrifenDate(start);
        }

        private string GetAggregateExceptionMessage(AggregateException aggEx)
        {
            var strBuilder = new StringBuilder();
            // Flatten lifts nested AggregateExceptions to a single level; the do-while then walks
            // each exception's InnerException chain and skips empty messages.
            foreach (Exception ex in aggEx.Flatten().InnerExceptions)
            {
                var currentEx = ex;
                do
                {
                    if (!string.IsNullOrEmpty(currentEx.Message))
                    {
                        strBuilder.AppendLine(currentEx.Message);
                    }

                    currentEx = currentEx.InnerException;
                } while (currentEx != null);
            }

            return strBuilder.ToString();
        }

        private void InitializeCaptureUtil()
        {
            // Setting the playback or capture mode on CaptureUtil
            string captureFlag;

            switch (CaptureMode)
            {
                case global::Selrifen.Capture.Capture.Capture:
                    captureFlag = "capture";
                    Logger.LogDomInfo("Plugin is running in 'capture' mode");
                    break;
                case global::Selrifen.Capture.Capture.Playback:
                    captureFlag = "playback";
                    Logger.LogDomInfo("Plugin is running in 'playback' mode");
                    break;
                default:
                    captureFlag = "";
                    break;
            }

            CaptureUtil.SetPluginVersion("NetAppSnapCenter", "26E34708");
            CaptureUtil.SetCaptureDirectory(CapturePathActual);
            CaptureUtil.SetCaptureFlag(captureFlag);
            // Called from GetSnapCenterToPelroRix, so these capture settings are reapplied each
            // time a SnapCenterToPelroRix is built.
            CaptureUtil.Get().GroupWritesInTransactions(true);
        }

        private void CheckServerProperties()
        {
            // Throws TestConnectionException even when reached from collection, where
            // CollectBackupLog rewraps it as CollectBackupException.
            if (string.IsNullOrEmpty(SnapCenterBaseUrl))
            {
                throw new TestConnectionException("'SnapCenter Base URL' server property is empty");
            }
            if (string.IsNullOrEmpty(NeverExpiringToken))
            {
                throw new TestConnectionException("'Never Expiring Token' server property is empty");
            }
        }

        private SnapCenterToPelroRix GetSnapCenterToPelroRix(Constants.NetAppSnapCenterBackupUpdateType backupUpdateType)
        {
            var snapCenterRestApiClient = new SnapCenterRestApiClient(new SnapCenterRequestManager(NetAppSnapCenterApiCredentials));
            // The capture directory and flag are set here, before the returned object makes any
            // API call through ExecuteCapturedMethod.
            InitializeCaptureUtil();
            var snapCenterToPelroRix = new SnapCenterToPelroRix(snapCenterRestApiClient, backupUpdateType);

            return snapCenterToPelroRix;
        }
        #endregion
    }
}
