/*
 * Holds the key strings for five stored session items. The criteria key's value is lowercase,
 * while the other four values match their identifiers.
 */
namespace Common.Constants
{
    public static class SessionConstants
    {
        public const string SessionContainer = "SessionContainer";
        public const string UserConfiguration = "UserConfiguration";
        public const string ScreenResolution = "ScreenResolution";
        public const string CriteriaInstance = "criteria";
        public const string DashboardSettings = "DashboardSettings";
    }
}
