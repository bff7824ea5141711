/*
 * Option enums for the installer; the first two start at 1, so zero names none of their members,
 * while InstallerToRun starts at 0.
 */
namespace InstallerBootStrapper.Helpers
{
    public enum IisSiteOption
    {
        Default = 1,
        Https,
        VirtualDirectory,
    };

    public enum InstallOption
    {
        Both = 1,
        DataCollectorOnly,
        AppServerOnly
    };

    public enum InstallerToRun
    {
        DataCollector,
        AppServer
    };
}
