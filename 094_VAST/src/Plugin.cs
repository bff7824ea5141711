/*
 * Host entry class exposing connection testing, backup collection and media inventory collection.
 * Each collection method picks one of three modes from CaptureMode. Playback builds its collector
 * from the server name alone and reads saved responses from a folder. Capture checks credentials,
 * saves raw responses to a fresh folder and returns without touching the repository. Any other
 * mode checks credentials, collects live and writes results to the repository. In both collection
 * methods every exception is logged and rethrown as CollectBackupException.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Security.Cryptography.X509Certificates;

namespace VAST
{
    /// <summary>
    /// This plugin is only for VAST Data which supports capacity data only and doesn't support any backup event (job, image, restore, duplication) info
    /// </summary>
    [Plugin("VAST", "1.0.0", "VAST", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public class Plugin : SelrifenPlugin, ITestConnection, IBackupCollector, IMediaInventoryCollector
    {
        #region Plugin properties

        [PluginProperty(Description = "Username")]
        public string UserName { get; set; }
        [PluginProperty(Description = "Password", IsPassword = true)]
        public string Password { get; set; }
        /// <summary>
        /// Playback and Capture change the control flow of both collection methods; any other value
        /// means a live run.
        /// </summary>
        [PluginProperty(Description = "Capture mode", IsHidden = true, Default = Capture.None)]
        public Capture CaptureMode { get; set; }
        /// <summary>
        /// The literal "default" selects Repository.WorkingDir as the playback folder; any other
        /// value is trimmed and used as the folder path.
        /// </summary>
        [PluginProperty(Description = "Playback path", IsHidden = true, Default = "default")]
        public string PlaybackPath { get; set; }

        #region Archive

        [PluginProperty(Description = "ArchiveSelection", IsHidden = true, Default = ArchiveSelection.DefaultOff)]
        public ArchiveSelection ArchiveSelection { get; set; }
        [PluginProperty(Description = "ArchivePath", IsHidden = true, Default = "", DropDown = DropDown.Editable)]
        public string ArchivePath { get; set; }

        #endregion

        #endregion

        #region Utility Methods
        /// <summary>
        /// Creates a unique directory in the plugin working directory to hold the capture data
        /// combining server name, StartDate and EndDate
        /// </summary>
        /// <returns></returns>
        private string GetCapturePath()
        {
            // Gives names like server_yyyyMMdd_HHmmss_yyyyMMdd_HHmmss from StartDate and EndDate,
            // so each capture folder records the window it covers.
            string path = String.Format("{0}_{1:yyyyMMdd}_{1:HHmmss}_{2:yyyyMMdd}_{2:HHmmss}", Server, StartDate, EndDate);
            string basePath = System.IO.Path.Combine(Repository.WorkingDir, path);
            int i = 0;
            string d = basePath;
            // If the name is taken, _1, _2 and so on are appended until an unused one is found, so
            // a repeated capture of the same window never writes into an earlier folder.
            while (Directory.Exists(d))
            {
                i++;
                d = String.Format("{0}_{1}", basePath, i);
            }
            Directory.CreateDirectory(d);
            return d;
        }

        #endregion

        #region ITestConnection
        /// <summary>
        /// Used by the administration console to connect to a server instance to allow the setup of the
        /// server while providing instant feedback.
        /// </summary>
        public void TestConnection()
        {
            // Any failure, including an empty username or password, surfaces as the same
            // TestConnectionException message, and the original exception's message is not kept.
            try
            {
                CheckServerProperties();
                // The test passes when constructing this collector with the credentials throws
                // nothing.
                BackupDataCollector bdc = new BackupDataCollector(Server, UserName, Password);
                Logger.LogDomInfo("Test connection successful");
            }
            catch (Exception)
            {
                throw new TestConnectionException("Could not connect to backup server. Check network and credentials.");
            }
        }

        #endregion

        #region IBackupCollector
        /// <summary>
        /// Collect all the backup data directly from the Backup server
        /// and add it directly to the repository.
        /// </summary>
        public void CollectBackupLog()
        {
            // Logs the same build string that GetBuildFromManagedPlugin returns.
            Logger.LogDomInfo("VAST: Managed Plugin build 26E34708");
            Logger.LogInfo("CollectBackupLog managed plugin entry point...");

            try
            {
                BackupDataCollector dataCollector = null;
                Dictionary<string, BackupJob> jobs = null;
                // Playback needs no credentials, so CheckServerProperties is skipped on this path.
                if (CaptureMode == Capture.Playback)
                {
                    string playbackPath = Repository.WorkingDir;
                    if (PlaybackPath != "default")
                    {
                        playbackPath = PlaybackPath.Trim();
                    }

                    dataCollector = new BackupDataCollector(Server);
                    jobs = dataCollector.PlaybackCapture(playbackPath);
                }
                else
                {
                    CheckServerProperties();

                    // The collection window comes from the host's StartDate and EndDate.
                    dataCollector = new BackupDataCollector(Server, UserName, Password)
                    {
                        StartTime = StartDate,
                        EndTime = EndDate
                    };

                    // Capture mode only saves responses and returns, so nothing is written to the
                    // repository in that run.
                    if (CaptureMode == Capture.Capture)
                    {
                        dataCollector.WriteCapture(GetCapturePath());
                        return;
                    }
                    else
                    {
                        jobs = dataCollector.CollectBackupData();
                    }
                }

                // The server version is stored only when the collector reports a non-blank one.
                if (!string.IsNullOrWhiteSpace(dataCollector.Version))
                {                    
                    Logger.LogDomInfo("VAST: Server version is {0}", dataCollector.Version);
                    Repository.SetServerVersion(dataCollector.Version);
                }

                List<Client> clients = dataCollector.GetClients();
                if (clients.Count > 0)
                {
                    Logger.LogInfo("Inserting clients to repository...");
                    Repository.Client.BulkInsert(clients);
                }

                // Jobs are submitted even when there are none; only the latest completion date
                // depends on having at least one job.
                int jobCount = jobs.Count;
                Logger.LogInfo("Inserting (submitting) backup jobs to repository...");
                Repository.SubmitBackupJobs(jobs.Values);
                if (jobCount > 0)
                {
                    // Skipped for an empty run, so SetLatestCompletionDate is not called when
                    // nothing was collected.
                    DateTime latestCompletionDate = dataCollector.GetLatestCompletionDate();
                    Repository.SetLatestCompletionDate(latestCompletionDate);
                }
            }
            catch (Exception ex)
            {
                Logger.LogDomError(ex.Message);
                // Wrapping keeps only the message, so the caller sees CollectBackupException
                // whatever type was thrown.
                throw new CollectBackupException(ex.Message);
            }
        }

        #endregion

        #region IMediaInventoryCollector
        /// <summary>
        /// Same three-mode switch as CollectBackupLog. The collector fills local collections, and
        /// then one header row per inventory table is written before the client list and the
        /// records. All rows use InventoryID 1.
        /// </summary>
        public void CollectMediaInventory()
        {
            Logger.LogDomInfo("VAST: Managed Plugin build 26E34708");
            Logger.LogInfo("CollectMediaActivity managed plugin entry point...");

            try
            {
                OccupancyDataCollector dataCollector = null;

                // These collections start empty and are filled in place by the collector through
                // ref.
                Dictionary<string, MediaPoolInventoryRecord> mediaPools = new Dictionary<string, MediaPoolInventoryRecord>();
                List<MediaVolumeInventoryRecord> volumes = new List<MediaVolumeInventoryRecord>();
                List<MediaImageInventoryRecord> imageRecords = new List<MediaImageInventoryRecord>();

                // Playback builds the collector from the server name alone, so no credential check
                // or login happens.
                if (CaptureMode == Capture.Playback)
                {
                    string playbackPath = Repository.WorkingDir;
                    if (PlaybackPath != "default")
                    {
                        playbackPath = PlaybackPath.Trim();
                    }

                    dataCollector = new OccupancyDataCollector(Server);
                    dataCollector.PlaybackCapture(playbackPath, ref mediaPools, ref volumes, ref imageRecords);
                }
                else
                {
                    CheckServerProperties();

                    dataCollector = new OccupancyDataCollector(Server, UserName, Password);

                    // The constructor above has already authenticated, so a capture run still
                    // needs valid credentials.
                    if (CaptureMode == Capture.Capture)
                    {
                        dataCollector.WriteCapture(GetCapturePath());
                        return;
                    }
                    else
                    {
                        dataCollector.CollectOccupancyData(ref mediaPools, ref volumes, ref imageRecords);
                    }
                }

                Repository.MediaPoolInventory.BulkInsert(new[]
                {
                    new MediaPoolInventory()
                    {
                        // InventoryID 1 matches the InventoryID that CollectData sets on every
                        // image record and that the volume records carry.
                        InventoryID = 1,
                        InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate(),
                        ServerName = Server
                    }
                });

                Repository.MediaVolumeInventory.BulkInsert(new[]
                {
                    new MediaVolumeInventory()
                    {
                        InventoryID = 1,
                        InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate(),
                        ServerName = Server
                    }
                });

                Repository.MediaImageInventory.BulkInsert(new[]
                {
                    new MediaImageInventory()
                    {
                        InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate(),
                        InventoryID = 1,
                        ServerName = Server
                    }
                });

                // Clients are de-duplicated by name; since CollectData sets every ClientName to
                // the server name, five image records give one client.
                if (imageRecords.Count > 0)
                {
                    Dictionary<string, Client> clients = new Dictionary<string, Client>();
                    foreach (MediaImageInventoryRecord record in imageRecords)
                    {
                        if (!clients.ContainsKey(record.ClientName))
                        {
                            Client c = new Client();
                            c.ClientName = record.ClientName;
                            clients[record.ClientName] = c;
                        }
                    }
                    Repository.Client.BulkInsert(clients.Values);
                }

                // Records are inserted after their header rows and clients, in pool, volume, image
                // order.
                Repository.MediaPoolInventoryRecord.BulkInsert(mediaPools.Values);
                Repository.MediaVolumeInventoryRecord.BulkInsert(volumes);
                Repository.MediaImageInventoryRecord.BulkInsert(imageRecords);
            }
            catch (Exception ex)
            {
                Logger.LogDomError(ex.Message);
                // Media inventory failures are reported with the same exception type as backup
                // collection.
                throw new CollectBackupException(ex.Message);
            }
        }

        #endregion

        public string GetBuildFromManagedPlugin()
        {
            //MUST BE LAST COMMIT CODE
            return "26E34708";
        }

        /// <summary>
        /// Only null or empty values are rejected; a username or password of spaces passes this
        /// check.
        /// </summary>
        private void CheckServerProperties()
        {
            if (string.IsNullOrEmpty(UserName))
                throw new CollectBackupException("'Username' server property is empty");
            if (string.IsNullOrEmpty(Password))
                throw new CollectBackupException("'Password' server property is empty");
        }
    }
}
