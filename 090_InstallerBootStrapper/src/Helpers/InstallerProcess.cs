/*
 * Builds msiexec and bootstrapper command lines from an InstallProperties object and runs them one
 * after another to install or upgrade the data collection and application server products and the
 * packages that go with them. Each argument builder reads the form's InstallProperties and returns
 * a string of switches plus NAME="value" pairs. RunInstaller, RunUpgrade and
 * RunUpgradeByUninstallAndInstall start each process, wait for it to exit, then start the next.
 * When upgrading, the builders first copy the current IIS site bindings back into the properties
 * so the reinstall keeps the existing ports and host names. Progress goes through WriteLog to an
 * append-only file in TEMP and to every StringBuilder registered in the shared static _loggers
 * list.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Text;
using System.Windows.Forms;
using Microsoft.Web.Administration;
using Common;
using DbCustomAction;
using DbCustomAction.DbUtils;
using System.Linq;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;

namespace InstallerBootStrapper.Helpers
{
	/// <summary>
	/// Every member is static, so the subscriber list and the offset and name constants are shared
	/// by all callers in the process.
	/// </summary>
	public class InstallerProcess
	{
		/// <summary>
		/// Win32 call that moves and resizes a window in one step; bRepaint true asks the window to
		/// redraw at its new place.
		/// </summary>
		[DllImport("user32.dll", SetLastError = true)]
		internal static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, Boolean bRepaint);

		#region Installer File Names (.msi)

		/// <summary>
		/// These names are pasted into command lines by string.Format; the package names carry no
		/// folder, so msiexec is handed a bare file name.
		/// </summary>
		public static readonly string MsiInstaller = "msiexec.exe ";
		public static readonly string DataCollectionMsi = "DataCollection.msi ";
		public static readonly string DataCollectionInstallLog = "DataCollectionInstall.log ";
		public static readonly string DataCollectionUpgradeLog = "DataCollectionUpgrade.log ";
		private static readonly string AppServerMsi = "SelrifenPrism.msi";
		private static readonly string AppServerInstallLog = "ApplicationServerInstall.log";
		private static readonly string AppServerUpgradeLog = "ApplicationServerUpgrade.log";
		public static readonly string InstallerServiceMsi = "InstallerServiceSetup.msi";
		public static readonly string InstallerServiceMsiInstallLog = "InstallerServiceMsiInstall.log ";
		public static readonly string InstallerServiceMsiUpgradeLog = "InstallerServiceMsiUpgrade.log ";

		#endregion

		#region Offset Values

		//We can change position of Msiexec Install Wizard,by changing below Values
		private static readonly int xOffset = 135; //For Adjusting X-Position,Need to give +ve Value or -ve Value
		private static readonly int yOffset = 115; //For Adjusting Y-Position,Need to give +ve Value or -ve Value.
		private static readonly int msiexecWindowWidth = 405;  //Msiexec window width
		private static readonly int msiexecWindowHeight = 161;  //Msiexec window height

		#endregion

		/// <summary>
		/// Reads the main window handle, retrying up to 10 times with 100 ms waits when reading it
		/// throws or gives no handle, for example while the process has no window yet. Returns IntPtr.Zero for a null
		/// process or when it gives up.
		/// </summary>
		private static IntPtr GetProcessWindowHandle(Process process)
		{
			// A null process yields IntPtr.Zero at once, so SetProcessWindowPosition leaves the
			// window alone.
			if (process == null) return IntPtr.Zero;
			bool result = false;
			int numberOfRetries = 0;
			// At most 10 checks with a 100 ms sleep after each miss, so the wait for a window
			// lasts about one second at most before giving up.
			while (!result && numberOfRetries < 10)
			{
				try
				{
					if (process.MainWindowHandle != IntPtr.Zero)
					{
						result = true;
					}
					else
					{
						numberOfRetries++;
						Thread.Sleep(100);
					}
				}
				catch (Exception)
				{
					numberOfRetries++;
					Thread.Sleep(100);
				}
			}
			// The property is read again here, which is why result is tracked separately from the
			// handle value.
			return result ? process.MainWindowHandle : IntPtr.Zero;
		}
		/// <summary>
		/// Places the msiexec window relative to the installer form, at the form's top-left corner
		/// plus the fixed offsets. Example: a form at (200, 100) puts the window at (335, 215),
		/// sized 405 by 161.
		/// </summary>
		private static void SetProcessWindowPosition(Process process, Point location)
		{
			if (process == null) return;
			IntPtr processWindowHandle = GetProcessWindowHandle(process);
			// A zero handle means no window appeared in the retry window, and the move is skipped
			// without error.
			if (processWindowHandle != IntPtr.Zero)
			{
				MoveWindow(processWindowHandle, location.X + xOffset, location.Y + yOffset, msiexecWindowWidth, msiexecWindowHeight, true);
			}
		}

		#region Logging Helper Code

		/// <summary>
		/// This executable is run directly by RunInstaller and RunUpgrade with the arguments from
		/// GetDataMoverInstallProperties, not through msiexec.
		/// </summary>
		private static readonly string DataMoverBootStrapper = "Selrifen.DataMover.Api.Setup.Bootstrap.exe";
		private static readonly string SelrifenWebApiMsi = "Selrifen.WebApi.Setup.msi";
		private static readonly string SelrifenWebApiInstallLog = "Selrifen.WebApi.Setup.log";

		/// <summary>
		/// Opens the log file in append mode, creating it if absent; the caller owns the writer and
		/// must close it. Any failure to open gives null instead of an exception. Path.Combine sits
		/// outside the try, so a missing TEMP variable throws here and is absorbed by WriteLog's
		/// catch.
		/// </summary>
		private static TextWriter GetBootStrapperLog()
		{
			TextWriter installLogWriter = null;
			string installLog = Path.Combine(System.Environment.GetEnvironmentVariable("TEMP"),
											"SelrifenInstallerBootStrapper.log");
			try
			{
				installLogWriter = File.AppendText(installLog);
			}
			catch (Exception)
			{
				installLogWriter = null;
			}

			return installLogWriter;
		}

		/// <summary>
		/// Shared sink list: every WriteLog call appends its line to each builder in it, in the
		/// order they were subscribed.
		/// </summary>
		public static List<StringBuilder> _loggers = new List<StringBuilder>();

		public static void WriteToInstallerLog(string message)
		{
			WriteLog(message);
		}
		/// <summary>
		/// The extra line break passed to WriteLog sets exception entries apart from the next line
		/// in the subscribed builders.
		/// </summary>
		public static void WriteToInstallerLog(Exception ex)
		{
			string exDetails = ExceptionUtils.GetDetails(ex);
			WriteLog("An Exception has occured: " + exDetails, true);
		}

		/// <summary>
		/// The builder is kept as an object reference, so the caller's own instance keeps receiving
		/// later log lines; adding the same builder twice makes it receive each line twice.
		/// </summary>
		public static void SubscribeGlobalLogger(ref StringBuilder sb)
		{
			_loggers.Add(sb);
		}
		/// <summary>
		/// Writes one line to the file and one to each subscribed builder. The file entry uses the
		/// full DateTime.Now text, the builder entry only HH:mm:ss. Any exception, from opening the
		/// file to appending, is swallowed, so logging never stops an install.
		/// </summary>
		private static void WriteLog(string message, bool additionalLineBreak = false)
		{
			try
			{
				// The file is opened and closed on every call, so no handle stays open between
				// messages and other readers can open the log in between.
				TextWriter logger = GetBootStrapperLog();
				if (logger != null)
				{
					logger.WriteLine($"{DateTime.Now}: {message}");
					logger.Flush();
					logger.Close();
				}

				// For exception entries this adds a second newline, leaving a blank line after the
				// message in the builders.
				var complement = additionalLineBreak ? Environment.NewLine : string.Empty;

				_loggers.ForEach(x => 
				{
					x.Append($"{DateTime.Now:HH:mm:ss} - {message}{Environment.NewLine}{complement}");
				});
			}
			catch (Exception)
			{

			}
		}

		/// <summary>
		/// Masks a secret in a command line before it is logged. With a null or empty text or
		/// secret, text comes back unchanged; this also keeps string.Replace from being called with
		/// an empty search value, which throws.
		/// </summary>
		private static string HideSecret(string text, string secret)
		{
			if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(secret))
			{
				return text;
			}

			// The argument builders double any quote in the password, so the doubled form is
			// masked first. Example: secret a"b appears in the arguments as a""b, which the raw
			// form a"b does not match, but the doubled form does.
			return text.Replace(secret.Replace("\"", "\"\""), "********").Replace(secret, "********");
		}

		/// <summary>
		/// Logs the exception unless told not to, then shows its message with the throwing method's
		/// class and name; errors while doing either are swallowed so the report itself never
		/// throws.
		/// </summary>
		public static void ShowExceptionMessageBox(Exception ex, bool logException = true)
		{
			try
			{
				if (logException)
				{
					WriteToInstallerLog(ex);
				}
				// Example: an exception thrown in RunInstaller shows "Location:
				// InstallerProcess.RunInstaller"; with no TargetSite it shows "Unknown".
				string source = ex.TargetSite != null ? ex.TargetSite.DeclaringType.Name + "." + ex.TargetSite.Name : "Unknown";
				MessageBox.Show(ex.Message + Environment.NewLine + "Location: " + source, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (Exception)
			{

			}
		}

		#endregion

		#region DataCollectorInstallationCustomActions

		/// <summary>
		/// Thin entry point: installs the data collection package, plus the installer service
		/// package when selected, and returns RunInstaller's 0 or -1.
		/// </summary>
		public static int RunDcsInstaller(InstallerForm installerForm)
		{
			return RunInstaller(InstallerToRun.DataCollector, installerForm);
		}

		/// <summary>
		/// Installs the application server package and then the DataMover and Web API packages;
		/// returns RunInstaller's 0 or -1.
		/// </summary>
		public static int RunAppServerInstaller(InstallerForm installerForm)
		{
			return RunInstaller(InstallerToRun.AppServer, installerForm);
		}

		/// <summary>
		/// Builds msiexec arguments for a fresh data collection install. The text starts with /i
		/// and the package name, followed by the log switch from GetMsiLogsOption and the log path
		/// under TEMP. Every property after that is appended as NAME="value", with spaces around
		/// it.
		/// </summary>
		private static string GetDcsMsiInstallProperties(InstallProperties installProperties)
		{
			if (installProperties == null)
			{
				throw new ApplicationException("Null install properties found");
			}

			// The log path is quoted, as in the installer service arguments.
			StringBuilder msiProperties = new StringBuilder(string.Format(" /i  \"{0}\" {1} \"{2}\\{3}\" ", DataCollectionMsi, GetMsiLogsOption(installProperties.UseVerboseLogsForMsiInstallers), Environment.GetEnvironmentVariable("TEMP"), DataCollectionInstallLog));
			string serviceUserAndDomain = string.Format(@"{0}\{1}",
				installProperties.DataCollectionService.DomainName,
				installProperties.DataCollectionService.UserName);

			// The flag is inverted: a database created by this installer run gives Constants.Zero,
			// an existing one gives Constants.One.
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", CommonInstallerSessionName.DatabaseExists, installProperties.DatabaseProperties.CreatedDatabase ? Constants.Zero : Constants.One));

			string masterDcsDetails = null;
			string errorMessage;
			bool isRestMisMaster = false;
			var restInstallationGuid = string.Empty;
			// In RDC mode this machine is never marked master, and the installation GUID comes
			// from DbHelper instead of the properties; errorMessage is set but not used.
			if (installProperties.DataCollectionService.IsRdcMode)
			{
				isRestMisMaster = false;

				// For RDC setups, the installation GUID is from the BE Database
				restInstallationGuid = DbHelper
					.GetInstance(null, true, out errorMessage)
					.GetInstallationGuidForRdc();
			}
			else
			{
				// Outside RDC mode, a database created in this run makes this machine master
				// straight away; only otherwise is IsMasterDcs asked, so the database is not
				// queried when it was just created.
				isRestMisMaster = installProperties.DatabaseProperties.CreatedDatabase
					|| CustomActionHelper.IsMasterDcs(installProperties.GetDatabaseConnectionSettings(), installProperties.FqHostName, out errorMessage, out masterDcsDetails);
			}
			
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.MasterDcs, isRestMisMaster ? Constants.One : Constants.Zero));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", "Administrator", "TRUE"));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.SqlServerAndInstance, installProperties.DatabaseProperties.SqlServerAndInstance));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.SqlDatabase, installProperties.DatabaseProperties.DatabaseName));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.ServiceDomain, installProperties.DataCollectionService.DomainName));
			// This value is written without surrounding quotes, unlike most of the other
			// properties.
			msiProperties.Append(string.Format(" {0}={1} ", DataCollectionInstallerSessionName.ServiceUserEncryptedPassword, installProperties.DataCollectionService.EncryptedPassword));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.ServiceUser, installProperties.DataCollectionService.UserName));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.SqlInstance, installProperties.DatabaseProperties.SqlInstance));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", CommonInstallerSessionName.LocalFqDomainName, installProperties.FqHostName));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.InstallDir, installProperties.FolderProperties.DataCollection));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.SqlServer, installProperties.DatabaseProperties.SqlServerName));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.ServiceDomainUser, installProperties.DataCollectionService.DomainAccountSelected ? serviceUserAndDomain : Constants.LocalSystem));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.ServiceAccount, installProperties.DataCollectionService.DomainAccountSelected ? serviceUserAndDomain : Constants.LocalSystem));
			msiProperties.Append(string.Format(@" {0}=""{1}"" ", CommonInstallerSessionName.ServiceLoginRadio, installProperties.DataCollectionService.DomainAccountSelected ? "2" : "1"));
			// Windows authentication gives Constants.Zero here, while DbWin further down gives
			// TRUE for the same case.
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.SqlAuthType, installProperties.DatabaseProperties.IsWindowAuth ? Constants.Zero : Constants.One));
			// Enum values are passed as their integer form, not their names.
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.DbAuthType, ((int)installProperties.DatabaseProperties.DbAuthentication).ToString()));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.DbAccountType, ((int)installProperties.DatabaseProperties.DbAccountType).ToString()));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.SqlUser, installProperties.DatabaseProperties.SqlUserName));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.SqlEncryptedPassword, installProperties.DatabaseProperties.EncryptedSqlPassword));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.BeDbTimeoutSec, installProperties.BeDbTimeout));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.DbWin, installProperties.DatabaseProperties.IsWindowAuth ? Constants.TrueStr.ToUpper() : Constants.FalseStr.ToUpper()));
			// Uses the GUID read from the database in RDC mode and the one held in the properties
			// otherwise.
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.InstallationGuid, installProperties.DataCollectionService.IsRdcMode ? restInstallationGuid : installProperties.InstallationGuid));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.BeDcsStatus, "enabled"));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.DbOdbcDriver, installProperties.DbOdbcDriver));
			// The provider follows the same RDC switch: restsql in RDC mode, mssql otherwise.
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.DatabaseProvider, installProperties.DataCollectionService.IsRdcMode ? "restsql" : "mssql"));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.RestUrl, installProperties.DataCollectionService.RestUrl));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.RdcEncryptedSecret, installProperties.DataCollectionService.RdcEncryptedSecret));
			// RunInstaller searches the finished argument string for exactly this NAME="1" text to
			// decide whether to run the installer service package, so the format must stay in step
			// with that check.
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.IsInstallInstallerService, installProperties.DataCollectionService.IsInstallInstallerService ? "1" : "0"));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.RDCFileUploadPath, installProperties.FolderProperties.RDCFileUpload));
			return msiProperties.ToString();
		}
		/// <summary>
		/// Builds arguments for the installer service package. /passive shows progress without
		/// asking questions, and the service account follows the same domain or LocalSystem rule as
		/// the data collection service.
		/// </summary>
		private static string GetInstallerServiceMsiInstallProperties(InstallProperties installProperties)
		{
			if (installProperties == null)
			{
				throw new ApplicationException("Null install properties found");
			}

			StringBuilder installerServiceMsi = new StringBuilder(string.Format(" /i  \"{0}\" /passive {1} \"{2}\\{3}\" ", InstallerServiceMsi, GetMsiLogsOption(installProperties.UseVerboseLogsForMsiInstallers), Environment.GetEnvironmentVariable("TEMP"), InstallerServiceMsiInstallLog));
			string serviceUserAndDomain = string.Format(@"{0}\{1}",
				installProperties.DataCollectionService.DomainName,
				installProperties.DataCollectionService.UserName);

			string serviceAccount = installProperties.DataCollectionService.DomainAccountSelected ? serviceUserAndDomain : Constants.LocalSystem;
			installerServiceMsi.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.InstallerServiceServiceAccount, serviceAccount));
			installerServiceMsi.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.InstallerServiceEncryptedPassword, installProperties.DataCollectionService.EncryptedPassword));
			installerServiceMsi.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.InstallerServiceRestUrl, installProperties.DataCollectionService.RestUrl));
			installerServiceMsi.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.InstallerServicePollDBIntervalSeconds, "6"));
			installerServiceMsi.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.InstallerServiceInstallFolder, installProperties.FolderProperties.InstallerService));
			return installerServiceMsi.ToString();
		}
		/// <summary>
		/// Builds a SQL Server connection string for the application server package. Null
		/// properties or null database properties give null, which string.Format later writes as an
		/// empty value.
		/// </summary>
		private static string GetConfigConnectionString(InstallProperties installProperties)
		{
			if (installProperties == null || installProperties.DatabaseProperties == null)
			{
				return null;
			}

			StringBuilder sb = new StringBuilder();
			// Example: server db01, instance SQL1, database Main with Windows authentication gives
			// "Data Source=db01\SQL1;Initial Catalog=Main;Integrated Security=true;..." followed
			// by the pool settings. SQL authentication adds User Id and Password instead.
			if (installProperties.DatabaseProperties.IsWindowAuth)
			{
				sb.Append($@"Data Source={installProperties.DatabaseProperties.SqlServerName}\{installProperties.DatabaseProperties.SqlInstance};");
				sb.Append($"Initial Catalog={installProperties.DatabaseProperties.DatabaseName};");
				// Connect Timeout is in seconds, so 1800 allows up to 30 minutes to open a
				// connection.
				sb.Append("Integrated Security=true;Connect Timeout=1800;Pooling=true;Max Pool Size=1000;Asynchronous Processing=true");
			}
			else
			{
				sb.Append($@"Data Source={installProperties.DatabaseProperties.SqlServerName}\{installProperties.DatabaseProperties.SqlInstance};");
				sb.Append($"Initial Catalog={installProperties.DatabaseProperties.DatabaseName};");
				sb.Append($"User Id={installProperties.DatabaseProperties.SqlUserName};Password={installProperties.DatabaseProperties.EncryptedSqlPassword};");
				sb.Append("Connect Timeout=1800;Pooling=true;Max Pool Size=1000;Asynchronous Processing=true");
			}

			return sb.ToString();
		}

		#endregion

		#region ApplicationServerCustomActions

		/// <summary>
		/// Builds msiexec arguments for the application server package. Reinstall mode targets the
		/// installed product and writes the upgrade log; upgrade mode first overwrites the port and
		/// host name in installProperties with the live IIS binding. The object passed in is
		/// changed, not just read.
		/// </summary>
		private static string GetAppServerMsiInstallProperties(InstallProperties installProperties, bool isReinstallMode = false, bool isUpgpradeMode = false)
		{
			if (installProperties == null)
			{
				throw new ApplicationException("Null install properties found");
			}

			StringBuilder msiProperties = new StringBuilder();

			if (isReinstallMode)
			{
				// REINSTALLMODE=vamus re-caches the package and rewrites every file, machine and
				// user registry entries, and shortcuts; REINSTALL=ALL applies this to every
				// feature, and /norestart stops msiexec from rebooting.
				msiProperties.Append(string.Format(" /i  \"{0}\" REINSTALLMODE=vamus REINSTALL=ALL /norestart {1} \"{2}\\{3}\" ", AppServerMsi, GetMsiLogsOption(installProperties.UseVerboseLogsForMsiInstallers), Environment.GetEnvironmentVariable("TEMP"), AppServerUpgradeLog));
			}
			else
			{
				msiProperties.Append(string.Format(" /i  \"{0}\" {1} \"{2}\\{3}\" ", AppServerMsi, GetMsiLogsOption(installProperties.UseVerboseLogsForMsiInstallers), Environment.GetEnvironmentVariable("TEMP"), AppServerInstallLog));
			}

			string serviceUserAndDomain = string.Format(@"{0}\{1}",
				installProperties.AppServerService.DomainName,
				installProperties.AppServerService.UserName);

			if (isUpgpradeMode)
			{
				UpdateInstallerPropertiesWithSelrifenSiteBindingInformation(installProperties);
			}

			// A null host name becomes empty so the property is written as "" and not dropped by
			// string.Format.
			if (string.IsNullOrEmpty(installProperties.IisProperties.SelrifenSiteHostname))
			{
				installProperties.IisProperties.SelrifenSiteHostname = string.Empty;
			}

			msiProperties.Append(string.Format(" {0}=\"{1}\" ", AppServerInstallerSessionName.ServiceLoginRadio, installProperties.AppServerService.DomainAccountSelected ? "2" : "1"));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", AppServerInstallerSessionName.ServiceAccount, installProperties.AppServerService.DomainAccountSelected ? serviceUserAndDomain : Constants.LocalSystem));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", AppServerInstallerSessionName.ServiceDomainUser, installProperties.AppServerService.DomainAccountSelected ? serviceUserAndDomain : Constants.LocalSystem));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", AppServerInstallerSessionName.ServiceDomain, installProperties.AppServerService.DomainName));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", AppServerInstallerSessionName.ServiceUser, installProperties.AppServerService.UserName));
			// Written without quotes, matching the data collection service password above.
			msiProperties.Append(string.Format(" {0}={1} ", AppServerInstallerSessionName.ServiceUserEncryptedPassword, installProperties.AppServerService.EncryptedPassword));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", AppServerInstallerSessionName.SqlServerAndInstance, string.Format(@"{0}\{1}", installProperties.DatabaseProperties.SqlServerName, installProperties.DatabaseProperties.SqlInstance)));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", AppServerInstallerSessionName.SqlServer, installProperties.DatabaseProperties.SqlServerName));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", AppServerInstallerSessionName.SqlInstance, installProperties.DatabaseProperties.SqlInstance));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", AppServerInstallerSessionName.SqlDatabase, installProperties.DatabaseProperties.DatabaseName));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", AppServerInstallerSessionName.SqlAuthType, installProperties.DatabaseProperties.IsWindowAuth ? Constants.Zero : Constants.One));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.DbAuthType, ((int)installProperties.DatabaseProperties.DbAuthentication).ToString()));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.DbAccountType, ((int)installProperties.DatabaseProperties.DbAccountType).ToString()));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", AppServerInstallerSessionName.SqlUser, installProperties.DatabaseProperties.SqlUserName));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", AppServerInstallerSessionName.SqlEncryptedPassword, installProperties.DatabaseProperties.EncryptedSqlPassword));
			// The whole connection string goes inside one quoted property, so its
			// semicolon-separated parts reach the package as a single value.
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", AppServerInstallerSessionName.ConnectionString, GetConfigConnectionString(installProperties)));
			// The virtual directory option always uses the default port 80, and only that option
			// sends a directory name; the other site options send the configured port and an empty
			// directory.
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", AppServerInstallerSessionName.HttpPort, installProperties.IisProperties.SiteOption != IisSiteOption.VirtualDirectory ? installProperties.IisProperties.HttpPort : AppServerInstallerDefault.Port80));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", AppServerInstallerSessionName.HttpVirtualDirectory, installProperties.IisProperties.SiteOption != IisSiteOption.VirtualDirectory ? string.Empty : installProperties.IisProperties.VirtualDirectory));
			// The two flags are either Constants.TrueStr or empty: HTTPS only for the Https
			// option, directory creation only for the VirtualDirectory option.
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", AppServerInstallerSessionName.EnabledHttps, installProperties.IisProperties.SiteOption == IisSiteOption.Https ? Constants.TrueStr : string.Empty));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", AppServerInstallerSessionName.CreateVirtualDirectory, installProperties.IisProperties.SiteOption == IisSiteOption.VirtualDirectory ? Constants.TrueStr : string.Empty));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", AppServerInstallerSessionName.InstallDir, installProperties.FolderProperties.AppServer));
			// The opt-in flag is the inverse of DoNotStoreProductMetrics: opting out sends
			// Constants.Zero.
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", AppServerInstallerSessionName.ProductMetricsOptIn, installProperties.DoNotStoreProductMetrics ? Constants.Zero : Constants.One));
			// Pass Selrifen Site HostName to Msi.
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", AppServerInstallerSessionName.SelrifenSiteHostname, installProperties.IisProperties.SelrifenSiteHostname));
			return msiProperties.ToString();
		}

		/// <summary>
		/// Copies the port and host name of the first binding of the main web site into
		/// installProperties. It does nothing when the site is absent, and keeps the old port if
		/// the port text is not a number.
		/// </summary>
		private static void UpdateInstallerPropertiesWithSelrifenSiteBindingInformation(InstallProperties installProperties)
		{
			ServerManager serverManager = new ServerManager();
			if (serverManager.Sites.ToList().Exists(x => x.Name == IISConfigurationHelper.SelrifenWebSiteName))
			{
				// IIS binding text has the form address:port:host. Example: "*:8080:apps.local"
				// splits into "*", "8080" and "apps.local", giving port 8080 and host apps.local;
				// with an empty host the host name becomes empty.
				string[] items = serverManager.Sites[IISConfigurationHelper.SelrifenWebSiteName].Bindings[0].BindingInformation.Split(':');
				if (items.Length > 1)
				{
					int httpPort = -1;
					if (int.TryParse(items[1], out httpPort))
					{
						installProperties.IisProperties.HttpPort = httpPort;
					}
				}
				if (items.Length > 2)
				{
					installProperties.IisProperties.SelrifenSiteHostname = items[2];
				}
			}
		}

		// 52011
		private static string GetSelrifenApiInstallProperties(InstallProperties installProperties, bool isUpgpradeMode = false)
		{
			// Builds silent msiexec arguments for the Web API package and fills in defaults on
			// installProperties as it goes. Upgrade mode first reads the live binding, then a
			// blank host name becomes this machine's FQDN and a zero port the package default.
			if (isUpgpradeMode)
			{
				UpdateInstallerPropertiesWithSelrifenApiSiteBindingInformation(installProperties);
			}
			if (string.IsNullOrWhiteSpace(installProperties.IisProperties.SelrifenApiSiteHostname))
			{
				installProperties.IisProperties.SelrifenApiSiteHostname = Utilities.GetFqHostName();
			}
			if (installProperties.IisProperties.SelrifenApiPort == 0)
			{
				installProperties.IisProperties.SelrifenApiPort = AppServerInstallerDefault.SelrifenApiPort;
			}
			// Falls back to the framework temp path when TEMP is not set, unlike the other
			// builders, which use TEMP directly.
			string tempDir = Environment.GetEnvironmentVariable("TEMP") ?? Path.GetTempPath();
			// /qn runs the package with no UI at all, which is why RunInstaller does not move a
			// window for this step.
			StringBuilder msiProperties = new StringBuilder(string.Format(" /i  \"{0}\" /qn {1} \"{2}\\{3}\" ", SelrifenWebApiMsi, GetMsiLogsOption(installProperties.UseVerboseLogsForMsiInstallers), tempDir, SelrifenWebApiInstallLog));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", SelrifenApiInstallerVariableKeys.InstallFolder, installProperties.FolderProperties.SelrifenApi));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", SelrifenApiInstallerVariableKeys.IisHostName, installProperties.IisProperties.SelrifenApiSiteHostname));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", SelrifenApiInstallerVariableKeys.PortNumber, installProperties.IisProperties.SelrifenApiPort));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", SelrifenApiInstallerVariableKeys.AppPoolUser, installProperties.AppServerService.UserName));
			// Inside a quoted msiexec property a literal quote is written as two quotes. Example:
			// password p"w is sent as "p""w". HideSecret relies on this form when masking the
			// logged line.
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", SelrifenApiInstallerVariableKeys.AppPoolPassword, installProperties.AppServerService.Password.Replace("\"", "\"\"")));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", SelrifenApiInstallerVariableKeys.AppPoolDomain, installProperties.AppServerService.DomainName));
			// The custom-user flag is 1 only when a domain account is selected, and the
			// application server's account details are reused for the app pool.
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", SelrifenApiInstallerVariableKeys.AppPoolCustomUser, installProperties.AppServerService.DomainAccountSelected == true ? 1 : 0));

			return msiProperties.ToString();
		}

		/// <summary>
		/// Same binding read as for the main site, but for the Web API site; it updates
		/// SelrifenApiPort and SelrifenApiSiteHostname.
		/// </summary>
		private static void UpdateInstallerPropertiesWithSelrifenApiSiteBindingInformation(InstallProperties installProperties)
		{
			ServerManager serverManager = new ServerManager();
			if (serverManager.Sites.ToList().Exists(x => x.Name == IISConfigurationHelper.SelrifenApiSiteName))
			{
				string[] items = serverManager.Sites[IISConfigurationHelper.SelrifenApiSiteName].Bindings[0].BindingInformation.Split(':');
				if (items.Length > 1)
				{
					int httpPort = -1;
					if (int.TryParse(items[1], out httpPort))
					{
						installProperties.IisProperties.SelrifenApiPort = httpPort;
					}
				}
				if (items.Length > 2)
				{
					installProperties.IisProperties.SelrifenApiSiteHostname = items[2];
				}
			}
		}

		// 52011
		private static string GetDataMoverInstallProperties(InstallProperties installProperties, bool isUpgpradeMode = false)
		{
			// Builds the command line for the DataMover bootstrapper, which takes a verb followed
			// by KEY "value" pairs separated by spaces, not msiexec NAME=value syntax. Example
			// start: install KEY "host01.corp" KEY "8081". A blank host name defaults to the FQDN;
			// the port is used as it stands.
			if (isUpgpradeMode)
			{
				UpdateInstallerPropertiesWithSelrifenDataMoverApiSiteBindingInformation(installProperties);
			}
			if (string.IsNullOrEmpty(installProperties.IisProperties.SelrifenDataMoverApiSiteHostname))
			{
				installProperties.IisProperties.SelrifenDataMoverApiSiteHostname = Utilities.GetFqHostName();
			}
			StringBuilder msiProperties = new StringBuilder();
			msiProperties.Append(string.Format("install {0} \"{1}\"", AppServerInstallerSessionName.RestApiHost, installProperties.IisProperties.SelrifenDataMoverApiSiteHostname));
			msiProperties.Append(string.Format(" {0} \"{1}\"", AppServerInstallerSessionName.RestApiPort, installProperties.IisProperties.DataMoverApiPort));
			msiProperties.Append(string.Format(" {0} \"{1}\"", AppServerInstallerSessionName.RestApiDestFolder, installProperties.FolderProperties.DataMoverApi));
			msiProperties.Append(string.Format(" {0} \"{1}\"", AppServerInstallerSessionName.RestApiUser, installProperties.AppServerService.UserName));
			// The password gets the same quote doubling as the Web API arguments, so HideSecret
			// can mask it in the log.
			msiProperties.Append(string.Format(" {0} \"{1}\"", AppServerInstallerSessionName.RestApiPassword, installProperties.AppServerService.Password.Replace("\"", "\"\"")));
			msiProperties.Append(string.Format(" {0} \"{1}\"", AppServerInstallerSessionName.RestApiDomain, installProperties.AppServerService.DomainName));
			return msiProperties.ToString();
		}

		/// <summary>
		/// Same binding read for the DataMover API site; it fills DataMoverApiPort and
		/// SelrifenDataMoverApiSiteHostname.
		/// </summary>
		private static void UpdateInstallerPropertiesWithSelrifenDataMoverApiSiteBindingInformation(InstallProperties installProperties)
		{
			ServerManager serverManager = new ServerManager();
			if (serverManager.Sites.ToList().Exists(x => x.Name == IISConfigurationHelper.SelrifenDataMoverApiSiteName))
			{
				string[] items = serverManager.Sites[IISConfigurationHelper.SelrifenDataMoverApiSiteName].Bindings[0].BindingInformation.Split(':');
				if (items.Length > 1)
				{
					int httpPort = -1;
					if (int.TryParse(items[1], out httpPort))
					{
						installProperties.IisProperties.DataMoverApiPort = httpPort;
					}
				}
				if (items.Length > 2)
				{
					installProperties.IisProperties.SelrifenDataMoverApiSiteHostname = items[2];
				}
			}
		}

		#endregion ApplicationServerCustomActions

		#region RunCustomAction

		/// <summary>
		/// Runs the install chain for one product on a single reused Process object, waiting for
		/// each step to exit before starting the next. Null form or properties throw before
		/// anything starts. Any exception after that makes it return -1; otherwise it returns 0, as
		/// no exit code is checked.
		/// </summary>
		private static int RunInstaller(InstallerToRun installerToRun, InstallerForm installerForm)
		{
			if (installerForm == null
				|| installerForm.InstallProperties == null)
			{
				throw new ApplicationException("Null install properties found");
			}

			InstallProperties installProperties = installerForm.InstallProperties;

			try
			{
				Process process = new Process();
				process.StartInfo.UseShellExecute = true;
				process.StartInfo.CreateNoWindow = true;
				process.StartInfo.FileName = MsiInstaller;
				// Any value other than DataCollector takes the application server path.
				process.StartInfo.Arguments = installerToRun == InstallerToRun.DataCollector ? GetDcsMsiInstallProperties(installProperties) : GetAppServerMsiInstallProperties(installProperties);
				WriteLog(string.Format("Installing {0}...", installerToRun), false);
				if (installProperties.UseVerboseLogsForMsiInstallers)
				{
					WriteLog(string.Format("{0} {1}", MsiInstaller, process.StartInfo.Arguments));
				}
				// The window is positioned after Start, because it needs the running process's
				// window, and before WaitForExit, which blocks until msiexec ends.
				process.Start();
				SetProcessWindowPosition(process, installerForm.Location);
				process.WaitForExit();
				WriteLog(string.Format("Installing {0} finished.", installerToRun), false);

				// The check reads the arguments of the step that just finished, so it has to run
				// before Arguments is replaced below.
				if (installerToRun == InstallerToRun.DataCollector
					&& process.StartInfo.Arguments.Contains(DataCollectionInstallerSessionName.IsInstallInstallerService + "=\"1\""))
				{
					WriteLog("Installing Installer Service...", false);
					process.StartInfo.Arguments = GetInstallerServiceMsiInstallProperties(installProperties);
					if (installProperties.UseVerboseLogsForMsiInstallers)
					{
						WriteLog(string.Format("{0} {1}", MsiInstaller, process.StartInfo.Arguments));
					}
					// Start on the same Process object launches a new process with the updated
					// StartInfo.
					process.Start();
					SetProcessWindowPosition(process, installerForm.Location);
					process.WaitForExit();
					WriteLog("Installing Installer Service finished.", false);
				}

				if (installerToRun == InstallerToRun.AppServer)
				{
					WriteLog("Installing DataMover...", false);
					// Switches the reused process from msiexec to the bootstrapper; the FileName
					// is set back to msiexec before the Web API step.
					process.StartInfo.FileName = DataMoverBootStrapper;
					process.StartInfo.Arguments = GetDataMoverInstallProperties(installProperties);
					if (installProperties.UseVerboseLogsForMsiInstallers)
					{
						// The password is masked only in this log line; the arguments passed to
						// the process keep it.
						WriteLog(string.Format("{0} {1}", DataMoverBootStrapper, HideSecret(process.StartInfo.Arguments, installProperties.AppServerService.Password)));
					}
					// The Hidden window style stays set for the Web API step that follows, and
					// neither step calls SetProcessWindowPosition.
					process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
					process.Start();
					process.WaitForExit();
					WriteLog("Installing DataMover finished.", false);

					// Do Something with SelrifenWebApi
					WriteLog("Installing WebApi...", false);
					process.StartInfo.FileName = MsiInstaller;
					// Called without upgrade mode, so it uses the port and host name already in
					// the properties. RunUpgradeByUninstallAndInstall fills these from the live
					// IIS bindings before calling here.
					process.StartInfo.Arguments = GetSelrifenApiInstallProperties(installProperties);
					if (installProperties.UseVerboseLogsForMsiInstallers)
					{
						WriteLog(string.Format("{0} {1}", SelrifenWebApiMsi, HideSecret(process.StartInfo.Arguments, installProperties.AppServerService.Password)));
					}
					process.Start();
					process.WaitForExit();
					WriteLog("Installing WebApi finished.", false);
				}
				// Reaching here means every process started and exited; failures inside the
				// packages are not reported through this value.
				return 0;
			}
			catch (Exception)
			{
				return -1;
			}
		}

		/// <summary>
		/// Builds reinstall arguments for the data collection package. It sends a smaller set of
		/// properties than the fresh install: mainly the database, authentication and master
		/// settings, plus the installer service flag.
		/// </summary>
		private static string GetDcsMsiUpgradeProperties(InstallProperties installProperties)
		{
			if (installProperties == null)
			{
				throw new ApplicationException("Null install properties found");
			}

			StringBuilder msiProperties = new StringBuilder(string.Format(" /i  \"{0}\" REINSTALLMODE=vamus REINSTALL=ALL /norestart {1} \"{2}\\{3}\" ", DataCollectionMsi, GetMsiLogsOption(installProperties.UseVerboseLogsForMsiInstallers), Environment.GetEnvironmentVariable("TEMP"), DataCollectionUpgradeLog));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", CommonInstallerSessionName.DatabaseExists, installProperties.DatabaseProperties.CreatedDatabase ? Constants.Zero : Constants.One));
			string errorMessage;
			string masterDcsDetails;
			bool isRestMisMaster = false;

			// As in the fresh install, RDC mode never marks this machine master; otherwise a newly
			// created database or IsMasterDcs decides.
			if (installProperties.DataCollectionService.IsRdcMode)
			{
				isRestMisMaster = false;
			}
			else
			{
				isRestMisMaster = installProperties.DatabaseProperties.CreatedDatabase
					|| CustomActionHelper.IsMasterDcs(installProperties.GetDatabaseConnectionSettings(), installProperties.FqHostName, out errorMessage, out masterDcsDetails);
			}

			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.MasterDcs, isRestMisMaster ? Constants.One : Constants.Zero));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.SqlServer, installProperties.DatabaseProperties.SqlServerName));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.SqlInstance, installProperties.DatabaseProperties.SqlInstance));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.SqlDatabase, installProperties.DatabaseProperties.DatabaseName));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.SqlAuthType, installProperties.DatabaseProperties.IsWindowAuth ? Constants.Zero : Constants.One));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.DbAuthType, ((int)installProperties.DatabaseProperties.DbAuthentication).ToString()));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.DbAccountType, ((int)installProperties.DatabaseProperties.DbAccountType).ToString()));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.SqlUser, installProperties.DatabaseProperties.SqlUserName));
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.SqlEncryptedPassword, installProperties.DatabaseProperties.EncryptedSqlPassword));
			// RunUpgrade looks for this NAME="1" text to decide whether to reinstall the installer
			// service package too.
			msiProperties.Append(string.Format(" {0}=\"{1}\" ", DataCollectionInstallerSessionName.IsInstallInstallerService, installProperties.DataCollectionService.IsInstallInstallerService ? "1" : "0"));

			return msiProperties.ToString();
		}

		/// <summary>
		/// Reinstalls the installer service package with only command switches; no properties are
		/// passed, so msiexec's reinstall works from the values it already holds for the installed
		/// product.
		/// </summary>
		private static string GetMsiInstallerServiceUpgradeProperties(InstallProperties installProperties)
		{
			if (installProperties == null)
			{
				throw new ApplicationException("Null install properties found");
			}

			StringBuilder msiProperties = new StringBuilder(string.Format(" /i  \"{0}\" REINSTALLMODE=vamus REINSTALL=ALL /passive /norestart {1} \"{2}\\{3}\" ", InstallerServiceMsi, GetMsiLogsOption(installProperties.UseVerboseLogsForMsiInstallers), Environment.GetEnvironmentVariable("TEMP"), InstallerServiceMsiUpgradeLog));

			return msiProperties.ToString();
		}

		/// <summary>
		/// Reinstall plus upgrade mode: the reinstall switches and a fresh read of the main site
		/// binding into the properties.
		/// </summary>
		private static string GetAppServerMsiUpgradeProperties(InstallProperties installProperties)
		{
			return GetAppServerMsiInstallProperties(installProperties, true, true);
		}

		/// <summary>
		/// Called ahead of the uninstall in RunUpgradeByUninstallAndInstall, so the reinstall's
		/// DbOdbcDriver carries the driver name read from the existing installation. A missing
		/// registry value leaves the current property unchanged.
		/// </summary>
		private static void UpdateInstallPropertiesBeforeUninstall(InstallProperties installProperties)
		{
			if (installProperties == null)
			{
				return;
			}

			var odbcDriverRegKey = RegistryHelper.GetLocalMachineRegistryString(SelrifenRegistryKey.BeDbMsSqlOdbcDriverRegKey);

			if (odbcDriverRegKey != null)
			{
				installProperties.DbOdbcDriver = odbcDriverRegKey;
			}
		}

		/// <summary>
		/// The logon-as-service check comes first and throws when it fails, so no uninstall starts;
		/// that exception reaches the caller instead of becoming -1.
		/// </summary>
		public static int RunDcsUpgrade(InstallerForm installerForm)
		{
			CheckDomainUserLogonAsServices(installerForm, TypeOfInstallation.DCS);

			return RunUpgradeByUninstallAndInstall(installerForm, TypeOfInstallation.DCS);
		}

		/// <summary>
		/// Same order as the data collection upgrade: check the service account right, then
		/// uninstall and reinstall.
		/// </summary>
		public static int RunAppServerUpgrade(InstallerForm installerForm)
		{
			CheckDomainUserLogonAsServices(installerForm, TypeOfInstallation.AppServ);

			return RunUpgradeByUninstallAndInstall(installerForm, TypeOfInstallation.AppServ);
		}

		/// <summary>
		/// For the product being upgraded, checks that the chosen domain account can log on as a
		/// service. LocalSystem accounts return at once; a failed check throws "Installation
		/// aborted".
		/// </summary>
		private static void CheckDomainUserLogonAsServices(InstallerForm installerForm, TypeOfInstallation typeOfInstallation)
		{
			if (installerForm == null
				|| installerForm.InstallProperties == null)
			{
				throw new ApplicationException("Null install properties found");
			}

			var domainName = string.Empty;
			var userName = string.Empty;
			var targetServiceName = string.Empty;

			// Only the block that matches typeOfInstallation fills the account details; any other
			// value leaves them empty and still runs the check.
			if (typeOfInstallation == TypeOfInstallation.AppServ)
			{
				if (!installerForm.InstallProperties.AppServerService.DomainAccountSelected)
				{
					return;
				}

				domainName = installerForm.InstallProperties.AppServerService.DomainName;
				userName = installerForm.InstallProperties.AppServerService.UserName;
				targetServiceName = "Selrifen AppServer";
			}

			if (typeOfInstallation == TypeOfInstallation.DCS)
			{
				if (!installerForm.InstallProperties.DataCollectionService.DomainAccountSelected)
				{
					return;
				}

				domainName = installerForm.InstallProperties.DataCollectionService.DomainName;
				userName = installerForm.InstallProperties.DataCollectionService.UserName;
				targetServiceName = "Selrifen DCS";
			}

			var logonAsServiceCheck = false;
			// From a worker thread the check is sent to the form's UI thread with BeginInvoke, and
			// EndInvoke blocks until it returns its bool; on the UI thread it is called directly.
			if (installerForm.InvokeRequired)
			{
				Func<InstallerForm, string, string, string, bool> function = DomainUserLogOnAsServiceCheck.Check;
				var ar = installerForm.BeginInvoke(function, installerForm, domainName, userName, targetServiceName);
				logonAsServiceCheck = (bool)installerForm.EndInvoke(ar);
			}
			else
			{
				logonAsServiceCheck = DomainUserLogOnAsServiceCheck.Check(installerForm, domainName, userName, targetServiceName);
			}

			if (!logonAsServiceCheck)
			{
				throw new ApplicationException("Installation aborted");
			}
		}

		/// <summary>
		/// In-place upgrade through msiexec reinstall mode, using the same single-process,
		/// one-step-at-a-time pattern and the same 0 or -1 result as RunInstaller. For the
		/// application server, the Web API package is removed and installed again, not reinstalled.
		/// </summary>
		private static int RunUpgrade(InstallerToRun installerToRun, InstallerForm installerForm)
		{
			if (installerForm == null
				|| installerForm.InstallProperties == null)
			{
				throw new ApplicationException("Null install properties found");
			}

			InstallProperties installProperties = installerForm.InstallProperties;

			try
			{
				Process process = new Process();
				process.StartInfo.UseShellExecute = true;
				process.StartInfo.CreateNoWindow = true;
				process.StartInfo.FileName = MsiInstaller;
				// The application server arguments here run in upgrade mode, so the live IIS
				// binding for the main site replaces the port and host name in the properties.
				process.StartInfo.Arguments = installerToRun == InstallerToRun.DataCollector ? GetDcsMsiUpgradeProperties(installProperties) : GetAppServerMsiUpgradeProperties(installProperties);
				if (installProperties.UseVerboseLogsForMsiInstallers)
				{
					WriteLog(string.Format("{0} {1}", MsiInstaller, process.StartInfo.Arguments));
				}
				process.Start();
				SetProcessWindowPosition(process, installerForm.Location);
				process.WaitForExit();

				// The flag is checked against the arguments just run, before they are replaced
				// with the installer service reinstall switches.
				if (installerToRun == InstallerToRun.DataCollector
					&& process.StartInfo.Arguments.Contains(DataCollectionInstallerSessionName.IsInstallInstallerService + "=\"1\""))
				{
					process.StartInfo.Arguments = GetMsiInstallerServiceUpgradeProperties(installProperties);
					if (installProperties.UseVerboseLogsForMsiInstallers)
					{
						WriteLog(string.Format("{0} {1}", MsiInstaller, process.StartInfo.Arguments));
					}
					process.Start();
					SetProcessWindowPosition(process, installerForm.Location);
					process.WaitForExit();
				}

				if (installerToRun == InstallerToRun.AppServer)
				{
					// 52011
					string dataMoverPropeties = GetDataMoverInstallProperties(installProperties, true);
					// A separate process object is used for the Web API removal, so the main
					// process's StartInfo is left as it was.
					Process uninstallSelrifenApiMsiProcess = new Process()
					{
						StartInfo =
						{
							UseShellExecute = true,
							CreateNoWindow = true,
							FileName = MsiInstaller
						}
					};
					// Both property strings are built before the Web API uninstall below runs, so
					// their binding lookups in upgrade mode see the IIS state from before that
					// uninstall.
					string selrifenMsiInstallProperties = GetSelrifenApiInstallProperties(installProperties, true);
					// Upgrade for Selrifen Web Api is uninstall and reinstall.
					uninstallSelrifenApiMsiProcess.StartInfo.Arguments = String.Format(" /x \"{0}\" /qn", SelrifenWebApiMsi);
					// /x with /qn removes the Web API package silently; it has to finish before
					// the new Web API install starts further down.
					uninstallSelrifenApiMsiProcess.Start();
					uninstallSelrifenApiMsiProcess.WaitForExit();
					process.StartInfo.FileName = DataMoverBootStrapper;
					process.StartInfo.Arguments = dataMoverPropeties;
					if (installProperties.UseVerboseLogsForMsiInstallers)
					{
						WriteLog(string.Format("{0} {1}", DataMoverBootStrapper, HideSecret(process.StartInfo.Arguments, installProperties.AppServerService.Password)));
					}
					// Hidden applies to this bootstrapper run and also to the Web API install that
					// follows on the same process object.
					process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
					process.Start();
					process.WaitForExit();

					// For Selrifen Web Api.
					process.StartInfo.FileName = MsiInstaller;
					// Uses the string built before the uninstall, holding the binding values read
					// at that time.
					process.StartInfo.Arguments = selrifenMsiInstallProperties;
					if (installProperties.UseVerboseLogsForMsiInstallers)
					{
						WriteLog(string.Format("{0} {1}", MsiInstaller, HideSecret(process.StartInfo.Arguments, installProperties.AppServerService.Password)));
					}
					process.Start();
					process.WaitForExit();
				}

				// As in RunInstaller, 0 means only that every step started and exited without an
				// exception.
				return 0;
			}
			catch (Exception)
			{
				return -1;
			}
		}

		/// <summary>
		/// Looks up a Windows service by name and, when it is not already stopped, stops it (start
		/// false) and waits up to 30 seconds for the Stopped state. Any error, such as an unknown
		/// service name or the wait timing out, is logged and not rethrown, so callers go on
		/// regardless.
		/// </summary>
		public static void StopStartService(string serviceName, bool start)
		{
			try
			{
				using (ServiceController sc = new ServiceController(serviceName))
				{
					// A service already in the Stopped state is only logged, and no control
					// request is sent.
					if (sc.Status != ServiceControllerStatus.Stopped)
					{
						WriteLog("Stopping service: " + serviceName, false);
						if (start)
						{
							sc.Start();
						}
						else
						{
							sc.Stop();
						}
						// WaitForStatus throws a timeout exception if the state is not reached in
						// 30 seconds; the catch below logs it.
						sc.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
						WriteLog("Service stopped successfully.", false);
					}
					else
					{
						WriteLog("Service " + serviceName + " is already stopped.", false);
					}
				}
			}
			catch (Exception e)
			{
				WriteLog("An error occurred while stopping the service: " + e.Message, false);
			}
		}

		/// <summary>
		/// Upgrade by full removal and fresh install. It stops the PelroRix service, captures
		/// registry and IIS binding values, uninstalls the product and its companion package, and
		/// reinstalls with the captured values. It returns 0 only when the product is gone after
		/// the uninstall and present again after the install, and -1 otherwise.
		/// </summary>
		private static int RunUpgradeByUninstallAndInstall(InstallerForm installerForm, TypeOfInstallation typeOfInstallation)
		{
			if (installerForm == null
				|| installerForm.InstallProperties == null)
			{
				throw new ApplicationException("Null install properties found");
			}

			// The stop result is not checked: StopStartService logs its own errors and this method
			// carries on.
			StopStartService("PelroRix", false);

			// Must run before the uninstall so the ODBC driver name from the current installation
			// goes into the reinstall properties.
			UpdateInstallPropertiesBeforeUninstall(installerForm.InstallProperties);

			// Binding values are gathered into this separate object, not into the form's
			// properties; they are copied across only in the application server branch below,
			// after the settings are stored.
			var dbInstallProperties = InstallProperties.GetInstance();

			// All three IIS bindings are read before any uninstall runs, so the reinstall can
			// reuse the current ports and host names.
			if (typeOfInstallation == TypeOfInstallation.AppServ)
			{
				UpdateInstallerPropertiesWithSelrifenDataMoverApiSiteBindingInformation(dbInstallProperties);
				UpdateInstallerPropertiesWithSelrifenSiteBindingInformation(dbInstallProperties);
				UpdateInstallerPropertiesWithSelrifenApiSiteBindingInformation(dbInstallProperties); // 52011
			}

			CheckInstallation checkInstallation = new CheckInstallation();

			Process unInstallMsiProcess = new Process();
			unInstallMsiProcess.StartInfo.UseShellExecute = true;
			unInstallMsiProcess.StartInfo.CreateNoWindow = true;
			unInstallMsiProcess.StartInfo.FileName = MsiInstaller;
			// Removes the installed product by its product code; /qn runs silently, /norestart
			// prevents a reboot, and REMOVE=ALL removes every feature.
			unInstallMsiProcess.StartInfo.Arguments = string.Format("/x {0} /qn /norestart REMOVE=ALL", typeOfInstallation == TypeOfInstallation.DCS ? CheckInstallation.DataCollectionProductCode : CheckInstallation.ApplicationServerProductCode);
			if (installerForm.InstallProperties.UseVerboseLogsForMsiInstallers)
			{
				WriteLog(string.Format("{0} {1}", MsiInstaller, unInstallMsiProcess.StartInfo.Arguments));
			}
			unInstallMsiProcess.Start();
			unInstallMsiProcess.WaitForExit();
			// The exit code is only logged; the decision further down is made by
			// CheckInstallation, not by this code.
			WriteLog(string.Format("{0} uninstalling {1}", typeOfInstallation, unInstallMsiProcess.ExitCode == 0 ? "succeeded!" : string.Format("failed with code {0}", unInstallMsiProcess.ExitCode)));

			if (typeOfInstallation == TypeOfInstallation.DCS)
			{
				// Uninstall Installer Service
				WriteLog("Uninstalling " + InstallerServiceMsi + "...", false);
				// The same process object is reused with new arguments to remove the installer
				// service package by its file name.
				unInstallMsiProcess.StartInfo.Arguments = string.Format(" /x \"{0}\" /qn", InstallerServiceMsi);
				unInstallMsiProcess.Start();
				unInstallMsiProcess.WaitForExit();
				WriteLog("Uninstalling " + InstallerServiceMsi + " finished.", false);
			}

			if (typeOfInstallation == TypeOfInstallation.AppServ)
			{
				// 52011
				// Upgrade for Selrifen Web Api is uninstall and reinstall.
				WriteLog("Uninstalling " + SelrifenWebApiMsi + "...", false);
				// Removes the Web API package so that RunInstaller installs it fresh with the
				// captured binding values.
				unInstallMsiProcess.StartInfo.Arguments = String.Format(" /x \"{0}\" /qn", SelrifenWebApiMsi);
				unInstallMsiProcess.Start();
				unInstallMsiProcess.WaitForExit();
				WriteLog("Uninstalling " + SelrifenWebApiMsi + " finished.", false);
			}

			switch (typeOfInstallation)
			{
				case TypeOfInstallation.DCS:
					// The reinstall is attempted only if the uninstall really removed the product;
					// if it is still detected, the method falls through to -1.
					if (!checkInstallation.DataCollectionInstalled())
					{
						// Stores the form's data collection settings before RunInstaller builds
						// its arguments from the form's properties.
						installerForm.StoreDcsInstallSettings();
						RunInstaller(InstallerToRun.DataCollector, installerForm);
						// RunInstaller's own result is ignored; success means the product is
						// detected again, which also writes the upgraded marker to the registry.
						if (checkInstallation.DataCollectionInstalled())
						{
							// Start of Upgrade code
							RegistryHelper.SetLocalMachineRegistryValue(string.Format("{0}{1}", DalneNoRegistryKey.DataCollectionInstallSettingsRegKey, DalneNoRegistryKey.UpgradedName), DalneNoRegistryKey.UpgradedName);
							// End of Upgrade code
							return 0;
						}
					}
					break;

				case TypeOfInstallation.AppServ:
					if (!checkInstallation.ApplicationServerInstalled())
					{
						// The captured ports and host names are copied in after
						// StoreAppServerInstallSettings, so they are the values in place when
						// RunInstaller builds the application server, DataMover and Web API
						// arguments.
						installerForm.StoreAppServerInstallSettings();
						installerForm.InstallProperties.IisProperties.HttpPort = dbInstallProperties.IisProperties.HttpPort;
						installerForm.InstallProperties.IisProperties.SelrifenSiteHostname = dbInstallProperties.IisProperties.SelrifenSiteHostname;
						installerForm.InstallProperties.IisProperties.DataMoverApiPort = dbInstallProperties.IisProperties.DataMoverApiPort;
						installerForm.InstallProperties.IisProperties.SelrifenDataMoverApiSiteHostname = dbInstallProperties.IisProperties.SelrifenDataMoverApiSiteHostname;
						// For Selrifen Api Msi Install
						installerForm.InstallProperties.IisProperties.SelrifenApiPort = dbInstallProperties.IisProperties.SelrifenApiPort;
						// Example: a Web API site bound to *:9000:api.local gives port 9000 and
						// host api.local for the new install. A zero port would be replaced by the
						// package default in GetSelrifenApiInstallProperties.
						installerForm.InstallProperties.IisProperties.SelrifenApiSiteHostname = dbInstallProperties.IisProperties.SelrifenApiSiteHostname;
						RunInstaller(InstallerToRun.AppServer, installerForm);
						// Same rule as the data collection branch: detection after the install
						// decides success and the registry upgraded marker.
						if (checkInstallation.ApplicationServerInstalled())
						{
							// Start of Upgrade code
							RegistryHelper.SetLocalMachineRegistryValue(string.Format("{0}{1}", DalneNoRegistryKey.AppServerInstallSettingsRegKey, DalneNoRegistryKey.UpgradedName), DalneNoRegistryKey.UpgradedName);
							// End of Upgrade code
							return 0;
						}
					}
					break;
			}
			// Reached when the product survived the uninstall, the reinstall left it undetected,
			// or typeOfInstallation matched neither case.
			return -1;
		}

		#endregion RunCustomAction

		/// <summary>
		/// Gives the msiexec logging switch that the builders put just before the quoted log path.
		/// </summary>
		private static string GetMsiLogsOption(bool useVerboseOption)
		{
			if (useVerboseOption == false)
			{
				// /lemo logs only error messages, out-of-memory or fatal exit information, and
				// out-of-disk-space messages.
				return "/lemo";
			}

			// /l*v logs all information in verbose form, which makes much larger log files.
			return "/l*v";
		}
	}
}
