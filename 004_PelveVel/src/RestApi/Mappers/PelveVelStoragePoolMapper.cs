/*
 * Turns storage pool and media agent DTOs into media inventory tables for one backup server. Each
 * of the four inventory kinds gets a single header with InventoryID 1 and the current UTC date.
 * Each storage pool then adds one pool, one image and one volume record. Each media agent adds one
 * device record. Every record points at InventoryID 1, which ties it to its header.
 */
using Selrifen.ManagedAPI;
using PelveVel.RestApi.Api.Dto;
using PelveVel.RestApi.Common;
using System;
using System.Collections.Generic;

namespace PelveVel.RestApi.Mappers
{
    public class PelveVelStoragePoolMapper
    {
        /// <summary>
        /// Both input lists must be non-null because they are enumerated directly. Empty inputs
        /// yield headers with empty record lists.
        /// </summary>
        public void GetStoragePools(string BackupServerName, List<StoragePoolDto> storagePools, List<MediaAgentDto> mediaAgents, out List<MediaPoolInventory> mediaPoolInventoryList, out List<MediaPoolInventoryRecord> mediaPoolInventoryRecordList, out List<MediaDeviceInventory> mediaDeviceInventoryList, out List<MediaDeviceInventoryRecord> mediaDeviceInventoryRecordList, out List<MediaImageInventory> mediaImageInventoryList, out List<MediaImageInventoryRecord> mediaImageInventoryRecordList, out List<MediaVolumeInventory> mediaVolumeInventoryList, out List<MediaVolumeInventoryRecord> mediaVolumeInventoryRecordList)
        {
            // Each header reads DateTime.UtcNow separately, so the four dates can differ slightly.
            mediaPoolInventoryList = new List<MediaPoolInventory>()
            {
                new MediaPoolInventory
                {
                    InventoryID = 1,
                    InventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.UtcNow),
                    ServerName = BackupServerName
                }
            };
            mediaDeviceInventoryList = new List<MediaDeviceInventory>()
            {
                new MediaDeviceInventory
                {
                    InventoryID = 1,
                    InventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.UtcNow),
                    ServerName = BackupServerName
                }
            };
            mediaImageInventoryList = new List<MediaImageInventory>()
            {
                new MediaImageInventory
                {
                    InventoryID = 1,
                    InventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.UtcNow),
                    ServerName = BackupServerName
                }
            };
            mediaVolumeInventoryList = new List<MediaVolumeInventory>()
            {
                new MediaVolumeInventory
                {
                    InventoryID = 1,
                    InventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.UtcNow),
                    ServerName = BackupServerName
                }
            };
            mediaPoolInventoryRecordList = new List<MediaPoolInventoryRecord>();
            mediaDeviceInventoryRecordList = new List<MediaDeviceInventoryRecord>();
            mediaImageInventoryRecordList = new List<MediaImageInventoryRecord>();
            mediaVolumeInventoryRecordList = new List<MediaVolumeInventoryRecord>();

            foreach (var storagePool in storagePools)
            {
                // Stays empty when the storage type is neither disk nor tape storage.
                var typeName = string.Empty;
                if (storagePool.StorageType == (long)StorageType.DiskStorage)
                    typeName = StorageType.DiskStorage.ToString();
                if (storagePool.StorageType == (long)StorageType.TapeStorage)
                    typeName = StorageType.TapeStorage.ToString();

                // ByteCount is used space. For example, a capacity of 1000 with 250 free gives
                // 750, and it is null if either value is missing. The canonical and proprietary
                // types are the same fixed strings for every pool.
                MediaPoolInventoryRecord mediaPoolInventoryRecord = new MediaPoolInventoryRecord()
                {
                    ByteCount = storagePool.TotalCapacity == null || storagePool.TotalFreeSpace == null ? null : storagePool.TotalCapacity - storagePool.TotalFreeSpace,
                    Capacity = storagePool.TotalCapacity,
                    InventoryID = 1,
                    PoolName = storagePool.storagePoolEntity?.StoragePoolName,
                    TypeName = typeName,
                    CanonicalType = "Data Domain",
                    ProprietaryType = "Storage Domain"
                };
                mediaPoolInventoryRecordList.Add(mediaPoolInventoryRecord);

                MediaImageInventoryRecord mediaImageInventoryRecord = new MediaImageInventoryRecord()
                {
                    ByteCount = storagePool.TotalCapacity == null || storagePool.TotalFreeSpace == null ? null : storagePool.TotalCapacity - storagePool.TotalFreeSpace,
                    InventoryID = 1,
                    MediaServerName = BackupServerName,
                    PoolName = storagePool.storagePoolEntity?.StoragePoolName,
                    MediaGroupName = ""
                };
                mediaImageInventoryRecordList.Add(mediaImageInventoryRecord);

                // The pool name fills LibraryName, PoolName and VolumeName alike. Status is always
                // 4, and CreationDate is left null.
                MediaVolumeInventoryRecord mediaVolumeInventoryRecord = new MediaVolumeInventoryRecord()
                {
                    ByteCount = storagePool.TotalCapacity == null || storagePool.TotalFreeSpace == null ? null : storagePool.TotalCapacity - storagePool.TotalFreeSpace,
                    Capacity = storagePool.TotalCapacity,
                    CreationDate = null,
                    InventoryID = 1,
                    MediaServerName = BackupServerName,
                    LibraryName = storagePool.storagePoolEntity?.StoragePoolName,
                    PoolName = storagePool.storagePoolEntity?.StoragePoolName,
                    Status = 4,
                    VolumeName = storagePool.storagePoolEntity?.StoragePoolName
                };
                mediaVolumeInventoryRecordList.Add(mediaVolumeInventoryRecord);
            }

            // Media agents map to device records independently of the storage pools, so the two
            // record sets are not matched to each other.
            foreach (var mediaAgent in mediaAgents)
            {
                var typeName = string.Empty;
                if (mediaAgent.LibraryType == (long)StorageType.DiskStorage)
                    typeName = StorageType.DiskStorage.ToString();
                if (mediaAgent.LibraryType == (long)StorageType.TapeStorage)
                    typeName = StorageType.TapeStorage.ToString();

                // Status is 0 only when the agent status is exactly "Ready" (case-sensitive). Any
                // other value, null included, gives 1.
                MediaDeviceInventoryRecord mediaDeviceInventoryRecord = new MediaDeviceInventoryRecord()
                {
                    InventoryID = 1,
                    MediaServerName = BackupServerName,
                    LibraryName = mediaAgent.LibraryName,
                    Status = mediaAgent.Status == "Ready" ? 0 : 1,
                    DeviceName = mediaAgent.MediaAgentName,
                    TypeName = typeName
                };
                mediaDeviceInventoryRecordList.Add(mediaDeviceInventoryRecord);
            }
        }
    }
}
