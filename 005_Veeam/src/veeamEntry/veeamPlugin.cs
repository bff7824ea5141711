/*
 * Connects the host plugin framework to a backup server's data. Settings arrive as attributed
 * properties, and every interface entry point branches on DatabaseType into one of three
 * collection methods. For SQL Server and PostgreSQL, Initialize builds SQLParameters or
 * PostgreSqlDataSource; a connection is then opened inside an Impersonation delegate, and a
 * BackupDataCollector or VeeamOccupancyDataCollector turns database rows into lists that are
 * bulk-inserted into Repository. The PowerShell method leaves both connection fields untouched and
 * works through VeeamPowerShellCollector or PowerShellMediaInventoryCollector. CaptureMode runs
 * through every path: in Playback the collection entry points skip Initialize, and the collectors
 * replay recorded data from CapturePathActual instead of reading a live server.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using Selrifen;
using Capture = Selrifen.Capture;
using Selrifen.ManagedAPI;
using Npgsql;
using Veeam;
using Veeam.PowerShell;
using Veeam.VeeamFetch;


namespace veeamEntry
{
	/// <summary>
	/// Registers the plugin with the framework; the embedded XML descriptor declares the range of
	/// framework revisions the plugin accepts.
	/// </summary>
	[Plugin("Veeam", "13", "Veeam Software", @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
	public class veeamPlugin : SelrifenPlugin, IInProgressJobsCollector, ITestConnection, IBackupCollector, IMediaInventoryCollector, IPolicyCollector
	{
		/// <summary>
		/// SQL Server connection settings. Only InitializeSqlServer builds them, and every SQL
		/// Server connection and TestConnectionSqlServer reuses them. They stay unset for
		/// PostgreSQL, PowerShell and playback runs.
		/// </summary>
		private SqlTransportParameters SQLParameters;
		/// <summary>
		/// The current PostgreSQL data source. InitializePostgreSql creates it and disposes any
		/// earlier instance first. TestConnectionPostgreSql disposes it and sets it to null, so any
		/// later database work must run Initialize again.
		/// </summary>
		private VeeamPostgreSqlDataSource PostgreSqlDataSource;

		/// <summary>
		/// Master property. Its value picks the branch in every entry point, and each
		/// MasterPropertyId/VisibleIfEqualToValue pair below shows a setting only for the listed
		/// methods.
		/// </summary>
		[PluginProperty(Description = "Collection Method", Default = GalveDex.CollectionMethod.SQLServer)]
        public GalveDex.CollectionMethod DatabaseType { get; set; }

		/// <summary>
		/// Goes into SqlTransportParameters unchanged, together with the host's Server, SQLInstance
		/// and the resolved database name.
		/// </summary>
		[PluginProperty(Description = "SQL Server Name", Default = "default", DropDown = DropDown.Editable, MasterPropertyId = "DatabaseType", VisibleIfEqualToValue = new object[] { GalveDex.CollectionMethod.SQLServer })]
		public string SQLServerName { get; set; }

		[PluginProperty(Description = "SQL Instance", Default = "VEEAM", DropDown = DropDown.Editable, MasterPropertyId = "DatabaseType", VisibleIfEqualToValue = new object[] { GalveDex.CollectionMethod.SQLServer })]
		public string SQLInstance { get; set; }

		/// <summary>
		/// Only the exact, case-sensitive string "default" makes FindSQLServerDatabase pick a name.
		/// The shipped default "veeambackup" is used as given.
		/// </summary>
		[PluginProperty(Description = "SQL Database", Default = "veeambackup", DropDown = DropDown.Editable, MasterPropertyId = "DatabaseType", VisibleIfEqualToValue = new object[] { GalveDex.CollectionMethod.SQLServer })]
		public string SQLDatabase { get; set; }

		/// <summary>
		/// Windows sets the impersonation flag that each Impersonation block receives with Username
		/// and Password. It also makes FindSQLUserName and FindSQLPassword return null. SQL passes
		/// Username and Password to the database as credentials instead.
		/// </summary>
		[PluginProperty(Description = "Database Authentication", Default = global::Selrifen.ManagedAPI.Authentication.SQL, MasterPropertyId = "DatabaseType", VisibleIfEqualToValue = new object[] { GalveDex.CollectionMethod.SQLServer })]
		public global::Selrifen.ManagedAPI.Authentication DatabaseAuthentication { get; set; }

		[PluginProperty(Description = "User Name", Default = "", DropDown = DropDown.Editable, MasterPropertyId = "DatabaseType", VisibleIfEqualToValue = new object[] { GalveDex.CollectionMethod.SQLServer })]
		public string Username { get; set; }

		[PluginProperty(Description = "Password", IsPassword = true, DropDown = DropDown.Editable, MasterPropertyId = "DatabaseType", VisibleIfEqualToValue = new object[] { GalveDex.CollectionMethod.SQLServer })]
		public string Password { get; set; }

		/// <summary>
		/// InitializePostgreSql replaces only the exact string "default" with Server. Unlike
		/// CapturePath and PowerShellHost, " Default" with spaces or a different case is used
		/// literally as a host name.
		/// </summary>
		[PluginProperty(Description = "Server", Default = "default", DropDown = DropDown.Editable, MasterPropertyId = "DatabaseType", VisibleIfEqualToValue = new object[] { GalveDex.CollectionMethod.PostgreSQL })]
		public string PostgreSQLServer { get; set; }

		/// <summary>
		/// Used both for the main data source and for the database-name probes in
		/// FindPostgreSQLDatabase.
		/// </summary>
		[PluginProperty(Description = "Port", Default = 5432, DropDown = DropDown.Editable, MasterPropertyId = "DatabaseType", VisibleIfEqualToValue = new object[] { GalveDex.CollectionMethod.PostgreSQL })]
		public int PostgreSQLPort { get; set; }

		/// <summary>
		/// As with SQLDatabase, only the exact string "default" starts name detection, here in
		/// FindPostgreSQLDatabase.
		/// </summary>
		[PluginProperty(Description = "Database", Default = "veeambackup", DropDown = DropDown.Editable, MasterPropertyId = "DatabaseType", VisibleIfEqualToValue = new object[] { GalveDex.CollectionMethod.PostgreSQL })]
		public string PostgreSQLDatabase { get; set; }

		[PluginProperty(Description = "User Name", Default = "", DropDown = DropDown.Editable, MasterPropertyId = "DatabaseType", VisibleIfEqualToValue = new object[] { GalveDex.CollectionMethod.PostgreSQL })]
		public string PostgreSQLUsername { get; set; }

		[PluginProperty(Description = "Password", IsPassword = true, DropDown = DropDown.Editable, MasterPropertyId = "DatabaseType", VisibleIfEqualToValue = new object[] { GalveDex.CollectionMethod.PostgreSQL })]
		public string PostgreSQLPassword { get; set; }

		/// <summary>
		/// ResolvePowerShellHost maps a blank value or "default" (trimmed, any case) to Server. Any
		/// other value is used trimmed.
		/// </summary>
		[PluginProperty(Description = "Veeam Server Host", Default = "default", DropDown = DropDown.Editable, MasterPropertyId = "DatabaseType", VisibleIfEqualToValue = new object[] { GalveDex.CollectionMethod.PowerShell })]
		public string PowerShellHost { get; set; }

		[PluginProperty(Description = "User Name", Default = "", DropDown = DropDown.Editable, MasterPropertyId = "DatabaseType", VisibleIfEqualToValue = new object[] { GalveDex.CollectionMethod.PowerShell })]
		public string PowerShellUsername { get; set; }

		[PluginProperty(Description = "Password", IsPassword = true, DropDown = DropDown.Editable, MasterPropertyId = "DatabaseType", VisibleIfEqualToValue = new object[] { GalveDex.CollectionMethod.PowerShell })]
        public string PowerShellPassword { get; set; }

		/// <summary>
		/// In the collection entry points, Playback skips Initialize and live connections. Capture
		/// is only logged here and otherwise runs the live path, with the mode handed on to the
		/// collectors.
		/// </summary>
		[PluginProperty(Description = "Capture mode", Default = Capture.Capture.None, IsHidden = true)]
        public Capture.Capture CaptureMode { get; set; }

		[PluginProperty(Description = "Capture Dir Path", Default = "default", IsHidden = true)]
        public string CapturePath { get; set; }

		/// <summary>
		/// Capture directory for every collector. For example, "  Default " is trimmed and compared
		/// ignoring case, so it falls back to WorkingDir, while a real path is returned untrimmed.
		/// </summary>
		private string CapturePathActual
		{
			get
			{
				if(!string.IsNullOrWhiteSpace(CapturePath) && string.Compare(CapturePath.Trim(), "default", true) != 0)
				{
					return CapturePath;
				}
				// The cast assumes Repository is a SelrifenDataContext. Another repository type
				// would throw InvalidCastException here.
				return ((SelrifenDataContext)Repository).WorkingDir;
			}
		}

        /// <summary>
        /// Read only by FindSQLServerDatabase and FindPostgreSQLDatabase, and only when the
        /// matching database property is "default".
        /// </summary>
        [PluginProperty(Description = "Veeam version", Default = GalveDex.Version.autodetect, IsHidden = true, MasterPropertyId = "DatabaseType", VisibleIfEqualToValue = new object[] { GalveDex.CollectionMethod.SQLServer, GalveDex.CollectionMethod.PostgreSQL })]
		public GalveDex.Version VeeamVersion { get; set; }

		[PluginProperty(Description = "Warning Messages Handling", Default = GalveDex.WarningMessagesHandling.DefaultOff, IsHidden = true)]
        public GalveDex.WarningMessagesHandling WarningHandling { get; set; }

		[PluginProperty(Description = "Job Sessions", Default = GalveDex.JobSessionTypes.AllSessions, IsHidden = true)]
        public GalveDex.JobSessionTypes JobSessionTypes { get; set; }

		[PluginProperty(Description = "NOLOCK Queries", Default = GalveDex.NoLockQueries.DefaultEnabled, IsHidden = true, MasterPropertyId = "DatabaseType", VisibleIfEqualToValue = new object[] { GalveDex.CollectionMethod.SQLServer, GalveDex.CollectionMethod.PostgreSQL })]
        public GalveDex.NoLockQueries NoLockQueries { get; set; }

		/// <summary>
		/// The property initializer repeats the attribute default, so a new instance already reads
		/// Yes before the framework applies settings. The collectors receive the negation, so Yes
		/// becomes false.
		/// </summary>
		[PluginProperty(Description = "Consider Synthetic (Full) backups as Incremental backups", Default = YesNoSelection.Yes, IsHidden = true)]
		public YesNoSelection ConsiderSyntheticFullBackupsAsIncremental { get; set; } = YesNoSelection.Yes;

		[PluginProperty(Description = "Retain Full NAS UNC Paths", Default = GalveDex.RetainFullNasUNCPaths.DefaultOff, IsHidden = true)]
		public GalveDex.RetainFullNasUNCPaths RetainFullNasUNCPaths { get; set; }

		[PluginProperty(Description = "Archive Selection", Default = ArchiveSelection.DefaultOff, IsHidden = true, MasterPropertyId = "DatabaseType", VisibleIfEqualToValue = new object[] { GalveDex.CollectionMethod.SQLServer, GalveDex.CollectionMethod.PostgreSQL })]
		public ArchiveSelection ArchiveSelection { get; set; }

		[PluginProperty(Description = "Archive Path", Default = "", DropDown = DropDown.Editable, IsHidden = true, MasterPropertyId = "DatabaseType", VisibleIfEqualToValue = new object[] { GalveDex.CollectionMethod.SQLServer, GalveDex.CollectionMethod.PostgreSQL })]
		public string ArchivePath { get; set; }

		/// <summary>
		/// GetConnectionTimeoutInSeconds parses this for connection timeouts, and the raw string
		/// also goes to BackupDataCollector.
		/// </summary>
		[PluginProperty(Description = "Command Timeout (Seconds)", Default = "default", DropDown = DropDown.Editable, IsHidden = true, MasterPropertyId = "DatabaseType", VisibleIfEqualToValue = new object[] { GalveDex.CollectionMethod.SQLServer, GalveDex.CollectionMethod.PostgreSQL })]
		public string CommandTimeout { get; set; }

		[PluginProperty(Description = "Collect Restore Point Files", Default = YesNoSelection.Yes, IsHidden = true, MasterPropertyId = "DatabaseType", VisibleIfEqualToValue = new object[] { GalveDex.CollectionMethod.SQLServer, GalveDex.CollectionMethod.PostgreSQL })]
		public YesNoSelection CollectRestorePointFiles { get; set; }

		/// <summary>
		/// The visibility rule shows this only when CollectRestorePointFiles is not Yes.
		/// </summary>
		[PluginProperty(Description = "Retrieve Restore Point Files look back (days)", Default = GalveDex.ActivityLookBackDays.Days7, IsHidden = true, MasterPropertyId = "CollectRestorePointFiles", VisibleIfNotEqualToValue = YesNoSelection.Yes)]
		public GalveDex.ActivityLookBackDays RetFileActivityLookBackDays { get; set; }

		/// <summary>
		/// Passed to the backup and in-progress collectors. Policy collection always passes a fixed
		/// 24 instead.
		/// </summary>
		[PluginProperty(Description = "Restore Point chunk size in hours", Default = 12, IsHidden = true, MasterPropertyId = "CollectRestorePointFiles", VisibleIfNotEqualToValue = YesNoSelection.Yes)]
        public int RestorePointChunkSize { get; set; }

        /// <summary>
        /// Read only by CreatePowerShellCollector.
        /// </summary>
        [PluginProperty(Description = "PS Restore Points", Default = GalveDex.PowerShellRestorePointCollectionMode.OnlyForMissingBytePoints, IsHidden = true, MasterPropertyId = "DatabaseType", VisibleIfEqualToValue = new object[] { GalveDex.CollectionMethod.PowerShell })]
        public GalveDex.PowerShellRestorePointCollectionMode PowerShellRestorePointMode { get; set; } = GalveDex.PowerShellRestorePointCollectionMode.OnlyForMissingBytePoints;

		[PluginProperty(Description = "Retrieve activity look back (hours)", Default = GalveDex.ActivityLookBackHours.Hours48, IsHidden = true, MasterPropertyId = "DatabaseType", VisibleIfEqualToValue = new object[] { GalveDex.CollectionMethod.SQLServer, GalveDex.CollectionMethod.PostgreSQL })]
        public GalveDex.ActivityLookBackHours ActivityLookBackHoursValue { get; set; }

		[PluginProperty(Description = "Retrieve SQL Transac. Logs look back (hours)", Default = GalveDex.ActivityLookBackHours.Hours12, IsHidden = true, MasterPropertyId = "DatabaseType", VisibleIfEqualToValue = new object[] { GalveDex.CollectionMethod.SQLServer, GalveDex.CollectionMethod.PostgreSQL })]
        public GalveDex.ActivityLookBackHours SQLTLogsLookBackHoursValue { get; set; }

		/// <summary>
		/// quietMode is derived from this, and it is true only when this is No.
		/// </summary>
		[PluginProperty(Description = "PS Extended Debug", Default = YesNoSelection.Yes, IsHidden = true, MasterPropertyId = "DatabaseType", VisibleIfEqualToValue = new object[] { GalveDex.CollectionMethod.PowerShell })]
        public YesNoSelection ExtendedPowerShellDebug { get; set; } = YesNoSelection.Yes;

		/// <summary>
		/// Kept as a string. PowerShellCollectorSettings.CreateExecutionPolicy turns it, together
		/// with PowerShellRetryDelaySeconds, into the retry policy used by both PowerShell
		/// collectors.
		/// </summary>
		[PluginProperty(Description = "PS Retry Count", Default = "3", DropDown= DropDown.Editable, IsHidden = true, MasterPropertyId = "DatabaseType", VisibleIfEqualToValue = new object[] { GalveDex.CollectionMethod.PowerShell })]
        public string PowerShellRetryCount { get; set; } = "3";

		[PluginProperty(Description = "PS Retry Delay", Default = "15", DropDown= DropDown.Editable, IsHidden = true, MasterPropertyId = "DatabaseType", VisibleIfEqualToValue = new object[] { GalveDex.CollectionMethod.PowerShell })]
        public string PowerShellRetryDelaySeconds { get; set; } = "15";

		/// <summary>
		/// In-progress and policy collection ignore this and always pass No.
		/// </summary>
		[PluginProperty(Description = "Collect Backup Configuration Jobs", Default = GalveDex.GalveDex.BkpConfigJobsYesNoSelection.No, IsHidden = true)]
        public GalveDex.GalveDex.BkpConfigJobsYesNoSelection CollectBackupConfigurationJobs { get; set; }

		/// <summary>
		/// Collectors receive the boolean `== YesNoSelection.No`, so the default No is passed as
		/// true. The checkpoint-removal setting below is handled the same way.
		/// </summary>
		[PluginProperty(Description = "Collect Backup Retention Jobs", Default = YesNoSelection.No, IsHidden = true)]
		public YesNoSelection CollectBackupRetentionJobs { get; set; }

		[PluginProperty(Description = "Collect Backup Checkpoint Removal Jobs", Default = YesNoSelection.No, IsHidden = true)]
		public YesNoSelection CollectBackupCheckpointRemovalJobs { get; set; }

		/// <summary>
		/// Flag which enables session level messages collection
		/// </summary>
		public static readonly bool COLLECT_LOG_MESSAGES_DIRECTLY_FROM_JOBS = true;

		/// <summary>
		/// Translate GalveDex.GalveDex.BkpConfigJobsYesNoSelection.Yes - replace 'This server' with datacollection machine name
		/// </summary>
		[PluginProperty(Description = "Translate \"This Server\" to data collection agent machine name", Default = GalveDex.GalveDex.BkpConfigJobsYesNoSelection.No, IsHidden = true)]
		public GalveDex.GalveDex.BkpConfigJobsYesNoSelection TranslateThisServerToDataCollectionAgentMachineName { get; set; }

        /// <summary>
        /// Passed as the enum itself to both the database and the PowerShell backup collectors.
        /// </summary>
        [PluginProperty(Description = "Collect Veeam Server Jobs", Default = YesNoSelection.No, IsHidden = true)]
        public YesNoSelection CollectingLocalhostJobs { get; set; }

		#region PowerShell path properties
		/// <summary>
		/// InitializePowerShell replaces a null value with "default" before validating the module.
		/// The same applies to VeeamModulePath.
		/// </summary>
		[PluginProperty(Description = "PS Executable Path", Default = "default", DropDown = DropDown.Editable, IsHidden = true, MasterPropertyId = "DatabaseType", VisibleIfEqualToValue = new object[] { GalveDex.CollectionMethod.PowerShell })]
        public string PowerShellExePath { get; set; }

		[PluginProperty(Description = "PS Veeam Library Path", Default = "default", DropDown = DropDown.Editable, IsHidden = true, MasterPropertyId = "DatabaseType", VisibleIfEqualToValue = new object[] { GalveDex.CollectionMethod.PowerShell })]
        public string VeeamModulePath { get; set; }
		#endregion

		public string VeeamLogPath { get; set; } = @"C:\ProgramData\Veeam";

		/// <summary>
		/// Initialize runs here in every capture mode, so a PowerShell test still validates the
		/// module and a database test still resolves the database name. Only the PowerShell test
		/// then skips contacting the host during playback.
		/// </summary>
		public void TestConnection()
		{
			Logger.LogDomInfo($"veeam: Preparing to test connection. CollectionMethod={DatabaseType}");
			Initialize();

			// Any method other than PowerShell or SQLServer falls into the PostgreSQL branch.
			if(DatabaseType == GalveDex.CollectionMethod.PowerShell)
			{
				TestConnectionPowerShell();
			}
			else if (DatabaseType == GalveDex.CollectionMethod.SQLServer)
			{
				TestConnectionSqlServer();
			}
			else  // PostgreSql
			{
				TestConnectionPostgreSql();
			}
		}

		private	void TestConnectionSqlServer()
		{
			Logger.LogDomInfo("veeam: Testing connection to {0}...", Server);

			// The impersonation flag is true only for SQL Server with Windows authentication. The
			// connection attempt inside uses a timeout of at least 60 seconds, and any failure
			// propagates to the caller.
			new Impersonation(Username, Password, DatabaseType == GalveDex.CollectionMethod.SQLServer && DatabaseAuthentication == Authentication.Windows, delegate()
			{
                Logger.LogInfo("veeam: Starting testing connection...");
                SqlTransport.InitConnection(SQLParameters, GetConnectionTimeoutInSeconds());
                Logger.LogInfo("veeam: Finished testing connection, connected.");
            });
        }

        /// <summary>
        /// Every failure reaches the caller as a plain Exception naming the database, server, port
        /// and user. When the failure is a PostgresException, the server's own message text is
        /// appended.
        /// </summary>
        private void TestConnectionPostgreSql()
        {
            Logger.LogInfo("veeam: Testing connection to {0}...", PostgreSQLServer);

            try
            {
				// The exception thrown for a false result is caught by the general handler below,
				// which logs the same text and throws a fresh Exception with it.
				if(!PostgreSqlDataSource.TestConnection())
				{
					string message = string.Format("Cannot open connection to database '{0}' on server '{1}' at port '{2}' login as user '{3}'.{4}", PostgreSqlDataSource.Database, PostgreSqlDataSource.Server, PostgreSqlDataSource.Port, PostgreSqlDataSource.UserName, Environment.NewLine) +
					                         "Please verify server properties";
					Logger.LogDomError(message);
					throw new Exception(message);
                }
                Logger.LogInfo("veeam: Finished testing connection, connected.");
            }
			catch(PostgresException ex)
			{
				string message = string.Format("Cannot open connection to database '{0}' on server '{1}' at port '{2}' login as user '{3}'.{4}", PostgreSqlDataSource.Database, PostgreSqlDataSource.Server, PostgreSqlDataSource.Port, PostgreSqlDataSource.UserName, Environment.NewLine) +
					                         "PostgreSQL Error Message: " + ex.MessageText;
				Logger.LogDomError(message);
				throw new Exception(message);

			}
			catch(Exception)
			{
				string message = string.Format("Cannot open connection to database '{0}' on server '{1}' at port '{2}' login as user '{3}'.{4}", PostgreSqlDataSource.Database, PostgreSqlDataSource.Server, PostgreSqlDataSource.Port, PostgreSqlDataSource.UserName, Environment.NewLine) +
					                         "Please verify server properties";
				Logger.LogDomError(message);
				throw new Exception(message);
			}
			finally
			{
            	// Runs on success and on failure, so the data source is always disposed and
            	// cleared after a test.
            	CloseDataSource(PostgreSqlDataSource);
            	PostgreSqlDataSource = null;
			}
        }

		/// <summary>
		/// Returns the same build tag that Initialize logs. The two literals must be kept in step.
		/// </summary>
		public string GetBuildFromManagedPlugin() => "26E34708";

		#region BackupCollectorPlugin requirements
        /// <summary>
        /// Backup collection. ImpersonationUtils.InitializeDefault runs first in every collection
        /// entry point, before any Impersonation block.
        /// </summary>
        public void CollectBackupLog()
        {
			ImpersonationUtils.InitializeDefault();

            // Playback skips Initialize, so neither connection field is built and the collector
            // below gets a null connection.
            if (CaptureMode != Capture.Capture.Playback)
            {
                Initialize();
            }

            Logger.LogDomInfo("veeam: Collecting backup data for {0}... (CollectionMethod={1})", Server, DatabaseType);

			// PowerShell returns early, before the database collector is built, so none of the
			// database-only settings apply.
			if(DatabaseType == GalveDex.CollectionMethod.PowerShell)
			{
				CollectBackupLogPowerShell();
				return;
			}

            // Create a collector object using current repository directory as the capture / playback path.
            var collector = new BackupDataCollector(CaptureMode,
                                                    CapturePathActual,
                                                    StartDate,
                                                    EndDate,
                                                    "veeamcapture",
                                                    WarningHandling,
                                                    RetainFullNasUNCPaths,
                                                    JobSessionTypes,
                                                    NoLockQueries,
                                                    false,
                                                    CommandTimeout,
                                                    CollectRestorePointFiles,
                                                    RetFileActivityLookBackDays,
                                                    RestorePointChunkSize,
                                                    ActivityLookBackHoursValue,
                                                    SQLTLogsLookBackHoursValue,
                                                    CollectBackupConfigurationJobs,
                                                    CollectBackupRetentionJobs == YesNoSelection.No,
                                                    CollectBackupCheckpointRemovalJobs == YesNoSelection.No,
                                                    TranslateThisServerToDataCollectionAgentMachineName == GalveDex.GalveDex.BkpConfigJobsYesNoSelection.Yes,
                                                    CollectingLocalhostJobs,
                                                    ConsiderSyntheticFullBackupsAsIncremental == YesNoSelection.No);

			// Called before CollectBackupJobs so the collector already holds the repository while
			// jobs are being read. GetSubmittedBackupJobCount is added to the final count later.
			collector.SetIncrementalSubmitRepository(Repository);

            // Both variables are assigned inside the delegate closure and read after the
            // Impersonation block has run.
            Dictionary<Guid, BackupJob> backupjobs = null;
            DbConnection conn = null;

            if (CaptureMode != Capture.Capture.Playback)
            {
                if (CaptureMode == Capture.Capture.Capture)
                {
                    Logger.LogDomInfo("Plugin is running in 'capture' mode");
                }

                Logger.LogInfo("Impersonating (if needed)...");
                Logger.LogInfo("Collecting backup data from veeam server");

                new Impersonation(Username, Password, DatabaseType == GalveDex.CollectionMethod.SQLServer && DatabaseAuthentication == Authentication.Windows, delegate()
                {
                    if(DatabaseType == GalveDex.CollectionMethod.SQLServer)
                    {
	                    SqlTransport transporter = new SqlTransport(SQLParameters);
	                    SQLUtils connectionAndFormat = transporter.GetDatabaseConnection(true, GetConnectionTimeoutInSeconds());
	                    conn = connectionAndFormat.Connection;
                    }
                    else
                    {
                        // Depends on InitializePostgreSql having set the field. A prior
                        // TestConnectionPostgreSql would have left it null.
                        PostgreSqlDataSource.OpenConnection();
                        conn = PostgreSqlDataSource.Connection;
                    }

                    // The same call as in the playback branch. Only the connection differs, and in
                    // playback it stays null.
                    backupjobs = collector.CollectBackupJobs(conn, DatabaseType, StartDate, EndDate, TimeZone, Server);
                });
            }
            else
            {
                Logger.LogDomInfo("Plugin is running in 'playback' mode");

                backupjobs = collector.CollectBackupJobs(conn, DatabaseType, StartDate, EndDate, TimeZone, Server);
            }

            // check to see if we need to set the server version.
            if (!string.IsNullOrWhiteSpace(collector.productVersion))
            {
                // The server version is updated only when the collector reports a non-blank
                // product version.
                Repository.SetServerVersion(collector.productVersion);
            }

            // A null dictionary leads to the exception at the end. An empty dictionary still takes
            // this path and writes clients, levels and restore points.
            if (backupjobs != null)
            {
                Logger.LogInfo("Getting clients...");

                List<Client> clientList = collector.GetProtectedClients();

                int clientCount = clientList.Count;
                Logger.LogInfo("veeam: Client count = {0}", clientCount);
                if (clientCount > 0)
                {
                    Logger.LogInfo("Inserting clients to repository...");

                    // Clients are written only when at least one exists. Virtual machines below
                    // follow the same rule.
                    Repository.Client.BulkInsert(clientList);
                }

                Logger.LogInfo("Getting VMachines...");

                int vMachineCount = collector.GetVMachines().Count;
                Logger.LogInfo("veeam: VMachine count = {0}", vMachineCount);
                if (vMachineCount > 0)
                {
                    Logger.LogInfo("Inserting VMachines to repository...");
                    Repository.VMachine.BulkInsert(collector.GetVMachines());
                }


                Logger.LogInfo("Inserting levels to repository...");
                // Levels come from the static BackupLevelNameMap and are inserted on every run,
                // whatever the job count.
                Repository.Level.BulkInsert(BackupDataCollector.BackupLevelNameMap.Values);

                Logger.LogInfo("Getting restore points...");

                int restorePoints = collector.GetRestorePoints().Count;

                Logger.LogInfo("veeam: Restore points files count = {0}", restorePoints);

                // Restore points are inserted even when the count is zero.
                Repository.RestorePoint.BulkInsert(collector.GetRestorePoints());

                // Adds the count reported by GetSubmittedBackupJobCount to the jobs still in the
                // dictionary. For example, 500 reported plus 37 remaining gives 537, which is
                // stored as TotalJobs.
                int backupCount = collector.GetSubmittedBackupJobCount() + backupjobs.Count;
                Logger.LogInfo("veeam: Backup count = {0}", backupCount);

                // SubmitBackupJobs runs only when the dictionary still holds jobs.
                if (backupjobs.Count > 0)
                {
                    Logger.LogInfo("Inserting backup jobs to repository...");

                    Repository.SubmitBackupJobs(backupjobs.Values);
                }

                // Capture errors are counted in VeeamCollectionUtility. They produce only a
                // warning and never stop the run.
                if (CaptureMode == Capture.Capture.Capture && VeeamCollectionUtility.CaptureErrorCount > 0)
                {
                    Logger.LogDomWarn("Capture mode is enabled and {0} error(s) occured in the capture process. See logs for details.", VeeamCollectionUtility.CaptureErrorCount);
                }

                // Uses the combined count, so TotalJobs and the latest completion date are still
                // recorded when the dictionary is empty but the collector reported submitted jobs.
                if (backupCount > 0)
                {
                    Logger.LogInfo("veeam: Updating total number of jobs to {0}", backupCount);
                    Repository.InsertMiscParameter("TotalJobs", backupCount.ToString());

                    Logger.LogInfo("veeam: Setting Latest Completion Date to {0}", collector.GetLatestCompletionDate());
                    Repository.SetLatestCompletionDate(collector.GetLatestCompletionDate());
                }
            }
            else
            {
                // Reached only when the collector returned no dictionary at all.
                throw new Exception("veeam: Failed to impersonate user, no jobs collected.");
            }
        }

        /// <summary>
        /// Schedule policy collection. Unlike backup collection, the Impersonation block below runs
        /// in every capture mode and opens a connection.
        /// </summary>
        public void CollectPolicy()
        {
            ImpersonationUtils.InitializeDefault();

			if (CaptureMode != Capture.Capture.Playback)
			{
				Initialize();
			}

			Logger.LogDomInfo("veeam: Collecting schedule policy data for {0}...", Server);

			if(DatabaseType == GalveDex.CollectionMethod.PowerShell)
			{
				CollectPolicyPowerShell();
				return;
			}

            // Create a collector object using current repository directory as the capture / playback path.
            var collector = new BackupDataCollector(CaptureMode,
                                                    CapturePathActual,
                                                    StartDate,
                                                    EndDate,
                                                    "veeamcapture",
                                                    GalveDex.WarningMessagesHandling.DefaultOff,
                                                    RetainFullNasUNCPaths,
                                                    GalveDex.JobSessionTypes.AllSessions,
                                                    NoLockQueries,
                                                    false,
                                                    CommandTimeout,
                                                    YesNoSelection.No,
                                                    GalveDex.ActivityLookBackDays.Days7,
                                                    24,
                                                    GalveDex.ActivityLookBackHours.Hours48,
                                                    GalveDex.ActivityLookBackHours.Hours12,
                                                    GalveDex.GalveDex.BkpConfigJobsYesNoSelection.No,
                                                    false,
                                                    false,
                                                    false,
                                                    YesNoSelection.No,
                                                    false);

            // The collector above uses fixed values for every setting except the capture settings,
            // RetainFullNasUNCPaths, NoLockQueries and CommandTimeout. The plugin's activity,
            // restore-point and job-type settings therefore have no effect on policies.
            List<PolicyInfo> policyInfoList = null;
            List<PolicySchedule> policyScheduleList = null;
            List<PolicyCalendar> policyCalendarList = null;
            List<PolicyWindow> policyWindowList = null;
            List<PolicyClient> policyClientList = null;
            List<PolicyTarget> policyTargetList = null;
            List<Client> clients = null;

            // The output lists are captured by the delegate and assigned through the out
            // parameters of CollectSchedulePolicyFromDatabase.
            new Impersonation(Username, Password, DatabaseType == GalveDex.CollectionMethod.SQLServer && DatabaseAuthentication == Authentication.Windows, delegate ()
            {
                DbConnection conn;
                if(DatabaseType == GalveDex.CollectionMethod.SQLServer)
                {
	                var transporter = new SqlTransport(SQLParameters);
	                SQLUtils connectionAndFormat = transporter.GetDatabaseConnection(true, GetConnectionTimeoutInSeconds());
	                conn = connectionAndFormat.Connection;
                }
                else
                {
                    PostgreSqlDataSource.OpenConnection();
                    conn = PostgreSqlDataSource.Connection;
                }

                collector.CollectSchedulePolicyFromDatabase(conn, DatabaseType, Server,
                                                            out policyInfoList,
                                                            out policyScheduleList,
                                                            out policyCalendarList,
                                                            out policyWindowList,
                                                            out policyClientList,
                                                            out policyTargetList);

                // Client records are derived only when the policy-client list is non-empty.
                // Otherwise clients stays null, and PersistCollectedPolicies skips it.
                if (policyClientList != null && policyClientList.Count > 0)
                {
                    clients = collector.GetClientsFromPolicy(policyClientList);
                }
            });

            // Persisting happens outside impersonation, after the delegate has filled the lists.
            PersistCollectedPolicies(policyInfoList,
                                     policyScheduleList,
                                     policyCalendarList,
                                     policyWindowList,
                                     policyClientList,
                                     policyTargetList,
                                     clients);
        }

        /// <summary>
        /// Shared by the database and PowerShell policy paths. It writes the six policy lists and
        /// then any clients derived from them.
        /// </summary>
        private void PersistCollectedPolicies(List<PolicyInfo> policyInfoList,
                                              List<PolicySchedule> policyScheduleList,
                                              List<PolicyCalendar> policyCalendarList, 
                                              List<PolicyWindow> policyWindowList,
                                              List<PolicyClient> policyClientList,
                                              List<PolicyTarget> policyTargetList,
                                              List<Client> clients)
        {
            // A null or empty info list means nothing at all is written, even if the other lists
            // hold entries.
            if (policyInfoList == null ||
                policyInfoList.Count == 0)
            {
                Logger.LogInfo("veeam: No schedule policy data collected");
                return;
            }

            try
            {
                Logger.LogInfo("veeam: Schedule policy count = {0}", policyInfoList.Count);

                // Each list is passed to BulkInsert as given, in this fixed order, after the info
                // list has been checked.
                Repository.PolicyInfo.BulkInsert(policyInfoList);
                Repository.PolicySchedule.BulkInsert(policyScheduleList);
                Repository.PolicyCalendar.BulkInsert(policyCalendarList);
                Repository.PolicyWindow.BulkInsert(policyWindowList);
                Repository.PolicyClient.BulkInsert(policyClientList);
                Repository.PolicyTarget.BulkInsert(policyTargetList);

                if (clients != null && clients.Count > 0)
                {
                    Logger.LogInfo("veeam: Inserting clients related to policies to repository...");

                    Repository.Client.BulkInsert(clients);
                }
            }
            catch (Exception ex)
            {
                Logger.LogDomError("veeam: Failed to insert schedule policy data - {0}", ex.Message);
                // `throw;` rethrows the original exception with its stack trace after logging only
                // the message.
                throw;
            }
        }

        #endregion

        #region IInProgressJobsCollector
        /// <summary>
        /// In-progress collection. It follows the same shape as CollectBackupLog but with its own
        /// capture file name, "veeamInProgressCapture", and true in the collector's tenth argument.
        /// </summary>
        public void CollectInProgressJobs()
        {
			ImpersonationUtils.InitializeDefault();

            if (CaptureMode != Capture.Capture.Playback)
            {
                Initialize();
            }

            Logger.LogDomInfo("veeam: Collecting in progress job data for {0}... (CollectionMethod={1})", Server, DatabaseType);

			if(DatabaseType == GalveDex.CollectionMethod.PowerShell)
			{
				CollectInProgressJobsPowerShell();
				return;
			}

            Logger.LogDomInfo("veeam: Collecting in progress job data for {0}...", Server);

            // Create a collector object using current repository directory as the capture / playback path.
            var collector = new BackupDataCollector(CaptureMode,
                                                    CapturePathActual,
                                                    StartDate,
                                                    EndDate,
                                                    "veeamInProgressCapture",
                                                    WarningHandling,
                                                    RetainFullNasUNCPaths,
                                                    JobSessionTypes,
                                                    NoLockQueries,
                                                    true,
                                                    CommandTimeout,
                                                    CollectRestorePointFiles,
                                                    RetFileActivityLookBackDays,
                                                    RestorePointChunkSize,
                                                    ActivityLookBackHoursValue,
                                                    SQLTLogsLookBackHoursValue,
                                                    GalveDex.GalveDex.BkpConfigJobsYesNoSelection.No,
                                                    CollectBackupRetentionJobs == YesNoSelection.No,
                                                    CollectBackupCheckpointRemovalJobs == YesNoSelection.No,
                                                    TranslateThisServerToDataCollectionAgentMachineName == GalveDex.GalveDex.BkpConfigJobsYesNoSelection.Yes,
                                                    CollectingLocalhostJobs);

            // Keyed by string rather than Guid as in backup collection. Both variables are
            // assigned inside the delegate closure.
            Dictionary<string, InProgressBackupJob> backupjobs = null;
            DbConnection conn = null;

            if (CaptureMode != Capture.Capture.Playback)
            {
                if (CaptureMode == Capture.Capture.Capture)
                {
                    Logger.LogDomInfo("Plugin is running in 'capture' mode");
                }

                Logger.LogInfo("Impersonating (if needed)...");

                new Impersonation(Username, Password, DatabaseType == GalveDex.CollectionMethod.SQLServer && DatabaseAuthentication == Authentication.Windows, delegate()
                {
                    if(DatabaseType == GalveDex.CollectionMethod.SQLServer)
                    {
	                    SqlTransport transporter = new SqlTransport(SQLParameters);
	                    SQLUtils connectionAndFormat = transporter.GetDatabaseConnection(true, GetConnectionTimeoutInSeconds());
	                    conn = connectionAndFormat.Connection;
                    }
                    else
                    {
                        PostgreSqlDataSource.OpenConnection();
                        conn = PostgreSqlDataSource.Connection;
                    }

                    Logger.LogInfo("Collecting in progress job data from veeam server");

                    // Only StartDate is passed. There is no EndDate bound for in-progress jobs.
                    backupjobs = collector.CollectInProgressJobs(conn, DatabaseType, StartDate, TimeZone, Server);
                });
            }
            else
            {
                Logger.LogDomInfo("Plugin is running in 'playback' mode");

                backupjobs = collector.CollectInProgressJobs(conn, DatabaseType, StartDate, TimeZone, Server);
            }

            // check to see if we need to set the server version.
            if (!string.IsNullOrWhiteSpace(collector.productVersion))
            {
                Repository.SetServerVersion(collector.productVersion);
            }

            // A null result throws only on live runs. In playback it is accepted silently and
            // nothing is written.
            if (backupjobs != null)
            {
                Logger.LogInfo("Getting clients...");

                List<Client> clientList = collector.GetProtectedClients();

                int clientCount = clientList.Count;
                Logger.LogInfo("veeam: Client count = {0}", clientCount);
                if (clientCount > 0)
                {
                    Logger.LogInfo("Inserting clients to repository...");

                    Repository.Client.BulkInsert(clientList);
                }


                Logger.LogInfo("Inserting levels to repository...");
                // Levels are inserted before the jobs, as in backup collection.
                Repository.Level.BulkInsert(BackupDataCollector.BackupLevelNameMap.Values);

                int backupCount = backupjobs.Count;
                Logger.LogInfo("veeam: In Progress Job count = {0}", backupCount);

                Logger.LogInfo("Inserting in progress jobs to repository...");

                // Submitted even when the dictionary is empty.
                Repository.SubmitInProgressBackupJobs(backupjobs.Values);
            }
            else
            {
                if (CaptureMode != Capture.Capture.Playback)
                {
                    throw new Exception("veeam: Failed to impersonate user, no jobs collected.");
                }
            }
        }
        #endregion

        /// <summary>
        /// Prepares connection state for the chosen method: PowerShell only validates the module,
        /// while database methods check credentials and then build SQLParameters or
        /// PostgreSqlDataSource.
        /// </summary>
        private void Initialize()
        {
            Logger.LogDomInfo("veeam: Managed Plugin Build 26E34708");

            if(DatabaseType == GalveDex.CollectionMethod.PowerShell)
			{
				InitializePowerShell();
				return;
			}

            // Runs before either database initialization, so a missing user name fails before any
            // database-name probe opens a connection.
            CheckSqlUserNameAndPassword();

            if (DatabaseType == GalveDex.CollectionMethod.SQLServer)
            {
                InitializeSqlServer();
                return;
            }

            InitializePostgreSql();
        }

        private void InitializeSqlServer()
        {
            // May open probe connections when SQLDatabase is "default", so credentials must
            // already be valid at this point.
            string SQLDatabaseVal = FindSQLServerDatabase(SQLDatabase, VeeamVersion);

            SQLParameters = new SqlTransportParameters(Server, SQLServerName, SQLInstance, SQLDatabaseVal, FindSQLUserName(), FindSQLPassword(), DatabaseAuthentication);
        }

        private void InitializePostgreSql()
        {
            string databaseVal = FindPostgreSQLDatabase(PostgreSQLDatabase, VeeamVersion);

            // Disposes any earlier data source so that repeated Initialize calls never leave two
            // open instances in this field.
            if(PostgreSqlDataSource != null)
            {
                CloseDataSource(PostgreSqlDataSource);
                PostgreSqlDataSource = null;
            }

            string server = PostgreSQLServer;
            // The "default" check is exact and case-sensitive. See the PostgreSQLServer property.
            if(PostgreSQLServer == "default")
            {
                server = Server;
            }

            // The connection timeout is fixed at ConnectionTimeouts.timeout_Default.
            // CommandTimeout does not affect PostgreSQL connections.
            VeeamPostgreSqlParameters parameters = new VeeamPostgreSqlParameters() {
                 Server = server,        Port = PostgreSQLPort,   
                 Database = databaseVal, UserName = PostgreSQLUsername, 
                 Password = PostgreSQLPassword, ConnectionTimeout = ConnectionTimeouts.timeout_Default };

            PostgreSqlDataSource = VeeamPostgreSqlDataSource.GetInstance(parameters);
            // Throws ApplicationException if GetInstance returned null, so later code can use the
            // field without a null check.
            VerifyDataSource(PostgreSqlDataSource);
        }

        /// <summary>
        /// Resolves the PostgreSQL database name. An explicit name wins. Otherwise ver5 gives
        /// "VeeamBackupReporting" and ver6 gives "VeeamBackup". Any other version, including
        /// autodetect, falls through to probing: "VeeamBackup" is tried, then
        /// "VeeamBackupReporting", and "VeeamBackup" is returned if neither answers.
        /// </summary>
        private string FindPostgreSQLDatabase(string SQLDatabaseFromProperites, GalveDex.Version VeeamVersionFromProperites)
        {
            if (SQLDatabaseFromProperites != "default")
            {
                // if database is defined in properties, let's use it.
                return SQLDatabaseFromProperites;
            }
            else
            {
                // Versions without a case in the switch leave it without returning and continue to
                // the probes below.
                if (GalveDex.Version.autodetect != VeeamVersionFromProperites)
                {
                    // if we set the version of veeam in properties, calculate database name
                    switch (VeeamVersionFromProperites)
                    {
                        case GalveDex.Version.ver5:
                            {
                                return "VeeamBackupReporting"; //if Veeam version is 5, the default database is VeeamBackupReporting
                            }
                        case GalveDex.Version.ver6:
                            {
                                return "VeeamBackup"; // if Veeam version is 6, the default database is veaamBackup
                            }
                    }
                }

                // try to read in order veeambackup, veeambackupreporting, veeambackup
                bool databaseExists = false;
                // The first probe. A connection error or a false TestConnection both lead on to
                // the second probe.
                try
                {
                    VeeamPostgreSqlDataSource webDataSource = VeeamPostgreSqlDataSource.GetInstance(
                          new VeeamPostgreSqlParameters()
                          {
                              Server = PostgreSQLServer,
                              Port = PostgreSQLPort,
                              Database = "VeeamBackup",
                              UserName = PostgreSQLUsername,
                              Password = PostgreSQLPassword,
                              ConnectionTimeout = ConnectionTimeouts.timeout_Default
                          } );
                    // The inner try/finally disposes the probe data source before the result is
                    // checked, whatever happens.
                    try
                    {
                        if (webDataSource != null)
                        {
                            databaseExists = webDataSource.TestConnection();
					    }
			        }
			        finally
					{
						// CloseDataSource accepts null, so this works even if GetInstance returned
						// nothing.
						CloseDataSource(webDataSource);
						webDataSource = null;
			        }
                    // databaseExists is shared between the probes. It is false here only if the
                    // first probe failed, because a success returns immediately.
                    if (databaseExists == true)
                    {
                        return "VeeamBackup";
                    }
				}
			    catch (Exception)
			    {
					// Ignore any error because we want to try a next database.
			    }

				// The second probe, identical except for the database name.
				try
				{
					VeeamPostgreSqlDataSource webDataSource = VeeamPostgreSqlDataSource.GetInstance(
						  new VeeamPostgreSqlParameters()
						  {
							  Server = PostgreSQLServer,
							  Port = PostgreSQLPort,
							  Database = "VeeamBackupReporting",
							  UserName = PostgreSQLUsername,
							  Password = PostgreSQLPassword,
							  ConnectionTimeout = ConnectionTimeouts.timeout_Default
						  } );
					try
					{
						if (webDataSource != null)
						{
							databaseExists = webDataSource.TestConnection();
						}
					}
					finally
					{
						CloseDataSource(webDataSource);
						webDataSource = null;
					}
					if (databaseExists == true)
					{
						return "VeeamBackupReporting";
					}
				}
				catch (Exception)
				{
					// Ignore any error because we want to try a next database.
				}
			}

            // Reached when the name is "default" and neither probe succeeded, and also after the
            // switch for any unmatched version whose probes failed.
            return "VeeamBackup";
        }

        /// <summary>
        /// The SQL Server counterpart of FindPostgreSQLDatabase, with the same precedence and probe
        /// order. A probe counts as a success when GetDatabaseConnection returns without throwing.
        /// The probes use the SQL Server credentials from FindSQLUserName and FindSQLPassword.
        /// </summary>
        private string FindSQLServerDatabase(string SQLDatabaseFromProperites, GalveDex.Version VeeamVersionFromProperites)
        {
            if (SQLDatabaseFromProperites != "default")
            {
                // if database is defined in properties, let's use it.
                return SQLDatabaseFromProperites;
            }
            else
            {
                if (GalveDex.Version.autodetect != VeeamVersionFromProperites)
                {
                    // if we set the version of veeam in properties, calculate database name
                    switch (VeeamVersionFromProperites)
                    {
                        case GalveDex.Version.ver5:
                            {
                                return "VeeamBackupReporting"; //if Veeam version is 5, the default database is VeeamBackupReporting
                            }
                        case GalveDex.Version.ver6:
                            {
                                return "VeeamBackup"; // if Veeam version is 6, the default database is veaamBackup
                            }
                    }
                }

                // try to read in order veeambackup, veeambackupreporting, veeambackup
                try
                {
                    // Probe connections use the same timeout as normal connections, so each failed
                    // probe can take up to that long before the next is tried.
                    var transporter = new SqlTransport(new SqlTransportParameters(Server, SQLServerName, SQLInstance, "VeeamBackup", FindSQLUserName(), FindSQLPassword(), DatabaseAuthentication));
                    SQLUtils connectionAndFormat = transporter.GetDatabaseConnection(true, GetConnectionTimeoutInSeconds());
                    return "VeeamBackup";
                }
                catch (Exception)
                {
                    // Ignore any error because we want to try a next database.
                }

                try
                {
                    var transporter = new SqlTransport(new SqlTransportParameters(Server, SQLServerName, SQLInstance, "VeeamBackupReporting", FindSQLUserName(), FindSQLPassword(), DatabaseAuthentication));
                    SQLUtils connectionAndFormat = transporter.GetDatabaseConnection(true, GetConnectionTimeoutInSeconds());
                    return "VeeamBackupReporting";
                }
                catch (Exception)
                {
                    // Ignore any error because we want to try a next database.
                }

            }

            return "VeeamBackup";
        }

        /// <summary>
        /// Returns Username only for SQL Server with SQL authentication, null for SQL Server with
        /// Windows authentication, PostgreSQLUsername for PostgreSQL, and null for PowerShell.
        /// </summary>
        private string FindSQLUserName()
        {
            string sqlUserName = null;
            if (DatabaseType == GalveDex.CollectionMethod.SQLServer)
            {
                sqlUserName = DatabaseAuthentication == Authentication.SQL ? Username : null;
            }
            if (DatabaseType == GalveDex.CollectionMethod.PostgreSQL)
            {
                sqlUserName = PostgreSQLUsername;
            }

            return sqlUserName;
        }

        /// <summary>
        /// Follows the same rules as FindSQLUserName, but for the password properties.
        /// </summary>
        private string FindSQLPassword()
        {
            string sqlPassword = null;
            if (DatabaseType == GalveDex.CollectionMethod.SQLServer)
            {
                sqlPassword = DatabaseAuthentication == Authentication.SQL ? Password : null;
            }
            if (DatabaseType == GalveDex.CollectionMethod.PostgreSQL)
            {
                sqlPassword = PostgreSQLPassword;
            }
            return sqlPassword;
        }

        /// <summary>
        /// Windows authentication needs no credential check. SQL and PostgreSQL authentication
        /// require a non-empty user name, while an empty password only produces a warning.
        /// </summary>
        private void CheckSqlUserNameAndPassword()
        {
            if (DatabaseType == GalveDex.CollectionMethod.SQLServer)
            {
                // Returns before the length checks, which would otherwise see the null that
                // FindSQLUserName returns under Windows authentication.
                if (DatabaseAuthentication == Authentication.Windows)
                {
                    Logger.LogInfo("veeam: Using Windows authentication");
                    return;
                }
                else
                {
                    Logger.LogInfo("veeam: Using SQL authentication");
                }
            }
            else
            {
                Logger.LogInfo("veeam: Using PostgreSQL user-password authentication");
            }

            // An empty user name stops initialization with an exception.
            if (FindSQLUserName().Length == 0)
            {
                throw new Exception("Veeam: User name is empty!");
            }
            if (FindSQLPassword().Length == 0)
            {
                Logger.LogDomWarn("WARNING: Password is empty!");
            }
        }

        #region MediaInventoryCollectorPlugin requirements

        /// <summary>
        /// Media inventory collection. PowerShell branches off before Initialize here, because
        /// CollectMediaInventoryPowerShell applies its own playback check and calls Initialize
        /// itself.
        /// </summary>
        public void CollectMediaInventory()
        {
			ImpersonationUtils.InitializeDefault();

			if(DatabaseType == GalveDex.CollectionMethod.PowerShell)
			{
				CollectMediaInventoryPowerShell();
				return;
			}

	        if (CaptureMode != Capture.Capture.Playback)
	        {
                Initialize(); // Also, need to initialize SQLParameters when executing plugin for discovery
	        }

	        try
	        {
                Logger.LogDomInfo("veeam: Collecting Storage data for {0}...", Server);

                // Recorded data goes to a fixed file, veeamMediaInvCapture.db, inside
                // CapturePathActual, separate from the backup collectors' capture names.
                var collector = new VeeamOccupancyDataCollector(Repository,
                                                                Server,
                                                                CaptureMode,
                                                                Path.Combine( CapturePathActual, "veeamMediaInvCapture.db"),
                                                                string.Empty);

                DbConnection conn = null;

                if (CaptureMode == Capture.Capture.Capture)
                {
                    Logger.LogDomInfo("Plugin is running in 'capture' mode");
                }

                Logger.LogInfo("Impersonating (if needed)...");

                // The delegate runs in every capture mode. In playback it opens no connection, and
                // conn stays null.
                new Impersonation(Username, Password, DatabaseType == GalveDex.CollectionMethod.SQLServer && DatabaseAuthentication == Authentication.Windows, delegate ()
                {
                    if (CaptureMode != Capture.Capture.Playback)
                    {
                        if(DatabaseType == GalveDex.CollectionMethod.SQLServer)
                        {
	                        SqlTransport transporter = new SqlTransport(SQLParameters);
	                        SQLUtils connectionAndFormat = transporter.GetDatabaseConnection(true, GetConnectionTimeoutInSeconds());
	                        conn = connectionAndFormat.Connection;
                        }
                        else
                        {
                            PostgreSqlDataSource.OpenConnection();
                            conn = PostgreSqlDataSource.Connection;
                        }
                    }
                    else
                    {
                        Logger.LogDomInfo("Plugin is running in 'playback' mode");
                    }

					// Non-recoverable errors abort the run. Recoverable errors and warnings are
					// only logged, and the data is still saved.
					var status = collector.CollectOccupancyData(conn, DatabaseType);
					if (status != null)
					{
						if (status.NumberOfNonRecoverableErrors > 0)
						{
							throw new CollectOccupancyException(
								String.Format("'{0}' error(s) found while collecting occupancy data. Please see log for details.", status.NumberOfNonRecoverableErrors));
						}

						if(status.NumberOfRecoverableErrors > 0 || status.NumberOfWarnings > 0)
						{
							Logger.LogDomWarn("Issues encountered while collecting occupancy data. Please see log for details.");
						} 
					}
                });

                // Runs for both Capture and Playback after collection, and before the data is
                // saved.
                if(CaptureMode != Capture.Capture.None)
                {
                    collector.InitializeCaptureOrPlaybackData();
                }

                // Writes whatever the collector gathered into the Repository it was constructed
                // with.
                collector.SaveDataToRepository();
	        }
			catch (Exception ex)
			{
				string message = String.Format("Error found while collecting occupancy data. Please see log for details.{0}Error: {1}", Environment.NewLine, ex.Message);
				Logger.LogDomError(message);
				throw new CollectOccupancyException(message);
			}

            Logger.LogDomInfo("veeam: Storage data collection complete for {0}.", Server);
        }

		#endregion

		/// <summary>
		/// Converts a null data source from GetInstance into an ApplicationException that names the
		/// PostgreSQL backup database.
		/// </summary>
		private void VerifyDataSource(VeeamPostgreSqlDataSource datasource)
		{
			if (datasource == null)
			{
				throw new ApplicationException("Failed to connect to Veeam PostgreSQL backup database. Please verify server properties");
			}
		}

        /// <summary>
        /// Disposes a data source only when it is not null, so callers can pass a field that may
        /// already have been cleared.
        /// </summary>
        private void CloseDataSource(VeeamPostgreSqlDataSource datasource)
		{
			if (datasource != null)
			{
				datasource.Dispose();
			}
		}

        /// <summary>
        /// Turns CommandTimeout into seconds with a floor of 60. For example, "120" gives 120,
        /// while "30", "60", "default", "" and "abc" all give 60.
        /// </summary>
        private int GetConnectionTimeoutInSeconds()
        {
            int commandTimeoutInSecondsMinimum = 60;
            string defaultValue = "default";

            int valueInSeconds;
            if (!string.IsNullOrEmpty(CommandTimeout) && CommandTimeout != defaultValue && int.TryParse(CommandTimeout, out valueInSeconds))
            {
                if (valueInSeconds <= commandTimeoutInSecondsMinimum)
                    return commandTimeoutInSecondsMinimum;

                return valueInSeconds;
            }

            return commandTimeoutInSecondsMinimum;
        }

		/// <summary>
		/// Both PowerShell collectors build their retry policy here from the two string properties.
		/// </summary>
		private PowerShellExecutionPolicy CreatePowerShellExecutionPolicy()
		{
			return PowerShellCollectorSettings.CreateExecutionPolicy(PowerShellRetryCount, PowerShellRetryDelaySeconds);
		}

		/// <summary>
		/// Builds the PowerShell backup collector from the PowerShell properties. A new instance is
		/// created on each call, so no collector state carries over between operations.
		/// </summary>
		private VeeamPowerShellCollector CreatePowerShellCollector()
		{
			string host = ResolvePowerShellHost();
				string psUsername = PowerShellUsername;
				string psPassword = PowerShellPassword;
				// Negated, as in the database path: the default Yes becomes false.
				bool includeSyntheticFullAsIncremental = ConsiderSyntheticFullBackupsAsIncremental == YesNoSelection.No;
				string psExePath = PowerShellExePath;
				string psModulePath = VeeamModulePath;
				// CapturePathActual is passed twice, once as the log directory and again as the
				// capture path.
				string logDirPath = CapturePathActual;
				bool quietMode = ExtendedPowerShellDebug == YesNoSelection.No;

				PowerShellExecutionPolicy retryPolicy = CreatePowerShellExecutionPolicy();

				return new VeeamPowerShellCollector(host,
			                                    psUsername,
			                                    psPassword,
			                                    includeSyntheticFullAsIncremental,
			                                    psExePath,
			                                    psModulePath,
			                                    logDirPath,
			                                    WarningHandling,
			                                    JobSessionTypes,
			                                    RetainFullNasUNCPaths,
			                                    TranslateThisServerToDataCollectionAgentMachineName == GalveDex.GalveDex.BkpConfigJobsYesNoSelection.Yes,
			                                    CollectingLocalhostJobs,
			                                    CollectBackupConfigurationJobs,
			                                    CollectBackupRetentionJobs == YesNoSelection.No,
			                                    CollectBackupCheckpointRemovalJobs == YesNoSelection.No,
			                                    PowerShellRestorePointMode,
			                                    quietMode,
			                                    retryPolicy,
			                                    CaptureMode,
			                                    CapturePathActual,
			                                    "VeeamPowerShellCollector");
		}

		/// <summary>
		/// Builds the media inventory collector with the resolved host passed in two positions and
		/// quiet mode derived the same way as in CreatePowerShellCollector.
		/// </summary>
		private PowerShellMediaInventoryCollector CreatePowerShellMediaInventoryCollector()
		{
			string host = ResolvePowerShellHost();
			return new PowerShellMediaInventoryCollector(Repository,
	                                                     host,
	                                                     PowerShellUsername,
	                                                     PowerShellPassword,
	                                                     host,
	                                                     PowerShellExePath,
	                                                     VeeamModulePath,
	                                                     CapturePathActual,
	                                                     ExtendedPowerShellDebug == YesNoSelection.No,
	                                                     CreatePowerShellExecutionPolicy(),
	                                                     CaptureMode,
	                                                     CapturePathActual,
	                                                     "VeeamPowerShellCollector");
		}

		/// <summary>
		/// In playback the test returns without contacting the host. Initialize has still run by
		/// then, so the module check has already happened.
		/// </summary>
		private void TestConnectionPowerShell()
		{
			if(CaptureMode == Capture.Capture.Playback)
			{
				Logger.LogDomInfo("veeam: Skipping PowerShell test connection because plugin is running in playback mode.");
				return;
			}

			string host = ResolvePowerShellHost();
			Logger.LogInfo("veeam: Testing PowerShell connection to {0}...", host);
			VeeamPowerShellCollector collector = CreatePowerShellCollector();
			collector.TestConnection();
			Logger.LogInfo("veeam: Finished testing PowerShell connection, connected.");
		}

		/// <summary>
		/// Fetches policy data through PowerShell and converts it with a BackupDataCollector.
		/// Derived policies are added, and everything is saved through the same
		/// PersistCollectedPolicies as the database path.
		/// </summary>
		private void CollectPolicyPowerShell()
		{
			try
			{
					// No Initialize call appears here. CollectPolicy only calls it outside
					// playback, before branching.
					LogPowerShellCaptureStart("policy collection");
					PowerShellPolicyCollectionResult policyResult = CreatePowerShellCollector().CollectPolicyData();
					if (!string.IsNullOrWhiteSpace(policyResult.ProductVersion))
					{
						Repository.SetServerVersion(policyResult.ProductVersion);
					}

					// This collector is used only as a converter. Capture is set to None and the
					// dates to MinValue because capture and playback are handled by the PowerShell
					// collector.
					BackupDataCollector policyCollector = new BackupDataCollector(Capture.Capture.None,
					                                                              CapturePathActual,
					                                                              DateTime.MinValue,
					                                                              DateTime.MinValue,
					                                                              "veeamcapture",
					                                                              GalveDex.WarningMessagesHandling.DefaultOff,
					                                                              RetainFullNasUNCPaths,
					                                                              GalveDex.JobSessionTypes.AllSessions,
					                                                              GalveDex.NoLockQueries.DefaultEnabled,
					                                                              false,
					                                                              "default",
					                                                              YesNoSelection.No,
					                                                              GalveDex.ActivityLookBackDays.Days7,
					                                                              24,
					                                                              GalveDex.ActivityLookBackHours.Hours48,
					                                                              GalveDex.ActivityLookBackHours.Hours12,
					                                                              GalveDex.GalveDex.BkpConfigJobsYesNoSelection.No,
					                                                              false,
					                                                              false,
					                                                              false,
					                                                              YesNoSelection.No,
					                                                              false);

					List<PolicyInfo> policyInfoList;
					List<PolicySchedule> policyScheduleList;
					List<PolicyCalendar> policyCalendarList;
					List<PolicyWindow> policyWindowList;
					List<PolicyClient> policyClientList;
					List<PolicyTarget> policyTargetList;
					// The resolved host is passed as the server name, just as the database path
					// passes Server.
					policyCollector.CollectSchedulePolicyFromPowerShell(policyResult.SchedulePolicyData,
					                                                    ResolvePowerShellHost(),
					                                                    out policyInfoList,
					                                                    out policyScheduleList,
					                                                    out policyCalendarList,
					                                                    out policyWindowList,
					                                                    out policyClientList,
					                                                    out policyTargetList);

					// Adds derived policies into the same lists, in place. The returned count is
					// used only for logging.
					int derivedPolicyCount = PolicyCompatibilityMaterializer.MaterializeDerivedComputerPolicies(policyResult.SchedulePolicyData,
					                                                                                               policyInfoList,
					                                                                                               policyScheduleList,
					                                                                                               policyCalendarList,
					                                                                                               policyWindowList,
					                                                                                               policyClientList,
					                                                                                               policyTargetList);
					if (derivedPolicyCount > 0)
					{
						Logger.LogInfo("veeam: PowerShell policy compatibility materialized {0} derived ComputerBackupJob policies.", derivedPolicyCount);
					}

					List<Client> clients = null;
					// Clients are derived from the policy-client list after materialization, so
					// they include entries that the derived policies added.
					if (policyClientList != null && policyClientList.Count > 0)
					{
						clients = policyCollector.GetClientsFromPolicy(policyClientList);
					}

					PersistCollectedPolicies(policyInfoList,
					                         policyScheduleList,
					                         policyCalendarList,
					                         policyWindowList,
					                         policyClientList,
					                         policyTargetList,
					                         clients);

					// Reports list sizes after persisting, and counts null lists as zero.
					Logger.LogDomInfo("veeam: PowerShell policy collection complete. Policies={0}, Clients={1}, Targets={2}.",
					                  policyInfoList == null ? 0 : policyInfoList.Count,
					                  policyClientList == null ? 0 : policyClientList.Count,
					                  policyTargetList == null ? 0 : policyTargetList.Count);
			}
			catch (NoMoreRecordsToPlaybackException) when(CaptureMode == Capture.Capture.Playback)
			{
				// NoMoreRecordsToPlaybackException is handled only in playback, where it marks the
				// end of recorded data. In any other mode the filter is false and the exception
				// propagates.
				Logger.LogDomInfo("veeam: Exiting PowerShell policy collection - playback finished.");
			}
		}

		/// <summary>
		/// Collects backup jobs through PowerShell. The latest completion date is derived from the
		/// jobs themselves, because no incremental submit count is involved here.
		/// </summary>
		private void CollectBackupLogPowerShell()
		{
			try
			{
					LogPowerShellCaptureStart("collection");

					VeeamPowerShellCollector collector = CreatePowerShellCollector();
					// Runs before PersistPowerShellCollectorMetadata, so the version and clients
					// written there come from the collector after this call.
					Dictionary<Guid, BackupJob> backupJobs = collector.CollectBackupJobs(StartDate, EndDate, TimeZone);
					PersistPowerShellCollectorMetadata(collector);

					List<RestorePoint> restorePointList = collector.GetRestorePoints();
					Logger.LogInfo("veeam PS: Restore points count = {0}", restorePointList.Count);
					// Restore points are inserted only when at least one exists, unlike the
					// database path.
					if (restorePointList.Count > 0)
					{
						Repository.RestorePoint.BulkInsert(restorePointList);
					}

					int backupCount = backupJobs.Count;
					Logger.LogInfo("veeam PS: Backup count = {0}", backupCount);

					// Submitted even when there are no jobs.
					Repository.SubmitBackupJobs(backupJobs.Values);

					if (backupCount > 0)
					{
						// Takes the latest StartDate across jobs after converting each one with
						// FromSelrifenDate. For example, jobs starting at 01:00 and 03:30 give
						// 03:30. Jobs without a start date are skipped.
						DateTime latestCompletionDate = DateTime.MinValue;
						foreach (BackupJob jobData in backupJobs.Values)
						{
							if (jobData.StartDate.HasValue)
							{
								DateTime startDate = SelrifenUtils.FromSelrifenDate(jobData.StartDate.Value);
								if (startDate > latestCompletionDate)
								{
									latestCompletionDate = startDate;
								}
							}
						}

						// If no job had a start date, the value stays at MinValue and the
						// repository is not updated.
						if (latestCompletionDate > DateTime.MinValue)
						{
							Logger.LogInfo("veeam PS: Setting Latest Completion Date to {0}", latestCompletionDate);
							Repository.SetLatestCompletionDate(latestCompletionDate);
						}
					}

					Logger.LogDomInfo("veeam: PowerShell collection complete. Jobs={0}, Clients={1}.", backupCount, collector.Clients.Count);
			}
			catch (NoMoreRecordsToPlaybackException) when(CaptureMode == Capture.Capture.Playback)
			{
					Logger.LogDomInfo("veeam: Exiting PowerShell backup collection - playback finished.");
			}
		}

		/// <summary>
		/// The PowerShell counterpart of in-progress collection. Only StartDate bounds the query,
		/// and the same metadata is persisted as for backups.
		/// </summary>
		private void CollectInProgressJobsPowerShell()
		{
			try
			{
					LogPowerShellCaptureStart("in-progress collection");

					VeeamPowerShellCollector collector = CreatePowerShellCollector();
					Dictionary<string, InProgressBackupJob> inProgressBackupJobs = collector.CollectInProgressJobs(StartDate, TimeZone);
					PersistPowerShellCollectorMetadata(collector);

					int backupCount = inProgressBackupJobs.Count;
					Logger.LogInfo("veeam PS: In-Progress Job count = {0}", backupCount);

					// Submitted even when the dictionary is empty.
					Repository.SubmitInProgressBackupJobs(inProgressBackupJobs.Values);

					Logger.LogDomInfo("veeam: PowerShell in-progress collection complete. Jobs={0}.", backupCount);
			}
			catch (NoMoreRecordsToPlaybackException) when(CaptureMode == Capture.Capture.Playback)
			{
					Logger.LogDomInfo("veeam: Exiting PowerShell in-progress collection - playback finished.");
			}
		}

		/// <summary>
		/// Logs the operation and the capture settings at the start of each PowerShell collection.
		/// </summary>
		private void LogPowerShellCaptureStart(string operationName)
		{
				Logger.LogDomInfo("veeam: PowerShell {0} starting for {1}...", operationName, Server);
				// Enum.GetName returns null for a value outside the enum, and the fallback then
				// logs the number.
				Logger.LogDomInfo("veeam: PowerShell capture settings. CaptureMode={0}, CapturePathActual='{1}'.",
				                  Enum.GetName(typeof(Capture.Capture), CaptureMode) ?? CaptureMode.ToString(),
				                  CapturePathActual);
		}

		/// <summary>
		/// Writes the server version when it is non-blank, the clients when there are any, and
		/// always the static level map. This mirrors what the database paths write around their
		/// jobs.
		/// </summary>
		private void PersistPowerShellCollectorMetadata(VeeamPowerShellCollector collector)
		{
			if (!string.IsNullOrWhiteSpace(collector.ProductVersion))
			{
				Repository.SetServerVersion(collector.ProductVersion);
			}

			int clientCount = collector.Clients.Count;
			Logger.LogInfo("veeam PS: Client count = {0}", clientCount);
			if (clientCount > 0)
			{
				Repository.Client.BulkInsert(collector.Clients);
			}

			Repository.Level.BulkInsert(BackupDataCollector.BackupLevelNameMap.Values);
		}

		/// <summary>
		/// Validates that the PowerShell module is available before any PowerShell work, and throws
		/// if ValidateModuleAvailable rejects the paths.
		/// </summary>
		private void InitializePowerShell()
		{
			string host = ResolvePowerShellHost();
			Logger.LogDomInfo("veeam: PowerShell collection target host: {0}", host);
			// A null path becomes "default" before validation, matching the property defaults.
			VeeamPowerShellCollector.ValidateModuleAvailable(PowerShellExePath ?? "default", VeeamModulePath ?? "default");
			Logger.LogDomInfo("veeam: Veeam.Backup.PowerShell module found and available.");
		}

		/// <summary>
		/// Examples: a null value, "   " or " DEFAULT " all return Server, while " host1 " returns
		/// "host1".
		/// </summary>
		private string ResolvePowerShellHost()
		{
			if (string.IsNullOrWhiteSpace(PowerShellHost) || string.Compare(PowerShellHost.Trim(), "default", StringComparison.OrdinalIgnoreCase) == 0)
			{
				return Server;
			}

			return PowerShellHost.Trim();
		}

		/// <summary>
		/// PowerShell media inventory. Initialize runs only outside playback.
		/// </summary>
		private void CollectMediaInventoryPowerShell()
		{
			if(CaptureMode != Capture.Capture.Playback)
			{
					Initialize();
			}

			try
			{
					Logger.LogDomInfo("veeam: PowerShell Storage data collection starting for {0}...", Server);
					Logger.LogDomInfo("veeam: PowerShell capture settings. CaptureMode={0}, CapturePathActual='{1}'.",
					                  Enum.GetName(typeof(Capture.Capture), CaptureMode) ?? CaptureMode.ToString(),
					                  CapturePathActual);

					PowerShellMediaInventoryCollector collector = CreatePowerShellMediaInventoryCollector();
					// Error counts are handled as in CollectMediaInventory: non-recoverable errors
					// abort, and recoverable errors or warnings only produce a warning.
					CollectionStatus status = collector.CollectMediaInventoryData();
					if (status != null)
					{
						if (status.NumberOfNonRecoverableErrors > 0)
						{
							throw new CollectOccupancyException(
								String.Format("'{0}' error(s) found while collecting PowerShell media inventory data. Please see log for details.", status.NumberOfNonRecoverableErrors));
						}

						if (status.NumberOfRecoverableErrors > 0 || status.NumberOfWarnings > 0)
						{
							Logger.LogDomWarn("Issues encountered while collecting PowerShell media inventory data. Please see log for details.");
						}
					}

					// Saves to the Repository that was passed when the collector was built.
					collector.SaveDataToRepository();
			}
			catch (NoMoreRecordsToPlaybackException) when (CaptureMode == Capture.Capture.Playback)
			{
					// As in the other PowerShell paths, the end of recorded data ends the run
					// quietly, but only in playback.
					Logger.LogDomInfo("veeam: Exiting PowerShell media inventory collection - playback finished.");
			}
			catch (CollectOccupancyException)
			{
					// Lets the error-count exception above pass through unchanged, instead of
					// wrapping it again in the handler below.
					throw;
			}
			catch (Exception ex)
			{
					string message = String.Format("Error found while collecting PowerShell media inventory data. Please see log for details.{0}Error: {1}", Environment.NewLine, ex.Message);
					Logger.LogDomError(message);
					// Unlike the database path, the original exception is kept as the inner
					// exception.
					throw new CollectOccupancyException(message, ex);
			}

			Logger.LogDomInfo("veeam: PowerShell Storage data collection complete for {0}.", Server);
		}
	}
}
