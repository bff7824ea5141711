/*
 * Gathers registry subkey paths under SOFTWARE, each ending in a backslash so names can be
 * appended, and, in Parameters, the value names for connection and install settings.
 */
namespace Common.Constants
{
    public class SettingsRegistry
    {
        // Registry Section.
        public const string RootKey = @"SOFTWARE\DalneNo\DCS\";
        /// <summary>
        /// Wow6432Node is where Windows shows 32-bit entries on 64-bit systems; the static array
        /// below holds both roots.
        /// </summary>
        public const string RootKey64 = @"SOFTWARE\Wow6432Node\DalneNo\DCS\";
        public const string InstallKey = @"SOFTWARE\DalneNo\DCS\Install\";
        public const string OptionsKey = @"SOFTWARE\DalneNo\DCS\Options\";
        public const string OpenTextKey = @"SOFTWARE\Open Text\SOCKS Client\";

        public static readonly string[] DalneNo = { @"SOFTWARE\DalneNo\", @"SOFTWARE\Wow6432Node\DalneNo\" };
    }

    public class Parameters
    {
        public const string WcfEndpointUri = "WcfEndpointUri";
        public const string SqlDatabase = "SqlDatabase";
        public const string SqlWindowsAuth = "SqlWindowsAuth";
        public const string SqlDataSource = "SqlDataSource";
        public const string SqlUserId = "SqlUserId";
        public const string SqlTimeout = "SqlTimeout";
        public const string ServiceInstallPath = "ServiceInstallPath";
        public const string ApplicationServer = "AppServerName";
    }
}
