/*
 * Creates the header record for a media device inventory, stamped with the given date and server
 * name. Its InventoryID is always 1.
 */
using Selrifen.ManagedAPI;

namespace DataProtector.RestPlugin.Factories
{
    internal class MediaDeviceInventoryFactory
    {
        public MediaDeviceInventory Factory(long inventoryDate, string serverName)
        {
            return new MediaDeviceInventory()
            {
                InventoryID = 1,
                InventoryDate = inventoryDate,
                ServerName = serverName,
            };
        }
    }
}
