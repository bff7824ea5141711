/*
 * Holds one HTTP header name as a shared string constant.
 */
namespace Cohesity
{
    public static class Constants
    {
        public const string HeaderImpersonateTenantId = "X-IMPERSONATE-TENANT-ID";
    }
}
