/*
 * Creates the media image inventory header for a date and server. Its InventoryID of 1 matches the
 * ID the image records use.
 */
using Selrifen.ManagedAPI;

namespace DataProtector.RestPlugin.Factories
{
    internal class MediaImageInventoryFactory
    {
        public MediaImageInventory Factory(long inventoryDate, string serverName)
        {
            return new MediaImageInventory()
            {
                InventoryID = 1,
                InventoryDate = inventoryDate,
                ServerName = serverName,
            };
        }
    }
}
