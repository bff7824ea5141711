/*
 * Session kinds; Unsupported is -1, so valid kinds start at 0.
 */
namespace DataProtector.BackupCollection
{
    public enum SessionType
    {
        Unsupported = -1,
        Backup = 0,
        Restore = 1,
        Copy = 2,
        Replication = 3,
        Consolidation = 4,
    }
}
