using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;

namespace InstallerBootStrapper.Helpers
{
    /// <summary>
    /// A utility  class to all kinds of checks during the pre requisite process and also certain after the fact status.
    /// </summary>
    public class SystemManagement
    {
        #region fields

        /// <summary>
        /// Kept with the names as they stand; nothing shown reads these constants.
        /// </summary>
        private const string _AspNet_3_5_Ext = "ASP.NET v2.0";

        private const string _AspNet_4_6_Ext = "ASP.NET v4.0";

        private const string _AspNetExt32bit = "32-bit";
        #endregion fields

        #region enums

        /// <summary>
        /// Possible results of the Asp.Net check.
        /// </summary>
        public enum AspNetCheckResult
        {
            /// <summary>
            /// Asp.Net is not registered.
            /// </summary>
            NotRegistered,

            /// <summary>
            /// Asp.Net functionality is prohibited.
            /// </summary>
            Prohibited,

            /// <summary>
            /// Asp.Net functionality is permitted.
            /// </summary>
            Allowed
        }

        /// <summary>
        /// Possible results of the IIS check.
        /// </summary>
        public enum IISCheckResult
        {
            /// <summary>
            /// IIS is supported in the installation.
            /// </summary>
            Supported,

            /// <summary>
            /// IIS is not supported in this installation.
            /// </summary>
            UnSupported,

            /// <summary>
            /// The platfor does not have Windows authentication enabled.
            /// </summary>
            WindowsAuthNotEnabled
        }
        #endregion enums

        #region methods

        /// <summary>
        /// Checks if the OS is a supported platform.
        /// </summary>
        /// <returns>True if the platform is supported.</returns>
        public static bool CheckWindowsVersion()
        {
            // Exact string comparison, so any other name, a different edition suffix or different
            // casing counts as unsupported.
            return
                (Helpers.OSInfo.Name == "Windows Server 2008 R2") ||
                (Helpers.OSInfo.Name == "Windows Server 2012") ||
                (Helpers.OSInfo.Name == "Windows Server 2012 R2");
        }

        /// <summary>
        /// Check if the OS has the correct version of .Net Full framework.
        /// </summary>
        /// <returns>True indicates a version equal or greater than 4.8 (528040).</returns>
        public static bool CheckDotNetFrameworkVersion()
        {
            // 528040 is the registry Release value the documentation comment pairs with 4.8; a
            // higher Release also passes.
            return CheckDotNetFrameworkVersion(528040);
        }

        /// <summary>
        /// Check if the OS has the correct ASP.Net runtime version
        /// </summary>
        /// <returns>True if both the .Net Core runtimes and the ASP.Net Core runtimes are installed.</returns>
        public static bool CheckAspNetCoreHostingBundleVersion(string version, out bool isDotNetX86RuntimeInstalled, out bool isDotNetX64RuntimeInstalled, out bool isAspDotNetCoreInstalledX86, out bool isAspNetDotCoreInstalledX64, out bool isWebHostingInstalled)
        {
            // Throws if the string is not a valid version, for example null or "abc"; a two-part
            // value such as "6.0" gives Build -1, so any build of that major.minor matches.
            Version dotNetCoreRuntimeVersion = new Version(version);
            // Both checks always run, so every out flag is filled even when the first check fails.
            bool dotNetCoreRuntimeCheck = CheckDotNetCoreRuntimeVersion(dotNetCoreRuntimeVersion, out isDotNetX86RuntimeInstalled, out isDotNetX64RuntimeInstalled);
            bool aspNetCoreRuntimeCheck = CheckAspNetCoreRuntimeAndWebHostingVersion(dotNetCoreRuntimeVersion, out isAspDotNetCoreInstalledX86, out isAspNetDotCoreInstalledX64, out isWebHostingInstalled);

            return dotNetCoreRuntimeCheck && aspNetCoreRuntimeCheck;
        }

        /// <summary>
        /// Check if the OS has the correct version of .Net Full framework.
        /// </summary>
        /// <returns>True indicates a version equal or greater than 4.8 (528040).</returns>
        public static bool CheckAppServerDotNetFrameworkVersion()
        {
            // Same threshold as the data collection check; kept separate so the two can diverge.
            return CheckDotNetFrameworkVersion(528040);
        }

        /// <summary>
        /// Check if the OS has the correct version of .Net Full framework.
        /// </summary>
        /// <param name="dotNetRelease">The minimum version accepted.</param>
        /// <returns>True indicates a version equal or greater than the parameter.</returns>
        private static bool CheckDotNetFrameworkVersion(int dotNetRelease)
        {
            bool retVal = false;

            using (RegistryKey registrykey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full"))
            {
                // A missing key means no 4.x full framework, which gives false rather than an
                // error.
                if (null != registrykey)
                {
                    // The as cast yields null when the value is missing or not a DWORD, so either
                    // case fails the check.
                    int? installValue = registrykey.GetValue("Install") as int?;
                    if (installValue.HasValue)
                    {
                        // Install must be non-zero before Release is trusted.
                        if (installValue.Value != 0)
                        {
                            int? release = registrykey.GetValue("Release") as int?;
                            if (release.HasValue)
                            {
                                // Release values grow with each framework version, so a plain
                                // numeric comparison works.
                                if (release.Value >= dotNetRelease)
                                {
                                    retVal = true;
                                }
                            }
                        }
                    }

                    registrykey.Close();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Index 0 is x86 and index 1 is x64; the branches below depend on that order in basePaths.
        /// </summary>
        private static bool CheckDotNetCoreRuntimeVersion(Version dotNetCoreRuntimeVersion, out bool isDotNetX86RuntimeInstalled, out bool isDotNetX64RuntimeInstalled)
        {
            isDotNetX86RuntimeInstalled = false;
            isDotNetX64RuntimeInstalled = false;

            string[] basePaths = new string[] {
                @"SOFTWARE\WOW6432Node\dotnet\Setup\InstalledVersions\x86\sharedfx\Microsoft.NETCore.App",
                @"SOFTWARE\WOW6432Node\dotnet\Setup\InstalledVersions\x64\sharedfx\Microsoft.NETCore.App"
            };
            // Returns true only when both architectures have an installed runtime with the same
            // major and minor and a build at or above the requested one.
            for (int i = 0; i < 2; i++)
            {
                using (RegistryKey registrykey = Registry.LocalMachine.OpenSubKey(basePaths[i]))
                {
                    if (null != registrykey)
                    {
                        foreach (var versionValue in registrykey.GetValueNames())
                        {
                            Version version;
                            // Names that do not parse leave version null and are skipped by the
                            // null test below.
                            Version.TryParse(versionValue, out version);
                            // Major and minor must match exactly; only the build may be higher.
                            // With 6.0.5 asked, 6.0.9 passes but 7.0.0 fails.
                            if (version != null && version.Major == dotNetCoreRuntimeVersion.Major && version.Minor == dotNetCoreRuntimeVersion.Minor && version.Build >= dotNetCoreRuntimeVersion.Build)
                            {
                                int? installValue = registrykey.GetValue(versionValue) as int?;
                                // The flag is overwritten by each matching entry until one has a
                                // positive value, then the loop stops, so one installed match is
                                // enough.
                                if (i == 0)
                                {
                                    isDotNetX86RuntimeInstalled = installValue.HasValue && installValue > 0;
                                    if (!isDotNetX86RuntimeInstalled)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                else
                                {
                                    isDotNetX64RuntimeInstalled = installValue.HasValue && installValue > 0;
                                    if (isDotNetX64RuntimeInstalled)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        registrykey.Close();
                    }
                }
            }

            return isDotNetX86RuntimeInstalled && isDotNetX64RuntimeInstalled;
        }

        private static bool CheckAspNetCoreRuntimeAndWebHostingVersion(Version dotNetCoreRuntimeVersion, out bool isAspDotNetCoreInstalledX86, out bool isAspDotNetCoreInstalledX64, out bool isWebHostingInstalled)
        {
            isAspDotNetCoreInstalledX86 = false;
            isAspDotNetCoreInstalledX64 = false;
            isWebHostingInstalled = false;
            // The hosting bundle and ASP.NET Core runtimes are found by their update entries under
            // this key, not by sharedfx paths.
            string baseKeyPath = @"SOFTWARE\WOW6432Node\Microsoft\Updates\.NET";
            using (RegistryKey registrykey = Registry.LocalMachine.OpenSubKey(baseKeyPath))
            {
                if (null != registrykey)
                {
                    foreach (string keyName in registrykey.GetSubKeyNames())
                    {
                        string keyPath = baseKeyPath + @"\" + keyName;
                        Version version = null;
                        // Hosting status is reported only through the out flag and does not affect
                        // the return value.
                        if (keyName.StartsWith("Microsoft .NET") && keyName.Contains(" - Windows Server Hosting"))
                        {
                            // Opens each subkey again by full path; the key returned here is not
                            // disposed.
                            string productPackageVersionString = Registry.LocalMachine.OpenSubKey(keyPath).GetValue("PackageVersion")?.ToString();
                            // Same rule as the .NET Core runtime check: equal major and minor,
                            // build at or above the requested one.
                            if (!string.IsNullOrEmpty(productPackageVersionString) && Version.TryParse(productPackageVersionString, out version) && version.Major == dotNetCoreRuntimeVersion.Major && version.Minor == dotNetCoreRuntimeVersion.Minor && version.Build >= dotNetCoreRuntimeVersion.Build)
                            {
                                isWebHostingInstalled = true;
                            }
                        }

                        // Architecture is told apart only by the suffix at the end of the subkey
                        // name.
                        if (keyName.StartsWith("Microsoft ASP.NET Core"))
                        {
                            string productPackageVersionString = Registry.LocalMachine.OpenSubKey(keyPath).GetValue("PackageVersion")?.ToString();
                            if (keyName.EndsWith("- Shared Framework (x86)") && !string.IsNullOrEmpty(productPackageVersionString) && Version.TryParse(productPackageVersionString, out version) && version.Major == dotNetCoreRuntimeVersion.Major && version.Minor == dotNetCoreRuntimeVersion.Minor && version.Build >= dotNetCoreRuntimeVersion.Build)
                            {
                                isAspDotNetCoreInstalledX86 = true;
                            }

                            if (keyName.EndsWith("- Shared Framework (x64)") && !string.IsNullOrEmpty(productPackageVersionString) && Version.TryParse(productPackageVersionString, out version) && version.Major == dotNetCoreRuntimeVersion.Major && version.Minor == dotNetCoreRuntimeVersion.Minor && version.Build >= dotNetCoreRuntimeVersion.Build)
                            {
                                isAspDotNetCoreInstalledX64 = true;
                            }
                        }
                    }
                }
            }

            // Both x86 and x64 must be present; one architecture alone fails.
            return isAspDotNetCoreInstalledX86 && isAspDotNetCoreInstalledX64;
        }

        /// <summary>
        /// Check if the version of IIS is supported.
        /// </summary>
        /// <returns>An instance of the IISCheckResult: Supported, UnSupported or WindowsAuthNotEnabled.</returns>
        public static IISCheckResult CheckIISVersion()
        {
            // GetIISversion returns -1 when IIS is absent, so a missing IIS is reported as
            // UnSupported.
            if (GetIISversion() < 7)
            {
                return IISCheckResult.UnSupported;
            }
            else if (!IsWindowsAuthenticationEnabledInRegistry())
            {
                return IISCheckResult.WindowsAuthNotEnabled;
            }
            return IISCheckResult.Supported;
        }

        /// <summary>
        /// Check if Asp.net is installed.
        /// </summary>
        /// <returns>An instance of the AspNetCheckResult enum.</returns>
        public static AspNetCheckResult CheckAspNetStatus()
        {
            return IsASPFeatureEnabledInRegistry();
        }

        /// <summary>
        /// Determine the version of IIS that we are checking on.
        /// </summary>
        /// <remarks>
        /// In machines without IIS the value will be -1.
        /// </remarks>
        /// <returns>the major version of IIS we found in the registry.</returns>
        private static int GetIISversion()
        {
            RegistryKey registrykey = Microsoft.Win32.Registry.LocalMachine;
            registrykey = registrykey.OpenSubKey("Software\\Microsoft\\InetStp");

            if (null != registrykey)
            {
                object iisVersion = registrykey.GetValue("MajorVersion");
                registrykey.Close();
                if (null != iisVersion)
                {
                    // Unboxing throws InvalidCastException if MajorVersion is not a DWORD.
                    return (int)iisVersion;
                }
            }

            return -1;
        }

        /// <summary>
        /// Check on the registry if the ASP feautre is enabled.
        /// </summary>
        /// <returns>An instance of the AspNetCheckResult enum.</returns>
        private static AspNetCheckResult IsASPFeatureEnabledInRegistry()
        {
            // A missing Components key means Asp.Net is not registered.
            using (var registrykey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\InetStp\\Components"))
            {
                if (null == registrykey)
                {
                    return AspNetCheckResult.NotRegistered;
                }

                int? aspNetValue = registrykey.GetValue("ASPNET") as int?;

                // ASPNET takes precedence; ASPNET45 is read only when ASPNET is absent or not a
                // DWORD.
                if (aspNetValue.HasValue)
                {
                    // Only the value 1 means allowed; any other number, including 0 or 2, means
                    // prohibited.
                    return aspNetValue.GetValueOrDefault() == 1 ? AspNetCheckResult.Allowed : AspNetCheckResult.Prohibited;
                }

                // A missing ASPNET45 throws; a non-DWORD value throws InvalidCastException on
                // unboxing.
                return (int)(registrykey.GetValue("ASPNET45") ?? throw new Exception("Failed to open registry key: Software\\Microsoft\\InetStp\\Components - ASPNET(45)")) == 1 ?
                    AspNetCheckResult.Allowed : AspNetCheckResult.Prohibited;
            }
        }

        /// <summary>
        /// Check on the registry if windows authentication is enabled.
        /// </summary>
        /// <returns>true if enabled.</returns>
        private static bool IsWindowsAuthenticationEnabledInRegistry()
        {
            bool retVal = false;

            RegistryKey registrykey = Microsoft.Win32.Registry.LocalMachine;
            registrykey = registrykey.OpenSubKey("Software\\Microsoft\\InetStp\\Components");
            if (null != registrykey)
            {
                object aspNetValue = registrykey.GetValue("WindowsAuthentication");
                if (null != aspNetValue)
                {
                    // Only 1 counts as enabled; a missing key or value gives false.
                    if ((int)aspNetValue == 1)
                    {
                        retVal = true;
                    }
                }
                registrykey.Close();
            }

            return retVal;
        }

        /// <summary>
        /// Get the windows version string which includes OS and service pack version.
        /// </summary>
        /// <returns>Windows version string.</returns>
        public static string GetWindowsVersionString()
        {
            // Uses OSInfo.ServicePack as text, so its ToString form appears as is after a single
            // space.
            return Helpers.OSInfo.Name + " " + Helpers.OSInfo.ServicePack.ToString();
        }
        #endregion
    }
}
