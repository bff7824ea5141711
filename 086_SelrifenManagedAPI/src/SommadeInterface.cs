/*
 * Maps three database tables to plain entity classes for LINQ to SQL, builds a .NET library from
 * jar files with ikvmc, and runs commands on remote servers. The entity classes carry only column
 * mappings, and each setter assigns only when the value changes. ServerCommandLauncher checks the
 * connection settings in its constructor and stores the command and its arguments through
 * SetCommand and SetCommandArgs, which must be called before RunRemoteCommand reads them.
 * RunRemoteCommand starts plink for Unix servers or winrs for Windows servers, collects the
 * output, and sorts empty-output cases into returned text, retries, exceptions or warnings.
 * ServerCommandLauncherWrapper performs that construct, set and run sequence in a single call.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Serialization;

#nullable enable
namespace Selrifen.ManagedAPI
{
	/// <summary>
	/// Row of the dr_state_data table; each Column attribute's Storage names the backing field, so
	/// LINQ to SQL reads and writes the fields directly rather than going through the setters, and
	/// AutoSync.Never means values are not reloaded from the database after an insert or update.
	/// </summary>
	[Table(Name = "main.dr_state_data")]
	public class DrStateData
	{
		private string? _drStateGroupKey;

		private string? _clientFqName;

		private string? _drStateKey;

		private string? _drStateValue;

		private string? _drStateExtdataXml;

		[Column(Storage = "_drStateGroupKey", Name = "dr_state_group_key", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string? StateGroupKey
		{
			get
			{
				return _drStateGroupKey;
			}
			set
			{
				// The setter raises no change notification, so skipping an equal value has no
				// visible effect beyond avoiding the assignment.
				if (_drStateGroupKey != value)
				{
					_drStateGroupKey = value;
				}
			}
		}

		[Column(Storage = "_clientFqName", Name = "clientfqname", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string? ClientFqName
		{
			get
			{
				return _clientFqName;
			}
			set
			{
				if (_clientFqName != value)
				{
					_clientFqName = value;
				}
			}
		}

		[Column(Storage = "_drStateKey", Name = "dr_state_key", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string? DrStateKey
		{
			get
			{
				return _drStateKey;
			}
			set
			{
				if (_drStateKey != value)
				{
					_drStateKey = value;
				}
			}
		}

		[Column(Storage = "_drStateValue", Name = "dr_state_value", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string? DrStateValue
		{
			get
			{
				return _drStateValue;
			}
			set
			{
				if (_drStateValue != value)
				{
					_drStateValue = value;
				}
			}
		}

		[Column(Storage = "_drStateExtdataXml", Name = "dr_state_extdata_xml", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string? DrStateExtdataXml
		{
			get
			{
				return _drStateExtdataXml;
			}
			set
			{
				if (_drStateExtdataXml != value)
				{
					_drStateExtdataXml = value;
				}
			}
		}
	}

	/// <summary>
	/// Row of the restore_point table; the size and creation time columns are nullable longs, so a
	/// SQL NULL maps to a null value rather than to 0.
	/// </summary>
	[Table(Name = "main.restore_point")]
	public class RestorePoint
	{
		private string _clientName;

		private string _group_name;

		private string _repository;

		private string _folder;

		private string _file_name;

		private long? _data_size;

		private long? _backup_size;

		private long? _creation_time;

		private string _retentionPeriod;

		private string _id;

		private string _mediaType;

		[Column(Storage = "_clientName", Name = "clientname", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string ClientName
		{
			get
			{
				return _clientName;
			}
			set
			{
				if (!(_clientName == value))
				{
					_clientName = value;
				}
			}
		}

		[Column(Storage = "_group_name", Name = "group_name", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string GroupName
		{
			get
			{
				return _group_name;
			}
			set
			{
				if (!(_group_name == value))
				{
					_group_name = value;
				}
			}
		}

		[Column(Storage = "_repository", Name = "repository", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string Repository
		{
			get
			{
				return _repository;
			}
			set
			{
				if (!(_repository == value))
				{
					_repository = value;
				}
			}
		}

		[Column(Storage = "_folder", Name = "folder", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string Folder
		{
			get
			{
				return _folder;
			}
			set
			{
				if (!(_folder == value))
				{
					_folder = value;
				}
			}
		}

		[Column(Storage = "_file_name", Name = "file_name", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string FileName
		{
			get
			{
				return _file_name;
			}
			set
			{
				if (!(_file_name == value))
				{
					_file_name = value;
				}
			}
		}

		[Column(Storage = "_data_size", Name = "data_size", DbType = "integer", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public long? DataSize
		{
			get
			{
				return _data_size;
			}
			set
			{
				long? oldValue = _data_size;
				long? newValue = value;
				// Spells out lifted nullable equality: the values count as equal only when both
				// are null, or both have a value and the values match. For example, old null and
				// new 0 both give 0 from GetValueOrDefault, but HasValue differs, so the
				// assignment still happens.
				if (!(oldValue.GetValueOrDefault() == newValue.GetValueOrDefault() && oldValue.HasValue == newValue.HasValue))
				{
					_data_size = value;
				}
			}
		}

		[Column(Storage = "_backup_size", Name = "backup_size", DbType = "integer", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public long? BackupSize
		{
			get
			{
				return _backup_size;
			}
			set
			{
				long? oldValue = _backup_size;
				long? newValue = value;
				if (!(oldValue.GetValueOrDefault() == newValue.GetValueOrDefault() && oldValue.HasValue == newValue.HasValue))
				{
					_backup_size = value;
				}
			}
		}

		[Column(Storage = "_creation_time", Name = "creation_time", DbType = "integer", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public long? CreationTime
		{
			get
			{
				return _creation_time;
			}
			set
			{
				long? oldValue = _creation_time;
				long? newValue = value;
				if (!(oldValue.GetValueOrDefault() == newValue.GetValueOrDefault() && oldValue.HasValue == newValue.HasValue))
				{
					_creation_time = value;
				}
			}
		}

		[Column(Storage = "_retentionPeriod", Name = "retentionPeriod", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string RetentionPeriod
		{
			get
			{
				return _retentionPeriod;
			}
			set
			{
				if (!(_retentionPeriod == value))
				{
					_retentionPeriod = value;
				}
			}
		}

		[Column(Storage = "_id", Name = "id", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string ID
		{
			get
			{
				return _id;
			}
			set
			{
				if (!(_id == value))
				{
					_id = value;
				}
			}
		}

		[Column(Storage = "_mediaType", Name = "mediaType", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string MediaType
		{
			get
			{
				return _mediaType;
			}
			set
			{
				if (!(_mediaType == value))
				{
					_mediaType = value;
				}
			}
		}
	}

	/// <summary>
	/// Row of the system_event table; EventTime is a non-nullable long, so an event that is never
	/// given a time keeps 0.
	/// </summary>
	[Table(Name = "main.system_event")]
	public class SystemEvent
	{
		private string _eventId;

		private string _eventType;

		private long _eventTime;

		private string _eventUser;

		private string _eventAction;

		private string _eventMessage;

		private string _eventSeverity;

		private string _eventStatus;

		private string _eventDetails;

		[Column(Storage = "_eventId", Name = "event_id", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string EventId
		{
			get
			{
				return _eventId;
			}
			set
			{
				if (!(_eventId == value))
				{
					_eventId = value;
				}
			}
		}

		[Column(Storage = "_eventType", Name = "event_type", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string EventType
		{
			get
			{
				return _eventType;
			}
			set
			{
				if (!(_eventType == value))
				{
					_eventType = value;
				}
			}
		}

		[Column(Storage = "_eventTime", Name = "event_time", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public long EventTime
		{
			get
			{
				return _eventTime;
			}
			set
			{
				if (_eventTime != value)
				{
					_eventTime = value;
				}
			}
		}

		[Column(Storage = "_eventUser", Name = "event_user", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string EventUser
		{
			get
			{
				return _eventUser;
			}
			set
			{
				if (!(_eventUser == value))
				{
					_eventUser = value;
				}
			}
		}

		[Column(Storage = "_eventAction", Name = "event_action", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string EventAction
		{
			get
			{
				return _eventAction;
			}
			set
			{
				if (!(_eventAction == value))
				{
					_eventAction = value;
				}
			}
		}

		[Column(Storage = "_eventMessage", Name = "event_message", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string EventMessage
		{
			get
			{
				return _eventMessage;
			}
			set
			{
				if (!(_eventMessage == value))
				{
					_eventMessage = value;
				}
			}
		}

		[Column(Storage = "_eventSeverity", Name = "event_severity", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string EventSeverity
		{
			get
			{
				return _eventSeverity;
			}
			set
			{
				if (!(_eventSeverity == value))
				{
					_eventSeverity = value;
				}
			}
		}

		[Column(Storage = "_eventStatus", Name = "event_status", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string EventStatus
		{
			get
			{
				return _eventStatus;
			}
			set
			{
				if (!(_eventStatus == value))
				{
					_eventStatus = value;
				}
			}
		}

		[Column(Storage = "_eventDetails", Name = "event_details", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string EventDetails
		{
			get
			{
				return _eventDetails;
			}
			set
			{
				if (!(_eventDetails == value))
				{
					_eventDetails = value;
				}
			}
		}
	}

	public static class RuntimeHelper
	{
		/// <summary>
		/// Runs IKVMC as an external process to build the .net library named <paramref name="asmName" />. The jar files are just the translated java packages of the API.
		/// </summary>
		/// <param name="asmName">The name of the library the build</param>
		/// <param name="jars">The jar files that provide the Java code that will be translated</param>
		public static void BuildAssembly(string asmName, params string[] jars)
		{
			// Removes a trailing ".dll" in any letter case, so "Api.DLL" becomes "Api" and the
			// -assembly option gets a name with no extension.
			if (asmName.EndsWith(".dll", StringComparison.OrdinalIgnoreCase))
			{
				asmName = asmName.Substring(0, asmName.Length - 4);
			}
			// With asmName "Api" and jars "a.jar" and "b.jar" this builds: -assembly:"Api"
			// -target:library "a.jar" "b.jar".
			string args = string.Concat("-assembly:\"", asmName, "\" -target:library \"", string.Join("\" \"", jars), "\"");
			// ikvmc.exe is looked up in the folder of the executing assembly, and the call blocks
			// until the compiler exits; a non-zero exit code becomes an ApplicationException.
			Process process = Process.Start(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\ikvmc.exe", args);
			process.WaitForExit();
			if (process.ExitCode != 0)
			{
				throw new ApplicationException("ikvmc ended with exit code " + process.ExitCode);
			}
		}
	}

	public class ServerCommandLauncher
	{
		protected string _capturePath;

		protected string _serverCommandPath;

		protected string _serverName;

		protected string _userName;

		protected string _password;

		protected string _privateKey;

		protected bool _isUnix;

		protected string _winRmPort;

		protected string _command;

		protected string _args;

		/// <summary>
		/// Script file that plink runs with -m; if left empty it is derived from the command name
		/// on the first Unix run and then kept for later runs on this instance.
		/// </summary>
		protected string _commandFileName;

		/// <summary>
		/// Set only by CheckSshHostKeyValues in Unix mode; when false, RunRemoteCommand answers
		/// plink's host key prompt and starts the process again in batch mode.
		/// </summary>
		protected bool _isInPuttyTrustedServersList;

		protected bool _raiseExceptionIfCommandOutputIsEmpty;

		private const string PuttySshHostKeyRegistryPath = "SOFTWARE\\SimonTatham\\PuTTY\\SshHostKeys";

		public ServerCommandLauncher(string capturePath, string serverCommandPath, string winRmPort, string serverName, string userName, string password, string privateKey, bool? isUnixServer = null, string commandFileName = null, bool raiseExceptionIfCommandOutputIsEmpty = true)
		{
			bool? isUnix;
			// An empty command path is accepted only when isUnixServer is explicitly false; null
			// or true with an empty path throws.
			if (string.IsNullOrEmpty(serverCommandPath))
			{
				isUnix = isUnixServer;
				if (!(isUnix.GetValueOrDefault() == false && isUnix.HasValue))
				{
					throw new ApplicationException("'server commands path' server property is not set (empty)");
				}
			}
			_serverCommandPath = serverCommandPath;
			_serverName = serverName;
			ServerCommandLauncher serverCommandLauncher = this;
			isUnix = isUnixServer;
			// When isUnixServer is null, the platform is inferred from the path, so "/opt/tools"
			// or "sudo ..." means Unix and "C:\tools" means Windows. When it is given, the ??
			// operator never evaluates the path, so a null path with false is not touched here.
			serverCommandLauncher._isUnix = isUnix ?? (serverCommandPath.StartsWith("/") || serverCommandPath.StartsWith("sudo"));
			// The host key lookup runs only for Unix, and the WinRM port is stored only for
			// Windows.
			if (_isUnix)
			{
				CheckSshHostKeyValues();
			}
			else
			{
				_winRmPort = winRmPort;
			}
			if (string.IsNullOrEmpty(userName))
			{
				throw new ApplicationException("'server commands user name' server property is not set (empty)");
			}
			_password = password;
			// Unix accepts either a password or a private key file, while Windows always needs a
			// password because winrs is given one with /p.
			if (_isUnix)
			{
				if (string.IsNullOrEmpty(_password) && string.IsNullOrEmpty(privateKey))
				{
					throw new ApplicationException("'server commands user password' and 'server commands private key file' server properties are both not set (empty)");
				}
			}
			else if (string.IsNullOrEmpty(_password))
			{
				throw new ApplicationException("'server commands user password' is not set (empty)");
			}
			_capturePath = capturePath;
			_userName = userName;
			_privateKey = privateKey;
			_commandFileName = commandFileName;
			_raiseExceptionIfCommandOutputIsEmpty = raiseExceptionIfCommandOutputIsEmpty;
		}

		public void SetCommand(string serverCommand)
		{
			// Path.Combine joins with a backslash on Windows, so for Unix every backslash is
			// turned into a forward slash: "/opt/tools" plus "list.sh" becomes
			// "/opt/tools/list.sh". A rooted serverCommand replaces the base path entirely.
			_command = Path.Combine(_serverCommandPath, serverCommand);
			if (_isUnix)
			{
				_command = _command.Replace("\\", "/");
			}
		}

		public void SetCommandArgs(string serverCommandArgs)
		{
			// The arguments are appended directly after the command with no separator, so they
			// need their own leading space.
			_args = serverCommandArgs;
		}

		public string RunRemoteCommand(int retryCount = 1)
		{
			ProcessStartInfo processStartInfo = new ProcessStartInfo();
			if (_isUnix)
			{
				// The script file is named after the last path segment of the command, so
				// "/opt/tools/list.sh" gives "list.sh.cmd" in the capture folder. It holds the
				// full command line that plink runs on the server.
				if (string.IsNullOrEmpty(_commandFileName))
				{
					string commandName = _command.Split('/').Last();
					_commandFileName = Path.Combine(_capturePath, commandName + ".cmd");
				}
				File.WriteAllText(_commandFileName, _command + _args);
				processStartInfo.FileName = "plink";
				processStartInfo.Arguments = GetUnixCommandArguments(_isInPuttyTrustedServersList);
			}
			else
			{
				processStartInfo.FileName = "winrs";
				processStartInfo.Arguments = $"/r:http://{_serverName}:{(string.IsNullOrEmpty(_winRmPort) ? "5985" : _winRmPort)} /u:{_userName} /p:{_password} \"{_command}\"{_args}";
			}
			processStartInfo.CreateNoWindow = true;
			processStartInfo.RedirectStandardInput = true;
			processStartInfo.RedirectStandardOutput = true;
			// Shell execution must be off for the standard streams to be redirected.
			processStartInfo.UseShellExecute = false;
			processStartInfo.RedirectStandardError = true;
			Process process = new Process();
			process.StartInfo = processStartInfo;
			string message;
			using (Process p = process)
			{
				message = string.Format("Running command: {0} {1}", processStartInfo.FileName, processStartInfo.Arguments);
				// The arguments can contain the password, so it is masked before anything is
				// logged.
				message = HidePassword(message);
				Logger.LogInfo(message);
				p.Start();
				// For a host not found among the stored host keys, a "y" is written to stdin to
				// accept the key, and after one second the process is closed and started again
				// with -batch.
				if (_isUnix && !_isInPuttyTrustedServersList)
				{
					p.StandardInput.Write("y");
					Thread.Sleep(1000);
					p.Close();
					processStartInfo.Arguments = GetUnixCommandArguments(isBatchMode: true);
					p.Start();
				}
				// Standard error is read in the background while standard output is read line by
				// line, so neither pipe can fill up and stall the remote process.
				var errorTask = p.StandardError.ReadToEndAsync();
				StringBuilder stringBuilder = new StringBuilder();
				using (StreamReader standardOutput = p.StandardOutput)
				{
					string value;
					while ((value = standardOutput.ReadLine()) != null)
					{
						stringBuilder.Append(value);
						// Each line gets CRLF appended whatever line ending the server sent.
						stringBuilder.Append("\r");
						stringBuilder.Append("\n");
					}
				}
				string output = stringBuilder.ToString();
				// Result blocks until the process closes its error stream.
				string errorOutput = errorTask.Result;
				p.WaitForExit();
				p.Close();
				if (string.IsNullOrEmpty(output))
				{
					// These known messages are returned to the caller as the result instead of
					// being treated as failures; the comparison is a case-insensitive prefix
					// match.
					if (errorOutput.StartsWith(KnownErrorMessages.NoSessionsMatchingSearchCriteriaFound, StringComparison.InvariantCultureIgnoreCase) || errorOutput.StartsWith(KnownErrorMessages.SessionDoesNotExist, StringComparison.InvariantCultureIgnoreCase) || errorOutput.StartsWith(KnownErrorMessages.CannotAccessTheFile, StringComparison.InvariantCultureIgnoreCase) || errorOutput.StartsWith(KnownErrorMessages.FileNameNotFound, StringComparison.InvariantCultureIgnoreCase) || errorOutput.StartsWith(KnownErrorMessages.WinrsOperationTimeout, StringComparison.InvariantCultureIgnoreCase) || errorOutput.StartsWith(KnownErrorMessages.InterprocessCommunicationProblem, StringComparison.InvariantCultureIgnoreCase) || errorOutput.StartsWith(KnownErrorMessages.NoSessionMessagesFound, StringComparison.InvariantCultureIgnoreCase))
					{
						return errorOutput;
					}
					// Permission errors always throw, even when
					// raiseExceptionIfCommandOutputIsEmpty is false.
					if (errorOutput.StartsWith("Access denied", StringComparison.InvariantCultureIgnoreCase) || errorOutput.Contains("Access is denied") || errorOutput.Contains("You do not have permission") || errorOutput.Contains("You have no permission"))
					{
						errorOutput = $"Access to server {_serverName} denied. Please check login and password (and/or user permissions){Environment.NewLine}Original error message: {errorOutput}";
						throw new ApplicationException(errorOutput);
					}
					if (errorOutput.IndexOf("network", 0, StringComparison.InvariantCultureIgnoreCase) != -1)
					{
						// The count includes the current attempt: the default 1 means no retry,
						// while 3 allows two more full runs, each after a 30-second wait.
						retryCount--;
						if (retryCount > 0)
						{
							Thread.Sleep(30000);
							return RunRemoteCommand(retryCount);
						}
						message = $"No data returned for command: {processStartInfo.FileName + " " + processStartInfo.Arguments}{Environment.NewLine}Original error message: {errorOutput}";
						message = HidePassword(message);
						// When exceptions are turned off, the network case falls through to the
						// non-empty error branch below, which builds the same message and ends in
						// a warning.
						if (_raiseExceptionIfCommandOutputIsEmpty)
						{
							throw new ApplicationException(message);
						}
					}
					if (!string.IsNullOrEmpty(errorOutput))
					{
						message = $"No data returned for command: {processStartInfo.FileName + " " + processStartInfo.Arguments}{Environment.NewLine}Original error message: {errorOutput}";
						message = HidePassword(message);
						if (_raiseExceptionIfCommandOutputIsEmpty)
						{
							throw new ApplicationException(message);
						}
					}
					else
					{
						// Empty output with empty error text never throws; it is only logged as a
						// warning and an empty string is returned.
						message = $"No data returned for command: {processStartInfo.FileName + " " + processStartInfo.Arguments}, error message is empty";
						message = HidePassword(message);
					}
					Logger.LogWarn(message);
					return string.Empty;
				}
				return output;
			}
		}

		/// <summary>
		/// Masks the password in text that holds the command line. On Unix, "-pw secret -m x"
		/// becomes "-pw ***  -m x"; on Windows, "/p:secret" becomes "/p:*** ". The match stops at
		/// the first whitespace.
		/// </summary>
		private string HidePassword(string message)
		{
			string pattern;
			string replacement;
			if (_isUnix)
			{
				pattern = "-pw\\s\\S*";
				replacement = "-pw *** ";
			}
			else
			{
				pattern = "/p:\\S*";
				replacement = "/p:*** ";
			}
			Regex regex = new Regex(pattern);
			return regex.Replace(message, replacement);
		}

		private string GetUnixCommandArguments(bool isBatchMode)
		{
			string arguments;
			// A private key file takes precedence over the password, so -pw is used only when no
			// key is set.
			if (!string.IsNullOrEmpty(_privateKey))
			{
				arguments = $"-ssh {_serverName} -l {_userName} -i \"{_privateKey}\" -m \"{_commandFileName}\"";
			}
			else
			{
				arguments = $"-ssh {_serverName} -l {_userName} -pw {_password} -m \"{_commandFileName}\"";
			}
			if (isBatchMode)
			{
				// For example, host "srv" and user "u" with a key give -ssh srv -l u -i "key" -m
				// "file", followed by -batch when batch mode is requested.
				arguments += " -batch";
			}
			return arguments;
		}

		private void CheckSshHostKeyValues()
		{
			_isInPuttyTrustedServersList = false;
			// Looks in the current user's registry for the host keys that plink has stored; a
			// missing key leaves the flag false and only logs a warning.
			Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\SimonTatham\\PuTTY\\SshHostKeys");
			if (registryKey != null)
			{
				string[] valueNames = registryKey.GetValueNames();
				// Value names such as "rsa2@22:myhost" give the server group "myhost", which is
				// compared with the server name ignoring case; the loop stops at the first match.
				string pattert = "(.+)@(\\d+):(?<server>.+)";
				foreach (string input in valueNames)
				{
					IDictionary<string, string> groups;
					uint numId;
					bool namedGroup = RegExUtility.GetNamedGroup(input, pattert, out groups, out numId);
					if (namedGroup && _serverName.Equals(groups["server"], StringComparison.InvariantCultureIgnoreCase))
					{
						_isInPuttyTrustedServersList = true;
						break;
					}
				}
				if (!_isInPuttyTrustedServersList)
				{
					Logger.LogInfo("Server {0} was not found in PuTTy's trusted servers list", _serverName);
				}
			}
			else
			{
				Logger.LogWarn("PuTTy registry key not found: {0}", "SOFTWARE\\SimonTatham\\PuTTY\\SshHostKeys");
			}
		}

		/// <summary>
		/// Prefixes of error text that RunRemoteCommand returns as its result, rather than treating
		/// them as a failure, when standard output is empty.
		/// </summary>
		public static class KnownErrorMessages
		{
			public static string CannotAccessTheFile = "[12:1012] Cannot access the file.";

			public static string FileNameNotFound = "Filename not found.";

			public static string SessionDoesNotExist = "Session doesn't exist";

			public static string NoSessionsMatchingSearchCriteriaFound = "No sessions matching search criteria found";

			public static string WinrsOperationTimeout = "Winrs error:The WS-Management service cannot complete the operation within the time specified in OperationTimeout.";

			public static string InterprocessCommunicationProblem = "Interprocess communication problem.";

			public static string NoSessionMessagesFound = "No session messages for the specified session found.";
		}
	}
	public static class ServerCommandLauncherWrapper
	{
		public static string GetServerCommandResult(string command, string args, string capturePath, string serverCommandPath, string winRmPort, string serverName, string userName, string password, string privateKey, bool? isUnixServer = null, string commandFileName = null, bool raiseExceptionIfCommandOutputIsEmpty = true, int retryCount = 1)
		{
			// Each call builds a fresh launcher, so a script file name derived during one call is
			// not reused by the next, and the setters always run before RunRemoteCommand.
			ServerCommandLauncher serverCommandLauncher = new ServerCommandLauncher(capturePath, serverCommandPath, winRmPort, serverName, userName, password, privateKey, isUnixServer, commandFileName, raiseExceptionIfCommandOutputIsEmpty);
			serverCommandLauncher.SetCommand(command);
			serverCommandLauncher.SetCommandArgs(args);
			return serverCommandLauncher.RunRemoteCommand(retryCount);
		}
	}
}
