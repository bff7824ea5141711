/*
 * Connects an MSSQL instance to the host's collection framework through three entry points:
 * CollectBackupLog, CollectPolicy and TestConnection. Each entry point first builds
 * SqlTransportParameters from the plugin properties. It then runs its database work inside an
 * Impersonation callback that writes results into local variables, and only afterwards pushes them
 * to Repository. In Playback mode the credential check and impersonation setup are skipped and
 * only the parameters are built, while MSSQLDataCollector always receives the capture mode and
 * Repository.WorkingDir. SQLParameters is shared state read inside every callback, so it must be
 * built before the callback runs.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System;
using System.ComponentModel;
using MSSQLNative.DTO;
using Logger = Selrifen.ManagedAPI.Logger;

namespace MSSQLNative
{
    [Plugin("MSSQL", "13.0", "MSSQL", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public class MSSQLPlugin : SelrifenPlugin, ITestConnection, IBackupCollector, IPolicyCollector
    {
        [PluginProperty(Description = "SQL Server Name", Default = "", DropDown = DropDown.Editable)]
        public string SQLServerName { get; set; }

        [PluginProperty(Description = "SQL Instance", Default = "", DropDown = DropDown.Editable)]
        public string SQLInstance { get; set; }

        [PluginProperty(Description = "Database Authentication", Default = Authentication.SQL)]
        public Authentication DatabaseAuthentication { get; set; }

        [PluginProperty(Description = "User Name", Default = "", DropDown = DropDown.Editable)]
        public string Username { get; set; }

        [PluginProperty(Description = "Password", IsPassword = true, DropDown = DropDown.Editable)]
        public string Password { get; set; }

        /// <summary>
        /// Hidden from the user; Capture records the SQL results to a capture and Playback replays
        /// them without contacting the server.
        /// </summary>
        [PluginProperty(Description = "Capture mode", Default = default(Selrifen.Capture.Capture), IsHidden = true)]
        public Selrifen.Capture.Capture CaptureMode { get; set; }

        /// <summary>
        /// A hidden switch forwarded unchanged to every MSSQLDataCollector this class creates.
        /// </summary>
        [PluginProperty(Description = "Combine targets into one job", Default = MSSQLConstants.CombineTargetsIntoOneJobEnum.No, IsHidden = true)]
        public MSSQLConstants.CombineTargetsIntoOneJobEnum CombineTargetsIntoOneJob { get; set; }

        /// <summary>
        /// The database the transport parameters name; the constructor sets it to msdb, where the
        /// history tables read by the queries live.
        /// </summary>
        public string SQLDatabase { get; set; }
        /// <summary>
        /// Rebuilt by InitializeSqlParameters at the start of each entry point and read inside the
        /// impersonation callbacks.
        /// </summary>
        SqlTransportParameters SQLParameters { get; set; }

        /// <summary>
        /// Under Windows authentication both of these are null, so the transport gets no SQL
        /// credentials, while the raw Username and Password still go to Impersonation.
        /// </summary>
        private string SQLUserName => DatabaseAuthentication == Authentication.Windows ? null : Username;
        private string SQLPassword => DatabaseAuthentication == Authentication.Windows ? null : Password;
        private string CapturePathActual => Repository.WorkingDir;

        public MSSQLPlugin() : base()
        {
            SQLDatabase = "msdb";
        }

        /// <summary>
        /// Collects the server version, backup jobs and clients inside one impersonated callback,
        /// then submits them; the setup steps differ only by CaptureMode.
        /// </summary>
        public void CollectBackupLog()
        {
            // Playback skips the credential check and impersonation setup and only builds
            // SQLParameters.
            if (CaptureMode != Selrifen.Capture.Capture.Playback)
            {
                Initialize();

                if (CaptureMode == Selrifen.Capture.Capture.Capture)
                {
                    // This now checks for impersonation priveleges, and sets a boolean in ImpersonationUtils.
                    // We execute an impersonation if that boolean is set to True.
                    ImpersonationUtils.InitializeDefault();
                }
            }
            else
            {
                InitializeSqlParameters();
            }

            Logger.LogDomInfo("MSSQL: Collecting backup data for {0}...", Server);

            // With these empty defaults, the submit step gets an empty job map, an empty client
            // list and a blank version if the callback leaves them unassigned.
            Dictionary<string, BackupJob> backupjobs = new Dictionary<string, BackupJob>();
            List<Client> backupClients = new List<Client>();
            string serverVersion = String.Empty;

            // The third argument is true only for Windows authentication. Results leave the
            // callback through the captured locals above, which are read after this statement.
            Impersonation Impersonation = new Impersonation(Username, Password, (DatabaseAuthentication == Authentication.Windows) ? true : false, () =>
            {
                var dataCollector = new MSSQLDataCollector(SQLParameters, CaptureMode, CapturePathActual, CombineTargetsIntoOneJob);

                switch (CaptureMode)
                {
                    case Selrifen.Capture.Capture.Capture:
                        Logger.LogDomInfo("Plugin is running in 'capture' mode");
                        break;
                    case Selrifen.Capture.Capture.Playback:
                        Logger.LogDomInfo("Plugin is running in 'playback' mode");
                        break;
                }

                Logger.LogInfo("Collecting Server Version.");
                // Fetched first because CollectBackupJobs takes it as an argument.
                serverVersion = dataCollector.CollectServerVersion();

                Logger.LogInfo("Collecting Backup Data from MSSQL server.");
                backupjobs = dataCollector.CollectBackupJobs(StartDate, EndDate, TimeZone, serverVersion);

                Logger.LogInfo("Collecting Backup Clients from MSSQL server.");
                backupClients = dataCollector.CollectBackupClients();

                // Outside Playback, the collector's connection is closed before the callback ends.
                if (CaptureMode != Selrifen.Capture.Capture.Playback)
                {
                    dataCollector.CloseConnection();
                }
            });

            SubmitCollectBackupToRepository(serverVersion, backupjobs, backupClients);
        }

        /// <summary>
        /// Runs in a fixed order: server version, clients, levels, jobs, then the latest completion
        /// date.
        /// </summary>
        private void SubmitCollectBackupToRepository(
            string serverVersion,
            Dictionary<string, BackupJob> backupjobs,
            List<Client> backupClients)
        {
            // A null, empty or whitespace version is not sent to Repository.
            if (!String.IsNullOrWhiteSpace(serverVersion))
                Repository.SetServerVersion(serverVersion);

            // Keeps only clients named by at least one job: with clients A, B and C and jobs only
            // for A and C, A and C remain. Comparing to true turns a null job map into no match,
            // so every client is dropped.
            backupClients = backupClients.Where(x => backupjobs?.Any(job => job.Value.ClientName == x.ClientName) == true).ToList();

            if (backupClients?.Count > 0)
            {
                Logger.LogInfo("Inserting clients to repository...");
                Repository.Client.BulkInsert(backupClients);
            }

            Logger.LogInfo("Inserting levels to repository...");
            // Every level name in the collector's map is inserted on every run, whether or not any
            // job uses it.
            Repository.Level.BulkInsert(MSSQLDataCollector.BackupLevelNameMap.Values);

            int backupCount = backupjobs.Count;
            Logger.LogInfo("MSSQL: Backup count = {0}", backupCount);

            Logger.LogInfo("Inserting backup jobs to repository...");
            // Called even when the map is empty.
            Repository.SubmitBackupJobs(backupjobs.Values);

            // The computed latest completion date for the StartDate..EndDate window is set only
            // when at least one job was submitted.
            if (backupCount > 0)
            {
                Logger.LogInfo("Setting LCD...");
                Repository.SetComputedLatestCompletionDate(StartDate, EndDate, null);
            }
        }

        /// <summary>
        /// Uses the same setup and impersonation pattern as CollectBackupLog, but gathers only the
        /// server version and the inventory clients.
        /// </summary>
        public void CollectPolicy()
        {
            if (CaptureMode != Selrifen.Capture.Capture.Playback)
            {
                Initialize();

                if (CaptureMode == Selrifen.Capture.Capture.Capture)
                {
                    // This now checks for impersonation priveleges, and sets a boolean in ImpersonationUtils.
                    // We execute an impersonation if that boolean is set to True.
                    ImpersonationUtils.InitializeDefault();
                }
            }
            else
            {
                InitializeSqlParameters();
            }

            string serverVersion = String.Empty;
            List<CmdbClient> cmdbClients = new List<CmdbClient>();

            Logger.LogDomInfo("MSSQL: Collecting backup data for {0}...", Server);

            Impersonation Impersonation = new Impersonation(Username, Password, (DatabaseAuthentication == Authentication.Windows) ? true : false, () =>
            {
                var dataCollector = new MSSQLDataCollector(SQLParameters, CaptureMode, CapturePathActual, CombineTargetsIntoOneJob);
                switch (CaptureMode)
                {
                    case Selrifen.Capture.Capture.Capture:
                        Logger.LogDomInfo("Plugin is running in 'capture' mode");
                        break;
                    case Selrifen.Capture.Capture.Playback:
                        Logger.LogDomInfo("Plugin is running in 'playback' mode");
                        break;
                }

                Logger.LogInfo("Collecting Server Version.");
                serverVersion = dataCollector.CollectServerVersion();

                Logger.LogInfo("Collecting CMDB (Inventory) Clients from MSSQL server.");
                cmdbClients = dataCollector.CollectInventoryClients();

                if (CaptureMode != Selrifen.Capture.Capture.Playback)
                {
                    dataCollector.CloseConnection();
                }
            });

            if (!String.IsNullOrWhiteSpace(serverVersion))
            {
                Repository.SetServerVersion(serverVersion);
            }

            // CmdbClient insertion is skipped when nothing was collected.
            if (cmdbClients?.Count > 0)
            {
                Logger.LogInfo("Inserting cmdb clients to repository...");
                Repository.CmdbClient.BulkInsert(cmdbClients);
            }
        }

        /// <summary>
        /// Always runs Initialize, even in Playback, so an SQL-authentication setup with no user
        /// name throws before any connection attempt.
        /// </summary>
        public void TestConnection()
        {
            Initialize();
            Logger.LogDomInfo("MSSQL: Testing connection to {0}...", Server);

            Impersonation Impersonation = new Impersonation(Username, Password, (DatabaseAuthentication == Authentication.Windows) ? true : false, () =>
            {
                Logger.LogInfo("MSSQL: Starting testing connection...");
                // Opens a connection with the test timeout; the finished message is logged only if
                // this call returns without throwing.
                SqlTransport.InitConnection(SQLParameters, MSSQLConstants.TestConnectionTimeoutInSeconds);
                Logger.LogInfo("MSSQL: Finished testing connection, connected.");
            });
        }

        /// <summary>
        /// The same build identifier that Initialize writes to the log.
        /// </summary>
        public string GetBuildFromManagedPlugin()
        {
            return "26E34708";
        }

        /// <summary>
        /// Validation runs before the parameters are built, so an empty SQL user name stops the run
        /// before SQLParameters is replaced.
        /// </summary>
        void Initialize()
        {
            Logger.LogDomInfo("MSSQL: Managed Plugin Build 26E34708");
            CheckSqlUserNameAndPassword();
            InitializeSqlParameters();
        }

        /// <summary>
        /// SQLServerName falls back to Server when it is null or empty: with SQLServerName empty
        /// and Server set to host1, both host arguments are host1.
        /// </summary>
        void InitializeSqlParameters()
        {
            string sqlServerName = (string.IsNullOrEmpty(SQLServerName)) ? Server : SQLServerName;
            SQLParameters = new SqlTransportParameters(
                Server,
                sqlServerName,
                SQLInstance,
                SQLDatabase,
                SQLUserName,
                SQLPassword,
                DatabaseAuthentication);
        }

        /// <summary>
        /// Windows authentication returns at once. Under SQL authentication an empty user name
        /// throws, while an empty password only logs a warning and the run continues.
        /// </summary>
        void CheckSqlUserNameAndPassword()
        {
            /// https://www.codeproject.com/Articles/36189/How-to-impersonate-a-Windows-user-from-an-ASP-NET
            /// Impersonation does not work when you':\
            /// i) try to start/stop services,
            /// ii) access SQL Server using Windows authentication,
            /// iii) perform a task that Microsoft design has excluded impersonation from taking place
            if (DatabaseAuthentication == Authentication.Windows)
            {
                Logger.LogInfo("MSSQL: Using Windows authentication");
                return;
            }

            Logger.LogInfo("MSSQL: Using SQL authentication");

            if (string.IsNullOrEmpty(SQLUserName))
            {
                throw new Exception("MSSQL: User name is empty!");
            }

            if (string.IsNullOrEmpty(SQLPassword))
            {
                Logger.LogDomWarn("MSSQL: Password is empty!");
            }
        }
    }
}
