/*
 * Two update kinds: BackupLog at 0 and Policy at 1.
 */
namespace AcronisCyberCloud
{
    public enum BackupUpdateType
    {
        BackupLog = 0,
        Policy = 1,
    }
}
