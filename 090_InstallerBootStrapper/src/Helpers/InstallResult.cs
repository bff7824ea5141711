/*
 * Records which of the two component installs, data collection and application server, were
 * started, installed and upgraded. The overall install and upgrade count as successful only when
 * both components report success.
 */
namespace InstallerBootStrapper.Helpers
{
    public class InstallResult
    {
        public bool StartedDcsInstall { get; set; }

        public bool StartedAppServerInstall { get; set; }

        public bool InstalledDcs { get; set; }

        public bool InstalledAppServer { get; set; }

        public bool InstallSucceeded => InstalledDcs && InstalledAppServer;

        public bool UpgradedDcs { get; set; }
       
        public bool UpgradedAppServer { get; set; }

        public bool UpgradeSucceeded => UpgradedDcs && UpgradedAppServer;
    }
}
