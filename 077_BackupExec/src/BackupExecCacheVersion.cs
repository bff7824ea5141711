/*
 * Carries the plugin name and version from the newest cacheVersion row for the compatibility
 * check.
 */
namespace BackupExec
{
    internal class BackupExecCacheVersion
    {
        public string PlugInName { get; private set; }
        public int Version { get; private set; }

        public BackupExecCacheVersion(string plugIn, int version)
        {
            PlugInName = plugIn;
            Version = version;
        }
    }
}
