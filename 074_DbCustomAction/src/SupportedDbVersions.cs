
/*
 * Fixes the newest and oldest supported database versions and the build number, and formats them
 * for display.
 */
namespace DbCustomAction
{
    public static class SupportedDbVersions
    {
        private static readonly string ProductName = "Selrifen Enterprise";
        public static readonly DbVersion Latest = new DbVersion
        {
            Major = 26,
            Minor = 2,
            MinorMinor = 5
        };
        public static readonly DbVersion Oldest = new DbVersion
        {
            Major = 7,
            Minor = 0,
            MinorMinor = 0
        };
        public static readonly string BuildNumber = "26E34708";

        public static string GetBuildNumber() => "Build " + BuildNumber;
        public static string GetProductVersion()
        {
            string bySpVerFormat = string.Empty;
            // Pads the third part to two digits: 26, 2, 5 gives "26.2.05", while a MinorMinor of
            // 12 would give "26.2.12".
            if (Latest.MinorMinor < 10)
            {
                bySpVerFormat = "{0}.{1}.0{2}";
            }
            else
            {
                bySpVerFormat = "{0}.{1}.{2}";
            }

            return $"{ProductName} " + string.Format(bySpVerFormat, Latest.Major, Latest.Minor, Latest.MinorMinor);
        }
    }
}
