/*
 * Creates the media pool inventory header for a date and server. Its InventoryID of 1 matches the
 * ID the pool records use.
 */
using Selrifen.ManagedAPI;

namespace DataProtector.RestPlugin.Factories
{
    internal class MediaPoolInventoryFactory
    {
        public MediaPoolInventory Factory(long inventoryDate, string serverName)
        {
            return new MediaPoolInventory()
            {
                InventoryID = 1,
                InventoryDate = inventoryDate,
                ServerName = serverName,
            };
        }
    }
}
