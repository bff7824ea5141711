/*
 * Exposes connection testing, backup-job collection and media-inventory collection to the host,
 * driven by the server properties set on this class. Each collection entry point picks one of
 * three paths by CaptureMode. Playback reads previously captured data from a directory. Capture
 * writes live responses into a fresh directory under the repository working directory and returns
 * without storing anything. Any other mode collects live data and bulk-inserts it into the
 * Repository. The live and capture paths first require a non-empty username and password, while
 * playback skips that check, and any failure is logged and rethrown as CollectBackupException.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using VeeamO365.Entities;

namespace VeeamO365
{
    /// <summary>
    /// The minimum and maximum supported revision are both 55, so the descriptor admits exactly one
    /// revision.
    /// </summary>
    [Plugin("VeeamO365", "1.0.0", "VeeamO365", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public class Plugin : SelrifenPlugin, ITestConnection, IBackupCollector, IMediaInventoryCollector
    {
        [PluginProperty(Description = "Username")]
        public string UserName { get; set; }

        [PluginProperty(Description = "Password", IsPassword = true)]
        public string Password { get; set; }

        [PluginProperty(Description = "REST API version", IsHidden = true, Default = "v8")]
        public string APIVersion { get; set; }

        [PluginProperty(Description = "REST API port", IsHidden = true, Default = 4443)]
        public int APIPort { get; set; }

        /// <summary>
        /// The None default matches neither the Playback nor the Capture branch below, so it
        /// selects live collection.
        /// </summary>
        [PluginProperty(Description = "Capture mode", IsHidden = true, Default = Selrifen.Capture.Capture.None)]
        public Selrifen.Capture.Capture CaptureMode { get; set; }

        /// <summary>
        /// The literal "default" means use Repository.WorkingDir; any other value is trimmed and
        /// used as the playback directory.
        /// </summary>
        [PluginProperty(Description = "Playback path", IsHidden = true, Default = "default")]
        public string PlaybackPath { get; set; }

        [PluginProperty(Description = "ArchiveSelection", IsHidden = true, Default = ArchiveSelection.DefaultOff)]
        public ArchiveSelection ArchiveSelection { get; set; }

        [PluginProperty(Description = "ArchivePath", IsHidden = true, Default = "", DropDown = DropDown.Editable)]
        public string ArchivePath { get; set; }

        [PluginProperty(Description = "Grant Type", IsHidden = true, Default = GrantType.DefaultPassword)]
        public GrantType GrantType { get; set; }

        /// <summary>
        /// This property, RefreshToken, ClientId and Assertion are passed unchanged to the
        /// collector constructors together with GrantType; this class never reads them itself.
        /// </summary>
        [PluginProperty(Description = "Disable Antiforgery Token", IsHidden = true, Default = "", DropDown = DropDown.Editable)]
        public string DisableAntiforgeryToken { get; set; }

        [PluginProperty(Description = "Refresh Token", IsHidden = true, Default = "", DropDown = DropDown.Editable)]
        public string RefreshToken { get; set; }

        [PluginProperty(Description = "JWT Bearer / Operator Client Id", IsHidden = true, Default = "", DropDown = DropDown.Editable)]
        public string ClientId { get; set; }

        [PluginProperty(Description = "JWT Bearer / Operator Assertion", IsHidden = true, Default = "", DropDown = DropDown.Editable)]
        public string Assertion { get; set; }

        /// <summary>
        /// The name is server, start date and time, then end date and time, as
        /// "srv1_yyyyMMdd_HHmmss_yyyyMMdd_HHmmss". If that directory exists, _1, _2 and so on are
        /// appended to the base name, not to the previous candidate. For example, if base and
        /// base_1 exist, base_2 is returned.
        /// </summary>
        private string GetCapturePath()
        {
            string directoryName = string.Format("{0}_{1:yyyyMMdd}_{1:HHmmss}_{2:yyyyMMdd}_{2:HHmmss}", Server, StartDate, EndDate);
            string basePath = System.IO.Path.Combine(Repository.WorkingDir, directoryName);
            int index = 0;
            string capturePath = basePath;
            while (Directory.Exists(capturePath))
            {
                index++;
                capturePath = string.Format("{0}_{1}", basePath, index);
            }
            // The directory is created here, so the collector always receives an existing,
            // previously unused path.
            Directory.CreateDirectory(capturePath);
            return capturePath;
        }

        public void TestConnection()
        {
            try
            {
                // A null or empty credential throws before any network work is attempted.
                CheckServerProperties();
                Logger.LogInfo(string.Format("Testing connection to server: {0}, APIVersion: {1}, APIPort: {2}, GrantType: {3}", Server, APIVersion, APIPort, GrantType));
                // The collector is built and then discarded, so the test passes exactly when its
                // constructor completes without throwing.
                new BackupDataCollector(Server, UserName, Password, APIVersion, APIPort, GrantType, RefreshToken, ClientId, Assertion, DisableAntiforgeryToken);
                Logger.LogDomInfo("Test connection successful");
            }
            catch (Exception ex)
            {
                // The message joins up to two levels of inner exceptions, and missing inner
                // exceptions format as empty text.
                string exceptionMessage = string.Format("{0} | {1} | {2})", ex.Message, ex.InnerException, ex.InnerException?.InnerException);
                Logger.LogInfo("Could not connect to backup server: " + exceptionMessage);
                throw new TestConnectionException("Could not connect to backup server: " + exceptionMessage);
            }

        }

        public void CollectBackupLog()
        {
            Logger.LogDomInfo("VeeamO365: Managed Plugin build {0}", GetBuildFromManagedPlugin());
            Logger.LogInfo("CollectBackupLog managed plugin entry point...");
            Logger.LogInfo(string.Format("Server: {0}, APIVersion: {1}, APIPort: {2}, GrantType: {3}", Server, APIVersion, APIPort, GrantType));
            try
            {
                BackupDataCollector collector = null;
                Dictionary<string, BackupJob> backupJobs = null;

                // Playback needs no credentials, so the collector gets only the server name and
                // CheckServerProperties is not called.
                if (CaptureMode == Capture.Playback)
                {
                    string playbackPath = Repository.WorkingDir;
                    if (PlaybackPath != "default")
                    {
                        playbackPath = PlaybackPath.Trim();
                    }
                    collector = new BackupDataCollector(Server);
                    backupJobs = collector.PlaybackCapture(playbackPath, APIVersion);
                }
                else
                {
                    CheckServerProperties();
                    // StartTime and EndTime are set only for live and capture collection; the
                    // playback collector receives no time window here.
                    collector = new BackupDataCollector(Server, UserName, Password, APIVersion, APIPort, GrantType, RefreshToken, ClientId, Assertion, DisableAntiforgeryToken) { StartTime = StartDate, EndTime = EndDate };

                    if (CaptureMode == Capture.Capture)
                    {
                        // Capture returns early, so no server version, clients or jobs reach the
                        // repository in this mode.
                        collector.WriteCapture(GetCapturePath(), APIVersion);
                        return;
                    }

                    backupJobs = collector.CollectBackupData();
                }

                // The server version is recorded only when the collector reports a non-blank
                // value.
                if (!string.IsNullOrWhiteSpace(collector.Version))
                {
                    Logger.LogDomInfo("VeeamO365: Server version is {0}", collector.Version);
                    Repository.SetServerVersion(collector.Version);
                }

                // Clients
                var clients = collector.GetClients();

                // Clients are inserted only when at least one client was found.
                if(clients.Count > 0)
                {
                    Logger.LogInfo("Inserting clients to repository...");
                    Repository.Client.BulkInsert(clients);
                }

                int jobcount = backupJobs.Count;
                Logger.LogInfo("Inserting (submitting) backup jobs to repository...");
                // Jobs are submitted even when the dictionary is empty, but the latest completion
                // date is set only when at least one job exists.
                Repository.SubmitBackupJobs(backupJobs.Values);

                if (jobcount > 0)
                {
                    var date = collector.GetLatestCompletionDate();
                    Repository.SetLatestCompletionDate(date, null);
                }
            }
            catch (Exception ex)
            {
                // Only the message is carried into the new exception, so the inner exception and
                // its stack trace are not kept.
                Logger.LogDomError(ex.Message);
                throw new CollectBackupException(ex.Message);
            }
        }

        /// <summary>
        /// Media inventory follows the same playback, capture and live choice as backup collection,
        /// filling pools, drives and images through ref parameters.
        /// </summary>
        public void CollectMediaInventory()
        {
            Logger.LogDomInfo("VeeamO365: Managed Plugin build {0}", GetBuildFromManagedPlugin());
            Logger.LogInfo("CollectMediaActivity managed plugin entry point...");
            try
            {
                OccupancyDataCollector collector = null;
                Dictionary<string, MediaPoolInventoryRecord> pools = new Dictionary<string, MediaPoolInventoryRecord>();
                List<MediaVolumeInventoryRecord> drives = new List<MediaVolumeInventoryRecord>();
                List<MediaImageInventoryRecord> images = new List<MediaImageInventoryRecord>();

                if (CaptureMode == Capture.Playback)
                {
                    string playbackPath = Repository.WorkingDir;
                    if (PlaybackPath != "default")
                    {
                        playbackPath = PlaybackPath.Trim();
                    }
                    collector = new OccupancyDataCollector(Server);
                    // Playback fills the pools dictionary, drives list and images list in place,
                    // exactly as live collection does.
                    collector.PlaybackCapture(playbackPath, ref pools, ref drives, ref images);
                }
                else
                {
                    CheckServerProperties();
                    collector = new OccupancyDataCollector(Server, UserName, Password, APIVersion, APIPort, GrantType, RefreshToken, ClientId, Assertion, DisableAntiforgeryToken);
                    if (CaptureMode == Capture.Capture)
                    {
                        collector.WriteCapture(GetCapturePath());
                        return;
                    }
                    collector.CollectOccupancyData(ref pools, ref drives, ref images);
                }

                // Inventories
                Repository.MediaPoolInventory.BulkInsert(new List<MediaPoolInventory>
                {
                    new MediaPoolInventory()
                    {
                        InventoryID = 1,
                        InventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.Now.ToUniversalTime()),
                        ServerName = Server
                    }
                });

                Repository.MediaVolumeInventory.BulkInsert(new List<MediaVolumeInventory>
                {
                    new MediaVolumeInventory()
                    {
                        InventoryID = 1,
                        InventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.Now.ToUniversalTime()),
                        ServerName = Server
                    }
                });

                Repository.MediaImageInventory.BulkInsert(new List<MediaImageInventory>
                {
                    new MediaImageInventory()
                    {
                        InventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.Now.ToUniversalTime()),
                        InventoryID = 1,
                        ServerName = Server
                    }
                });

                if (images.Count > 0)
                {
                    // Clients are deduplicated by name with the default case-sensitive comparer,
                    // and the first occurrence wins. For example, images for A, B and A yield two
                    // clients, A and B. A null ClientName throws from ContainsKey and ends in the
                    // catch below.
                    var uniqueClients = new Dictionary<string, Client>();
                    foreach (MediaImageInventoryRecord image in images) // write clients data (name)
                    {
                        if (!uniqueClients.ContainsKey(image.ClientName))
                        {
                            var veeamClient = new Client();
                            veeamClient.ClientName = image.ClientName;
                            uniqueClients[image.ClientName] = veeamClient;
                        }
                    }
                    Repository.Client.BulkInsert(uniqueClients.Values); // to db
                }

                // Records are inserted after the inventory headers and clients, and each insert
                // runs even when its collection is empty.
                Repository.MediaPoolInventoryRecord.BulkInsert(pools.Values);
                Repository.MediaVolumeInventoryRecord.BulkInsert(drives);
                Repository.MediaImageInventoryRecord.BulkInsert(images);
            }
            catch (Exception ex)
            {
                Logger.LogDomError(ex.Message);
                // Media-inventory failures are also reported as CollectBackupException.
                throw new CollectBackupException(ex.Message);
            }
        }
        /// <summary>
        /// This fixed build identifier is logged at the start of both collection entry points.
        /// </summary>
        public string GetBuildFromManagedPlugin()
        {
            return "26E34708";
        }
        /// <summary>
        /// Whitespace-only values pass this check, because only null or empty values are rejected.
        /// When called from TestConnection, the thrown exception is rewrapped as a
        /// TestConnectionException.
        /// </summary>
        private void CheckServerProperties()
        {
            // Check for username
            if (string.IsNullOrEmpty(UserName))
            {
                throw new CollectBackupException("'Username' server property is empty");
            }
            // Check for password
            if (string.IsNullOrEmpty(Password))
            {
                throw new CollectBackupException("'Password' server property is empty");
            }
        }
    }
}
