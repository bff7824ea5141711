/*
 * Runs a command on a remote server and returns its output. Unix servers use plink with a command
 * file, and Windows servers use winrs. The constructor validates credentials and decides the
 * platform, SetCommand and SetCommandArgs set the command line, and RunRemoteCommand starts the
 * client, gathers stdout and, when stdout is empty, sorts stderr into a returned message, an
 * exception, a retry or a logged warning. ServerCommandLauncherWrapper calls these members in that
 * required order, because RunRemoteCommand uses the fields the setters fill. Passwords are masked
 * in every logged command line.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace Selrifen.ManagedAPI
{
    public class ServerCommandLauncher
    {
        /// <summary>
        /// When stdout is empty and stderr begins with one of these texts (compared without regard
        /// to case), RunRemoteCommand returns stderr as its result instead of throwing.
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

        /// <summary>
        /// The folder where the default Unix command file is written.
        /// </summary>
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
        protected string _commandFileName;

        /// <summary>
        /// Set only by CheckSshHostKeyValues, for Unix servers. In the code shown, it only decides
        /// whether a log message is written.
        /// </summary>
        protected bool _isInPuttyTrustedServersList;

        protected bool _raiseExceptionIfCommandOutputIsEmpty;

        private const string PuttySshHostKeyRegistryPath = @"SOFTWARE\SimonTatham\PuTTY\SshHostKeys";

        /// <summary>
        /// Checks its inputs in order: the command path (required unless the server is explicitly
        /// Unix), then the user name, then the credentials. Unix needs a password or a private key,
        /// while Windows always needs a password. The host-key check runs before the user name is
        /// checked.
        /// </summary>
        public ServerCommandLauncher(
            string capturePath, string serverCommandPath, string winRmPort,
            string serverName, string userName, string password, string privateKey, bool? isUnixServer = null,
            string commandFileName = null, bool raiseExceptionIfCommandOutputIsEmpty = true)
        {
            // A null isUnixServer counts as Windows here, so an empty path fails unless the caller
            // says the server is Unix.
            if (string.IsNullOrEmpty(serverCommandPath) && (!isUnixServer.HasValue || isUnixServer == false))
            {
                throw new ApplicationException("'server commands path' server property is not set (empty)");
            }

            _serverCommandPath = serverCommandPath;
            _serverName = serverName;
            // With no explicit flag, the platform is inferred from the path: "/opt/x" or "sudo
            // ..." means Unix, and anything else means Windows.
            _isUnix = isUnixServer ?? (serverCommandPath.StartsWith("/") || serverCommandPath.StartsWith("sudo"));
            if (_isUnix)
            {
                CheckSshHostKeyValues();
            }
            else
            {
                _winRmPort = winRmPort;
            }
            // The check comes after the Unix host-key lookup, so that lookup may already have
            // logged before this exception is thrown.
            if (string.IsNullOrEmpty(userName))
            {
                throw new ApplicationException("'server commands user name' server property is not set (empty)");
            }
            _password = password;
            // Unix can authenticate with a key alone; GetUnixCommandArguments prefers the key when
            // both are set.
            if (_isUnix)
            {
                if (string.IsNullOrEmpty(_password) && (string.IsNullOrEmpty(privateKey)))
                {
                    throw new ApplicationException("'server commands user password' and 'server commands private key file' server properties are both not set (empty)");
                }
            }
            else
            {
                if (string.IsNullOrEmpty(_password))
                {
                    throw new ApplicationException("'server commands user password' is not set (empty)");
                }
            }

            _capturePath = capturePath;
            _userName = userName;
            _privateKey = privateKey;

            _commandFileName = commandFileName;

            _raiseExceptionIfCommandOutputIsEmpty = raiseExceptionIfCommandOutputIsEmpty;
        }

        /// <summary>
        /// Joins the command to _serverCommandPath with the local path separator. For Unix,
        /// backslashes become forward slashes, so "/opt/tools" plus "status" gives
        /// "/opt/tools/status".
        /// </summary>
        public void SetCommand(string serverCommand)
        {
            _command = Path.Combine(_serverCommandPath, serverCommand);
            if (_isUnix)
            {
                _command = _command.Replace("\\", "/");
            }
        }

        /// <summary>
        /// The arguments are appended right after the command with no separator, so callers supply
        /// any leading space.
        /// </summary>
        public void SetCommandArgs(string serverCommandArgs)
        {
            _args = serverCommandArgs;
        }

        /// <summary>
        /// retryCount is the total number of attempts allowed for network errors. The default of 1
        /// means no retry, and 3 allows up to three runs, 30 seconds apart.
        /// </summary>
        public string RunRemoteCommand(int retryCount = 1)
        {
            ProcessStartInfo psi = new ProcessStartInfo();
            if (_isUnix)
            {
                // If no command file name was given, the file is named after the last path segment
                // plus ".cmd" in the capture folder. The name is then kept in the field for later
                // runs.
                if (string.IsNullOrEmpty(_commandFileName))
                {
                    string cmdFileName = _command.Split('/').Last();
                    _commandFileName = Path.Combine(_capturePath, cmdFileName + ".cmd");
                }
                // The file is rewritten on every call, and plink's -m option reads the remote
                // command from it.
                File.WriteAllText(_commandFileName, _command + _args);
                psi.FileName = "plink";
                psi.Arguments = GetUnixCommandArguments(true);
            }
            else
            {
                psi.FileName = "winrs";
                // Port 5985 is used when no WinRM port is set. The command path is quoted, and
                // _args follows the closing quote directly.
                psi.Arguments = string.Format("/r:http://{0}:{1} /u:{2} /p:{3} \"{4}\"{5}", _serverName, string.IsNullOrEmpty(_winRmPort) ? "5985" : _winRmPort, _userName, _password, _command, _args);
            }
            psi.CreateNoWindow = true;
            psi.RedirectStandardInput = true;
            psi.RedirectStandardOutput = true;
            psi.UseShellExecute = false;
            psi.RedirectStandardError = true;

            Process proc = new Process();
            proc.StartInfo = psi;
            string logCommand = string.Format("Running command: {0} {1}", psi.FileName, psi.Arguments);
            logCommand = HidePassword(logCommand);
            Logger.LogInfo(logCommand);
            proc.Start();
            // stderr is read asynchronously while stdout is read on this thread, so neither
            // redirected pipe can fill and block the child process.
            var errorTask = proc.StandardError.ReadToEndAsync();
            StringBuilder sb = new StringBuilder();
            using (StreamReader reader = proc.StandardOutput)
            {
                while (true)
                {
                    string line = reader.ReadLine();
                    if (line == null)
                        break;
                    // Each stdout line is ended with "\r\n" whatever line ending it had, so an
                    // output without lines stays empty.
                    sb.Append(line);
                    sb.Append("\r");
                    sb.Append("\n");
                }
            }
            string lines = sb.ToString();
            string errorLines = errorTask.Result;

            proc.WaitForExit();
            proc.Close();

            // Empty stdout is the only case in which stderr is examined. Any stdout, even with
            // errors on stderr, is returned as it is.
            if (string.IsNullOrEmpty(lines))
            {
                // Only prefixes are compared, so extra text after a known message still matches.
                if (errorLines.StartsWith(KnownErrorMessages.NoSessionsMatchingSearchCriteriaFound, StringComparison.InvariantCultureIgnoreCase) ||
                    errorLines.StartsWith(KnownErrorMessages.SessionDoesNotExist, StringComparison.InvariantCultureIgnoreCase) ||
                    errorLines.StartsWith(KnownErrorMessages.CannotAccessTheFile, StringComparison.InvariantCultureIgnoreCase) ||
                    errorLines.StartsWith(KnownErrorMessages.FileNameNotFound, StringComparison.InvariantCultureIgnoreCase) ||
                    errorLines.StartsWith(KnownErrorMessages.WinrsOperationTimeout, StringComparison.InvariantCultureIgnoreCase) ||
                    errorLines.StartsWith(KnownErrorMessages.InterprocessCommunicationProblem, StringComparison.InvariantCultureIgnoreCase) ||
                    errorLines.StartsWith(KnownErrorMessages.NoSessionMessagesFound, StringComparison.InvariantCultureIgnoreCase))
                {
                    return errorLines;
                }
                else if (errorLines.StartsWith("Access denied", StringComparison.InvariantCultureIgnoreCase) ||
                         errorLines.Contains("Access is denied") ||
                         errorLines.Contains("You do not have permission") ||
                         errorLines.Contains("You have no permission"))
                {
                    // Permission failures always throw, even when
                    // _raiseExceptionIfCommandOutputIsEmpty is false.
                    errorLines = string.Format("Access to server {0} denied. Please check login and password (and/or user permissions){1}Original error message: {2}", _serverName, Environment.NewLine, errorLines);
                    throw new ApplicationException(errorLines);
                }
                else if (errorLines.IndexOf("network", 0, StringComparison.InvariantCultureIgnoreCase) != -1)
                {
                    // Any stderr containing "network" uses up one attempt. When the retries run
                    // out and raising is disabled, execution falls through to the generic handling
                    // below, which logs a warning and returns empty.
                    --retryCount;
                    if (retryCount > 0)
                    {
                        System.Threading.Thread.Sleep(30000);
                        return RunRemoteCommand(retryCount);
                    }
                    else
                    {
                        logCommand = string.Format("No data returned for command: {0}{1}Original error message: {2}", psi.FileName + " " + psi.Arguments, Environment.NewLine, errorLines);
                        logCommand = HidePassword(logCommand);
                        if (_raiseExceptionIfCommandOutputIsEmpty)
                        {
                            throw new ApplicationException(logCommand);
                        }
                    }
                }
                // Unrecognised stderr throws only when raising is enabled. Otherwise the message
                // is logged as a warning and an empty string is returned.
                if (!string.IsNullOrEmpty(errorLines))
                {
                    logCommand = string.Format("No data returned for command: {0}{1}Original error message: {2}", psi.FileName + " " + psi.Arguments, Environment.NewLine, errorLines);
                    logCommand = HidePassword(logCommand);
                    if (_raiseExceptionIfCommandOutputIsEmpty)
                    {
                        throw new ApplicationException(logCommand);
                    }
                }
                else
                {
                    // Empty stdout with empty stderr never throws. It is logged as a warning and
                    // returns an empty string, whatever the flag says.
                    logCommand = string.Format("No data returned for command: {0}, error message is empty", psi.FileName + " " + psi.Arguments);
                    logCommand = HidePassword(logCommand);
                }
                Logger.LogWarn(logCommand);
                return string.Empty;
            }

            return lines;
        }

        /// <summary>
        /// Hides the password in a logged command line with a regex that matches the platform's
        /// password option and the characters up to the next whitespace.
        /// </summary>
        private string HidePassword(string message)
        {
            string pattern, password;
            if (_isUnix)
            {
                // Example: "-pw secret -m" becomes "-pw ***  -m". Key-based Unix command lines
                // contain no -pw, so nothing in them changes.
                pattern = @"-pw\s\S*";
                password = "-pw *** ";
            }
            else
            {
                pattern = @"/p:\S*";
                password = "/p:*** ";
            }

            Regex regex = new Regex(pattern);
            return regex.Replace(message, password);
        }

        /// <summary>
        /// Builds plink's arguments: the server, the user, then either a key file or a password,
        /// and finally the command file. batch mode adds -batch, which makes plink fail rather than
        /// wait for interactive input.
        /// </summary>
        private string GetUnixCommandArguments(bool isBatchMode)
        {
            string args;
            // If a private key is set, the password is left out of the arguments even when it is
            // also set.
            if (!string.IsNullOrEmpty(_privateKey))
            {
                args = string.Format("-ssh {0} -l {1} -i \"{2}\" -m \"{3}\"", _serverName, _userName,
                    _privateKey, _commandFileName);
            }
            else
            {
                args = string.Format("-ssh {0} -l {1} -pw {2} -m \"{3}\"", _serverName, _userName, _password,
                    _commandFileName);
            }
            if (isBatchMode)
            {
                args += " -batch";
            }

            return args;
        }

        /// <summary>
        /// Searches the current user's SSH host-key registry values for one whose server part
        /// equals _serverName, ignoring case. The result is only logged, and nothing here throws
        /// when the server or the key is missing.
        /// </summary>
        private void CheckSshHostKeyValues()
        {
            _isInPuttyTrustedServersList = false;
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(PuttySshHostKeyRegistryPath);
            if (rk != null)
            {
                string[] names = rk.GetValueNames();
                // Value names of the form "rsa2@22:host1" give the group server="host1": the text
                // before '@', a decimal port after it, and then the host.
                string pattern = @"(.+)@(\d+):(?<server>.+)";
                foreach (var name in names)
                {
                    IDictionary<string, string> groups;
                    uint length;
                    if (RegExUtility.GetNamedGroup(name, pattern, out groups, out length) &&
                        _serverName.Equals(groups["server"], StringComparison.InvariantCultureIgnoreCase))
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
                Logger.LogWarn("PuTTy registry key not found: {0}", PuttySshHostKeyRegistryPath);
            }
        }
    }

    /// <summary>
    /// Creates a fresh launcher for each call, so state such as the default command file name does
    /// not carry over between calls.
    /// </summary>
    public static class ServerCommandLauncherWrapper
    {
        public static string GetServerCommandResult(string command, string args,
            string capturePath, string serverCommandPath, string winRmPort,
            string serverName, string userName, string password, string privateKey,
            bool? isUnixServer = null, string commandFileName = null, bool raiseExceptionIfCommandOutputIsEmpty = true,
            int retryCount = 1)
        {
            ServerCommandLauncher launcher = new ServerCommandLauncher(
                capturePath, serverCommandPath, winRmPort,
                serverName, userName, password, privateKey,
                isUnixServer, commandFileName, raiseExceptionIfCommandOutputIsEmpty);
            launcher.SetCommand(command);
            launcher.SetCommandArgs(args);
            return launcher.RunRemoteCommand(retryCount);
        }
    }
}
