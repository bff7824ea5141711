/*
 * Shared base for the DPM-family plugins. It holds the SQL connection settings exposed as plugin
 * properties, and passes itself as the parameter source to DpmDataSource for both connection tests
 * and backup collection. Collection first configures CaptureUtil with the capture directory and
 * mode. It then validates the server properties unless running in playback, and runs a data source
 * over StartDate to EndDate. Any exception during collection is rewrapped as one
 * CollectBackupException whose message names the plugin Type and, for aggregate failures, lists
 * every nested message.
 */
using System;
using System.Text;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using DPM.DataSources;
using DPM.Parameters;

namespace DPM
{
    public abstract class BaseDpmPlugin : SelrifenPlugin, ITestConnection, IBackupCollector, IDpmParameters
    {
        public abstract DpmType Type { get; }

        [PluginProperty(Description = "SQL Server Name")]
        public string SQLServerName { get; set; }

        [PluginProperty(Description = "SQL Instance")]
        public string SQLInstance { get; set; }

        [PluginProperty(Description = "Database Authentication")]
        public Authentication DatabaseAuthentication { get; set; }

        [PluginProperty(Description = "SQL Database")]
        public string SQLDB { get; set; }

        [PluginProperty(Description = "SQL User Name")]
        public string SQLUserName { get; set; }

        [PluginProperty(Description = "SQL Password", IsPassword = true)]
        public string SQLPassword { get; set; }

        /// <summary>
        /// Hidden and defaulting to None, it selects a normal, capture or playback run and is
        /// passed to every DpmDataSource created here.
        /// </summary>
        [PluginProperty(Description = "Capture Mode", Default = Capture.None, IsHidden = true)]
        public Capture capture { get; set; }

        [PluginProperty(Description = "Extra back fill days")]
        public int ExtraBackFillInDays { get; set; }

        public string BackupServerName { get; set; }

        [PluginProperty(Description = "archive")]
        public ArchiveSelection ArchiveSelection { get; set; }
        
        [PluginProperty(Description = "archive path")]
        public string ArchivePath { get; set; }

        [PluginProperty(Description = "TimeZoneName")]
        public string TimeZoneName { get; set; }

        /// <summary>
        /// Windows authentication drops the configured user name and password, so FinalUserName
        /// and FinalPassword are null.
        /// </summary>
        public bool Impersonate => DatabaseAuthentication == Authentication.Windows;

        public string FinalUserName => Impersonate ? null : SQLUserName;

        public string FinalPassword => Impersonate ? null : SQLPassword;

        /// <summary>
        /// Throws InvalidCastException if Repository is not a SelrifenDataContext.
        /// </summary>
        private string CapturePathActual => ((SelrifenDataContext)Repository).WorkingDir;
        
		private void CheckServerProperties()
        {
            // User name and password are required here only when impersonation is not used.
            if (string.IsNullOrEmpty(SQLServerName))
                throw new CollectBackupException("'SQL Server Name' server property is empty");

            if (string.IsNullOrEmpty(SQLDB))
                throw new CollectBackupException("'SQL Database' server property is empty");

            if (!Impersonate && string.IsNullOrEmpty(SQLUserName))
                throw new CollectBackupException("'User Name' server property is empty");

            if (!Impersonate && string.IsNullOrEmpty(SQLPassword))
                throw new CollectBackupException("'Password' server property is empty");
        }

        public void TestConnection()
        {
            // Unlike collection, no property check or CaptureUtil setup runs before the test, and
            // the data source receives this plugin as its parameters.
            var ds = new DpmDataSource(Server, this, Repository, Constants.Commun.PluginCollectionType.TestConnection, capture);
            ds.TestConnection();
        }
        
        public string GetBuildFromManagedPlugin()
        {
            // Returns the same fixed build string that InitializeCaptureUtil registers as the
            // plugin version.
            return "26A34414";
        }

        private void InitializeCaptureUtil()
        {
            // Mode None maps to an empty flag.
            var flag = capture == Capture.Capture ?
                "capture" : (capture == Capture.Playback ? "playback" : "");

            if (capture == Capture.Capture)
            {
                Logger.LogDomInfo("Plugin is running in 'capture' mode");
            }
            else if (capture == Capture.Playback)
            {
                Logger.LogDomInfo("Plugin is running in 'playback' mode");
            }

            // CollectBackupLog calls this method first, so these CaptureUtil settings are in place
            // before any data source is built.
            CaptureUtil.SetPluginVersion("DPM", "26A34414");
            CaptureUtil.SetCaptureDirectory(CapturePathActual);
            CaptureUtil.SetCaptureFlag(flag);
            CaptureUtil.Get().GroupWritesInTransactions(true);
        }
        
        public void CollectBackupLog()
        {
            Logger.LogInfo("CollectBackupLog managed plugin entry point...");
            // This call sits outside the try, so a failure while configuring capture propagates as
            // is rather than as a CollectBackupException.
            InitializeCaptureUtil();
            try
            {
                DoCollectBackupLog();
            }
            catch (Exception e)
            {
                // For an AggregateException the message joins every nested message. Any other
                // exception contributes only its own Message, not those of its inner exceptions.
                var message = e is AggregateException aggregateException ? AggregateExceptionMessage(aggregateException) : e.Message;                
                throw new CollectBackupException($"Error while Backup collection in {Type}. Please review log for detail.{Environment.NewLine}Error: {message}");
            }
        }

        private void DoCollectBackupLog()
        {
            // Playback skips validation, so empty server properties are accepted in that mode.
            if (capture != Selrifen.Capture.Capture.Playback)
                CheckServerProperties();

            var ds = new DpmDataSource(Server, this, Repository, Constants.Commun.PluginCollectionType.CollectBackupLog, capture);
            // The date range is set before Run, so the data source collects over this plugin's
            // StartDate to EndDate.
            ds.StartDate = StartDate;
            ds.EndDate = EndDate;
            ds.Run();
        }
        
        private static string AggregateExceptionMessage(AggregateException aggregateException)
        {
            var sbEx = new StringBuilder();
            // Flatten unwraps nested AggregateExceptions, so none of the exceptions iterated here
            // is itself an aggregate.
            foreach (var e in aggregateException.Flatten().InnerExceptions)
            {
                var ex = e;
                // Walks each InnerException chain and appends one line per non-empty message. For
                // example, an exception with message a wrapping one with message b gives two
                // lines, a then b.
                do
                {
                    if (!string.IsNullOrEmpty(ex.Message))
                        sbEx.AppendLine(ex.Message);
                    ex = ex.InnerException;
                } while (ex != null);
            }

            return sbEx.ToString();
        }
    }
}
