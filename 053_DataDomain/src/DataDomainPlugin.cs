/*
 * Collects replication backup history and mtree occupancy from a remote storage system and checks
 * SSH and REST connectivity. Each remote step writes one command into a shared command file and
 * runs an external helper process, which writes the reply to an output file. Parsers then read
 * those files into instance fields, and the results are submitted to Repository at the end of the
 * run. In playback mode no command runs, and existing files under PlaybackPath are parsed instead.
 * Some parsers depend on state set by others: MtreeRoot comes from the space report before the
 * mtree list is read, and replication contexts are read before their histories.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Selrifen;
using Selrifen.ManagedAPI;
using DataDomain.Common;
using DataDomain.Dal;
using DataDomain.IoC.Repositories;
using static DataDomain.Common.Constants;

namespace DataDomain;

/// <summary>
/// Registers the class with the plugin host; the revision descriptor gives the same number as both
/// the minimum and the maximum supported revision.
/// </summary>
[PluginAttribute("DataDomain", "7.4", "EMC", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
public class DataDomainPlugin : SelrifenPlugin, ITestConnection, IBackupCollector, IMediaInventoryCollector, IStorageCollector
{
    #region Plugin properties
    [PluginPropertyAttribute(Description="Connection Method", Default=BackupAndMediaConnectionMethod.SSH, CollectionType=CollectionType.Backup)]
    public BackupAndMediaConnectionMethod Backup_ConnectionMethod { get; set; }

    [PluginPropertyAttribute(Description="Connection Method", Default=BackupAndMediaConnectionMethod.SSH, CollectionType=CollectionType.Media)]
    public BackupAndMediaConnectionMethod Media_ConnectionMethod { get; set; }

    [PluginPropertyAttribute(Description="Connection Method", Default=StorageConnectionMethod.REST_API, CollectionType=CollectionType.Storage)]
    public StorageConnectionMethod Storage_ConnectionMethod { get; set; }

    /// <summary>
    /// SSH credentials, used by the SSH test and by every helper call in the backup and media
    /// collectors. A non-empty value in either field marks SSH as configured, and
    /// CheckServerProperties then requires both.
    /// </summary>
    [PluginPropertyAttribute(Description="User Name", MasterPropertyId="Media_ConnectionMethod,Backup_ConnectionMethod", MasterEqualToValueThisSetToValue=new object [] { BackupAndMediaConnectionMethod.SSH }, VisibleIfNotEqualToValue= new object [] { false })]
    public string Username {get; set; }

    [PluginPropertyAttribute(Description="User Password", IsPassword=true, MasterPropertyId="Media_ConnectionMethod,Backup_ConnectionMethod", MasterEqualToValueThisSetToValue=new object [] { BackupAndMediaConnectionMethod.SSH }, VisibleIfNotEqualToValue=new object[] { false })]
	public string Password { get; set; }

    /// <summary>
    /// REST credentials, copied into ApiRepositoryOptions by InitializeDI. A non-empty value in
    /// either field marks REST as configured for the connection test.
    /// </summary>
    [PluginPropertyAttribute(Description="User Name", MasterPropertyId="Storage_ConnectionMethod", MasterEqualToValueThisSetToValue= new object[] { StorageConnectionMethod.REST_API }, VisibleIfNotEqualToValue= new object[] { false })]
    public string REST_Username {get; set; }

    [PluginPropertyAttribute(Description="User Password", IsPassword=true, MasterPropertyId="Storage_ConnectionMethod", MasterEqualToValueThisSetToValue= new object[] { StorageConnectionMethod.REST_API }, VisibleIfNotEqualToValue=new object[] { false })]
    public string REST_Password { get; set; }

    /// <summary>
    /// When true, CollectOccupancyImages builds one MediaDdFiles row per distinct file path, and
    /// CollectMediaInventory inserts the rows left over at the end. When false, no such rows are
    /// built or inserted.
    /// </summary>
    [PluginPropertyAttribute(Description="Include file age and size data", Default=false, CollectionType=CollectionType.Media)]
    public bool IncludeFileSystemData { get; set; }

    /// <summary>
    /// Selects the per-mtree command and parser. True asks for recursive per-file compression
    /// output and parses it line by line. False asks for the mtree summary and reads only its
    /// totals.
    /// </summary>
    [PluginPropertyAttribute(Description="Include mtree file data", Default=false, CollectionType=CollectionType.Media, MasterPropertyId="IncludeFileSystemData", MasterEqualToValueThisSetToValue=new object [] { true, true }, VisibleIfEqualToValue=new object[] { false })]
    public bool GetFileDataInMtree {get; set; }

    /// <summary>
    /// When set and playback is off, output files go to a new, uniquely named folder from
    /// GetCapturePath so they can be replayed later. The command file itself stays in
    /// Repository.WorkingDir.
    /// </summary>
    [PluginPropertyAttribute(Description="Capture source data", Default=false, IsHidden=true)]
    public bool CaptureSourceData { get; set; }

    /// <summary>
    /// When set, the collectors run no remote commands and parse files already present under
    /// PlaybackPath, under the same names that capture writes. CreateHttpClient also returns a bare
    /// client with no base address.
    /// </summary>
    [PluginPropertyAttribute(Description="Playback capture", Default=false, IsHidden=true)]
    public bool PlaybackCapture { get; set; }

    /// <summary>
    /// Trimmed before use and taken as a folder that already holds the captured files.
    /// </summary>
    [PluginPropertyAttribute(Description="Playback path", Default="default", IsHidden=true)]
    public string PlaybackPath { get; set; }

    #region Hidden Properties

    /// <summary>
    /// An empty value means Server is used. InitializeDI overwrites this property with the full
    /// base URL, so after the first call it also holds the scheme and port.
    /// </summary>
    [PluginPropertyAttribute(Description="API Hostname or IP", IsHidden=true)]
    public string ApiHostnameOrIp { get; set; }

    /// <summary>
    /// Chooses https when true and http when false, but only for a host value that doesn't already
    /// contain "http".
    /// </summary>
    [PluginPropertyAttribute(Description="SSL Certificate Installed", IsHidden=true, Default=true)]
    public bool SSLCertificateInstalled {get; set;}

    [PluginPropertyAttribute(Description="Security Protocol", Default=SecurityProtocolEnum.DefaultTLS_1_2, IsHidden=true)]
    public SecurityProtocolEnum SecurityProtocol {get;set;}

    /// <summary>
    /// Appended after the host by InitializeDI, whatever the host value already contains.
    /// </summary>
    [PluginPropertyAttribute(Description="API Port", Default=3009, IsHidden=true)]
    public int ApiUrlPort { get; set; }

    /// <summary>
    /// This value and the next two are copied into ApiRepositoryOptions for the REST repository;
    /// nothing in this class retries or pages by itself.
    /// </summary>
    [PluginPropertyAttribute(Description="API Retry wait time (seconds)", Default=30, IsHidden=true)]
    public int ApiRetryTimeOutSeconds { get; set; }

    [PluginPropertyAttribute(Description="API Max Retries", Default=5, IsHidden=true)]
    public int ApiMaxRetry {get;set;}

    [PluginPropertyAttribute(Description="API Page Size", Default=20, IsHidden=true)]
    public int ApiPageSize {get;set;}

    [PluginPropertyAttribute(Description="API Maximum Number of Parallel Collections", Default=(ushort)4, IsHidden=true)]
    public int ApiMaxParallelism {get;set;}

    /// <summary>
    /// Passed as the age limit to FileUtils.DeleteExpiredFolders at the end of each backup and
    /// media collection, which prunes folders under the working directory, capture folders
    /// included.
    /// </summary>
    [PluginPropertyAttribute(Description="Delete captures after (days)", Default=4, IsHidden=true)]
    public int PruneCacheAfter {get; set;}

    // -----------Archive Selection-----------
    [PluginPropertyAttribute(Description="ArchiveSelection", Default=ArchiveSelection.DefaultOff, IsHidden=true)]
    public ArchiveSelection ArchiveSelection { get; set; }

    //Chose location from drop down
    [PluginPropertyAttribute(Description="ArchivePath", Default="", DropDown=DropDown.Editable, IsHidden=true)]
    public string ArchivePath {get;set;}

    #endregion

    #endregion

    #region Test Connection
    /// <summary>
    /// Validates the credential properties, then runs the REST and SSH checks together and waits
    /// for both. A check that isn't configured is replaced by an already finished empty string,
    /// which contains no "Error:" and so counts as passed. Each check reports failure as text
    /// rather than throwing. If either text contains "Error:", both texts are joined into one
    /// exception, which is wrapped and passed to the host's test-connection handler.
    /// </summary>
    public void TestConnection()
    {
        // This call is outside the try block, so its TestConnectionException reaches the caller
        // directly instead of going through HandleTestConnectionException.
        CheckServerProperties();

        // Calling the async methods starts them immediately, so both checks run at the same time
        // and WhenAll below only waits for them.
        Task<String> testConnectionTaskREST = IsRESTConfigured()? TestConnection_REST() : Task.FromResult(string.Empty);
        Task<String> testConnectionTaskSSH = IsSSHConfigured()? TestConnection_PLink() : Task.FromResult(string.Empty);
        try
        {
            Task.WhenAll(new[]{testConnectionTaskREST, testConnectionTaskSSH}).GetAwaiter().GetResult() ;

            // check each task to pass or fail(skipped)
            var testConnectionResultREST = testConnectionTaskREST.GetAwaiter().GetResult();
            var testConnectionResultSSH = testConnectionTaskSSH.GetAwaiter().GetResult();
            // For example, with REST skipped and SSH failing, the results are "" and "SSH Error:
            // ...". That gives restSuccess true and sshSuccess false, and the thrown message is ".
            // SSH Error: ...".
            bool restSuccess = !testConnectionResultREST.Contains("Error:");
            bool sshSuccess = !testConnectionResultSSH.Contains("Error:");

            if (restSuccess && sshSuccess)
            {
                Logger.LogDomInfo("Test connection successful!");
            }
            else
            {
                throw new Exception($"{testConnectionResultREST}. {testConnectionResultSSH}");
            }
        }
        catch(Exception ex)
        {
            CommonPluginHelper.HandleTestConnectionException(new DataDomain.Common.DataDomainException(ex.Message) );
        }
    }

    /// <summary>
    /// Builds or reuses the DI container, asks the repository for system information, and treats a
    /// null result or an empty version as failure. Every failure, thrown or not, comes back as text
    /// containing "Error:", which TestConnection looks for.
    /// </summary>
    private async Task<string> TestConnection_REST()
    {
        try
        {
            InitializeDI();
            var apiRepo = _serviceProvider.GetService<IApiRepository>();
            var x = await apiRepo.GetSystem();
            if (string.IsNullOrEmpty(x?.Version))
            {
                return "Error: REST API did not return any System Information. Please check if the product is correctly configured.";
            }
            return "REST connection successful.";
        }
        catch(Exception ex)
        {
            return $"REST Error: {ex.Message}";
        }
    }

    /// <summary>
    /// Checks the local Windows service, then runs one space query over SSH and saves the reply as
    /// space.txt in the working directory. bthrow is true, so helper failures surface here and turn
    /// into "SSH Error:" text. The reply itself isn't parsed.
    /// </summary>
    private async Task<string> TestConnection_PLink()
    {
        try
        {
            CheckDataDomainService();
            string DDCommandFullName = Path.Combine(Repository.WorkingDir, "DDCommands.txt");
            // localCommand is only written to the debug log. The process that actually runs is
            // built in FetchDataAsync.
            var localCommand =string.Format("\"{0}\" -ssh {1} -l {2} -pw password -m \"{3}\"", "plink.exe", Server, Username, DDCommandFullName);
            Logger.LogDebug("Command to run: {0}", localCommand);

            string command = "filesys show space";
            // The folder must exist before WriteAllText, which doesn't create missing directories.
            Directory.CreateDirectory(Repository.WorkingDir);
            File.WriteAllText(DDCommandFullName, command);
            string outputFileFullName = Path.Combine(Repository.WorkingDir, "space.txt");
            await FetchDataAsync(DDCommandFullName, outputFileFullName, bthrow: true, Username, Password);
            return "SSH connection successful.";
        }
        catch(Exception ex)
        {
            return $"SSH Error: {ex.Message}";
        }
    }
    #endregion

    #region Collect Backups
    /// <summary>
    /// Collects replication jobs in two passes. The first covers replication contexts listed by the
    /// config command, each with its own detailed history file. The second covers file-level
    /// replication from one history file. Jobs from both passes share backupjobs, where repeated
    /// keys overwrite. They are submitted once at the end, and latestCompletionDate is stored only
    /// if at least one job was kept.
    /// </summary>
    public void CollectBackupLog()
    {
        Logger.LogDomInfo("DataDomain: Managed Plugin build " + Branded.BuildId);
        Logger.LogDomInfo("DataDomain: Collecting backup data for {0}...", Server);

        //Do checks first.
        CheckDataDomainService();

        // Output files go to the working directory by default, to PlaybackPath in playback, or to
        // a fresh capture folder; the command file below always stays in Repository.WorkingDir.
        string WorkingDirectory = Repository.WorkingDir;
        if (PlaybackCapture)
        {
            WorkingDirectory = PlaybackPath.Trim();
        }
        else if (!PlaybackCapture && CaptureSourceData)
        {
            WorkingDirectory = GetCapturePath();
        }

        string versionFile = "version.txt";
        string versionFileFullName = Path.Combine(WorkingDirectory, versionFile);
        string modelFile = "model.txt";
        string modelFileFullName = Path.Combine(WorkingDirectory, modelFile);
        string replicationFile = "config.txt";
        string replicationFileFullName = Path.Combine(WorkingDirectory, replicationFile);
        string historyFile = "history.txt";
        string historyFileFullName = Path.Combine(WorkingDirectory, historyFile);

        if (!PlaybackCapture)
        {
            // One command file is reused: each step overwrites it with a single command before
            // calling the helper, so the steps have to run one after another.
            string DDCommandFullName = Path.Combine(Repository.WorkingDir, "DDCommands.txt");
            var localCommand = string.Format("\"{0}\" -ssh {1} -l {2} -pw password -m \"{3}\"", "plink.exe", Server, Username, DDCommandFullName);
            Logger.LogDebug("Command to run: {0}", localCommand);

            string command = "system show version";
            File.WriteAllText(DDCommandFullName, command);
            // Version and model use bthrow true, so a failure stops the collection. The
            // replication queries use false, so a failure is swallowed and the parsers read
            // whatever the output file holds.
            FetchData(DDCommandFullName, versionFileFullName, true, Username, Password);

            command = "system show modelno";
            File.WriteAllText(DDCommandFullName, command);
            FetchData(DDCommandFullName, modelFileFullName, true, Username, Password);

            command = "replication show config all";
            File.WriteAllText(DDCommandFullName, command);
            FetchData(DDCommandFullName, replicationFileFullName, false, Username, Password);

            // Must run before the loop below, because it fills replicationConfigData.
            CollectReplicationConfigData(new StreamReader(replicationFileFullName));

            // The query window runs from StartDate up to now, not up to EndDate. The parsers later
            // keep only rows between StartDate and EndDate.
            TimeSpan duration = DateTime.UtcNow - StartDate;
            foreach (ReplicationConfigData config in replicationConfigData)
            {
                // Each context's history is saved under a file named by its CTX value, and
                // playback reads it back under that same name.
                string replicationHistoryFileFullName = Path.Combine(WorkingDirectory, config.CTX);
                try
                {
                    // Hours are truncated and one is added, so a window of 49.5 hours asks for 50.
                    command = string.Format("replication show detailed-history {0} duration {1}", config.Destination, (int)duration.TotalHours + 1);
                    File.WriteAllText(DDCommandFullName, command);
                    Logger.LogDebug("replication command to run: {0}", command);
                    FetchData(DDCommandFullName, replicationHistoryFileFullName, false, Username, Password);
                    CollectReplicationjobs(replicationHistoryFileFullName, config.Source);
                }
                catch (Exception ex)
                {
                    // A failing context is logged and skipped, so the remaining contexts and the
                    // file-replication history still run.
                    Logger.LogDebug("replication {0} fetching and parsing error: {1}", replicationHistoryFileFullName, ex.ToString());
                    continue;
                }
            }

            // Only a version 6 or later gets the "all" keyword. The window is given in
            // whole days plus one, so 2.9 days becomes 3.
            int majorVersion;
            if (int.TryParse(GetVersion(versionFileFullName).Split('.')[0], out majorVersion) && majorVersion >= 6)
            {
                command = string.Format("ddboost file-replication show detailed-file-history all duration {0}day", duration.Days + 1);
            }
            else
            {
                command = string.Format("ddboost file-replication show detailed-file-history duration {0}day", duration.Days + 1);
            }
            File.WriteAllText(DDCommandFullName, command);
            FetchData(DDCommandFullName, historyFileFullName, false, Username, Password);
        }
        else
        {
            // Called for its side effect: GetVersion stores the server version in Repository.
            GetVersion(versionFileFullName);
            // Playback needs replication.txt-style context data too, so config.txt must exist
            // under PlaybackPath; the history files are then found by CTX name.
            CollectReplicationConfigData(new StreamReader(replicationFileFullName));
            foreach (ReplicationConfigData config in replicationConfigData)
            {
                string replicationHistoryFileFullName = Path.Combine(WorkingDirectory, config.CTX);
                try
                {
                    CollectReplicationjobs(replicationHistoryFileFullName, config.Source);
                }
                catch (Exception ex)
                {
                    Logger.LogDebug("replication {0} parsing error: {1}", replicationHistoryFileFullName, ex.ToString());
                    continue;
                }
            }
        }
        // Both branches end here, so the model file and the file-replication history file must
        // exist in either mode; StreamReader throws when a file is missing.
        GetModel(modelFileFullName);
        CollectFileReplicationjobs(historyFileFullName);
        // Pruning happens before the jobs are submitted and uses PruneCacheAfter as the age limit.
        FileUtils.DeleteExpiredFolders(Repository.WorkingDir, "*", PruneCacheAfter);
        Repository.SubmitBackupJobs(backupjobs.Values);
        if (backupjobs.Values.Count > 0)
        {
            // Skipped when no job was kept, so the initial minimum value of latestCompletionDate
            // is never stored.
            Repository.SetLatestCompletionDate(latestCompletionDate, null);
        }
    }

    private void CollectReplicationConfigData(StreamReader result)
    {
        string CTX = string.Empty;
        string Source = string.Empty;
        string Destination = string.Empty;

        while (!result.EndOfStream)
        {
            string line = result.ReadLine() as string;

            // The labels are tested in this order, and a match ends the handling of that line. So
            // a line holding "CTX:" is never checked for the other two labels. Matching ignores
            // case, and the label may appear anywhere on the line.
            var IndexCTX = line.IndexOf("CTX:", StringComparison.OrdinalIgnoreCase);
            if (IndexCTX >= 0)
            {
                CTX = line.Substring("CTX:".Length + IndexCTX).Trim();
                continue;
            }

            var IndexSource = line.IndexOf("Source:", StringComparison.OrdinalIgnoreCase);
            if (IndexSource >= 0)
            {
                Source = line.Substring("Source:".Length + IndexSource).Trim();
                continue;
            }

            var IndexDestination = line.IndexOf("Destination:", StringComparison.OrdinalIgnoreCase);
            if (IndexDestination >= 0)
            {
                Destination = line.Substring("Destination:".Length + IndexDestination).Trim();
                ReplicationConfigData config = new ReplicationConfigData();
                config.CTX = CTX;
                config.Source = Source;
                config.Destination = Destination;
                replicationConfigData.Add(config);
                continue;
            }
        }
    }

    /// <summary>
    /// Splits the context's source URL into type, server and target. It then turns each qualifying
    /// row of that context's history file into a BackupJob. A job counts as read side when the
    /// source server equals Server, and as write side otherwise.
    /// </summary>
    private void CollectReplicationjobs(string replicationFileFullName, string replicationSource)
    {
        //sample: mtree://<server>/data/col1/<mtree name>

        int typeIndex = replicationSource.IndexOf("://");
        string serverName = "";
        string targetName = "";
        string type = "";
        if (typeIndex >= 0)
        {
            type = replicationSource.Substring(0, typeIndex);
            int serverIndex = replicationSource.IndexOf('/', typeIndex + 3);
            if (serverIndex > 0)
            {
                serverName = replicationSource.Substring(typeIndex + 3, serverIndex - 3 - typeIndex);
                targetName = replicationSource.Substring(serverIndex);
            }
            else
            {
                serverName = replicationSource.Substring(typeIndex + 3);
            }
        }

        using (var result = new StreamReader(replicationFileFullName))
        {
            while (!result.EndOfStream)
            {
                var line = result.ReadLine() as string;
                var fields = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                // Rows with 14 or fewer whitespace-separated fields, such as headers, are ignored;
                // fields are read by position up to index 14.
                if (fields.Length > 14)
                {
                    //Skip rows whose pre-comp and post-comp sizes are both 0 or not numbers.
                    double dpre = 0;
                    double dpost = 0;
                    if ((!double.TryParse(fields[3], NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dpre) || dpre <= 0)
                        && (!double.TryParse(fields[5], NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dpost) || dpost <= 0))
                    {
                        continue;
                    }
                    DateTime completionDate;
                    // The completion time is field 0 joined with field 14 and parsed with the
                    // current culture. Rows that don't parse, or that fall outside
                    // StartDate..EndDate, are dropped.
                    if (!DateTime.TryParse((fields[0] + " " + fields[14]), out completionDate) || completionDate > EndDate || completionDate < StartDate)
                    {
                        continue;
                    }
                    double dcomp = 0;
                    // A missing or unparsable compression figure stays 0, and when both stay 0 the
                    // row is treated as failed further down.
                    double.TryParse(fields[7], NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dcomp);
                    double g_comp = 0;
                    double.TryParse(fields[9], NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out g_comp);


                    BackupJob backupjob = new BackupJob();
                    // The key is field 2 plus the completion time, so a later row with the same
                    // pair replaces the earlier job in backupjobs.
                    backupjob.Key = fields[2] + " " + completionDate.ToString();
                    backupjob.LevelCode = -1;
                    backupjob.LevelName = "Replication";
                    // For example, type "mtree" on the source server gives "Mtree Replication
                    // Source", while a type not in the map keeps plain "Replication". Map keys are
                    // case-sensitive.
                    if (mapTypeToName.ContainsKey(type))
                    {
                        backupjob.LevelName = mapTypeToName[type] + " " + backupjob.LevelName;
                    }
                    if (serverName == Server)
                    {
                        backupjob.CanonicalLevel = repRead;
                        backupjob.LevelName += " Source";
                    }
                    else
                    {
                        backupjob.CanonicalLevel = repWrite;
                        backupjob.LevelName += " Destination";
                    }
                    backupjob.ClientName = Server;
                    backupjob.Description = "";
                    backupjob.TargetName = targetName;
                    // The parsed time is taken as local to the plugin's TimeZone and converted to
                    // UTC first. Start, queue and group dates all equal the completion time, and
                    // the duration is zero.
                    backupjob.StartDate = SelrifenUtils.ToSelrifenDate(SelrifenUtils.ConvertTimeToUtc(completionDate, TimeZone));
                    backupjob.ExpirationDate = null;
                    backupjob.QueuedDate = backupjob.StartDate;
                    backupjob.JobDuration = 0;
                    // Sizes are multiplied by 1024, so a pre-comp value of 2.5 becomes 2560. The
                    // post-comp figure is used only when pre-comp isn't positive.
                    backupjob.ByteCount = dpre > 0 ? (long)(dpre * 1024) : (long)(dpost * 1024);
                    backupjob.BytesBackedUp = backupjob.ByteCount;
                    // bCheck stays true only when neither compression figure is positive, and such
                    // a row is kept as a failed job rather than dropped.
                    bool bCheck = true;
                    if (dcomp > 0)
                    {
                        backupjob.BytesPostDedup = (long)(dcomp * 1024);
                        bCheck = false;
                    }
                    if (g_comp > 0)
                    {
                        backupjob.BytesCompressed = (long)(g_comp * 1024);
                        bCheck = false;
                    }
                    backupjob.FileCount = null;
                    backupjob.GroupDate = backupjob.StartDate;
                    backupjob.GroupDuration = null;
                    backupjob.GroupName = "";

                    //Failed job
                    if (bCheck)
                    {
                        DateTime failedStartDate;
                        // A failed row takes its dates from field 0 plus field 1 when those parse,
                        // and keeps the completion-based dates otherwise. It gets one error event,
                        // and both byte counts are set to zero.
                        if (DateTime.TryParse((fields[0] + " " + fields[1]), out failedStartDate))
                        {
                            backupjob.StartDate = SelrifenUtils.ToSelrifenDate(SelrifenUtils.ConvertTimeToUtc(failedStartDate, TimeZone));
                            backupjob.QueuedDate = backupjob.StartDate;
                            backupjob.GroupDate = backupjob.StartDate;
                        }
                        BackupEvent backupEvent = new BackupEvent();
                        backupEvent.EventDate = backupjob.StartDate;
                        backupEvent.MessageText = "replication failed";
                        backupEvent.ErrorCount = 1;
                        backupEvent.ErrorSet = (int)ErrorSet.BACKUP_FILE_PERMISSION_ERROR;
                        backupjob.BackupEvent.Add(backupEvent);

                        backupjob.ByteCount = 0;
                        backupjob.BytesBackedUp = backupjob.ByteCount;
                    }
                    backupjobs[backupjob.Key] = backupjob;
                    // latestCompletionDate tracks the newest kept job across both replication
                    // parsers. It holds the parsed time before any time-zone conversion.
                    if (completionDate > latestCompletionDate)
                    {
                        latestCompletionDate = completionDate;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Parses the file-replication history. A row becomes a job with FileCount 1 when it has more
    /// than 12 fields, a positive size in field 6, and a time (field 0 plus field 1) inside
    /// StartDate..EndDate. Unlike the context parser, a row without compression figures is still
    /// kept as a normal job.
    /// </summary>
    private void CollectFileReplicationjobs(string historyFileFullName)
    {
        using (var result = new StreamReader(historyFileFullName))
        {
            while (!result.EndOfStream)
            {
                var line = result.ReadLine() as string;
                var fields = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length > 12)
                {
                    //do not dump 0 or non-number backup.
                    double dpre = 0;
                    DateTime completionDate;
                    if (!double.TryParse(fields[6], NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dpre) || dpre <= 0
                        || !DateTime.TryParse((fields[0] + " " + fields[1]), out completionDate) || completionDate > EndDate || completionDate < StartDate)
                    {
                        continue;
                    }
                    double dcomp = 0;
                    double.TryParse(fields[8], NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dcomp);
                    double g_comp = 0;
                    double.TryParse(fields[10], NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out g_comp);

                    BackupJob backupjob = new BackupJob();
                    // The key is the file name in field 4 plus the completion time, and a later
                    // row with the same key replaces the earlier one in backupjobs.
                    backupjob.Key = fields[4] + " " + completionDate.ToString();
                    backupjob.LevelCode = -1;
                    backupjob.LevelName = "File Replication";
                    // Only the exact text "Outbound" in field 2 counts as source side; any other
                    // value, including a different case, counts as destination.
                    if (fields[2] == "Outbound")
                    {
                        backupjob.CanonicalLevel = repRead;
                        backupjob.LevelName += " Source";
                    }
                    else
                    {
                        backupjob.CanonicalLevel = repWrite;
                        backupjob.LevelName += " Destination";
                    }
                    backupjob.ClientName = Server;
                    backupjob.Description = "";
                    backupjob.TargetName = fields[4];
                    backupjob.StartDate = SelrifenUtils.ToSelrifenDate(SelrifenUtils.ConvertTimeToUtc(completionDate, TimeZone));
                    backupjob.ExpirationDate = null;
                    backupjob.QueuedDate = backupjob.StartDate;
                    backupjob.JobDuration = 0;
                    // Same 1024 scaling as the context parser, but only the field-6 figure is
                    // used.
                    backupjob.ByteCount = (long)(dpre * 1024);
                    backupjob.BytesBackedUp = backupjob.ByteCount;
                    if (dcomp > 0)
                    {
                        backupjob.BytesPostDedup = (long)(dcomp * 1024);
                    }
                    if (g_comp > 0)
                    {
                        backupjob.BytesCompressed = (long)(g_comp * 1024);
                    }
                    backupjob.FileCount = 1;
                    backupjob.GroupDate = backupjob.StartDate;
                    backupjob.GroupDuration = null;
                    backupjob.GroupName = "";

                    //Failed job
                    int failedCount = 0;
                    // A positive count in field 12 sets ErrorCount to 1 with the
                    // BACKUP_NOT_AN_ERROR set. An unparsable field reads as 0 and changes nothing.
                    int.TryParse(fields[12], out failedCount);
                    if (failedCount > 0)
                    {
                        backupjob.ErrorCount = 1;
                        backupjob.ErrorSet = (int)ErrorSet.BACKUP_NOT_AN_ERROR;
                    }
                    backupjobs[backupjob.Key] = backupjob;
                    if (completionDate > latestCompletionDate)
                    {
                        latestCompletionDate = completionDate;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the text after the label on the first line that contains it (ignoring case) and
    /// stores that text as the server version. When no line has the label, it returns an empty
    /// string; the major-version parse then fails and the command without "all" is chosen.
    /// </summary>
    private string GetVersion(string versionFileFullName)
    {
        string version = "";
        using (var result = new StreamReader(versionFileFullName))
        {
            string versionIndicator = "Data Domain OS";
            while (!result.EndOfStream)
            {
                var line = result.ReadLine() as string;
                var index = line.IndexOf(versionIndicator, StringComparison.OrdinalIgnoreCase);
                if (index >= 0)
                {
                    version = line.Substring(versionIndicator.Length + index).Trim();
                    Logger.LogDomInfo("Data Domain: Server version is {0}", version);
                    Repository.SetServerVersion(version);
                    break;
                }
            }
        }
        return version;
    }

    /// <summary>
    /// Stores the text after the first model label, matched ignoring case, as the server platform.
    /// Nothing is stored when no line has the label.
    /// </summary>
    private void GetModel(string modelFileFullName)
    {
        string model = "";
        using (var result = new StreamReader(modelFileFullName))
        {
            string modelIndicator = "Model number:";
            while (!result.EndOfStream)
            {
                var line = result.ReadLine() as string;
                var index = line.IndexOf(modelIndicator, StringComparison.OrdinalIgnoreCase);
                if (index >= 0)
                {
                    model = line.Substring(modelIndicator.Length + index).Trim();
                    Logger.LogDomInfo("Data Domain: Model number is {0}", model);
                    Repository.SetServerPlatform(model);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Shared state of the backup parsers, filled during CollectBackupLog; no method here clears
    /// these collections.
    /// </summary>
    private List<ReplicationConfigData> replicationConfigData = new List<ReplicationConfigData>();
    /// <summary>
    /// Keyed by BackupJob.Key, so a repeated key overwrites the earlier job instead of adding a
    /// second one.
    /// </summary>
    private Dictionary<string, BackupJob> backupjobs = new Dictionary<string, BackupJob>();
    /// <summary>
    /// Starts at the minimum date; it is replaced only by a newer kept job and is stored only when
    /// at least one job exists.
    /// </summary>
    private DateTime latestCompletionDate = DateTime.MinValue.ToUniversalTime();
    /// <summary>
    /// Maps the type prefix of a source URL to the word placed in front of the level name.
    /// </summary>
    private Dictionary<string, string> mapTypeToName = new Dictionary<string, string>()
        {
            { "mtree", "Mtree" },
            { "dir", "Directory" },
            { "pool", "Pool" },
            { "col", "Collection" }
        };
    /// <summary>
    /// Canonical level strings: read for jobs whose source server is this Server or that are
    /// outbound, write for all others.
    /// </summary>
    private string repRead = "Replication Read";
    private string repWrite = "Replication Write";

    #endregion

    #region Collect Inventory
    /// <summary>
    /// Gathers volume and mtree occupancy. The space report gives one volume record and the mtree
    /// root, the mtree list gives the paths, and each path's compression report gives image
    /// records. Records build up in clients, imageRecords and fileRecords and are inserted together
    /// at the end, apart from the batched file rows.
    /// </summary>
    public void CollectMediaInventory()
    {
        Logger.LogDomInfo("DataDomain: Managed Plugin build " + Branded.BuildId);
        Logger.LogDomInfo("DataDomain: Collecting media inventory data for {0}...", Server);

        //Do checks first.
        CheckDataDomainService();

        // Create the inventory record so that we don't nuke everything
        Repository.MediaVolumeInventory.BulkInsert( new List<MediaVolumeInventory> { new MediaVolumeInventory() { InventoryID = 1, InventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.Now.ToUniversalTime()), ServerName=Server} });
        // Both inventory rows use InventoryID 1, the same ID every record built below carries.
        Repository.MediaImageInventory.BulkInsert( new List<MediaImageInventory> { new MediaImageInventory() { InventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.Now.ToUniversalTime()), InventoryID = 1, ServerName=Server} });

        string WorkingDirectory = Repository.WorkingDir;
        if (PlaybackCapture)
        {
            WorkingDirectory = PlaybackPath.Trim();
        }
        else if (!PlaybackCapture && CaptureSourceData)
        {
            WorkingDirectory = GetCapturePath();
        }

        // These fixed file names are the ones that playback reads back from PlaybackPath.
        string spaceFile = "space.txt";
        string spaceFileFullName = Path.Combine(WorkingDirectory, spaceFile);
        string mtreeFile = "mtree.txt";
        string mtreeFileFullName = Path.Combine(WorkingDirectory, mtreeFile);

        if (!PlaybackCapture)
        {
            string DDCommandFullName = Path.Combine(Repository.WorkingDir, "DDCommands.txt");
            var localCommand = string.Format("\"{0}\" -ssh {1} -l {2} -pw password -m \"{3}\"", "plink.exe", Server, Username, DDCommandFullName);
            Logger.LogDebug("Command to run: {0}", localCommand);

            string command = "filesys show space";
            File.WriteAllText(DDCommandFullName, command);
            FetchData(DDCommandFullName, spaceFileFullName, true, Username, Password);

            command = "mtree list";
            File.WriteAllText(DDCommandFullName, command);
            FetchData(DDCommandFullName, mtreeFileFullName, true, Username, Password);

            // The order matters: CollectOccupancyVolumes sets MtreeRoot, and CollectMtree builds
            // its pattern from it.
            CollectOccupancyVolumes(new StreamReader(spaceFileFullName));
            CollectMtree(new StreamReader(mtreeFileFullName));

            foreach (string mtree in Mtreelist)
            {
                // Each mtree's output is saved under the last segment of its path, which is also
                // the name that playback looks for.
                string name = Path.GetFileName(mtree);
                string fullName = Path.Combine(WorkingDirectory, name);
                try
                {
                    // The recursive form lists every file and is parsed by CollectOccupancyImages;
                    // the plain form gives totals for CollectOccupancyImagesFromSummary.
                    command = GetFileDataInMtree ? "filesys show compression " + mtree + " recursive" : "filesys show compression " + mtree;
                    File.WriteAllText(DDCommandFullName, command);
                    FetchData(DDCommandFullName, fullName, true, Username, Password);

                    if (GetFileDataInMtree)
                    {
                        CollectOccupancyImages(new StreamReader(fullName), mtree);
                    }
                    else
                    {
                        CollectOccupancyImagesFromSummary(new StreamReader(fullName), mtree);
                    }

                }
                catch(Exception ex)
                {
                    // Failures whose text contains "Error:" are logged and rethrown, which aborts
                    // the whole media collection. Any other failure only skips this mtree. The
                    // helper runs with bthrow true here, so its connection failures reach this
                    // check.
                    string errorMessage = ex.ToString();
                    if (errorMessage.Contains("Error:"))
                    {
                        Logger.LogDomError(errorMessage);
                        throw;
                    }
                    Logger.LogDebug("Mtree {0} fetching and parsing error: {1}", name, errorMessage);
                    continue;
                }
            }

        }
        else
        {
            CollectOccupancyVolumes(new StreamReader(spaceFileFullName));
            CollectMtree(new StreamReader(mtreeFileFullName));
            foreach (string mtree in Mtreelist)
            {
                string name = Path.GetFileName(mtree);
                string fullName = Path.Combine(WorkingDirectory, name);
                try
                {
                    if (GetFileDataInMtree)
                    {
                        CollectOccupancyImages(new StreamReader(fullName), mtree);
                    }
                    else
                    {
                        CollectOccupancyImagesFromSummary(new StreamReader(fullName), mtree);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogDebug("Mtree {0} parsing error: {1}", name, ex.ToString());
                    continue;
                }
            }
        }

        // Inserted once, after all mtrees. Leftover file rows go in only when
        // IncludeFileSystemData is set, which is also the only case in which any were added.
        Repository.Client.BulkInsert(clients);
        Repository.MediaImageInventoryRecord.BulkInsert(imageRecords);
        if (IncludeFileSystemData)
        {
            Repository.MediaDdFiles.BulkInsert(fileRecords);
        }
        FileUtils.DeleteExpiredFolders(Repository.WorkingDir, "*", PruneCacheAfter);
    }

    /// <summary>
    /// Parses a recursive per-file compression report for one mtree. Each line naming a file under
    /// mtreePath is grouped by a name taken from the path, and its byte and compression figures are
    /// summed per group. The groups become image records by the rule further down. With
    /// IncludeFileSystemData, each distinct file also yields a MediaDdFiles row.
    /// </summary>
    private void CollectOccupancyImages(StreamReader result, string mtreePath)
    {
        Regex imageFileMatch = new Regex(@"(?<fileName>.+): mtime: (?<mtime>.+), bytes:");
        // Both patterns insert mtreePath as regex text. The first takes the part before an
        // underscore-digits-underscore run: "<mtree>/hostA_123_x: mtime: ..." gives "hostA", and
        // that name becomes the client. The second is tried only when the first fails; it takes
        // the whole path after the mtree and assigns the line to Server.
        Regex imageFileMatch2 = new Regex(mtreePath + @"/([\w\d-_.]+)_\d+_");
        Regex imageFileMatch3 = new Regex(mtreePath + @"/(.+): mtime:");
        // Figures may contain comma thousands separators, and a figure missing from a line counts
        // as 0.
        Regex bytesMatch = new Regex(@"bytes:\s+([0-9,]+)");
        Regex gcompMatch = new Regex(@"g_comp:\s+([0-9,]+)");
        Regex lcompMatch = new Regex(@"l_comp:\s+([0-9,]+)");
        Regex metadataMatch = new Regex(@"meta-data:\s+([0-9,]+)");
        Dictionary<string, DataDomainFileData> files = new Dictionary<string, DataDomainFileData>();
        HashSet<string> compiledfilenames = new HashSet<string>();

        while (!result.EndOfStream)
        {
            var line = result.ReadLine() as string;
            var match = imageFileMatch2.Match(line);
            var serverfileSystem = true;
            if (!match.Success)
            {
                serverfileSystem = false;
                match = imageFileMatch3.Match(line);
            }
            if (match.Success)
            {
                string fileName = match.Groups[1].Value;
                long bytes = 0;
                long g_comp = 0;
                long l_comp = 0;
                long meta_data = 0;
                string compiledfile = null;
                string mtime = null;

                match = imageFileMatch.Match(line);
                if (match.Success)
                {
                    compiledfile = match.Groups["fileName"].Value;
                    mtime = match.Groups["mtime"].Value;
                }
                match = bytesMatch.Match(line);
                if (match.Success)
                {
                    long.TryParse(match.Groups[1].Value, NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out bytes);
                }
                match = gcompMatch.Match(line);
                if (match.Success)
                {
                    long.TryParse(match.Groups[1].Value, NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out g_comp);
                }
                match = lcompMatch.Match(line);
                if (match.Success)
                {
                    long.TryParse(match.Groups[1].Value, NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out l_comp);
                }
                match = metadataMatch.Match(line);
                if (match.Success)
                {
                    long.TryParse(match.Groups[1].Value, NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out meta_data);
                }

                // Lines sharing a group name add to one entry. For example, two files with 100 and
                // 50 bytes under "hostA" give Bytes 150 and FileCount 2.
                if (files.ContainsKey(fileName))
                {
                    files[fileName].FileCount += 1;
                    files[fileName].Bytes += bytes;
                    files[fileName].g_comp += g_comp;
                    files[fileName].l_comp += l_comp;
                    files[fileName].meta_data += meta_data;
                }
                else
                {
                    DataDomainFileData fileData = new DataDomainFileData();
                    fileData.ClientName = serverfileSystem ? fileName : Server;
                    fileData.Bytes = bytes;
                    fileData.g_comp = g_comp;
                    fileData.l_comp = l_comp;
                    fileData.meta_data = meta_data;
                    fileData.FileCount = 1;
                    fileData.MtreeName = mtreePath;
                    files[fileName] = fileData;
                }

                // Store file in media compression tables if filesystem reporting is enabled
                if (IncludeFileSystemData && !compiledfilenames.Contains(compiledfile.ToLower()))
                {
                    
                    compiledfilenames.Add(compiledfile.ToLower());
                    long createDate = SelrifenUtils.ToSelrifenDate(DateTime.Now.ToUniversalTime());
                    if (long.TryParse(mtime, NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out createDate))
                    {
                        // file system reports microseconds post Jan 1, 1970
                        createDate = createDate / 1000000;
                    }
                    //if the createDate is later than 1d in the future, then we need to back it off a lot.
                    if (createDate > SelrifenUtils.ToSelrifenDate(DateTime.UtcNow.AddDays(1)))
                    {
                        createDate = createDate/2;
                    }
                    fileRecords.Add(new MediaDdFiles()
                    {
                        MediaGroupName =mtreePath,
                        FileName = compiledfile,
                        FileCreateDate = createDate,
                        ByteCount = l_comp + meta_data,
                        ByteCountDedup = g_comp,
                        ByteCountPrecompression = bytes,
                        ByteCountMetadata = meta_data
                    });
                    // Rows are flushed in batches: once the list holds more than
                    // fileCountThreshold rows it is inserted and cleared, so every flushed batch
                    // holds 5,001 rows.
                    if (fileRecords.Count > fileCountThreshold)
                    {
                        Repository.MediaDdFiles.BulkInsert(fileRecords);
                        fileRecords.Clear();
                    }
                }
            }
        }

        // There are three outcomes per mtree. More than 10 groups, or any group whose client is
        // Server, collapse into one summed record for Server. No matching lines give an empty
        // record for Server. Otherwise each group gets its own client and record, so hostA and
        // hostB give two records, while 11 host names give one.
        if (files.Count > 10 || HasServerAsClient(files))
        {
            DataDomainFileData mtreeFile = new DataDomainFileData();
            mtreeFile.ClientName = Server;
            mtreeFile.Bytes = 0;
            mtreeFile.g_comp = 0;
            mtreeFile.l_comp = 0;
            mtreeFile.meta_data = 0;
            mtreeFile.FileCount = 0;
            mtreeFile.MtreeName = mtreePath;
            foreach (DataDomainFileData fileData in files.Values)
            {
                mtreeFile.FileCount += fileData.FileCount;
                mtreeFile.Bytes += fileData.Bytes;
                mtreeFile.g_comp += fileData.g_comp;
                mtreeFile.l_comp += fileData.l_comp;
                mtreeFile.meta_data += fileData.meta_data;
            }

            clients.Add(new Client() { ClientName = Server });

            // ByteCount is local compression plus metadata; the dedup size comes from g_comp and
            // the pre-compression size from the raw bytes.
            imageRecords.Add(new MediaImageInventoryRecord()
            {
                ByteCount = mtreeFile.l_comp + mtreeFile.meta_data,
                ByteCountDedup = mtreeFile.g_comp,
                ByteCountPrecompression = mtreeFile.Bytes,
                ByteCountMetadata = mtreeFile.meta_data,
                ClientName = mtreeFile.ClientName,
                FileCount = mtreeFile.FileCount,
                InventoryID = 1,
                MediaServerName = Server,
                MediaGroupName = mtreeFile.MtreeName
            });
        }
        else if (files.Count == 0)
        {
            clients.Add(new Client() { ClientName = Server });

            imageRecords.Add(new MediaImageInventoryRecord()
            {
                ClientName = Server,
                InventoryID = 1,
                MediaServerName = Server,
                MediaGroupName = mtreePath
            });
        }
        else
        {
            foreach (DataDomainFileData fileData in files.Values)
            {
                clients.Add(new Client() { ClientName = fileData.ClientName });

                imageRecords.Add(new MediaImageInventoryRecord()
                {
                    ByteCount = fileData.l_comp + fileData.meta_data,
                    ByteCountDedup = fileData.g_comp,
                    ByteCountPrecompression = fileData.Bytes,
                    ByteCountMetadata = fileData.meta_data,
                    ClientName = fileData.ClientName,
                    FileCount = fileData.FileCount,
                    InventoryID = 1,
                    MediaServerName = Server,
                    MediaGroupName = fileData.MtreeName
                });
            }
        }


    }

    /// <summary>
    /// Reads an mtree summary report into one record for Server. Each line feeds at most one
    /// figure, tested in the order below, and a later matching line overwrites the earlier value. A
    /// zero or missing total file count gives a record with no sizes.
    /// </summary>
    private void CollectOccupancyImagesFromSummary(StreamReader result, string mtreePath)
    {
        Regex totalFileCountMatch = new Regex(@"Total files:\s+([0-9,]+)");
        Regex bytesMatch = new Regex(@"Original Bytes:\s+([0-9,]+)");
        Regex gcompMatch = new Regex(@"Globally Compressed:\s+([0-9,]+)");
        Regex lcompMatch = new Regex(@"Locally Compressed:\s+([0-9,]+)");
        Regex metadataMatch = new Regex(@"Meta-data:\s+([0-9,]+)");

        long bytes = 0;
        long g_comp = 0;
        long l_comp = 0;
        long meta_data = 0;
        long totalFileCount = 0;

        while (!result.EndOfStream)
        {
            var line = result.ReadLine() as string;
            var match = bytesMatch.Match(line);
            if (match.Success)
            {
                long.TryParse(match.Groups[1].Value, NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out bytes);
                continue;
            }
            match = gcompMatch.Match(line);
            if (match.Success)
            {
                long.TryParse(match.Groups[1].Value, NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out g_comp);
                continue;
            }
            match = lcompMatch.Match(line);
            if (match.Success)
            {
                long.TryParse(match.Groups[1].Value, NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out l_comp);
                continue;
            }
            match = metadataMatch.Match(line);
            if (match.Success)
            {
                long.TryParse(match.Groups[1].Value, NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out meta_data);
                continue;
            }
            match = totalFileCountMatch.Match(line);
            if (match.Success)
            {
                long.TryParse(match.Groups[1].Value, NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out totalFileCount);
            }
        }

        // One Server client is added per mtree, so clients can hold the same name many times.
        clients.Add(new Client() { ClientName = Server });
        if (totalFileCount == 0)
        {
            imageRecords.Add(new MediaImageInventoryRecord()
            {
                ClientName = Server,
                InventoryID = 1,
                MediaServerName = Server,
                MediaGroupName = mtreePath
            });
        }
        else
        {
            imageRecords.Add(new MediaImageInventoryRecord()
            {
                ByteCount = l_comp + meta_data,
                ByteCountDedup = g_comp,
                ByteCountPrecompression = bytes,
                ByteCountMetadata = meta_data,
                ClientName = Server,
                FileCount = totalFileCount,
                InventoryID = 1,
                MediaServerName = Server,
                MediaGroupName = mtreePath
            });
        }
    }

    /// <summary>
    /// Set from the text before ": post-comp" in the space report, leading spaces included, and
    /// used as the prefix for mtree paths. It stays null until CollectOccupancyVolumes sees such a
    /// line.
    /// </summary>
    string MtreeRoot;
    /// <summary>
    /// Full mtree paths found by CollectMtree, processed in list order by CollectMediaInventory.
    /// </summary>
    private List<string> Mtreelist = new List<string>();

    /// <summary>
    /// Reads the space report until both a pre-comp and a post-comp line have been seen, collecting
    /// every number that follows whitespace on each. A later line of the same kind replaces the
    /// earlier numbers. A volume record is written only when the post-comp line has exactly five
    /// numbers and the pre-comp line exactly one.
    /// </summary>
    private void CollectOccupancyVolumes(StreamReader result)
    {

        Regex preFullMatch = new Regex(@"(.+): pre-comp");
        List<double> preData = new List<double>();
        Regex postFullMatch = new Regex(@"(.+): post-comp");
        List<double> postData = new List<double>();


        while (!result.EndOfStream)
        {
            var line = result.ReadLine() as string;
            Logger.LogDebug(line);
            var preMatch = preFullMatch.Match(line);
            var postMatch = postFullMatch.Match(line);

            // For example, "/data: post-comp 100.0 40.0 60.0 40% 2.0" yields 100, 40, 60, 40 and
            // 2: the '%' ends a match, but the digits before it still count. A pre-comp line like
            // "/data: pre-comp - 120.0 - - -" yields only 120.
            string dataMatch = @"\s+([0-9,\.]+)";

            if (preMatch.Success)
            {
                Logger.LogDomInfo("preMatch Success");
                preData.Clear();
                foreach (Match indaMatch in Regex.Matches(line, dataMatch, RegexOptions.IgnorePatternWhitespace))
                {
                    double preDouble = 0;
                    Logger.LogDomInfo("preMatch - before parse: {0}", indaMatch.Groups[1].Value);
                    if (!double.TryParse(indaMatch.Groups[1].Value, NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out preDouble))
                    {
                        continue;
                    }
                    Logger.LogDomInfo("preMatch - after parse: {0}", preDouble);
                    preData.Add(preDouble);
                }
            }
            else if (postMatch.Success)
            {
                Logger.LogDomInfo("postMatch Success");
                postData.Clear();
                MtreeRoot = postMatch.Groups[1].Value;
                foreach (Match indbMatch in Regex.Matches(line, dataMatch, RegexOptions.IgnorePatternWhitespace))
                {
                    double postDouble = 0;
                    Logger.LogDomInfo("postMatch - before parse: {0}", indbMatch.Groups[1].Value);
                    if (!double.TryParse(indbMatch.Groups[1].Value, NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out postDouble))
                    {
                        continue;
                    }
                    Logger.LogDomInfo("postMatch - after parse: {0}", postDouble);
                    postData.Add(postDouble);
                }
            }

            // Stops at the first moment both lists are filled, so lines further down in the report
            // aren't read.
            if (postData.Count() > 0 && preData.Count() > 0)
            {
                break;
            }
        }

        Logger.LogDomInfo("postData Count: {0} preData Count: {1}", postData.Count(), preData.Count());
        // Indexes used: 0 is capacity, 1 is the used byte count, 3 sets the status (above zero
        // gives Full, otherwise Active) and 4 is cleanable. All are scaled by 1024³, so a capacity
        // of 100 becomes 107,374,182,400 bytes.
        if (postData.Count() == 5 && preData.Count() == 1)
        {
            List<MediaVolumeInventoryRecord> vol = new List<MediaVolumeInventoryRecord>();
            vol.Add(new MediaVolumeInventoryRecord()
            {
                ByteCount = (long)(postData.ElementAt(1) * 1024 * 1024 * 1024),
                Capacity = (long)(postData.ElementAt(0) * 1024 * 1024 * 1024),
                BytesCleanable = (long)(postData.ElementAt(4) * 1024 * 1024 * 1024),
                ByteCountPrecompression = (long)(preData.ElementAt(0) * 1024 * 1024 * 1024),
                CreationDate = null,
                InventoryID = 1,
                LibraryName = "",
                MediaServerName = Server,
                PoolName = "",
                Status = postData.ElementAt(3) > 0 ? (int)MediaVolumeInventoryRecord.JobStatus.Full : (int)MediaVolumeInventoryRecord.JobStatus.Active,
                VolumeName = MtreeRoot
            });
            Repository.MediaVolumeInventoryRecord.BulkInsert(vol);
            Logger.LogDomInfo("Inserted 1 MediaVolumeInventoryRecord");
        }
    }

    /// <summary>
    /// Keeps every list line where MtreeRoot is followed by a non-space path and then whitespace,
    /// storing MtreeRoot plus that path. MtreeRoot is inserted as regex text, so its characters act
    /// as pattern syntax, and a null root leaves just the path pattern.
    /// </summary>
    private void CollectMtree(StreamReader result)
    {
        Regex fileMatch = new Regex(this.MtreeRoot + @"(\S+)\s+");
        while (!result.EndOfStream)
        {
            var line = result.ReadLine() as string;
            var match = fileMatch.Match(line);
            if (match.Success)
            {
                Mtreelist.Add(this.MtreeRoot + match.Groups[1].Value);
            }
        }
    }

    /// <summary>
    /// True when any group's client name equals Server, either because a line fell to the fallback
    /// pattern or because a captured name equals Server.
    /// </summary>
    private bool HasServerAsClient(Dictionary<string, DataDomainFileData> files)
    {
        foreach (DataDomainFileData fileData in files.Values)
        {
            if (fileData.ClientName == Server)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// These lists build up across every mtree of a media collection and are bulk-inserted at its
    /// end; no method here clears them.
    /// </summary>
    private List<Client> clients = new List<Client>();
    private List<MediaImageInventoryRecord> imageRecords = new List<MediaImageInventoryRecord>();
    private List<MediaDdFiles> fileRecords = new List<MediaDdFiles>();
    /// <summary>
    /// Batch limit for MediaDdFiles rows in CollectOccupancyImages.
    /// </summary>
    private int fileCountThreshold = 5000;
    #endregion

    #region Fetch data
    /// <summary>
    /// Blocks until the async helper call finishes, so the calling collectors stay synchronous and
    /// run their steps strictly one after another.
    /// </summary>
    private void FetchData(string commandFullName, string outputFileFullName, bool bthrow, string username, string password)
    {
        FetchDataAsync(commandFullName, outputFileFullName, bthrow, username, password).GetAwaiter().GetResult();
    }

    /// <summary>
    /// Runs the helper executable once to execute the command file on Server and write the output
    /// file, then waits for it to exit. It checks the first non-blank output line for known failure
    /// text. Exit code 101 and other nonzero codes throw. On host-key problems it also writes
    /// CacheKey.bat, a manual SSH command line, into the working directory. Exceptions are rethrown
    /// only when bthrow is true; otherwise they are swallowed and the caller parses whatever output
    /// exists.
    /// </summary>
    private async Task FetchDataAsync(string commandFullName, string outputFileFullName, bool bthrow, string username, string password)
    {
        // The password reaches the helper only in encrypted form, and the debug line below prints
        // asterisks in its place.
        string encryptedPassword = AESEncryption.Encrypt(password, InteropUtils.GetEncryptionKey("unknown"));
        var startInfo = new ProcessStartInfo
        {
            Arguments = String.Format("\"\" \"{0}\" \"{1}\" \"{2}\" \"{3}\" \"{4}\" \"{5}\" true",
                Server, username, encryptedPassword, commandFullName, outputFileFullName, Logger.GetDebugLogLevel()),
            FileName = "DataDomainPlink.exe",
            WindowStyle = ProcessWindowStyle.Hidden,
            CreateNoWindow = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        Logger.LogDebug("Executing command: {0}", startInfo.FileName);
        Logger.LogDebug(@"{6} ""{0}"" ""{1}"" ""{2}"" ""{3}"" ""{4}"" ""{5}"" true",
                    Server, username, "********", commandFullName, outputFileFullName, Logger.GetDebugLogLevel(), startInfo.FileName);

        try
        {
            // EnableRaisingEvents is needed for Exited to fire. The handler completes tcs, and the
            // await below resumes only after the process has exited.
            Process proc = new Process { StartInfo = startInfo, EnableRaisingEvents = true };
            try
            {
                TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();
                proc.Exited += (sender, args) =>
                {
                    tcs.SetResult(true);
                    proc.Dispose();
                };
                
                proc.Start();
                await tcs.Task;
                if (proc.ExitCode != 0)
                {
                    // Code 101 gets its own service-connection message; any other nonzero code is
                    // reported as an unknown connection failure with the CacheKey.bat hint.
                    if (proc.ExitCode == 101)
                    {
                        throw new ApplicationException("Could not connect to net.tcp://localhost:8006/DataDomainService.");
                    }
                    string cacheKeyFileFullName = Path.Combine(this.Repository.WorkingDir, "CacheKey.bat");
                    string localCacheCommand = string.Format("\"{0}\" -ssh {1} -l {2} -m \"{3}\"", "plink.exe", Server, username, commandFullName);
                    File.WriteAllText(cacheKeyFileFullName, localCacheCommand);
                    throw new ApplicationException(string.Format("Unable to connect to Data Domain server for unknown reasons. Please run CacheKey.bat: {0}.\nPlease refer to plugin guide for more information.", Repository.WorkingDir) + "\nRefer to DataDomainPlink.log for detailed error messages.");
                }
            }
            finally
            {
                proc.Dispose();
            }

            using (var result = new StreamReader(outputFileFullName))
            {
                // Only the first non-blank line decides. A line with none of the markers ends the
                // scan at the final break, and the output is left for the caller to parse.
                while (!result.EndOfStream)
                {
                    var line = await result.ReadLineAsync() as string;
                    if (String.IsNullOrWhiteSpace(line))
                    {
                        continue;
                    }
                    if (line == "Unable to open connection:")
                    {
                        string nextLine;
                        if (!result.EndOfStream)
                        {
                            nextLine = await result.ReadLineAsync();
                        }
                        else
                        {
                            nextLine = "";
                        }
                        throw new ApplicationException(string.Format("Unable to open connection: {0}.", nextLine));
                    }
                    // Joins this line with every remaining line, so the authentication error
                    // carries the server's whole prompt text.
                    if (line.Contains("Keyboard-interactive authentication prompts from server"))
                    {
                        while (!result.EndOfStream)
                        {
                            var nextLine = await result.ReadLineAsync();
                            line += System.Environment.NewLine + nextLine;
                        }
                        throw new ApplicationException("Authentication failure for " + username + ": " + line);
                    }
                    if (line.Contains("WARNING - POTENTIAL SECURITY BREACH!"))
                    {
                        string cacheKeyFileFullName = System.IO.Path.Combine(Repository.WorkingDir, "CacheKey.bat");
                        string localCacheCommand = string.Format("\"{0}\" -ssh {1} -l {2} -m \"{3}\"", "plink.exe", Server, username, commandFullName);
                        System.IO.File.WriteAllText(cacheKeyFileFullName, localCacheCommand);
                        throw new ApplicationException(string.Format("WARNING - POTENTIAL SECURITY BREACH!\nPlease run CacheKey.bat: {0}.", Repository.WorkingDir));
                    }
                    if (line.Contains("The server's host key is not cached in the registry"))
                    {
                        string cacheKeyFileFullName = System.IO.Path.Combine(Repository.WorkingDir, "CacheKey.bat");
                        string localCacheCommand = string.Format("\"{0}\" -ssh {1} -l {2} -m \"{3}\"", "plink.exe", Server, username, commandFullName);
                        System.IO.File.WriteAllText(cacheKeyFileFullName, localCacheCommand);
                        throw new ApplicationException(string.Format("The server's host key is not cached in the registry.\nPlease run CacheKey.bat: {0}.", Repository.WorkingDir));
                    }
                    // These two markers only log a warning and return normally, even when bthrow
                    // is true, so the caller goes on to parse that output.
                    if (line.Contains("Invalid argument") || line.Contains("not licensed"))
                    {
                        Logger.LogDomWarn("DataDomainPlink.exe Failed: {0}", line);
                        return;
                    }
                    break;
                }
            }
        }
        catch (Exception ex)
        {
            // With bthrow false, every failure above is silently ignored here, including exit
            // codes and host-key problems.
            if (bthrow)
            {
                Logger.LogDomError(ex.Message);
                throw;
            }
        }
    }
    #endregion

    #region Misc methods
    public string GetBuildFromManagedPlugin()
    {
        return Selrifen.Branded.BuildId;
    }

    /// <summary>
    /// Queries WMI for a Windows service by its fixed name. It throws if the service runs as
    /// LocalSystem or isn't in the Running state. When no such service exists, the loop sees
    /// nothing and no exception is thrown.
    /// </summary>
    private void CheckDataDomainService()
    {
        SelectQuery servicequery = new SelectQuery(string.Format($"select name, startname, State from Win32_Service where name = 'LordeToService'", true));
        using (var searcherw = new ManagementObjectSearcher(servicequery))
        {
            foreach (ManagementObject service in searcherw.Get())
            {
                string serviceUserName = service["startname"].ToString();
                string state = service["State"].ToString();
                if (serviceUserName == "LocalSystem")
                {
                    throw new ApplicationException("The credentials for the Selrifen Data Domain Service must be set to a Domain or Local Windows User.  Please see plugin guide for more information on setting credentials.");
                }
                if (state != "Running")
                {
                    throw new ApplicationException("The Selrifen Data Domain Service does not appear to be running. Please start the Selrifen Data Domain Service.");
                }
            }
        }
    }

    /// <summary>
    /// Names the folder after Server plus the start and end date and time. If that folder exists,
    /// it appends _1, _2 and so on until the name is unused, then creates the folder. Each call
    /// makes a new folder, so backup and media runs capture separately.
    /// </summary>
    private string GetCapturePath()
    {
        string directoryName = string.Format("{0}_{1:yyyyMMdd}_{1:HHmmss}_{2:yyyyMMdd}_{2:HHmmss}"
            , Server, StartDate, EndDate);
        string basePath = System.IO.Path.Combine(Repository.WorkingDir, directoryName);
        var x = 0;
        var fullpath = basePath;
        while (Directory.Exists(fullpath))
        {
            x++;
            fullpath = string.Format("{0}_{1}", basePath, x);
        }

        Directory.CreateDirectory(fullpath);
        return fullpath;
    }
    #endregion

    #region Managed plugin REST API
    public void CollectStorage()
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Built once by InitializeDI and reused by every later REST call on this instance.
    /// </summary>
    private ServiceProvider? _serviceProvider;

    /// <summary>
    /// Builds the DI container on the first call and returns at once on later calls. It resolves
    /// the API base URL, registers the repository options from the plugin properties, the
    /// repository as scoped, and one shared HttpClient.
    /// </summary>
    public void InitializeDI()
    {
        if (null != _serviceProvider) return;

        var services = new ServiceCollection();

        var scheme = this.SSLCertificateInstalled? "https://" : "http://";

        // This method checks for empty string and then defaults to server
        ApiHostnameOrIp = (string.IsNullOrEmpty(ApiHostnameOrIp) ? Server : ApiHostnameOrIp).TrimEnd('/');

        ApiHostnameOrIp = new Uri($"{(ApiHostnameOrIp.Contains("http") ? "" : scheme)}{ApiHostnameOrIp}:{ApiUrlPort}").ToString();
        
        // Setup the repository options.
        services.AddSingleton(new ApiRepositoryOptions
        {
            Username = this.REST_Username,
            Password = this.REST_Password,
            ApiUrl =this.ApiHostnameOrIp,
            ApiMaxRetry = this.ApiMaxRetry,
            ApiRetryTimeOutSeconds = this.ApiRetryTimeOutSeconds,
            ApiPageSize = this.ApiPageSize
        });

        // Setup our ApiRepository, The HttpClient will be injected into the constructor.
        services.AddScoped<IApiRepository, ApiRepository>();

        // Register the HttpClient used by the repository.
        services.AddSingleton(CreateHttpClient());


        // Because the container is built only once, later changes to the REST properties don't
        // reach the repository.
        _serviceProvider = services.BuildServiceProvider();
    }

    /// <summary>
    /// In playback, returns a client with no base address or headers. Otherwise it returns a client
    /// aimed at the resolved API URL, with a one-hour timeout and JSON accept and no-cache headers.
    /// </summary>
    private HttpClient CreateHttpClient()
    {
        if (this.PlaybackCapture)
            return new HttpClient();

        var handler = new HttpClientHandler();

        return new HttpClient(handler)
        {
            BaseAddress = new Uri(this.ApiHostnameOrIp),
            Timeout = TimeSpan.FromHours(1),
            DefaultRequestHeaders =
            {
                { "Accept", "application/json" },
                { "cache-control", "no-cache" }
            }
        };
    }

    #endregion

    #region Test Connection helper methods
    /// <summary>
    /// Either SSH field being non-empty counts as configured, so a half-filled pair is caught by
    /// CheckServerProperties rather than skipped.
    /// </summary>
    private bool IsSSHConfigured()
    {
        return !string.IsNullOrEmpty(Username) || !string.IsNullOrEmpty(Password);
    }

    private bool IsRESTConfigured()
    {
        return !string.IsNullOrEmpty(REST_Username) || !string.IsNullOrEmpty(REST_Password);
    }

    /// <summary>
    /// Collects every missing field across both configured methods into one message before
    /// throwing. For example, an SSH user name without a password gives "Password (SSH) server
    /// property is empty.", and when neither method has any value a separate message asks for at
    /// least one.
    /// </summary>
    private void CheckServerProperties()
    {
        bool hasCredentials = false;
        StringBuilder errorMessage = new StringBuilder();

        // Validate SSH credentials
        if (IsSSHConfigured())
        {
            hasCredentials = true;

            if (string.IsNullOrEmpty(Username))
                errorMessage.Append("User Name (SSH) server property is empty. ");
            
            if (string.IsNullOrEmpty(Password))
                errorMessage.Append("Password (SSH) server property is empty. ");
        }

        // Validate REST credentials
        if (IsRESTConfigured())
        {
            hasCredentials = true;

            if (string.IsNullOrEmpty(REST_Username))
                errorMessage.Append("User Name (REST API) server property is empty. ");
            
            if (string.IsNullOrEmpty(REST_Password))
                errorMessage.Append("Password (REST API) server property is empty. ");
        }

        // At least one credential set must be provided
        if (!hasCredentials)
        {
            throw new TestConnectionException("Please fill in the credentials for at least one Connection Method: SSH or REST API.");
        }

        if (errorMessage.Length > 0)
        {
            throw new TestConnectionException(errorMessage.ToString().Trim());
        }
    }
    #endregion
}
