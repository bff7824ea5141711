/*
 * Plugin entry point that the host framework configures through the attributed properties and then
 * calls to test the connection, collect backup jobs, or collect the company policy list. Each
 * entry point except playback first runs Initialize, which checks the credentials and builds
 * SQLParameters, so Initialize must run before a collector uses those parameters. Live collection
 * runs inside an Impersonation block. Capture mode also records what the queries return, and
 * playback mode skips the database and replays those recordings from the repository's working
 * directory. Collected clients, levels, jobs and policies are bulk-inserted into Repository after
 * the collector returns.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VeeamSPC
{
    [Plugin("VeeamSPC", "4.0", "Veeam Service Provider Console", @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public class Plugin : SelrifenPlugin, ITestConnection, IBackupCollector, IPolicyCollector
    {
        /// <summary>
        /// Set only by Initialize. Playback never calls Initialize, so collectors then receive
        /// whatever value this field already holds.
        /// </summary>
        private SqlTransportParameters SQLParameters;
        /// <summary>
        /// The same timeout is used by TestConnection here and by PolicyDataCollector when it opens
        /// its connection.
        /// </summary>
        public static int DefaultConnectionTimeoutInSeconds { get; private set; } = 30;

        #region Plugin Configuration Options
        [PluginProperty(Description = "SQL Server Name", Default = "default", DropDown = DropDown.Editable)]
        public string SQLServerName { get; set; }

        [PluginProperty(Description = "SQL Instance", Default = "veeamsql2016", DropDown = DropDown.Editable)]
        public string SQLInstance { get; set; }

        [PluginProperty(Description = "SQL Database", Default = "VSPC", DropDown = DropDown.Editable)]
        public string SQLDatabase { get; set; }

        [PluginProperty(Description = "Database Authentication", Default = Authentication.SQL)]
        public Authentication DatabaseAuthentication { get; set; }

        [PluginProperty(Description = "User Name", Default = "", DropDown = DropDown.Editable)]
        public string Username { get; set; }

        [PluginProperty(Description = "Password", IsPassword = true, DropDown = DropDown.Editable)]
        public string Password { get; set; }

        /// <summary>
        /// Passed unchanged to BackupDataCollector. Policy collection does not read it.
        /// </summary>
        [PluginProperty(Description = "Tenants", IsButterFly = true, DropDown = DropDown.Editable)]
        public string Companies { get; set; }

        [PluginProperty(Description = "ArchiveSelection", Default = ArchiveSelection.DefaultOff, IsHidden = true)]
        public ArchiveSelection ArchiveSelection { get; set; }

        [PluginProperty(Description = "ArchivePath", Default = "", DropDown = DropDown.Editable, IsHidden = true)]
        public string ArchivePath { get; set; }

        /// <summary>
        /// The new modifier hides the base member, so every mode check in this class reads this
        /// property. The mode chooses between a live query, a live query that is also recorded, and
        /// a replay of a recording.
        /// </summary>
        [PluginProperty(Description = "Capture mode", Default = Selrifen.Capture.Capture.None, IsHidden = true)]
        public new Selrifen.Capture.Capture CaptureMode { get; set; }
        #endregion

        /// <summary>
        /// Succeeds when InitConnection returns without throwing. Any failure propagates to the
        /// caller as an exception.
        /// </summary>
        public void TestConnection()
        {
            Initialize();

            Logger.LogDomInfo("VeeamSPC: Testing connection to {0}...", Server);
            // The boolean is true only for Windows authentication. With SQL authentication the
            // same user name and password also travel inside SQLParameters.
            new Impersonation(Username, Password, DatabaseAuthentication == Authentication.Windows, () =>
            {
                Logger.LogInfo("VeeamSPC: Starting testing connection...");
                SqlTransport.InitConnection(SQLParameters, DefaultConnectionTimeoutInSeconds);
                Logger.LogInfo("VeeamSPC: Finished testing connection, connected.");
            });
        }

        public string GetBuildFromManagedPlugin()
        {
            return "26E34708";
        }

        /// <summary>
        /// Capture files are written to and replayed from the repository's working directory, which
        /// requires Repository to be a SelrifenDataContext.
        /// </summary>
        private string CapturePathActual => ((SelrifenDataContext)Repository).WorkingDir;

        /// <summary>
        /// The run order is: initialize (unless playback), collect jobs, record the server version,
        /// insert clients, levels and jobs, and then set the latest completion date.
        /// </summary>
        public void CollectBackupLog()
        {
            // Playback skips Initialize, so no credential check runs and no new SQL parameters are
            // built.
            if (CaptureMode != Selrifen.Capture.Capture.Playback)
            {
                Initialize();

                if (CaptureMode == Selrifen.Capture.Capture.Capture)
                {
                    // Called before any Impersonation block starts, so it runs under the process's
                    // own identity.
                    ImpersonationUtils.InitializeDefault();
                }
            }

            Logger.LogDomInfo("VeeamSPC: Collecting backup data for {0}...", Server);
            var collector = new BackupDataCollector(CaptureMode, CapturePathActual, "veeamcapture", Companies);

            // Stays null if the lambda below never assigns it, and the null check further down
            // then throws.
            Dictionary<string, BackupJob> backupjobs = null;

            if (CaptureMode != Selrifen.Capture.Capture.Playback)
            {
                if (CaptureMode == Selrifen.Capture.Capture.Capture)
                {
                    Logger.LogDomInfo("Plugin is running in 'capture' mode");
                }

                Logger.LogInfo("Impersonating (if needed)...");
                Logger.LogInfo("Collecting backup data from veeamSPC server");
                new Impersonation(Username, Password, DatabaseAuthentication == Authentication.Windows, () =>
                {
                    backupjobs = collector.CollectBackupJobs(SQLParameters, StartDate, EndDate, TimeZone, Server);
                });
            }
            else
            {
                Logger.LogDomInfo("Plugin is running in 'playback' mode");
                // Playback reads capture files, so it runs without any Impersonation block.
                backupjobs = collector.CollectBackupJobs(SQLParameters, StartDate, EndDate, TimeZone, Server);
            }

            // ProductVersion is filled during CollectBackupJobs, so it can only be read after
            // collection.
            if (!string.IsNullOrWhiteSpace(collector.ProductVersion))
            {
                Repository.SetServerVersion(collector.ProductVersion);
            }

            if (backupjobs != null)
            {
                Logger.LogInfo("Getting clients...");
                // Read after collection because the collector builds the client list while it
                // gathers jobs.
                var clients = collector.GetClients();
                int clientCount = clients.Count;
                Logger.LogInfo($"VeeamSPC: Client count = {clientCount}");

                // An empty client list skips the bulk insert entirely.
                if (clientCount > 0)
                {
                    Logger.LogInfo("Inserting clients to repository...");
                    Repository.Client.BulkInsert(clients);
                }

                Logger.LogInfo("Inserting levels to repository...");
                // Levels come from the collector's static map and are inserted on every run, even
                // when no jobs were found.
                Repository.Level.BulkInsert(BackupDataCollector.BackupLevelNameMap.Values);

                int backupCount = backupjobs.Count;
                Logger.LogInfo($"VeeamSPC: Backup count = {backupCount}");
                Logger.LogInfo("Inserting backup jobs to repository...");
                // Jobs are submitted even when the count is zero. Only the completion date depends
                // on at least one job.
                this.Repository.SubmitBackupJobs(backupjobs.Values);
                if (backupCount > 0)
                {
                    Logger.LogInfo($"VeeamSPC: Setting Latest Completion Date to {collector.GetLatestCompletionDate()}");
                    Repository.SetLatestCompletionDate(collector.GetLatestCompletionDate(), null);
                }
            }
            else
            {
                throw new Exception("VeeamSPC: Failed to impersonate user, no jobs collected.");
            }
        }


        /// <summary>
        /// Any exception from initialization onward is logged and rethrown as
        /// CollectBackupException carrying only the original message.
        /// </summary>
        public void CollectPolicy()
        {
            if (CaptureMode != Selrifen.Capture.Capture.Playback)
            {
                Initialize();

                if (CaptureMode == Selrifen.Capture.Capture.Capture)
                {
                    ImpersonationUtils.InitializeDefault();
                }
            }

            Logger.LogDomInfo("VeeamSPC: Collecting policy data for {0}...", Server);
            try
            {
                // Both lists are passed by ref and the collector appends to them.
                List<PolicyInfo> policyInfoList = new List<PolicyInfo>();
                List<PolicyInfoOptions> policyInfoOptionList = new List<PolicyInfoOptions>();

                var collector = new PolicyDataCollector(CaptureMode, CapturePathActual, "veeamcapture");
                if (CaptureMode != Selrifen.Capture.Capture.Playback)
                {
                    if (CaptureMode == Selrifen.Capture.Capture.Capture)
                    {
                        Logger.LogDomInfo("Plugin is running in 'capture' mode");
                    }
                    new Impersonation(Username, Password, DatabaseAuthentication == Authentication.Windows, () =>
                    {
                        collector.CollectPolicy(SQLParameters,  ref policyInfoList, ref policyInfoOptionList, Server);
                    });
                }
                else
                {
                    collector.CollectPolicy(SQLParameters, ref policyInfoList, ref policyInfoOptionList, Server);
                }

                // Reached only if collection did not throw, so a failure leaves the repository
                // without any policy rows from this run.
                Repository.PolicyInfo.BulkInsert(policyInfoList);
                Repository.PolicyInfoOptions.BulkInsert(policyInfoOptionList);
            }
            catch (Exception ex)
            {
                Logger.LogDomError(ex.Message);
                throw new CollectBackupException(ex.Message);
            }
        }

        /// <summary>
        /// The credential check runs first, so SQL authentication with an empty user name throws
        /// before any parameters are built.
        /// </summary>
        private void Initialize()
        {
            Logger.LogDomInfo("VeeamSPC: Managed Plugin Build 26E34708");
            checkSqlUserNameAndPassword();
            // For Windows authentication the user name and password passed here are null.
            this.SQLParameters = new SqlTransportParameters(Server, SQLServerName, SQLInstance, SQLDatabase, findSQLUserName(), findSQLPassword(), DatabaseAuthentication);
        }

        private string findSQLUserName()
        {
            if (DatabaseAuthentication != Authentication.SQL)
                return null;
            var result = this.Username;
            return result;
        }

        private string findSQLPassword()
        {
            if (DatabaseAuthentication != Authentication.SQL)
                return null;
            var result = this.Password;
            return result;
        }

        /// <summary>
        /// Windows authentication returns early. Under SQL authentication an empty user name
        /// throws, while an empty password only logs a warning.
        /// </summary>
        private void checkSqlUserNameAndPassword()
        {
            // Any mode other than Windows is reported as SQL.
            var modeMessage = DatabaseAuthentication == Authentication.Windows ? "Windows" : "SQL";
            Logger.LogInfo($"VeeamSPC: Using {modeMessage} authentication");
            if (DatabaseAuthentication == Authentication.Windows)
                return;
            var suserName = this.findSQLUserName();
            if (string.IsNullOrEmpty(suserName))
                throw new Exception("VeeamSPC: User name is empty!");
            var spassword = this.findSQLPassword();
            if (string.IsNullOrEmpty(spassword))
                Logger.LogDomWarn("WARNING: Password is empty!");
        }
    }
}
