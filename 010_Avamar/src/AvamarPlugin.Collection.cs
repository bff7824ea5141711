/*
 * Runs the plugin's collection passes against an Avamar server: backup jobs, policies, media
 * inventory and system garbage-collection events. Each public entry point sets up CaptureUtil and
 * opens a data source built from the plugin properties. It records the server version, then passes
 * the source to a collector whose results are bulk-inserted into the Repository. Each pass keeps
 * its data source in its own property and disposes and clears it in a finally block, so the next
 * call builds a fresh one. The backup and system-event passes also repair StartDate and EndDate
 * and then widen them before querying.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using static Avamar.PolicyCollector;
using Avamar.Interfaces;
using Selrifen.Capture;
using Selrifen.ManagedAPI;

namespace Avamar
{
    public partial class AvamarPlugin : SelrifenPlugin, ITestConnection, IBackupCollector, IPolicyCollector, IMediaInventoryCollector
    {
        #region ISID - Get Build and Collect Backup

        /// <summary>
        /// Returns the same build string that every entry point logs and that InitializeCaptureUtil
        /// registers as the plugin version.
        /// </summary>
        public string GetBuildFromManagedPlugin()
        {
            return "26E34708";
        }

        /**
         * CollectBackupLog
         * */
        public void CollectBackupLog()
        {
            Logger.LogDomInfo("Avamar: Managed Plugin Build 26E34708");
            try
            {
                Logger.LogDomInfo("Initializing Capture Util...");
                InitializeCaptureUtil("CompletedJobsCapture");

                Logger.LogDomInfo("Avamar: Collecting backup data for {0}...", Server);

                if (BackupDataSource == null)
                {
                    // The backup source is the only one that gets TruncateReplicationClientNames
                    // and the only one that gets no archive settings.
                    BackupDataSource = Avamar.BackupDataSource.GetInstance(new AvamarProperties
                    {
                        Server = Server,
                        Port = Port,
                        Database = Database,
                        UserName = DatabaseUserName,
                        Password = DatabasePassword,
                        ConnectionTimeout = ConnectionTimeout,
                        UseDisplayClientName = UseDisplayClientName,
                        TruncateReplicationClientNames = TruncateReplicationClientNames,
                        Capture = Capture
                    });

                    // A null result from GetInstance becomes an ApplicationException here, so the
                    // code below can assume a live source.
                    VerifyDataSource(BackupDataSource);
                }

                // Runs before the collector so that the server version is written to the
                // Repository even if no jobs are found.
                SetAndValidateVersion(BackupDataSource, "CompletedJobsCapture");
                SetValidBackupDateRange();

                //Widen the query window: start three days earlier and end two days later.
                StartDate = StartDate.AddDays(-3);
                // The widened values are written back to the StartDate and EndDate properties, so
                // the collector gets them; a repaired 7-day window becomes 12 days.
                EndDate = EndDate.AddDays(2);

                var dataCollector = new BackupDataCollector(BackupDataSource, StartDate, EndDate, TimeZone, ReportReplicationDestinationJobs);

                var backupJobs = dataCollector.CollectBackupData();

                // Clients, events and the latest completion date are only written when at least
                // one job came back; an empty or null result just logs a warning.
                if (backupJobs != null && backupJobs.Length != 0)
                {
                    var clients = dataCollector.GetClients();
                    if (clients != null && clients.Length != 0)
                    {
                        Logger.LogInfo("Client count = {0}", clients.Length);
                        Logger.LogInfo("Inserting clients to repository...");
                        Repository.Client.BulkInsert(clients);
                    }

                    Logger.LogInfo("Backup job count = {0}", backupJobs.Length);
                    Logger.LogInfo("Inserting (submitting) backup jobs to repository...");
                    Repository.SubmitBackupJobs(backupJobs);

                    var backupEvents = dataCollector.GetBackupEvents();
                    if (backupEvents != null && backupEvents.Length != 0)
                    {
                        Logger.LogInfo("Inserting backup events to repository...");
                        Repository.BackupEvent.BulkInsert(backupEvents);
                    }

                    // Stores the newest completion time that the collector saw among the collected
                    // jobs.
                    Repository.SetLatestCompletionDate(dataCollector.LatestCompletionDate);
                }
                else
                {
                    Logger.LogDomWarn("No backup jobs found.");
                }
            }
            finally
            {
                // Runs on success and on exceptions alike; clearing the property makes the next
                // pass create a new source instead of reusing a disposed one.
                CloseDataSource(BackupDataSource);
                BackupDataSource = null;
            }
        }

        /// <summary>
        /// Shared by all passes to turn a failed GetInstance call into an exception with a
        /// user-facing message.
        /// </summary>
        private void VerifyDataSource(IBackupProductDataSource datasource)
        {
            if (datasource == null)
            {
                throw new ApplicationException("Failed to connect to Avamar backup database. Please verify server properties");
            }
        }

        private void CloseDataSource(IBackupProductDataSource datasource)
        {
            if (datasource != null)
            {
                datasource.Dispose();
            }
        }


        /// <summary>
        /// Prefix match against SupportedVersions: "7.1.2" matches "7.1" because IndexOf returns 0,
        /// while "8.0" matches nothing; null or empty input gives false.
        /// </summary>
        private bool IsVersionSupported(string productVersion)
        {
            if (!string.IsNullOrEmpty(productVersion) && SupportedVersions != null)
            {
                foreach (var version in SupportedVersions)
                {
                    if (productVersion.IndexOf(version) == 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        //fall back to the last week when StartDate/EndDate are missing or invalid
        private void SetValidBackupDateRange()
        {
            // A missing start date or one in the future resets the range to the seven days ending
            // now in UTC.
            if ((StartDate == DateTime.MinValue) || (StartDate > DateTime.Now))
            {
                EndDate = DateTime.Now.ToUniversalTime();
                StartDate = EndDate.AddDays(-7);
            }

            // A missing end date, or one not after the start, becomes start plus seven days; for
            // example, a valid start with EndDate at MinValue gives a one-week range.
            if ((EndDate == DateTime.MinValue) || (StartDate >= EndDate))
            {
                EndDate = StartDate.AddDays(7);
            }
        }
        #endregion

        /**
         * CollectPolicy
         * */

        #region IPolicyCollector Members

        public void CollectPolicy()
        {
            Logger.LogDomInfo("Avamar: Managed Plugin Build 26E34708");
            try
            {
                Logger.LogDomInfo("Initializing Capture Util...");
                InitializeCaptureUtil("PolicyCapture");

                Logger.LogInfo($"Avamar: CollectPolicy managed plugin entry point...");

                var avamarProperties = new AvamarProperties
                {
                    Server = Server,
                    Port = Port,
                    Database = Database,
                    UserName = DatabaseUserName,
                    Password = DatabasePassword,
                    ConnectionTimeout = ConnectionTimeout,
                    UseDisplayClientName = UseDisplayClientName,
                    ArchiveSelection = ArchiveSelection,
                    ArchivePath = ArchivePath,
                    Capture = Capture
                };


                if (PolicyDataSource == null)
                {
                    // Unlike the backup source, this one also receives ArchiveSelection and
                    // ArchivePath from avamarProperties.
                    PolicyDataSource = Avamar.PolicyDataSource.GetInstance(avamarProperties);
                    VerifyDataSource(PolicyDataSource);
                }

                SetAndValidateVersion(PolicyDataSource, "PolicyCapture");

                var Collector = new PolicyCollector(PolicyDataSource);

                // The getters are only read after CollectPolicy returns true; a false return
                // writes nothing and only logs a warning.
                if (Collector.CollectPolicy())
                {
                    Client[] policyClients = Collector.GetClients();
                    PolicyInfo[] policies = Collector.GetPolicyInfos();
                    List<PolicyClientOptions> policyClientOptions;
                    // The client options come back through the out parameter as a List and are
                    // converted to an array for the bulk insert below.
                    PolicyClient[] policyClient = Collector.GetPolicyClients(out policyClientOptions);
                    PolicySchedule[] policySchedules = Collector.GetSchedules();
                    PolicyTarget[] policyTargets = Collector.GetPolicyTargets();
                    PolicyInfoOptions[] policyInfoOptions = Collector.GetPolicyInfoOptions();
                    PolicyScheduleOptions[] policyScheduleOptions = Collector.GetScheduleOptions();

                    // Clients are inserted first, ahead of the policy rows that refer to them.
                    Repository.Client.BulkInsert(policyClients);
                    Repository.PolicyInfo.BulkInsert(policies);
                    Repository.PolicyClient.BulkInsert(policyClient);
                    Repository.PolicyClientOptions.BulkInsert(policyClientOptions.ToArray());
                    Repository.PolicySchedule.BulkInsert(policySchedules);
                    Repository.PolicyTarget.BulkInsert(policyTargets);
                    Repository.PolicyInfoOptions.BulkInsert(policyInfoOptions);
                    Repository.PolicyScheduleOptions.BulkInsert(policyScheduleOptions);

                    Logger.LogInfo("Completed policy data collection.");
                }
                else
                {
                    Logger.LogDomWarn("No policy data found.");
                }
            }
            finally
            {
                CloseDataSource(PolicyDataSource);
                PolicyDataSource = null;
            }
        }
        #endregion IPolicyCollector Members

        /**
         * CollectMediaInventory
        * */

        #region IMediaInventoryCollector Members

        public void CollectMediaInventory()
        {
            Logger.LogDomInfo("Avamar: Managed Plugin Build 26E34708");
            try
            {
                InitializeCaptureUtil("MediaInventoryCapture");
                Logger.LogInfo($"Avamar: CollectMediaInventory managed plugin entry point...");

                var avamarProperties = new AvamarProperties
                {
                    Server = Server,
                    Port = Port,
                    Database = Database,
                    UserName = DatabaseUserName,
                    Password = DatabasePassword,
                    ConnectionTimeout = ConnectionTimeout,
                    UseDisplayClientName = UseDisplayClientName,
                    ArchiveSelection = ArchiveSelection,
                    ArchivePath = ArchivePath,
                    Capture = Capture
                };

                // Unlike the other passes, this always creates a new instance and does not check
                // whether the property already holds one.
                MediaInventoryDataSource = Avamar.MediaInventoryDataSource.GetInstance(avamarProperties);

                VerifyDataSource(MediaInventoryDataSource);

                SetAndValidateVersion(MediaInventoryDataSource, "MediaInventoryCapture");

                var Collector = new MediaInventoryDataCollector(MediaInventoryDataSource, Server);

                // All seven inventory sets are inserted only when collection succeeds; otherwise
                // only a warning is logged.
                if (Collector.CollectMediaInventory())
                {
                    Repository.MediaPoolInventory.BulkInsert(Collector.GetMediaPoolInventory());
                    Repository.MediaPoolInventoryRecord.BulkInsert(Collector.GetMediaPoolInventoryRecords());
                    Repository.MediaVolumeInventory.BulkInsert(Collector.GetMediaVolumeInventory());
                    Repository.MediaVolumeInventoryRecord.BulkInsert(Collector.GetMediaVolumeInventoryRecords());
                    Repository.Client.BulkInsert(Collector.GetClients());

                    Repository.MediaImageInventory.BulkInsert(Collector.GetMediaImageInventory());
                    Repository.MediaImageInventoryRecord.BulkInsert(Collector.GetMediaImageInventoryRecords());
                }
                else
                {
                    Logger.LogDomWarn("No media inventory data found.");
                }
            }
            finally
            {
                CloseDataSource(MediaInventoryDataSource);
                MediaInventoryDataSource = null;
            }
        }
        #endregion

        /**
        * CollectSystemEvents
        * */

        #region ISystemEventsCollector Members 

        public void CollectSystemEvents()
        {
            Logger.LogInfo($"CollectSystemEvents managed plugin entry point...");

            try
            {
                InitializeCaptureUtil("SystemEventsCapture");

                DoCollectSystemEvents();
            }
            catch (Exception ex)
            {
                // Logs the failure to both the plain log and the Dom log, then rethrows with
                // throw; so that the original stack trace is kept.
                string errorMsg = $"Error found while collecting system events data. Please review log for detail.{Environment.NewLine}Error: {ex.Message}";
                Logger.LogError(errorMsg);
                Logger.LogDomError(errorMsg);

                throw;
            }
        }

        /// <summary>
        /// Public and callable without CollectSystemEvents, in which case CaptureUtil is not
        /// initialized by this path.
        /// </summary>
        public void DoCollectSystemEvents()
        {
            var stopWatch = Stopwatch.StartNew();
            int logEntryCount = 0;

            Logger.LogDomInfo("Avamar: Managed Plugin Build 26E34708");
            try
            {
                Logger.LogDomInfo("Avamar: Collecting system events / garbage data for {0}...", Server);

                SetSystemDataSource();

                SetAndValidateVersion(SystemDataSource, "SystemEventsCapture");

                // Uses the same repair and widening of the date range as the backup pass, so both
                // query the same window.
                SetValidBackupDateRange();

                StartDate = StartDate.AddDays(-3);
                EndDate = EndDate.AddDays(2);

                ISystemDataCollector dataCollector = new SystemDataCollector(SystemDataSource, StartDate, EndDate, TimeZone);

                var garbageCollections = dataCollector.CollectGarbageCollectorEvents(StartDate, EndDate, "SystemEventsCapture");
                Repository.SubmitSystemEvents(garbageCollections);

                // Count() comes from LINQ and walks the returned sequence after it has been
                // submitted.
                logEntryCount = garbageCollections.Count();
            }
            finally
            {
                CloseDataSource(SystemDataSource);
                SystemDataSource = null;
            }

            // Reached only when no exception escapes the try block, so failed runs log no timing.
            stopWatch.Stop();
            Logger.LogDomInfo("Collected {0} system events in {1} miliseconds", logEntryCount, stopWatch.ElapsedMilliseconds);
        }


        /// <summary>
        /// Reuses an existing SystemDataSource; otherwise it builds one from the current properties
        /// and verifies it.
        /// </summary>
        private void SetSystemDataSource()
        {
            if (SystemDataSource == null)
            {
                var avamarProperties = new AvamarProperties
                {
                    Server = Server,
                    Port = Port,
                    Database = Database,
                    UserName = DatabaseUserName,
                    Password = DatabasePassword,
                    ConnectionTimeout = ConnectionTimeout,
                    UseDisplayClientName = UseDisplayClientName,
                    ArchiveSelection = ArchiveSelection,
                    ArchivePath = ArchivePath,
                    Capture = Capture
                };

                SystemDataSource = Avamar.SystemDataSource.GetInstance(avamarProperties);
                VerifyDataSource(SystemDataSource);
            }
        }

        #endregion ISystemEventsCollector Members

        /**
         * Private Helper Methods
         * */
        private void SetAndValidateVersion(AvamarDataSource dataSource, string captureName)
        {
            // The capture name is passed through so that the version query takes part in capture
            // or playback for that pass.
            BackupProductVersion = dataSource.GetProductVersion(captureName);
            if (!IsVersionSupported(this.BackupProductVersion))
            {
                // An untested version only produces an informational log line; collection goes on
                // and the version is still stored.
                Logger.LogDomInfo("This avamar server appears to be a version that is not tested with the current Selrifen plugin.  Continuing anyhow. Current version:'{0}'", BackupProductVersion);
            }
            Repository.SetServerVersion(this.BackupProductVersion);
        }


        /// <summary>
        /// Maps the Capture property to the flag strings "capture" and "playback"; None or any
        /// other value sets an empty flag, and the remaining CaptureUtil settings are applied in
        /// every case.
        /// </summary>
        private void InitializeCaptureUtil(string captureName)
        {
            switch (Capture)
            {
                case Selrifen.Capture.Capture.Capture:
                    CaptureUtil.SetCaptureFlag("capture");
                    Logger.LogDomInfo($"Plugin is running in 'capture' mode");
                    break;
                case Selrifen.Capture.Capture.Playback:
                    CaptureUtil.SetCaptureFlag("playback");
                    Logger.LogDomInfo($"Plugin is running in 'playback' mode");
                    break;
                default:
                    CaptureUtil.SetCaptureFlag(string.Empty);
                    break;
            }

            CaptureUtil.SetPluginVersion("Avamar", "26E34708");
            CaptureUtil.SetCaptureDirectory(this.Repository.WorkingDir);
            // Turns on grouped writes for the shared CaptureUtil instance returned by Get().
            CaptureUtil.Get().GroupWritesInTransactions(true);
        }
    }
}
