/*
 * Creates a media pool inventory header with the ID fixed at 1 and the given date and server name.
 */
using Selrifen.ManagedAPI;
using Networker.RestApi.Services;

namespace Networker.RestApi.Factories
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
