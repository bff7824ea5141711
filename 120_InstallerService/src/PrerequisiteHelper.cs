/*
 * Installs runtime prerequisites that arrive as files in a package folder, skipping any that the
 * registry shows are already present. ProcessPrerequisites walks PrerequisiteTypeDict, builds a
 * path from each key and maps each value to a Prerequisite subclass. Missing files are skipped
 * silently, and unmapped types are logged. Each subclass supplies a registry path, and the
 * .NET-family ones also override IsVersionInstalled to compare the file's product version against
 * installed versions. Install runs the installer silently only when that check fails, waiting up
 * to three minutes for it.
 */
using Selrifen.RestSql.Common;
using Common;
using Microsoft.Win32;
using System.Diagnostics;
using System.Text.RegularExpressions;
using static Common.Constants.PrerequisiteInfo;

namespace InstallerService
{
    public static class PrerequisiteHelper
    {
        public static void ProcessPrerequisites(Logger logger, string packageFolder)
        {
            // Entries are handled in the dictionary's enumeration order, and each key is combined
            // with packageFolder to form the installer file path.
            foreach (var x in PrerequisiteTypeDict)
            {
                var fileName = Path.Combine(packageFolder, x.Key);
                // A prerequisite absent from this package is not an error, so it is skipped
                // without any log entry.
                if (!File.Exists(fileName))
                {
                    continue;
                }

                // The discard arm yields null, so a type with no matching class reaches the
                // warning below instead of throwing.
                var prerequisite = x.Value switch
                {
                    PrerequisiteType.AspNet => new AspNetCoreRuntimePrerequisite(logger, fileName),
                    PrerequisiteType.Dotnet => new DotNetCoreRuntimePrerequisite(logger, fileName),
                    PrerequisiteType.WebHosting => new WebHostingPrerequisite(logger, fileName),
                    PrerequisiteType.VCPP => new VCPPPrerequisite(logger, fileName),
                    PrerequisiteType.ODBC => new OdbcPrerequisite(logger, fileName),
                    _ => (Prerequisite?)null,
                };
                if (prerequisite == null)
                {
                    logger.Warn("Nothing to process for file " + fileName);
                    continue;
                }

                // Install does its own installed check first, so for an already present
                // prerequisite this call starts no process.
                prerequisite.Install();
            }
        }

        /// <summary>
        /// Base for every prerequisite: it holds the logger and full file path and runs the
        /// check-then-install sequence. Subclasses must supply RegistryPath and may replace
        /// IsVersionInstalled.
        /// </summary>
        public abstract class Prerequisite
        {
            protected readonly Logger _logger;
            protected readonly string _filePath;

            /// <summary>
            /// Subkey under HKEY_LOCAL_MACHINE; in the default check, its mere existence means the
            /// prerequisite is present.
            /// </summary>
            protected abstract string RegistryPath { get; }

            protected Prerequisite(Logger logger, string filePath)
            {
                _logger = logger;
                _filePath = filePath;
            }

            /// <summary>
            /// The installer runs only when IsVersionInstalled reports false; errors launching it
            /// are logged inside InstallPrerequisite rather than thrown.
            /// </summary>
            public void Install()
            {
                if (!IsVersionInstalled())
                {
                    InstallPrerequisite();
                }
            }

            /// <summary>
            /// Default check with no version comparison: an existing key counts as installed. A
            /// registry access error is logged and treated as not installed, which leads to an
            /// install attempt.
            /// </summary>
            protected virtual bool IsVersionInstalled()
            {
                var check = $@"{RegistryPath}";
                try
                {
                    using var subKey = Registry.LocalMachine.OpenSubKey(check);
                    return subKey != null;
                }
                catch (Exception e)
                {
                    _logger.Error($"Error checking prerequisite registry {check}: {e}");
                    return false;
                }
            }

            /// <summary>
            /// An .exe file is run directly with /quiet. Any other file goes to msiexec with /i and
            /// /quiet, plus /l*v for a verbose log named after the file in TEMP; for example,
            /// pkg.msi logs to %TEMP%\pkg.msi.log.
            /// </summary>
            private void InstallPrerequisite()
            {
                var p = new Process();
                p.StartInfo.UseShellExecute = true;
                p.StartInfo.CreateNoWindow = true;

                // This is a case-sensitive suffix test on the three letters, without the dot.
                if (_filePath.EndsWith("exe"))
                {
                    p.StartInfo.FileName = _filePath;
                    p.StartInfo.Arguments = "/quiet";
                }
                else
                {
                    p.StartInfo.FileName = "msiexec.exe";
                    p.StartInfo.Arguments = $@" /quiet /i ""{_filePath}"" /l*v ""{Environment.GetEnvironmentVariable("TEMP")}\{Path.GetFileName(_filePath)}.log""";
                }

                try
                {
                    p.Start();
                    // The wait is capped at three minutes (180000 ms). On timeout the process is
                    // killed and only a warning is logged; the exit code is not inspected either
                    // way.
                    if (!p.WaitForExit((int)TimeSpan.FromMinutes(3).TotalMilliseconds))
                    {
                        p.Kill();
                        _logger.Warn("Prerequisite installation for " + _filePath + " took longer than expected.");
                    }
                }
                catch (Exception e)
                {
                    // Only the exception message is logged, and the caller continues with the next
                    // prerequisite.
                    _logger.Error($"Install prerequisite with error: {e.Message}");
                }
            }
        }

        /// <summary>
        /// Base for the .NET-family prerequisites: it reads the installer file's ProductVersion
        /// once, in the constructor, for the subclasses' version checks.
        /// </summary>
        abstract class DotNetPrerequisite : Prerequisite
        {
            /// <summary>
            /// This is null when the file has no product version; each subclass then reports the
            /// prerequisite as installed, so nothing is run.
            /// </summary>
            protected readonly Version? _fileVersionInfo;

            protected DotNetPrerequisite(Logger logger, string fileName) : base(logger, fileName)
            {
                var productVersion = FileVersionInfo.GetVersionInfo(_filePath).ProductVersion;
                if (string.IsNullOrWhiteSpace(productVersion))
                {
                    _logger.Warn("Unable to get product version for file " + _filePath + ".");
                    return;
                }

                // Only the first major.minor.build run is kept, so "8.0.11+abc123" becomes 8.0.11.
                // If no such run exists, the empty match makes the Version constructor throw.
                _fileVersionInfo = new Version(Regex.Match(productVersion, @"\d+\.\d+\.\d+").Value);
            }
        }

        class DotNetCoreRuntimePrerequisite : DotNetPrerequisite
        {
            public DotNetCoreRuntimePrerequisite(Logger logger, string fileName) : base(logger, fileName) { }

            protected override string RegistryPath
            {
                // The architecture segment is x86 when the file path contains "x86" anywhere,
                // otherwise x64.
                get => $@"SOFTWARE\WOW6432Node\dotnet\Setup\InstalledVersions\{(_filePath.Contains("x86") ? "x86" : "x64")}\sharedfx\Microsoft.NETCore.App";
            }

            /// <summary>
            /// Installed when a value name under the sharedfx key parses as a version with the
            /// file's major and minor, a build at least as high, and positive integer data. For
            /// example, a file at 8.0.5 is satisfied by value 8.0.7 holding 1, but not by 8.1.0 or
            /// 8.0.4.
            /// </summary>
            protected override bool IsVersionInstalled()
            {
                if (_fileVersionInfo == null)
                {
                    // Without a file version there is nothing to compare, so installation is
                    // skipped.
                    return true;
                }

                using var link = Registry.LocalMachine.OpenSubKey(RegistryPath);
                if (link == null)
                {
                    return false;
                }

                var allVersions = link.GetValueNames();
                foreach (var version in allVersions)
                {
                    if (Version.TryParse(version, out var currentVersion)
                        && currentVersion.Major == _fileVersionInfo.Major 
                        && currentVersion.Minor == _fileVersionInfo.Minor 
                        && currentVersion.Build >= _fileVersionInfo.Build)
                    {
                        // The first matching name decides the result; later names are not
                        // examined, even if this one's data is zero or not an integer.
                        return (link.GetValue(version) as int? ?? 0) > 0;
                    }
                }

                return false;
            }
        }

        class AspNetCoreRuntimePrerequisite : DotNetPrerequisite
        {
            public AspNetCoreRuntimePrerequisite(Logger logger, string fileName) : base(logger, fileName) { }

            protected override string RegistryPath
            {
                get => @"SOFTWARE\WOW6432Node\Microsoft\Updates\.NET";
            }

            /// <summary>
            /// Scans subkeys of the updates key for ASP.NET Core entries of the file's architecture
            /// and compares their PackageVersion with the same major, minor and build rule as the
            /// runtime check.
            /// </summary>
            protected override bool IsVersionInstalled()
            {
                if (_fileVersionInfo == null)
                {
                    return true;
                }

                using var link = Registry.LocalMachine.OpenSubKey(RegistryPath);
                if (link == null)
                {
                    return false;
                }

                // Suffix that ties a subkey to the architecture implied by the file path, for
                // example "- Shared Framework (x64)".
                var x = $@"- Shared Framework ({(_filePath.Contains("x86") ? "x86" : "x64")})";
                var allKeys = link.GetSubKeyNames();
                foreach (var key in allKeys)
                {
                    var keyName = $@"{RegistryPath}\{key}";
                    if (!key.StartsWith("Microsoft ASP.NET Core"))
                    {
                        continue;
                    }

                    // The subkey is opened by its full path from HKEY_LOCAL_MACHINE; if it cannot
                    // be opened, it is skipped.
                    var subKey = Registry.LocalMachine.OpenSubKey(keyName);
                    if (subKey == null)
                    {
                        continue;
                    }

                    var version = subKey.GetValue("PackageVersion")?.ToString();
                    // Unlike the runtime check, any matching subkey returns true, and a
                    // non-matching one lets the scan continue.
                    if (!string.IsNullOrEmpty(version) && key.EndsWith(x) && Version.TryParse(version, out var v) && v.Major == _fileVersionInfo.Major && v.Minor == _fileVersionInfo.Minor && v.Build >= _fileVersionInfo.Build)
                        return true;
                }

                return false;
            }
        }

        class WebHostingPrerequisite : DotNetPrerequisite
        {
            public WebHostingPrerequisite(Logger logger, string fileName) : base(logger, fileName) { }

            protected override string RegistryPath
            {
                get => @"SOFTWARE\WOW6432Node\Microsoft\Updates\.NET";
            }

            /// <summary>
            /// Same scan as the ASP.NET Core check, but over hosting subkeys and with no
            /// architecture filter.
            /// </summary>
            protected override bool IsVersionInstalled()
            {
                if (_fileVersionInfo == null)
                {
                    return true;
                }

                using var link = Registry.LocalMachine.OpenSubKey(RegistryPath);
                if (link == null)
                {
                    return false;
                }

                var allKeys = link.GetSubKeyNames();
                foreach (var key in allKeys)
                {
                    var keyName = $@"{RegistryPath}\{key}";
                    if (!(key.StartsWith("Microsoft .NET") && key.Contains(" - Windows Server Hosting")))
                    {
                        continue;
                    }

                    var subKey = Registry.LocalMachine.OpenSubKey(keyName);
                    if (subKey == null)
                    {
                        continue;
                    }

                    var version = subKey.GetValue("PackageVersion")?.ToString();
                    if (!string.IsNullOrEmpty(version) && Version.TryParse(version, out var v) && v.Major == _fileVersionInfo.Major && v.Minor == _fileVersionInfo.Minor && v.Build >= _fileVersionInfo.Build)
                        return true;
                }
                
                return false;
            }
        }

        /// <summary>
        /// Uses the default presence check on its fixed ODBCINST.INI key; the installer file's
        /// version is never consulted.
        /// </summary>
        class OdbcPrerequisite : Prerequisite
        {
            public OdbcPrerequisite(Logger logger, string fileName) : base(logger, fileName) { }

            protected override string RegistryPath
            {
                get => @"SOFTWARE\ODBC\ODBCINST.INI\ODBC Driver 18 for SQL Server";
            }
        }

        /// <summary>
        /// Also relies only on key presence, and the key is fixed to the x64 runtime whatever the
        /// file path says.
        /// </summary>
        class VCPPPrerequisite : Prerequisite
        {
            public VCPPPrerequisite(Logger logger, string fileName) : base(logger, fileName) { }

            protected override string RegistryPath
            {
                get => @"SOFTWARE\WOW6432Node\MIcrosoft\VisualStudio\14.0\VC\Runtimes\x64";
            }
        }
    }
}
