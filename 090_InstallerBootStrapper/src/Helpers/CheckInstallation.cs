/*
 * Tells whether a product is installed by checking that a subkey named after its product code
 * exists under the 32-bit Uninstall key in HKEY_LOCAL_MACHINE.
 */
using Microsoft.Win32;
using System;

namespace InstallerBootStrapper.Helpers
{
    public class CheckInstallation
    {
        static string UnInstallRegistryKey = "SOFTWARE\\WOW6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall";

        public static string DataCollectionProductCode = "{B87C12B5-26ED-440F-A53E-9DAA20093279}";
        public static string ApplicationServerProductCode = "{f083cc8f-452f-4947-bdac-77b459687fc6}";

        private bool IsProductInstalled(string productCode)
        {
            bool result = false;
            string registryKeyPath = string.Format("{0}\\{1}", UnInstallRegistryKey, productCode);

            try
            {
                // The key is opened read-only, and only its existence is tested. Any exception,
                // such as denied access, yields false.
                if (null != Registry.LocalMachine.OpenSubKey(registryKeyPath, false))
                {
                    result = true;
                }
            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }

        // Convenience method for specific checks
        public bool DataCollectionInstalled()
        {
            return IsProductInstalled(DataCollectionProductCode);
        }

        public bool ApplicationServerInstalled()
        {
            return IsProductInstalled(ApplicationServerProductCode);
        }
    }
}
