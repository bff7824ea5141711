/*
 * Holds the two outcomes a backup can have, success or error.
 */
namespace Nutanix.Common
{
    public enum BackupStatus
    {
        Success,
        Error
    }
}
