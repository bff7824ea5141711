using System;
using System.Diagnostics;
using System.DirectoryServices.AccountManagement;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading.Tasks;
using DbCustomAction;
using InstallerBootStrapper.Helpers.LocalSecurityAuthority;

namespace InstallerBootStrapper.Helpers
{
    /// <summary>
    /// Host, account, registry and folder helpers shared by the wizard and the font installer
    /// (InstallerAddBarlowFont), which runs them after the wizard exits with 0.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// The web APIs the IIS page asks a port for.
        /// </summary>
        public enum ApiNames
        {
            DataMover,
            Selrifen
        }

        /// <summary>
        /// Port of the application server's http endpoint, reserved for a non-admin service account.
        /// </summary>
        private const int AppServerHttpPort = 8015;

        /// <summary>
        /// True when the short date format is en-US's; null when it can't be read. The format read
        /// is returned through dateFormat.
        /// </summary>
        public static bool? IsSupportedDateFormat(out string dateFormat)
        {
            dateFormat = null;
            try
            {
                dateFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                return string.Compare(dateFormat, CultureInfo.GetCultureInfo("en-US").DateTimeFormat.ShortDatePattern, true) == 0;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static string GetFqHostName()
        {
            return Common.Utils.GetFullyQualifiedLocalhostName();
        }

        public static string GetUserDomainName()
        {
            return Environment.UserDomainName;
        }

        public static string GetUserName()
        {
            return Environment.UserName;
        }

        /// <summary>
        /// Checks "DOMAIN\user" with its encrypted password (as the install settings keep it).
        /// </summary>
        public static (bool isValid, bool isAdmin) IsDomainAccountValid(string domainAndUser, string encryptedPassword, out string errorMessage)
        {
            var parts = domainAndUser.Split('\\');
            var domain = parts.Length > 1 ? parts[0] : string.Empty;
            var user = parts[parts.Length - 1];
            return IsDomainAccountValid(domain, user, CustomActionHelper.Decrypt(encryptedPassword), out errorMessage);
        }

        /// <summary>
        /// Validates the credentials against the domain (the machine when the domain is this host)
        /// and tells whether the account is in the local Administrators group.
        /// </summary>
        public static (bool isValid, bool isAdmin) IsDomainAccountValid(string domain, string user, string password, out string errorMessage)
        {
            errorMessage = string.Empty;
            try
            {
                var contextType = string.IsNullOrWhiteSpace(domain) || string.Compare(domain, Environment.MachineName, true) == 0
                    ? ContextType.Machine : ContextType.Domain;
                using (var context = contextType == ContextType.Machine ? new PrincipalContext(contextType) : new PrincipalContext(contextType, domain))
                {
                    if (!context.ValidateCredentials(user, password))
                    {
                        errorMessage = $"The user name or password is incorrect for '{domain}\\{user}'.";
                        return (false, false);
                    }
                }
                bool isAdmin = false;
                using (var machine = new PrincipalContext(ContextType.Machine))
                using (var administrators = GroupPrincipal.FindByIdentity(machine, IdentityType.Sid, new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null).Value))
                {
                    isAdmin = administrators != null && administrators.GetMembers(true).Any(m => string.Compare(m.SamAccountName, user, true) == 0);
                }
                return (true, isAdmin);
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return (false, false);
            }
        }

        public static void TryToGiveLogOnAsServiceRights(string account)
        {
            try
            {
                LSAWrapper.SetRight(account, LocalSecurityAuthorityRights.LogonAsService);
            }
            catch (Exception e)
            {
                LogHelper.WriteToDbCustomActionLog($"Unable to grant '{LocalSecurityAuthorityRights.LogonAsService}' to '{account}': {e.Message}");
            }
        }

        public static Task UpdateSelrifenFoldersSecurity()
        {
            return CustomActionHelper.UpdateSelrifenFoldersSecurity(
                new CheckInstallation().DataCollectionInstalled(),
                new CheckInstallation().ApplicationServerInstalled());
        }

        /// <summary>
        /// The upgrade custom actions (DcsUpgradeEnd, AppServerUpgradeEnd) write "Upgraded" under
        /// the install settings key when they finish.
        /// </summary>
        public static bool GetDcsUpgradeResult()
        {
            return GetUpgraded(DalneNoRegistryKey.DataCollectionInstallSettingsRegKey);
        }

        public static bool ResetDcsUpgradeResult()
        {
            return RegistryHelper.SetLocalMachineRegistryValue($"{DalneNoRegistryKey.DataCollectionInstallSettingsRegKey}{DalneNoRegistryKey.UpgradedName}", string.Empty);
        }

        public static bool GetAppServerUpgradeResult()
        {
            return GetUpgraded(DalneNoRegistryKey.AppServerInstallSettingsRegKey);
        }

        public static bool ResetAppServerUpgradeResult()
        {
            return RegistryHelper.SetLocalMachineRegistryValue($"{DalneNoRegistryKey.AppServerInstallSettingsRegKey}{DalneNoRegistryKey.UpgradedName}", string.Empty);
        }

        private static bool GetUpgraded(string installSettingsKey)
        {
            var value = RegistryHelper.GetLocalMachineRegistryString($"{installSettingsKey}{DalneNoRegistryKey.UpgradedName}");
            return string.Compare(value, DalneNoRegistryKey.UpgradedName, true) == 0;
        }

        private static string AppServerUrl => $"http://+:{AppServerHttpPort}/";

        /// <summary>
        /// Reserves the application server's http URL for the service account (netsh http urlacl),
        /// as a non-admin account can't listen on it otherwise.
        /// </summary>
        public static bool RegisterAppServerUrl(ServiceAccountInstallProperties serviceAccount)
        {
            var user = string.IsNullOrWhiteSpace(serviceAccount.DomainName) ? serviceAccount.UserName : $"{serviceAccount.DomainName}\\{serviceAccount.UserName}";
            return RunNetsh($"http add urlacl url={AppServerUrl} user=\"{user}\"");
        }

        public static bool UnregisterAppServerUrl()
        {
            return RunNetsh($"http delete urlacl url={AppServerUrl}");
        }

        private static bool RunNetsh(string arguments)
        {
            try
            {
                var start = new ProcessStartInfo("netsh", arguments) { UseShellExecute = false, CreateNoWindow = true };
                using (var netsh = Process.Start(start))
                {
                    netsh.WaitForExit();
                    return netsh.ExitCode == 0;
                }
            }
            catch (Exception e)
            {
                LogHelper.WriteToDbCustomActionLog($"netsh {arguments} failed: {e.Message}");
                return false;
            }
        }

        /// <summary>
        /// Calls the data mover API at restUrl with the RDC secret; returns whether it answered
        /// with success, and the reason when it did not.
        /// </summary>
        public static async Task<(bool, string)> TestRestApiConnection(string restUrl, string rdcSecret)
        {
            if (string.IsNullOrWhiteSpace(restUrl) || string.IsNullOrWhiteSpace(rdcSecret))
            {
                return (false, "Please enter the REST API URL and the RDC secret.");
            }
            try
            {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) })
                {
                    client.DefaultRequestHeaders.Add("RdcSecret", rdcSecret);
                    using (var response = await client.GetAsync(restUrl).ConfigureAwait(false))
                    {
                        return response.IsSuccessStatusCode
                            ? (true, string.Empty)
                            : (false, $"The REST API answered {(int)response.StatusCode} {response.ReasonPhrase}.");
                    }
                }
            }
            catch (Exception e)
            {
                return (false, $"Unable to connect to the REST API: {e.Message}");
            }
        }

        /// <summary>
        /// The DCS folder remote collectors upgrade from: the data collection install folder.
        /// </summary>
        private static string GetDcsInstallDirectory()
        {
            var settings = InstallationSettings.GetDataCollectionInstallSettingsFromRegistry();
            return settings?.InstallDirectory;
        }

        /// <summary>
        /// Packs the data collection setup (the .msi files beside the installer) into the DCS's
        /// "packages" folder, from which remote collectors are upgraded.
        /// </summary>
        public static bool GenerateRDCUpgradePackageInPackageFolder()
        {
            try
            {
                var installDirectory = GetDcsInstallDirectory();
                if (string.IsNullOrWhiteSpace(installDirectory) || !Directory.Exists(installDirectory))
                {
                    return false;
                }
                var packageFolder = Path.Combine(installDirectory, "packages");
                Directory.CreateDirectory(packageFolder);
                var package = Path.Combine(packageFolder, "RDCUpgradePackage.zip");
                if (File.Exists(package))
                {
                    File.Delete(package);
                }
                using (var zip = ZipFile.Open(package, ZipArchiveMode.Create))
                {
                    foreach (var msi in Directory.GetFiles(Directory.GetCurrentDirectory(), "*.msi"))
                    {
                        zip.CreateEntryFromFile(msi, Path.GetFileName(msi));
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                LogHelper.WriteToDbCustomActionLog($"Unable to generate the RDC upgrade package: {e.Message}");
                return false;
            }
        }

        /// <summary>
        /// Lets Everyone read and run the DCS program folder, which the installer service of a
        /// remote upgrade reads.
        /// </summary>
        public static bool GrantReadAndExecutePermissiontoEveryoneOnFolder()
        {
            try
            {
                var installDirectory = GetDcsInstallDirectory();
                if (string.IsNullOrWhiteSpace(installDirectory) || !Directory.Exists(installDirectory))
                {
                    return false;
                }
                var folder = new DirectoryInfo(installDirectory);
                var security = folder.GetAccessControl();
                security.AddAccessRule(new FileSystemAccessRule(
                    new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                    FileSystemRights.ReadAndExecute,
                    InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                    PropagationFlags.None, AccessControlType.Allow));
                folder.SetAccessControl(security);
                return true;
            }
            catch (Exception e)
            {
                LogHelper.WriteToDbCustomActionLog($"Unable to grant read and execute to Everyone: {e.Message}");
                return false;
            }
        }
    }
}
