/*
 * Pairs a device with its inventory entry and exposes the values an inventory record needs.
 */
using Selrifen.ManagedAPI;

namespace Networker.RestApi.Models
{
    internal class StorageDeviceItem
    {
        public MediaDeviceInventory MediaDeviceInventory { get; set; }
        public Device Device { get; set; }
        /// <summary>
        /// DeviceName and LibraryName both return the device name, or "Unknown" when no device is
        /// set.
        /// </summary>
        internal string DeviceName()
        {
            return Device?.Name ?? "Unknown";
        }

        internal long? InventoryId()
        {
            return MediaDeviceInventory?.InventoryID;
        }

        internal string LibraryName()
        {
            return Device?.Name ?? "Unknown";
        }

        /// <summary>
        /// Always returns 0.
        /// </summary>
        internal long? Status()
        {
            return 0;
        }

        /// <summary>
        /// Reads Device directly, so it requires Device to be set.
        /// </summary>
        internal string TypeName()
        {
            return Device.MediaType;
        }
    }
}
