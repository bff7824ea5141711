/*
 * Creates a media device inventory header with the ID fixed at 1 and the given date and server
 * name.
 */
using Selrifen.ManagedAPI;
using Networker.RestApi.Services;

namespace Networker.RestApi.Factories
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
