/*
 * Collects backup jobs, in-progress jobs, media inventory and policy data from a backup server and
 * stores them in the host Repository. Each of the four Collect methods picks one of three paths
 * from CaptureMode. Playback reads earlier capture files from a folder and skips the credential
 * check. Capture checks credentials, writes raw server data into a fresh folder from
 * GetCapturePath, and returns without writing to the repository. Any other mode checks
 * credentials, collects live data and bulk-inserts it. Server, StartDate, EndDate, Repository and
 * Logger are used here but not declared, so they come from SelrifenPlugin; any failure is logged
 * and rethrown with only its message kept.
 */
using System;
using System.IO;
using System.Web.Script.Serialization;
using System.Collections.Generic;
using Selrifen.ManagedAPI;

namespace SpectrumProtectPlus
{
    /// <summary>
    /// Registers the plugin's name and version, plus a revision descriptor that sets both the
    /// minimum and maximum supported revision to 55.
    /// </summary>
    [Plugin("SpectrumProtectPlus", "10.1.1",
    "IBM",
    "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public class Plugin
    : SelrifenPlugin,
      ITestConnection,
      IBackupCollector,
      IInProgressJobsCollector,
      IMediaInventoryCollector,
      IPolicyCollector
    {
        /// <summary>
        /// Required by CheckServerProperties on every non-playback path, and used for the backup,
        /// in-progress and policy collectors.
        /// </summary>
        [PluginPropertyAttribute(Description = "User name")]
        public string UserName { get; set; }

        [PluginPropertyAttribute(Description = "Password", IsPassword = true)]
        public string Password { get; set; }

        /// <summary>
        /// Read only by CollectMediaInventory, which uses this pair when the name is not blank and
        /// otherwise falls back to UserName and Password.
        /// </summary>
        [PluginPropertyAttribute(Description = "vSnap User name")]
        public string vSnapUserName { get; set; }

        [PluginPropertyAttribute(Description = "vSnap Password", IsPassword = true)]
        public string vSnapPassword { get; set; }

        /// <summary>
        /// Hidden setting that sends every Collect method down its playback, capture or
        /// live-collection path.
        /// </summary>
        [PluginPropertyAttribute(Description = "Capture mode", Default = Selrifen.Capture.Capture.None, IsHidden = true)]
        public Selrifen.Capture.Capture CaptureMode { get; set; }

        /// <summary>
        /// The value "default" stands for Repository.WorkingDir; any other value is trimmed and
        /// used as the folder to play back from.
        /// </summary>
        [PluginPropertyAttribute(Description = "Playback path", Default = "default", IsHidden = true)]
        public string PlaybackPath { get; set; }

        [PluginPropertyAttribute(Description = "ArchiveSelection", Default = ArchiveSelection.DefaultOff, IsHidden = true)]
        public ArchiveSelection ArchiveSelection { get; set;}

        [PluginPropertyAttribute(Description = "ArchivePath", Default = "", DropDown = DropDown.Editable, IsHidden = true)]
        public string ArchivePath { get; set;}

        // Returns a directory where to write the capture files.
        // The path is within the Selrifen Working folder
        private string GetCapturePath()
        {
            // Builds a name of the form Server_yyyyMMdd_HHmmss_yyyyMMdd_HHmmss, with the first
            // date and time taken from StartDate and the second from EndDate.
            string capturePath = string.Format("{0}_{1:yyyyMMdd}_{1:HHmmss}_{2:yyyyMMdd}_{2:HHmmss}", Server, StartDate, EndDate);
            capturePath = Path.Combine(Repository.WorkingDir, capturePath);

            // If the folder already exists, a counter is added to the base name rather than to the
            // last try, giving name_1, then name_2, and so on until a free name is found.
            int iIndex = 0;
            string capturePathUnique = capturePath;
            while (Directory.Exists(capturePathUnique))
            {
                ++iIndex;
                capturePathUnique = string.Format("{0}_{1}", capturePath, iIndex);
            }

            // The folder is created before it is returned, so the collector's WriteCapture gets a
            // directory that already exists.
            Directory.CreateDirectory(capturePathUnique);

            return capturePathUnique;
        }

        public void TestConnection()
        {
            try
            {
	                // Building the collector with the credentials is the whole test; the instance
	                // is thrown away, and any exception it raises counts as a failed test.
	                new BackupDataCollector(Server, UserName, Password);

                Logger.LogDomInfo("Test connection successful");
            }
            catch (Exception e)
            {
                // Only the message is carried over; the original exception and its stack trace are
                // dropped.
                throw new TestConnectionException(e.Message);
            }
        }

        public void CollectBackupLog()
        {
            Logger.LogDomInfo("StorageProtectPlus: Managed Plugin build {0}", GetBuildFromManagedPlugin());
            Logger.LogInfo("CollectBackupLog managed plugin entry point...");
            try
            {
                BackupDataCollector collector = null;
                Dictionary<string, BackupJob> jobs = null;
                // Playback builds a collector with no server or credentials and never calls
                // CheckServerProperties.
                if (CaptureMode == Selrifen.Capture.Capture.Playback)
                {
                    string playbackPath = Repository.WorkingDir;
                    if (PlaybackPath != "default")
                    {
                        playbackPath = PlaybackPath.Trim();
                    }
                    collector = new BackupDataCollector();
	                jobs = collector.PlaybackCapture(playbackPath);
                }
                else
                {
                    CheckServerProperties();

                    Logger.LogInfo("CollectBackupLog: creating BackupDataCollector with server={0}", Server);
                    // The plugin's date range is converted with ToSelrifenDate and placed on the
                    // collector as StartTime and EndTime before any collection call.
                    collector = new BackupDataCollector(Server, UserName, Password)
                        {StartTime = StartDate.ToSelrifenDate(), EndTime = EndDate.ToSelrifenDate()};
                    if (CaptureMode == Selrifen.Capture.Capture.Capture)
                    {
                        // Returning here means a capture run writes only files and makes no
                        // repository calls.
                        collector.WriteCapture(GetCapturePath());
                        return;
                    }
                    Logger.LogInfo("CollectBackupLog: calling CollectBackupData");
	                jobs = collector.CollectBackupData();
                    Logger.LogInfo("CollectBackupLog: CollectBackupData completed, jobs count={0}", (jobs != null ? jobs.Count : 0));
                }

                // Get Server Version and update into DB
                if (!string.IsNullOrWhiteSpace(collector.Version))
                {
                    // The version is recorded only when the collector reports a non-blank value.
                    Logger.LogDomInfo("StorageProtectPlus: Server version is {0}", collector.Version);
                    Repository.SetServerVersion(collector.Version);
                }

                // insert Level name map records
                Logger.LogInfo("CollectBackupLog: inserting levels to repository...");
                // The full static level map is inserted on every run, even when no jobs were
                // collected.
                Repository.Level.BulkInsert(BackupDataCollector.BackupLevelNameMap.Values);

                //Find each unique Client Name and insert into spClient Table
                List<Client> clientlist = collector.GetClients();
                // Skips the client insert when GetClients finds no clients.
                if (clientlist.Count > 0)
                {
                    Logger.LogInfo("Inserting clients to repository...");
                    Repository.Client.BulkInsert(clientlist);
                }

                // The count is taken before submission and later decides whether the completion
                // date is updated.
                int backupCount = jobs.Count;

                // insert and merge backup job records
                Logger.LogInfo("CollectBackupLog: submitting {0} backup jobs to repository...", backupCount);
                // Submitted even when the dictionary is empty.
                Repository.SubmitBackupJobs(jobs.Values);
                Logger.LogInfo("CollectBackupLog: SubmitBackupJobs completed");

                // When a run finds no jobs, SetLatestCompletionDate is not called, so an empty run
                // does not replace the stored date.
                if (backupCount > 0)
	            {
                    // Now find the latest Completion Date for the next execution of the backup
                    DateTime latestDate = collector.GetLatestCompletionDate();
                    Repository.SetLatestCompletionDate(latestDate);
                }
            }
            catch (Exception e)
            {
                Logger.LogDomError(e.Message);
                // All errors become CollectBackupException, so the caller sees one exception type
                // whatever failed.
                throw new CollectBackupException(e.Message);
            }
        }

        /// <summary>
        /// Follows the same playback, capture and live pattern as CollectBackupLog, but uses the
        /// in-progress variants: PlaybackIpCapture, WriteIpCapture and CollectInProgressData.
        /// </summary>
        public void CollectInProgressJobs()
        {
            Logger.LogDomInfo("StorageProtectPlus: Managed Plugin build {0}", GetBuildFromManagedPlugin());
            Logger.LogInfo("CollectInProgressJobs managed plugin entry point...");
            Logger.LogInfo("CollectInProgressJobs: entering method");
            try
            {
                BackupDataCollector collector = null;
                Dictionary<string, InProgressBackupJob> inProgressJobs = null;
                if (CaptureMode == Selrifen.Capture.Capture.Playback)
                {
                    string playbackPath = Repository.WorkingDir;
                    if (PlaybackPath != "default")
                    {
                        playbackPath = PlaybackPath.Trim();
                    }
                    Logger.LogInfo("CollectInProgressJobs: playback path={0}", playbackPath);
                    collector = new BackupDataCollector();
                    inProgressJobs = collector.PlaybackIpCapture(playbackPath);
                    Logger.LogInfo("CollectInProgressJobs: PlaybackIpCapture completed, jobs count={0}", (inProgressJobs != null ? inProgressJobs.Count : 0));
                }
                else
                {
                    CheckServerProperties();
                    Logger.LogInfo("CollectInProgressJobs: creating BackupDataCollector with server={0}", Server);
                    collector = new BackupDataCollector(Server, UserName, Password)
                        {StartTime = StartDate.ToSelrifenDate(), EndTime = EndDate.ToSelrifenDate()};
                    if (CaptureMode == Selrifen.Capture.Capture.Capture)
                    {
                        // Uses the in-progress capture writer, so its files are separate from
                        // those written by CollectBackupLog's WriteCapture.
                        collector.WriteIpCapture(GetCapturePath());
                        return;
                    }
                    Logger.LogInfo("CollectInProgressJobs: calling CollectInProgressData");
                    inProgressJobs = collector.CollectInProgressData();
                    Logger.LogInfo("CollectInProgressJobs: CollectInProgressData completed, jobs count={0}", (inProgressJobs != null ? inProgressJobs.Count : 0));
                }
                Logger.LogInfo("CollectInProgressJobs: submitting {0} in-progress jobs to repository...", (inProgressJobs != null ? inProgressJobs.Count : 0));
                // Only the job records are stored; unlike CollectBackupLog, no clients, levels,
                // version or completion date are written.
                Repository.SubmitInProgressBackupJobs(inProgressJobs.Values);
                Logger.LogInfo("CollectInProgressJobs: SubmitInProgressBackupJobs completed");
            }
            catch (Exception e)
            {
                Logger.LogDomError(e.Message);
                throw new CollectBackupException(e.Message);
            }
        }

        public void CollectMediaInventory()
        {
            Logger.LogDomInfo("StorageProtectPlus: Managed Plugin build {0}", GetBuildFromManagedPlugin());
            Logger.LogInfo("CollectMediaActivity managed plugin entry point...");
            try
            {
                OccupancyDataCollector collector = null;
                // These three containers are created empty and passed by ref, so playback or both
                // live collection calls add to the same pool map and the same volume and image
                // lists.
                Dictionary<string, MediaPoolInventoryRecord> mediaPoolInventoryRecordMap = new Dictionary<string, MediaPoolInventoryRecord>();
                List<MediaVolumeInventoryRecord> mediaVolumeInventoryRecords = new List<MediaVolumeInventoryRecord>();
                List<MediaImageInventoryRecord> mediaImageInventoryRecords = new List<MediaImageInventoryRecord>();
                
                if (CaptureMode == Selrifen.Capture.Capture.Playback)
                {
                    string playbackPath = Repository.WorkingDir;
                    if (PlaybackPath != "default")
                    {
                        playbackPath = PlaybackPath.Trim();
                    }
                    Logger.LogInfo("CollectMediaInventory: playback path={0}", playbackPath);
                    collector = new OccupancyDataCollector();
                    collector.PlaybackCapture(Server, playbackPath, ref mediaPoolInventoryRecordMap, ref mediaVolumeInventoryRecords, ref mediaImageInventoryRecords);
                    Logger.LogInfo("CollectMediaInventory: PlaybackCapture completed, pools={0}, volumes={1}, images={2}", mediaPoolInventoryRecordMap.Count, mediaVolumeInventoryRecords.Count, mediaImageInventoryRecords.Count);
                }
                else
                {
                    // Checks the main credentials even when vSnap credentials are set, so a blank
                    // UserName or Password stops media collection too.
                    CheckServerProperties();

                    // Only the vSnap user name is tested; a blank vSnapPassword is passed through
                    // unchanged.
                    if (!string.IsNullOrWhiteSpace(vSnapUserName))
                    {
                        Logger.LogInfo("CollectMediaInventory: starting to instantiate using VSnapUserName: {0}", vSnapUserName);
                        collector = new OccupancyDataCollector(Server, vSnapUserName, vSnapPassword);//provided vSnap credentials by user
                    }
                    else
                    {
                        Logger.LogInfo("CollectMediaInventory: starting to instantiate using UserName: {0}", UserName);
                        collector = new OccupancyDataCollector(Server, UserName, Password); //if vSnap credential not provided use default spp ones
                    }

                    if (CaptureMode == Selrifen.Capture.Capture.Capture)
                    {
                        string capturePath = GetCapturePath();
                        Logger.LogInfo("CollectMediaInventory: Running capture mode for the path: {0}", capturePath);
                        collector.WriteCapture(capturePath);
                        Logger.LogInfo("CollectMediaInventory: Capture mode finished.");
                        return;
                    }
                    Logger.LogInfo("CollectMediaInventory: calling CollectOccupancyData and CollectOccupancyDataFromPartners");
                    // Server data is collected first and partner data second, both into the same
                    // containers, so the counts logged below are totals.
                    collector.CollectOccupancyData(ref mediaPoolInventoryRecordMap, ref mediaVolumeInventoryRecords, ref mediaImageInventoryRecords);
                    collector.CollectOccupancyDataFromPartners(ref mediaPoolInventoryRecordMap, ref mediaVolumeInventoryRecords, ref mediaImageInventoryRecords);
                    Logger.LogInfo("CollectMediaInventory: collection completed, pools={0}, volumes={1}, images={2}", mediaPoolInventoryRecordMap.Count, mediaVolumeInventoryRecords.Count, mediaImageInventoryRecords.Count);
                }

                // Writes one header row for each of the pool, volume and image tables, each with
                // InventoryID 1, the current UTC time and the server name. These rows are written
                // even when no records were collected.
                Repository.MediaPoolInventory.BulkInsert(new MediaPoolInventory[] { 
                    new MediaPoolInventory() 
                    {
                        InventoryID  = 1,
                        InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate(),
                        ServerName = Server
                    }
                });
                Repository.MediaVolumeInventory.BulkInsert(new MediaVolumeInventory[] {
                    new MediaVolumeInventory() {
                        InventoryID  = 1,
                        InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate(),
                        ServerName = Server
                    }
                });
                Repository.MediaImageInventory.BulkInsert(new MediaImageInventory[] {
                    new MediaImageInventory() {
                        InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate(),
                        InventoryID  = 1,
                        ServerName = Server
                    }
                });

                // Find each unique Client Name and insert into spClient Table
                Logger.LogInfo("CollectMediaInventory: inserting clients if images found, imageRecords count={0}", mediaImageInventoryRecords.Count);
                // Image records are the only source of client names in media collection; pool and
                // volume records add no clients.
                if (mediaImageInventoryRecords.Count>0)
                {
                    // The dictionary keyed by client name removes duplicates: images for clients
                    // A, B and A produce two Client rows.
                    Dictionary<string, Client> clientMap = new Dictionary<string, Client>();
                    foreach (MediaImageInventoryRecord record in mediaImageInventoryRecords)
                    {
                        if (!clientMap.ContainsKey(record.ClientName))
                        {
                            Client client = new Client();
                            client.ClientName = record.ClientName;
                            clientMap[record.ClientName] = client;
                        }
                    }

                    Repository.Client.BulkInsert(clientMap.Values);
                }
                Logger.LogInfo("CollectMediaInventory: submitting media inventory records: pools={0}, volumes={1}, images={2}", mediaPoolInventoryRecordMap.Count, mediaVolumeInventoryRecords.Count, mediaImageInventoryRecords.Count);
                // Records are inserted after their header rows and clients, in pool, volume, image
                // order.
                Repository.MediaPoolInventoryRecord.BulkInsert(mediaPoolInventoryRecordMap.Values);
                Repository.MediaVolumeInventoryRecord.BulkInsert(mediaVolumeInventoryRecords);
                Repository.MediaImageInventoryRecord.BulkInsert(mediaImageInventoryRecords);
                Logger.LogInfo("CollectMediaInventory: Bulk inserts completed");
            }
            catch (Exception e)
            {
                Logger.LogDomError(e.Message);
                throw new CollectBackupException(e.Message);
            }
        }

        /// <summary>
        /// Uses the same three-way pattern as the other Collect methods; the policy collector fills
        /// four containers passed by ref with policies, per-key client lists, targets and
        /// schedules.
        /// </summary>
        public void CollectPolicy()
        {
            Logger.LogDomInfo("StorageProtectPlus: Managed Plugin build {0}", GetBuildFromManagedPlugin());
            Logger.LogInfo("CollectPolicy managed plugin entry point...");
            try
            {
                List<PolicyInfo> policyInfos = new List<PolicyInfo>();
                Dictionary<string,List<PolicyClient>> policyClients = new Dictionary<string, List<PolicyClient>>();
                List<PolicyTarget> policyTargets = new List<PolicyTarget>();
                List<PolicySchedule> policySchedules = new List<PolicySchedule>();
                PolicyDataCollector collector = new PolicyDataCollector();
                if (CaptureMode == Selrifen.Capture.Capture.Playback)
                {
                    string playbackPath = Repository.WorkingDir;
                    if (PlaybackPath != "default")
                    {
                        playbackPath = PlaybackPath.Trim();
                    }
                    Logger.LogInfo("CollectPolicy: playback path={0}", playbackPath);
                    collector = new PolicyDataCollector();
                    collector.PlaybackCapture(playbackPath, ref policyInfos, ref policyClients, ref policyTargets, ref policySchedules);
                    Logger.LogInfo("CollectPolicy: PlaybackCapture completed, policies={0}, clients={1}, targets={2}, schedules={3}", policyInfos.Count, policyClients.Count, policyTargets.Count, policySchedules.Count);
                }
                else
                {
                    CheckServerProperties();

                    // No StartTime or EndTime is set, so policy collection is not limited to the
                    // plugin's date range.
                    collector = new PolicyDataCollector(Server, UserName, Password);
                    if (CaptureMode == Selrifen.Capture.Capture.Capture)
                    {
                        collector.WriteCapture(GetCapturePath());
                        return;
                    }
                    Logger.LogInfo("CollectPolicy: calling CollectPolicy on PolicyDataCollector");
                    collector.CollectPolicy(ref policyInfos, ref policyClients, ref policyTargets, ref policySchedules);
                    Logger.LogInfo("CollectPolicy: CollectPolicy completed, policies={0}, clients={1}, targets={2}, schedules={3}", policyInfos.Count, policyClients.Count, policyTargets.Count, policySchedules.Count);
                }

                // Find each unique Client Name and insert into spClient Table
                int clientCount = collector.GetClients().Count;
                Logger.LogInfo("CollectPolicy: clientcount={0}", clientCount);
                
                if (clientCount > 0){
                    Repository.Client.BulkInsert(collector.GetClients().Values);
                }

                // Insert policy information into the policy info table
                Logger.LogInfo("CollectPolicy: inserting policy info count={0}", policyInfos.Count);
                Repository.PolicyInfo.BulkInsert(policyInfos);
                // Insert policy client information into the policy client table
                foreach(KeyValuePair<string, List<PolicyClient>> item in policyClients)
                {
                    List<PolicyClient> clientlist = item.Value;
                    Repository.PolicyClient.BulkInsert(clientlist);
                }
                    
                // Insert policy target information into the policy target table
                Repository.PolicyTarget.BulkInsert(policyTargets);

                // Insert policy schedule information into the policy schedule table
                Repository.PolicySchedule.BulkInsert(policySchedules);
            }
            catch (Exception e)
            {
                Logger.LogDomError(e.Message);
                throw new CollectBackupException(e.Message);
            }
        }

        /// <summary>
        /// Returns a fixed build tag that each Collect entry point logs first.
        /// </summary>
        public string GetBuildFromManagedPlugin()
        {
            return "26E34708";
        }

        /// <summary>
        /// Uses IsNullOrEmpty, so a value made only of spaces passes the check; TestConnection does
        /// not call it.
        /// </summary>
        private void CheckServerProperties(){
            if (string.IsNullOrEmpty(UserName)){
                throw new CollectBackupException("'User Name' server property is empty");
            }
            if (string.IsNullOrEmpty(Password)){
                throw new CollectBackupException("'Password' server property is empty");
            }
        }
    }
}
