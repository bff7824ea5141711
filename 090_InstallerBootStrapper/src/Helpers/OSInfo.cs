using System;
using Microsoft.Win32;

namespace InstallerBootStrapper.Helpers
{
    /// <summary>
    /// The operating system the installer runs on: its product name as Windows records it
    /// (e.g. "Windows Server 2012 R2") and its service pack.
    /// </summary>
    public static class OSInfo
    {
        private const string CurrentVersionKey = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";

        public static string Name
        {
            get
            {
                using (var key = Registry.LocalMachine.OpenSubKey(CurrentVersionKey))
                {
                    // No product name recorded (not Windows): the runtime's own description.
                    return key?.GetValue("ProductName") as string ?? Environment.OSVersion.VersionString;
                }
            }
        }

        public static string ServicePack => Environment.OSVersion.ServicePack;
    }
}
