/*
 * Runs a silent MSI install of the API package, with an IIS site stop before it and a start after
 * it. RunInstaller stops the site, builds the msiexec argument string from InstallProperties, logs
 * it with the password masked, and waits for msiexec. It then copies two support assemblies into
 * the install folder if they are absent, starts the site and returns msiexec's exit code. Logging
 * and site control swallow their own failures, while any other exception ends the run with -1. The
 * bootstrap log and the MSI verbose log are both written to the temp folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Selrifen.DataMover.Api.Setup.Bootstrap
{
    class InstallerProcess
    {
        class DataMoverApiParameters
        {
            public const string HostName = "IIS_HOST_NAME";
            public const string PortNumber = "TCP_PORT_NUMBER";
            public const string InstallFolder = "INSTALLFOLDER";
            public const string User = "APP_POOL_USER";
            public const string Domain = "APP_POOL_DOMAIN";
            public const string Password = "APP_POOL_PASSWORD";
        }

        const string MsiInstaller = "msiexec.exe ";
        const string DataMoverApiMsi = "Selrifen.DataMover.Api.Setup.msi ";
        const string DataMoverApiBootstrapInstallLog = "Selrifen.DataMover.Api.Setup.Bootstrap.Install.log ";
        const string DataMoverApiInstallLog = "Selrifen.DataMover.Api.Setup.Install.log ";

        /// <summary>
        /// When an exception occurs, the final site start is skipped, so the site is left stopped
        /// and -1 is returned.
        /// </summary>
        public static int RunInstaller(InstallProperties installProperties)
        {
            try
            {
                StartStopSite(false);
                Process extProcess = new Process()
                {
                    StartInfo = new ProcessStartInfo
                    {
                        UseShellExecute = true,
                        CreateNoWindow = true,
                        FileName = MsiInstaller,
                        Arguments = GetMsiInstallProperties(installProperties),
                    }
                };
                // Only the logged copy is masked; msiexec still receives the real password. The
                // password is matched in its escaped form, as it appears in the arguments, so a"b
                // is searched for as a""b.
                string logArguments = extProcess.StartInfo.Arguments;
                string escapedPassword = EscapeMsiValue(installProperties.Password);
                if (!string.IsNullOrEmpty(escapedPassword))
                {
                    logArguments = logArguments.Replace(escapedPassword, "********");
                }
                WriteLog($"{MsiInstaller} {logArguments}");
                extProcess.Start();
                extProcess.WaitForExit();
                // The site is stopped again after msiexec returns, so it stays down while the
                // assemblies are copied.
                StartStopSite(false);

                string[] filesToCopy = new[] { "DAL.Standard.dll", "Entities.Standard.dll" };
                // The folder check is part of the loop condition, so nothing is copied when no
                // folder is given. Files come from the working directory, and existing targets are
                // not overwritten.
                for (int i = 0; !string.IsNullOrWhiteSpace(installProperties.InstallationFolder) && i < filesToCopy.Length; i++)
                {
                    string filePath = Path.Combine(installProperties.InstallationFolder, filesToCopy[i]);
                    if (!File.Exists(filePath))
                    {
                        File.Copy(Path.Combine(".", filesToCopy[i]), filePath);
                    }
                }
                Console.WriteLine($"Install finished. Exit code:{extProcess.ExitCode}");
                StartStopSite(true);
                return extProcess.ExitCode;
            }
            catch (Exception e)
            {
                Console.WriteLine("Install finished with error. Error: " + e.Message);
                return -1;
            }
        }

        /// <summary>
        /// Runs appcmd through cmd.exe; /k keeps the shell open until the trailing exit closes it.
        /// Errors and appcmd's own result are ignored.
        /// </summary>
        static void StartStopSite(bool start)
        {
            try
            {
                Process extProcess = new Process()
                {
                    StartInfo = new ProcessStartInfo("cmd.exe", @"/k ""%WinDir%\System32\inetsrv\appcmd " + (start ? "start" : "stop") + @" site /site.name:""Selrifen DataMover Api/"" & exit""")
                    {
                        WindowStyle = ProcessWindowStyle.Hidden
                    }
                };

                extProcess.Start();
                extProcess.WaitForExit();               
            }
            catch { }
        }

        /// <summary>
        /// Each call opens the log, appends one entry (timestamp, message, blank line) and closes
        /// it again; write errors are dropped.
        /// </summary>
        static void WriteLog(string message)
        {
            try
            {
                var sw = GetBootStrapperLog();
                if (sw != null)
                {
                    sw.WriteLine(DateTime.Now.ToString());
                    sw.WriteLine(message);
                    sw.WriteLine();
                    sw.Flush();
                    sw.Close();
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Falls back to Path.GetTempPath when TEMP is unset, and returns null instead of throwing
        /// if the file cannot be opened for append.
        /// </summary>
        static StreamWriter GetBootStrapperLog()
        {
            string installFilesPath = Environment.GetEnvironmentVariable("TEMP");
            if (installFilesPath == null)
            {
                installFilesPath = Path.GetTempPath();
            }

            string path = Path.Combine(installFilesPath, DataMoverApiBootstrapInstallLog);
            try
            {
                return File.AppendText(path);
            }
            catch (Exception)
            {
                // no open log
                return null;
            }
        }

        static string EscapeMsiValue(string value)
        {
            // Doubles quotes for MSI quoted values, so a"b becomes a""b; null stays null, which
            // string.Format later writes as an empty value.
            return value?.Replace("\"", "\"\"");
        }

        static string GetMsiInstallProperties(InstallProperties installProperties)
        {
            if (installProperties == null)
            {
                throw new ApplicationException("Null install properties found");
            }
            string installFilesPath = Environment.GetEnvironmentVariable("TEMP");
            if (installFilesPath == null)
            {
                installFilesPath = Path.GetTempPath();
            }

            StringBuilder sb = new StringBuilder();
            // /qn installs with no UI, and /l*v writes a verbose MSI log to the temp folder.
            sb.Append(string.Format(
                    " /i  \"{0}\" /qn /l*v \"{1}\\{2}\" ", DataMoverApiMsi, installFilesPath, DataMoverApiInstallLog));

            // INSTALLFOLDER is sent only for a non-blank folder; every other property is always
            // sent, as an empty value when it is null.
            if (!string.IsNullOrWhiteSpace(installProperties.InstallationFolder))
            {
                sb.Append(string.Format(
                    " {0}=\"{1}\" ", DataMoverApiParameters.InstallFolder, EscapeMsiValue(installProperties.InstallationFolder)));
            }

            sb.Append(string.Format(
                    " {0}=\"{1}\" ", DataMoverApiParameters.HostName, EscapeMsiValue(installProperties.InstallationHostname)));

            // The port needs no escaping; for example, 8443 yields TCP_PORT_NUMBER="8443".
            sb.Append(string.Format(
                    " {0}=\"{1}\" ", DataMoverApiParameters.PortNumber, installProperties.InstallationPortNumber));
            
            sb.Append(string.Format(
                    " {0}=\"{1}\" ", DataMoverApiParameters.User, EscapeMsiValue(installProperties.User)));

            sb.Append(string.Format(
                    " {0}=\"{1}\" ", DataMoverApiParameters.Domain, EscapeMsiValue(installProperties.Domain)));
            
            sb.Append(string.Format(
                    " {0}=\"{1}\" ", DataMoverApiParameters.Password, EscapeMsiValue(installProperties.Password)));

            return sb.ToString();
        }
    }
}
