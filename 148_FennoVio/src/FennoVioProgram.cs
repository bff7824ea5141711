/*
 * Upgrades an installed Windows service by finding the newest setup package under the install
 * folder recorded in the registry and running it with msiexec. Main reads the install location,
 * picks the MSI, builds a command line from more registry values, then runs msiexec and waits for
 * it. Only on exit code 0 does it set the service to start automatically and start it through
 * sc.exe. Building the arguments also sets the shared log-path field, so failure messages logged
 * before that point show an empty path. Main catches and logs every exception rather than
 * rethrowing.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Win32;


namespace FennoVio
{
    class FennoVioProgram
    {
        /// <summary>
        /// Registry subkey prefix, joined with INSTALL or OPTIONS and then appended by
        /// GetKeyValueFromRegistry to its SOFTWARE path.
        /// </summary>
        internal const string INSTALLER_SERVICE = @"InstallerService\";
        internal const string INSTALL = "Install";
        internal const string SERVICE_ACCOUNT = "ServiceAccount";
        internal const string PASSWORD = "Password";
        internal const string OPTIONS = "Options";
        internal const string CENTRAL_DCS_URL = "CentralDCSUrl";
        internal const string POLL_DB_INTERVAL = "PollDBIntervalSeconds";
        internal const string LOCATION = "Location";
        /// <summary>
        /// The {0} slot takes a timestamp in DATETIME_LONG_PATTERN, so each run writes its own log
        /// file with millisecond resolution in the name.
        /// </summary>
        internal const string INSTALLER_SERVICE_UPGRADE_LOG = "InstallerServiceUpgrade.{0}.log";
        internal const string DATETIME_LONG_PATTERN = "yyyy_MM_ddTHH_mm_ss_fff";

        internal const string INSTALLER_SERVICE_MSI_FILE = "InstallerServiceSetup.msi";
        internal const string INSTALLER_SERVICE_NAME = "SelrifenInstallerService";

        /// <summary>
        /// Empty until GetInstallerServiceInstallerParametersString assigns it, and read by every
        /// later log message that points to the msiexec log.
        /// </summary>
        private static string _msiExecLogFilePath = "";

        static void Main(string[] args)
        {
            try
            {
                TraceLog("Installer Serice upgrade started.");

                // If the Location value is missing, the lookup returns an empty string and
                // Path.Combine yields the relative "package", resolved against the current
                // directory.
                var packagesFolder = Path.Combine(GetKeyValueFromRegistry(INSTALLER_SERVICE + INSTALL, LOCATION), "package");

                if (!Directory.Exists(packagesFolder))
                {
                    TraceLog($"Could not find Installer Service packages folder: {packagesFolder}");
                    return;
                }

                var msiPackagePath = GetMsiFilePath(packagesFolder);

                if (string.IsNullOrEmpty(msiPackagePath))
                {
                    TraceLog($"Could not find any {INSTALLER_SERVICE_MSI_FILE} file in folder: {packagesFolder}");
                    return;
                }

                var installerProcess = CreateInstallerProcess(msiPackagePath);

                TraceLog($"Starting msiexec with parameters: {MaskPassword(installerProcess.StartInfo.Arguments)}");

                installerProcess.Start();
                // Waits with no timeout, and ExitCode is only read after the process has exited.
                installerProcess.WaitForExit();

                // Any non-zero code counts as failure, and the service is then neither
                // reconfigured nor started.
                if (installerProcess.ExitCode != 0)
                {
                    TraceLog($"Installer Service upgrade failed with exit code {installerProcess.ExitCode}. See {_msiExecLogFilePath} for more details.");
                    return;
                }

                TraceLog($"Installer Service upgrade completed with exit code {installerProcess.ExitCode}. See {_msiExecLogFilePath} for more details.");

                // sc.exe failures are logged inside RunServiceControlCommand and do not throw back
                // to here.
                EnsureInstallerServiceEnabledAndStarted();
            }
            catch (Exception ex)
            {
                TraceLog($"Installer Service upgrade failed with message: {ex}{Environment.NewLine}See {_msiExecLogFilePath} for more details.");
            }
        }

        private static void TraceLog(string logMessage)
        {
            FennoVioTrace.TraceSource.TraceInformation($"{DateTime.Now}: {logMessage}");
            Console.WriteLine($"{DateTime.Now}: {logMessage}");
        }

        private static string MaskPassword(string arguments)
        {
            // The pattern accepts doubled quotes inside the value, matching EscapeMsiValue's
            // output, so PASSWORD="a""b" is masked whole as "***" rather than cut at the first
            // inner quote.
            return Regex.Replace(arguments ?? string.Empty,
                "INSTALLER_SERVICE_ENCRYPTED_PASSWORD=\"(?:[^\"]|\"\")*\"",
                "INSTALLER_SERVICE_ENCRYPTED_PASSWORD=\"***\"");
        }

        private static Process CreateInstallerProcess(string msiFilePath)
        {
            // With UseShellExecute set, no output is captured, so the result comes only from the
            // exit code and the verbose msiexec log.
            return new Process()
            {
                StartInfo =
                {
                    UseShellExecute = true,
                    CreateNoWindow = true,
                    FileName = "msiexec.exe",
                    Arguments = GetInstallerServiceInstallerParametersString(msiFilePath)
                }
            };
        }

        private static void EnsureInstallerServiceEnabledAndStarted()
        {
            // The service is set to automatic start before it is started, and sc.exe requires the
            // space after "start=".
            RunServiceControlCommand("config SelrifenInstallerService start= auto");
            RunServiceControlCommand("start SelrifenInstallerService");
        }

        private static void RunServiceControlCommand(string arguments)
        {
            try
            {
                using (var process = new Process())
                {
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.CreateNoWindow = true;
                    process.StartInfo.FileName = "sc.exe";
                    process.StartInfo.Arguments = arguments;
                    process.StartInfo.RedirectStandardOutput = true;
                    process.StartInfo.RedirectStandardError = true;

                    // Both streams are read to the end before WaitForExit, so the logged text is
                    // complete.
                    process.Start();
                    var output = process.StandardOutput.ReadToEnd();
                    var error = process.StandardError.ReadToEnd();
                    process.WaitForExit();

                    TraceLog($"sc.exe {arguments} exited with code {process.ExitCode}. Output: {output} Error: {error}");
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed, so a failed config call still lets the start call
                // run.
                TraceLog($"Unable to execute sc.exe {arguments}: {ex}");
            }
        }

        private static string GetMsiFilePath(string packagesFolder)
        {
            // Matches files with exactly this name in the folder and all its subfolders.
            var entries = Directory.GetFileSystemEntries(packagesFolder, INSTALLER_SERVICE_MSI_FILE, SearchOption.AllDirectories)
                                   .Select(entry => new FileInfo(entry)).ToList();
            if (entries.Count == 0)
            {
                return string.Empty;
            }

            // Returns the entry with the latest creation time, and on a tie Find returns the first
            // in enumeration order.
            return entries.Find(entry => entry.CreationTime == entries.Max(it => it.CreationTime)).FullName;
        }

        private static string GetKeyValueFromRegistry(string key, string valueName)
        {
            // The 64-bit path is checked before Wow6432Node, and the first non-null value wins. A
            // missing key or value gives an empty string, never null.
            var installerServiceHKLM64Registry = Registry.LocalMachine.OpenSubKey("SOFTWARE\\DalneNo\\" + key);
            var installerServiceHKLM32Registry = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\DalneNo\\" + key);
            var value = installerServiceHKLM64Registry?.GetValue(valueName);
            if (value == null)
            {
                value = installerServiceHKLM32Registry?.GetValue(valueName);
            }
            return value?.ToString() ?? string.Empty;
        }

        private static string EscapeMsiValue(string value)
        {
            // Doubles each quote so the value fits inside a quoted MSI property, for example a"b
            // becomes a""b. Null becomes empty.
            return (value ?? string.Empty).Replace("\"", "\"\"");
        }

        private static string GetInstallerServiceInstallerParametersString(string msiFilePath)
        {
            var serviceAccount = EscapeMsiValue(GetKeyValueFromRegistry(INSTALLER_SERVICE + INSTALL, SERVICE_ACCOUNT));
            var password = EscapeMsiValue(GetKeyValueFromRegistry(INSTALLER_SERVICE + INSTALL, PASSWORD));
            var centralDcsUrl = EscapeMsiValue(GetKeyValueFromRegistry(INSTALLER_SERVICE + OPTIONS, CENTRAL_DCS_URL));

            var pollDbIntervalSecondsString = GetKeyValueFromRegistry(INSTALLER_SERVICE + OPTIONS, POLL_DB_INTERVAL);
            // A missing or non-integer registry value falls back to 3 seconds.
            if (string.IsNullOrEmpty(pollDbIntervalSecondsString) || !int.TryParse(pollDbIntervalSecondsString, out var pollDbInterval))
            {
                pollDbInterval = 3; // Default to 3 seconds
            }
            // Converts seconds to milliseconds, so a stored value of 5 is passed as 5000.
            pollDbInterval *= 1000;

            var location = GetKeyValueFromRegistry(INSTALLER_SERVICE + INSTALL, LOCATION);
            // The trailing separator lets the log file name be appended by plain concatenation.
            var installationPath = Path.Combine(location, "log\\");
            var dateTime = DateTime.Now.ToString(DATETIME_LONG_PATTERN);
            _msiExecLogFilePath = installationPath + string.Format(INSTALLER_SERVICE_UPGRADE_LOG, dateTime);

            // /i installs the package, /passive shows progress without prompts, and /l*v writes
            // the verbose log to the path just stored.
            return $"/i \"{msiFilePath}\" /passive /l*v \"{_msiExecLogFilePath}\" " +
                $"INSTALLER_SERVICE_SERVICE_ACCOUNT=\"{serviceAccount}\" " +
                $"INSTALLER_SERVICE_ENCRYPTED_PASSWORD=\"{password}\" " +
                $"INSTALLER_SERVICE_REST_URL=\"{centralDcsUrl}\"" +
                $" INSTALLER_SERVICE_POLL_DB_INTERVAL_SECONDS=\"{pollDbInterval}\"" +
                $" INSTALLER_SERVICE_INSTALLFOLDER=\"{EscapeMsiValue(location)}\"";
        }
    }
}
