/*
 * Five string constants for backup job states; each value is the same text as its constant's name.
 */
namespace DataProtector.BackupCollection
{
    public static class BackupJobDataStatus
    {
        public const string Completed = "Completed";
        public const string Failed = "Failed";
        public const string Aborted = "Aborted";
        public const string Pending = "Pending";
        public const string Running = "Running";
    }
}
