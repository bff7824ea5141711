/*
 * Wraps the inventory, media, specification and device records for one storage device and reads
 * display values from them, with fallbacks when they are missing.
 */
namespace DataProtector.RestPlugin.Models
{
    using Selrifen.ManagedAPI;
    using DataProtector.Api.ResponseModels;
    using DataProtector.RestPlugin.Models.ApiResponse;

    internal class StorageDeviceItem
    {
        public MediaDeviceInventory MediaDeviceInventory { get; set; }
        public ExtendedMedia ExtendedMedia { get; set; }
        public Specification Specification { get; set; }
        public Device Device { get; set; }
        public string DeviceWriter { get; set; }

        internal string DeviceName()
        {
            // DeviceWriter takes priority over the device name, so DeviceName and LibraryName
            // differ only when DeviceWriter is set; both fall back to "Unknown".
            return DeviceWriter ?? Device?.DeviceName ?? "Unknown";
        }

        internal long? InventoryId()
        {
            return MediaDeviceInventory?.InventoryID;
        }

        internal string LibraryName()
        {
            return Device?.DeviceName ?? "Unknown";
        }

        internal long? Status()
        {
            return 0;
        }

        internal string TypeName()
        {
            return Device?.DeviceType;
        }
    }
}
