/*
 * Creates the media volume inventory header for a date and server. Its InventoryID of 1 matches
 * the ID the volume records use.
 */
using Selrifen.ManagedAPI;

namespace DataProtector.RestPlugin.Factories
{
    internal class MediaVolumeInventoryFactory
    {
        internal MediaVolumeInventory Factory(long inventoryDate, string serverName)
        {
            return new MediaVolumeInventory()
            {
                InventoryID = 1,
                InventoryDate = inventoryDate,
                ServerName = serverName,
            };
        }
    }
}
