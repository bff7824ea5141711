/*
 * Seven internal restore task status strings, each with a k prefix; as constants they are compiled
 * into every place that uses them.
 */
namespace Cohesity
{
    internal static class RestoreTaskStatus
    {
        public const string ReadyToSchedule = "kReadyToSchedule";
        public const string ProgressMonitorCreated = "kProgressMonitorCreated";
        public const string RetrievedFromArchive = "kRetrievedFromArchive";
        public const string Admitted = "kAdmitted";
        public const string InProgress = "kInProgress";
        public const string FinishingProgressMonitor = "kFinishingProgressMonitor";
        public const string Finished = "kFinished";
    }
}
