namespace InstallerService
{
    /// <summary>
    /// The build a collector reports (zinstallations.enum_build) once a package is applied.
    /// </summary>
    public static class EnumBuildUpdater
    {
        /// <summary>
        /// A data collection package carries the whole build it installs, which becomes the collector's build;
        /// a package without one gives no build (false).
        /// </summary>
        public static bool TryBuildUpdatedEnumBuild(string currentEnumBuild, string packageEnumBuild, out string newEnumBuild)
        {
            newEnumBuild = null;
            if (string.IsNullOrWhiteSpace(packageEnumBuild))
            {
                return false;
            }

            newEnumBuild = packageEnumBuild.Trim();
            return true;
        }
    }
}
