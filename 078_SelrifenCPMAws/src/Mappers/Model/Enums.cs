/*
 * Holds fixed codes: an internal update kind, canonical level names as string constants, and
 * integer codes for cloud and index states. CloudState values skip 1 and 5, so they cannot be
 * treated as a dense range; compare against the named constants.
 */
namespace Selrifen.CPMAws.Mappers.Model
{
    internal enum BackupUpdateType { BackupLog, InProgressJobs, MediaInventory }

    public static class CanonicalLevel
    {
        public const string Full = "Full";
        public const string Incremental = "Incremental";
        public const string Log = "Log";
        public const string Restore = "Restore";
        public const string ReplicationWrite = "Replication Write";
        public const string Other = "Other";
    }

    internal static class CloudState
    {
        public const int NotArchived = 0;
        public const int Archived = 2;
        public const int Downloaded = 3;
        public const int Downloading = 4;
        public const int ArchivedAndLocally = 6; // archived and available on disk
    }

    internal static class IndexState
    {
        public const int Running = 0;
        public const int Success = 1;
        public const int Failure = 2;
    }
}
