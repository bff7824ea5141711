/*
 * Connects a backup-product collector to the host framework. The host fills in the attributed
 * configuration properties and then calls the interface methods to collect backup logs,
 * in-progress jobs, policies or media inventory, or to test connectivity. Each entry point picks
 * its data source from an update-mode property. It either builds a REST collector from a
 * RestApiProperties bag or hands the work to server-command, file-share or database collectors
 * made by the private factory helpers. Policies read from files are flattened here into client,
 * policy, schedule, link, target and copy arrays and bulk inserted into the repository. A static
 * flag shared by all instances marks the first chunk of backup-log collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Selrifen.ManagedAPI;
using DataProtector.BackupCollection;
using Selrifen.Capture;
using Capture = Selrifen.Capture;
using System.Text;
using System.IO;
using DataProtector.RestPlugin;
using DataProtector.Api.Models;
using DataProtector.RestPlugin.Utils;
using DataProtector.RestPlugin.Collectors;
using static DataProtector.Api.RestApi;

namespace DataProtector
{
	/// <summary>
	/// Registers the class with the host. The embedded descriptor sets both the minimum and maximum
	/// supported revision to 55.
	/// </summary>
	[Plugin("Data Protector", "9.0", "HP", "<?xml version='1.0'?><!DOCTYPE RevisionDescriptor><RevisionDescriptor><MinSupportedRevision>55</MinSupportedRevision><MaxSupportedRevision>55</MaxSupportedRevision><EnumRevision>55</EnumRevision></RevisionDescriptor>", NoFactory = true)]
	public class DataProtectorPlugin : SelrifenPlugin,
		IInProgressJobsCollector,
		IBackupCollector,
		IPolicyCollector,
		ITestConnection,
		IMediaInventoryCollector
	{
		#region plugin properties

		/// <summary>
		/// The file-share user, password, private key and path are passed to PolicyCapture for
		/// file-based policy collection and the policy connection test.
		/// </summary>
		[PluginProperty(Description = "file share user name")]
		public string FileShareUser { get; set; }

		[PluginProperty(Description = "file share password", IsPassword = true)]
		public string FileSharePassword { get; set; }

		//TWPB-1181 Ability to configure plugin using a remote domain account private key 
		[PluginProperty(Description = "file share private key file", Default = "", IsHidden = true)]
		public string FileSharePrivateKey { get; set; }

		/// <summary>
		/// A local-drive path here is turned into an administrative-share UNC path by LogShare. A
		/// path that already starts with two backslashes is used unchanged.
		/// </summary>
		[PluginProperty(Description = "file share path", Default = "C:\\ProgramData\\OmniBack\\Config\\Server")]
		public string FileSharePath { get; set; }

		/// <summary>
		/// Compared as a string with BackupUpdateMode.RestAPI.Value and ServerCommand.Value. Any
		/// other value sends the collect methods to the server-command collector and makes
		/// TestConnection skip the backup test.
		/// </summary>
		[PluginProperty(Description = "backup update mode", Default = "Server Command")]
		public string BackupUpdateMode { get; set; }

		/// <summary>
		/// RestApi selects the REST policy collector and every other value takes the file path in
		/// CollectPolicy. TestConnection, however, tests only RestApi or File.
		/// </summary>
		[PluginProperty(Description = "policy update mode", Default = PolicyUpdateMode.File)]
		public PolicyUpdateMode PolicyUpdateMode { get; set; }

		/// <summary>
		/// Client id for policy REST calls only; backup and storage calls use RestAPIClientId. It
		/// is handed to StringUtils.FormatDefault together with Constants.DefaultRestApiClientId.
		/// </summary>
		[PluginProperty(Description = "policy server commands private key file", Default = "", IsHidden = true)]
		public string PolicyRestAPIClientId { get; set; }

		[PluginProperty(Description = "file access method", Default = FileAccessMethod.WindowsShare)]
		public FileAccessMethod FileAccessMethod { get; set; }

		/// <summary>
		/// Selects capture, playback or neither. It decides CapturePath and is forwarded to every
		/// collector, but the connection tests force Capture.None instead.
		/// </summary>
		[PluginProperty(Description = "Capture Mode", Default = Capture.Capture.None, IsHidden = true)]
		public Capture.Capture capture { get; set; }

		/// <summary>
		/// Passed to PolicyCapture as given. For the REST policy collector it goes through
		/// StringUtils.FormatDefault with the repository working directory.
		/// </summary>
		[PluginProperty(Description = "policy playback path", Default = "default", IsHidden = true)]
		public string PolicyPlaybackPath { get; set; }

		[PluginProperty(Description = "storage playback path", Default = "default", IsHidden = true)]
		public string StoragePlaybackPath { get; set; }

		/// <summary>
		/// RestApi selects the REST storage collector, and CollectMediaInventory sends any other
		/// value to the database occupancy collector. TestConnection tests only RestApi or
		/// Database.
		/// </summary>
		[PluginProperty(Description = "storage update mode", Default = StorageUpdateMode.RestApi)]
		public StorageUpdateMode StorageUpdateMode { get; set; }

		/// <summary>
		/// The Postgres settings are read only by GetHpOccupancyDataCollector, which uses Server as
		/// the database host.
		/// </summary>
		[PluginProperty(Description = "internal database service user name")]
		public string PostgresUserName { get; set; }

		[PluginProperty(Description = "internal database service password", Default = "", IsPassword = true)]
		public string PostgresPassword { get; set; }

		/// <summary>
		/// Kept as a string and passed unchanged to the occupancy collector.
		/// </summary>
		[PluginProperty(Description = "internal database service port", Default = "7112")]
		public string PostgresDatabasePort { get; set; }

		[PluginProperty(Description = "internal database service database name", Default = "hpdpidb")]
		public string PostgresDatabaseName { get; set; }

		[PluginProperty(Description = "Connection Timeout", Default = ConnectionTimeouts.timeout_Default, IsHidden = true)]
		public ConnectionTimeouts ConnectionTimeout {	get;	set;	}

		[PluginProperty(Description = "Date format:", Default = DataDateFormat.NotSpecified)]
		public DataDateFormat DateFormat { get; set; }
		
		[PluginProperty(Description = "occupancy data playback path", Default = "default", IsHidden = true)]
		public string OccupancyPlaybackPath { get; set; }

		[PluginProperty(Description = "ArchiveSelection", Default = ArchiveSelection.DefaultOff, IsHidden = true)]
		public ArchiveSelection ArchiveSelection { get; set; }

		[PluginProperty(Description = "ArchivePath", Default = "", DropDown = DropDown.Editable, IsHidden = true)]
		public string ArchivePath { get; set; }

		[PluginProperty(Description = "playback path", Default = "default", IsHidden = true)]
		public string PlaybackPath { get; set; }

		/// <summary>
		/// Only the exact lowercase string yes turns persistence on when the backup collector is
		/// built; Yes or YES turn it off.
		/// </summary>
		[PluginProperty(Description = "persist to database", Default = "yes", IsHidden = true)]
		public string PersistToDatabase { get; set; }

		/// <summary>
		/// The server-command path, WinRM port, user, password and private key are used only by
		/// GetBackupDataCollector.
		/// </summary>
		[PluginProperty(Description = "server commands path", Default = "", IsHidden = true)]
		public string ServerCommandsPath { get; set; }

		[PluginProperty(Description = "WinRM port (Windows servers only)", Default = "5985", IsHidden = true)]
		public string WinRmPort { get; set; }

		[PluginProperty(Description = "server commands user name", Default = "", IsHidden = true)]
		public string ServerCommandsUserName { get; set; }

		[PluginProperty(Description = "server commands user password", Default = "", IsPassword = true, IsHidden = true)]
		public string ServerCommandsUserPassword { get; set; }

		//TWPB-1181 Ability to configure plugin using a remote domain account private key 
		[PluginProperty(Description = "server commands private key file", Default = "", IsHidden = true)]
		public string ServerCommandsPrivateKey { get; set; }

		[PluginProperty(Description = "server commands private key file", Default = "", IsHidden = true)]
		public string RestAPIClientId { get; set; }

		/// <summary>
		/// Null, empty or default (any case, surrounding spaces ignored) means Server in
		/// FormatCellManagerName. The other methods pass this value to StringUtils.FormatDefault
		/// together with Server.
		/// </summary>
		[PluginProperty(Description = "cell manager name", Default = "default", IsHidden = true)]
		public string CellManagerName { get; set; }

		[PluginProperty(Description = "rest api user name", Default = "", IsHidden = true)]
		public string RestAPIUserName { get; set; }

		[PluginProperty(Description = "rest api password", IsPassword = true, Default = "", IsHidden = true)]
		public string RestAPIPassword { get; set; }

		[PluginProperty(Description = "rest api base endpoint URL", Default = "", IsHidden = true)]
		public string RestAPIBaseEndpointURL { get; set; }

		/// <summary>
		/// Forwarded only to the REST storage collector, as PageSize.
		/// </summary>
		[PluginProperty(Description = "rest api page size", Default = "45")]
		public string RestAPIPageSize { get; set; }

		/// <summary>
		/// Passed to the backup collector as the raw string, default text included. The two hidden
		/// settings below become flags only when they equal Ignore (backfill) or Errors only, so
		/// their Default: values yield false.
		/// </summary>
		[PluginProperty(Description = "max backup duration", Default = "Default: 7 days")]
		public string MaxBackupDuration { get; set; }

		//{ "Consider", "Ignore (backfill)" }
		[PluginProperty(Description = "Max Backup Duration Ignore", Default = "Default: No", IsHidden = true)]
		public string MaxBackupDurationIgnore { get; set; }

		//{ "All events", "Errors only" }
		[PluginProperty(Description = "backup job events", Default = "Default: All", IsHidden = true)]
		public string BackupJobEvents { get; set; }
		
		[PluginProperty(Description = "Domain Type")]
		public string DomainType { get; set; }

		[PluginProperty(Description = "Domain Name")]
		public string DomainName { get; set; }

		[PluginProperty(Description = "User name")]
		public string UserName { get; set; }

		[PluginProperty(Description = "Password", IsPassword = true)]
		public string Password { get; set; }

		[PluginProperty(Description = "API Key", IsPassword = true)]
		public string ApiKey { get; set; }

		[PluginProperty(Description = "Port", Default = "1556")]
		public string RestApiPort { get; set; }

		#endregion

		#region Properties

		/// <summary>
		/// Path for capturing Output dlls and capture files
		/// </summary>
		public string CapturePath
		{
			get
			{
				// Capture writes under HPDPCapture inside the working directory, and Playback
				// reads from HPDPPlayback beside it. The ..\ segment is kept by Path.Combine and
				// resolved later by the file system. None returns the working directory itself.
				switch (this.capture)
				{
					case Capture.Capture.Capture:

						return Path.Combine(Repository.WorkingDir, "HPDPCapture");

					case Capture.Capture.Playback:
                        return Path.Combine(Repository.WorkingDir, "..\\HPDPPlayback");

                    default:
						return Repository.WorkingDir;
				}
			}
		}

		public string LogShare
		{
			get
			{
				// A path already in UNC form is returned as is.
				if (this.FileSharePath.StartsWith("\\\\"))
				{
					return this.FileSharePath;
				}
				else
				{
					// Builds an administrative-share path on Server by turning the drive colon
					// into a dollar sign. With Server cm01 and path C:\Data\Config the result is
					// \\cm01\C$\Data\Config.
					return string.Format("\\\\{0}\\{1}", this.Server, this.FileSharePath.Replace(':', '$'));
				}
			}
		}

		private string FormatCellManagerName()
		{
			// Returns Server when CellManagerName is null, empty, or equal to default after
			// trimming and lowercasing. " Default " gives Server; "cm-east" is returned unchanged.
			// ToLower uses the current culture.
			return ((string.IsNullOrEmpty(this.CellManagerName)) || ("default".CompareTo(this.CellManagerName.ToLower().Trim()) == 0)) ? this.Server : this.CellManagerName;
		}

		#endregion

		#region Member variables

		/// <summary>
		/// Static, so every plugin instance in the process shares it. It starts true and is read
		/// when the backup collector is built. It is cleared only after a CollectBackupLog call
		/// that does not throw, so a failed first run leaves the next run still marked as the first
		/// chunk.
		/// </summary>
		static bool _isFirstChunkOfBackupCollection = true;

		#endregion

		#region Interface methods

		/// <summary>
		/// Collects finished backup jobs for the StartDate to EndDate window, through the REST
		/// collector or the server-command collector as BackupUpdateMode decides.
		/// </summary>
		public void CollectBackupLog()
		{
			Logger.LogInfo("hpdp: CollectBackupLog managed plugin entry point...");

			if (_isFirstChunkOfBackupCollection)
			{
				Logger.LogDebug("First chunk of backup data is being collected");
			}

			if (this.BackupUpdateMode == DataProtector.BackupUpdateMode.RestAPI.Value)
			{
				try
				{
					// The REST collector gets its own property bag. Its capture path comes from
					// PlaybackPath, with the working directory given to FormatDefault as the
					// fallback.
					var dataCollector = new DataProtector.RestPlugin.RestDataCollector
					(
						this.Repository,
						new RestApiProperties
						{
							BaseUrl = this.RestAPIBaseEndpointURL,
							ClientId = StringUtils.FormatDefault(this.RestAPIClientId, Constants.DefaultRestApiClientId),
							Password = this.RestAPIPassword,
							Username = this.RestAPIUserName,
							Capture = this.capture,
							CaptureName = "CollectBackupLog",
							CapturePath = StringUtils.FormatDefault(this.PlaybackPath, this.Repository.WorkingDir),
							PluginVersion = "DataProtector"
						}
					);

					// The cell manager name is passed through FormatDefault with Server, and the
					// collection window goes in as a (StartDate, EndDate) tuple.
					dataCollector.DoCollectBackupLog(StringUtils.FormatDefault(this.CellManagerName, this.Server), Tuple.Create(this.StartDate, this.EndDate), this.TimeZone);
				}
				catch (Exception ex)
				{
					// Any REST failure is rethrown as CollectBackupException. For an
					// AggregateException every nested message is listed; otherwise only the top
					// message is kept. The original exception is not attached as the inner
					// exception.
					throw new CollectBackupException($"Error while Backup collection. Please review log for details.{Environment.NewLine}Error: {(ex is AggregateException ? this.GetAggregateExceptionMessage(ex as AggregateException) : ex.Message)}");
				}
			}
			else
			{
				try
				{
					// The collector is built with the BackupLog type and the current first-chunk
					// flag. A null status is treated as success.
					CollectionStatus status = this.GetBackupDataCollector(BackupCollection.BackupUpdateType.BackupLog).CollectBackupData();
					if (status != null)
					{
						if (status.NumberOfNonRecoverableErrors > 0)
						{
							// This throw sits inside the try, so the catch below takes it and
							// throws a new CollectBackupException whose message wraps this one.
							throw new CollectBackupException(String.Format("'{0}' error(s) found while collecting backup data. Please review log for detail.",
								status.NumberOfNonRecoverableErrors));
						}
						// Recoverable errors and warnings do not fail the run; they only raise a
						// warning the host can show.
						if (status.NumberOfRecoverableErrors > 0 || status.NumberOfWarnings > 0)
						{
							Logger.LogDomWarn("Issues found while collecting backup data. Please review log for detail.");
						}
					}
				}
				catch (Exception ex)
				{
					string message = ($"Error found while collecting backup data. Please review log for detail.{Environment.NewLine}Error: {ex.Message}");
					Logger.LogDomError(message);
					throw new CollectBackupException(message);
				}
			}

			// Reached only on success in either branch, because both catch blocks rethrow.
			_isFirstChunkOfBackupCollection = false;
			Logger.LogInfo("hpdp: CollectBackupLog managed plugin done.");
		}

		/// <summary>
		/// Follows the pattern of CollectBackupLog but for running jobs. It never changes the
		/// first-chunk flag, though the server-command collector still receives the flag's current
		/// value.
		/// </summary>
		public void CollectInProgressJobs()
		{
			Logger.LogInfo("hpdp: CollectInProgressJobs managed plugin entry point...");

			if (this.BackupUpdateMode == DataProtector.BackupUpdateMode.RestAPI.Value)
			{
				try
				{
					var dataCollector = new DataProtector.RestPlugin.Collectors.RestJobsInProgressDataCollector
					(
						this.Repository, this.StartDate, this.EndDate
					);

					// Uses FormatCellManagerName, which also treats the literal default as absent.
					// The property bag goes to the collect call rather than the constructor, which
					// takes the date window.
					dataCollector.DoCollectBackupLog(this.FormatCellManagerName(), DataProtectorRestBackupUpdateType.BackupLog, new RestApiProperties
					{
						BaseUrl = this.RestAPIBaseEndpointURL,
						ClientId = StringUtils.FormatDefault(this.RestAPIClientId, Constants.DefaultRestApiClientId),
						Password = this.RestAPIPassword,
						Username = this.RestAPIUserName,
						CaptureName = "CollectInProgressJobs",
						Capture = this.capture,
						CapturePath = StringUtils.FormatDefault(this.PlaybackPath, this.Repository.WorkingDir),
						PluginVersion = "DataProtector"
					});
				}
				catch (Exception ex)
				{
					throw new CollectBackupException($"Error while Backup collection. Please review log for details.{Environment.NewLine}Error: {(ex is AggregateException ?  this.GetAggregateExceptionMessage(ex as AggregateException) : ex.Message)}");
				}
			}
			else
			{
				try
				{
					// Built with the InProgressJobs type. A nonrecoverable count throws, and the
					// catch below rewraps it with the in-progress message.
					CollectionStatus status = this.GetBackupDataCollector(BackupCollection.BackupUpdateType.InProgressJobs).CollectInProgressJobsData();
					if (status != null)
					{
						if (status.NumberOfNonRecoverableErrors > 0)
						{
							throw new CollectBackupException(String.Format("'{0}' error(s) found while collecting in progress jobs data. Please review log for detail.",
								status.NumberOfNonRecoverableErrors));
						}
						if (status.NumberOfRecoverableErrors > 0 || status.NumberOfWarnings > 0)
						{
							Logger.LogDomWarn("Issues found while collecting in progress jobs data. Please review log for detail.");
						}
					}
				}
				catch (Exception ex)
				{
					string message = ($"Error found while collecting in progress jobs data. Please review log for detail.{Environment.NewLine}Error: {ex.Message}");
					Logger.LogDomError(message);
					throw new CollectBackupException(message);
				}
			}

			Logger.LogInfo("hpdp: CollectInProgressJobs managed plugin done.");
		}

		/// <summary>
		/// Reads policies through REST or from configuration files via PolicyCapture. The REST
		/// branch has no catch here, so its exceptions reach the host as thrown.
		/// </summary>
		public void CollectPolicy()
		{
			Logger.LogInfo("hpdp: CollectPolicy managed plugin entry point...");

			if (this.PolicyUpdateMode == DataProtector.PolicyUpdateMode.RestApi)
			{
				var dataCollector = new DataProtector.RestPlugin.Collectors.RestPolicyDataCollector(this.Repository);
				dataCollector.DoCollect(this.Server, StringUtils.FormatDefault(this.CellManagerName, this.Server), new RestApiProperties
				{
					BaseUrl = this.RestAPIBaseEndpointURL,
					ClientId = StringUtils.FormatDefault(this.PolicyRestAPIClientId, Constants.DefaultRestApiClientId),
					Password = this.RestAPIPassword,
					Username = this.RestAPIUserName,
					Capture = this.capture,
					CaptureName = "CollectPolicyCaptureName",
					CapturePath = StringUtils.FormatDefault(this.PolicyPlaybackPath, this.Repository.WorkingDir),
					PluginVersion = "DataProtector"
				});
			}
			else
			{
				//pull info from server. 
				PolicyCapture policyCapture = new PolicyCapture(Server, this.FileShareUser, this.FileSharePassword, this.FileSharePrivateKey, this.FileSharePath, this.FileAccessMethod,
					this.capture, this.PolicyPlaybackPath, this.CapturePath, this.TimeZone);
				// MinePolicies reads and parses the policies. Its error and warning counts are
				// then added to the result, so the checks below judge them together.
				CombinedPolicyInfo policyInfo = policyCapture.MinePolicies();

				if (policyInfo != null)
				{
					policyInfo.FoundRecoverableError(policyCapture.NumberOfErrors);
					policyInfo.FoundWarning(policyCapture.NumberOfWarnings);

					// Schedules are drawn from the policy objects and copies from the schedules.
					// GetPolicySchedules must therefore run after GetPolicyInfos, and
					// GetPolicyCopies after GetPolicySchedules.
					Selrifen.ManagedAPI.Client[] bocClients = this.GetClients(policyInfo.Clients);
					Selrifen.ManagedAPI.PolicyInfo[] bocPolicyInfos = this.GetPolicyInfos(policyInfo);
					Selrifen.ManagedAPI.PolicySchedule[] bocPolicySchedules = this.GetPolicySchedules(bocPolicyInfos);
					Selrifen.ManagedAPI.PolicyClient[] bocClientPolicies = this.GetPolicyClients(policyInfo.Clients);
					Selrifen.ManagedAPI.PolicyTarget[] bocPolicyTarget = this.GetPolicyTargets(policyInfo.Clients);
					Selrifen.ManagedAPI.PolicyCopy[] bocPolicyCopies = this.GetPolicyCopies(bocPolicySchedules);

					// All six sets are inserted before any error check, so data from a run that
					// then throws is already in the repository. Clients and policies go in before
					// the rows that refer to them.
					this.Repository.Client.BulkInsert(bocClients);
					this.Repository.PolicyInfo.BulkInsert(bocPolicyInfos);
					this.Repository.PolicySchedule.BulkInsert(bocPolicySchedules);
					this.Repository.PolicyClient.BulkInsert(bocClientPolicies);
					this.Repository.PolicyTarget.BulkInsert(bocPolicyTarget);
					this.Repository.PolicyCopy.BulkInsert(bocPolicyCopies);

					// Nonrecoverable errors always fail the collect. Here the exception is not
					// rewrapped by a catch in this method.
					if (policyInfo.NumberOfNonRecoverableErrors > 0)
					{
						throw new CollectPolicyException(String.Format("'{0}' errors found during policy collect. Please review log for detail.", policyInfo.NumberOfNonRecoverableErrors));
					}

					//TWPB-1247
					if (bocPolicyInfos == null || bocPolicyInfos.Length == 0)
					{
						// Recoverable errors fail the collect only when no policy was found at
						// all. With at least one policy they only cause the warning below.
						if (policyInfo.NumberOfRecoverableErrors > 0)
						{
							throw new CollectPolicyException(String.Format("'{0}' errors found during policy collect. Please review log for detail.", policyInfo.NumberOfRecoverableErrors));
						}
					}
					
					if (policyInfo.NumberOfRecoverableErrors > 0 || policyInfo.NumberOfWarnings > 0)
					{
						Logger.LogDomWarn("Issues found while collecting policy data. Please review log for detail.");
					}
				}
				else
				{
					// A null result from MinePolicies is treated as fatal.
					Logger.LogError("Unexpected no policy data found. Null returned on policy info ...");
					throw new CollectPolicyException("Policy collect failed. No policy found.");
				}
			}
		}

		/// <summary>
		/// Tests backup, policy and storage independently, counting failures and gathering their
		/// messages, so one failing area does not stop the others. A single TestConnectionException
		/// carrying all messages is thrown at the end.
		/// </summary>
		public void TestConnection()
		{
			Logger.LogInfo("hpdp: TestConnection managed plugin entry point...");

			int numOfError = 0;
			string message;
			StringBuilder errMessage = new StringBuilder();

			//Test Backup connection if Update mode set to REST API
			if (this.BackupUpdateMode == DataProtector.BackupUpdateMode.RestAPI.Value)
			{
				try
				{
					// REST tests force Capture.None, so they never record or replay traffic,
					// whatever the capture setting.
					var testConnectionClass = new TestConnectionDataProtector();
					testConnectionClass.Test(new RestApiProperties
					{
						BaseUrl = this.RestAPIBaseEndpointURL,
						ClientId = StringUtils.FormatDefault(this.RestAPIClientId, Constants.DefaultRestApiClientId),
						Password = this.RestAPIPassword,
						Username = this.RestAPIUserName,
						Capture = Capture.Capture.None
					});

					Logger.LogDomInfo("hpdp: Backup test connection successful");
				}
				catch (Exception e)
				{
					numOfError++;
					errMessage.Append("hpdp: Backup test connection error: " + e.Message);
					errMessage.Append(Environment.NewLine);
				}
			}

			//Test Backup connection if Update mode set to ServerCommand
			else if (this.BackupUpdateMode == DataProtector.BackupUpdateMode.ServerCommand.Value)
			{
				// The server-command test reports through its return value and out message rather
				// than by throwing. A failure with an empty message still counts, so the final
				// exception text can be empty.
				if (this.GetBackupDataCollector(BackupCollection.BackupUpdateType.BackupLog).TestConnection(out message))
				{
					Logger.LogDomInfo("hpdp: Backup test connection successful");
				}
				else
				{
					numOfError++;
					if (!String.IsNullOrEmpty(message))
					{
						errMessage.Append(message);
						errMessage.Append(Environment.NewLine);
					}
				}
			}

			//Test Policy connection if Update mode set to REST API
			if (this.PolicyUpdateMode == DataProtector.PolicyUpdateMode.RestApi)
			{
				try
				{
					var testConnectionClass = new TestConnectionDataProtector();
					testConnectionClass.Test(new RestApiProperties
					{
						BaseUrl = this.RestAPIBaseEndpointURL,
						ClientId = StringUtils.FormatDefault(this.PolicyRestAPIClientId, Constants.DefaultRestApiClientId),
						Password = this.RestAPIPassword,
						Username = this.RestAPIUserName,
						Capture = Capture.Capture.None
					});

					Logger.LogDomInfo("hpdp: Policy test connection successful");
				}
				catch (Exception e)
				{
					numOfError++;
					errMessage.Append("hpdp: Policy test connection error: " + e.Message);
					errMessage.Append(Environment.NewLine);
				}
			}

			//Test Policy connection if Update mode set to File
			else if (this.PolicyUpdateMode == DataProtector.PolicyUpdateMode.File)
			{
				// A new PolicyCapture is built with the same arguments CollectPolicy uses, so the
				// test reaches the same share with the same access method.
				if (new PolicyCapture(Server, this.FileShareUser, this.FileSharePassword, this.FileSharePrivateKey, this.FileSharePath, this.FileAccessMethod,
					this.capture, this.PolicyPlaybackPath, this.CapturePath, this.TimeZone).TestConnection(out message))
				{
					Logger.LogDomInfo("hpdp: Policy test connection successful");
				}
				else
				{
					numOfError++;
					if (!String.IsNullOrEmpty(message))
					{
						errMessage.Append(message);
						errMessage.Append(Environment.NewLine);
					}
				}
			}

			//Test Storage connection if Update mode set to REST API
			if (this.StorageUpdateMode == DataProtector.StorageUpdateMode.RestApi)
			{
				try
				{
					var testConnectionClass = new TestConnectionDataProtector();
					testConnectionClass.Test(new RestApiProperties
					{
						BaseUrl = this.RestAPIBaseEndpointURL,
						ClientId = StringUtils.FormatDefault(this.RestAPIClientId, Constants.DefaultRestApiClientId),
						Password = this.RestAPIPassword,
						Username = this.RestAPIUserName,
						Capture = Capture.Capture.None
					});

					Logger.LogDomInfo("hpdp: Storage test connection successful");
				}
				catch (Exception e)
				{
					numOfError++;
					errMessage.Append("hpdp: Storage test connection error: " + e.Message);
					errMessage.Append(Environment.NewLine);
				}
			}

			//Test Storage connection if Update mode set to Database
			else if (this.StorageUpdateMode == DataProtector.StorageUpdateMode.Database)
			{
				// The occupancy collector is built the same way as for collection, so this checks
				// the configured Postgres settings.
				if (this.GetHpOccupancyDataCollector().TestConnection(out message))
				{
					Logger.LogDomInfo("hpdp: Storage test connection successful");
				}
				else
				{
					numOfError++;
					if (!String.IsNullOrEmpty(message))
					{
						errMessage.Append(message);
						errMessage.Append(Environment.NewLine);
					}
				}
			}

			// Nothing is thrown when every test passes, or when no mode matched any test branch.
			if (numOfError > 0)
			{
				throw new TestConnectionException(errMessage.ToString());
			}
		}

		/// <summary>
		/// Collects storage inventory through REST or, for any other StorageUpdateMode, through the
		/// database occupancy collector. Both paths sit inside one try, so REST failures also
		/// surface as CollectOccupancyException with the occupancy message.
		/// </summary>
		public void CollectMediaInventory()
		{
			Logger.LogInfo("hpdp: CollectMediaInventory managed plugin entry point...");

			try
			{
				//Collect Data if Update mode set to REST API
				if (this.StorageUpdateMode == DataProtector.StorageUpdateMode.RestApi)
				{
					var dataCollector = new DataProtector.RestPlugin.Collectors.RestStorageDataCollector(this.Repository);
					// This is the only call that passes RestAPIPageSize.
					dataCollector.DoCollect(this.Server, StringUtils.FormatDefault(this.CellManagerName, this.Server), new RestApiProperties
					{
						BaseUrl = this.RestAPIBaseEndpointURL,
						ClientId = StringUtils.FormatDefault(this.RestAPIClientId, Constants.DefaultRestApiClientId),
						Password = this.RestAPIPassword,
						Username = this.RestAPIUserName,
						Capture = this.capture,
						CaptureName = "CollectStorageCaptureName",
						CapturePath = StringUtils.FormatDefault(this.StoragePlaybackPath, this.Repository.WorkingDir),
						PluginVersion = "DataProtector",
						PageSize = this.RestAPIPageSize
					});
				}
				//Collect Data if Update mode set to Database
				else
				{
					//get occupancy collector
					CollectionStatus status = this.GetHpOccupancyDataCollector().CollectOccupancyData();
					// A null status counts as success. A nonrecoverable count throws here and is
					// rewrapped by the catch below.
					if (status != null)
					{
						if (status.NumberOfNonRecoverableErrors > 0)
						{
							throw new CollectOccupancyException(String.Format("'{0}' error(s) found while collecting occupancy data. Please review log for detail.",
								status.NumberOfNonRecoverableErrors));
						}
						if (status.NumberOfRecoverableErrors > 0 || status.NumberOfWarnings > 0)
						{
							Logger.LogDomWarn("Issues found while collecting occupancy data. Please review log for detail.");
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Only ex.Message is kept; AggregateException details and inner exceptions are not
				// expanded in this path.
				string message = (string.Format("Error found while collecting occupancy data. Please review log for detail.{0}Error: {1}", Environment.NewLine, ex.Message));
				Logger.LogDomError(message);
				throw new CollectOccupancyException(message);
			}

			Logger.LogInfo("hpdp: CollectMediaInventory managed plugin done.");
		}

		#endregion

		#region Support methods

		private HpOccupancyDataCollector GetHpOccupancyDataCollector()
		{
			// Server is passed twice, as the server name and as the database host for the Postgres
			// connection.
			return HpOccupancyDataCollector.GetInstance(this.Repository,
														 this.Server, this.capture, this.OccupancyPlaybackPath, this.CapturePath,
														 this.Server, this.PostgresDatabasePort, this.PostgresDatabaseName, this.PostgresUserName, this.PostgresPassword, this.ConnectionTimeout);
		}

		private HpBackupDataCollector GetBackupDataCollector(BackupCollection.BackupUpdateType backupJobUpdateType)
		{
			// Turns string settings into the collector's flags by exact matches with yes, Ignore
			// (backfill) and Errors only. The update type chooses backup-log or in-progress work.
			// The static first-chunk flag is read at call time.
			return HpBackupDataCollector.GetInstance(backupJobUpdateType,
													 this.Repository,
													 this.Server, this.ServerCommandsUserName, this.ServerCommandsUserPassword, this.ServerCommandsPrivateKey, this.capture, this.PlaybackPath, this.CapturePath, this.ServerCommandsPath, this.WinRmPort, this.StartDate, this.EndDate, this.TimeZone, this.PersistToDatabase == "yes",
													 this.MaxBackupDuration, this.MaxBackupDurationIgnore == "Ignore (backfill)", this.BackupJobEvents == "Errors only", "3", _isFirstChunkOfBackupCollection, this.DateFormat);
		}

		public string GetBuildFromManagedPlugin()
		{
			// Returns a constant string; nothing is computed.
			return "26E34708";
		}

		private Selrifen.ManagedAPI.PolicyInfo[] GetPolicyInfos(CombinedPolicyInfo policyInfo)
		{
			// Returns the Policies array as it stands, which may be null. The callers check for
			// null.
			return policyInfo != null ? policyInfo.Policies : new Selrifen.ManagedAPI.PolicyInfo[0];
		}

		private Selrifen.ManagedAPI.Client[] GetClients(ClientInfo[] clients)
		{
			// Makes one host Client per ClientInfo, copying name and description. A null array
			// gives an empty array.
			List<Selrifen.ManagedAPI.Client> bocClients = new List<Selrifen.ManagedAPI.Client>();

			if (clients != null)
			{
				foreach (ClientInfo client in clients)
				{
					Selrifen.ManagedAPI.Client bocClient = new Selrifen.ManagedAPI.Client
					{
						ClientName = client.Name,
						ClientDescription = client.Description
					};

					if (bocClient != null)
					{
						bocClients.Add(bocClient);
					}
				}
			}

			return bocClients.ToArray();
		}

		private Selrifen.ManagedAPI.PolicySchedule[] GetPolicySchedules(Selrifen.ManagedAPI.PolicyInfo[] policies)
		{
			// Flattens each policy's schedule list into one array, in policy order. Policies with
			// a null or empty list add nothing.
			List<Selrifen.ManagedAPI.PolicySchedule> schedules = new List<Selrifen.ManagedAPI.PolicySchedule>();

			if (policies != null)
			{
				foreach (Selrifen.ManagedAPI.PolicyInfo policyInfo in policies)
				{
					if (policyInfo.PolicySchedule != null && policyInfo.PolicySchedule.Count > 0)
					{
						schedules.AddRange(policyInfo.PolicySchedule);
					}
				}
			}

			return schedules.ToArray();
		}

		private Selrifen.ManagedAPI.PolicyCopy[] GetPolicyCopies(Selrifen.ManagedAPI.PolicySchedule[] policySchedules)
		{
			// Flattens each schedule's copy list the same way. A null schedules array gives an
			// empty array.
			List<Selrifen.ManagedAPI.PolicyCopy> copies = new List<Selrifen.ManagedAPI.PolicyCopy>();

			if (policySchedules != null)
			{
				foreach (Selrifen.ManagedAPI.PolicySchedule schedule in policySchedules)
				{
					if (schedule.PolicyCopy != null && schedule.PolicyCopy.Count > 0)
					{
						copies.AddRange(schedule.PolicyCopy);
					}
				}
			}

			return copies.ToArray();
		}

		private Selrifen.ManagedAPI.PolicyClient[] GetPolicyClients(ClientInfo[] clients)
		{
			// Emits one link row per client and policy id. A client with PolicyIds a and b yields
			// two rows sharing its ClientID and ClientName. Null clients and null id lists are
			// skipped.
			List<Selrifen.ManagedAPI.PolicyClient> bocClientPolicies = new List<Selrifen.ManagedAPI.PolicyClient>();

			if (clients != null)
			{
				foreach (ClientInfo clientInfo in clients)
				{
					if (clientInfo != null && clientInfo.PolicyIds != null)
					{
						foreach (string policyId in clientInfo.PolicyIds)
						{
							Selrifen.ManagedAPI.PolicyClient bocPolicyClient = new Selrifen.ManagedAPI.PolicyClient
							{
								PolicyID = policyId,
								ClientID = clientInfo.Id,
								ClientName = clientInfo.Name
							};

							if (bocPolicyClient != null)
							{
								bocClientPolicies.Add(bocPolicyClient);
							}
						}
					}
				}
			}

			return bocClientPolicies.ToArray();
		}

		private Selrifen.ManagedAPI.PolicyTarget[] GetPolicyTargets(ClientInfo[] clients)
		{
			// Pairs targets the same way: one row per client and target, holding the client id and
			// the target id and name.
			List<Selrifen.ManagedAPI.PolicyTarget> bocPolicyTarget = new List<Selrifen.ManagedAPI.PolicyTarget>();

			if (clients != null)
			{
				foreach (ClientInfo clientInfo in clients)
				{
					if (clientInfo != null && clientInfo.Targets != null)
					{
						foreach (TargetInfo targetInfo in clientInfo.Targets)
						{
							Selrifen.ManagedAPI.PolicyTarget bocPolicyClient = new Selrifen.ManagedAPI.PolicyTarget
							{
								ClientID = clientInfo.Id,
								TargetID = targetInfo.Id,
								TargetName = targetInfo.Name
							};

							if (bocPolicyClient != null)
							{
								bocPolicyTarget.Add(bocPolicyClient);
							}
						}
					}
				}
			}

			return bocPolicyTarget.ToArray();
		}

		private string GetAggregateExceptionMessage(AggregateException aggEx)
		{
			StringBuilder builder = new StringBuilder();

			// Flatten removes nested AggregateException layers. Then each inner exception's
			// InnerException chain is walked to its end, writing every non-empty message on its
			// own line. An inner exception with message A wrapping one with message B gives A and
			// B on separate lines.
			foreach (Exception innerEx in aggEx.Flatten().InnerExceptions)
			{
				Exception loopException = innerEx;
				do
				{
					if (!string.IsNullOrEmpty(loopException.Message))
					{
						builder.AppendLine(loopException.Message);
					}
					loopException = loopException.InnerException;
				}
				while (loopException != null);
			}

			return builder.ToString();
		}

		#endregion
	}
}
