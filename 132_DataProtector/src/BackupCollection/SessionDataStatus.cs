/*
 * Display texts for session states; CompletedFailures and CompletedErrors join two words with a
 * slash, and InProgress and MountRequest contain a space.
 */
namespace DataProtector.BackupCollection
{
    public static class SessionDataStatus
    {
        public const string Failed = "Failed";
        public const string Completed = "Completed";
        public const string CompletedFailures = "Completed/Failures";
        public const string CompletedErrors = "Completed/Errors";
        public const string InProgress = "In Progress";
        public const string MountRequest = "Mount Request";
        public const string Unknown = "Unknown";
    }
}
