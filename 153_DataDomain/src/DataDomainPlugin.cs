/*
 * Collects replication history as backup jobs and mtree and volume occupancy as media inventory
 * from a storage server, and tests SSH and REST connectivity. Each SSH step writes one CLI command
 * into DDCommands.txt, runs it through FetchData, which starts DataDomainPlink.exe to write the
 * command's output to a text file, and then parses that file line by line. Results build up in
 * instance lists and dictionaries that are bulk-submitted to Repository at the end of each
 * collection, and nothing in these methods clears them. With PlaybackCapture set, earlier output
 * files under PlaybackPath are parsed and nothing is fetched; with CaptureSourceData set, output
 * goes to a new timestamped folder. Order matters: replication config is parsed before per-context
 * history, and the space output is parsed before the mtree list because it sets MtreeRoot.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using static System.Management;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Selrifen.ManagedAPI;
using DataDomain.Common;
using static DataDomain.Common.Extensions;
using DataDomain.IoC.Repositories;
using DataDomain.IoC.Services;
using Microsoft.Extensions.DependencyInjection;
using System.Net.Http;
using System.Threading;

namespace DataDomain
{
    /// <summary>
    /// Declares the plugin's name and version, with an embedded XML descriptor that gives its
    /// supported revision range.
    /// </summary>
    [Plugin(nameof(DataDomain)
        , "7.4", "EMC"
		,"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public class DataDomainPlugin : SelrifenPlugin, ITestConnection, IBackupCollector, IMediaInventoryCollector, IStorageCollector
    {
        #region plugin properties
        /// <summary>
        /// Connection method for backup collection; it appears as the master property of the SSH
        /// credentials below.
        /// </summary>
        [PluginProperty(Description = "Connection Method"
            , Default = Constants.BackupAndMediaConnectionMethod.SSH, CollectionType = CollectionType.Backup)]
        public Constants.BackupAndMediaConnectionMethod Backup_ConnectionMethod { get; set; }

        [PluginProperty(Description = "Connection Method"
            , Default = Constants.BackupAndMediaConnectionMethod.SSH, CollectionType = CollectionType.Media)]
        public Constants.BackupAndMediaConnectionMethod Media_ConnectionMethod { get; set; }

        /// <summary>
        /// Storage connection method; it is the master property of the REST credentials, which
        /// InitializeDI passes to the API repository.
        /// </summary>
        [PluginProperty(Description = "Connection Method"
            , Default = Constants.StorageConnectionMethod.REST_API, CollectionType = CollectionType.Storage)]
        public Constants.StorageConnectionMethod Storage_ConnectionMethod { get; set; }

        /// <summary>
        /// SSH user name shared by backup and media collection; FetchDataAsync passes it to
        /// DataDomainPlink.exe and also writes it into any CacheKey.bat it creates.
        /// </summary>
        [PluginProperty(Description = "User Name"
            , MasterPropertyId = "Media_ConnectionMethod,Backup_ConnectionMethod"
            , MasterEqualToValueThisSetToValue = new object[] { Constants.BackupAndMediaConnectionMethod.SSH }
            , VisibleIfNotEqualToValue = new object[] { false })]
        public string Username { get; set; }

        /// <summary>
        /// SSH password; it only leaves FetchDataAsync in encrypted form and is masked as asterisks
        /// in the debug log.
        /// </summary>
        [PluginProperty(Description = "User Password"
            , IsPassword = true
            , MasterPropertyId = "Media_ConnectionMethod,Backup_ConnectionMethod"
            , MasterEqualToValueThisSetToValue = new object[] { Constants.BackupAndMediaConnectionMethod.SSH }
            , VisibleIfNotEqualToValue = new object[] { false })]
        public string Password { get; set; }

        /// <summary>
        /// REST user name; IsRESTConfigured counts REST as configured when this or REST_Password is
        /// non-empty.
        /// </summary>
        [PluginProperty(Description = "User Name"
            , MasterPropertyId = "Storage_ConnectionMethod"
            , MasterEqualToValueThisSetToValue = new object[] { Constants.StorageConnectionMethod.REST_API }
            , VisibleIfNotEqualToValue = new object[] { false })]
        public string REST_Username { get; set; }

        [PluginProperty(Description = "User Password"
            , IsPassword = true
            , MasterPropertyId = "Storage_ConnectionMethod"
            , MasterEqualToValueThisSetToValue = new object[] { Constants.StorageConnectionMethod.REST_API }
            , VisibleIfNotEqualToValue = new object[] { false })]
        public string REST_Password { get; set; }

        /// <summary>
        /// When true, CollectOccupancyImages also builds per-file MediaDdFiles rows, and
        /// CollectMediaInventory inserts the rows that are still buffered at the end.
        /// </summary>
        [PluginProperty(Description = "Include file age and size data"
            , Default = false
            , CollectionType = CollectionType.Media)]
        public bool IncludeFileSystemData { get; set; }

        /// <summary>
        /// Selects the recursive per-file compression command and CollectOccupancyImages; when
        /// false, the per-mtree summary command and CollectOccupancyImagesFromSummary are used
        /// instead.
        /// </summary>
        [PluginProperty(Description = "Include mtree file data"
            , Default = false
            , CollectionType = CollectionType.Media
            , MasterPropertyId = "IncludeFileSystemData"
            , MasterEqualToValueThisSetToValue = new object[] { true, true }
            , VisibleIfEqualToValue = new object[] { false }
            )]
        public bool GetFileDataInMtree { get; set; }

        //debug property to capture data from server
        [PluginProperty(Description = "Capture source data"
            , Default = false
            , IsHidden = true)]
        public bool CaptureSourceData { get; set; }

        //debug property to playback plugin from captured data
        [PluginProperty(Description = "Playback capture"
            , Default = false
            , IsHidden = true)]
        public bool PlaybackCapture { get; set; }

        //debug property to playback plugin from captured data
        [PluginProperty(Description = "Playback path"
            , Default = "default"
            , IsHidden = true)]
        public string PlaybackPath { get; set; }

        /// <summary>
        /// Optional REST host; when empty, InitializeDI uses Server. InitializeDI also overwrites
        /// this property with the full URL it builds, including scheme and port.
        /// </summary>
        [PluginProperty(Description = "API Hostname or IP"
            , IsHidden = true)]
        public string ApiHostnameOrIp { get; set; }

        /// <summary>
        /// Chooses the https scheme when true and http when false, but only when ApiHostnameOrIp
        /// does not already contain "http".
        /// </summary>
        [PluginProperty(Description = "SSL Certificate Installed"
            , IsHidden = true
            , Default = true)]
        public bool SSLCertificateInstalled { get; set; }

        [PluginProperty(Description = "Security Protocol"
            , Default = Constants.SecurityProtocolEnum.DefaultTLS_1_2
            , IsHidden = true)]
        public Constants.SecurityProtocolEnum SecurityProtocol { get; set; }

        /// <summary>
        /// Port that InitializeDI always appends to the REST host when it builds the API URL.
        /// </summary>
        [PluginProperty(Description = "API Port"
            , Default = 3009
            , IsHidden = true)]
        public int ApiUrlPort { get; set; }

        /// <summary>
        /// This value, ApiMaxRetry and ApiPageSize are copied into ApiRepositoryOptions, which the
        /// API repository receives.
        /// </summary>
        [PluginProperty(Description = "API Retry wait time (seconds)"
            , Default = 30
            , IsHidden = true)]
        public int ApiRetryTimeOutSeconds { get; set; }

        [PluginProperty(Description = "API Max Retries"
            , Default = 5
            , IsHidden = true)]
        public int ApiMaxRetry { get; set; }

        [PluginProperty(Description = "API Page Size"
            , Default = 20
            , IsHidden = true)]
        public int ApiPageSize { get; set; }

        [PluginProperty(Description = "API Maximum Number of Parallel Collections"
            , Default = (ushort)4
            , IsHidden = true)]
        public int ApiMaxParallelism { get; set; }

        /// <summary>
        /// Number of days passed to FileUtils.DeleteExpiredFolders for Repository.WorkingDir after
        /// each backup or media collection.
        /// </summary>
        [PluginProperty(Description = "Delete captures after (days)"
            , Default = 4
            , IsHidden = true)]
        public int PruneCacheAfter { get; set; }

        [PluginProperty(Description = "ArchiveSelection", Default = ArchiveSelection.DefaultOff, IsHidden = true)]
        public ArchiveSelection ArchiveSelection { get; set; }

        [PluginProperty(Description = "ArchivePath", Default = "", DropDown = DropDown.Editable, IsHidden = true)]
        public string ArchivePath { get; set; }
        #endregion

        /// <summary>
        /// Set by CollectOccupancyVolumes from the label in front of ": post-comp" and then used as
        /// the regex prefix in CollectMtree, so it stays null until the space output has been
        /// parsed.
        /// </summary>
        string MtreeRoot = null;  //needed for media collection
        /// <summary>
        /// Full mtree paths (MtreeRoot plus the matched suffix) found by CollectMtree;
        /// CollectMediaInventory runs one compression query per entry.
        /// </summary>
        List<string> Mtreelist = new List<string>();
        /// <summary>
        /// One Client per image record added, so the same client name can appear several times
        /// across mtrees.
        /// </summary>
        List<Client> clients = new List<Client>();
        List<MediaImageInventoryRecord> imageRecords = new List<MediaImageInventoryRecord>();
        /// <summary>
        /// Buffer of per-file rows; CollectOccupancyImages flushes it in batches, and
        /// CollectMediaInventory inserts the rest.
        /// </summary>
        List<MediaDdFiles> fileRecords = new List<MediaDdFiles>();
        /// <summary>
        /// Flush limit for fileRecords: the check is Count &gt; 5000, so each flush inserts 5001
        /// rows.
        /// </summary>
        int fileCountThreshold = 5000;

        #region public methods
        /// <summary>
        /// Validates the credential properties first, then runs the REST and SSH tests
        /// concurrently, each only when its credentials are filled in. A method that is not
        /// configured resolves to an empty string, which contains no "Error:" and so counts as
        /// passing. Each test returns its result as text instead of throwing, and success is
        /// decided by looking for "Error:" in that text.
        /// </summary>
        public void TestConnection()
        {
            // Called outside the try block, so a TestConnectionException for missing credentials
            // propagates directly and does not go through HandleTestConnectionException.
            CheckServerProperties();

            Task<string> taskTestConnectionREST = IsRESTConfigured() ? TestConnection_REST() : Task.FromResult(string.Empty);
            Task<string> taskTestConnectionPLink = IsSSHConfigured() ? TestConnection_PLink() : Task.FromResult(string.Empty);

            try
            {
                // Neither task faults, because both helper methods catch all exceptions and return
                // a message instead, so WhenAll only waits here.
                Task.WhenAll(taskTestConnectionREST, taskTestConnectionPLink).GetAwaiter().GetResult();

                string testConnectionREST = taskTestConnectionREST.GetAwaiter().GetResult();
                string testConnectionPLink = taskTestConnectionPLink.GetAwaiter().GetResult();

                bool isTestConnectionRESTOK = !testConnectionREST.Contains("Error:");
                bool isTestConnectionPLinkOK = !testConnectionPLink.Contains("Error:");

                if (isTestConnectionRESTOK && isTestConnectionPLinkOK)
                {
                    Logger.LogDomInfo("Test connection successful!");
                }
                else
                {
                    // Both messages are joined, including any success text. For example, a REST
                    // success with an SSH failure gives "REST connection successful.. SSH Error:
                    // <reason>".
                    throw new Exception($"{testConnectionREST}. {testConnectionPLink}");
                }
            }
            catch (Exception ex)
            {
                // Every failure, including the combined message above, is rewrapped as a
                // DataDomainException that keeps only the message text.
                CommonPluginHelper.HandleTestConnectionException(new DataDomainException(ex.Message));
            }
        }

        private async Task<string> TestConnection_REST()
        {
            try
            {
                // Builds the service provider only on the first call; later calls reuse the
                // settings captured then, including the rewritten ApiHostnameOrIp.
                InitializeDI();

                //check connection
                Dto.SystemResponse systemInfo = await _serviceProvider.GetService<IApiRepository>().GetSystem();             
                // A null response and a response with an empty Version are both reported as an
                // error string that contains "Error:".
                if (string.IsNullOrEmpty(systemInfo?.Version))
                {
                    return "Error: REST API did not return any System Information. Please check if the product is correctly configured.";
                }
                return $"REST connection successful.";
            }
            catch (Exception ex)
            {
                return $"REST Error: {ex.Message}";
            }
        }

        private async Task<string> TestConnection_PLink()
        {
            try
            {
                // Throws if the local helper service runs as LocalSystem or is not running; the
                // catch below turns that into an "SSH Error:" message.
                CheckDataDomainService();
                string plink_path = Path.Combine(Repository.WorkingDir, "DDCommands.txt");
                // The logged command shows the literal word password in place of the real one, so
                // the debug log contains no credential.
                string plinkCommandDisplay = $"\"plink.exe\" -ssh {Server} -l {Username} -pw password -m \"{plink_path}\"";
                Logger.LogDebug("Command to run: {0}", plinkCommandDisplay);

                //check space
                string commandText = "filesys show space";
                // The working directory may not exist yet on a first test; CreateDirectory does
                // nothing when it already exists.
                Directory.CreateDirectory(Repository.WorkingDir);
                File.WriteAllText(plink_path, commandText);

                // Passes bthrow as true, so any connection or output-text failure in
                // FetchDataAsync becomes an exception that is reported below.
                await FetchDataAsync(plink_path, Path.Combine(Repository.WorkingDir, "space.txt"), true, Username, Password);
                return $"SSH connection successful.";
            }
            catch (Exception ex)
            {
                return $"SSH Error: {ex.Message}";
            }
        }
        #region backup methods
        /// <summary>
        /// Fetches version, model, replication config, per-context replication history and
        /// file-replication history, in that order, then parses them into backupjobs and submits
        /// them. In playback mode the same files are parsed from PlaybackPath and no command is
        /// run.
        /// </summary>
        public void CollectBackupLog()
        {
            // The build id logged here is the same string that GetBuildFromManagedPlugin returns.
            Logger.LogDomInfo("DataDomain: Managed Plugin build 26E34708");
            Logger.LogDomInfo("DataDomain: Collecting backup data for {0}...", Server);

            CheckDataDomainService();
            string workingDir = Repository.WorkingDir;
            // Playback reads captured files from PlaybackPath; capture mode writes fresh output to
            // a new folder from GetCapturePath; otherwise output goes to Repository.WorkingDir.
            if (PlaybackCapture)
            {
                workingDir = PlaybackPath.Trim();
            }
            else if (!PlaybackCapture && CaptureSourceData)
            {
                workingDir = GetCapturePath();
            }

            string versionFileName = "version.txt";
            string versionFileFullName = Path.Combine(workingDir, versionFileName);
            string modelFileName = "model.txt";
            string modelFileFullName = Path.Combine(workingDir, modelFileName);
            string replicationConfigName = "config.txt";
            string replicationConfigFullName = Path.Combine(workingDir, replicationConfigName);
            string fileReplicationHistoryName = "history.txt";
            string historyFileFullName = Path.Combine(workingDir, fileReplicationHistoryName);
            if (!PlaybackCapture)
            {
                // The command file always lives in Repository.WorkingDir, even in capture mode.
                // Each step overwrites it before calling FetchData, so the commands must run one
                // after another.
                string plink_path = Path.Combine(Repository.WorkingDir, "DDCommands.txt");
                string plinkCommandDisplay = $"\"plink.exe\" -ssh {Server} -l {Username} -pw password -m \"{plink_path}\"";
                Logger.LogDebug("Command to run: {0}", plinkCommandDisplay);

                //check version
                string commandText = "system show version";
                File.WriteAllText(plink_path, commandText);

                // Version and model are fetched with bthrow true, so a connection failure aborts
                // the collection. The later fetches pass false, so their failures are swallowed
                // and parsing goes on with whatever file is present.
                FetchData(plink_path, versionFileFullName, true, Username, Password);

                //check model
                commandText = "system show modelno";
                File.WriteAllText(plink_path, commandText);
                FetchData(plink_path, modelFileFullName, true, Username, Password);

                //check replication config
                commandText = "replication show config all";
                File.WriteAllText(plink_path, commandText);
                FetchData(plink_path, replicationConfigFullName, false, Username, Password);

                // Must run before the loop below, which iterates the contexts this call adds to
                // replicationConfigData.
                CollectReplicationConfigData(new StreamReader(replicationConfigFullName));

                // The history window covers StartDate up to now. For example, 30.5 elapsed hours
                // gives "duration 31" for replication history, and a Days value of 1 gives "2day"
                // for file replication.
                TimeSpan duration = DateTime.UtcNow - StartDate;

                foreach (ReplicationConfigData conf in replicationConfigData)
                {
                    // This is a file path, not a folder: each context's history output is written
                    // to a file named after its CTX value.
                    string fetchDirectory = Path.Combine(workingDir, conf.CTX);
                    try
                    {
                        // History is requested per destination, and the context's source is passed
                        // to the parser to set level and direction.
                        commandText = $"replication show detailed-history {conf.Destination} duration {(int)duration.TotalHours + 1}";
                        File.WriteAllText(plink_path, commandText);
                        Logger.LogDebug("replication command to run: {0}", commandText);

                        FetchData(plink_path, fetchDirectory, false, Username, Password);
                        CollectReplicationjobs(fetchDirectory, conf.Source);
                    }
                    catch (Exception ex)
                    {
                        // A failure in one context is logged at debug level and the loop moves on
                        // to the next context.
                        Logger.LogDebug("replication {0} fetching and parsing error: {1}", fetchDirectory, ex.ToString());
                    }
                }

                //check file replicaiton
                int majorVersion;
                // Takes the part before the first dot. For example, "6.1.0" gives 6, which selects
                // the command form with "all". An empty version gives an empty first part,
                // TryParse fails, and the form without "all" is used.
                if (int.TryParse(GetVersion(versionFileFullName).Split('.')[0], out majorVersion) && majorVersion >= 6)  //6.X and later
                {
                    commandText = $"ddboost file-replication show detailed-file-history all duration {duration.Days + 1}day";
                }
                else //5.X
                {
                    commandText = $"ddboost file-replication show detailed-file-history duration {duration.Days + 1}day";
                }
                File.WriteAllText(plink_path, commandText);
                FetchData(plink_path, historyFileFullName, false, Username, Password);
            }
            else
            {
                // Called for its side effect of storing the server version; playback does not need
                // the return value.
                GetVersion(versionFileFullName);

                // Playback reads config.txt and the per-context files from the captured folder, so
                // the capture must contain them.
                CollectReplicationConfigData(new StreamReader(replicationConfigFullName));

                foreach (ReplicationConfigData conf in replicationConfigData)
                {
                    string fetchDirectory = Path.Combine(workingDir, conf.CTX);
                    try
                    {
                        CollectReplicationjobs(fetchDirectory, conf.Source);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogDebug("replication {0} parsing error: {1}", fetchDirectory, ex.ToString());
                    }
                }
            }

            // Model and file-replication history are parsed in both modes; a missing file makes
            // the StreamReader throw and ends the collection.
            GetModel(modelFileFullName);
            CollectFileReplicationjobs(historyFileFullName);

            //Delete old folders
            FileUtils.DeleteExpiredFolders(Repository.WorkingDir, "*", PruneCacheAfter);
            // All jobs are submitted, but the latest completion date is stored only when at least
            // one job was parsed.
            Repository.SubmitBackupJobs(backupjobs.Values);
            if (backupjobs.Values.Count > 0)
            {
                Repository.SetLatestCompletionDate(latestCompletionDate);
            }
        }

        /// <summary>
        /// Replication contexts parsed from config.txt; they are only appended, never cleared.
        /// </summary>
        List<ReplicationConfigData> replicationConfigData = new List<ReplicationConfigData>();

        /// <summary>
        /// add replication configuration data to the replication config list
        /// </summary>
        void CollectReplicationConfigData(StreamReader result)
        {
            // Walks the config output as a small state machine: "CTX:" and "Source:" lines update
            // the remembered values, and each "Destination:" line emits one record with the most
            // recent CTX and Source. Values carry over, so a context without its own Source line
            // inherits the previous one. The checks run in the order CTX, Source, Destination, and
            // a line that matches an earlier label is not tested for later ones.
            string ctxvalue = string.Empty;
            string sourcevalue = string.Empty;
            string destinationvalue = string.Empty;
            while (!result.EndOfStream)
            {
                string data = result.ReadLine();
                // Labels are matched case-insensitively anywhere in the line, and the rest of the
                // line after the label is trimmed to form the value.
                int pos = data.IndexOf("CTX:", StringComparison.OrdinalIgnoreCase);
                if (pos >= 0)
                {
                    ctxvalue = data.Substring(pos + "CTX:".Length).Trim();
                }
                else
                {
                    pos = data.IndexOf("Source:", StringComparison.OrdinalIgnoreCase);
                    if (pos >= 0)
                    {
                        sourcevalue = data.Substring(pos + "Source:".Length).Trim();
                    }
                    else
                    {
                        pos = data.IndexOf("Destination:", StringComparison.OrdinalIgnoreCase);
                        if (pos >= 0)
                        {
                            destinationvalue = data.Substring(pos + "Destination:".Length).Trim();
                            ReplicationConfigData replce = new ReplicationConfigData();
                            replce.CTX = ctxvalue;
                            replce.Source = sourcevalue;
                            replce.Destination = destinationvalue;
                            replicationConfigData.Add(replce);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Jobs are keyed by BackupJob.Key, so a later row with the same key replaces the earlier
        /// one.
        /// </summary>
        Dictionary<string, BackupJob> backupjobs = new Dictionary<string, BackupJob>();
        /// <summary>
        /// Tracks the greatest job time seen, compared before the time-zone conversion applied to
        /// StartDate.
        /// </summary>
        DateTime latestCompletionDate = DateTime.MinValue.ToUniversalTime();

        /// <summary>
        /// Maps the URL scheme of a replication source to the prefix used in LevelName.
        /// </summary>
        Dictionary<string, string> mapTypeToName = new Dictionary<string, string> {
            { "mtree","Mtree" },
            { "dir","Directory" },
            { "pool","Pool" },
            { "col","Collection" }
        };
        string repRead = "Replication Read";
        string repWrite = "Replication Write";

        /// <summary>
        /// parse replication data Replication file and add to backupjobs
        /// </summary>
        /// <param name="replicationFileFullName"></param>
        /// <param name="replicationSource"></param>
        void CollectReplicationjobs(string replicationFileFullName, string replicationSource)
        {
            int pos = replicationSource.IndexOf("://");
            string serverName = "";
            string objectName = "";
            string levelName = "";
            if (pos >= 0)
            {
                levelName = replicationSource.Substring(0, pos);
                int temppos = replicationSource.IndexOf('/', pos + 3);
                if (temppos > 0)
                {
                    serverName = replicationSource.Substring(pos + 3, temppos - pos - 3);
                    objectName = replicationSource.Substring(temppos);
                }
                else
                {
                    serverName = replicationSource.Substring(pos + 3);
                }
            }

            //replication data
            using (StreamReader result = new StreamReader(replicationFileFullName))
            {
                while (!result.EndOfStream)
                {
                    string[] data = result.ReadLine().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    // Only rows with at least 15 fields are used, because field 14 is read below.
                    if (data.Length > 14)  //some lines do not have data
                    {
                        double preCompletedKiB = 0;
                        double preRemainingKiB = 0;
                        // A row is kept when either field 3 (pre-comp completed KiB) or field 5
                        // (pre-comp remaining KiB) is positive. AllowThousands accepts "1,024",
                        // but a value with a decimal point fails to parse and counts as zero.
                        if ((double.TryParse(data[3], NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out preCompletedKiB) && preCompletedKiB > 0) ||
                            (double.TryParse(data[5], NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out preRemainingKiB) && preRemainingKiB > 0))
                        {
                            DateTime jobDate = new DateTime();
                            // The job time is built from fields 0 and 14 using the current
                            // culture, and rows outside the StartDate to EndDate range are
                            // skipped.
                            if (DateTime.TryParse(data[0] + " " + data[14], out jobDate) && jobDate <= EndDate && jobDate >= StartDate)
                            {
                                double postCompleteKiB = 0;
                                double.TryParse(data[7], NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out postCompleteKiB);
                                double compRatio = 0;
                                double.TryParse(data[9], NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out compRatio);

                                BackupJob backupJob = new BackupJob();
                                // The key is field 2 plus the parsed time.
                                backupJob.Key = data[2] + " " + jobDate.ToString();

                                backupJob.LevelCode = -1;
                                backupJob.LevelName = "Replication";
                                // For example, level "mtree" on the source side gives "Mtree
                                // Replication Source"; an unknown scheme leaves just "Replication
                                // Source" or "Replication Destination".
                                if (mapTypeToName.ContainsKey(levelName))
                                {
                                    backupJob.LevelName = mapTypeToName[levelName] + " " + backupJob.LevelName;
                                }

                                // This is an exact, case-sensitive comparison of the URL host with
                                // Server; any other host makes this job the destination side.
                                if (serverName == Server)
                                {
                                    backupJob.CanonicalLevel = repRead;
                                    backupJob.LevelName += " Source";
                                }
                                else
                                {
                                    backupJob.CanonicalLevel = repWrite;
                                    backupJob.LevelName += " Destination";
                                }

                                backupJob.ClientName = Server;
                                backupJob.Description = "";
                                backupJob.TargetName = objectName;
                                backupJob.StartDate = SelrifenUtils.ConvertTimeToUtc(jobDate, TimeZone).ToSelrifenDate();
                                backupJob.ExpirationDate = null;
                                backupJob.QueuedDate = backupJob.StartDate;
                                backupJob.JobDuration = 0;
                                // Uses completed KiB when positive, otherwise remaining KiB, times
                                // 1024. For example, 1,024 KiB becomes 1,048,576 bytes.
                                backupJob.ByteCount = preCompletedKiB > 0 ? (long)(preCompletedKiB * 1024) : (long)(preRemainingKiB * 1024);
                                backupJob.BytesBackedUp = backupJob.ByteCount;
                                // Stays true only when neither field 7 nor field 9 is positive;
                                // the job is then recorded as a failure below.
                                bool isCompressionRatioSet = true;
                                if (postCompleteKiB > 0)
                                {
                                    backupJob.BytesPostDedup = (long)(postCompleteKiB * 1024);
                                    isCompressionRatioSet = false;
                                }
                                if (compRatio > 0)
                                {
                                    backupJob.BytesCompressed = (long)(compRatio * 1024);
                                    isCompressionRatioSet = false;
                                }
                                backupJob.FileCount = null;
                                backupJob.GroupDate = backupJob.StartDate;
                                backupJob.GroupDuration = null;
                                backupJob.GroupName = "";
                                // A failed job takes its time from fields 0 and 1 when they parse,
                                // gets one backup-software error event, and has its byte counts
                                // set to zero.
                                if (isCompressionRatioSet)
                                {   //if there is no data set the log level as failed
                                    //data[0] "2014/04/06", data[1] "05:36:00", data[14] "0" 
                                    DateTime completionDate = new DateTime();
                                    if (DateTime.TryParse(data[0] + " " + data[1], out completionDate))
                                    {
                                        backupJob.StartDate = SelrifenUtils.ConvertTimeToUtc(completionDate, TimeZone).ToSelrifenDate();
                                        backupJob.QueuedDate = backupJob.StartDate;
                                        backupJob.GroupDate = backupJob.StartDate;
                                    }

                                    BackupEvent backupEvent = new BackupEvent();
                                    backupEvent.EventDate = backupJob.StartDate;
                                    backupEvent.MessageText = "replication failed";
                                    backupEvent.ErrorCount = 1;
                                    backupEvent.ErrorSet = (int)ErrorSet.BACKUP_SOFTWARE_ERROR;
                                    backupJob.BackupEvent.Add(backupEvent);

                                    backupJob.ByteCount = 0;
                                    backupJob.BytesBackedUp = backupJob.ByteCount;
                                }
                                backupjobs[backupJob.Key] = backupJob;
                                if (jobDate > latestCompletionDate)
                                {
                                    latestCompletionDate = jobDate;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// parse the file replication data file and add to backupjobs
        /// </summary>
        /// <param name="historyFileFullName"></param>
        void CollectFileReplicationjobs(string historyFileFullName)
        {
            // Parses the file-replication history, which is laid out by field index: 0 and 1 are
            // date and time, 2 is direction, 4 is file name, 6 is pre-comp KiB, 8 is post-comp
            // KiB, 10 is the compression field and 12 is the error count.
            using (StreamReader result = new StreamReader(historyFileFullName))
            {
                while (!result.EndOfStream)
                {
                    string[] data = result.ReadLine().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    // Only rows with at least 13 fields are used, because field 12 is read below.
                    if (data.Length > 12)  //some lines do not have data
                    {
                        double preCompletedKiB = 0;
                        // Rows whose pre-comp size is zero or does not parse are skipped entirely.
                        if (double.TryParse(data[6], NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out preCompletedKiB) && preCompletedKiB > 0)
                        {
                            DateTime jobDate = new DateTime();
                            if (DateTime.TryParse(data[0] + " " + data[1], out jobDate) && jobDate <= EndDate && jobDate >= StartDate)
                            {
                                double postCompleteKiB = 0;
                                double.TryParse(data[8], NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out postCompleteKiB);
                                double compRatio = 0;
                                double.TryParse(data[10], NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out compRatio);

                                BackupJob backupJob = new BackupJob();
                                // The key is the file name in field 4 plus the timestamp, and a
                                // later row with the same key replaces the earlier one.
                                backupJob.Key = data[4] + " " + jobDate.ToString();

                                backupJob.LevelCode = -1;
                                backupJob.LevelName = "File Replication";     
                                // Only the exact text "Outbound" marks the source side; any other
                                // direction value is treated as the destination.
                                if (data[2] == "Outbound")
                                {
                                    backupJob.CanonicalLevel = repRead;
                                    backupJob.LevelName += " Source";
                                }
                                else
                                {
                                    backupJob.CanonicalLevel = repWrite;
                                    backupJob.LevelName += " Destination";
                                }

                                backupJob.ClientName = Server;
                                backupJob.Description = "";
                                backupJob.TargetName = data[4];
                                backupJob.StartDate = SelrifenUtils.ConvertTimeToUtc(jobDate, TimeZone).ToSelrifenDate();
                                backupJob.ExpirationDate = null;
                                backupJob.QueuedDate = backupJob.StartDate;
                                backupJob.JobDuration = 0;
                                backupJob.ByteCount = (long)(preCompletedKiB * 1024);
                                backupJob.BytesBackedUp = backupJob.ByteCount;
                                if (postCompleteKiB > 0)
                                {
                                    backupJob.BytesPostDedup = (long)(postCompleteKiB * 1024);
                                }
                                if (compRatio > 0)
                                {
                                    backupJob.BytesCompressed = (long)(compRatio * 1024);
                                }
                                // Each history row describes one file, so FileCount is always 1.
                                backupJob.FileCount = 1;
                                backupJob.GroupDate = backupJob.StartDate;
                                backupJob.GroupDuration = null;
                                backupJob.GroupName = "";
                                int errorCount = 0;
                                // A positive error count marks the job with one media I/O error. A
                                // non-numeric count is ignored, and the job then counts as
                                // successful.
                                if (int.TryParse(data[12], out errorCount))
                                {
                                    if (errorCount > 0)
                                    {
                                        backupJob.ErrorCount = 1;
                                        backupJob.ErrorSet = (int)ErrorSet.BACKUP_MEDIA_IO_ERROR;
                                    }
                                }
                                backupjobs[backupJob.Key] = backupJob;
                                if (jobDate > latestCompletionDate)
                                {
                                    latestCompletionDate = jobDate;
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region version and model methods
        /// <summary>
        /// Returns the trimmed text after the first "Data Domain OS" marker and stores it as the
        /// server version. For example, a line "... Data Domain OS 6.1.0 ..." yields "6.1.0 ...".
        /// If no line matches, it returns an empty string and stores nothing.
        /// </summary>
        string GetVersion(string versionFileFullName)
        {
            string version = "";
            using (StreamReader result = new StreamReader(versionFileFullName))
            {
                while (!result.EndOfStream)
                {
                    string data = result.ReadLine();
                    int pos = data.IndexOf("Data Domain OS", StringComparison.OrdinalIgnoreCase);
                    if (pos >= 0)
                    {
                        version = data.Substring("Data Domain OS".Length + pos).Trim();
                        Logger.LogDomInfo("Data Domain: Server version is {0}", version);

                        //Update SERVER_DETAIL
                        Repository.SetServerVersion(version);
                        break;
                    }
                }
            }
            return version;
        }

        /// <summary>
        /// Stores the trimmed text after the first "Model number:" label as the server platform; if
        /// no line matches, nothing is stored.
        /// </summary>
        void GetModel(string modelFileFullName)
        {
            string model = "";
            using (StreamReader result = new StreamReader(modelFileFullName))
            {
                while (!result.EndOfStream)
                {
                    string data = result.ReadLine();
                    int pos = data.IndexOf("Model number:", StringComparison.OrdinalIgnoreCase);
                    if (pos >= 0)
                    {
                        model = data.Substring("Model number:".Length + pos).Trim();
                        Logger.LogDomInfo("Data Domain: Model number is {0}", model);

                        //Update SERVER_DETAIL
                        Repository.SetServerPlatform(model);
                        break;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Fetches the filesystem space and the mtree list, then one compression report per mtree,
        /// parses them into volume, image, client and optional file records, and bulk-inserts them.
        /// Playback mode parses the same files from PlaybackPath.
        /// </summary>
        public void CollectMediaInventory()
        {
            Logger.LogDomInfo("DataDomain: Managed Plugin build 26E34708");
            Logger.LogDomInfo("DataDomain: Collecting media inventory data for {0}...", Server);

            CheckDataDomainService();

            // Inserts one volume inventory header and one image inventory header, both with
            // InventoryID 1, which every record added later in this run refers to.
            Repository.MediaVolumeInventory.BulkInsert(new[] {
                new MediaVolumeInventory
                {
                    InventoryID = 1,
                    InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate(),
                    ServerName = Server
                }
            });

            Repository.MediaImageInventory.BulkInsert(new[] {
                new MediaImageInventory
                {
                    InventoryDate = DateTime.Now.ToUniversalTime().ToSelrifenDate(),
                    InventoryID = 1,
                    ServerName = Server
                }
            });

            #region  Variable Declaration
            string workingDir = Repository.WorkingDir;
            if (PlaybackCapture)
            {
                workingDir = PlaybackPath.Trim();
            }
            else if (!PlaybackCapture && CaptureSourceData)
            {
                workingDir = GetCapturePath();
            }

            string fileNameSpace = "space.txt";
            string fileNameSpaceFullName = Path.Combine(workingDir, fileNameSpace);
            string fileNameMtree = "mtree.txt";
            string fileNameMtreeFullName = Path.Combine(workingDir, fileNameMtree);
            #endregion

            // Space and mtree fetches use bthrow true, so a connection failure ends the collection
            // before any parsing.
            if (!PlaybackCapture)
            {
                string plink_path = Path.Combine(Repository.WorkingDir, "DDCommands.txt");
                string plinkCommandDisplay = $"\"plink.exe\" -ssh {Server} -l {Username} -pw password -m \"{plink_path}\"";
                Logger.LogDebug("Command to run: {0}", plinkCommandDisplay);

                //check space
                string commandText = "filesys show space";
                File.WriteAllText(plink_path, commandText);

                FetchData(plink_path, fileNameSpaceFullName, true, Username, Password);

                //check mtree
                commandText = "mtree list";
                File.WriteAllText(plink_path, commandText);

                FetchData(plink_path, fileNameMtreeFullName, true, Username, Password);

                // Order is required: CollectOccupancyVolumes sets MtreeRoot, and CollectMtree
                // builds its pattern from MtreeRoot.
                CollectOccupancyVolumes(new StreamReader(fileNameSpaceFullName));
                CollectMtree(new StreamReader(fileNameMtreeFullName));

                foreach (string mt in Mtreelist)
                {
                    // Each mtree's output file is named after the last segment of its path; for
                    // example, "/data/col1/m1" is written to "m1".
                    string mtreeName = Path.GetFileName(mt);
                    string mtreeFullName = Path.Combine(workingDir, mtreeName);
                    try
                    {
                        if (GetFileDataInMtree)
                        {
                            commandText = $"filesys show compression {mt} recursive";
                        }
                        else
                        {
                            commandText = $"filesys show compression {mt}";
                        }

                        File.WriteAllText(plink_path, commandText);
                        FetchData(plink_path, mtreeFullName, true, Username, Password);
                        if (GetFileDataInMtree)
                        {
                            CollectOccupancyImages(new StreamReader(mtreeFullName), mt);
                        }
                        else
                        {
                            CollectOccupancyImagesFromSummary(new StreamReader(mtreeFullName), mt);
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception whose text contains "Error:" is logged and rethrown, which
                        // stops the collection. Any other exception is logged at debug level and
                        // the next mtree is processed.
                        string error = ex.ToString();
                        if (error.Contains("Error:"))
                        {
                            Logger.LogDomError(error);
                            throw;
                        }
                        else
                        {
                            Logger.LogDebug("Mtree {0} fetching and parsing error: {1}", mtreeName, error);
                        }
                    }
                }
            }
            else
            {
                // Playback needs the captured space.txt, mtree.txt and one file per mtree; a
                // missing per-mtree file is logged at debug level and skipped.
                CollectOccupancyVolumes(new StreamReader(fileNameSpaceFullName));
                CollectMtree(new StreamReader(fileNameMtreeFullName));

                foreach (string mt in Mtreelist)
                {
                    string mtreeName = Path.GetFileName(mt);
                    string mtreeFullName = Path.Combine(workingDir, mtreeName);
                    try
                    {
                        if (GetFileDataInMtree)
                        {
                            CollectOccupancyImages(new StreamReader(mtreeFullName), mt);
                        }
                        else
                        {
                            CollectOccupancyImagesFromSummary(new StreamReader(mtreeFullName), mt);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogDebug("Mtree {0} parsing error: {1}", mtreeName, ex.ToString());
                    }
                }
            }

            // Everything gathered is inserted here. File rows are inserted only when
            // IncludeFileSystemData is set, and these are the rows still buffered after the
            // flushes in CollectOccupancyImages.
            Repository.Client.BulkInsert(clients);
            Repository.MediaImageInventoryRecord.BulkInsert(imageRecords);
            if (IncludeFileSystemData)
            {
                Repository.MediaDdFiles.BulkInsert(fileRecords);
            }

            //Delete old folders
            FileUtils.DeleteExpiredFolders(Repository.WorkingDir, "*", PruneCacheAfter);
        }

        void CollectOccupancyImages(StreamReader result, string mtreePath)
        {
            // The file name and mtime come from the text before ": mtime:" and the value after it;
            // the size fields are read separately by the patterns below.
            Regex regexFileName = new Regex($"(?<fileName>.+): mtime: (?<mtime>.+), bytes:");
            // The first client pattern takes the name characters before a "_digits_" part of the
            // file name under the mtree path. For example, "/data/col1/m1/hostA_123_x" gives
            // "hostA". The mtree path is inserted into the pattern as it is.
            Regex regexClient = new Regex($@"{mtreePath}/([\w\d-_.]+)_\d+_");
            // The fallback pattern captures the whole relative path up to ": mtime:". Each file
            // then gets its own key and is recorded with Server as its client.
            Regex regexClient2 = new Regex($@"{mtreePath}/(.+): mtime:");
            Regex regexBytes = new Regex(@"bytes:\s+([0-9,]+)");
            Regex regexGCOMP = new Regex(@"g_comp:\s+([0-9,]+)");
            Regex regexLCOMP = new Regex(@"l_comp:\s+([0-9,]+)");
            Regex regexMeta_data = new Regex(@"meta-data:\s+([0-9,]+)");
            // Totals per client key for this mtree; imageClients holds the lower-cased file names
            // already turned into file rows.
            Dictionary<string, DataDomainFileData> fileFields = new Dictionary<string, DataDomainFileData>();
            HashSet<string> imageClients = new HashSet<string>();

            while (!result.EndOfStream)
            {
                string line = result.ReadLine();
                Match found = regexClient.Match(line);
                bool isExtractClient = true;
                // Lines that match neither client pattern are ignored entirely.
                if (!found.Success)
                {
                    isExtractClient = false;
                    found = regexClient2.Match(line);
                }

                if (found.Success)
                {
                    string client = found.Groups[1].Value;

                    string fileName = null;
                    string mtime = null;

                    long bytes = 0;
                    long gcomp = 0;
                    long lcomp = 0;
                    long meta_data = 0;

                    found = regexFileName.Match(line);
                    if (found.Success)
                    {
                        fileName = found.Groups["fileName"].Value;
                        mtime = found.Groups["mtime"].Value;
                    }

                    found = regexBytes.Match(line);
                    if (found.Success)
                    {
                        // A missing field leaves the value at 0; AllowThousands accepts
                        // comma-grouped digits such as "1,000".
                        long.TryParse(found.Groups[1].Value, NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out bytes);
                    }

                    found = regexGCOMP.Match(line);
                    if (found.Success)
                    {
                        long.TryParse(found.Groups[1].Value, NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out gcomp);
                    }

                    found = regexLCOMP.Match(line);
                    if (found.Success)
                    {
                        long.TryParse(found.Groups[1].Value, NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out lcomp);
                    }

                    found = regexMeta_data.Match(line);
                    if (found.Success)
                    {
                        long.TryParse(found.Groups[1].Value, NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out meta_data);
                    }

                    // Repeated lines for the same client key add to the existing totals and
                    // increase FileCount by one.
                    if (fileFields.ContainsKey(client))
                    {
                        var temp = fileFields[client];
                        temp.FileCount++;
                        temp.Bytes += bytes;
                        temp.g_comp += gcomp;
                        temp.l_comp += lcomp;
                        temp.meta_data += meta_data;
                    }
                    else
                    {
                        var temp = new DataDomainFileData
                        {
                            ClientName = isExtractClient ? client : Server,
                            Bytes = bytes,
                            g_comp = gcomp,
                            l_comp = lcomp,
                            meta_data = meta_data,
                            FileCount = 1,
                            MtreeName = mtreePath
                        };

                        fileFields[client] = temp;
                    }

                    // fileName stays null when regexFileName misses, and then no file record is added.
                    // Names are compared case-insensitively, so each file is recorded once.
                    if (IncludeFileSystemData && fileName != null && !imageClients.Contains(fileName.ToLower()))
                    {
                        imageClients.Add(fileName.ToLower());
                        // Falls back to the current UTC time when mtime does not parse; TryParse
                        // sets realtime to 0 on failure, so the fallback is only kept on success.
                        // For example, an mtime of 1600000000000000 gives 1600000000 after the
                        // division.
                        long realtime = DateTime.Now.ToUniversalTime().ToSelrifenDate();
                        if (long.TryParse(mtime, NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out realtime))
                        {
                            realtime /= 1000000;
                        }

                        long atime = realtime;
                        // If the converted value is later than one day from now, it is halved.
                        if (atime > DateTime.UtcNow.AddDays(1).ToSelrifenDate())
                        {
                            realtime /= 2;
                        }

                        fileRecords.Add(new MediaDdFiles
                        {
                            MediaGroupName = mtreePath,
                            FileName = fileName,
                            FileCreateDate = realtime,
                            ByteCount = lcomp + meta_data,
                            ByteCountDedup = gcomp,
                            ByteCountPrecompression = bytes,
                            ByteCountMetadata = meta_data,
                        });

                        // Flushes once the buffer passes fileCountThreshold, which keeps memory
                        // bounded on very large mtrees.
                        if (fileRecords.Count > fileCountThreshold)
                        {
                            Repository.MediaDdFiles.BulkInsert(fileRecords);
                            fileRecords.Clear();
                        }
                    }
                }
            }

            // More than 10 client keys, or any key recorded under Server (which happens whenever
            // the fallback pattern matched), collapses the whole mtree into one record for Server.
            // For example, 12 clients with 3 files each become one record with FileCount 36.
            if (fileFields.Count > 10 || HasServerAsClient(fileFields))
            {
                //Sweep the little guys into Media's bucket
                var temp = new DataDomainFileData
                {
                    ClientName = Server,
                    Bytes = 0,
                    g_comp = 0,
                    l_comp = 0,
                    meta_data = 0,
                    FileCount = 0,
                    MtreeName = mtreePath
                };

                foreach (var var in fileFields.Values)
                {
                    temp.FileCount += var.FileCount;
                    temp.Bytes += var.Bytes;
                    temp.g_comp += var.g_comp;
                    temp.l_comp += var.l_comp;
                    temp.meta_data += var.meta_data;
                }

                clients.Add(new Client {ClientName = Server});
                imageRecords.Add(new MediaImageInventoryRecord
                {
                    ByteCount = temp.l_comp + temp.meta_data,
                    ByteCountDedup = temp.g_comp,
                    ByteCountPrecompression = temp.Bytes,
                    ByteCountMetadata = temp.meta_data,
                    ClientName = temp.ClientName,
                    FileCount = temp.FileCount,
                    InventoryID = 1,
                    MediaServerName = Server,
                    MediaGroupName = temp.MtreeName,
                });
            }
            else if (fileFields.Count == 0)
            {
                // An mtree with no matching lines still gets an empty image record for Server, so
                // it appears in the inventory.
                clients.Add(new Client { ClientName = Server });
                imageRecords.Add(new MediaImageInventoryRecord
                {
                    ClientName = Server,
                    InventoryID = 1,
                    MediaServerName = Server,
                    MediaGroupName = mtreePath
                });
            }
            else
            {
                // With 1 to 10 named clients and none equal to Server, each client gets its own
                // image record for this mtree.
                foreach (var temp in fileFields.Values)
                {
                    clients.Add(new Client{ClientName = temp.ClientName});
                    imageRecords.Add(new MediaImageInventoryRecord
                    {
                        ByteCount = temp.l_comp + temp.meta_data,
                        ByteCountDedup = temp.g_comp,
                        ByteCountPrecompression = temp.Bytes,
                        ByteCountMetadata = temp.meta_data,
                        ClientName = temp.ClientName,
                        FileCount = temp.FileCount,
                        InventoryID = 1,
                        MediaServerName = Server,
                        MediaGroupName = temp.MtreeName,
                    });
                }
            }
        }

        /// <summary>
        /// Reads the labelled totals from a summary compression report. If a label appears more
        /// than once, the last value wins. It always records a single image under Server: with
        /// sizes when "Total files" is non-zero, and as an empty record otherwise.
        /// </summary>
        void CollectOccupancyImagesFromSummary(StreamReader result, string mtreePath)
        {
            Regex regexFileCount = new Regex(@"Total files:\s+([0-9,]+)");
            Regex regexOrigBytes = new Regex(@"Original Bytes:\s+([0-9,]+)");
            Regex regexGCOMP = new Regex(@"Globally Compressed:\s+([0-9,]+)");
            Regex regexLCOMP = new Regex(@"Locally Compressed:\s+([0-9,]+)");
            Regex regexMeta_data = new Regex(@"Meta-data:\s+([0-9,]+)");
            long bytes = 0;
            long gcomp = 0;
            long lcomp = 0;
            long meta_data = 0;
            long fileCount = 0;
            while (!result.EndOfStream)
            {
                string line = result.ReadLine();

                var found = regexOrigBytes.Match(line);
                if (found.Success)
                {
                    // The continue statements stop each line after its first matching label; a
                    // value that does not parse resets the total to 0.
                    long.TryParse(found.Groups[1].Value, NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out bytes);
                    continue;
                }

                found = regexGCOMP.Match(line);
                if (found.Success)
                {
                    long.TryParse(found.Groups[1].Value, NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out gcomp);
                    continue;
                }

                found = regexLCOMP.Match(line);
                if (found.Success)
                {
                    long.TryParse(found.Groups[1].Value, NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out lcomp);
                    continue;
                }

                found = regexMeta_data.Match(line);
                if (found.Success)
                {
                    long.TryParse(found.Groups[1].Value, NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out meta_data);
                    continue;
                }

                found = regexFileCount.Match(line);
                if (found.Success)
                {
                    long.TryParse(found.Groups[1].Value, NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out fileCount);
                }
            }

            clients.Add(new Client{ClientName = Server});
            if (fileCount == 0)
            {
                imageRecords.Add(new MediaImageInventoryRecord
                {
                    ClientName = Server,
                    InventoryID = 1,
                    MediaServerName = Server,
                    MediaGroupName = mtreePath
                });
            }
            else
            {
                imageRecords.Add(new MediaImageInventoryRecord
                {
                    ByteCount = lcomp + meta_data,
                    ByteCountDedup = gcomp,
                    ByteCountPrecompression = bytes,
                    ByteCountMetadata = meta_data,
                    ClientName = Server,
                    FileCount = fileCount,
                    InventoryID = 1,
                    MediaServerName = Server,
                    MediaGroupName = mtreePath,
                });
            }
        }

        /// <summary>
        /// Scans the space output until both a pre-comp and a post-comp line have been parsed. Each
        /// number preceded by whitespace is taken as a value in GiB, and a volume record is
        /// inserted only when the post-comp line gives exactly 5 numbers and the pre-comp line
        /// gives exactly 1.
        /// </summary>
        void CollectOccupancyVolumes(StreamReader result)
        {
            Regex regexPreMatch = new Regex(@"(.+): pre-comp");
            List<double> preData = new List<double>();
            Regex regexPostMatch = new Regex(@"(.+): post-comp");
            List<double> postData = new List<double>();

            while (!result.EndOfStream)
            {
                string line = result.ReadLine();
                // Each raw line is written to the debug log, so the log can be compared with what
                // was parsed.
                Logger.LogDebug(line);
                var preMatch = regexPreMatch.Match(line);
                var postMatch = regexPostMatch.Match(line);
                var pattern = @"\s+([0-9,\.]+)";

                if (preMatch.Success)
                {
                    Logger.LogDomInfo("preMatch Success");
                    // The list is cleared on each match, so only the most recent pre-comp line
                    // counts.
                    preData.Clear();
                    foreach (Match m in Regex.Matches(line, pattern, RegexOptions.IgnorePatternWhitespace))
                    {
                        double value = 0;
                        Logger.LogDomInfo("preMatch - before parse: {0}", m.Groups[1].Value);
                        if (double.TryParse(m.Groups[1].Value, NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
                        {
                            Logger.LogDomInfo("preMatch - after parse: {0}", value);
                            preData.Add(value);
                        }
                    }
                }
                else if (postMatch.Success)
                {
                    Logger.LogDomInfo("postMatch Success");
                    postData.Clear();
                    // The label in front of ": post-comp" becomes MtreeRoot, which CollectMtree
                    // uses as the prefix of its pattern.
                    MtreeRoot = postMatch.Groups[1].Value;
                    foreach (Match m in Regex.Matches(line, pattern, RegexOptions.IgnorePatternWhitespace))
                    {
                        double value = 0;
                        Logger.LogDomInfo("postMatch - before parse: {0}", m.Groups[1].Value);
                        if (double.TryParse(m.Groups[1].Value, NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
                        {
                            Logger.LogDomInfo("postMatch - after parse: {0}", value);
                            postData.Add(value);
                        }
                    }
                }

                // Stops at the first point where both lines have produced numbers, so later tables
                // in the output are never read.
                if (postData.Count() > 0 && preData.Count() > 0)
                {
                    //success -- exit loop
                    break;
                }
            }

            Logger.LogDomInfo("postData Count: {0} preData Count: {1}", postData.Count(), preData.Count());
            if (postData.Count() == 5 && preData.Count() == 1)
            {
                var data = new List<MediaVolumeInventoryRecord>
                {
                    new MediaVolumeInventoryRecord
                    {
                        // Values are converted from GiB by 1024^3. For example, 1.5 becomes
                        // 1,610,612,736 bytes. Post-comp values 0, 1 and 4 feed Capacity,
                        // ByteCount and BytesCleanable, and a positive fourth value marks the
                        // volume FULL.
                        ByteCount = (long)(postData.ElementAt(1) * 1024 * 1024 * 1024),
                        Capacity = (long)(postData.ElementAt(0) * 1024 * 1024 * 1024),
                        BytesCleanable = (long)(postData.ElementAt(4) * 1024 * 1024 * 1024),
                        ByteCountPrecompression = (long)(preData.ElementAt(0) * 1024 * 1024 * 1024),
                        CreationDate = null,
                        InventoryID = 1,
                        LibraryName = "",
                        MediaServerName = Server,
                        PoolName = "",
                        Status = postData.ElementAt(3) > 0 ? (int) VolumeInventoryStatus.FULL : (int) VolumeInventoryStatus.IN,
                        VolumeName = MtreeRoot
                    }
                };
                Repository.MediaVolumeInventoryRecord.BulkInsert(data);
                Logger.LogDomInfo("Inserted 1 MediaVolumeInventoryRecord");
            }
        }

        void CollectMtree(StreamReader result)
        {
            // Matches paths that start with MtreeRoot and takes the non-space run that follows. If
            // MtreeRoot is still null, the pattern is just (\S+)\s+ and the first word of each
            // matching line is added as it is.
            Regex regexPreMatch = new Regex(MtreeRoot + @"(\S+)\s+");
            Match preMatch = null;

            while (!result.EndOfStream)
            {
                string line = result.ReadLine();
                preMatch = regexPreMatch.Match(line);
                if (preMatch.Success)
                {
                    Mtreelist.Add(MtreeRoot + preMatch.Groups[1].Value);
                }
            }
        }

        /// <summary>
        /// True when any aggregated entry is recorded under the Server name, which
        /// CollectOccupancyImages uses to decide whether to collapse the entries.
        /// </summary>
        bool HasServerAsClient(Dictionary<string, DataDomainFileData> files)
        {
            foreach (DataDomainFileData val in files.Values)
            {
                if (val.ClientName == Server)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Blocks the caller until FetchDataAsync completes, and rethrows its exception when bthrow
        /// is true.
        /// </summary>
        void FetchData(string commandFullName, string outputFileFullName, bool bthrow, string username, string password)
        {
            FetchDataAsync(commandFullName, outputFileFullName, bthrow, username, password).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Runs DataDomainPlink.exe with the server, user, encrypted password, command file, output
        /// file and debug level, then waits for it to exit. It fails on a non-zero exit code, then
        /// checks the output's first non-blank line for known failure texts. When bthrow is false,
        /// every exception is swallowed without being logged.
        /// </summary>
        async Task FetchDataAsync(string commandFullName, string outputFileFullName, bool bthrow, string username, string password)
        {
            // Only the encrypted form of the password goes on the helper's command line.
            string pwdEncr = AESEncryption.Encrypt(password, InteropUtils.GetEncryptionKey("unknown"));
            ProcessStartInfo processStartInfo = new ProcessStartInfo()
            {
                Arguments = $"\"\" \"{Server}\" \"{username}\" \"{pwdEncr}\" \"{commandFullName}\" \"{outputFileFullName}\" \"{Logger.GetDebugLogLevel()}\" true",
                FileName = "DataDomainPlink.exe",
                WindowStyle = ProcessWindowStyle.Hidden,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };

            Logger.LogDebug("Executing command: {0}", processStartInfo.FileName);
            // Logs the same arguments as the real command, with the password replaced by
            // asterisks.
            Logger.LogDebug("{6} \"{0}\" \"{1}\" \"{2}\" \"{3}\" \"{4}\" \"{5}\" true",
                Server, username, "********", commandFullName, outputFileFullName, Logger.GetDebugLogLevel(), processStartInfo.FileName);

            try
            {
                using (var proc = new Process
                {
                    StartInfo = processStartInfo,
                    EnableRaisingEvents = true
                })
                {
                    var tcs = new TaskCompletionSource<bool>();
                    // EnableRaisingEvents is needed for Exited to fire; the handler completes tcs,
                    // and the await below resumes after the process has ended.
                    proc.Exited += (sender, args) =>
                    {
                        tcs.SetResult(true);
                        proc.Dispose();
                    };
                    proc.Start();
                    await tcs.Task;
                    if (proc.ExitCode != 0)
                    {
                        // Exit code 101 is reported as a failure to reach the local helper service
                        // endpoint. Any other non-zero code writes CacheKey.bat with a plink.exe
                        // command for this server and command file, then throws.
                        if (proc.ExitCode == 101)
                        {
                            throw new ApplicationException("Could not connect to net.tcp://localhost:8006/DataDomainService.");
                        }
                        else
                        {
                            string cacheKey_path = Path.Combine(Repository.WorkingDir, "CacheKey.bat");
                            string plinkCommandForCacheKey = $"\"plink.exe\" -ssh {Server} -l {username} -m \"{commandFullName}\"";
                            File.WriteAllText(cacheKey_path, plinkCommandForCacheKey);
                            throw new ApplicationException($"Unable to connect to Data Domain server for unknown reasons. Please run CacheKey.bat: {Repository.WorkingDir}.\nPlease refer to plugin guide for more information." + "\nRefer to DataDomainPlink.log for detailed error messages.");
                        }
                    }
                }

                //some case PLINK does not return exit code 1, we check text for error
                using (var result = new StreamReader(outputFileFullName))
                {
                    // Only the first non-blank line is checked, apart from the branches that read
                    // further. Any other first line is treated as success and ends the scan.
                    while (!result.EndOfStream)
                    {
                        var data = await result.ReadLineAsync();
                        if (!string.IsNullOrWhiteSpace(data))
                        {
                            // The marker must be the whole line, and the following line supplies
                            // the reason shown in the exception.
                            if (data == "Unable to open connection:")
                            {
                                string nextLine = string.Empty;
                                if (!result.EndOfStream)
                                {
                                    nextLine = await result.ReadLineAsync();
                                }

                                throw new ApplicationException($"Unable to open connection: {nextLine}.");
                            }
                            else if (data.Contains("Keyboard-interactive authentication prompts from server"))
                            {
                                // Appends every remaining line to the message, so the exception
                                // carries the full authentication prompt text.
                                while (!result.EndOfStream)
                                {
                                    string string1 = data;
                                    string string2 = Environment.NewLine;
                                    string nextLine = await result.ReadLineAsync();
                                    data = string1 + string2 + nextLine;
                                }

                                throw new ApplicationException($"Authentication failure for {username}: {data}");
                            }
                            else if (data.Contains("WARNING - POTENTIAL SECURITY BREACH!"))
                            {
                                // A host-key warning or an uncached host key writes the same
                                // CacheKey.bat and throws, asking the user to run it.
                                string cacheKey_path = Path.Combine(Repository.WorkingDir, "CacheKey.bat");
                                string plinkCommandForCacheKey = $"\"plink.exe\" -ssh {Server} -l {username} -m \"{commandFullName}\"";
                                File.WriteAllText(cacheKey_path, plinkCommandForCacheKey);
                                throw new ApplicationException($"WARNING - POTENTIAL SECURITY BREACH!\nPlease run CacheKey.bat: {Repository.WorkingDir}.");
                            }
                            else if (data.Contains("The server's host key is not cached in the registry"))
                            {
                                string cacheKey_path = Path.Combine(Repository.WorkingDir, "CacheKey.bat");
                                string plinkCommandForCacheKey = $"\"plink.exe\" -ssh {Server} -l {username} -m \"{commandFullName}\"";
                                File.WriteAllText(cacheKey_path, plinkCommandForCacheKey);
                                throw new ApplicationException($"The server's host key is not cached in the registry.\nPlease run CacheKey.bat: {Repository.WorkingDir}.");
                            }
                            else if (data.Contains("Invalid argument") || data.Contains("not licensed"))
                            {
                                // Returns without throwing even when bthrow is true, so the caller
                                // goes on to parse the output file, which holds only this error
                                // text.
                                Logger.LogDomWarn("DataDomainPlink.exe Failed: {0}", data);
                                return;
                            }
                            else
                            {
                                //file is created, no exception thrown
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and rethrown only when bthrow is true; otherwise the failure is dropped
                // and the caller parses whatever output file exists.
                if (bthrow)
                {
                    Logger.LogDomError(ex.Message);
                    throw;
                }
            }
        }

        public string GetBuildFromManagedPlugin()
        {
            // Returns the same build id that CollectBackupLog and CollectMediaInventory write to
            // the log.
            return "26E34708";
        }

        void CheckDataDomainService()
        {
            // Uses WMI to look up the named Windows service by name. If no such service exists,
            // the loop body never runs and no check fails.
            using (ManagementObjectSearcher sc = new ManagementObjectSearcher(new SelectQuery("select name, startname, State from Win32_Service where name = 'LordeToService'")))
            {
                foreach (ManagementObject mObject in sc.Get())
                {
                    // The service must run as a domain or local user account, not LocalSystem, and
                    // must be in the Running state, or this method throws.
                    var userInfo = mObject["startname"].ToString();
                    var servicestatus = mObject["State"].ToString();
                    if (userInfo == "LocalSystem")
                        throw new ApplicationException("The credentials for the Selrifen Data Domain Service must be set to a Domain or Local Windows User.  Please see plugin guide for more information on setting credentials.");
                    if (servicestatus != "Running")
                        throw new ApplicationException("The Selrifen Data Domain Service does not appear to be running. Please start the Selrifen Data Domain Service.");
                }
            }
        }

        private string GetCapturePath()
        {
            // The folder name is Server followed by StartDate and EndDate, each formatted as
            // yyyyMMdd_HHmmss.
            string folderName = Server + $"_{StartDate:yyyyMMdd}_{StartDate:HHmmss}_{EndDate:yyyyMMdd}_{EndDate:HHmmss}";
            string fullFolderPath = Path.Combine(Repository.WorkingDir, folderName);
            int count = 0;
            string newPath = fullFolderPath;
            // If the folder exists, _1, _2 and so on are appended until an unused name is found.
            // For example, when the base name and _1 both exist, _2 is created and returned.
            while (Directory.Exists(newPath))
            {
                count = count + 1;
                newPath = $"{fullFolderPath}_{count}";
            }
            Directory.CreateDirectory(newPath);
            return newPath;
        }
        #endregion

        #region IStorageCollector
        public void CollectStorage()
        {
            // Any call throws NotSupportedException, so there is no storage collection path in
            // this class.
            throw new NotSupportedException();
        }
        #endregion

        #region IoC

        #region fields

        ServiceProvider _serviceProvider;

        public void InitializeDI()
        {
            // Runs only once per instance; the URL, credentials and retry settings are captured on
            // the first call.
            if (_serviceProvider == null)
            {
                var services = new ServiceCollection();
                string protocol = SSLCertificateInstalled ? "https://" : "http://";

                // An empty host falls back to Server, and trailing slashes are removed before the
                // port is appended.
                ApiHostnameOrIp = (string.IsNullOrEmpty(ApiHostnameOrIp) ? Server : ApiHostnameOrIp).TrimEnd('/');
                ApiHostnameOrIp = new Uri((ApiHostnameOrIp.Contains("http") ? "" : protocol) + ApiHostnameOrIp + ":" + ApiUrlPort).ToString();
                services.AddSingleton<ApiRepositoryOptions>(new ApiRepositoryOptions
                {
                    Username = REST_Username,
                    Password = REST_Password,
                    ApiUrl = ApiHostnameOrIp,
                    ApiMaxRetry = ApiMaxRetry,
                    ApiRetryTimeOutSeconds = ApiRetryTimeOutSeconds,
                    ApiPageSize = ApiPageSize
                });

                // The repository is registered as scoped, while its options and the HttpClient are
                // singletons resolved from this provider.
                services.AddScoped<IApiRepository, Dal.ApiRepository>();
                // CreateHttpClient reads ApiHostnameOrIp, so this call must come after the URL
                // rewrite above.
                services.AddSingleton(CreateHttpClient());

                _serviceProvider = services.BuildServiceProvider();
            }
        }

        private HttpClient CreateHttpClient()
        {
            if (PlaybackCapture)
            {
                // Playback gets a bare client with no base address or headers.
                return new HttpClient();
            }
            else
            {
                HttpClientHandler handler = new HttpClientHandler();
                
                HttpClient httpClient = new HttpClient(handler);
                // A one-hour timeout, a JSON Accept header and no-cache are applied to every
                // request made through this client.
                httpClient.Timeout = TimeSpan.FromHours(1);
                httpClient.BaseAddress = new Uri(ApiHostnameOrIp);
                httpClient.DefaultRequestHeaders.Add("Accept", "application/json");
                httpClient.DefaultRequestHeaders.Add("cache-control", "no-cache");
                
                return httpClient;
            }
        }
        #endregion

        private bool IsSSHConfigured()
        {
            // True when either field is non-empty. For example, a user name with an empty password
            // still counts as configured, and CheckServerProperties then reports the missing
            // password.
            return !(string.IsNullOrEmpty(Username) && string.IsNullOrEmpty(Password));
        }

        private bool IsRESTConfigured()
        {
            return !(string.IsNullOrEmpty(REST_Username) && string.IsNullOrEmpty(REST_Password));
        }

        /// <summary>
        /// Builds one message from every half-filled credential pair. It throws when no method has
        /// any credential, or when any configured pair is incomplete; otherwise it returns without
        /// effect.
        /// </summary>
        private void CheckServerProperties()
        {
            StringBuilder sb = new StringBuilder();
            bool isAnyCredentialsFilled = false;
            if (IsSSHConfigured())
            {
                isAnyCredentialsFilled = true;
                if(string.IsNullOrEmpty(Username))
                {
                    sb.Append("User Name (SSH) server property is empty. ");
                }

                if (string.IsNullOrEmpty(Password))
                {
                    sb.Append("Password (SSH) server property is empty. ");
                }
            }

            if (IsRESTConfigured())
            {
                isAnyCredentialsFilled = true;
                if (string.IsNullOrEmpty(REST_Username))
                {
                    sb.Append("User Name (REST API) server property is empty. ");
                }

                if (string.IsNullOrEmpty(REST_Password))
                {
                    sb.Append("Password (REST API) server property is empty. ");
                }
            }

            if (!isAnyCredentialsFilled)
            {
                // Raised when all four credential fields are empty, before any half-filled check.
                throw new TestConnectionException("Please fill in the credentials for at least one Connection Method: SSH or REST API.");
            }

            if (sb.Length > 0)
            {
                // For example, an SSH user name without a password, with REST left blank, gives
                // "Password (SSH) server property is empty."
                throw new TestConnectionException(sb.ToString().Trim());
            }
        }
        #endregion
    }
}
