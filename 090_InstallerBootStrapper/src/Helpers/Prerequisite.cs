/*
 * Checks for the runtimes the product needs and installs any that are missing before setup
 * continues. Each Prerequisite subclass implements CheckAndInstall by probing the registry or a
 * SystemManagement version check, running a bundled installer through
 * PrerequisitesCheck.InstallPrerequisite when the probe fails, and then probing again.
 * ProductPrerequisite walks a list in order and, on each failure, logs it and shows a warning that
 * lets the user continue or stop. DataCollectionPrerequisites and ApplicationServerPrerequisites
 * supply those lists, while CheckPrerequisiteVersion separately compares dotted version strings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using static System.Environment;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Text;

namespace InstallerBootStrapper.Helpers
{
    /// <summary>
    /// Base for a single prerequisite. PrerequisiteName is the text used in log lines and in the
    /// warning dialog, and each subclass decides in CheckAndInstall how presence is detected and
    /// what gets installed.
    /// </summary>
    internal abstract class Prerequisite
    {
        /// <summary>
        /// Starts empty; VCpp2019_Redistributable_x64 sets it to 0 and 1638 in its constructor.
        /// </summary>
        public int[] SkippableExitCodes { get; protected set; } = new int[] { };
        public Prerequisite(string name)
        {
            PrerequisiteName = name;
        }

        public string PrerequisiteName { get; set; }

        /// <summary>
        /// Null until the four-argument CheckAndInstall runs. Subclasses that call
        /// InstallPrerequisite directly never set it, so the failure log in ProductPrerequisite
        /// shows an empty exit code for them.
        /// </summary>
        public int? InstallationExitCode { get; protected set; }

        internal bool IsInstalled(string registryPath)
        {
            return PrerequisitesCheck.IsInstalled(registryPath);
        }

        /// <summary>
        /// Stores the exit code reported by PrerequisitesCheck.CheckAndInstall, which is 0 when the
        /// registry key was already there. The return value comes from a registry recheck, not from
        /// the exit code.
        /// </summary>
        internal bool CheckAndInstall(string registryPath, string installerName, string logName, bool isExec = false)
        {
            var status = PrerequisitesCheck.CheckAndInstall(registryPath, installerName, logName, isExec, out int exitCode);
            InstallationExitCode = exitCode;
            return status;
        }

        /// <summary>
        /// Must return true when the prerequisite is present after any install attempt; false makes
        /// ProductPrerequisite ask the user whether to go on.
        /// </summary>
        internal abstract bool CheckAndInstall();
    }

    internal static class CheckPrerequisiteVersion
    {
        /// <summary>
        /// Turns a dotted string into one integer per part. The first part may carry leading
        /// non-digits such as "v", and any part that does not parse becomes 0, so "v4.8.1" gives
        /// [4, 8, 1] and "4.x" gives [4, 0].
        /// </summary>
        private static int[] GetVersion(string versionString)
        {
            var versionNodes = versionString.Split('.');
            if (versionNodes == null || versionNodes.Length == 0)
            {
                return null;
            }

            var version = new int[versionNodes.Length];
            for (var i = 0; i < versionNodes.Length; i++)
            {
                version[i] = 0;
                if (i == 0)
                {
                    // First number could be preceded by 'v'
                    bool foundDigit = false;
                    // The loop increments j once more after finding the first digit, so
                    // Substring(j - 1) starts at that digit: for "v10", j stops at 2 and
                    // Substring(1) is "10". Only the prefix is skipped, so a part like "4b" still
                    // fails to parse and stays 0, and a part with no digit at all also stays 0.
                    int j = 0;
                    for (; j < versionNodes[i].Length && !foundDigit; j++)
                    {
                        if (Char.IsDigit(versionNodes[i][j]))
                        {
                            foundDigit = true;
                        }
                    }

                    if (foundDigit)
                    {
                        if (!Int32.TryParse(versionNodes[i].Substring(j - 1), out version[i]))
                        {
                            version[i] = 0;
                        }
                    }
                }
                else
                {
                    if (!Int32.TryParse(versionNodes[i], out version[i]))
                    {
                        version[i] = 0;
                    }
                }
            }

            return version;
        }

        /// <summary>
        /// Returns 1 when the installed version is newer, -1 when it is older and 0 when they are
        /// equal, comparing part by part. A null installed array is checked first, so it wins over
        /// a null required array. When one array runs out first, the longer one counts as newer:
        /// required [4, 8] against installed [4, 8, 0] returns 1.
        /// </summary>
        private static int? CompareVersion(int[] requiredVersion, int[] installedVersion)
        {
            int? versionStatus = null;
            if (installedVersion == null)
            {
                return -1;
            }

            if (requiredVersion == null)
            {
                return 1;
            }

            int i;
            int j;
            for (i = 0, j = 0; i < requiredVersion.Length || j < installedVersion.Length; i++, j++)
            {
                if (i == requiredVersion.Length && j == installedVersion.Length)
                {
                    return 0;
                }

                if (j == installedVersion.Length)
                {
                    return -1;
                }

                if (i == requiredVersion.Length)
                {
                    return 1;
                }

                if (requiredVersion[i] < installedVersion[j])
                {
                    return 1;
                }

                if (requiredVersion[i] > installedVersion[j])
                {
                    return -1;
                }
            }

            if (i == requiredVersion.Length && j == installedVersion.Length)
            {
                return 0;
            }

            return versionStatus;
        }

        /// <summary>
        /// True when the installed version is at least the required one. A blank installed string
        /// is rejected even when the requirement is blank too; otherwise a blank requirement
        /// accepts anything. For example, "4.8" against "4.7.2" compares 8 with 7, gets -1 and
        /// returns false.
        /// </summary>
        public static bool IsValidInstalledVersion(string prerequisiteVersionString, string installedVersionString)
        {
            bool isValidInstalledVersion = false;

            // if no installed version, we are done
            if (string.IsNullOrWhiteSpace(installedVersionString))
            {
                return false;
            }

            // If no prerequisite version, we are done
            if (string.IsNullOrWhiteSpace(prerequisiteVersionString))
            {
                return true;
            }

            var prerequisiteVersion = GetVersion(prerequisiteVersionString);
            var installedVersion = GetVersion(installedVersionString);
            var versionComparison = CompareVersion(prerequisiteVersion, installedVersion);
            // A null comparison result makes this test false, so the method then returns false.
            if (versionComparison >= 0)
            {
                return true;
            }

            return isValidInstalledVersion;
        }
    }

    /// <summary>
    /// When the registry probe fails, CheckAndInstall runs the bundled redistributable and probes
    /// again. The installer's exit code is discarded, so InstallationExitCode stays null and
    /// success rests only on the second probe.
    /// </summary>
    internal class VCpp2019_Redistributable_x64 : Prerequisite
    {
        public VCpp2019_Redistributable_x64() : base("Visual C++ 2019 Redistributable (x64)")
        {
            SkippableExitCodes = new int[] { 0, 1638 };
        }


        // https://learn.microsoft.com/en-US/cpp/windows/redistributing-visual-cpp-files?view=msvc-170#per-user-deployment-reg
        private const string registryPath = @"SOFTWARE\WOW6432Node\MIcrosoft\VisualStudio\14.0\VC\Runtimes\x64";
        private bool IsInstalled()
        {
            try
            {
                InstallerProcess.WriteToInstallerLog(string.Format("Checking prerequisite using registry key:'{0}'", registryPath));
                // Only checks the registry key; CheckAndInstall below runs the installer with /quiet.
                return PrerequisitesCheck.IsInstalled(registryPath);
            }
            catch (Exception exState)
            {
                InstallerProcess.WriteToInstallerLog(string.Format("reading registry with error:'{0}'", exState.Message));
                return false;
            }
        }

        internal override bool CheckAndInstall()
        {
            InstallerProcess.WriteToInstallerLog("Checking VCpp2019 Redistributable (x64) prerequisite");
            var status = IsInstalled();
            if (status == false)
            {
                PrerequisitesCheck.InstallPrerequisite("VC_redist.x64.exe", msiLog, true, msiArgs);
                status = IsInstalled();
            }

            return status;
        }

        private const string msiArgs = "/quiet";
        private const string msiLog = "VC_2019_redist.x64.log";
    }

    /// <summary>
    /// Uses the registry-based base helper with isExec false. The MSI therefore runs through
    /// msiexec with a verbose log in TEMP, and its exit code is recorded in InstallationExitCode.
    /// </summary>
    internal class OdbcDrive : Prerequisite
    {
        public OdbcDrive() : base("ODBC Driver 18 For SQL Server")
        {
        }

        private const string registryPath = @"SOFTWARE\ODBC\ODBCINST.INI\ODBC Driver 18 for SQL Server";
        private const string msiLog = "msodbcsql_18_x64.log";
        internal override bool CheckAndInstall()
        {
            InstallerProcess.WriteToInstallerLog("Checking SQL ODBC Driver 18 prerequisite");
            return CheckAndInstall(registryPath, "msodbcsql_18_x64.msi", msiLog);
        }
    }

    /// <summary>
    /// Presence is judged by SystemManagement.CheckAppServerDotNetFrameworkVersion before and after
    /// running the bundled installer with no extra arguments; the exit code is not recorded.
    /// </summary>
    internal class DotNetFramework : Prerequisite
    {
        public DotNetFramework() : base(".NET Framework 4.8")
        {
        }

        private const string msiLog = "NDP480-DevPack-ENU.log";
        internal override bool CheckAndInstall()
        {
            InstallerProcess.WriteToInstallerLog("Checking prerequisite .Net Framework version 4.8 or later");
            var status = SystemManagement.CheckAppServerDotNetFrameworkVersion();
            if (status == false)
            {
                InstallerProcess.WriteToInstallerLog("Installing .Net Framework prerequisite");
                PrerequisitesCheck.InstallPrerequisite("NDP48-x86-x64-AllOS-ENU.exe", msiLog, true);
                status = SystemManagement.CheckAppServerDotNetFrameworkVersion();
            }

            InstallerProcess.WriteToInstallerLog(status ? string.Format("Latest .Net Framework is installed") : string.Format(".Net 4.8 is not installed"));
            return status;
        }
    }

    internal class AspNetCoreHostingBundle : Prerequisite
    {
        /// <summary>
        /// Read once, when the type is first used, from the bundled hosting installer's
        /// ProductVersion, cut to its first three dot-separated numbers: "8.0.5-build" becomes
        /// "8.0.5". The file is named by a relative path, so it must be found from the working
        /// directory. A failure here surfaces as a TypeInitializationException when the class is
        /// first constructed.
        /// </summary>
        private static readonly string basicDotNet8Version = Regex.Match(FileVersionInfo.GetVersionInfo("dotnet-hosting-8.0.X-win.exe").ProductVersion, @"\d+\.\d+\.\d+").Value;
        public AspNetCoreHostingBundle() : base("ASP.NET Core Runtime " + basicDotNet8Version + " Hosting Bundle")
        {
        }

        /// <summary>
        /// Install order is the hosting bundle only when nothing is found, then a separate
        /// installer for each runtime still reported missing. A final check follows, and its return
        /// value alone decides success.
        /// </summary>
        internal override bool CheckAndInstall()
        {
            InstallerProcess.WriteToInstallerLog("Checking prerequisite ASP.NET Core Runtime " + basicDotNet8Version + " Hosting Bundle");
            SystemManagement.CheckAspNetCoreHostingBundleVersion(basicDotNet8Version,
                out bool dotNetX86IsSupported,
                out bool dotNetX64IsSupported,
                out bool aspDotNetX86IsSupported,
                out bool aspDotNetX64IsSupported,
                out bool bundleIsSupported);

            // A partial setup skips the bundle and goes straight to the individual runtime
            // installers below.
            if (!bundleIsSupported && !dotNetX86IsSupported && !dotNetX64IsSupported && !aspDotNetX86IsSupported && !aspDotNetX64IsSupported)
            {
                InstallerProcess.WriteToInstallerLog("Installing ASP.NET Core Runtime " + basicDotNet8Version + " Hosting Bundle (x86) prerequisite");
                PrerequisitesCheck.InstallPrerequisite("dotnet-hosting-8.0.X-win.exe", "dotnet-hosting-8.0.X-win.exe.log", true, msiArgs);
                // Refreshing the flags here means the per-runtime steps only fill gaps the bundle
                // left.
                SystemManagement.CheckAspNetCoreHostingBundleVersion(basicDotNet8Version,
                    out dotNetX86IsSupported,
                    out dotNetX64IsSupported,
                    out aspDotNetX86IsSupported,
                    out aspDotNetX64IsSupported,
                    out bundleIsSupported);
            }

            if (!dotNetX86IsSupported)
            {
                InstallerProcess.WriteToInstallerLog("Installing .NET Runtime " + basicDotNet8Version + " (x86) prerequisite");
                PrerequisitesCheck.InstallPrerequisite("dotnet-runtime-8.0.X-win-x86.exe", "dotnet-runtime-8.0.X-win-x86.exe.log", true, msiArgs);
            }

            if (!dotNetX64IsSupported)
            {
                InstallerProcess.WriteToInstallerLog("Installing .NET Runtime " + basicDotNet8Version + " (x64) prerequisite");
                PrerequisitesCheck.InstallPrerequisite("dotnet-runtime-8.0.X-win-x64.exe", "dotnet-runtime-8.0.X-win-x64.exe.log", true, msiArgs);
            }

            if (!aspDotNetX86IsSupported)
            {
                InstallerProcess.WriteToInstallerLog("Installing ASP.NET Core Runtime " + basicDotNet8Version + " (x86) prerequisite");
                PrerequisitesCheck.InstallPrerequisite("aspnetcore-runtime-8.0.X-win-x86.exe", "aspnetcore-runtime-8.0.X-win-x86.exe.log", true, msiArgs);
            }

            if (!aspDotNetX64IsSupported)
            {
                InstallerProcess.WriteToInstallerLog("Installing ASP.NET Core Runtime " + basicDotNet8Version + " (x64) prerequisite");
                PrerequisitesCheck.InstallPrerequisite("aspnetcore-runtime-8.0.X-win-x64.exe", "aspnetcore-runtime-8.0.X-win-x64.exe.log", true, msiArgs);
            }

            // The flags are overwritten again so the message built below names only what is still
            // missing.
            var status = SystemManagement.CheckAspNetCoreHostingBundleVersion(basicDotNet8Version,
                out dotNetX86IsSupported,
                out dotNetX64IsSupported,
                out aspDotNetX86IsSupported,
                out aspDotNetX64IsSupported,
                out bundleIsSupported);

            // Each missing part adds its name followed by a comma and space, and TrimEnd strips
            // the final comma and space. PrerequisiteName is replaced only on failure, so the log
            // line and the warning dialog name the missing runtimes. If status is false while all
            // four flags are true, the name becomes empty.
            StringBuilder sb = new StringBuilder();
            if (!dotNetX86IsSupported)
            {
                sb.Append(".NET Runtime " + basicDotNet8Version + " (x86) or higher version, ");
            }
            if (!dotNetX64IsSupported)
            {
                sb.Append("NET Runtime " + basicDotNet8Version + " (x64) or higher version, ");
            }
            if (!aspDotNetX86IsSupported)
            {
                sb.Append("ASP.NET Core Runtime " + basicDotNet8Version + " (x86) or higher version, ");
            }
            if (!aspDotNetX64IsSupported)
            {
                sb.Append("ASP.NET Core Runtime " + basicDotNet8Version + " (x64) or higher version, ");
            }

            if (!status)
            {
                PrerequisiteName = sb.ToString().TrimEnd(',', ' ');
            }

            InstallerProcess.WriteToInstallerLog(status
                ? ".NET Runtime " + basicDotNet8Version + " or higher and ASP.NET Core Runtime " + basicDotNet8Version + " or higher are installed"
                : $"{PrerequisiteName} was/were not installed");

            return status;
        }

        private const string msiArgs = "/quiet";
    }

    /// <summary>
    /// Shared registry probe and installer launcher used by the Prerequisite subclasses.
    /// </summary>
    internal static class PrerequisitesCheck
    {
        /// <summary>
        /// Returns true only when the HKLM subkey can be opened. A missing key, or any exception
        /// while opening it, gives false after logging.
        /// </summary>
        internal static bool IsInstalled(string registryPath)
        {
            bool isInstalled = false;
            string registryKeyPath = $"{registryPath}";
            try
            {
                InstallerProcess.WriteToInstallerLog(string.Format("Checking prerequisite using registry key:'{0}'", registryKeyPath));
                RegistryKey regKey = Registry.LocalMachine.OpenSubKey(registryKeyPath);

                if (regKey != null)
                {
                    InstallerProcess.WriteToInstallerLog(string.Format("Registry entry found"));
                    isInstalled = true;
                }
                else
                {
                    InstallerProcess.WriteToInstallerLog(string.Format("Registry entry NOT found"));
                }
            }
            catch (Exception exState)
            {
                InstallerProcess.WriteToInstallerLog(string.Format("reading registry with error:'{0}'", exState.Message));
                isInstalled = false;
            }

            return isInstalled;
        }

        /// <summary>
        /// Runs an installer and blocks until it exits, returning its exit code, or -1 if starting
        /// or waiting throws. With isExec the file is launched directly with the optional arguments
        /// and msiLog is ignored. Otherwise msiexec installs it with a verbose log:
        /// "msodbcsql_18_x64.msi" with log "msodbcsql_18_x64.log" and TEMP at "C:\Temp" gives
        /// arguments  /i "msodbcsql_18_x64.msi" /l*v "C:\Temp\msodbcsql_18_x64.log".
        /// </summary>
        internal static int InstallPrerequisite(string installerName, string msiLog, bool isExec, string installerAgrs = null)
        {
            Process process = new Process();
            process.StartInfo.UseShellExecute = true;

            if (isExec)
            {
                process.StartInfo.FileName = installerName;
                if (!string.IsNullOrWhiteSpace(installerAgrs))
                {
                    process.StartInfo.Arguments = installerAgrs;
                }
            }
            else
            {
                process.StartInfo.FileName = "msiexec.exe";
                process.StartInfo.Arguments = string.Format(" /i \"{0}\" /l*v \"{1}\\{2}\"",
                    installerName, GetEnvironmentVariable("TEMP"), msiLog);
            }

            process.StartInfo.CreateNoWindow = true;

            try
            {
                InstallerProcess.WriteToInstallerLog("Install prerequisite");
                InstallerProcess.WriteToInstallerLog(isExec
                    ? string.Format("Starting {0}", installerName)
                    : string.Format("Starting {0} {1}", process.StartInfo.FileName, process.StartInfo.Arguments));

                process.Start();
                process.WaitForExit();

                return process.ExitCode;
            }
            catch (Exception exception)
            {
                InstallerProcess.WriteToInstallerLog(string.Format("Install prerequisite with error: {0}", exception.Message));
                return -1;
            }
        }

        /// <summary>
        /// An existing key short-circuits with exit code 0 and no install. Otherwise the installer
        /// runs without extra arguments and the result is the registry recheck. So a nonzero exit
        /// code can still return true if the key now exists, and exit code 0 can return false.
        /// </summary>
        internal static bool CheckAndInstall(string registryPath, string installerName, string logName, bool isExec, out int exitCode)
        {
            if (PrerequisitesCheck.IsInstalled(registryPath))
            {
                InstallerProcess.WriteToInstallerLog(string.Format("Found prerequisite"));
                exitCode = 0;
                return true;
            }
            else
            {
                InstallerProcess.WriteToInstallerLog(string.Format("Prerequisite not found"));
                exitCode = PrerequisitesCheck.InstallPrerequisite(installerName, logName, isExec);

                return PrerequisitesCheck.IsInstalled(registryPath);
            }
        }
    }

    public class ProductPrerequisite
    {
        /// <summary>
        /// Checks the list in order and stops at the first failure the user declines, leaving later
        /// prerequisites unchecked. Returns true when every item passes or each failure is accepted
        /// with OK.
        /// </summary>
        internal bool CheckAndInstall(List<Prerequisite> preRequisiteList)
        {
            foreach (Prerequisite preRequisite in preRequisiteList)
            {
                if (preRequisite.CheckAndInstall() == false)
                {
                    InstallerProcess.WriteToInstallerLog($"Prerequisite {preRequisite.PrerequisiteName} check failed. Installer Exit Code: {preRequisite.InstallationExitCode}");

                    WarningForm warningForm = new WarningForm(new BootStrapperFonts());
                    warningForm.SetWarningTextFontSize(10.25f);

                    // Only DialogResult.OK continues; any other result stops the run and returns
                    // false.
                    if (warningForm.ShowWarning($"{preRequisite.PrerequisiteName} was/were not detected. Proceed anyway?", true, true) == DialogResult.OK)
                    {
                        InstallerProcess.WriteToInstallerLog($"Prerequisite {preRequisite.PrerequisiteName} check failed. User accepted the warning (OK Button).");
                    }
                    else
                    {
                        InstallerProcess.WriteToInstallerLog($"Prerequisite {preRequisite.PrerequisiteName} check failed. User rejected the warning (Cancel Button).");

                        return false;
                    }
                }
            }

            return true;
        }
    }

    public class DataCollectionPrerequisites : ProductPrerequisite
    {

        public bool CheckAndInstall()
        {
            // Order matters, because a declined warning stops the remaining checks. Creating
            // AspNetCoreHostingBundle here also triggers its one-time version read.
            List<Prerequisite> preRequisiteList = new List<Prerequisite>(new Prerequisite[]
            {
                new DotNetFramework(),
                new AspNetCoreHostingBundle(),
                new VCpp2019_Redistributable_x64(),
                new OdbcDrive()
            });

            InstallerProcess.WriteToInstallerLog($"Checking for Data Collection prerequisites");

            return CheckAndInstall(preRequisiteList);
        }
    }

    public class ApplicationServerPrerequisites : ProductPrerequisite
    {

        public bool CheckAndInstall()
        {
            // The application server checks only .NET Framework and the VC++ runtime, in that
            // order.
            List<Prerequisite> preRequisiteList = new List<Prerequisite>();
            preRequisiteList.Add(new DotNetFramework());
            preRequisiteList.Add(new VCpp2019_Redistributable_x64());

            InstallerProcess.WriteToInstallerLog($"Checking for Application Server prerequisites");

            return CheckAndInstall(preRequisiteList);
        }
    }
}
