/*
 * Collects backup job data for a server, either by running the external PellaRaSql.exe to capture
 * a snapshot file or by replaying an existing snapshot, and loads that file into an AsRepository.
 * CollectBackupLog gets the repository from CreateAsRepository. Unless PersistToDatabase is off,
 * it then records server versions, mines the StartDate to EndDate window and submits the results
 * to the host Repository. PlaybackCapture picks the path. In capture mode PlaybackPath is
 * overwritten with a generated file name, and DatabaseAuthentication chooses which credential pair
 * goes to the executable.
 */
using Selrifen.ManagedAPI;
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace PellaRa
{
	/// <summary>
	/// The revision descriptor sets minimum, maximum and enum revision to the same value, so the
	/// plugin declares exactly one supported revision.
	/// </summary>
	[Plugin("PellaRa",
    "16.5",
	"CA",                                                  // Backup software vendor
    @"<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>",
						   NoFactory = true)] // do not attempt to create an instance of this class
	public class PellaRaPlugin : SelrifenPlugin, IBackupCollector, ITestConnection
	{
        #region Properties

            //  The following public get/set properties are exposed as UI configuration properties...

            [PluginProperty(Description = "user name")]
            public string Username { get; set; }

            /// <summary>
            /// Username and Password double as the SQL credentials whenever DatabaseAuthentication
            /// is not Authentication.SQL.
            /// </summary>
            [PluginProperty(Description = "user password", IsPassword = true)]
            public string Password { get; set; }

            /// <summary>
            /// This value and SQLInstance are passed as text to the executable, so the defaults
            /// "default" and "auto detect" reach it literally.
            /// </summary>
            [PluginProperty(Description = "SQL Server Name", Default = "default")]
            public string SQLServerName { get; set; }

            [PluginProperty(Description = "SQL Instance", Default = "auto detect")]
            public string SQLInstance { get; set; }

            /// <summary>
            /// When set to Authentication.SQL, SQLUsername and SQLPassword are used; any other
            /// value switches to Username and Password. The cast integer is also passed as an
            /// argument.
            /// </summary>
            [PluginProperty(Description = "Database Authentication", Default = Authentication.SQL)]
            public Authentication DatabaseAuthentication{ get; set; }

            [PluginProperty(Description = "SQL Username", Default = "sa")]
            public string SQLUsername{ get; set; }

            [PluginProperty(Description = "SQL Password", IsPassword = true)]
            public string SQLPassword{ get; set; }

            /// <summary>
            /// Passed straight to MineData.
            /// </summary>
            [PluginProperty(Description = "Backup Expiration", Default = BackupExpiration.Immediate)]
            public BackupExpiration Expiration { get; set; }             

            /// <summary>
            /// False runs the executable and captures a fresh snapshot; true reads the file already
            /// named by PlaybackPath.
            /// </summary>
            [PluginProperty(Description = "Playback capture", Default = false, IsHidden = true)]
            public bool PlaybackCapture { get; set;}

            /// <summary>
            /// When false, capture and pruning still run but nothing is mined or submitted.
            /// </summary>
            [PluginProperty(Description = "Persist to database", Default = true, IsHidden = true)]
            public bool PersistToDatabase { get; set; }
            
            /// <summary>
            /// In playback mode the default "default" fails the .db3 extension check and throws.
            /// </summary>
            [PluginProperty(Description = "Playback path", Default = "default", IsHidden = true)]
            public string PlaybackPath { get; set; }

            /// <summary>
            /// Passed as the age threshold to the capture-file cleanup.
            /// </summary>
            [PluginProperty(Description = "Prune cache after (days)", Default = 4, IsHidden = true)]
            public int PruneCacheAfter { get; set; }            

            [PluginProperty(Description = "ArchiveSelection", Default = default(ArchiveSelection), IsHidden = true)]
            public ArchiveSelection ArchiveSelection { get; set; }

            [PluginProperty(Description = "ArchivePath", Default = "", DropDown = DropDown.Editable, IsHidden = true)]
            public string ArchivePath { get; set; }
        #endregion
		
        // ManagedBackupCollector Implementation...
        public void CollectBackupLog()
		{
            // The build text matches the value returned by GetBuildFromManagedPlugin.
            Logger.LogDomInfo("PellaRa: PellaRa Managed Plugin Build 26E34708");
            Logger.LogDomInfo("PellaRa: Collecting Backup Logs on {0}", Server);

            // Capture runs before the PersistToDatabase check, so executable failures propagate
            // even when nothing will be stored.
            AsRepository repository = CreateAsRepository(StartDate, EndDate);

            if (!PersistToDatabase)
            {
                return;
            }

            try
            {
                // Each version overwrites the previous server version, so the last one enumerated
                // wins. A failure here is only logged at debug level and mining still proceeds.
                foreach (AsVersion version in repository.AsVersion)
                {
                    string serverVersion = String.Format("{0}.{1}.{2}", version.MajorVersion, version.MinorVersion, version.BuildNumber);
                    Logger.LogDomInfo("PellaRa: Server version is {0}", serverVersion);
                    Repository.SetServerVersion(serverVersion);
                }
            }
            catch (Exception ex)
            {
                Logger.LogDebug(ex.ToString());
            }
            
            repository.MineData(StartDate, EndDate, Expiration);
            // Submits to the host Repository, not to the snapshot-backed repository.
            repository.SubmitChanges(Repository);
		}
        
        // Manage compatibility issues with the SQL drivers

        private AsRepository CreateAsRepository(DateTime startDate, DateTime endDate)
        {
            AsRepository repository;

            if (!PlaybackCapture)
            {
                //  Local data capture...
                PlaybackPath = Path.Combine(Repository.WorkingDir, "asdb-" + endDate.ToString("yyyyMMdd-HHmmss") + ".db3");

                // For example, with Windows authentication the plugin's own Username is sent as
                // the SQL user.
                string sqlUserName = (DatabaseAuthentication == Authentication.SQL) ? SQLUsername : Username;
                // The password is AES-encrypted before going on the command line, so the plain
                // text is not part of the argument string.
                string sqlPassword = AESEncryption.Encrypt((DatabaseAuthentication == Authentication.SQL) ? SQLPassword : Password, InteropUtils.GetEncryptionKey("unknown"));

                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();

                // The arguments are positional: thirteen values plus a literal true. Numeric
                // values (bias, ticks, authentication, log level) are not escaped. Any change to
                // the order or count must be matched by the executable.
                startInfo.Arguments = string.Format("\"{0}\" \"{1}\" \"{2}\" \"{3}\" \"{4}\" \"{5}\" \"{6}\" \"{7}\" \"{8}\" \"{9}\" \"{10}\" \"{11}\" \"{12}\" true",
                                                    EscapeArgument(Server), EscapeArgument(SQLServerName), EscapeArgument(SQLInstance), EscapeArgument(sqlUserName),
                                                    EscapeArgument(sqlPassword), EscapeArgument(TimeZone.DisplayName), 
                                                    StandardBias, EscapeArgument(TimeZoneDotNetName),
                                                    startDate.Ticks, endDate.Ticks, (Int32)DatabaseAuthentication, EscapeArgument(PlaybackPath), Logger.GetDebugLogLevel());

                startInfo.FileName = "PellaRaSql.exe";

                startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                startInfo.CreateNoWindow = true;

                Logger.LogDebug("Executing command: {0}", startInfo.FileName);
                // This mirrors the real argument string with the password masked. It puts the file
                // name, argument 13, first so the log reads like a command line.
                Logger.LogDebug("{13} \"{0}\" \"{1}\" \"{2}\" \"{3}\" \"{4}\" \"{5}\" \"{6}\" \"{7}\" \"{8}\" \"{9}\" \"{10}\" \"{11}\" \"{12}\" true",
                                                    Server, SQLServerName, SQLInstance, sqlUserName,
                                                    "********", TimeZone.DisplayName,
                                                    StandardBias, TimeZoneDotNetName,
                                                    startDate.Ticks, endDate.Ticks, (Int32)DatabaseAuthentication, PlaybackPath, Logger.GetDebugLogLevel(), startInfo.FileName);

                try
                {
                    using (var exeProcess = System.Diagnostics.Process.Start(startInfo))
                    {
                        // The wait has no timeout, and the snapshot is opened only after the
                        // process exits.
                        exeProcess.WaitForExit();
                        if (exeProcess.ExitCode != 0)
                        {
                            // Codes 100 to 103 become fatal exceptions. Any other nonzero code
                            // only logs a warning and the snapshot is still loaded; for example,
                            // exit code 5 continues.
                            switch (exeProcess.ExitCode)
                            {
                                case 100:
                                    throw new System.ApplicationException("Logon failure: unknown user name or bad password");
                                case 101:
                                    throw new System.ApplicationException("System.Exception: Failed to open connection to SQL engine");
                                case 102:
                                    throw new System.ApplicationException("The EXECUTE permission was denied");
                                case 103:
                                    throw new System.ApplicationException("The timeout period elapsed prior to completion of the operation or the server is not responding");
                                default:
                                    Selrifen.ManagedAPI.Logger.LogDomWarn("Some SQL queries Failed");
                                    break;
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // Exceptions, including those from the switch, are logged and rethrown, so no
                    // repository is built and capture pruning is skipped.
                    Selrifen.ManagedAPI.Logger.LogDomError("PellaRaSql.exe Failed: {0}", ex.Message);
                    throw;
                }

                repository = new AsRepository(PlaybackPath);
                Selrifen.ManagedAPI.Logger.LogDomInfo("PellaRa: PellaRa data captured to {0}", PlaybackPath);
            }
            else
            {
                //  Playback...
                PlaybackPath = PlaybackPath.Trim();
                // The check ignores case and runs after trimming, so " asdb-1.DB3 " passes.
                if (!PlaybackPath.EndsWith(".db3", StringComparison.OrdinalIgnoreCase))
                {
                    throw new ArgumentException("Capture file " + PlaybackPath + " is not a valid PellaRa12 database snapshot");
                }

                Logger.LogDomInfo("PellaRa: Playing back capture in {0}", PlaybackPath);
                repository = new AsRepository(PlaybackPath);
            }

            //  On each data collection, delete capture files that are older than some period
            FileUtils.DeleteExpiredCaptures(Repository.WorkingDir, "asdb-*.db3", PruneCacheAfter);
            
            return repository;
        }

        // Escapes a value for use inside a double-quoted command line argument
        private static string EscapeArgument(string value)
        {
            // A null value becomes an empty quoted argument.
            string escaped = value ?? string.Empty;
            // Each quote is escaped and the backslashes before it are doubled, following Windows
            // argument parsing. For example, a"b becomes a\"b, and a\"b becomes a\\\"b.
            escaped = Regex.Replace(escaped, @"(\\*)""", @"$1$1\""");
            // Trailing backslashes are doubled so they cannot escape the closing quote: C:\dir\
            // becomes C:\dir\\, which parses back to C:\dir\.
            escaped = Regex.Replace(escaped, @"(\\+)$", @"$1$1");
            return escaped;
        }

        // ManagedTestConnection Implementation
        public void TestConnection()
        {
            // Any call to this method throws.
            throw new Exception("PellaRa: Managed TestConnection not implemented");
        }

        /// <summary>
        /// Build of the ManagedPlugin library we compiled against.
        /// </summary>
        /// <returns></returns>
        public string GetBuildFromManagedPlugin()
        {
            // This is the same build text logged at the start of CollectBackupLog.
            return "26E34708";
        }
    }
}
