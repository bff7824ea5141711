/*
 * Message severity levels, ordered from Unknown (0) up to Critical (5).
 */
namespace DataProtector.BackupCollection
{
    public enum MessageSeverity
    {
        Unknown = 0,
        Normal = 1,
        Warning = 2,
        Minor = 3,
        Major = 4,
        Critical = 5,
    }
}
