/*
 * Collects Oracle backup job records through two entry points, one for completed jobs and one for
 * in-progress jobs, and both run CollectBackupData with a JobQueryType. That run sets up capture
 * or playback and creates a RepositoryManager in _rcManager. It then loads job rows from a
 * recorded playback or from the repository (recording them when capturing), adds output messages
 * to failed or errored jobs, reports the server version and submits the converted jobs to
 * Repository. The capture helpers read _rcManager, so they only work after CollectBackupData has
 * assigned it, while TestConnection builds its own manager and leaves that field alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Selrifen.Capture;
using Selrifen.ManagedAPI;

namespace OEM
{
    [Plugin("OEM",
        "13.5.0.0",
        "ORACLE",
        "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>"
        )]
    public class Plugin : SelrifenPlugin, IBackupCollector, IInProgressJobsCollector, ITestConnection
    {
        /// <summary>
        /// Set at the start of each collection run; the capture helpers below read it, so calling
        /// them before CollectBackupData assigns it would dereference null.
        /// </summary>
        private RepositoryManager _rcManager;

        #region Server Properties

        [PluginProperty(Description = "Repository")]
        public string RepositorySID { get; set; }

        [PluginProperty(Description = "User Name")]
        public string RepositoryUser { get; set; }

        [PluginProperty(Description = "Password", IsPassword = true)]
        public string RepositoryPassword { get; set; }

        [PluginProperty(Description = "Oracle Listener Port", Default = "1521", IsHidden = true)]
        public string OracleListenerPort { get; set; }

        /// <summary>
        /// Only Capture and Playback change behaviour; InitializeCaptureUtil maps every other value
        /// to neither recording nor replaying.
        /// </summary>
        [PluginProperty(Description = "Capture mode", Default = Selrifen.Capture.Capture.None, IsHidden = true)]
        public Selrifen.Capture.Capture CaptureMode { get; set; }

        #endregion

        #region Private Properties

        /// <summary>
        /// Recordings live in the repository context's working directory; the cast throws
        /// InvalidCastException if Repository is some other type.
        /// </summary>
        private string CapturePathActual => ((SelrifenDataContext)Repository).WorkingDir;

        #endregion

        #region Public Methods

        public void CollectBackupLog()
        {
            Logger.LogInfo("OEM managed plugin entry point, CollectBackupLog");
            CollectBackupData(JobQueryType.Completed);
        }

        public void CollectInProgressJobs()
        {
            Logger.LogInfo("OEM managed plugin entry point, CollectInProgressJobs");
            CollectBackupData(JobQueryType.InProgress);
        }

        public void TestConnection()
        {
            // The query type does not matter here because TestConnection only runs the version
            // query, and a separate instance keeps _rcManager untouched.
            var rcManager = new RepositoryManager(Server, OracleListenerPort, RepositorySID, RepositoryUser, RepositoryPassword, JobQueryType.Completed);
            try
            {
                Logger.LogInfo("OEM: Testing backup connection");
                rcManager.TestConnection();
                Logger.LogDomInfo("OEM: Backup test connection successful");
            }
            catch (Exception ex)
            {
                // The error is logged through LogDomError and then rethrown, so the caller still
                // sees the test fail.
                Logger.LogDomError(ex.Message);
                throw ex;
            }
        }

        public string GetBuildFromManagedPlugin()
        {
            return "26E34708";
        }

        #endregion

        #region Private Methods

        private void CollectBackupData(JobQueryType jobQueryType)
        {
            // Must run before the capture helpers, since each of them calls CaptureUtil.Get and
            // relies on the directory and flag set here.
            InitializeCaptureUtil();

            // A fresh manager per run makes its query type follow this run's JobQueryType.
            _rcManager = new RepositoryManager(Server, OracleListenerPort, RepositorySID, RepositoryUser, RepositoryPassword, jobQueryType);
            var backupJobDataList = GetBackupJobDataWithCapture(CaptureData.JobDataTag, jobQueryType);

            Logger.LogInfo("{0} job records fetched from Repository", backupJobDataList.Count);

            foreach (var backupJob in backupJobDataList)
            {
                // RepositoryManager sets JobName only for rows from the job-execution query, so
                // this skips the backup-history rows, which have no job or execution ids for a
                // message lookup.
                if (!string.IsNullOrEmpty(backupJob.JobName))
                {
                    // Status is matched by prefix ignoring case, so "Failed" or "ERROR - x"
                    // qualify while "Succeeded" does not; each qualifying job costs one more query
                    // or playback read.
                    if (backupJob.Status.StartsWith("FAILED", StringComparison.InvariantCultureIgnoreCase) || backupJob.Status.StartsWith("ERROR", StringComparison.InvariantCultureIgnoreCase))
                    {
                        var messages = GetJobMessagesWithCapture(CaptureData.MessageDataTag, backupJob.JobId, backupJob.ExecutionId, jobQueryType);
                        foreach (var message in messages)
                        {
                            var messageData = new MessageData(message, backupJob.StartDateTimeLocal);
                            backupJob.Messages.Add(messageData);
                        }
                    }
                }
            }

            // Version is set only when the manager actually queries the repository, so in playback
            // it stays unset and no version is reported.
            if (!string.IsNullOrWhiteSpace(_rcManager.Version))
            {
                Logger.LogDomInfo("OEM: Server version is {0}", _rcManager.Version);
                Repository.SetServerVersion(_rcManager.Version);
            }

            if(jobQueryType == JobQueryType.Completed)
            {
                // Completed runs also record the latest completion date for the StartDate to
                // EndDate window; in-progress runs submit only the job list.
                List<BackupJob> backupJobs = BackupJobHelper.GetBackupJobs(backupJobDataList, TimeZone);
                Repository.SubmitBackupJobs(backupJobs);
                Repository.SetComputedLatestCompletionDate(StartDate, EndDate);
            }
            else
            {
                List<InProgressBackupJob> inProgressBackupJobs = BackupJobHelper.GetInProgressBackupJobs(backupJobDataList, TimeZone);
                Repository.SubmitInProgressBackupJobs(inProgressBackupJobs);
            }
        }

        private List<string> GetJobMessagesWithCapture(string tag, byte[] jobId, byte[] executionId, JobQueryType jobQueryType)
        {
            // Completed and in-progress runs read and write separate capture sets, so replaying
            // one kind never returns the other's recording.
            var captureData = (jobQueryType == JobQueryType.Completed) ? CaptureData.CompletedJobsCapture : CaptureData.InProgressJobsCapture;
            var messages = new List<string>();
            // Playback returns the recorded array and skips the repository; otherwise the live
            // result is written under the tag only when capturing.
            if (CaptureUtil.Get(captureData).PlayingBack(tag))
            {
                messages = CaptureUtil.Get(captureData).DataContractDeserializeObject<string[]>(CaptureUtil.Get(captureData).ReadPlayback(tag)).ToList();
            }
            else
            {
                messages = _rcManager.GetJobMessages(jobId, executionId);
                if (CaptureUtil.Get(captureData).Capturing(tag))
                {
                    CaptureUtil.Get(captureData).WriteCapture(tag, CaptureUtil.Get(captureData).DataContractSerializeObject(messages));
                }
            }
            return messages;
        }

        private List<BackupJobData> GetBackupJobDataWithCapture(string tag, JobQueryType jobQueryType)
        {
            var captureData = (jobQueryType == JobQueryType.Completed) ? CaptureData.CompletedJobsCapture : CaptureData.InProgressJobsCapture;
            var backupJobData = new List<BackupJobData>();
            if (CaptureUtil.Get(captureData).PlayingBack(tag))
            {
                backupJobData = CaptureUtil.Get(captureData).DataContractDeserializeObject<BackupJobData[]>(CaptureUtil.Get(captureData).ReadPlayback(tag)).ToList();
            }
            else
            {
                // Credentials are checked only on the live path, so playback works even with empty
                // server properties.
                CheckServerProperties();
                // StartDate and EndDate are UTC while the repository is filtered with times in the
                // plugin's TimeZone, e.g. 10:00 UTC with a UTC+2 zone becomes 12:00.
                var startDateLocal = TimeZoneInfo.ConvertTimeFromUtc(StartDate, TimeZone);
                var endDateLocal = TimeZoneInfo.ConvertTimeFromUtc(EndDate, TimeZone);
                backupJobData = _rcManager.GetBackupJobData(startDateLocal, endDateLocal);
                if (CaptureUtil.Get(captureData).Capturing(tag))
                {
                    CaptureUtil.Get(captureData).WriteCapture(tag, CaptureUtil.Get(captureData).DataContractSerializeObject(backupJobData));
                }

            }
            return backupJobData;
        }

        private void CheckServerProperties()
        {
            // Each empty property throws a CollectBackupException naming it; the listener port is
            // not checked.
            if (string.IsNullOrEmpty(RepositorySID)) { throw new CollectBackupException("'Repository database' server property is empty"); }
            if (string.IsNullOrEmpty(RepositoryUser)) { throw new CollectBackupException("'User Name' server property is empty"); }
            if (string.IsNullOrEmpty(RepositoryPassword)) { throw new CollectBackupException("'Password' server property is empty"); }
        }

        /// <summary>
        /// Any mode other than Capture or Playback gives an empty flag, meaning neither capture nor
        /// playback.
        /// </summary>
        private void InitializeCaptureUtil()
        {
            string captureFlag;
            switch (CaptureMode)
            {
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

            // Version and directory are set before the flag, and writes on the default CaptureUtil
            // instance are grouped into transactions.
            CaptureUtil.SetPluginVersion("Oracle EM", "26E34708");
            CaptureUtil.SetCaptureDirectory(CapturePathActual);
            CaptureUtil.SetCaptureFlag(captureFlag);
            CaptureUtil.Get().GroupWritesInTransactions(true);
        }
        #endregion
    }
}
