using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.ManagedAPI;
using Veeam.VeeamFetch;

namespace Veeam.PowerShell
{
    /// <summary>
    /// Turns the parsed media inventory output into inventory records: each repository a pool and a
    /// volume, each tape library a device, each tape media pool a pool and each tape a volume of it, and
    /// each restore point an image on its repository. All records carry inventory id 1, as the headers do.
    /// </summary>
    internal sealed class PowerShellMediaInventoryMapper
    {
        private const long InventoryId = 1;

        internal MediaInventoryData Map(MediaInventoryRawData raw, CollectionStatus status)
        {
            var data = new MediaInventoryData();
            if (raw == null)
            {
                status.FoundRecoverableError();
                return data;
            }

            var repositoryNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (MediaRepositoryRaw repository in raw.Repositories)
            {
                if (string.IsNullOrEmpty(repository.Name))
                {
                    status.FoundWarning();
                    continue;
                }

                if (!string.IsNullOrEmpty(repository.Id))
                {
                    repositoryNames[repository.Id] = repository.Name;
                }

                string typeName = !string.IsNullOrEmpty(repository.TypeName)
                    ? repository.TypeName
                    : VeeamCanonicalInfo.GetRepositoryTypeDescription(repository.TypeCode);
                long? used = repository.UsedBytes ?? (repository.TotalBytes.HasValue && repository.FreeBytes.HasValue
                    ? repository.TotalBytes - repository.FreeBytes
                    : (long?)null);

                data.PoolRecords.Add(new MediaPoolInventoryRecord
                {
                    InventoryID = InventoryId,
                    PoolName = repository.Name,
                    TypeName = typeName,
                    ProprietaryType = typeName,
                    CanonicalType = repository.IsObjectStorage ? "Cloud" : "Disk",
                    Capacity = repository.TotalBytes ?? -1,
                    ByteCount = used ?? -1
                });
                data.VolumeRecords.Add(new MediaVolumeInventoryRecord
                {
                    InventoryID = InventoryId,
                    VolumeName = string.IsNullOrEmpty(repository.Path) ? repository.Name : repository.Path,
                    PoolName = repository.Name,
                    TypeName = typeName,
                    MediaServerName = string.IsNullOrEmpty(repository.MediaServerName) ? repository.HostName : repository.MediaServerName,
                    Capacity = repository.TotalBytes ?? -1,
                    ByteCount = used ?? -1,
                    Status = repository.Status,
                    CreationDate = repository.Created
                });
            }

            foreach (MediaTapeLibraryRaw library in raw.TapeLibraries)
            {
                data.DeviceRecords.Add(new MediaDeviceInventoryRecord
                {
                    InventoryID = InventoryId,
                    DeviceName = library.Name,
                    LibraryName = library.Name,
                    MediaServerName = library.TapeServerName,
                    TypeName = string.IsNullOrEmpty(library.TypeName) ? "Tape" : library.TypeName
                });
            }

            foreach (MediaTapePoolRaw pool in raw.TapePools)
            {
                var media = raw.TapeMedia.Where(m => string.Equals(m.PoolId, pool.Id, StringComparison.OrdinalIgnoreCase)).ToList();
                data.PoolRecords.Add(new MediaPoolInventoryRecord
                {
                    InventoryID = InventoryId,
                    PoolName = pool.Name,
                    TypeName = string.IsNullOrEmpty(pool.TypeName) ? "Tape" : pool.TypeName,
                    ProprietaryType = "Tape",
                    CanonicalType = "Tape",
                    Capacity = media.Sum(m => m.Capacity ?? 0),
                    ByteCount = media.Sum(m => (m.Capacity ?? 0) - (m.Remaining ?? 0))
                });
            }

            foreach (MediaTapeMediumRaw medium in raw.TapeMedia)
            {
                data.VolumeRecords.Add(new MediaVolumeInventoryRecord
                {
                    InventoryID = InventoryId,
                    VolumeName = medium.Name,
                    PoolName = medium.PoolName,
                    LibraryName = medium.LibraryName,
                    MediaServerName = medium.TapeServerName,
                    TypeName = string.IsNullOrEmpty(medium.TypeName) ? "Tape" : medium.TypeName,
                    Capacity = medium.Capacity ?? -1,
                    ByteCount = medium.Capacity.HasValue && medium.Remaining.HasValue ? medium.Capacity - medium.Remaining : -1,
                    SlotNumber = medium.OriginalSlot,
                    Status = medium.Status,
                    Ejected = medium.LocationType
                });
            }

            var backupsById = raw.Backups.Where(b => !string.IsNullOrEmpty(b.Id))
                .GroupBy(b => b.Id, StringComparer.OrdinalIgnoreCase).ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);
            foreach (MediaRestorePointRaw point in raw.RestorePoints)
            {
                backupsById.TryGetValue(point.BackupId ?? string.Empty, out MediaBackupRaw backup);
                string pool = !string.IsNullOrEmpty(point.RepositoryName) ? point.RepositoryName
                    : backup?.RepositoryName ?? (point.RepositoryId != null && repositoryNames.TryGetValue(point.RepositoryId, out string name) ? name : null);
                data.ImageRecords.Add(new MediaImageInventoryRecord
                {
                    InventoryID = InventoryId,
                    ClientName = point.ObjectName,
                    MediaGroupName = backup?.JobName,
                    MediaServerName = backup?.MediaServerName,
                    PoolName = pool,
                    ByteCount = point.StoredSize ?? point.FinalSize,
                    ByteCountPrecompression = point.PreCompressedSize
                });
                data.ImageDecisionTrace.Add($"rp object={point.ObjectName} backup={point.BackupId} pool={pool}");
            }

            return data;
        }
    }
}
