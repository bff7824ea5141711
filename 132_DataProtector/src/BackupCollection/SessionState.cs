/*
 * Internal states of a session's processing, from FirstUpdateIgnored to Committed or Failed.
 */
namespace DataProtector.BackupCollection
{
    internal enum SessionState
    {
        FirstUpdateIgnored = 0,
        Unprocessed = 1,
        Incomplete = 2,
        Uncommitted = 3,
        Committed = 4,
        Failed = 5,
    }
}
