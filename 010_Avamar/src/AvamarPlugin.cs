/*
 * Declares the plugin's registration attribute, its connection and behaviour properties, and the
 * data-source slots that the collection passes use. PluginProperty attributes carry defaults,
 * hidden flags and password masking for the host UI. DatabaseUserName and DatabasePassword expose
 * uid and pwd under the names the collection code reads. TestConnection builds a reduced
 * AvamarProperties with no archive or capture fields, asks the data source to test the connection,
 * and disposes and clears that source afterward.
 */
using System;
using Avamar.Interfaces;
using Selrifen.Capture;
using Selrifen.ManagedAPI;


namespace Avamar
{
    [Plugin("Avamar", "7.1.2", "EMC", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>")]
    public partial class AvamarPlugin : SelrifenPlugin, ITestConnection, IBackupCollector, IPolicyCollector, IMediaInventoryCollector , ISystemEventsCollector
    {
        /// <summary>
        /// Version prefixes checked by IsVersionSupported; "6" accepts any version string beginning
        /// with 6.
        /// </summary>
        private readonly string[] SupportedVersions = { "4.1", "4.2", "5.0", "6", "7.0", "7.1", "7.3", "7.4", "7.5" };

        /// <summary>
        /// Set by SetAndValidateVersion on each pass and passed to Repository.SetServerVersion.
        /// </summary>
        private string BackupProductVersion { get; set; }

        /// <summary>
        /// Each data-source slot is filled at the start of its own pass and set back to null in
        /// that pass's finally block.
        /// </summary>
        private AvamarDataSource TestConnectionDataSource { get; set; }

        private BackupDataSource BackupDataSource { get; set; }

        private PolicyDataSource PolicyDataSource { get; set; }

        private SystemDataSource SystemDataSource { get; set; }

        private MediaInventoryDataSource MediaInventoryDataSource { get; set; }

        [PluginProperty(Description = "Port", Default = "5555")]
        public string Port { get; set; }

        [PluginProperty(Description = "Database", Default = "mcdb")]
        public string Database { get; set; }

        [PluginProperty(Description = "UserName", Default = "postgres")]
        public string uid { get; set; }


        [PluginProperty(Description = "Password", IsPassword = true)]
        public string pwd { get; set; }


        [PluginProperty(Description = "Use Display Client Name", Default = true, IsHidden = true)]
        public bool UseDisplayClientName { get; set; }


        [PluginProperty(Description = "Truncate Replication Client Names", Default = false, IsHidden = true)]
        public bool TruncateReplicationClientNames { get; set; }


        [PluginProperty(Description = "Report Replication Destination Jobs", Default = false, IsHidden = true)]
        public bool ReportReplicationDestinationJobs { get; set; }


        [PluginProperty(Description = "ArchiveSelection", Default = ArchiveSelection.DefaultOff, IsHidden = true)]
        public ArchiveSelection ArchiveSelection { get; set; }


        /// <summary>
        /// Shown only while ArchiveSelection is something other than DefaultOff; the collection
        /// passes pass it on to the policy, media and system sources.
        /// </summary>
        [PluginProperty(Description = "ArchivePath", Default = "", IsHidden = true, MasterPropertyId = "ArchiveSelection", VisibleIfNotEqualToValue = ArchiveSelection.DefaultOff, DropDown = DropDown.Editable)]
        public string ArchivePath { get; set; }


        /// <summary>
        /// Passed unchanged into every AvamarProperties instance, including the one for the
        /// connection test.
        /// </summary>
        [PluginProperty(Description = "Connection Timeout", Default = ConnectionTimeouts.timeout_30_Seconds, IsHidden = true)]
        public ConnectionTimeouts ConnectionTimeout { get; set; }


        [PluginProperty(Description = "Capture Mode", Default = Selrifen.Capture.Capture.None, IsHidden = true)]
        public Selrifen.Capture.Capture Capture { get; set; }



        #region ITestConnection Members

        public string DatabaseUserName { get { return uid; } }


        public string DatabasePassword { get { return pwd; } }

        public bool CollectEventLogEntry { get; set; }

        public void TestConnection()
        {
            Logger.LogDomInfo($"testing connection to the avamar server.");
            try
            {
                // Sets up CaptureUtil from the Capture property, although the connection test's
                // properties carry no Capture value.
                InitializeCaptureUtil("NoCapture");

                if (TestConnectionDataSource == null)
                {
                    var avamarProperties = new AvamarProperties
                    {
                        Server = Server,
                        Port = Port,
                        Database = Database,
                        UserName = DatabaseUserName,
                        Password = DatabasePassword,
                        ConnectionTimeout = ConnectionTimeout,
                        UseDisplayClientName = UseDisplayClientName
                    };

                    TestConnectionDataSource = Avamar.AvamarDataSource.GetInstance(avamarProperties);
                    VerifyDataSource(TestConnectionDataSource);
                }

                // A failed test only logs an error and does not throw; an exception comes from
                // here only if GetInstance returned null.
                if (!TestConnectionDataSource.TestConnection())
                {
                    Logger.LogDomError($"Cannot open connection to database '{Database}' on server '{Server}' at port '{Port}' login as user '{DatabaseUserName}'.'{Environment.NewLine}'" +
                                       $" Please verify server properties");
                }
            }
            finally
            {
                CloseDataSource(TestConnectionDataSource);
                TestConnectionDataSource = null;
            }
        }
        #endregion
    }
}
