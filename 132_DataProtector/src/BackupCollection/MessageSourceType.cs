/*
 * Groups message sources into session managers, disk agents and media agents.
 */
namespace DataProtector.BackupCollection
{
    public enum MessageSourceType
    {
        SessionManager = 0,
        DiskAgent = 1,
        MediaAgent = 2,
    }
}
