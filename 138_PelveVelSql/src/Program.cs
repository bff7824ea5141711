/*
 * Parses a fixed positional argument list, configures the shared trace source, then runs the one
 * dump chosen by the first argument inside an Impersonation delegate. Any exception is traced and
 * turned into an exit code by matching text in it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;


using Selrifen.ManagedAPI;

namespace PelveVelSql {
    class Program {
        /// <summary>
        /// Nineteen positional arguments, indexes 0 to 18, are always required; a twentieth, at
        /// index 19, optionally says whether the password argument is encrypted.
        /// </summary>
        static int argLengthWithoutEncrypted = 19;
        static int argLengthWithEncrypted = 20;

        static void Main(string[] args) {
      // Any other count, or "/?" as the first of 19 or 20 arguments, prints usage and sets exit
      // code 87 without running a dump.
      if (args == null || ((args.Length != Program.argLengthWithoutEncrypted )
        && (args.Length != Program.argLengthWithEncrypted))
        || args[0] == "/?") {
        Console.WriteLine("Usage: PelveVelSql.exe ...\n");
        Environment.ExitCode = 87;
        return;
      }

      int nextArgIndex = 0;

            string UpdateType = args[0];
            string Server = args[++nextArgIndex];
            string SQLServerName = args[++nextArgIndex];
            string SQLInstance = args[++nextArgIndex];
            string SQLDatabase = args[++nextArgIndex];
            string Username = args[++nextArgIndex];
            string Password = args[++nextArgIndex];
            string TimeZoneId = args[++nextArgIndex];

            // The time-zone and numeric conversions run before the try block, so an unknown zone
            // id or a malformed number ends the process with an unhandled exception instead of one
            // of the mapped exit codes.
            TimeZoneInfo TimeZone = TimeZoneInfo.FindSystemTimeZoneById(TimeZoneId);

            long startDate = Convert.ToInt64(args[++nextArgIndex]);
            long endDate = Convert.ToInt64(args[++nextArgIndex]);
            Authentication DatabaseAuthentication = (Authentication)Convert.ToInt32(args[++nextArgIndex]);
            string PlaybackPath = args[++nextArgIndex];

            int traceLevel = Convert.ToInt32(args[++nextArgIndex]);

            // Convert.ToBoolean accepts only "True" or "False" in any letter case, ignoring
            // surrounding whitespace; "1" or "yes" throws FormatException.
            bool collectCopyDetails = Convert.ToBoolean(args[++nextArgIndex]);
            bool usePelvevelHistoryDB = Convert.ToBoolean(args[++nextArgIndex]);
            bool olderPelvevelVersion = Convert.ToBoolean(args[++nextArgIndex]);
            bool collectPlans = Convert.ToBoolean(args[++nextArgIndex]);
            bool collectMediaType = Convert.ToBoolean(args[++nextArgIndex]);
            bool collectOperationType = Convert.ToBoolean(args[++nextArgIndex]);

      bool foundPasswordEncryptedArg = false;
      if (args.Length == Program.argLengthWithEncrypted) {
        foundPasswordEncryptedArg = Convert.ToBoolean(args[++nextArgIndex]);
      }

      // With the flag set, the password argument is replaced by its decrypted form before it is
      // used for impersonation or SQL login.
      if (foundPasswordEncryptedArg) {
        Password = AESEncryption.Decrypt(Password,
          InteropUtils.GetEncryptionKey("unknown"));
      }

            Trace.AutoFlush = true;
            // Setting the switch to Verbose replaces the All level given when the source was
            // created, and removing "Default" leaves only the file and console listeners added
            // here.
            PelveVelSqlTrace.TraceSource.Switch = new SourceSwitch("SourceSwitch", "Verbose");
            PelveVelSqlTrace.TraceSource.Listeners.Remove("Default");

            if (traceLevel > 0) {
                // The log file path is derived from the snapshot path by text replacement: "cvdb"
                // becomes "PelveVelSql", "snapshot" becomes "log\beupdate", and "db3" becomes
                // "log". Every occurrence anywhere in the path is replaced.
                StringBuilder BackupLogFilePath = new StringBuilder(PlaybackPath.Replace("cvdb", "PelveVelSql"));
                // For example "data\cvdb\snapshot\backup.db3" becomes
                // "data\PelveVelSql\log\beupdate\backup.log"; the replacements are case-sensitive.
                TextWriterTraceListener txtWriterTraceListener = new TextWriterTraceListener(BackupLogFilePath.Replace("snapshot", "log\\beupdate").Replace("db3", "log").ToString());
                PelveVelSqlTrace.TraceSource.Listeners.Add(txtWriterTraceListener);
            }

            // create console listener.
            ConsoleTraceListener CoonsoleTraceListener = new ConsoleTraceListener(false);
            CoonsoleTraceListener.Name = "console";
            PelveVelSqlTrace.TraceSource.Listeners.Add(CoonsoleTraceListener);

            // Only SQL authentication passes a login to the dumper; otherwise both values are null
            // and the credentials go only to Impersonation, whose flag is true for Windows
            // authentication.
            string SQLUsername = DatabaseAuthentication == Authentication.SQL ? Username : null;
            string SQLPassword = DatabaseAuthentication == Authentication.SQL ? Password : null;

            try {

                new Impersonation(Username, Password, DatabaseAuthentication == Authentication.Windows, delegate {
                    CvDumper dumper = new CvDumper(
                        Server,
                        SQLServerName,
                        SQLInstance,
                        SQLDatabase,
                        SQLUsername,
                        SQLPassword,
                        DatabaseAuthentication,
                        TimeZone);

			// An UpdateType matching none of these options creates the dumper but runs no dump and
			// leaves the exit code at its default.
			if (UpdateType.CompareTo("-t") == 0) {
                } else if (UpdateType.CompareTo("-b") == 0) {
                    dumper.DumpBackupLog(startDate, endDate, PlaybackPath, Server, 
                        collectCopyDetails, usePelvevelHistoryDB, olderPelvevelVersion,
                        collectPlans, collectMediaType, collectOperationType);
                } else if (UpdateType.CompareTo("-ip") == 0) {
                    dumper.DumpInProgressLog(PlaybackPath);
                } else if (UpdateType.CompareTo("-mi") == 0) {
                    dumper.DumpMediaInventory(PlaybackPath, Server);
                } else if (UpdateType.CompareTo("-mo") == 0) {
                    dumper.DumpMediaActivity(startDate, endDate, PlaybackPath, Server);
                } else if (UpdateType.CompareTo("-p") == 0) {
                    dumper.DumpPolicy(startDate, endDate, PlaybackPath, Server, collectPlans);
                }
			});
			} catch (Exception e) {
				// e.ToString() includes the type, message, inner exceptions and stack trace, so
				// the matches below can hit text from any of them.
				string eMessage = e.ToString();
				// A failure while tracing is caught and printed, so the exit code below is still
				// set.
				try {
					PelveVelSqlTrace.TraceSource.TraceInformation(eMessage);
				} catch (Exception traceEx) {
					Console.WriteLine("Error: traceSource.TraceInformation failed");
					Console.WriteLine(traceEx.Message);
				}
				// Checks run in order and the first match wins; e.g. text containing both "logon
				// failure" and "permission was denied" gives 100. The hex code is matched
				// case-sensitively, the phrases after lowercasing.
				if ((eMessage.ToLower().Contains("logon failure")) || (eMessage.Contains("0x80004005")))
					Environment.ExitCode = 100; //EXIT_BAD_LOGON;
				else if (eMessage.ToLower().Contains("failed to open connection to sql engine"))
					Environment.ExitCode = 101; //EXIT_FAILED_TO_CONNECT_TO_SENDDATA;
				else if (eMessage.ToLower().Contains("permission was denied"))
					Environment.ExitCode = 102; //EXIT_FAILED_FROM_NOT_ALLOWED;
				else if (eMessage.ToLower().Contains("execution timeout expired") || eMessage.ToLower().Contains("timeout period elapsed"))
					Environment.ExitCode = 103; // EXIT_COMMPORT_TIMEOUT;
				else
					Environment.ExitCode = 104; // EXIT_FAILED_TO_UPDATE_PELVEVEL;
			}
		}
	}
}
