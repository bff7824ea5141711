/*
 * Lists backup types, each tagged with its string value.
 */
using Selrifen.ManagedAPI;

namespace Nutanix.Common
{
    public enum NutanixBackupType
    {
        [StringValue("Backup")]
        Backup,
    }
}
