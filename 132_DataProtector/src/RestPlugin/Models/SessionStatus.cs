/*
 * Numeric session statuses from the REST models, 0 to 17; most base states come in plain,
 * with-errors and with-failures forms, and SessionStatusNo is the last.
 */
using DataProtector.BackupCollection;

namespace DataProtector.RestPlugin.Models
{
    public enum SessionStatus
    {
        Running = 0,
        RunningWithErrors = 1,
        Completed = 2,
        CompletedWithErrors = 3,
        AbortedWithFailure = 4,
        Failed = 5,
        Aborted = 6,
        AbortedWithErrors = 7,
        Mounted = 8,
        MountedWithErrors = 9,
        Queueing = 10,
        QueueingWithErrors = 11,
        RunningWithFailures = 12,
        CompletedWithFailures = 13,
        MountedWithFailures = 14,
        QueueingWithFailures = 15,
        CompletedMirrorWithFailures = 16,
        SessionStatusNo = 17,
    }
}
