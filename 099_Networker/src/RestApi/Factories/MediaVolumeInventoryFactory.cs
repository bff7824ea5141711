/*
 * Creates a media volume inventory header with the ID fixed at 1 and the given date and server
 * name.
 */
using Selrifen.ManagedAPI;
using Networker.RestApi.Services;

namespace Networker.RestApi.Factories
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
