/*
 * Exposes a backup-collector plugin whose user-set properties choose a GAP data source (CSV file,
 * CSV over HTTP, Microsoft SQL or ODBC in the factory switch) and describe how to reach and parse
 * it. TestConnection and CollectBackupLog both copy these properties into a GapServerProperties
 * object through CreateGapInstance, which also builds a culture for number parsing and picks the
 * matching IGapPlugin implementation. Collection first configures CaptureUtil from the Capture
 * mode. It then passes the live GAP source, or none in playback mode, through MapperForCapture and
 * BackupJobMapper, and submits the resulting clients, jobs and latest completion date to the
 * repository.
 */
namespace GAP
{
	using System;
	using System.Linq;
	using System.Security.Principal;
	using System.Text.RegularExpressions;
	using System.Collections.Generic;
	using Selrifen.ManagedAPI;
	using Selrifen.ManagedAPI.Extensions;
	using Selrifen.Capture;
	using Capture = Selrifen.Capture.Capture;
	using Gap;
	using Gap.Dto;
	using Gap.Mappers;
    using System.Globalization;

    /// <summary>
    /// GAP backup collector plugin
    /// </summary>
    [Plugin("GAP", "21", "Selrifen", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>51</MinSupportedRevision><MaxSupportedRevision>51</MaxSupportedRevision><EnumRevision>51</EnumRevision></RevisionDescriptor>")]
	public class GAP : SelrifenPlugin, ITestConnection, IBackupCollector
	{
		#region Plugin Properties

		/// <summary>
		/// Product on GAP plugin
		/// </summary>
		[PluginProperty(Description = "Data Source", Default = GapProduct.CSV_FS)]
		public GapProduct Product { get; set; }

		/// <summary>
		/// Username
		/// </summary>
		[PluginProperty(Description = "User Name", Default = "", DropDown = DropDown.Editable)]
		public string Username { get; set; }

		/// <summary>
		/// Password
		/// </summary>
		[PluginProperty(Description = "Password", IsPassword = true, DropDown = DropDown.Editable)]
		public string Password { get; set; }

		/// <summary>
		/// File Path
		/// </summary>
		[PluginProperty(Description = "File Path", Default = "", DropDown = DropDown.Editable, MasterPropertyId = "Product", VisibleIfEqualToValue = new object[] {GapProduct.CSV_FS})]
		public string FilePath { get; set; }

		/// <summary>
		/// File URL
		/// </summary>
		[PluginProperty(Description = "File URL", Default = "", DropDown = DropDown.Editable, MasterPropertyId = "Product", VisibleIfEqualToValue = new object[] {GapProduct.CSV_HTTP})]
		public string FileURL { get; set; }
		
		/// <summary>
		/// Separator
		/// </summary>
		[PluginProperty(Description = "Field Separator (delimiter)", Default = FieldSeparator.Comma, MasterPropertyId = "Product", VisibleIfEqualToValue = new object[] {GapProduct.CSV_FS, GapProduct.CSV_HTTP})]
		public FieldSeparator Separator { get; set; }

		/// <summary>
		/// DefaultAuthenticationMode
		/// </summary>
		[PluginProperty(Description = "Database Authentication", Default = Authentication.SQL, MasterPropertyId = "Product", VisibleIfEqualToValue = new object[] {GapProduct.MicrosoftSQL})]
		public Authentication DatabaseAuthentication { get; set; }

		/// <summary>
		/// SQLServerName
		/// </summary>
		[PluginProperty(Description = "SQL Server Name", Default = "", DropDown = DropDown.Editable, MasterPropertyId = "Product", VisibleIfEqualToValue = new object[] {GapProduct.MicrosoftSQL})]
		public string SQLServerName { get; set; }

		/// <summary>
		/// SQLInstance
		/// </summary>
		[PluginProperty(Description = "SQL Instance", Default = "", DropDown = DropDown.Editable, MasterPropertyId = "Product", VisibleIfEqualToValue = new object[] {GapProduct.MicrosoftSQL})]
		public string SQLInstance { get; set; }

		/// <summary>
		/// SQLDatabase
		/// </summary>
		[PluginProperty(Description = "SQL Database", Default = "", DropDown = DropDown.Editable, MasterPropertyId = "Product", VisibleIfEqualToValue = new object[] {GapProduct.MicrosoftSQL})]
		public string SQLDatabase { get; set; }

		/// <summary>
		/// CustomOdbcConnectionString
		/// </summary>
		[PluginProperty(Description = "ODBC Connection String", Default = "", DropDown = DropDown.Editable, MasterPropertyId = "Product", VisibleIfEqualToValue = new object[] {GapProduct.ODBC})]
		public string CustomOdbcConnectionString { get; set; }

		/// <summary>
		/// Instance
		/// </summary>
		[PluginProperty(Description = "GAP Instance", Default = "", DropDown = DropDown.Editable, MasterPropertyId = "Product", VisibleIfEqualToValue = new object[] {GapProduct.ODBC})]
		public string Instance { get; set; }

		/// <summary>
		/// SQLQueryOption
		/// </summary>
		[PluginProperty(Description = "SQL Query Option", Default = SQLQueryOption.Undefined, MasterPropertyId = "Product", VisibleIfEqualToValue = new object[] {GapProduct.MicrosoftSQL, GapProduct.ODBC})]
		public SQLQueryOption SqlQueryOption { get; set; }

		/// <summary>
		/// SQLQueryString
		/// </summary>
		[PluginProperty(Description = "SQL Query String", Default = "", IsTextArea = true, DropDown = DropDown.Editable, MasterPropertyId = "SqlQueryOption", VisibleIfEqualToValue = new object[] {SQLQueryOption.SQLString})]
		public string SQLQueryString { get; set; }

		/// <summary>
		/// SQLQueryPathFile
		/// </summary>
		[PluginProperty(Description = "SQL Query File Path", Default = "", DropDown = DropDown.Editable, MasterPropertyId = "SqlQueryOption", VisibleIfEqualToValue = new object[] { SQLQueryOption.SQLFile})]
		public string SQLQueryPathFile { get; set; }
		
		/// <summary>
		/// SQLQueryTimeout
		/// </summary>
		[PluginProperty(Description = "SQL Query Timeout(Seconds)", Default = 7200, DropDown = DropDown.Editable, MasterPropertyId = "Product", VisibleIfEqualToValue = new object[] {GapProduct.MicrosoftSQL, GapProduct.ODBC})]
		public int SQLQueryTimeout { get; set; }

		/// <summary>
		/// Date Format
		/// </summary>
		[PluginProperty(Description = "Date Format", Default = GapDateFormat.Y_M_D)]
		public GapDateFormat DateFormat { get; set; }

		/// <summary>
		/// Number Format
		/// </summary>
		[PluginProperty(Description = "Number Format", Default = NumberFormat.GComma_DPeriod)]
		public NumberFormat NumFormat { get; set; }

		/// <summary>
		/// Capture.
		/// </summary>
		[PluginProperty(Description = "Capture mode", Default = Capture.None, IsHidden = true)]
		public Capture Capture { get; set; }
		#endregion

		#region internal properties
		private GapClientDataSource DataSource { get; set; }

		/// <summary>
		/// Holds the source built by the latest TestConnection or DoCollectBackupLog call; each
		/// such call overwrites it, except playback collection, which leaves it as it was.
		/// </summary>
		private IGapPlugin _gapPlugin { get; set; }
		#endregion

		#region Test Connection
		/// <summary>
		/// Tests the connection.
		/// </summary>
		public void TestConnection()
		{
			Logger.LogDomInfo("Testing GAP Connection...");
			// The source is built outside the try block, so an unknown Product or a failing source
			// constructor reaches the caller unwrapped rather than as a TestConnectionException.
			this._gapPlugin = CreateGapInstance(this);
			try
			{
				// Any failure from the source's own test is logged and rethrown as
				// TestConnectionException with the original message as its text.
				this._gapPlugin.TestConnection();
			}
			catch(Exception exc)
			{
				Logger.LogDomError(exc.Message);
				throw new TestConnectionException(exc.Message);
			}
		}
		#endregion

		#region GetBuildFromManagedPlugin
		/// <summary>
		/// Gets the build number of the plugin.
		/// </summary>
		/// <returns>Build number.</returns>
		public string GetBuildFromManagedPlugin()
		{
			// Fixed build string; InitializeCaptureUtil passes it to CaptureUtil as the plugin
			// version.
			return "26A34414";
		}
		#endregion

		#region Collect Backup Log
		/// <summary>
		/// Collects the backup log.
		/// </summary>
		public void CollectBackupLog()
		{
			Logger.LogInfo("CollectBackupLog managed plugin entry point...");
			// CaptureUtil gets its version, directory and flag before DoCollectBackupLog creates
			// any mapper, so collection runs with capture already configured.
			InitializeCaptureUtil();

			try
			{
				DoCollectBackupLog(BackupUpdateType.BackupLog);
			}
			catch(Exception exc)
			{
				// Every failure, including a CollectBackupException raised by the source, is
				// rewrapped, so the caller sees one generic message followed by the inner message
				// on a new line.
				throw new CollectBackupException(string.Format("Error found while collecting backup data. Please review log for detail.{0}Error: {1}", Environment.NewLine, exc.Message));
			}
		}

		private void DoCollectBackupLog(BackupUpdateType backupUpdateType)
		{
			Logger.LogDomInfo("DoCollectBackupLog process...");
			// Stays null in playback mode, so MapperForCapture is given no live GAP mapper in that
			// case.
			MapperForGap gap = null;

			if(Capture != Capture.Playback)
			{
				this._gapPlugin = CreateGapInstance(this);
				gap = new MapperForGap(this._gapPlugin, backupUpdateType);
			}

			// Jobs come from the capture mapper in every mode; BackupJobMapper then exposes the
			// BackupJob list, the client list and the latest completion date used below.
			MapperForCapture capture = new MapperForCapture(backupUpdateType, gap);
			BackupJobMapper jobs = new BackupJobMapper(capture.GetBackupJobs());

			Logger.LogInfo("Converting GAP jobs activities to Selrifen jobs...");
			List<BackupJob> backupJobs = jobs.GetBackupJobs();
			// Nothing reaches the repository when the mapping yields null or no jobs, not even
			// clients or a completion date.
			if (backupJobs != null && backupJobs.Any())
			{
				// Clients are inserted before the jobs are submitted, and the latest completion
				// date is set only if both earlier calls return without throwing.
				if (jobs.Clients.Any())
				{
				Logger.LogInfo("Submitting clients to repository...");
					Repository.Client.BulkInsert(jobs.Clients);
				}

				Logger.LogInfo("Submitting backup jobs to repository...");
				Repository.SubmitBackupJobs(backupJobs);

				Logger.LogInfo("Setting Latest Completion Date");
				Repository.SetLatestCompletionDate(jobs.LatestCompletionDate);
			}
		}
		#endregion

		#region Create GAP Instance
		/// <summary>
		/// Creates the gap instance.
		/// </summary>
		/// <param name="gap">The gap.</param>
		/// <returns></returns>
		private static IGapPlugin CreateGapInstance(GAP gap)
		{
			// Copies every plugin property the sources use into one GapServerProperties; Server
			// and TimeZone are inherited plugin members, and CultureProvider is derived from
			// NumFormat.
			GapServerProperties result = new GapServerProperties
			{
				Product = gap.Product,
				GapInstance = gap.Instance,
				UserName = gap.Username,
				Password = gap.Password,
				SqlQueryOption = gap.SqlQueryOption,
				SQLQueryPathFile = gap.SQLQueryPathFile,
				SQLQueryString = gap.SQLQueryString,
				SQLQueryTimeout = gap.SQLQueryTimeout,
				CustomOdbcConnectionString = gap.CustomOdbcConnectionString,
				DatabaseAuthentication = gap.DatabaseAuthentication,
				SQLServerName = gap.SQLServerName,
				SQLInstance = gap.SQLInstance,
				SQLDatabase = gap.SQLDatabase,
				DateFormat = gap.DateFormat,
				FilePath = gap.FilePath,
				FileURL = gap.FileURL,
				Separator = gap.Separator,
				Server = gap.Server,
				TimeZone = gap.TimeZone,
				NumFormat = gap.NumFormat,
				CultureProvider = CreateCultureInfo(gap.NumFormat)
			};

			// Each source receives the shared properties plus the string value of its Product enum
			// as its description; a Product without a case is logged and raised as a plain
			// Exception.
			switch (result.Product)
			{
				case GapProduct.CSV_FS:
					return new GapCSV_FS(result, EnumExtensions.GetStringValue(result.Product));
				case GapProduct.CSV_HTTP:
					return new GapCSV_HTTP(result, EnumExtensions.GetStringValue(result.Product));
				case GapProduct.MicrosoftSQL:
					return new GapMicrosoftSQL(result, EnumExtensions.GetStringValue(result.Product));
				case GapProduct.ODBC:
					return new GapODBC(result, EnumExtensions.GetStringValue(result.Product)); 
				default:
					var errorMsg = "Server properties has not been implemented";
					Logger.LogDomError(string.Format("Gap - Create: {0}", errorMsg));
					throw new Exception(errorMsg);
			}
		}
		#endregion

		#region Capture
		/// <summary>
		/// Initializes the capture util.
		/// </summary>
		private void InitializeCaptureUtil()
		{
			string captureFlag;

			// Maps the Capture mode to a CaptureUtil flag: Capture gives "capture", Playback gives
			// "playback", and any other value, such as None, gives an empty flag.
			switch (Capture)
			{
				case Capture.Capture: captureFlag = "capture";
					Logger.LogDomInfo("Plugin is running in 'capture' mode");
					break;

				case Capture.Playback: captureFlag = "playback";
					Logger.LogDomInfo("Plugin is running in 'playback' mode");
					break;

				default: captureFlag = string.Empty;
					break;
			}

			// Version and directory are set in every mode, even when the flag is empty.
			CaptureUtil.SetPluginVersion("Gap", GetBuildFromManagedPlugin());
			CaptureUtil.SetCaptureDirectory(CapturePathActual);
			CaptureUtil.SetCaptureFlag(captureFlag);

			CaptureUtil.Get().GroupWritesInTransactions(true);
		}

		/// <summary>
		/// Capture files live in the repository's working directory; this cast requires Repository
		/// to be a SelrifenDataContext and throws InvalidCastException otherwise.
		/// </summary>
		private string CapturePathActual { get { return ((SelrifenDataContext)Repository).WorkingDir; } }	
		#endregion
		
		/// <summary>
		/// Builds a culture for parsing numbers by looking for tokens in the lowercased
		/// NumberFormat name. For GComma_DPeriod the name becomes "gcomma_dperiod", giving group
		/// code 1 and decimal code 1, so the result uses "," for grouping and "." for decimals.
		/// </summary>
		private static CultureInfo CreateCultureInfo(NumberFormat format)
		{
			// Works on a clone because a clone is writable, while changing NumberFormat on a
			// read-only culture throws; every other setting of the current culture is kept.
			CultureInfo cultureInfo = (CultureInfo)CultureInfo.CurrentCulture.Clone();
			System.Globalization.NumberFormatInfo numberFormatInfo = cultureInfo.NumberFormat;

			string nf = format.ToString().ToLowerInvariant();
			// Tokens are tested in order and the first match wins; a name with none of them yields
			// code 5, which leaves the current culture's group separator unchanged.
			int groupSeparator = nf.Contains("gcomma") ? 1 :
				nf.Contains("nogroup") ? 2 :
				nf.Contains("gblank") ? 3 :
				nf.Contains("gperiod") ? 4 : //GPERIOD
				5;

			// Likewise, a name with neither "dperiod" nor "dcomma" keeps the culture's own decimal
			// separator.
			int decimalSeparator = nf.Contains("dperiod") ? 1 :
				nf.Contains("dcomma") ? 2 :
				3;

			switch (groupSeparator)
			{
				case 1: numberFormatInfo.NumberGroupSeparator = ","; break;
				// No grouping: an empty separator plus group sizes {0}, which turns grouping off
				// when formatting.
				case 2: numberFormatInfo.NumberGroupSeparator = ""; numberFormatInfo.NumberGroupSizes = new int[] { 0 }; break;
				case 3: numberFormatInfo.NumberGroupSeparator = " "; break;
				case 4: numberFormatInfo.NumberGroupSeparator = "."; break;
				default: break;
			}

			switch (decimalSeparator)
			{
				case 1: numberFormatInfo.NumberDecimalSeparator = "."; break;
				case 2: numberFormatInfo.NumberDecimalSeparator = ","; break;
				default: break;
			}

			return cultureInfo;
		}
	}	
}
