/*
 * Gathers backup-job and storage-occupancy data from one server and writes it to the repository,
 * in one of three modes chosen by CaptureMode. Playback reads previously saved data from a folder.
 * Capture writes the server's raw data to a new folder and then stops. Any other mode collects
 * live data and stores it. Both collection entry points follow the same order: pick the source,
 * build a collector, fill collections, then bulk-insert. Credentials are checked only when the
 * server is contacted, and any exception is logged and rethrown carrying only its message.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using System;

namespace StoreOnce
{
    /// <summary>
    /// The descriptor registers the plugin's name, version and the range of host revisions it
    /// accepts.
    /// </summary>
    [Selrifen.ManagedAPI.PluginAttribute("StoreOnce", "1.0.0", "StoreOnce", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public class Plugin : SelrifenPlugin, ITestConnection, IBackupCollector, IMediaInventoryCollector
    {
        [Selrifen.ManagedAPI.PluginProperty(Description = "Username")]
        public string UserName { get; set; }

        [Selrifen.ManagedAPI.PluginProperty(Description = "Password", IsPassword = true)]
        public string Password { get; set; }

        /// <summary>
        /// Hidden from users, and defaults to the enum's zero value, which decides which of the
        /// three collection paths runs.
        /// </summary>
        [Selrifen.ManagedAPI.PluginProperty(Description = "Capture mode", Default = default(Capture), IsHidden = true)]
        public Capture CaptureMode { get; set; }

        /// <summary>
        /// The literal "default" is a sentinel meaning the repository's working directory. Any
        /// other value is trimmed and used as the playback folder.
        /// </summary>
        [Selrifen.ManagedAPI.PluginProperty(Description = "Playback path", Default = "default", IsHidden = true)]
        public string PlaybackPath { get; set; }

        [Selrifen.ManagedAPI.PluginProperty(Description = "ArchiveSelection", Default = ArchiveSelection.DefaultOff, IsHidden = true)]
        public ArchiveSelection ArchiveSelection { get; set; }

        [Selrifen.ManagedAPI.PluginProperty(Description = "ArchivePath", Default = "", DropDown = DropDown.Editable, IsHidden = true)]
        public string ArchivePath { get; set; }

        /// <summary>
        /// Builds a folder name from Server plus start and end stamps in the form yyyyMMdd_HHmmss,
        /// under Repository.WorkingDir, creates that folder and returns its path.
        /// </summary>
        private string GetCapturePath()
        {
            string capturePath = string.Format("{0}_{1:yyyyMMdd}_{1:HHmmss}_{2:yyyyMMdd}_{2:HHmmss}", Server, StartDate, EndDate);
            capturePath = System.IO.Path.Combine(Repository.WorkingDir, capturePath);

            int counter = 0;
            string path = capturePath;
            // Each suffix is appended to the base name, not to the previous attempt. If base and
            // base_1 already exist, base_2 is created.
            while (System.IO.Directory.Exists(path))
            {
                counter++;
                path = string.Format("{0}_{1}", capturePath, counter);
            }
            System.IO.Directory.CreateDirectory(path);

            return path;
        }

        /// <summary>
        /// Passes only if both credentials are non-empty and the collector constructor returns
        /// without throwing. Every failure, including the empty-property check, reaches the host as
        /// a TestConnectionException with the same message.
        /// </summary>
        public void TestConnection()
        {
            try
            {
                CheckServerProperties();
                BackupDataCollector temp = new BackupDataCollector(Server, UserName, Password);
                Logger.LogDomInfo("Test connection successful");
            }
            catch (Exception e)
            {
                throw new TestConnectionException(e.Message);
            }
        }

        public void CollectBackupLog()
        {
            // Logged before the try block, so the build id is recorded even when collection fails.
            Logger.LogDomInfo($"StoreOnce: Managed Plugin build {GetBuildFromManagedPlugin()}");
            Logger.LogInfo("CollectBackupLog managed plugin entry point...");

            try
            {
                BackupDataCollector data;
                System.Collections.Generic.Dictionary<string, BackupJob> jobs;

                // Playback needs no credentials, so the collector is built from the server name
                // alone.
                if (CaptureMode == Capture.Playback)
                {
                    string playbackPath = Repository.WorkingDir;
                    if (PlaybackPath != "default")
                    {
                        playbackPath = PlaybackPath.Trim();
                    }

                    data = new BackupDataCollector(Server);
                    jobs = data.PlaybackCapture(playbackPath, TimeZone);
                }
                else
                {
                    CheckServerProperties();
                    // The time window is set in the initializer so it applies both to WriteCapture
                    // and to CollectBackupData.
                    data = new BackupDataCollector(Server, UserName, Password)
                    {
                        StartTime = StartDate.ToSelrifenDate(),
                        EndTime = EndDate.ToSelrifenDate()
                    };

                    if (CaptureMode == Capture.Capture)
                    {
                        // Capture mode ends here. Nothing is written to the repository, including
                        // version, clients and jobs.
                        data.WriteCapture(GetCapturePath());
                        return;
                    }
                    else
                    {
                        jobs = data.CollectBackupData(TimeZone);
                    }
                }

                // A blank or whitespace-only version is neither logged nor stored.
                if (!string.IsNullOrWhiteSpace(data.Version))
                {
                    Logger.LogDomInfo("StoreOnce: Server version is {0}", data.Version);
                    Repository.SetServerVersion(data.Version);
                }

                System.Collections.Generic.List<Client> clientList = data.GetClients();

                // Clients are inserted before jobs are submitted.
                if (clientList.Count > 0)
                {
                    Logger.LogInfo("Inserting clients to repository...");
                    Repository.Client.BulkInsert(clientList);
                }

                // The count is read before submission. Jobs are submitted even when there are
                // none, but the completion date is updated only if at least one job was collected.
                int count = jobs.Count;
                Logger.LogInfo("Inserting (submitting) backup jobs to repository...");
                Repository.SubmitBackupJobs(jobs.Values);

                if (count > 0)
                {
                    DateTime latest = data.GetLatestCompletionDate();

                    // Set latest completion in repository (if we have one)
                    Repository.SetLatestCompletionDate(latest, null);
                }

            }
            catch (Exception ex)
            {
                // Only the message survives the rethrow; the original exception type and stack
                // trace are not passed on.
                Logger.LogDomError(ex.Message);
                throw new CollectBackupException(ex.Message);
            }
        }

        public void CollectMediaInventory()
        {
            Logger.LogDomInfo($"StoreOnce: Managed Plugin build {GetBuildFromManagedPlugin()}");
            Logger.LogInfo("CollectMediaActivity managed plugin entry point...");

            try
            {
                // Set in both branches before it is used.
                OccupancyDataCollector data = null;

                // These collections are passed by ref, so the collector can fill or replace them.
                // They start empty so that insertion works even if nothing is added.
                System.Collections.Generic.Dictionary<int, MediaPoolInventoryRecord> pool = new System.Collections.Generic.Dictionary<int, MediaPoolInventoryRecord>();
                System.Collections.Generic.List<MediaVolumeInventoryRecord> volumes = new System.Collections.Generic.List<MediaVolumeInventoryRecord>();
                System.Collections.Generic.List<MediaImageInventoryRecord> images = new System.Collections.Generic.List<MediaImageInventoryRecord>();

                if (CaptureMode == Capture.Playback)
                {
                    string playbackPath = Repository.WorkingDir;
                    if (PlaybackPath != "default")
                    {
                        playbackPath = PlaybackPath.Trim();
                    }

                    data = new OccupancyDataCollector(Server);
                    data.PlaybackCapture(Server, playbackPath, ref pool, ref volumes, ref images);
                }
                else
                {
                    CheckServerProperties();
                    data = new OccupancyDataCollector(Server, UserName, Password);

                    if (CaptureMode == Capture.Capture)
                    {
                        data.WriteCapture(GetCapturePath());
                        return;
                    }
                    else
                    {
                        data.CollectOccupancyData(ref pool, ref volumes, ref images);
                    }
                }

                // One header row per inventory table, each with InventoryID 1 and the current UTC
                // time, written before any records and even when there are no records. Each line
                // reads the clock separately, so the three timestamps can differ slightly.
                Repository.MediaPoolInventory.BulkInsert(new[] { new MediaPoolInventory { InventoryID = 1, InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate(), ServerName = Server } });
                Repository.MediaVolumeInventory.BulkInsert(new[] { new MediaVolumeInventory { InventoryID = 1, InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate(), ServerName = Server } });
                Repository.MediaImageInventory.BulkInsert(new[] { new MediaImageInventory { InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate(), InventoryID = 1, ServerName = Server } });

                // Clients are derived from image records and de-duplicated by exact ClientName.
                // Images for "a", "b" and "a" yield two clients.
                if (images.Count > 0)
                {
                    System.Collections.Generic.Dictionary<string, Client> clients = new System.Collections.Generic.Dictionary<string, Client>();
                    foreach (MediaImageInventoryRecord record in images)
                    {
                        if (!clients.ContainsKey(record.ClientName))
                        {
                            Client client = new Client();
                            client.ClientName = record.ClientName;
                            clients[record.ClientName] = client;
                        }
                    }
                    Repository.Client.BulkInsert(clients.Values);
                }

                // The pool dictionary's int keys are dropped; only its records are inserted.
                Repository.MediaPoolInventoryRecord.BulkInsert(pool.Values);
                Repository.MediaVolumeInventoryRecord.BulkInsert(volumes);
                Repository.MediaImageInventoryRecord.BulkInsert(images);
            }
            catch (Exception ex)
            {
                Logger.LogDomError(ex.Message);
                throw new CollectBackupException(ex.Message);
            }
        }

        /// <summary>
        /// Fixed build identifier, logged at the start of each collection entry point.
        /// </summary>
        public string GetBuildFromManagedPlugin()
        {
            return "26E34708";
        }

        /// <summary>
        /// Rejects only null or empty values; a whitespace-only username or password passes. The
        /// CollectBackupException thrown here is converted by TestConnection into its own exception
        /// type.
        /// </summary>
        private void CheckServerProperties()
        {
            if (String.IsNullOrEmpty(UserName))
            {
                throw new CollectBackupException("'Username' server property is empty");
            }

            if (String.IsNullOrEmpty(Password))
            {
                throw new CollectBackupException("'Password' server property is empty");
            }
        }
    }
}
