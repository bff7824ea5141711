/*
 * Two enums: BackupStatus lists eight backup states starting at 0; LevelCode is backed by long,
 * with labels from StringValueAttribute, and Job carries the label "Full".
 */
namespace Datto.Common
{
    public enum BackupStatus
    {
        Success,
        Error,
        Warning,
        Unknown,
        Running,
        Pending,
        SuccessIP,
        FailedIP
    }

    public enum LevelCode : long
    {
        [Selrifen.ManagedAPI.StringValueAttribute("Unknown")]
        Unknown = -1,
        [Selrifen.ManagedAPI.StringValueAttribute("Full")]
        Job = 1,
        [Selrifen.ManagedAPI.StringValueAttribute("Replicate")]
        Replicate = 2,
    }
}
