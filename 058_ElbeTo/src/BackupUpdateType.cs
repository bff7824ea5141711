/*
 * Defines the backup update kind. Its only member is BackupLog, with value 0.
 */
namespace ElbeTo
{
    public enum BackupUpdateType
    {
        BackupLog = 0
    }
}
