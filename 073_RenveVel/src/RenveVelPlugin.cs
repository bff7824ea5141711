/*
 * Implements a collector plugin with two entry points, TestConnection and CollectBackupLog. Both
 * call InitializeDI, which resolves default server and instance names and freezes the plugin
 * properties into a RepositoryOptions singleton. TestConnection then checks the required
 * properties and runs the repository's test query. CollectBackupLog sets the capture mode, gathers
 * jobs and clients through IBackupJobService, and submits them to the host repository. It then
 * records the completion date and the server version. Failures reach the host as
 * TestConnectionException or CollectBackupException.
 */
using RenveVel.Bll;
using RenveVel.Common;
using RenveVel.Dal;
using RenveVel.Dto;
using RenveVel.IoC.Repositories;
using RenveVel.IoC.Services;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading.Tasks;

namespace RenveVel
{
    [Plugin("RenveVel", "1.0", "RenveVel",
      // revision descriptor
      "<?xml version='1.0'?>"
        + "<!DOCTYPE RevisionDescriptor>"
        + "<RevisionDescriptor>"
        + "  <MinSupportedRevision>55</MinSupportedRevision>"
        + "  <MaxSupportedRevision>55</MaxSupportedRevision>"
        + "  <EnumRevision>55</EnumRevision>"
        + "</RevisionDescriptor>"
    )]
    public class RenveVelPlugin : SelrifenPlugin, IBackupCollector, ITestConnection
    {
        /// <summary>
        /// Null until the first InitializeDI call. After that, later property changes do not reach
        /// the repository, because the options were copied once.
        /// </summary>
        protected ServiceProvider _serviceProvider;

        #region Plugin Properties

        /// <summary>
        /// An empty value or "default" in any case is replaced with the host's Server value on the
        /// first InitializeDI call.
        /// </summary>
        [PluginProperty(Description = "SQL Server Name", Default = "default")]
        public string SQLServerName { get; set; }

        /// <summary>
        /// "auto detect" and "default" (any case) become the PELLARA_APP instance; null becomes
        /// empty, which connects to the server's default instance.
        /// </summary>
        [PluginProperty(Description = "SQL Instance", Default = "auto detect")]
        public string SQLInstance { get; set; }

        [PluginProperty(Description = "Database Name", Default = "renveVel")]
        public string DatabaseName { get; set; }

        /// <summary>
        /// Chooses which credential pair goes into RepositoryOptions: Windows uses the WIN
        /// properties, and every other value uses the SQL properties.
        /// </summary>
        [PluginProperty(Description = "Database Authentication", Default = Authentication.SQL)]
        public Authentication DatabaseAuthentication { get; set; }

        [PluginProperty(Description = "SQL Username", Default = "sa", MasterPropertyId = nameof(DatabaseAuthentication), VisibleIfEqualToValue = new object[] { Authentication.SQL })]
        public string SQLUsername { get; set; }

        [PluginProperty(Description = "SQL Password", IsPassword = true, MasterPropertyId = nameof(DatabaseAuthentication), VisibleIfEqualToValue = new object[] { Authentication.SQL })]
        public string SQLPassword { get; set; }

        [PluginProperty(Description = "Windows Username", MasterPropertyId = nameof(DatabaseAuthentication), VisibleIfEqualToValue = new object[] { Authentication.Windows })]
        public string WINUsername { get; set; }

        [PluginProperty(Description = "Windows Password", IsPassword = true, MasterPropertyId = nameof(DatabaseAuthentication), VisibleIfEqualToValue = new object[] { Authentication.Windows })]
        public string WINPassword { get; set; }

        /// <summary>
        /// Hides the base member. This value drives InitializeCaptureUtil and is copied into the
        /// repository options.
        /// </summary>
        [PluginProperty(Description = "Capture Mode", Default = Selrifen.Capture.Capture.None, IsHidden = true)]
        new public Selrifen.Capture.Capture Capture { get; set; }

        /// <summary>
        /// Zero or a negative value makes the repository fall back to a semaphore count of 4.
        /// </summary>
        [PluginProperty(Description = "Maximum Number of Parallel Connections", Default = 4, IsHidden = true)]
        public int MaxParallelism { get; set; }


        #endregion

        #region Constructor

        public RenveVelPlugin()
        {
        }
        #endregion

        #region Overriden methods

        public string GetBuildFromManagedPlugin()
        {
            // Passed to CaptureUtil as the plugin version when capture is set up.
            return "26E34708";
        }

        public void TestConnection()
        {
            try
            {
                // Runs before CheckServerProperties so that an empty or "default" server name has
                // already been replaced and passes the check.
                InitializeDI();
                CheckServerProperties();
                // Blocks on the async test. A query that returns no rows becomes an exception,
                // which the generic handler below wraps.
                if (!_serviceProvider.GetService<IRepository>().TestConnection().ConfigureAwait(false).GetAwaiter().GetResult())
                {
                    throw new Exception("PellaRa UDP connection failed, please check if you are pointing to a valid PellaRa UDP database.");
                }
                Utils.Log(Utils.LogType.DomInfo, "Test connection successful.");
            }
            catch (CollectBackupException)
            {
                // Missing-property errors from CheckServerProperties reach the caller unwrapped;
                // every other failure becomes a TestConnectionException.
                throw;
            }
            catch (Exception ex)
            {
                throw new TestConnectionException("Could not establish connection PellaRa UDP.", ex);
            }
        }

        public void CollectBackupLog()
        {
            try
            {
                Utils.Log(Utils.LogType.Info, "PellaRa UDP: Starting CollectBackupLog()");
                Utils.Log(Utils.LogType.Info, "Initializing DI...");
                this.InitializeDI();
                Utils.Log(Utils.LogType.Info, "Initializing Capture Util...");
                // The capture flag has to be set here, before any query runs, so the repository's
                // capture and playback checks act on the chosen mode.
                this.InitializeCaptureUtil("CompletedJobsCapture");

                var backupJobService = _serviceProvider.GetService<IBackupJobService>();

                Utils.Log(Utils.LogType.Info, "Converting PellaRa UDP jobs activities to Selrifen jobs...");
                var backupJobs = backupJobService.CollectBackupJobs(Capture, SQLServerName, this.StartDate, this.EndDate).ConfigureAwait(false).GetAwaiter().GetResult();
                var clients = backupJobService.GetClients();

                Utils.Log(Utils.LogType.Info, $"Submitting {clients.Count} clients to repository...");
                this.Repository.Client.BulkInsert(clients);

                Utils.Log(Utils.LogType.Info, $"Submitting {backupJobs.Count} backup jobs to repository...");
                this.Repository.SubmitBackupJobs(backupJobs);

                Utils.Log(Utils.LogType.Info, "Setting LCD...");
                // Called only after the clients and jobs have been submitted, with the same
                // StartDate and EndDate window that the collection used.
                this.Repository.SetComputedLatestCompletionDate(this.StartDate, this.EndDate, null);

                var serverVersions = backupJobService.GetServerVersions().ConfigureAwait(false).GetAwaiter().GetResult();

                // Each returned row becomes one dotted string; for example, parts 12, 3 and 456
                // give "12.3.456". Each row is passed to SetServerVersion in turn.
                foreach (ServerVersion serverVersion in serverVersions)
                {
                    string versionstring = $"{serverVersion.MajorVersion}.{serverVersion.MinorVersion}.{serverVersion.BuildNumber}";

                    Utils.Log(Utils.LogType.DomInfo, "PellaRa UDP: Server version is {0}", versionstring);
                    this.Repository.SetServerVersion(versionstring);
                }
                Utils.Log(Utils.LogType.Info, "PellaRa UDP: Exiting CollectBackupLog()");

            }
            catch (Exception ex)
            {
                // Any failure, including one from the host repository calls, is logged in full and
                // then rethrown with the same message inside CollectBackupException.
                Utils.Log(Utils.LogType.DomError, "Error while collecting backup data. Please review log for more details.{0}Error: {1}", Environment.NewLine, ex);
                throw new CollectBackupException(ex.Message, ex);
            }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Builds the container only once; later calls do nothing. The name detection therefore
        /// also runs once, and it changes the SQLServerName and SQLInstance properties themselves.
        /// </summary>
        protected virtual void InitializeDI()
        {
            if (_serviceProvider == null)
            {
                var services = new ServiceCollection();

                var isWindows = this.DatabaseAuthentication == Authentication.Windows;

                this.DetectSqlServerName();
                this.DetectSqlInstanceName();

                // The Capture value copied here must match the one InitializeCaptureUtil later
                // uses, because both read the same property.
                services.AddSingleton(new RepositoryOptions()
                {
                    DatabaseAuthentication = this.DatabaseAuthentication,
                    SQLServerName = this.SQLServerName,
                    SQLInstance = this.SQLInstance,
                    DatabaseName = this.DatabaseName,
                    Username = isWindows ? this.WINUsername : this.SQLUsername,
                    Password = isWindows ? this.WINPassword : this.SQLPassword,
                    MaxParallelism = this.MaxParallelism,
                    Capture = Capture
                });
                services.AddScoped<IRepository, Dal.Repository>();
                services.AddScoped<IBackupJobService, BackupJobService>();

                _serviceProvider = services.BuildServiceProvider();
            }
        }

        /// <summary>
        /// Examples: null becomes empty, so the connection string uses the server name alone; "Auto
        /// Detect" or "DEFAULT" becomes the fixed instance name; "SQLEXPRESS" is kept as given.
        /// </summary>
        private void DetectSqlInstanceName()
        {
            if (SQLInstance == null)
            {
                SQLInstance = string.Empty;
                return;
            }

            if (SQLInstance.ToLowerInvariant() == "auto detect" || SQLInstance.ToLowerInvariant() == "default")
            {
                SQLInstance = "PELLARA_APP";
            }
        }

        private void DetectSqlServerName()
        {
            // Matching ignores case, so "Default" is also replaced by the host's Server value.
            if (string.IsNullOrEmpty(SQLServerName) || SQLServerName.ToLowerInvariant() == "default")
            {
                this.SQLServerName = this.Server;
            }
        }

        /// <summary>
        /// Whitespace-only values count as empty. Only the credential pair that belongs to the
        /// selected authentication mode is checked.
        /// </summary>
        private void CheckServerProperties()
        {
            if (string.IsNullOrWhiteSpace(this.SQLServerName))
            {
                throw new CollectBackupException($"'{nameof(SQLServerName)}' property is empty.");
            }

            if (this.DatabaseAuthentication == Authentication.Windows)
            {
                if (string.IsNullOrWhiteSpace(this.WINUsername))
                {
                    throw new CollectBackupException($"'{nameof(WINUsername)}' property is empty.");
                }

                if (string.IsNullOrWhiteSpace(this.WINPassword))
                {
                    throw new CollectBackupException($"'{nameof(WINPassword)}' property is empty.");
                }

            }
            else
            {
                if (string.IsNullOrWhiteSpace(this.SQLUsername))
                {
                    throw new CollectBackupException($"'{nameof(SQLUsername)}' property is empty.");
                }

                if (string.IsNullOrWhiteSpace(this.SQLPassword))
                {
                    throw new CollectBackupException($"'{nameof(SQLPassword)}' property is empty.");
                }
            }

        }

        /// <summary>
        /// Capture.Capture records live data and Capture.Playback replays it; every other mode clears
        /// the flag so neither happens.
        /// </summary>
        protected virtual void InitializeCaptureUtil(string captureName)
        {
            switch (Capture)
            {
                case Selrifen.Capture.Capture.Capture:
                    CaptureUtil.SetCaptureFlag("capture");
                    Utils.Log(Utils.LogType.DomInfo, "Plugin is running in 'capture' mode");
                    break;
                case Selrifen.Capture.Capture.Playback:
                    CaptureUtil.SetCaptureFlag("playback");
                    Utils.Log(Utils.LogType.DomInfo, "Plugin is running in 'playback' mode");
                    break;
                default:
                    CaptureUtil.SetCaptureFlag(string.Empty);
                    break;
            }

            // These steps run in every mode, including when the flag has just been cleared; the
            // capture directory is the host repository's working directory.
            CaptureUtil.SetPluginVersion("RenveVel", this.GetBuildFromManagedPlugin());
            CaptureUtil.SetCaptureDirectory(this.Repository.WorkingDir);
            CaptureUtil.Get().GroupWritesInTransactions(true);
        }
        #endregion
    }
}
