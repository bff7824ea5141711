/*
 * Holds one inventory run's four header objects and its record lists, and writes them to a
 * repository. A caller fills the headers with PopulateHeaders, adds rows to the lists, then calls
 * Save. Save inserts the headers before any records, lowercases some name fields in place, and
 * drops device records that repeat a device and library pair. The data object is shared mutable
 * state, so Save leaves the caller's records changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.ManagedAPI;

namespace Veeam.PowerShell
{
    /// <summary>
    /// The list properties are get-only and start empty, so callers add to them rather than replace
    /// them. The header properties stay null until PopulateHeaders sets them.
    /// </summary>
    internal sealed class MediaInventoryData
    {
        public MediaDeviceInventory DeviceInventory { get; set; }
        public MediaPoolInventory PoolInventory { get; set; }
        public MediaVolumeInventory VolumeInventory { get; set; }
        public MediaImageInventory ImageInventory { get; set; }
        public List<MediaDeviceInventoryRecord> DeviceRecords { get; } = new List<MediaDeviceInventoryRecord>();
        public List<MediaPoolInventoryRecord> PoolRecords { get; } = new List<MediaPoolInventoryRecord>();
        public List<MediaVolumeInventoryRecord> VolumeRecords { get; } = new List<MediaVolumeInventoryRecord>();
        public List<MediaImageInventoryRecord> ImageRecords { get; } = new List<MediaImageInventoryRecord>();
        /// <summary>
        /// Save does not write this list.
        /// </summary>
        public List<string> ImageDecisionTrace { get; } = new List<string>();
    }

    internal sealed class PowerShellMediaInventoryPersistence
    {
        private readonly Repository _repository;
        /// <summary>
        /// Never null; the constructor turns a null name into an empty string, so every header gets
        /// a non-null ServerName.
        /// </summary>
        private readonly string _serverName;

        internal PowerShellMediaInventoryPersistence(Repository repository, string serverName)
        {
            _repository = repository ?? throw new ArgumentNullException("repository");
            _serverName = serverName ?? string.Empty;
        }

        /// <summary>
        /// All four headers share one UTC timestamp and InventoryID 1, so they describe the same
        /// run. SelrifenUtils.ToSelrifenDate converts the timestamp to the long? that InventoryDate
        /// holds.
        /// </summary>
        internal void PopulateHeaders(MediaInventoryData data)
        {
            long? inventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.Now.ToUniversalTime());
            data.DeviceInventory = new MediaDeviceInventory { InventoryDate = inventoryDate, InventoryID = 1, ServerName = _serverName };
            data.PoolInventory = new MediaPoolInventory { InventoryDate = inventoryDate, InventoryID = 1, ServerName = _serverName };
            data.VolumeInventory = new MediaVolumeInventory { InventoryDate = inventoryDate, InventoryID = 1, ServerName = _serverName };
            data.ImageInventory = new MediaImageInventory { InventoryDate = inventoryDate, InventoryID = 1, ServerName = _serverName };
        }

        internal void Save(MediaInventoryData data)
        {
            if (data == null) throw new ArgumentNullException("data");

            // Each header is inserted as a one-element array, and all of them go in before any
            // record list.
            _repository.MediaDeviceInventory.BulkInsert(new[] { data.DeviceInventory });
            _repository.MediaPoolInventory.BulkInsert(new[] { data.PoolInventory });
            _repository.MediaVolumeInventory.BulkInsert(new[] { data.VolumeInventory });
            _repository.MediaImageInventory.BulkInsert(new[] { data.ImageInventory });

            // Lowercasing works on the caller's objects in place, and null becomes an empty
            // string, so "LIB01" becomes "lib01". Volume records are not lowercased.
            foreach (MediaDeviceInventoryRecord record in data.DeviceRecords)
            {
                record.MediaServerName = Lower(record.MediaServerName);
                record.LibraryName = Lower(record.LibraryName);
            }
            foreach (MediaImageInventoryRecord record in data.ImageRecords)
            {
                record.MediaServerName = Lower(record.MediaServerName);
                record.PoolName = Lower(record.PoolName);
            }
            foreach (MediaPoolInventoryRecord record in data.PoolRecords) record.PoolName = Lower(record.PoolName);

            // Keeps only the first record, in list order, for each DeviceName and LibraryName
            // pair. LibraryName is already lowercased at this point, but DeviceName is compared
            // exactly. For example, ("Drive1","LIB") and ("Drive1","lib") collapse to one row,
            // while ("drive1","lib") and ("Drive1","lib") both stay.
            var deviceRecords = data.DeviceRecords.GroupBy(x => new { MediaDevice = x.DeviceName ?? string.Empty, LibraryName = x.LibraryName ?? string.Empty }).Select(g => g.First()).ToList();
            _repository.MediaDeviceInventoryRecord.BulkInsert(deviceRecords);
            _repository.MediaPoolInventoryRecord.BulkInsert(data.PoolRecords);
            // Volume records are written through SubmitMediaVolumeInventoryRecord instead of
            // BulkInsert.
            _repository.SubmitMediaVolumeInventoryRecord(data.VolumeRecords);
            _repository.MediaImageInventoryRecord.BulkInsert(data.ImageRecords);
        }

        /// <summary>
        /// Null or empty input gives an empty string. The invariant culture keeps the result the
        /// same whatever the current culture is.
        /// </summary>
        private static string Lower(string value)
        {
            return string.IsNullOrEmpty(value) ? string.Empty : value.ToLowerInvariant();
        }
    }
}
