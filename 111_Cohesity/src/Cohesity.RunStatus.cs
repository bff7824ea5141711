/*
 * Internal run status strings, split by the comments into in-progress and final groups; each value
 * starts with k.
 */
namespace Cohesity
{
    internal static class RunStatus
    {
        //InProgress statuses
        public const string Accepted = "kAccepted";
        public const string Running = "kRunning";
        public const string Canceling = "kCanceling";

        //Final statuses
        public const string Canceled = "kCanceled";
        public const string Success = "kSuccess";
        public const string Failure = "kFailure";
        public const string Warning = "kWarning";
    }
}
