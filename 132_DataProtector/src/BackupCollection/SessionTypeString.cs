/*
 * Names for the five supported session kinds, matching the SessionType members other than
 * Unsupported.
 */
namespace DataProtector.BackupCollection
{
    public static class SessionTypeString
    {
        public const string Backup = "Backup";
        public const string Restore = "Restore";
        public const string Copy = "Copy";
        public const string Replication = "Replication";
        public const string Consolidation = "Consolidation";
    }
}
