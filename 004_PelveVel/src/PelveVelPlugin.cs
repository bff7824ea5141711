/*
 * Collects backup, in-progress, media inventory, media activity and policy data from a PelveVel
 * server into the host's repository, choosing per call between a REST client and an external
 * PelveVelSql.exe helper according to DataSourceType. On the REST path each entry point except
 * CollectMediaActivity builds a fresh PelveVelRESTApi from the current property values and hands
 * it the whole collection. On the SQL path the plugin checks credentials, runs the helper with an
 * operation switch so it writes a .db3 capture into Repository.WorkingDir, then lets a collector
 * class read that capture and fill Repository. In Playback capture mode the helper is skipped and
 * every file of a chosen directory is read instead. Most SQL runs end by deleting captures older
 * than NUM_DAYS_TO_KEEP days, but the media and policy playback branches return before that step.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Collections.Generic;
using System.Text;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using PelveVel.RestApi;

namespace PelveVel
{
    /// <summary>
    /// Registers the class with the host under the name PelveVel, with a revision descriptor as the
    /// last argument; the class serves the connection test and five collector interfaces, each
    /// through one public method below.
    /// </summary>
    [PluginAttribute("PelveVel", "11", "Simpana", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public class PelveVelPlugin : SelrifenPlugin, ITestConnection, IBackupCollector, IInProgressJobsCollector, IMediaInventoryCollector, IMediaActivityCollector, IPolicyCollector

    {
        /// <summary>
        /// Age limit in days handed to FileUtils.DeleteExpiredCaptures at the end of SQL-path
        /// collections, so .db3 captures in the working directory older than this are removed.
        /// </summary>
        private const int NUM_DAYS_TO_KEEP = 3;

        /// <summary>
        /// Master switch for the property sheet: most properties below name it as MasterPropertyId
        /// and are shown only when it equals the listed value, and each collection method except
        /// CollectMediaActivity branches on it at run time.
        /// </summary>
        [PluginProperty(Description = "Backup Data Source", Default = PelveVelConstants.DatabaseSouceType.SQLServer)]
        public PelveVelConstants.DatabaseSouceType DataSourceType { get; set; }

        /// <summary>
        /// The SQL connection settings are not opened by this class; they are passed as quoted
        /// positional arguments to PelveVelSql.exe in LaunchPelveVelSql.
        /// </summary>
        [PluginProperty(Description = "SQL Server Name", Default = "", DropDown = DropDown.Editable, VisibleIfEqualToValue = new object[]{PelveVelConstants.DatabaseSouceType.SQLServer}, MasterPropertyId = "DataSourceType")]
        public string SQLServerName { get; set; }

        [PluginProperty(Description = "SQL Instance", Default = "PelveVel", DropDown = DropDown.Editable, VisibleIfEqualToValue = new object[] { PelveVelConstants.DatabaseSouceType.SQLServer }, MasterPropertyId = "DataSourceType")]
        public string SQLInstance { get; set; }

        [PluginProperty(Description = "SQL Database", Default = "CommServ", DropDown = DropDown.Editable, VisibleIfEqualToValue = new object[] { PelveVelConstants.DatabaseSouceType.SQLServer }, MasterPropertyId = "DataSourceType")]
        public string SQLDatabase { get; set; }

        /// <summary>
        /// Also decides in VerifySQLUsernamePassword whether Username must be filled in, and its
        /// integer value is one of the helper's arguments.
        /// </summary>
        [PluginProperty(Description = "Database Authentication", Default = Authentication.SQL, VisibleIfEqualToValue = new object[] { PelveVelConstants.DatabaseSouceType.SQLServer }, MasterPropertyId = "DataSourceType")]
        public Authentication DatabaseAuthentication { get; set; }

        /// <summary>
        /// The REST settings from here down to LookupHours are read only in GetPelveVelRESTApi,
        /// which forwards them to the REST client constructor.
        /// </summary>
        [PluginProperty(Description = "Api HostName or Ip", DropDown = DropDown.Editable, IsHidden = true, VisibleIfEqualToValue = new object[] { PelveVelConstants.DatabaseSouceType.RestApi }, MasterPropertyId = "DataSourceType", Default = "")]
        public string ApiHostName { get; set; }

        [PluginProperty(Description = "Api Port", DropDown = DropDown.Editable, IsHidden = true, VisibleIfEqualToValue = new object[] { PelveVelConstants.DatabaseSouceType.RestApi }, MasterPropertyId = "DataSourceType", Default = 80)]
        public int ApiPort { get; set; }

        [PluginProperty(Description = "Api Version", IsHidden = true, VisibleIfEqualToValue = new object[] { PelveVelConstants.DatabaseSouceType.RestApi }, MasterPropertyId = "DataSourceType", Default = ApiVersion.commandcenter)]
        public ApiVersion ApiBasedVersion { get; set; }

        /// <summary>
        /// Master for the credential properties below: Username and Password appear for basic
        /// authentication, Token and RefreshToken for token authentication.
        /// </summary>
        [PluginProperty(Description = "Authentication Type", VisibleIfEqualToValue = new object[] { PelveVelConstants.DatabaseSouceType.RestApi }, MasterPropertyId = "DataSourceType", Default = RestApiAuthenticationType.BasicAuthentication)]
        public RestApiAuthenticationType RestApiAuthenticationType { get; set; }

        [PluginProperty(Description = "SSL certificate Installed", Default = YesNoSelection.No, IsHidden = true, VisibleIfEqualToValue = new object[] { PelveVelConstants.DatabaseSouceType.RestApi }, MasterPropertyId = "DataSourceType")]
        public YesNoSelection SSLCertificate { get; set; }

        /// <summary>
        /// Exposed to the property sheet under this field-style name; the private wrapper below is
        /// what gets forwarded to the REST client.
        /// </summary>
        [PluginProperty(Description = "Maximum Number of Parallel Collections", VisibleIfEqualToValue = new object[] { PelveVelConstants.DatabaseSouceType.RestApi }, MasterPropertyId = "DataSourceType", Default = (ushort)0, IsHidden = true)]
        public ushort _maximumNumberOfParallelCollections { get; set; }
        /// <summary>
        /// Maps 0 to 0 and passes any other value through unchanged, since a ushort can't be
        /// negative.
        /// </summary>
        private ushort MaximumNumberOfParallelCollections => _maximumNumberOfParallelCollections <= 0 ? (ushort)0 : _maximumNumberOfParallelCollections;

        /// <summary>
        /// The default of 660 seconds is eleven minutes.
        /// </summary>
        [PluginProperty(Description = "Pelvevel REST API retry time out (seconds)", VisibleIfEqualToValue = new object[] { PelveVelConstants.DatabaseSouceType.RestApi }, MasterPropertyId = "DataSourceType", Default = 660, IsHidden = true)]
        public int RetryWaitTimeoutSeconds { get; set; }

        [PluginProperty(Description = "Pelvevel REST API retry count", VisibleIfEqualToValue = new object[] { PelveVelConstants.DatabaseSouceType.RestApi }, MasterPropertyId = "DataSourceType", Default = 5, IsHidden = true)]
        public int RetryCount { get; set; }

        [PluginProperty(Description = "REST API token lifetime (minutes)", VisibleIfEqualToValue = new object[] { PelveVelConstants.DatabaseSouceType.RestApi }, MasterPropertyId = "DataSourceType", Default = 30, IsHidden = true)]
        public int TokenTimeOutMinutes { get; set; }

        [PluginProperty(Description = "Page Size Limit", VisibleIfEqualToValue = new object[] { PelveVelConstants.DatabaseSouceType.RestApi }, MasterPropertyId = "DataSourceType", Default = 20000, IsHidden = true)]
        public int PageSizeLimit { get; set; }
        [PluginProperty(Description = "Breaking Down Job Detail Requests", VisibleIfEqualToValue = new object[] { PelveVelConstants.DatabaseSouceType.RestApi }, MasterPropertyId = "DataSourceType", Default = 0, IsHidden = true)]
        public int ChunkForJobDetailRequests { get; set; }

        [PluginProperty(Description = "Collect Job Policies", Default = YesNoSelection.No, VisibleIfEqualToValue = new object[] { PelveVelConstants.DatabaseSouceType.RestApi }, MasterPropertyId = "DataSourceType", IsHidden = true)]
        public YesNoSelection CollectJobPolicies { get; set; }

        [PluginProperty(Description = "Collect Policies From Backups", Default = YesNoSelection.Yes, VisibleIfEqualToValue = new object[] { PelveVelConstants.DatabaseSouceType.RestApi }, MasterPropertyId = "DataSourceType", IsHidden = true)]
        public YesNoSelection CollectPoliciesFromBackups { get; set; }

        [PluginProperty(Description = "Collect Job Critical Events", Default = YesNoSelection.No, VisibleIfEqualToValue = new object[] { PelveVelConstants.DatabaseSouceType.RestApi }, MasterPropertyId = "DataSourceType", IsHidden = true)]
        public YesNoSelection CollectJobEvents { get; set; }

        /// <summary>
        /// The description measures this in seconds; the default 31536000 seconds is 365 days, and
        /// the value goes to the REST client unchanged.
        /// </summary>
        [PluginProperty(Description = "Jobs to be retrieved which are specified seconds older", VisibleIfEqualToValue = new object[] { PelveVelConstants.DatabaseSouceType.RestApi }, MasterPropertyId = "DataSourceType", Default = 31536000, IsHidden = true)]
        public int LookupHours { get; set; }

        /// <summary>
        /// Declared with new, so these credentials hide same-named members of SelrifenPlugin; code
        /// in this class reads these, while code holding a SelrifenPlugin reference reads the base
        /// ones. Although shown only for REST basic authentication, Username and Password are also
        /// what the SQL path checks and sends to PelveVelSql.exe.
        /// </summary>
        [PluginProperty(Description = "User Name", Default = "", DropDown = DropDown.Editable, VisibleIfEqualToValue = new object[] { RestApiAuthenticationType.BasicAuthentication }, MasterPropertyId = "RestApiAuthenticationType")]
        public new string Username { get; set; }

        /// <summary>
        /// Encrypted in LaunchPelveVelSql before it reaches the helper; the debug log line there
        /// prints a mask in its place.
        /// </summary>
        [PluginProperty(Description = "Password", IsPassword = true, DropDown = DropDown.Editable, VisibleIfEqualToValue = new object[] { RestApiAuthenticationType.BasicAuthentication }, MasterPropertyId = "RestApiAuthenticationType")]
        public new string Password { get; set; }

        /// <summary>
        /// Forwarded, together with RefreshToken, only to the REST client.
        /// </summary>
        [PluginProperty(Description = "Access Token", IsPassword = true, DropDown = DropDown.Editable, VisibleIfEqualToValue = new object[] { RestApiAuthenticationType.Token }, MasterPropertyId = "RestApiAuthenticationType")]
        public new string Token { get; set; }

        [PluginProperty(Description = "Refresh Token", IsPassword = true, DropDown = DropDown.Editable, VisibleIfEqualToValue = new object[] { RestApiAuthenticationType.Token }, MasterPropertyId = "RestApiAuthenticationType")]
        public string RefreshToken { get; set; }

        /// <summary>
        /// Shown only for the SQL source, yet also forwarded to the REST client; CollectBackupLog
        /// logs it before either path runs.
        /// </summary>
        [PluginProperty(Description = "Target Format", Default = TargetFormat.V2Indexing_Default, VisibleIfEqualToValue = new object[] { PelveVelConstants.DatabaseSouceType.SQLServer }, MasterPropertyId = "DataSourceType")]
        public TargetFormat IndexingTargetFormat { get; set; }

        /// <summary>
        /// When set to Playback, the backup, media inventory, media activity and policy SQL paths
        /// skip PelveVelSql.exe and read saved capture files instead; CollectInProgressJobs does
        /// not check it.
        /// </summary>
        [PluginProperty(Description = "Capture mode", Default = Selrifen.Capture.Capture.None, IsHidden = true)]
        public new Selrifen.Capture.Capture CaptureMode { get; set; }

        /// <summary>
        /// Blank or the literal value default keeps the computed capture path; anything else is
        /// trimmed and used as the directory whose files are replayed.
        /// </summary>
        [PluginProperty(Description = "Playback path", Default = "", IsHidden = true)]
        public new string PlaybackPathByUser { get; set; }

        /// <summary>
        /// Passed both to PelveVelBackupDataCollector as a flag and to the helper as one of its
        /// True/False arguments.
        /// </summary>
        [PluginProperty(Description = "Pelvevel Older than 11.3", Default = PelvevelYesNo.No, IsHidden = true, VisibleIfEqualToValue = new object[]{PelveVelConstants.DatabaseSouceType.SQLServer}, MasterPropertyId = "DataSourceType")]
        public PelvevelYesNo OlderPelvevelVersion { get; set; }

        /// <summary>
        /// The yes-no switches read in LaunchPelveVelSql become the words True or False at fixed
        /// positions of the helper's command line.
        /// </summary>
        [PluginProperty(Description = "Use Pelvevel History DB", Default = PelvevelYesNo.No, IsHidden = true, VisibleIfEqualToValue = new object[] { PelveVelConstants.DatabaseSouceType.SQLServer }, MasterPropertyId = "DataSourceType")]
        public PelvevelYesNo UsePelvevelHistoryDB { get; set; }

        /// <summary>
        /// Checked in CollectBackupLog before client tags are read from the capture.
        /// </summary>
        [PluginProperty(Description = "Collect Tags", Default = YesNoSelection.No, IsHidden = true, VisibleIfEqualToValue = new object[] { PelveVelConstants.DatabaseSouceType.SQLServer }, MasterPropertyId = "DataSourceType")]
        public YesNoSelection CollectTags { get; set; }

        [PluginProperty(Description = "Collect Plans", Default = PelvevelYesNo.No, IsHidden = true, VisibleIfEqualToValue = new object[] { PelveVelConstants.DatabaseSouceType.SQLServer }, MasterPropertyId = "DataSourceType")]
        public PelvevelYesNo CollectPlans { get; set; }

        [PluginProperty(Description = "Collect Operation Type", Default = PelvevelYesNo.No, IsHidden = true, VisibleIfEqualToValue = new object[] { PelveVelConstants.DatabaseSouceType.SQLServer }, MasterPropertyId = "DataSourceType")]
        public PelvevelYesNo CollectOperationType { get; set; }

        /// <summary>
        /// Within this class it is only forwarded to the REST client.
        /// </summary>
        [PluginProperty(Description = "Client Name source", Default = ClientNameSourceSelection.Name, IsHidden = true)]
        public ClientNameSourceSelection ClientNameSource { get; set; }

        [PluginProperty(Description = "Use DB Cluster Instance", Default = PelvevelYesNo.No, IsHidden = true, VisibleIfEqualToValue = new object[] { PelveVelConstants.DatabaseSouceType.SQLServer }, MasterPropertyId = "DataSourceType")]
        public PelvevelYesNo UseDBClusterInstance { get; set; }

        /// <summary>
        /// Its visibility follows UseDBClusterInstance rather than DataSourceType, so it appears
        /// only when that switch is Yes.
        /// </summary>
        [PluginProperty(Description = "Backup Types to Replace Client Name with Node Name", Default = "", IsHidden = true, VisibleIfEqualToValue = new object[] { PelvevelYesNo.Yes }, MasterPropertyId = "UseDBClusterInstance")]
        public string BackupTypesForDBCluster { get; set; }

        [PluginProperty(Description = "Collect Server events", Default = YesNoSelection.No, IsHidden = true, VisibleIfEqualToValue = new object[] { PelveVelConstants.DatabaseSouceType.SQLServer }, MasterPropertyId = "DataSourceType")]
        public YesNoSelection CollectServerEvents { get; set; }

        [PluginProperty(Description = "Success override for code", Default = "No", IsHidden = true, VisibleIfEqualToValue = new object[] { PelveVelConstants.DatabaseSouceType.SQLServer }, MasterPropertyId = "DataSourceType")]
        public string IgnoreFailedCount { get; set; }

        [PluginProperty(Description = "Use Pelvevel Job Status", Default = PelvevelYesNo.No, IsHidden = true, VisibleIfEqualToValue = new object[] { PelveVelConstants.DatabaseSouceType.SQLServer }, MasterPropertyId = "DataSourceType")]
        public PelvevelYesNo UsePelvevelJobStatus { get; set; }

        /// <summary>
        /// Read through GetActivityLookBackHours, which turns the enum into a count of hours used
        /// to move StartDate back.
        /// </summary>
        [PluginProperty(Description = "Retrieve activity look back (hours)", Default = ActivityLookBackHours.Hours0, IsHidden = true)]
        public ActivityLookBackHours PelvevelActivityLookBack { get; set; }

        [PluginProperty(Description = "Collect Copy Details", Default = PelvevelYesNo.No, IsHidden = true, VisibleIfEqualToValue = new object[] { PelveVelConstants.DatabaseSouceType.SQLServer }, MasterPropertyId = "DataSourceType")]
        public PelvevelYesNo CollectCopyDetails { get; set; }

        /// <summary>
        /// Unlike the other switches this one uses a yes-no type whose default is Yes, and the
        /// helper receives True when it is Yes.
        /// </summary>
        [PluginProperty(Description = "Collect Media Type", Default = PelvevelYesNoDefaultYes.Yes, IsHidden = true, VisibleIfEqualToValue = new object[] { PelveVelConstants.DatabaseSouceType.SQLServer }, MasterPropertyId = "DataSourceType")]
        public PelvevelYesNoDefaultYes CollectMediaType { get; set; }

        [PluginProperty(Description = "ArchiveSelection", Default = ArchiveSelection.DefaultOff, IsHidden = true, VisibleIfEqualToValue = new object[] { PelveVelConstants.DatabaseSouceType.SQLServer }, MasterPropertyId = "DataSourceType")]
        public ArchiveSelection ArchiveSelection { get; set; }

        [PluginProperty(Description = "ArchivePath", Default = "", DropDown = DropDown.Editable, IsHidden = true, VisibleIfEqualToValue = new object[] { PelveVelConstants.DatabaseSouceType.SQLServer }, MasterPropertyId = "DataSourceType")]
        public string ArchivePath { get; set; }

        /// <summary>
        /// Converts the enum's numeric value to hours and clamps negatives to 0; an exception
        /// during the conversion also yields 0, so callers always get a non-negative count. For an
        /// enum member whose value is 24 the result is 24.
        /// </summary>
        private int GetActivityLookBackHours()
        {
            int lookbackhours;
            try
            {
                lookbackhours = (int)PelvevelActivityLookBack;
                lookbackhours = (lookbackhours < 0) ? 0 : lookbackhours;
            }
            catch (Exception)
            {
                lookbackhours = 0;
            }

            return lookbackhours;
        }

        /// <summary>
        /// On the REST source the API client's own test runs; otherwise Initialize logs the build
        /// tag and runs PelveVelSql.exe with the test switch, so a bad login or unreachable server
        /// surfaces as the helper's exit-code exception.
        /// </summary>
        public void TestConnection()
        {
            if(DataSourceType == PelveVelConstants.DatabaseSouceType.RestApi)
            {
                GetPelveVelRESTApi().TestConnection();
            }
            else
            {
                this.Initialize();
            }
            
        }

        /// <summary>
        /// Returns the same build tag that Initialize writes to the log.
        /// </summary>
        public string GetBuildFromManagedPlugin()
        {
            return "26E34708";
        }

        /// <summary>
        /// Builds a new REST client from the current property values on every call, so nothing from
        /// an earlier collection is carried over on this side, and a change such as the StartDate
        /// shift in CollectBackupLog is seen by the client created afterwards.
        /// </summary>
        private PelveVelRESTApi GetPelveVelRESTApi() {
            return new PelveVelRESTApi(ApiHostName,
                                            SSLCertificate,
                                            ApiPort,
                                            ApiBasedVersion,
                                            RestApiAuthenticationType,
                                            Username,
                                            Password,
                                            Token,
                                            RefreshToken,
                                            IndexingTargetFormat,
                                            Server,
                                            TimeZone,
                                            StartDate,
                                            EndDate,
                                            CaptureMode,
                                            Repository,
                                            RetryWaitTimeoutSeconds,
                                            RetryCount,
                                            TokenTimeOutMinutes,
                                            PageSizeLimit,
                                            LookupHours,
                                            MaximumNumberOfParallelCollections,
                                            ClientNameSource,
                                            ChunkForJobDetailRequests,
                                            CollectJobEvents,
                                            CollectJobPolicies,
                                            CollectPoliciesFromBackups);
        }

        /// <summary>
        /// Writes the build tag to the domain log before the SQL connection test runs.
        /// </summary>
        private void Initialize()
        {
            Logger.LogDomInfo("PelveVel: Managed Plugin build 26E34708");
            InitializeSQLConnection();
        }

        /// <summary>
        /// Credentials are checked first, so an empty SQL user name fails here before any process
        /// starts; the test passes an empty capture path to the helper.
        /// </summary>
        private void InitializeSQLConnection()
        {
            Logger.LogDomInfo("PelveVel: Initializing SQL connection to {0}...", Server);
            VerifySQLUsernamePassword();
            // Execute the "-t" command to test the connection
            LaunchPelveVelSql("", "-t");
        }

        /// <summary>
        /// Turns every client row of a capture into a Client and stores it in the given dictionary
        /// under its fully qualified name; a later row with the same name replaces the earlier
        /// entry, and entries already present under other names are kept.
        /// </summary>
        internal void GatherClientInfo(CvRepository CvRep, Dictionary<string, Client> Clients)
        {
            foreach (var info in CvRep.CvClients)
            {
                var client = new Client();

                client.ClientName = info.ClientFQName;
                client.ClientKey = info.HostName;
                client.ClientDescription = info.Description;
                client.Vm_Uuid = info.VmUuid.ToString();

                Clients[client.ClientName] = client;
            }
        }

        /// <summary>
        /// Widens the window back by the configured look-back, then collects on the chosen source.
        /// On the SQL path the helper's backup capture, or each replayed file, is read by
        /// PelveVelBackupDataCollector, and levels, server events, clients, tags and jobs are
        /// inserted into Repository in that order; a null job dictionary ends the run with an
        /// exception before captures are cleaned up.
        /// </summary>
        public void CollectBackupLog()
        {
            Logger.LogDomInfo("PelveVel: Collecting backup data for {0}...", Server);
            Logger.LogInfo("PelveVel: Target format is {0}", IndexingTargetFormat.ToString());

            var time = base.StartDate;
            // The shifted StartDate stays on the plugin, so the REST client built next and
            // LaunchPelveVelSql both see it; with a look-back of 6 hours, a start of 08:00 becomes
            // 02:00. The saved value in time is only used to compute the new one.
            base.StartDate = time.AddHours(-1 * GetActivityLookBackHours());

            if(DataSourceType == PelveVelConstants.DatabaseSouceType.RestApi) {
                GetPelveVelRESTApi().CollectBackupLog();
                return;
            } else {
                // OlderPelvevelVersion is handed to the collector as a plain flag, true only when
                // that switch is Yes.
                var cvCollector = new PelveVelBackupDataCollector(Server, TimeZone, this, TagResourceOrigin.Client, OlderPelvevelVersion == PelvevelYesNo.Yes);
                Dictionary<string, BackupJob> dBackupJobs = null;
                List<ServerEvent> serverMgs = null;
                // Starts as an empty list, so the tag count check below works when tag collection
                // is skipped.
                List<ClientTag> tags = new List<ClientTag>();
                
                // The name carries EndDate in yyyyMMdd-HHmmss form, so runs with different end
                // times write separate files, and the cvdb-b- prefix matches the cleanup pattern
                // at the end.
                var PlaybackPath = System.IO.Path.Combine(Repository.WorkingDir, "cvdb-b-" + EndDate.ToString("yyyyMMdd-HHmmss") + ".db3");
                if (CaptureMode == Selrifen.Capture.Capture.Playback)
                {
                    if (!string.IsNullOrWhiteSpace(PlaybackPathByUser) && PlaybackPathByUser != "default")
                    {
                        PlaybackPath = PlaybackPathByUser.Trim();
                    }
                    // GetFiles needs a directory, so the playback path must name one; each file in
                    // it is read as a separate capture.
                    var files = System.IO.Directory.GetFiles(PlaybackPath);
                    foreach (var PlaybackPathFile in files)
                    {
                        var CvRepPlayBack = new CvRepository(PlaybackPathFile);
                        // Only the first version row is used to set the server version; the break
                        // stops after it.
                        foreach (var r in CvRepPlayBack.CvVersionData)
                        {
                            Logger.LogDomInfo("PelveVel: Server version is {0}", r.SwVersion);
                            Repository.SetServerVersion(r.SwVersion);
                            break;
                        }
                        // Each file's result replaces dBackupJobs, so the dictionary submitted
                        // below is the one returned for the last file read.
                        dBackupJobs = cvCollector.CollectBackupData(CvRepPlayBack);
                        if (CollectServerEvents == YesNoSelection.No)
                            serverMgs = cvCollector.CollectServerMessages(CvRepPlayBack);
                        if (CollectTags == YesNoSelection.No)
                            tags = cvCollector.CollectClientTags(CvRepPlayBack);
                    }
                }
                else
                {
                    // Live run: check credentials, have the helper write the backup capture to
                    // PlaybackPath, then open that same file.
                    VerifySQLUsernamePassword();
                    Logger.LogInfo("PelveVel: Collecting backup data from PelveVel server...");
                    LaunchPelveVelSql(PlaybackPath, "-b");
                    var CvRep = new CvRepository(PlaybackPath);
                    foreach (var r in CvRep.CvVersionData)
                    {
                        Logger.LogDomInfo("PelveVel: Server version is {0}", r.SwVersion);
                        Repository.SetServerVersion(r.SwVersion);
                        break;
                    }
                    dBackupJobs = cvCollector.CollectBackupData(CvRep);
                    if (CollectServerEvents == YesNoSelection.No)
                        serverMgs = cvCollector.CollectServerMessages(CvRep);
                    if (CollectTags == YesNoSelection.No)
                        tags = cvCollector.CollectClientTags(CvRep);
                }

                Logger.LogInfo("PelveVel: Inserting levels to repository...");
                // BackupLevels is read through the class name, so the levels inserted are whatever
                // that collector type holds at this point.
                Repository.Level.BulkInsert(PelveVelBackupDataCollector.BackupLevels);
                if (CollectServerEvents == YesNoSelection.No)
                {
                    Logger.LogInfo("PelveVel: Inserting server events into repository...");
                    Repository.ServerEvent.BulkInsert(serverMgs);
                }
                // Clients and tags are inserted only when at least one exists; the client list
                // comes from the collector after CollectBackupData has run.
                if (dBackupJobs != null)
                {
                    //Collected client count
                    int submitCount = cvCollector.GetClients().Count;
                    Logger.LogInfo("PelveVel: Client count = {0}", submitCount);
                    if (submitCount > 0)
                    {
                        Logger.LogInfo("PelveVel: Inserting clients to repository...");
                        Repository.Client.BulkInsert(cvCollector.GetClients());
                    }
                    Logger.LogInfo("PelveVel: Tags count = {0}", tags.Count);
                    if (tags.Count > 0)
                    {
                        Logger.LogDomInfo("PelveVel: Inserting client tags to repository...");
                        Repository.ClientTag.BulkInsert(tags);
                    }
                    //Collected Job Count
                    submitCount = dBackupJobs.Count;
                    Logger.LogInfo("PelveVel: Backup and Restore job count = {0}", submitCount);
                    //Inserting collected jobs to the repository
                    Logger.LogInfo("PelveVel: Inserting (submitting) backup jobs to repository...");
                    // Jobs are submitted even when the count is 0, while the latest completion
                    // date is moved only when at least one job was submitted.
                    Repository.SubmitBackupJobs(dBackupJobs.Values);
                    if (submitCount > 0)
                    {
                        var LCDate = cvCollector.GetLatestCompletionDate();
                        Logger.LogInfo("PelveVel: Setting Latest Completion Date to {0}", LCDate);
                        Repository.SetLatestCompletionDate(LCDate);
                    }
                }
                else
                {
                    // Raised when no job dictionary came back; since it leaves the method, the
                    // capture cleanup below doesn't run for this call.
                    throw new Exception("PelveVel: Failed to impersonate user, no jobs collected.");
                }
            }
            // Only the SQL path reaches this cleanup, since the REST branch returns first; backup
            // playback runs reach it too.
            FileUtils.DeleteExpiredCaptures(Repository.WorkingDir, "cvdb-b-*.db3", NUM_DAYS_TO_KEEP);
        }

        /// <summary>
        /// Does two helper runs on the SQL source. The first sends a backup query ending now and
        /// submits the in-progress jobs the collector finds in that data; the second uses the
        /// in-progress switch and submits what CollectInProgressData returns. The same collector
        /// instance serves both passes, and there is no playback branch, so CaptureMode isn't
        /// consulted here.
        /// </summary>
        public void CollectInProgressJobs()
        {
            Logger.LogDomInfo("PelveVel: Collecting InProgress data for {0}...", Server);
            if (DataSourceType == PelveVelConstants.DatabaseSouceType.RestApi)
            {
                GetPelveVelRESTApi().CollectInProgressJobs();
                return;
            }
            else
            {
                var cvCollector = new PelveVelBackupDataCollector(Server, TimeZone, this, TagResourceOrigin.Client, OlderPelvevelVersion == PelvevelYesNo.Yes);
                //Load all jobs
                var PlaybackPath = System.IO.Path.Combine(Repository.WorkingDir, "cvdb-b-" + EndDate.ToString("yyyyMMdd-HHmmss") + ".db3");
                VerifySQLUsernamePassword();
                Logger.LogInfo("PelveVel: Collecting InProgress data from PelveVel server...");
                // The -ipb switch reaches the helper as -b with its end time set to now, so this
                // capture covers StartDate up to the current time.
                LaunchPelveVelSql(PlaybackPath, "-ipb");

                var CvRep = new CvRepository(PlaybackPath);
                // The returned dictionary is not kept; only the collector's in-progress list and
                // its clients are used from this pass.
                cvCollector.CollectBackupData(CvRep);
                var dInProgressJobs = cvCollector.GetInProgressBackupJobs();

                //Collected client count
                int submitCount = cvCollector.GetClients().Count;
                Logger.LogInfo("PelveVel: Client count = {0}", submitCount);
                if (submitCount > 0)
                {
                    Logger.LogInfo("PelveVel: Inserting clients to repository...");
                    Repository.Client.BulkInsert(cvCollector.GetClients());
                }

                submitCount = dInProgressJobs.Count;
                Logger.LogInfo("PelveVel: InProgress count = {0}", submitCount);
                //Inserting collected inprogress jobs to the repository
                Logger.LogInfo("PelveVel: Inserting (submitting) InProgress jobs to repository...");
                Repository.SubmitInProgressBackupJobs(dInProgressJobs);

                // The second capture gets the cvdb-ip- prefix so it doesn't overwrite the first
                // one.
                PlaybackPath = System.IO.Path.Combine(Repository.WorkingDir, "cvdb-ip-" + EndDate.ToString("yyyyMMdd-HHmmss") + ".db3");
                VerifySQLUsernamePassword();
                // The -ip switch keeps StartDate as the start and sets the end to the current
                // time.
                LaunchPelveVelSql(PlaybackPath, "-ip");

                CvRep = new CvRepository(PlaybackPath);
                //Load inprogress jobs
                dInProgressJobs = cvCollector.CollectInProgressData(CvRep);

                submitCount = dInProgressJobs.Count;
                Logger.LogInfo("PelveVel: Backup and Restore job count = {0}", submitCount);

                //Inserting collected inprogress jobs to the repository
                Logger.LogInfo("PelveVel: Inserting (submitting) backup jobs to repository...");
                Repository.SubmitInProgressBackupJobs(dInProgressJobs);
            }
            // The broader cvdb-*.db3 pattern removes expired captures of every kind, not just
            // in-progress ones.
            FileUtils.DeleteExpiredCaptures(Repository.WorkingDir, "cvdb-*.db3", NUM_DAYS_TO_KEEP);
        }

        /// <summary>
        /// Only for SQL authentication: an empty user name stops the run with an exception, while
        /// an empty password only logs a warning and collection continues. With Windows
        /// authentication both values become null here and nothing is checked.
        /// </summary>
        private void VerifySQLUsernamePassword()
        {
            var userName = DatabaseAuthentication == Authentication.SQL ? Username : null;
            var password = DatabaseAuthentication == Authentication.SQL ? Password : null;
            if (DatabaseAuthentication == Authentication.SQL)
            {
                Logger.LogInfo("PelveVel: Using SQL authentication");
                if (userName.Length == 0)
                    throw new Exception("PelveVel: User name is empty!");
                else if (password.Length == 0)
                    Logger.LogDomWarn("PelveVel: WARNING: Password is empty!");
            }
            else
            {
                Logger.LogInfo("PelveVel: Using Windows authentication");
            }
        }

        /// <summary>
        /// Escapes a value for placement inside double quotes on a Windows command line, where
        /// backslashes are literal unless they precede a quote. Runs of backslashes are counted and
        /// written only once the next character is known: before a quote they become twice the
        /// count plus one so the quote stays literal, before any other character they are copied
        /// unchanged. For a\"b the one backslash before the quote becomes three, giving a\\\"b.
        /// </summary>
        private static string EscapeArgument(string value)
        {
            // Null or empty comes back as is; string.Format prints either as nothing, so the
            // argument becomes an empty quoted pair.
            if (string.IsNullOrEmpty(value))
                return value;
            var escaped = new StringBuilder();
            int backslashes = 0;
            foreach (var ch in value)
            {
                if (ch == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (ch == '"')
                    escaped.Append('\\', backslashes * 2 + 1);
                else
                    escaped.Append('\\', backslashes);
                escaped.Append(ch);
                backslashes = 0;
            }
            // Trailing backslashes are doubled because the caller puts a closing quote right after
            // the value; C:\dir\ becomes C:\dir\\, so that quote still ends the argument.
            escaped.Append('\\', backslashes * 2);
            return escaped.ToString();
        }

        /// <summary>
        /// Runs PelveVelSql.exe for one operation and waits for it to finish; the helper writes its
        /// capture to PlaybackPath, and callers open that file only after this returns. The switch
        /// sets the time window: seconds since the epoch by default, raw ticks for media activity,
        /// 0 to now for policy, start to now for in-progress runs, now to now for the test. A
        /// nonzero exit code becomes an ApplicationException, logged and rethrown.
        /// </summary>
        private void LaunchPelveVelSql(string PlaybackPath, string UpdateType)
        {
            // The password travels to PelveVelSql.exe only in encrypted form; the same key lookup
            // must be used on the receiving side or the helper cannot log on.
            var encryptedString = AESEncryption.Encrypt(Password, InteropUtils.GetEncryptionKey("unknown"));
            // Both bounds start as whole seconds since the epoch; the branches below replace one
            // or both for particular switches, and a switch not listed, such as -b or -mi, keeps
            // them.
            var startDateSeconds = ConvertToSecondsSinceEpoch(StartDate);
            var endDateSeconds = ConvertToSecondsSinceEpoch(EndDate);

            if (UpdateType.CompareTo("-mo") == 0)
            {
                // Media activity sends DateTime ticks, in 100-nanosecond units, taken from the
                // values as they stand without conversion to UTC.
                startDateSeconds = StartDate.Ticks;
                endDateSeconds = EndDate.Ticks;
            }
            else if (UpdateType.CompareTo("-p") == 0) //update types: -b = backup, -ipb = inprogress backup, -ip = inprogress, -mi = mediainventory, -mo mediaresults, -t = test
            {
                startDateSeconds = 0;
                endDateSeconds = ConvertToSecondsSinceEpoch(DateTime.UtcNow);
            }
            else if (UpdateType.CompareTo("-ip") == 0)
            {
                endDateSeconds = ConvertToSecondsSinceEpoch(DateTime.UtcNow);
            }
            else if (UpdateType.CompareTo("-ipb") == 0)
            {
                // Rewritten to the backup switch, so the helper runs an ordinary backup query but
                // with the window's end moved to the current time.
                UpdateType = "-b";
                endDateSeconds = ConvertToSecondsSinceEpoch(DateTime.UtcNow);
            }
            else if (UpdateType.CompareTo("-t") == 0)
            {
                UpdateType = "-t";
                endDateSeconds = ConvertToSecondsSinceEpoch(DateTime.UtcNow);
                startDateSeconds = ConvertToSecondsSinceEpoch(DateTime.UtcNow);
            }
            var processStartInfo = new ProcessStartInfo();
            // The operation switch ({11}) comes first, then the connection values, encrypted
            // password, time-zone id, start, end, authentication number, capture path, debug level
            // and six True/False switches, with a literal true last. Text values go through
            // EscapeArgument because each is wrapped in quotes; the numbers and booleans need no
            // escaping.
            processStartInfo.Arguments = string.Format("\"{11}\" \"{0}\" \"{1}\" \"{2}\" \"{3}\" \"{4}\" \"{5}\" \"{6}\" \"{7}\" \"{8}\" \"{9}\" \"{10}\" \"{12}\" \"{13}\" \"{14}\" \"{15}\" \"{16}\" \"{17}\" \"{18}\" true", EscapeArgument(Server), EscapeArgument(SQLServerName),
                                                                                            EscapeArgument(SQLInstance), EscapeArgument(SQLDatabase), EscapeArgument(Username),
                                                                                            EscapeArgument(encryptedString), EscapeArgument(TimeZone.Id), startDateSeconds,
                                                                                            endDateSeconds, (int)DatabaseAuthentication,
                                                                                            EscapeArgument(PlaybackPath), EscapeArgument(UpdateType), Logger.GetDebugLogLevel(), CollectCopyDetails == PelvevelYesNo.Yes,
                                                                                            UsePelvevelHistoryDB == PelvevelYesNo.Yes, OlderPelvevelVersion == PelvevelYesNo.Yes,
                                                                                            CollectPlans == PelvevelYesNo.Yes, CollectMediaType == PelvevelYesNoDefaultYes.Yes,
                                                                                            CollectOperationType == PelvevelYesNo.Yes);

            processStartInfo.FileName = "PelveVelSql.exe";
            processStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            processStartInfo.CreateNoWindow = true;
            Logger.LogDebug("PelveVel: Executing command: {0}", processStartInfo.FileName);
            // Repeats the command-line layout for the debug log with the password masked and
            // values left unescaped, so it matches the real arguments in order but not character
            // for character.
            Logger.LogDebug("\"{11}\" \"{0}\" \"{1}\" \"{2}\" \"{3}\" \"{4}\" \"{5}\" \"{6}\" \"{7}\" \"{8}\" \"{9}\" \"{10}\" \"{12}\" \"{13}\" \"{14}\" \"{15}\" \"{16}\" \"{17}\" \"{18}\" true", Server, SQLServerName,
                                                                                            SQLInstance, SQLDatabase, Username,
                                                                                            "********", TimeZone.Id, startDateSeconds,
                                                                                            endDateSeconds, (int)DatabaseAuthentication,
                                                                                            PlaybackPath, UpdateType, Logger.GetDebugLogLevel(), CollectCopyDetails == PelvevelYesNo.Yes,
                                                                                            UsePelvevelHistoryDB == PelvevelYesNo.Yes, OlderPelvevelVersion == PelvevelYesNo.Yes, 
                                                                                            CollectPlans == PelvevelYesNo.Yes, CollectMediaType == PelvevelYesNoDefaultYes.Yes,
                                                                                            CollectOperationType == PelvevelYesNo.Yes);
            try
            {
                using (var process = System.Diagnostics.Process.Start(processStartInfo))
                {
                    // Blocks without a timeout until the helper exits; the capture is complete
                    // only after this point.
                    process.WaitForExit();
                    if (process.ExitCode != 0)
                    {
                        // Codes 100 to 103 map to specific logon, connection, permission or
                        // timeout failures; any other nonzero code means some query failed, with
                        // detail left in the helper's own log files.
                        switch (process.ExitCode)
                        {
                            case 100:
                                throw new ApplicationException("Logon failure: unknown user name or bad password");
                            case 101:
                                throw new ApplicationException("Failed to open connection to SQL engine");
                            case 102:
                                throw new ApplicationException("User does not have sufficient permission");
                            case 103:
                                throw new ApplicationException("The timeout period elapsed prior to completion of the operation or the server is not responding");
                            default:
                                Logger.LogDomError("ERROR: Some SQL queries Failed, see PelveVelSql*.log for details");
                                throw new ApplicationException("ERROR: Some SQL queries Failed, see PelveVelSql*.log for details");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogDomError("PelveVelSql.exe Failed: {0}", e.Message);
                // The bare throw rethrows the same exception with its stack trace, so callers
                // still get the ApplicationException text, or a process start failure, after it is
                // logged here.
                throw;
            }
        }

        /// <summary>
        /// Reads media inventory through PelveVelOccupancyDataCollector from either a fresh helper
        /// capture or every replayed file; the flag passed with each file is true only for the
        /// first, and the playback branch returns before the cleanup step.
        /// </summary>
        public void CollectMediaInventory()
        {
            Logger.LogDomInfo("PelveVel: Collecting media inventory data for {0}...", Server);

            if (DataSourceType == PelveVelConstants.DatabaseSouceType.RestApi)
            {
                GetPelveVelRESTApi().CollectMediaInventory();
                return;
            }
            else
            {
                var cvCollector = new PelveVelOccupancyDataCollector(this);
                string PlaybackPath = System.IO.Path.Combine(Repository.WorkingDir, "cvdb-mi-" + EndDate.ToString("yyyyMMdd-HHmmss") + ".db3");
                if (CaptureMode == Selrifen.Capture.Capture.Playback)
                {
                    if (!string.IsNullOrWhiteSpace(PlaybackPathByUser) && PlaybackPathByUser != "default")
                    {
                        PlaybackPath = PlaybackPathByUser.Trim();
                    }
                    var Files = System.IO.Directory.GetFiles(PlaybackPath);
                    var firstFile = true;

                    foreach (var PlaybackPathFile in Files)
                    {
                        // firstFile is cleared after the first call, so later replayed files are
                        // all passed false.
                        cvCollector.CollectMediaInvetory(PlaybackPathFile, firstFile);
                        firstFile = false;
                    }
                    return;
                }
                else
                {
                    VerifySQLUsernamePassword();
                    Logger.LogInfo("Launch PelvevelSQL.exe from PelveVel server...");
                    // The media inventory switch keeps the default window from StartDate to
                    // EndDate in seconds.
                    LaunchPelveVelSql(PlaybackPath, "-mi");
                    cvCollector.CollectMediaInvetory(PlaybackPath, true);
                }
            }
            FileUtils.DeleteExpiredCaptures(Repository.WorkingDir, "cvdb-mi-*.db3", NUM_DAYS_TO_KEEP);
        }

        /// <summary>
        /// This method has no REST branch, so it runs the helper or replays captures whatever
        /// DataSourceType says. The two lists are passed by reference to
        /// PelveVelMediaActivityDataCollector, so its constructor could replace these locals; they
        /// aren't read again in this method.
        /// </summary>
        public void CollectMediaActivity()
        {
            Logger.LogDomInfo("PelveVel: Collecting media activity data for {0}...", Server);

            var collectedMounts = new List<MediaMount>();
            var collectedErrors = new List<MediaError>();
            var cvCollector = new PelveVelMediaActivityDataCollector(this, ref collectedMounts, ref collectedErrors);

            var PlaybackPath = System.IO.Path.Combine(Repository.WorkingDir, "cvdb-mo-" + EndDate.ToString("yyyyMMdd-HHmmss") + ".db3");
            if (CaptureMode == Selrifen.Capture.Capture.Playback)
            {
                if (!string.IsNullOrWhiteSpace(PlaybackPathByUser) && PlaybackPathByUser != "default")
                {
                    PlaybackPath = PlaybackPathByUser.Trim();
                }
                var Files = System.IO.Directory.GetFiles(PlaybackPath);
                foreach (var PlaybackPathFile in Files)
                {
                    cvCollector.CollectMediaActivity(PlaybackPathFile);
                }
                // Returns before the capture cleanup, as the other media and policy playback
                // branches do.
                return;
            }
            else
            {
                VerifySQLUsernamePassword();
                Logger.LogInfo("Collecting media activity from PelveVel server...");
                LaunchPelveVelSql(PlaybackPath, "-mo");
                cvCollector.CollectMediaActivity(PlaybackPath);
            }
            FileUtils.DeleteExpiredCaptures(Repository.WorkingDir, "cvdb-mo-*.db3", NUM_DAYS_TO_KEEP);
        }

        /// <summary>
        /// Collects policies through the REST client or from a policy capture; the -p switch used
        /// on a live run makes the helper's window run from 0 to the current time, so StartDate and
        /// EndDate don't limit it.
        /// </summary>
        public void CollectPolicy()
        {
            Logger.LogDomInfo("PelveVel: Collecting policy data for " + Server);
            Logger.LogInfo("PelveVel: Entering CollectPolicy");

            if (DataSourceType == PelveVelConstants.DatabaseSouceType.RestApi)
            {
                GetPelveVelRESTApi().CollectPolicy();
                return;
            }
            else
            {
                string PlaybackPath = System.IO.Path.Combine(Repository.WorkingDir, "cvdb-p-" + EndDate.ToString("yyyyMMdd-HHmmss") + ".db3");
                if (CaptureMode == Selrifen.Capture.Capture.Playback)
                {
                    Logger.LogInfo("PelveVel: Executing in Playback mode...");
                    if (!string.IsNullOrWhiteSpace(PlaybackPathByUser) && PlaybackPathByUser != "default")
                    {
                        PlaybackPath = PlaybackPathByUser.Trim();
                    }
                    var Files = System.IO.Directory.GetFiles(PlaybackPath);

                    foreach (var PlaybackPathFile in Files)
                    {
                        // A new collector is built for each replayed file, so nothing held by one
                        // file's collector carries into the next.
                        var cvCollector = new PelveVelPolicyDataCollector(this, PlaybackPathFile);
                        cvCollector.CollectPolicy();
                    }
                    return;
                }
                else
                {
                    VerifySQLUsernamePassword();
                    Logger.LogInfo("Lauching PelvevelSql.exe...");
                    LaunchPelveVelSql(PlaybackPath, "-p");
                    var cvCollector = new PelveVelPolicyDataCollector(this, PlaybackPath);
                    cvCollector.CollectPolicy();
                }
            }
            Logger.LogInfo("Deleting Expired captures...");
            FileUtils.DeleteExpiredCaptures(Repository.WorkingDir, "cvdb-p-*.db3", NUM_DAYS_TO_KEEP);

        }

        /// <summary>
        /// Turns milliseconds since the Unix epoch into a UTC DateTime; 86400000 gives exactly one
        /// day after the epoch, and negative values give times before it.
        /// </summary>
        internal static DateTime ConvertEpochTime(long milliseconds)
        {
            var epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return epoch.AddMilliseconds(milliseconds);
        }

        /// <summary>
        /// ToUniversalTime treats Local and Unspecified values as local time and leaves UTC values
        /// unchanged. Convert.ToInt64 rounds the fractional seconds to the nearest whole number,
        /// with halves going to the even neighbour, so 89.5 seconds gives 90 and 90.5 also gives
        /// 90.
        /// </summary>
        internal static long ConvertToSecondsSinceEpoch(DateTime date)
        {
            var timespan = date.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToUniversalTime();
            return Convert.ToInt64(timespan.TotalSeconds);
        }
    }

}
