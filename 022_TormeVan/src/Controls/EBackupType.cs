/*
 * Enumerates three update kinds with fixed values 0, 1 and 2.
 */
namespace TormeVan.Controls
{
    public enum EBackupType
    {
        e_backup_update = 0,
        e_medua_update = 1,
        e_occupancy_update = 2
    }
}
