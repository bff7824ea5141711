/*
 * Serves as the host's plugin entry point: it turns the connection properties a user enters into a
 * collector and pushes what that collector returns into the repository. There are two collection
 * paths. ZertoDataCollector gathers backup jobs, and DisasterRecoveryCollector gathers replication
 * spans, alerts, events and states. Each collector is built either from server name, port and
 * credentials or from console URL, client ID and retry settings, chosen by DataSourceType.
 * CaptureMode picks one of three flows: Capture writes raw data to a fresh directory and stops,
 * Playback parses earlier captured data, and any other value collects live. Failures inside each
 * entry point's try block are rethrown as that entry point's host exception type, carrying only
 * the message.
 */
using Selrifen.ManagedAPI;
using Selrifen.Capture;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Zerto
{
    /// <summary>
    /// Registers the class with the host under a name and version, plus a revision descriptor XML
    /// string that is passed through unchanged.
    /// </summary>
    [Selrifen.ManagedAPI.Plugin("Zerto", "1.0.0", "Zerto", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public class Plugin : SelrifenPlugin, ITestConnection, IBackupCollector, IDisasterRecoveryDataCollector
    {
        /// <summary>
        /// Controls which connection settings apply. Properties below that name it as
        /// MasterPropertyId are shown only for the matching value, and every constructor choice in
        /// this class branches on it.
        /// </summary>
        [PluginProperty(
            Description = "Backup Data Source",
            Default = ZertoConstants.BackupDataSourceType.WindowsZVM)]
        public ZertoConstants.BackupDataSourceType DataSourceType { get; set; }

        [PluginProperty(Description = "Username")]
        public string UserName { get; set; }

        [PluginProperty(
            Description = "Password",
            IsPassword = true)]
        public string Password { get; set; }

        /// <summary>
        /// Required only for the console-URL data source, where CheckServerProperties rejects an
        /// empty value.
        /// </summary>
        [PluginProperty(
            Description = "Client ID",
            MasterPropertyId = "DataSourceType",
            VisibleIfEqualToValue = new object[] { ZertoConstants.BackupDataSourceType.LinuxZVM })]
        public string ClientId { get; set; }

        /// <summary>
        /// Must be an absolute, well-formed URI when the console-URL source is selected. For
        /// example, a bare host name without a scheme fails the check in CheckServerProperties.
        /// </summary>
        [PluginProperty(
            Description = "ZVM Appliance Management Console URL",
            MasterPropertyId = "DataSourceType",
            VisibleIfEqualToValue = new object[] { ZertoConstants.BackupDataSourceType.LinuxZVM })]
        public string ConsoleURL { get; set; }

        /// <summary>
        /// The text "default" is a sentinel: ZertoServerName treats it, or an empty value, as "use
        /// the host-supplied Server".
        /// </summary>
        [PluginProperty(
            Description = "Server name",
            Default = "default",
            IsHidden = true,
            MasterPropertyId = "DataSourceType",
            VisibleIfEqualToValue = new object[] { ZertoConstants.BackupDataSourceType.WindowsZVM })]
        public string ServerNameOverride { get; set; }

        /// <summary>
        /// Kept as a string so the host can store free text. CheckServerProperties only requires
        /// that it parses as an int, and only for the Windows source.
        /// </summary>
        [PluginProperty(
            Description = "Port",
            Default = "9669",
            IsHidden = true,
            MasterPropertyId = "DataSourceType",
            VisibleIfEqualToValue = new object[] { ZertoConstants.BackupDataSourceType.WindowsZVM })]
        public string Port { get; set; }
        
        /// <summary>
        /// Passed with RetryCount straight into the console-URL collector constructors, and used
        /// nowhere else in this class.
        /// </summary>
        [PluginProperty(
            Description = "Linux ZVM REST API retry time out (seconds)",
            Default = 330,
            IsHidden = true,
            MasterPropertyId = "DataSourceType",
            VisibleIfEqualToValue = new object[] { ZertoConstants.BackupDataSourceType.LinuxZVM })]
        public int RetryWaitTimeoutSeconds { get; set; }

        [PluginProperty(
            Description = "Linux ZVM REST API retry count",
            Default = 5,
            IsHidden = true,
            MasterPropertyId = "DataSourceType",
            VisibleIfEqualToValue = new object[] { ZertoConstants.BackupDataSourceType.LinuxZVM })]
        public int RetryCount { get; set; }

        /// <summary>
        /// Read by both collection entry points to choose capture, playback or live collection. It
        /// is also forwarded to the collectors themselves.
        /// </summary>
        [PluginProperty(
            Description = "Capture mode",
            Default = Selrifen.Capture.Capture.None,
            IsHidden = true)]
        public Selrifen.Capture.Capture CaptureMode { get; set; }

        /// <summary>
        /// The text "default" means "use the repository working directory". Any other value is
        /// trimmed and used as the playback location, and that comparison is case-sensitive.
        /// </summary>
        [PluginProperty(
            Description = "Playback path",
            Default = "default",
            IsHidden = true)]
        public string PlaybackPath { get; set; }

        [PluginProperty(
            Description = "ArchiveSelection",
            Default = ArchiveSelection.DefaultOff,
            IsHidden = true)]
        public ArchiveSelection ArchiveSelection { get; set; }

        [PluginProperty(
            Description = "ArchivePath",
            Default = "",
            DropDown = DropDown.Editable,
            IsHidden = true)]
        public string ArchivePath { get; set; }

        /// <summary>
        /// Resolves the server name used for connections and capture folder names. For example, an
        /// override of "DEFAULT" matches case-insensitively and yields Server, while "zvm01" is
        /// returned as is.
        /// </summary>
        public string ZertoServerName
        {
            get
            {
                if (string.IsNullOrEmpty(ServerNameOverride)
                    || string.Equals(ServerNameOverride, "default", StringComparison.InvariantCultureIgnoreCase))
                {
                    return Server;
                }
                else
                {
                    return ServerNameOverride;
                }
            }
        }

        /// <summary>
        /// Craeate path for capturing logs using capture mode and start and end times of collection period.
        /// </summary>
        /// <returns>Path for saving captured data</returns>
        private string GetCapturePath()
        {
            // Builds a name from the server name followed by the start and end of the collection
            // period, each split into a yyyyMMdd part and an HHmmss part, so reruns of the same
            // period produce the same base name.
            string baseName = string.Format(
                                    "{0}_{1:yyyyMMdd}_{1:HHmmss}_{2:yyyyMMdd}_{2:HHmmss}",
                                    ZertoServerName,
                                    StartDate,
                                    EndDate);

            string basePath = Path.Combine(((SelrifenDataContext)Repository).WorkingDir, baseName);
            int suffix = 0;
            string capturePath = basePath;

            // Guarantees a fresh directory: if basePath exists it tries basePath_1, then
            // basePath_2 and so on, stopping at the first name that does not exist.
            while (Directory.Exists(capturePath))
            {
                suffix++;
                capturePath = string.Format("{0}_{1}", basePath, suffix);
            }

            Directory.CreateDirectory(capturePath);
            return capturePath;
        }

        public void TestConnection()
        {
            try
            {
                // Property validation runs first, so bad input is reported before any collector is
                // constructed.
                CheckServerProperties();
                // Verify connection to Windows ZVM data source.
                if (DataSourceType == ZertoConstants.BackupDataSourceType.WindowsZVM)
                {
                    // Constructing the collector is the whole connection check here. Anything its
                    // constructor throws falls to the catch below and becomes a
                    // TestConnectionException.
                    ZertoDataCollector ZC = new ZertoDataCollector(
                        ZertoServerName,
                        UserName,
                        Password,
                        Port);
                }

                // Verify connection to Linux ZVM data source.
                if (this.DataSourceType == ZertoConstants.BackupDataSourceType.LinuxZVM)
                {
                    ZertoDataCollector ZC = new ZertoDataCollector(
                        this.ConsoleURL,
                        this.UserName,
                        this.Password,
                        this.ClientId,
                        this.RetryWaitTimeoutSeconds,
                        this.RetryCount);
                }

                Logger.LogDomInfo("Test connection successful");
            }
            catch (Exception e)
            {
                // CheckServerProperties throws CollectBackupException, but only its message
                // survives here, so the caller always sees the test-connection exception type.
                throw new TestConnectionException(e.Message);
            }
        }

        public void CollectBackupLog()
        {
            // The same build string is returned by GetBuildFromManagedPlugin, so both must be
            // changed together.
            Logger.LogDomInfo("Zerto: Managed Plugin build 26E34708");
            Logger.LogInfo("CollectBackupLog managed plugin entry point...");

            try
            {
                Dictionary<string, BackupJob> dict;

                ZertoDataCollector ZC = null;
                // Playback skips CheckServerProperties and uses the name-only constructor, so
                // captured data can be parsed without credentials.
                if (CaptureMode == Selrifen.Capture.Capture.Playback)
                {
                    // Link playback data and call CollectBackupData to parse the captured data.
                    string linkPath = ((SelrifenDataContext)Repository).WorkingDir;
                    if (PlaybackPath != "default")
                    {
                        linkPath = PlaybackPath.Trim();
                    }

                    ZC = new ZertoDataCollector(ZertoServerName);
                    dict = ZC.PlaybackCapture(linkPath);
                }
                else
                {
                    // Validate the server properties entered by the user.
                    CheckServerProperties();

                    // Initialize ZertoDataCollector using appropriate data source type.
                    if (DataSourceType == ZertoConstants.BackupDataSourceType.WindowsZVM)
                    {
                        // The collection window comes from the host's StartDate and EndDate. The
                        // console-URL branch below sets the same pair.
                        ZC = new ZertoDataCollector(
                            ZertoServerName,
                            UserName,
                            Password,
                            Port)
                        {
                            // Start and end times of collection period.
                            StartTimeLcd = base.StartDate,
                            EndTime = base.EndDate,
                        };
                    }
                    else
                    {
                        // Any DataSourceType other than the Windows value lands here, not only the
                        // Linux value.
                        ZC = new ZertoDataCollector(
                            ConsoleURL,
                            UserName,
                            Password,
                            ClientId,
                            RetryWaitTimeoutSeconds,
                            RetryCount)
                        {
                            StartTimeLcd = base.StartDate,
                            EndTime = base.EndDate,
                        };
                    }

                    // Capture mode stores the raw data and returns early, so nothing is submitted
                    // to the repository and no completion date moves on that run.
                    if (CaptureMode == Selrifen.Capture.Capture.Capture)
                    {
                        ZC.WriteCapture(GetCapturePath());
                        return;
                    }
                    // Collect data from  Zerto and get jobs dictionary.
                    dict = ZC.CollectBackupData(CaptureMode);
                }

                // set server version, if known
                if (!String.IsNullOrWhiteSpace(ZC.Version))
                {
                    Logger.LogDomInfo("Zerto: Server version is {0}", ZC.Version);
                    Repository.SetServerVersion(ZC.Version);
                }

                // Get list of clients from job list.
                var clients = ZC.GetClients();

                // Clients are inserted before the jobs, so the repository already has the clients
                // when the jobs referencing them are submitted.
                if (clients.Count > 0)
                {
                    // Submit clients to Repository.
                    Logger.LogInfo("Inserting clients to repository...");
                    Repository.Client.BulkInsert(clients);
                }

                Logger.LogInfo("Inserting (submitting) backup jobs to repository...");

                // Submit jobs to the repository.
                this.Repository.SubmitBackupJobs(dict.Values);

                // Check for jobs before setting the latest completion date.
                if (dict.Count > 0)
                {
                    // Get latest completion date from parsed job dates.
                    DateTime latestCompletionDate = ZC.GetLatestCompletionDate();

                    // Submit to repository.
                    Repository.SetLatestCompletionDate(
                        latestCompletionDate,
                        updateType: null);
                }
            }
            catch (Exception e)
            {
                Logger.LogDomError(e.Message);
                throw new CollectBackupException(e.Message);
            }
        }
        private void LogDomDate(DateTime? dateToLog, string dateName)
        {
            // The "K" specifier gives "Z" for UTC values, an offset such as +02:00 for local
            // values and nothing for unspecified ones. Replacing "Z" turns a UTC value's ending
            // into " UTC", and null logs as "None".
            var dateStr = dateToLog != null ? ((DateTime)dateToLog).ToString("yyyy-MM-ddTHH:mm:ssK").Replace("Z", " UTC") : "None";
            Logger.LogDomInfo($"Zerto: {dateName}: {dateStr}");
        }
        public void CollectDisasterRecoveryData()
        {
            Logger.LogDomInfo("Zerto: Managed Plugin build 26E34708");
            Logger.LogInfo("CollectDisasterRecoveryData managed plugin entry point...");
            try
            {
                CheckServerProperties();
                // Starts from empty dates so collection can still proceed when the lookup below
                // fails. That failure is only logged, and the empty dates flow into
                // LastServerDates.
                Repository.DrDates lastDates = new Repository.DrDates();
                try
                {
                    lastDates = Repository.GetLastDisasterRecoveryServerDates();
                }
                catch (Exception e)
                {
                    Logger.LogDomInfo("Zerto: Failed to read previous dates " + e.Message);
                }
                LogDomDate(lastDates.DateDrLcdReplicationSpans, "LCD Rep Spans");
                LogDomDate(lastDates.DateDrLatestAlertDate, "Oldest Active Alert");
                LogDomDate(lastDates.DateDrLatestEventDate, "Latest Event Date");
                LogDomDate(lastDates.DateDrLastStateSnapshot, "Last State Snapshot");

                DisasterRecoveryCollector DRC;

                CheckServerProperties();
                if (DataSourceType == ZertoConstants.BackupDataSourceType.WindowsZVM)
                {
                    // LastServerDates lets the collector resume from what the repository already
                    // holds, while StartTime and EndTime bound the window.
                    DRC = new DisasterRecoveryCollector(
                        ZertoServerName,
                        UserName,
                        Password,
                        Port)
                    {
                        LastServerDates = lastDates,
                        StartTime = base.StartDate,
                        EndTime = base.EndDate
                    };
                }
                else
                {
                    DRC = new DisasterRecoveryCollector(
                        ConsoleURL,
                        UserName,
                        Password,
                        ClientId,
                        RetryWaitTimeoutSeconds,
                        RetryCount)
                    {
                        LastServerDates = lastDates,
                        StartTime = base.StartDate,
                        EndTime = base.EndDate
                    };
                }

                // As in backup collection, capture mode writes to a fresh directory from
                // GetCapturePath and returns before anything is submitted.
                if (CaptureMode == Selrifen.Capture.Capture.Capture)
                {
                    DRC.CaptureDisasterRecoveryData(CaptureMode, GetCapturePath());
                    return;
                }

                // Playback and live collection share the next call. linkPath is the working
                // directory unless a non-"default" PlaybackPath overrides it in playback mode.
                // Unlike the backup path, validation above still ran, so credentials must be set
                // even for playback.
                string linkPath = ((SelrifenDataContext)this.Repository).WorkingDir;
                if (CaptureMode == Selrifen.Capture.Capture.Playback)
                {
                    if (PlaybackPath != "default")
                    {
                        linkPath = PlaybackPath.Trim();
                    }
                }

                DRC.CollectDisasterRecoveryData(CaptureMode, linkPath);

                // Each collected set is logged with its count, then submitted in this order:
                // spans, alerts, events, states, then state data.
                var sp = DRC.ReplicationSpans;
                Logger.LogInfo($"Zerto: Inserting {sp.Count()} replication spans to SQLite repository...");
                Repository.SubmitReplicationSpans(sp);

                var al = DRC.Alerts;
                Logger.LogInfo($"Zerto: Inserting {al.Count()} alerts to SQLite repository...");
                Repository.SubmitAlerts(al);

                var ev = DRC.Events;
                Logger.LogInfo($"Zerto: Inserting {ev.Count()} events to SQLite repository...");
                Repository.SubmitEvents(ev);

                var st = DRC.States;
                var stData = DRC.StateData;
                Logger.LogInfo($"Zerto: Inserting {st.Count()} states to SQLite repository...");
                Repository.SubmitStates(st);
                Logger.LogInfo($"Zerto: Inserting {stData.Count()} stateData entries to SQLite repository...");
                Repository.SubmitStateData(stData);

                // set server version, if known
                if (!String.IsNullOrWhiteSpace(DRC.Version))
                {
                    Logger.LogDomInfo("Zerto: Server version is " + DRC.Version);
                    Repository.SetServerVersion(DRC.Version);
                }

                // Get list of clients from job list.
                var clients = DRC.GetClients();

                // An empty client list skips the bulk insert entirely.
                if (clients.Count > 0)
                {
                    // Submit clients to Repository.
                    Logger.LogInfo("Inserting clients to repository...");
                    Repository.Client.BulkInsert(clients);
                }
            }
            catch (Exception e)
            {
                Logger.LogDomError(e.Message);
                throw new CollectDisasterRecoveryException(e.Message);
            }
        }

        /// <summary>
        /// Must match the build string logged at both collection entry points.
        /// </summary>
        public string GetBuildFromManagedPlugin()
        {
            return "26E34708";
        }

        /// <summary>
        /// Checks input from the user about the Zerto server
        /// </summary>
        private void CheckServerProperties()
        {
            // Every failure raises CollectBackupException, whichever entry point called this.
            // TestConnection and CollectDisasterRecoveryData rewrap it with its message into their
            // own exception types.
            if (string.IsNullOrEmpty(UserName))
            {
                throw new CollectBackupException("'Username' server property is empty");
            }
            if (string.IsNullOrEmpty(Password))
            {
                throw new CollectBackupException("'Password' server property is empty");
            }

            int portNumber;
            // Only parseability is checked, so text such as "abc" fails while any integer text
            // passes. The console-URL source never reads Port.
            if (DataSourceType == ZertoConstants.BackupDataSourceType.WindowsZVM && !int.TryParse(Port, out portNumber))
            {
                throw new CollectBackupException("'Port' server property is not a number");
            }

            if (DataSourceType == ZertoConstants.BackupDataSourceType.LinuxZVM)
            {
                if (string.IsNullOrEmpty(ClientId))
                {
                    throw new CollectBackupException("'ClinetID' server property is empty when Linux ZVM is selected as Backup Data Source");
                }

                // Requires an absolute URI. A relative path or a host name with no scheme makes
                // IsWellFormedUriString return false.
                if (!Uri.IsWellFormedUriString(this.ConsoleURL, UriKind.Absolute))
                {
                    throw new CollectBackupException("'ZVM Appliance Management Console URL' is invalid when Linux ZVM is selected as Backup Data Source");
                }
            }
        }
    }
}
