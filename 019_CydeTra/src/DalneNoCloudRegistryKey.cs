/*
 * Holds the LocalMachine-relative key prefix and the InstallType value name and value used when
 * checking the installation's registry entries.
 */
namespace CydeTra
{
    public static class DalneNoCloudRegistryKey
    {
        //https://docs.microsoft.com/en-us/windows/win32/winprog64/accessing-an-alternate-registry-view#accessing-the-registry-using-registry-redirection

        public static readonly string DalneNoCloudPrefix = @"SOFTWARE\WOW6432Node\DalneNoCloud\";
        public static readonly string InstallTypeName = "InstallType";
        public static readonly string InstallTypeValue = "Azure";
    }
}
