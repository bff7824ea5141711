/*
 * Host-facing plugin that offers a connection test, backup log collection and media inventory
 * collection, writing results into the host Repository. Each collection path checks credentials
 * and sets up an HTTP client only when not in playback. It then configures CaptureUtil from
 * CaptureMode before any collector call, so capture or replay applies to those calls. Collector
 * failures are logged and rethrown as CollectBackupException; the test wraps them as
 * TestConnectionException.
 */
using Selrifen.ManagedAPI;
using System;
using Selrifen.Capture;
using System.Linq;

namespace BRIMEVIK
{
    [Plugin(pluginName: "BRIMEVIK",
            version: "1.0.0",
            vendor: "BRIMEVIK",
            revision: "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")
    ]
    public class Plugin : SelrifenPlugin, ITestConnection, IBackupCollector, IMediaInventoryCollector
    {
        [PluginProperty(Description = "Username")]
        public string UserName { get; set; }

        [PluginProperty(Description = "Password", IsPassword = true)]
        public string Password { get; set; }

        /// <summary>
        /// Hidden from the user; defaults to 8443 and is combined with Server into the https base
        /// address.
        /// </summary>
        [PluginProperty(Description = "Port", Default = "8443", IsHidden = true)]
        public string Port { get; set; }

        [PluginProperty(Description = "Collect /jobs endpoint", Default = YesNoSelection.No, IsHidden = true)]
        public YesNoSelection CollectJobsEndpoint { get; set; }

        [PluginProperty(Description = "Capture mode", Default = Capture.None, IsHidden = true)]
        public Selrifen.Capture.Capture CaptureMode { get; set; }

        [PluginProperty(Description = "ArchiveSelection", Default = ArchiveSelection.DefaultOff, IsHidden = true)]
        public ArchiveSelection ArchiveSelection { get; set; }

        [PluginProperty(Description = "ArchivePath", Default = "", DropDown = DropDown.Editable, IsHidden = true)]
        public string ArchivePath { get; set; }

        /// <summary>
        /// Capture files are read from and written to the repository's working directory, which
        /// requires Repository to be a SelrifenDataContext.
        /// </summary>
        private string CapturePathActual
        {
            get
            {
                return ((SelrifenDataContext)Repository).WorkingDir;
            }
        }

        /// <summary>
        /// Both collectors are initialized because each InitHttpClient probes the targets endpoint;
        /// any failure, including empty credentials, becomes a TestConnectionException.
        /// </summary>
        public void TestConnection()
        {
            try
            {
                CheckServerProperties();

                BackupDataCollector collector = new BackupDataCollector(Server, MINOVORestBackupUpdateType.BackupLog);
                collector.InitHttpClient(UserName, Password, Port);

                OccupancyDataCollector occupancy = new OccupancyDataCollector(Server, MINOVORestBackupUpdateType.BackupLog);
                occupancy.InitHttpClient(UserName, Password, Port);

                Logger.LogDomInfo("Test connection successful");
            }
            catch (Exception ex)
            {
                throw new TestConnectionException(ex.Message);
            }
        }

        public void CollectBackupLog()
        {
            Logger.LogDomInfo("BRIMEVIK: Managed Plugin build 26E34708");
            Logger.LogInfo("CollectBackupLog managed plugin entry point...");

            try
            {
                BackupDataCollector collector = new BackupDataCollector(Server, MINOVORestBackupUpdateType.BackupLog);

                // In playback no credentials are checked and no client is built, and the start and
                // end times are left unset.
                if (CaptureMode != Selrifen.Capture.Capture.Playback)
                {
                    CheckServerProperties();
                    collector.InitHttpClient(UserName, Password, Port);
                    collector.StartTime = StartDate.ToSelrifenDate();
                    collector.EndTime = EndDate.ToSelrifenDate();
                }

                collector.CollectJobsEndpoint = CollectJobsEndpoint == YesNoSelection.Yes;

                // Must come before CollectBackupData so the capture directory and mode are in
                // place when the collector reads or writes captures.
                InitializeCaptureUtil();

                var jobs = collector.CollectBackupData(TimeZone);

                if (!String.IsNullOrWhiteSpace(collector.Version))
                {
                    Logger.LogDomInfo("BRIMEVIK: Server version is {0}", collector.Version);
                    Repository.SetServerVersion(collector.Version);
                }

                // Only clients that own at least one collected job are inserted; a client name
                // seen in several jobs counts once.
                var clientsWithJobs = jobs.Values.Select(bj => bj.ClientName).Distinct();
                var clients = collector.GetClients().Where(c => clientsWithJobs.Contains(c.ClientName)).ToList();

                if (clients.Count > 0)
                {
                    Logger.LogInfo("Inserting clients to repository...");
                    Repository.Client.BulkInsert(clients);
                }

                int totalJobsCollected = jobs.Count;

                Logger.LogInfo("Inserting (submitting) backup jobs to repository...");
                Repository.SubmitBackupJobs(jobs.Values);

                // Set the latest completion date if there were any records to collect.
                if (totalJobsCollected > 0)
                {
                    System.DateTime completionDate = collector.GetLatestCompletionDate();
                    Repository.SetLatestCompletionDate(completionDate);
                }
            }
            catch (Exception ex)
            {
                Logger.LogDomError(ex.Message);
                throw new CollectBackupException(ex.Message);
            }
        }

        /// <summary>
        /// Modify the CaptureUtil flags
        /// </summary>
        private void InitializeCaptureUtil()
        {
            string flag;
            // Capture and Playback map to their CaptureUtil flags; any other mode leaves the flag
            // empty.
            switch (CaptureMode)
            {
                case Selrifen.Capture.Capture.Capture:
                    flag = "capture";
                    Logger.LogDomInfo("Plugin is running in 'capture' mode");
                    break;

                case Selrifen.Capture.Capture.Playback:
                    flag = "playback";
                    Logger.LogDomInfo("Plugin is running in 'playback' mode");
                    break;

                default:
                    flag = String.Empty;
                    break;
            }
            
            CaptureUtil.SetPluginVersion("BRIMEVIK", "26E34708");
            CaptureUtil.SetCaptureDirectory(CapturePathActual);
            CaptureUtil.SetCaptureFlag(flag);
            // Applies to the default CaptureUtil instance; the collectors fetch theirs by name.
            CaptureUtil.Get().GroupWritesInTransactions(true);
        }

        public void CollectMediaInventory()
        {
            Logger.LogDomInfo("BRIMEVIK: Managed Plugin build 26E34708");
            Logger.LogInfo("CollectMediaActivity managed plugin entry point...");
            try
            {
                var collector = new OccupancyDataCollector(Server, MINOVORestBackupUpdateType.MediaInventory);

                var mediaPools = new System.Collections.Generic.List<MediaPoolInventoryRecord>();
                var volumes = new System.Collections.Generic.List<MediaVolumeInventoryRecord>();
                var imageRecords = new System.Collections.Generic.List<MediaImageInventoryRecord>();

                // A playback run skips the credential check and client setup;
                // ExecuteCapturedMethod then serves the recorded targets.
                if (CaptureMode != Selrifen.Capture.Capture.Playback)
                {
                    CheckServerProperties();
                    collector.InitHttpClient(UserName, Password, Port);
                }

                // Must run before CollectOccupancyData, which looks up CaptureUtil by capture
                // name.
                InitializeCaptureUtil();

                collector.CollectOccupancyData(ref mediaPools, ref volumes, ref imageRecords);

                // One header row per inventory kind, all with InventoryID 1 and the current UTC
                // time, to which the detail records below refer.
                Repository.MediaPoolInventory.BulkInsert(new MediaPoolInventory[]
                {
                    new MediaPoolInventory() 
                    { 
                        InventoryID = 1, 
                        InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate(),
                        ServerName = Server
                    }
                });

                Repository.MediaVolumeInventory.BulkInsert(new MediaVolumeInventory[]
                {
                    new MediaVolumeInventory() 
                    {
                        InventoryID = 1,
                        InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate(),
                        ServerName = Server
                    }
                });

                Repository.MediaImageInventory.BulkInsert(new MediaImageInventory[]
                {
                    new MediaImageInventory()
                    {
                        InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate(),
                        InventoryID = 1,
                        ServerName = Server
                    }
                });

                if (imageRecords.Count > 0)
                {
                    // Keyed by client name so that each distinct name is inserted once, however
                    // many image records carry it.
                    var clients = new System.Collections.Generic.Dictionary<string, Client>();

                    foreach (var img in imageRecords)
                    {
                        if (!clients.ContainsKey(img.ClientName))
                        {
                            var client = new Client();
                            client.ClientName = img.ClientName;
                            clients[img.ClientName] = client;
                        }
                    }
                    Repository.Client.BulkInsert(clients.Values);
                }

                // Detail records are inserted after the header rows and clients they refer to.
                Repository.MediaPoolInventoryRecord.BulkInsert(mediaPools);
                Repository.MediaVolumeInventoryRecord.BulkInsert(volumes);
                Repository.MediaImageInventoryRecord.BulkInsert(imageRecords);
            }
            catch (Exception ex)
            {
                Logger.LogDomError(ex.Message);
                throw new CollectBackupException(ex.Message);
            }
        }

        public string GetBuildFromManagedPlugin()
        {
            return "26E34708";
        }

        private void CheckServerProperties()
        {
            // Only null or empty values are rejected; a whitespace-only username or password
            // passes.
            if (string.IsNullOrEmpty(UserName))
            {
                throw new CollectBackupException("'Username' server property is empty");
            }

            if (string.IsNullOrEmpty(Password))
            {
                throw new CollectBackupException("'Password' server property is empty");
            }
        }
    }
}
