using System;
using Selrifen.ManagedAPI;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using System.Net.Sockets;

namespace DataProtector.BackupCollection
{
    /// <summary>
    /// Used to implement the OB2 Data Protector dialect of the commands used in the ServerCommandLauncher class
    /// </summary>
    internal class HpServerCommandLauncher : ServerCommandLauncher
    {
        private const string OmniRptCommandName = "omnirpt";
        private const string OmniDbCommandName = "omnidb";
        private const string OmniccCommandName = "omnicc";
        private const string OmniCellInfoCommandName = "omnicellinfo";

        /// <summary>
        /// The base is given null for the last two optional settings and true for its final flag.
        /// </summary>
        public HpServerCommandLauncher(String capturePath, String serverCommandPath, String winRmPort, String serverName, String userName, String password, String privateKey)
            : base(capturePath, serverCommandPath, winRmPort, serverName, userName, password, privateKey, null, null, true)
        { }

        /// <summary>
        /// List the system sessions existing between the period specified by the from and to date arguments.
        /// </summary>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        public String RunGetSessionsCmd(DateTime fromDate, DateTime toDate)
        {
            // SetCommand, _args and _commandFileName are shared instance state, so each method
            // must set all of them before RunRemoteCommand and one launcher must not run two
            // commands at once.
            SetCommand(OmniDbCommandName);
            String from = fromDate.ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture);
            String to = toDate.ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture);

            // The omnidb form takes dates only, so the time of day in fromDate and toDate is
            // dropped and whole days are queried.
            _args = String.Format(@" -session -detail -since {0} -until {1}", from, to);

            // On Unix servers the command is written to a per-command file under the capture path;
            // the legacy and current session list share the same file name, so they must not run
            // concurrently on one launcher.
            if (_isUnix)
                _commandFileName = Path.Combine(_capturePath, "sessionlist.cmd");

            return RunRemoteCommand(1);

        }

        /// <summary>
        /// List the system sessions existing between the period specified by the from and to date arguments using the legacy omnirpt format.
        /// </summary>
        public String RunGetSessionsCmdLegacy(DateTime fromDate, DateTime toDate)
        {
            SetCommand(OmniRptCommandName);
            // The legacy omnirpt timeframe takes minutes as well, e.g. 2024/03/05 14:30; the date
            // is formatted with the invariant culture, so the separator is always a slash.
            String from = fromDate.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.InvariantCulture);
            String to = toDate.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.InvariantCulture);

            _args = String.Format(@" -report list_sessions -timeframe {0} {1} -tab", from, to);

            if (_isUnix)
                _commandFileName = Path.Combine(_capturePath, "sessionlist.cmd");

            return RunRemoteCommand(1);
        }

        /// <summary>
        /// Get the objects backed up by a session with its names, datasource and type.
        /// </summary>
        /// <param name="session"></param>
        public String RunGetJobDataCmd(SessionData session)
        {
            SetCommand(OmniRptCommandName);
            // The session name is inserted into the command line as is, without quoting.
            _args = String.Format(@" -report session_objects -session {0} -tab", session.Name);
            if (_isUnix)
                _commandFileName = Path.Combine(_capturePath, "backupjoblist.cmd");

            return RunRemoteCommand(1);
        }

        /// <summary>
        /// Get the messages of a session in OB2 messages system.
        /// </summary>
        /// <param name="session"></param>
        public String RunGetSessionMessagesCmd(SessionData session)
        {
            try
            {
                int retries = 5;
                SetCommand(OmniDbCommandName);
                _args = String.Format(@" -session {0} -report", session.Name);

                if (_isUnix)
                    _commandFileName = Path.Combine(_capturePath, "sessionmessages.cmd");

                // Leading whitespace is removed so the known error prefixes can be matched with
                // StartsWith.
                string result = RunRemoteCommand(1).TrimStart();

                // Retries only while the output begins with one of the known transient failure
                // texts, at most 5 more calls after the first, so a persistent failure returns
                // that error text rather than throwing.
                while ((result.StartsWith(ServerCommandLauncher.KnownErrorMessages.CannotAccessTheFile, StringComparison.InvariantCultureIgnoreCase)
                    || result.StartsWith(ServerCommandLauncher.KnownErrorMessages.FileNameNotFound, StringComparison.InvariantCultureIgnoreCase)
                    || result.StartsWith(ServerCommandLauncher.KnownErrorMessages.WinrsOperationTimeout, StringComparison.InvariantCultureIgnoreCase)
                    || result.StartsWith(ServerCommandLauncher.KnownErrorMessages.InterprocessCommunicationProblem, StringComparison.InvariantCultureIgnoreCase))
                    && retries > 0)
                {
                    // Waits 5 seconds between attempts, so a session whose call keeps failing adds
                    // about 25 seconds before the last result is returned.
                    System.Threading.Thread.Sleep(5000);
                    // Unlike the first call, retry results are not trimmed, so leading whitespace
                    // in a retry output would make the StartsWith checks miss a known error and
                    // stop the loop.
                    result = RunRemoteCommand(1);
                    retries--;
                }

                return result;
            }
            catch (ApplicationException ex)
            {
                // Only the no-session-found failure is turned into an empty result; any other
                // ApplicationException propagates unchanged.
                if (ex.Message.Contains(MessageConstants.NO_SESSION_FOUND))
                {
                    //Some OBdrs ocurr because some sessions doesn't have messages.
                    //We return string.empty beacuse is a problem related to source entities and/or Selrifen engine
                    Logger.LogWarn($"{MessageConstants.NO_SESSION_FOUND}. Details: {ex}");
                    // Callers must accept an empty string as a session with no messages rather
                    // than as an error.
                    return string.Empty;
                }
                else
                    throw;
            }
        }

        /// <summary>
        /// Get the OpenBackup server version
        /// </summary>
        public String RunGetServerVersionCmd()
        {
            SetCommand(OmniccCommandName);
            _args = " -version";
            if (_isUnix)
                _commandFileName = Path.Combine(_capturePath, "getserverversion.cmd");

            return RunRemoteCommand(1);
        }

        /// <summary>
        /// Get a list of the media/devices present in the OB2 backup environment
        /// </summary>
        /// <returns></returns>
        public String RunGetDevicesCmd()
        {
            SetCommand(OmniCellInfoCommandName);
            _args = " -dev -detail";
            if (_isUnix)
                _commandFileName = Path.Combine(_capturePath, "getdevices.cmd");

            return RunRemoteCommand(1);
        }

        /// <summary>
        /// Get a list of datalist/bds defined on the server
        /// </summary>
        public String RunDataListTypesCmd()
        {
            SetCommand(OmniCellInfoCommandName);
            _args = " -dlinfo";
            if (_isUnix)
                _commandFileName = Path.Combine(_capturePath, "getdatalisttypes.cmd");

            return RunRemoteCommand(1);
        }

        /// <summary>
        /// Get a list of scheduled backups specifications defined on the server
        /// </summary>
        public String RunGetScheduledBackupSpecificationsCmd(int days)
        {
            SetCommand(OmniCellInfoCommandName);
            // days is passed through without validation; zero or negative values are left to the
            // remote tool.
            _args = $" -schinfo -days {days}";
            if (_isUnix)
                _commandFileName = Path.Combine(_capturePath, "getscheduledbackupspecifications.cmd");
            return RunRemoteCommand(1);
        }

        /// <summary>
        /// Get a list of deta list/bds defined on the server
        /// </summary>
        public string RunGetDataListsDataCmd()
        {
            SetCommand(OmniRptCommandName);
            _args = $" -report dl_trees -tab";
            if (_isUnix)
                _commandFileName = Path.Combine(_capturePath, "getsdatalisttrees.cmd");
            return RunRemoteCommand(1);
        }
    }
}
