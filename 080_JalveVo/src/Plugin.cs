/*
 * Implements the host's plugin interfaces for testing a connection, collecting backup jobs and
 * collecting media inventory, all driven by host-set properties. Both collection entry points
 * share one three-way switch on CaptureMode. Playback reads previously saved data from a
 * directory. Capture writes raw server data into a new, uniquely named folder and returns early.
 * Any other mode pulls live data from the server. Capture and live modes first require non-empty
 * credentials. Collected data is then written to repository tables in a fixed order, and any
 * exception is logged and rethrown carrying only its message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO;
using Selrifen.ManagedAPI;

namespace JalveVo
{
    //EntryPoint Plugin for BackupManager

    
    [Plugin("JalveVo", "1.0.0", "JalveVo", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]

    public class Plugin : SelrifenPlugin, ITestConnection, IBackupCollector, IMediaInventoryCollector
    {
        [PluginProperty(Description = "User name")]
        public string UserName { get; set; }

        [PluginProperty(Description = "Password", IsPassword = true)]
        public string Password { get; set; }

        [PluginProperty(Description = "API URL", Default = "https://api.jalvevo.com", IsHidden = true)]
        public string ApiUrl { get; set; }

        [PluginProperty(Description = "Capture mode", Default = default(Selrifen.Capture.Capture), IsHidden = true)]
        public Selrifen.Capture.Capture CaptureMode { get; set; }

        /// <summary>
        /// The literal "default" is a sentinel: while it is unchanged, playback reads from the
        /// repository working directory instead of a custom path.
        /// </summary>
        [PluginProperty(Description = "Playback path", IsHidden = true, Default = "default")]
        public string PlaybackPath { get; set; }

        [PluginProperty(Description = "ArchiveSelection", IsHidden = true, Default = ArchiveSelection.DefaultOff)]
        public ArchiveSelection ArchiveSelection { get; set; }

        [PluginProperty(Description = "ArchivePath", DropDown = DropDown.Editable, IsHidden = true, Default = "")]
        public string ArchivePath { get; set; }

        /// <summary>
        /// Names the folder Server_yyyyMMdd_HHmmss_yyyyMMdd_HHmmss from StartDate and EndDate under
        /// the working directory, then appends _1, _2 and so on until the name is unused. For
        /// example, if base and base_1 already exist, base_2 is chosen. The folder is created
        /// before returning, so callers receive an existing directory.
        /// </summary>
        private string GetCapturePath()
        {
            string capturePath = string.Format("{0}_{1:yyyyMMdd}_{1:HHmmss}_{2:yyyyMMdd}_{2:HHmmss}", this.Server, this.StartDate, this.EndDate);
            string baseDirectory = Path.Combine(this.Repository.WorkingDir, capturePath);
            int i = 0;
            string outputDirectory = baseDirectory;
            while (Directory.Exists(outputDirectory))
            {
                i++;
                outputDirectory = string.Format("{0}_{1}", baseDirectory, i);
            }
            Directory.CreateDirectory(outputDirectory);
            return outputDirectory;
        }

        /// <summary>
        /// A passing test only means the collector constructor finished without throwing. Any
        /// failure reaches the host as TestConnectionException with the original message but not
        /// the original exception.
        /// </summary>
        public void TestConnection()
        {
            try
            {
                BackupDataCollector collector = new BackupDataCollector(this.Server, this.UserName, this.Password, this.ApiUrl);
                Logger.LogDomInfo("Test connection successful");
            }
            catch (Exception e)
            {
                throw new TestConnectionException(e.Message);
            }
        }

        public void CollectBackupLog()
        {
            Logger.LogDomInfo("JalveVo: Managed Plugin build {0}", GetBuildFromManagedPlugin());
            Logger.LogInfo("CollectBackupLog managed plugin entry point...");

            try
            {
                BackupDataCollector collector = null;
                Dictionary<string, BackupJob> backupJobs = null;
                List<Client> clients;

                // Playback needs no credentials. A PlaybackPath other than "default" is trimmed
                // before use, so surrounding spaces in the setting are ignored.
                if (CaptureMode == Selrifen.Capture.Capture.Playback)
                {
                    string playbackDirectory = this.Repository.WorkingDir;
                    if (this.PlaybackPath != "default")
                    {
                        playbackDirectory = this.PlaybackPath.Trim();
                    }
                    collector = new BackupDataCollector();

                    backupJobs = collector.PlaybackCapture(playbackDirectory);
                }
                else
                {
                    // Null or empty credentials abort here, before any collector is built. The
                    // collector receives the StartDate to EndDate window converted with
                    // ToSelrifenDate.
                    this.CheckServerProperties();

                    collector = new BackupDataCollector(this.Server, this.UserName, this.Password, this.ApiUrl)
                    {
                        StartTime = this.StartDate.ToSelrifenDate(),
                        EndTime = this.EndDate.ToSelrifenDate()
                    };

                    if (CaptureMode == Selrifen.Capture.Capture.Capture)
                    {
                        // Capture mode ends after writing raw data, so nothing is written to the
                        // repository in that run.
                        collector.WriteCapture(this.GetCapturePath());
                        return;
                    }

                    backupJobs = collector.CollectBackupData();
                }

                // only set a version if it collected one
                if (!string.IsNullOrWhiteSpace(collector.Version))
                {
                    Logger.LogDomInfo("JalveVo: Server version is {0}", collector.Version);
                    this.Repository.SetServerVersion(collector.Version);
                }

                Logger.LogInfo("Inserting levels to repository...");
                // Levels come from the collector's static name map and are inserted even when no
                // jobs were found.
                this.Repository.Level.BulkInsert(BackupDataCollector.BackupLevelNameMap.Values);

                clients = collector.GetClients();
                // The client insert is skipped when the collector reports no clients.
                if (clients.Count > 0)
                {
                    Logger.LogInfo("Inserting clients to repository...");
                    this.Repository.Client.BulkInsert(clients);
                }

                var backupCount = backupJobs.Count;

                Logger.LogInfo("Inserting (submitting) backup jobs to repository...");
                // Jobs are submitted even when the dictionary is empty. Only the latest completion
                // date requires at least one collected job.
                this.Repository.SubmitBackupJobs(backupJobs.Values);

                if (backupCount > 0)
                {
                    DateTime maxCompletionDate = collector.GetLatestCompletionDate();
                    this.Repository.SetLatestCompletionDate(maxCompletionDate, null);
                }
            }
            catch (Exception e)
            {
                // The error is logged first. The rethrown exception keeps only the message, so the
                // original type and stack trace are not passed to the host.
                Logger.LogDomError(e.Message);
                throw new CollectBackupException(e.Message);
            }
        }

        public void CollectMediaInventory()
        {
            Logger.LogDomInfo("JalveVo: Managed Plugin build {0}", GetBuildFromManagedPlugin());
            Logger.LogInfo("CollectMediaActivity managed plugin entry point...");

            try
            {
                OccupancyDataCollector collector = null;
                // The three result containers are created up front and passed by ref, so the
                // collector fills them or replaces them outright. Pool records are keyed by an
                // int.
                Dictionary<int, MediaPoolInventoryRecord> MediaPoolInventoryRecord = new Dictionary<int, MediaPoolInventoryRecord>();
                List<MediaVolumeInventoryRecord> MediaVolumeInventoryRecord = new List<MediaVolumeInventoryRecord>();
                List<MediaImageInventoryRecord> MediaImageInventoryRecord = new List<MediaImageInventoryRecord>();

                if (CaptureMode == Selrifen.Capture.Capture.Playback)
                {
                    string playbackDirectory = this.Repository.WorkingDir;
                    if (this.PlaybackPath != "default")
                    {
                        playbackDirectory = this.PlaybackPath.Trim();
                    }
                    collector = new OccupancyDataCollector();

                    // Unlike backup playback, inventory playback also receives the server name
                    // along with the directory.
                    collector.PlaybackCapture(this.Server, playbackDirectory, ref MediaPoolInventoryRecord, ref MediaVolumeInventoryRecord, ref MediaImageInventoryRecord);
                }
                else
                {
                    this.CheckServerProperties();

                    collector = new OccupancyDataCollector(this.Server, this.UserName, this.Password, this.ApiUrl);

                    if (CaptureMode == Selrifen.Capture.Capture.Capture)
                    {
                        collector.WriteCapture(this.GetCapturePath());
                        return;
                    }

                    collector.CollectOccupancyData(ref MediaPoolInventoryRecord, ref MediaVolumeInventoryRecord, ref MediaImageInventoryRecord);
                }

                //build and insert mediapoolinventory & volumeinventory
                this.Repository.MediaPoolInventory.BulkInsert(new[] {
                    new MediaPoolInventory 
                    {
                        // Each run writes one header row per inventory table, with InventoryID 1,
                        // the current UTC time and this server's name.
                        InventoryID = 1,
                        InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate(),
                        ServerName = this.Server
                    }
                });

                // Each header reads DateTime.Now separately, so the three timestamps can differ by
                // a few ticks.
                this.Repository.MediaVolumeInventory.BulkInsert(new[] {
                    new MediaVolumeInventory 
                    {
                        InventoryID = 1,
                        InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate(),
                        ServerName = this.Server
                    }
                });

                this.Repository.MediaImageInventory.BulkInsert(new[] {
                    new MediaImageInventory 
                    {
                        InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate(),
                        InventoryID = 1,
                        ServerName = this.Server
                    }
                });

                //build and insert clients from MediaImageInventoryRecord
                if (MediaImageInventoryRecord.Count > 0)
                {
                    // Clients are derived from image records and deduplicated by exact ClientName
                    // using the default case-sensitive string comparison. For example, images for
                    // A, B and A yield two clients.
                    Dictionary<string, Client> clientDictionary = new Dictionary<string, Client>();
                    foreach (var ImageInventory in MediaImageInventoryRecord)
                    {
                        if (!clientDictionary.ContainsKey(ImageInventory.ClientName))
                        {
                            Client lvClient = new Client();
                            lvClient.ClientName = ImageInventory.ClientName;
                            clientDictionary[ImageInventory.ClientName] = lvClient;
                        }
                    }

                    this.Repository.Client.BulkInsert(clientDictionary.Values);
                }

                // Record rows are written after the header rows and clients. The pool records come
                // from the dictionary's values, so their keys are not part of the insert.
                this.Repository.MediaPoolInventoryRecord.BulkInsert(MediaPoolInventoryRecord.Values);
                this.Repository.MediaVolumeInventoryRecord.BulkInsert(MediaVolumeInventoryRecord);
                this.Repository.MediaImageInventoryRecord.BulkInsert(MediaImageInventoryRecord);
            }
            catch (Exception e)
            {
                Logger.LogDomError(e.Message);
                throw new CollectBackupException(e.Message);
            }
        }

        /// <summary>
        /// Returns a fixed build tag that both collection entry points log at start.
        /// </summary>
        public string GetBuildFromManagedPlugin()
        {
            return "26E34708";
        }

        /// <summary>
        /// Only null or empty values are rejected, so a whitespace-only user name or password
        /// passes this check.
        /// </summary>
        private void CheckServerProperties()
        {
            if (string.IsNullOrEmpty(this.UserName))
                throw new CollectBackupException("'User Name' server property is empty");
            if (string.IsNullOrEmpty(this.Password))
                throw new CollectBackupException("'Password' server property is empty");
        }
    }
}
