/*
 * Collects NetApp media inventory through the REST client and stores it in the repository.
 * CollectMediaInventoryFromRestApi reads the version and cluster name first. It then calls the
 * device, pool, volume and image builders, each of which maps API DTOs to inventory records
 * stamped with that cluster name, and builds the clients last. GetClients reads the vserver set
 * that GetMediaImages fills, so it depends on that call. All repository writes happen after every
 * fetch, so an exception in any fetch leaves none of this run's records inserted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.ManagedAPI;
using NetApp.RestApiCollections.Api;
using NetApp.RestApiCollections.Api.Dto.Aggregates;
using NetApp.RestApiCollections.Api.Dto.Disks;
using NetApp.RestApiCollections.Api.Dto.Storage.Volumes;
using NetApp.RestApiCollections.Api.Dto.Storage.Volumes.Snapshots;

namespace NetApp
{
    public class MediaInventoryRestApi
    {
        private readonly NetAppApiClient _netAppApiClient;
        private readonly Repository _repository;
        private readonly LoggerWrapper _logger;
        private Version ServerVersion;
        /// <summary>
        /// Cluster name set at the start of CollectMediaInventoryFromRestApi. The public builders
        /// stamp it as MediaServerName, so calling them directly before that gives a null name.
        /// </summary>
        private string ServerName;
        /// <summary>
        /// Vserver names of snapshot owners seen by GetMediaImages; the set accumulates across
        /// calls on the same instance.
        /// </summary>
        private readonly HashSet<string> _mediaImageClients = new HashSet<string>();
        public MediaInventoryRestApi(NetAppApiClient netAppApiClient, Repository repository, LoggerWrapper logger)
        {
            _netAppApiClient = netAppApiClient;
            _repository = repository;
            _logger = logger;
        }

        /// <summary>
        /// Fetches Media inventory data from NetApp RestApi endpoints.
        /// </summary>
        public virtual void CollectMediaInventoryFromRestApi()
        {
            _logger.LogDomInfo("In CollectMediaInventoryFromRestApi...");

            // Get the server version.
            string version = _netAppApiClient.GetServerVersion();
            // System.Version needs two to four dot-separated numbers; any other string throws
            // before any inventory is collected.
            ServerVersion = new Version(version);
            ServerName = _netAppApiClient.GetCluster().Name;
            _logger.LogDomInfo($"Server version is: {ServerVersion.ToString()}");

            _logger.LogDomInfo("NetApp: Collecting devices.");
            var netAppDevices = GetDevices();
            _logger.LogDomInfo($"NetApp: {netAppDevices.Count} records fetched for devices.");

            _logger.LogDomInfo("NetApp: Collecting media pools.");
            var netAppMediaPools = GetMediaPools();
            _logger.LogDomInfo($"NetApp: {netAppMediaPools.Count} records fetched for media pools.");

            _logger.LogDomInfo("NetApp: Collecting media volumes.");
            var netAppMediaVolumes = GetMediaVolumes();
            _logger.LogDomInfo($"NetApp: {netAppMediaVolumes.Count} records fetched for media volumes.");

            _logger.LogDomInfo("NetApp: Collecting media image inventory data.");
            var netAppMediaImages = GetMediaImages();
            _logger.LogDomInfo($"NetApp: {netAppMediaImages.Count} records fetched for media images.");

            _logger.LogDomInfo("NetApp: Collecting media image clients.");
            // Must follow GetMediaImages, which fills the client set this reads.
            List<Client> netAppMediaImageClients = GetClients();
            _logger.LogDomInfo($"NetApp: {netAppMediaImageClients.Count} records fetched for media image clients.");

            // The raw version string is stored, not the parsed Version.
            _repository.SetServerVersion(version);
            // Media volumes are fetched, counted and bulk inserted with the other records.
            _repository.MediaDeviceInventoryRecord.BulkInsert(netAppDevices);
            _repository.MediaPoolInventoryRecord.BulkInsert(netAppMediaPools);
            _repository.MediaVolumeInventoryRecord.BulkInsert(netAppMediaVolumes);
            _repository.MediaImageInventoryRecord.BulkInsert(netAppMediaImages);
            _repository.Client.BulkInsert(netAppMediaImageClients);
        }

        /// <summary>
        /// Builds a MediaDeviceInventoryRecord for each disk returned by the storage disks call.
        /// Populates properties: InventoryID, LibraryName, DeviceName, MediaServerName, Status, TypeName
        /// </summary>
        /// <returns>IList of MediaDeviceInventoryRecords</returns>
        public List<MediaDeviceInventoryRecord> GetDevices()
        {
            var netAppDisks = _netAppApiClient.GetStorageDisks();

            var mediaDeviceInventoryRecords = new List<MediaDeviceInventoryRecord>();

            foreach (var netAppDisk in netAppDisks)
            {
                // Status is fixed at 0 for every disk, and LibraryName is the name of the disk's
                // node.
                var mediaDeviceInventoryRecord = new MediaDeviceInventoryRecord
                {
                    InventoryID = netAppDisk.InventoryID,
                    LibraryName = netAppDisk.Node.Name,
                    DeviceName = netAppDisk.Name,
                    MediaServerName = ServerName,
                    Status = 0,
                    TypeName = netAppDisk.Type,
                };

                mediaDeviceInventoryRecords.Add(mediaDeviceInventoryRecord);
            }

            return mediaDeviceInventoryRecords;
        }

        /// <summary>
        /// Function to build the media pool inventory records.
        /// </summary>
        /// <returns></returns>
        public List<MediaPoolInventoryRecord> GetMediaPools()
        {
            var netAppAggregates = _netAppApiClient.GetStorageAggregates();

            var mediaPoolInventoryRecords = new List<MediaPoolInventoryRecord>();

            foreach (var netAppAggregate in netAppAggregates)
            {
                // ByteCount is the used block storage and Capacity is the total block storage size
                // of the aggregate.
                var mediaPoolInventoryRecord = new MediaPoolInventoryRecord
                {
                    InventoryID = netAppAggregate.InventoryID,
                    PoolName = netAppAggregate.Name,
                    TypeName = netAppAggregate.TypeName,
                    ProprietaryType = netAppAggregate.ProprietaryType,
                    CanonicalType = netAppAggregate.CanonicalType,
                    ByteCount = netAppAggregate.Space.BlockStorage.Used,
                    Capacity = netAppAggregate.Space.BlockStorage.Size,
                };

                mediaPoolInventoryRecords.Add(mediaPoolInventoryRecord);
            }

            return mediaPoolInventoryRecords;
        }

        /// <summary>
        /// Function to build the media volume inventory records.
        /// </summary>
        /// <returns></returns>
        public List<MediaVolumeInventoryRecord> GetMediaVolumes()
        {
            var netAppVolumes = _netAppApiClient.GetStorageVolumes();

            var mediaVolumeInventoryRecords = new List<MediaVolumeInventoryRecord>();

            foreach (var netAppVolume in netAppVolumes)
            {
                // Missing space data gives 0 for ByteCount, for Capacity and for both size inputs
                // to the status calculation.
                var mediaVolumeInventoryRecord = new MediaVolumeInventoryRecord
                {
                    InventoryID = netAppVolume.InventoryID,
                    CreationDate = netAppVolume.CreateTime.ToSelrifenDate(),
                    AllocationDate = null,                                               // Not available in API.
                    ByteCount = netAppVolume.Space?.Used ?? 0,
                    Capacity = netAppVolume.Space?.Size ?? 0,
                    LibraryName = "",
                    MediaServerName = ServerName,
                    PoolName = netAppVolume.Aggregates?.FirstOrDefault()?.Name ?? "Unknown",
                    SlotNumber = netAppVolume.SlotNumber,
                    TypeName = netAppVolume.Type,
                    Status = Volume.GetSelrifenVolumeStatus(netAppVolume.State, netAppVolume.Space?.Used ?? 0, netAppVolume.Space?.Size ?? 0),
                    VolumeName = $"{netAppVolume.Aggregates?.FirstOrDefault()?.Name}/{netAppVolume.Name}",
                    Tag = netAppVolume.Svm.Name,
                };

                mediaVolumeInventoryRecords.Add(mediaVolumeInventoryRecord);
            }

            return mediaVolumeInventoryRecords;
        }

        /// <summary>
        /// Function to build the media image inventory records.
        /// </summary>
        /// <returns></returns>
        public List<MediaImageInventoryRecord> GetMediaImages()
        {
            // Fetches the volume list again rather than reusing GetMediaVolumes, then makes one
            // snapshot call per volume using its Id.
            var netAppVolumes = _netAppApiClient.GetStorageVolumes();
            var mediaImageRecords = new List<MediaImageInventoryRecord>();

            foreach (var netAppVolume in netAppVolumes)
            {
                var netAppSnapshots = _netAppApiClient.GetStorageSnapshots(netAppVolume.Id);
                foreach (var netAppSnapshot in netAppSnapshots)
                {
                    // Group and pool both take the first aggregate name; both stay null when the
                    // volume has none, unlike the 'Unknown' used for volume records.
                    var mediaImageRecord = new MediaImageInventoryRecord
                    {
                        InventoryID = netAppSnapshot.InventoryID,
                        ByteCount = netAppSnapshot.Size,
                        ClientName = netAppSnapshot.Svm.Name,
                        FileCount = netAppSnapshot.FileCount,
                        MediaGroupName = netAppVolume.Aggregates?.FirstOrDefault()?.Name,
                        MediaServerName = ServerName,
                        PoolName = netAppVolume.Aggregates?.FirstOrDefault()?.Name,
                    };

                    mediaImageRecords.Add(mediaImageRecord);
                    // Each snapshot's vserver is added once to the client set that GetClients
                    // reads.
                    if (!_mediaImageClients.Contains(netAppSnapshot.Svm.Name))
                    {
                        _mediaImageClients.Add(netAppSnapshot.Svm.Name);
                    }
                }
            }

            return mediaImageRecords;
        }

        /// <summary>
        /// GetClients.
        /// </summary>
        /// <returns></returns>
        public List<Client> GetClients()
        {
            if (_mediaImageClients == null)
            {
                return null;
            }

            // Builds a new Client list from the set on each call; it is empty until GetMediaImages
            // has run.
            return _mediaImageClients.Select(it => new Client { ClientName = it }).ToList();
        }
    }
}
