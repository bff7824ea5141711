namespace Common.Constants
{
    /// <summary>
    /// Values the installer service (120) writes for the packages sent to a collector.
    /// </summary>
    public static class InstallerService
    {
        public static class ExchangePackageStatus
        {
            public static class UpgradeStatus
            {
                /// <summary>
                /// zrdcfx_exchanged_packages.status: 0 and 1 are still to install (the data mover API and the
                /// DAL read them so); the service leaves a package installed or failed.
                /// </summary>
                public enum PackageUpgradeStatus
                {
                    Pending = 0,
                    InProgress = 1,
                    Upgraded = 2,
                    Failed = 3
                }

                /// <summary>The outcome of one upgrade step (zrdcfx_exchanged_packages_logs.status).</summary>
                public enum UpgradeReturnCode
                {
                    Success = 0,
                    Failure = 1,
                    Warning = 2
                }
            }
        }
    }
}
