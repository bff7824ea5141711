/*
 * Turns Nutanix storage pools, volume groups and snapshots into Selrifen media inventory headers
 * and records. Each header method returns a single header with InventoryID 1, stamped with the
 * current UTC time and the server name it is given. Every record also carries InventoryID 1, which
 * links it to its header. Volume records total the usage and capacity of the disks that a volume
 * group references and derive a status from those two totals.
 */
using Selrifen.ManagedAPI;
using Nutanix.Api.Dto;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Nutanix.Mappers
{
    public class NutanixMediaMapper
    {
        public static List<MediaPoolInventory> GetMediaPoolInventory(string BackupServerName)
        {
            return new List<MediaPoolInventory>
            {
                new MediaPoolInventory
                {
                    InventoryID = 1,
                    InventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.UtcNow),
                    ServerName = BackupServerName,
                },
            };
        }

        /// <summary>
        /// Produces one record per storage pool, in input order; an empty list gives an empty
        /// result.
        /// </summary>
        public static List<MediaPoolInventoryRecord> GetMediaPoolInventoryRecords(List<StoragePoolDto> StoragePools)
        {
            List<MediaPoolInventoryRecord> mediaPoolInventoryRecords = new List<MediaPoolInventoryRecord>();

            foreach (var storagePool in StoragePools)
            {
                // StorageUsageBytes arrives as a string and is parsed with long.Parse, so a null,
                // empty or non-numeric value throws and stops the whole list, as does a null
                // StoragePoolUsageStats.
                mediaPoolInventoryRecords.Add(
                    new MediaPoolInventoryRecord
                    {
                        ByteCount = long.Parse(storagePool.StoragePoolUsageStats.StorageUsageBytes),
                        Capacity = storagePool.Capacity,
                        InventoryID = 1,
                        PoolName = storagePool.Name,
                        TypeName = "Storage Domain",
                        ProprietaryType = "Storage Domain",
                        CanonicalType = "Data Domain",
                    });
            }

            return mediaPoolInventoryRecords;
        }

        public static List<MediaVolumeInventory> GetMediaVolumeInventory(string BackupServerName)
        {
            return new List<MediaVolumeInventory>
            {
                new MediaVolumeInventory
                {
                    InventoryID = 1,
                    InventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.UtcNow),
                    ServerName = BackupServerName,
                },
            };
        }

        /// <summary>
        /// Yields one record per volume group that matches at least one disk; groups with no
        /// matching disk are skipped, and backupServer becomes each record's MediaServerName.
        /// </summary>
        public static List<MediaVolumeInventoryRecord> GetMediaVolumeInventoryRecords(List<VolumeGroupDto> volumeGroups, List<DiskDto> disks, string backupServer)
        {
            List<MediaVolumeInventoryRecord> mediaVolumeInventoryRecords = new List<MediaVolumeInventoryRecord>();

            foreach (var singleVolGroup in volumeGroups)
            {
                // Uuids are upper-cased on both sides so matching ignores letter case, e.g. "ab12"
                // in a group matches a disk whose Uuid is "AB12".
                var diskUuids = singleVolGroup.Disks.Select(x => x.VmDiskUuid.ToUpper()).ToList();

                // FindAll walks the disk list rather than the uuid list, so a uuid listed twice in
                // a group still counts its disk only once.
                var relatedDisks = disks.FindAll(x => diskUuids.Contains(x.Uuid.ToUpper()));

                if (relatedDisks.Count > 0)
                {
                    // Missing usage stats or capacity count as 0, e.g. disks with capacity 100 and
                    // 50 and usage 40 and null give usage 40 and capacity 150, which is Partial.
                    var usage = relatedDisks.Sum(x => x.DiskUsageStats?.UageBytes ?? 0);
                    var capacity = relatedDisks.Sum(x => x.DiskCapacityInBytes ?? 0);

                    mediaVolumeInventoryRecords.Add(
                    new MediaVolumeInventoryRecord
                    {
                        ByteCount = usage,
                        Capacity = capacity,
                        CreationDate = null, //Didn't find this in Nutanix api
                        InventoryID = 1,
                        MediaServerName = backupServer,
                        LibraryName = "", //Didn't find this in Nutanix api
                        PoolName = "", //Didn't find this in Nutanix api
                        Status = GetMediaVolumeStatus(usage, capacity),
                        VolumeName = singleVolGroup.Name,
                    });
                }
            }

            return mediaVolumeInventoryRecords;
        }

        public static List<MediaImageInventory> GetMediaImageInventory(string BackupServerName)
        {
            return new List<MediaImageInventory>
            {
                new MediaImageInventory
                {
                    InventoryID = 1,
                    InventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.UtcNow),
                    ServerName = BackupServerName,
                },
            };
        }

        /// <summary>
        /// ClientName joins VM names, then volume group names, with "|", e.g. VMs "a" and "b" plus
        /// group "g" give "a|b|g".
        /// </summary>
        public static List<MediaImageInventoryRecord> GetMediaImageInventoryRecords(List<SnapshotDto> Snapshots, string BackupServer)
        {
            List<MediaImageInventoryRecord> MediaImageInventoryRecords = new List<MediaImageInventoryRecord>();

            foreach (var singleSnapshot in Snapshots)
            {
                List<string> vmInfo = new List<string>();
                vmInfo.AddRange(singleSnapshot.Vms.Select(x => x.VmName));
                vmInfo.AddRange(singleSnapshot.VolumeGroups.Select(x => x.Name));

                long? expiryDate = null;

                // A zero expiry is not filtered out here, so it is converted like any other value.
                if (singleSnapshot.SnapshotExpiryTimeUsecs != null)
                {
                    expiryDate = SelrifenUtils.ToSelrifenDate(SelrifenUtils.EpochTimeMicroSecondsToUniversalDateTime(singleSnapshot.SnapshotExpiryTimeUsecs.Value));
                }

                MediaImageInventoryRecords.Add(
                    new MediaImageInventoryRecord
                    {
                        ByteCount = singleSnapshot.SizeInBytes,
                        ClientName = String.Join("|",vmInfo),
                        InventoryID = 1,
                        MediaServerName = BackupServer,
                        PoolName = "",
                        Expiration = expiryDate,
                        MediaGroupName = "", //Not available in Nutanix
                    });
            }

            return MediaImageInventoryRecords;
        }

        /// <summary>
        /// Zero usage is Empty even when capacity is also zero, usage exactly equal to capacity is
        /// Full, and anything else, including usage above capacity, is Partial.
        /// </summary>
        private static long GetMediaVolumeStatus(long byteCount, long capacity)
        {
            if (byteCount == 0)
            {
                return (long)Selrifen.Mapping.DataTypeMapping.MediaInventoryStatus.Empty;
            }
            else if (byteCount == capacity)
            {
                return (long)Selrifen.Mapping.DataTypeMapping.MediaInventoryStatus.Full;
            }
            else
            {
                return (long)Selrifen.Mapping.DataTypeMapping.MediaInventoryStatus.Partial;
            }
        }
    }
}
