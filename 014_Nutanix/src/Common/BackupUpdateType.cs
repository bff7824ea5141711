/*
 * Names the kind of update a job performs; JobRequestParams.Type holds it.
 */
namespace Nutanix.Common
{
    public enum BackupUpdateType
    {
        BackupLog,
        Policy,
        MediaInventory
    }
}
