/*
 * Connects to a vRanger SQL database and log share, and loads that server's backup jobs, clients,
 * VMs and levels into the plugin repository. The host fills in the PluginProperty settings.
 * TestConnection and CollectBackupLog both run Initialize first: it opens the SQL connection under
 * Impersonation, then probes the log share, and the probe sets CollectEventLogEntry.
 * CollectBackupLog then reads the server version and has BackupDataCollector fetch jobs between
 * StartDate and EndDate. The collector's clients, VMs and the static level map are inserted before
 * the jobs are submitted, and the latest completion date is set last.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Linq;
using Selrifen.ManagedAPI;
using vRanger.vRangerWCF;
using vRanger.vRangerTransport;
using vRanger.vRangerFetch;

namespace vRangerEntry
{
    /// <summary>
    /// The revision descriptor gives 55 as both minimum and maximum, so this plugin declares
    /// support for that single revision only.
    /// </summary>
    [PluginAttribute(
    "vRanger",
    "6.x",
    "Quest",
    ""
    + "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor>"
    + "<MinSupportedRevision>55</MinSupportedRevision>"
    + "<MaxSupportedRevision>55</MaxSupportedRevision>"
    + "<EnumRevision>55</EnumRevision>"
    + "</RevisionDescriptor>")]

    /// <summary>
    /// vRanger backup data collector.
    /// </summary>
    public class vRangerPlugin : SelrifenPlugin, ITestConnection, IBackupCollector
    {
        /// <summary>
        /// SQLServerName, SQLInstance and SQLDatabase are passed unchanged into
        /// SqlTransportParameters, next to the inherited Server value.
        /// </summary>
        [PluginProperty(
        Description = "SQL Server Name",
        Default = "default",
        DropDown = DropDown.Editable)]
        public String SQLServerName { get; set; }

        [PluginProperty(
        Description = "SQL Instance",
        Default = "vrangerpro",
        DropDown = DropDown.Editable)]
        public String SQLInstance { get; set; }

        [PluginProperty(
        Description = "SQL Database",
        Default = "vRangerPro",
        DropDown = DropDown.Editable)]
        public String SQLDatabase { get; set; }

        [PluginProperty(Description = "Database Authentication", Default = Authentication.SQL)]
        public Authentication DatabaseAuthentication { get; set; }

        /// <summary>
        /// These are declared with new, so they hide the inherited Username and Password, and every
        /// read in this class gets these versions.
        /// </summary>
        [PluginProperty(
        Description = "User Name",
        Default = "vRangerProUser",
        DropDown = DropDown.Editable)]
        new public String Username { get; set; }

        [PluginProperty( Description = "Password", IsPassword = true, DropDown = DropDown.Editable)]
        new public String Password { get; set; }

        /// <summary>
        /// The default is a path relative to the administrative share, and LogShare puts the server
        /// name in front of it.
        /// </summary>
        [PluginProperty(Description = "Log File Path", Default = "c$\\Program Files (x86)\\Quest Software\\vRanger\\Service\\Logs\\User")]
        public String LogPath { get; set; }
        
        [PluginProperty(Description = "Log File Share User Name", DropDown = DropDown.Editable)]
        public String LogFileShareUsername { get; set; }

        [PluginProperty(Description = "Log File Share Password", IsPassword = true, DropDown = DropDown.Editable)]
        public String LogFileSharePassword { get; set; }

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
        public String ArchivePath { get; set; }

        /// <summary>
        /// Returns null when LogPath is empty, and returns a path that is already UNC unchanged;
        /// otherwise LogPath "c$\Logs" with Server "srv1" gives "\\srv1\c$\Logs".
        /// </summary>
        public String LogShare
        {
            get
            {
                if (string.IsNullOrEmpty(LogPath)) return null;
                if (LogPath.StartsWith(@"\\")) return LogPath;
                return string.Format(@"\\{0}\{1}", this.Server, this.LogPath);
            }
        }

        /// <summary>
        /// Set only by InitializeFileShareConnection: true after a successful share connection,
        /// false when no share is configured or connecting fails.
        /// </summary>
        public bool CollectEventLogEntry { get; set; }

        /// <summary>
        /// Test provided connection parameters.
        /// </summary>
        public void TestConnection()
        {
            // A share failure is caught and logged inside InitializeFileShareConnection, so only
            // the SQL step can make this test throw.
            Initialize();
        }

        public string GetBuildFromManagedPlugin()
        {
            // A fixed build tag, written to the log at the start of every Initialize.
            return "26E34708";
        }

        private void Initialize()
        {
            Logger.LogDomInfo("vRanger: Plugin build {0}", GetBuildFromManagedPlugin());
            // The SQL step runs first, so if it throws, the share probe is never attempted.
            InitializeSQLConnection();
            InitializeFileShareConnection();
        }

        private void InitializeSQLConnection()
        {
            Logger.LogDomInfo("vRanger: Initializing SQL connection to {0}...", this.Server);
            SqlTransportParameters parameters = CreateSQLTransportParameters();
            // The Windows flag is true only for Windows authentication; in that mode the SQL
            // parameters hold no credentials and Username and Password go only to Impersonation.
            new Impersonation(Username, Password, (DatabaseAuthentication == Authentication.Windows), () => SqlTransport.InitConnection(parameters));
        }

        private void InitializeFileShareConnection()
        {
            Logger.LogDomInfo("vRanger: Testing file share connection to {0}...", this.Server);

            try
            {
                if (LogShare == null)
                {
                    Logger.LogDomInfo("vRanger: 'LogFile Share' property is not configured for the server." +
                        "Job events won't be extracted from the job event logs.");
                    CollectEventLogEntry = false;
                    return;
                }
                // The using block disposes the connection straight away, so this only checks that
                // the share can be reached with the share credentials.
                using (new NetworkConnection(LogShare, new System.Net.NetworkCredential(LogFileShareUsername, LogFileSharePassword)))
                {
                    Logger.LogDomInfo("vRanger: Successfully connected to " + LogShare);
                    CollectEventLogEntry = true;
                }
            }
            catch (Exception ex)
            {
                // Catches any exception from the connection attempt, and logs only its type name
                // and message.
                Logger.LogDomError(
                    "vRanger: Failed to create server file share connection to {0},  error: {1}:\n {2}\n",
                    LogShare, ex.GetType().Name, ex.Message);
                Logger.LogDomInfo("vRanger: Job events won't be extracted from the job event logs.");
                CollectEventLogEntry = false;
            }
        }

        private SqlTransportParameters CreateSQLTransportParameters()
        {
            // Credentials go into the SQL parameters only for SQL authentication; Windows
            // authentication passes null for both.
            string sqlName = (DatabaseAuthentication == Authentication.SQL) ? this.Username : null;
            string sqlPwd = (DatabaseAuthentication == Authentication.SQL) ? this.Password : null;

            if (DatabaseAuthentication == Authentication.SQL)
            {
                Logger.LogInfo("vRanger: Using SQL authentication");

                // With SQL authentication an empty user name stops the run with an exception,
                // while an empty password only logs a warning.
                if (sqlName.Length == 0)
                {
                    throw new Exception("vRanger: User name is empty!");
                }

                if (sqlPwd.Length == 0)
                {
                    Logger.LogDomWarn("WARNING: Password is empty!");
                }
            }
            else
            {
                Logger.LogInfo("vRanger: Using Windows authentication");
            }

            return new SqlTransportParameters(
                    this.Server
                    , SQLServerName
                    , SQLInstance
                    , SQLDatabase
                    , sqlName
                    , sqlPwd
                    , DatabaseAuthentication);
        }
        public void CollectBackupLog()
        {
            // Initialize runs again here, so CollectEventLogEntry reflects a fresh share probe
            // before every collection.
            Initialize();

            Logger.LogDomInfo("vRanger: Collecting backup data for {0}...", this.Server);
            // The collector receives this plugin instance along with Server, LogPath and TimeZone.
            BackupDataCollector collector = new BackupDataCollector(Server, LogPath, TimeZone, this);
            SqlTransportParameters parameters = CreateSQLTransportParameters();

            Dictionary<String, Selrifen.ManagedAPI.BackupJob> backupjobs = null;
            Logger.LogInfo("Impersonating (if needed)...");
            // The lambda is the only place backupjobs is assigned, and it runs the version query
            // and the job collection under one impersonation.
            new Impersonation(Username, Password, (DatabaseAuthentication == Authentication.Windows),
                () =>
                {
                    System.Data.SqlClient.SqlCommand command = new SqlTransport(parameters).GetDatabaseConnection().CreateCommand();
                    command.CommandText = string.Format(
                             "SELECT TOP 1 "
                             + "CAST(Value AS varchar(64)) AS Version "
                             + "FROM ConfigurationOption WITH(NOLOCK) "
                             + "WHERE Name = 'LastUpgradedVersion'"
                       );

                    Logger.LogInfo("\nvRanger: Fetching version...\n");
                    Logger.LogInfo(command.CommandText + "\n");
                    System.Data.SqlClient.SqlDataReader sqlReader = command.ExecuteReader();

                    Logger.LogInfo("Reading version...");
                    // The query asks for TOP 1 and the loop breaks after the first row; if there
                    // is no row, the server version is simply not set.
                    while (sqlReader.Read())
                    {
                        String version = sqlReader[sqlReader.GetOrdinal("Version")].ToString();
                        Logger.LogDomInfo("vRanger: Server version is {0}", version);
                        Repository.SetServerVersion(version);
                        break;
                    }
                    // The reader is closed before the collector starts its own queries.
                    sqlReader.Close();
                    Logger.LogInfo("Collecting backup data from vRanger server...");
                    backupjobs = collector.CollectBackupDataSql(parameters, StartDate, EndDate, TimeZone);
                }
            );

            // A null result means the lambda never assigned the dictionary; an empty dictionary
            // passes this check.
            if (backupjobs == null)
                throw new Exception("vRanger: Failed to impersonate user, no jobs collected.");

            // Clients and VMs are bulk inserted only when the collector found at least one of
            // each.
            int clients = collector.GetClients().Count;
            Logger.LogInfo("vRanger: Client count = {0}", clients);
            if (clients > 0)
            {
                Logger.LogInfo("Inserting clients to repository...");
                Repository.Client.BulkInsert(collector.GetClients());
            }

            int vms = collector.GetVMachines().Count;
            Logger.LogInfo("vRanger: VMachine count = {0}", vms);
            if (vms > 0)
            {
                Logger.LogInfo("Inserting VMachines to repository...");
                Repository.VMachine.BulkInsert(collector.GetVMachines());
            }

            Logger.LogInfo("Inserting levels to repository...");
            // Levels are always inserted from the static BackupDataCollector map, whatever jobs
            // were found.
            Repository.Level.BulkInsert(BackupDataCollector.BackupLevelNameMap.Values);

            int backups = backupjobs.Count;
            Logger.LogInfo("vRanger: Backup count = {0}", backups);
            Logger.LogInfo("Inserting (submitting) backup jobs to repository...");
            // Jobs are submitted even when the dictionary is empty; only the completion date below
            // depends on a nonzero count.
            Repository.SubmitBackupJobs(backupjobs.Values);

            if (backups > 0)
            {
                Logger.LogInfo("vRanger: Setting Latest Completion Date to {0}",
                    collector.GetLatestCompletionDate());
                Repository.SetLatestCompletionDate(collector.GetLatestCompletionDate());
            }
        }
    }
}
