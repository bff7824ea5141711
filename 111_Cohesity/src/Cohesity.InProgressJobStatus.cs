/*
 * Internal status strings; Success and Failed carry an IP suffix, so their values differ from
 * their names.
 */
namespace Cohesity
{
    internal static class InProgressJobStatus
    {
        public const string Pending = "Pending";
        public const string Running = "Running";
        public const string Success = "SuccessIP";
        public const string Failed = "FailedIP";
    }
}
