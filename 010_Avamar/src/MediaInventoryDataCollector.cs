/*
 * Turns the data source's capacity rows and per-client byte rows into media inventory headers,
 * pool, volume and image records, and client entries. CollectMediaInventory must run first: it
 * fills _capacityInfo and _mediaInventoryClients, and the record getters enumerate those lists
 * without a null check. Each header getter returns one entry with InventoryID 1 stamped with the
 * current UTC time. Every record carries the same InventoryID 1, so it pairs with that header.
 */
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Avamar
{
    class MediaInventoryDataCollector
    {
        private MediaInventoryDataSource _dataSource { get; set; }
        private string _serverName { get; set; }

        /// <summary>
        /// Per-client byte totals; null until CollectMediaInventory runs, and GetClients returns
        /// null in that case.
        /// </summary>
        private List<AvamarMediaInventoryClient> _mediaInventoryClients { get; set; }        
        /// <summary>
        /// One entry per volume, in the order the data source returns them.
        /// </summary>
        private List<AvamarCapacityInfo> _capacityInfo { get; set; }

        public MediaInventoryDataCollector(MediaInventoryDataSource dataSource, string serverName)
        {
            _dataSource = dataSource;
            _serverName = serverName;
        }

        /// <summary>
        /// The date is read from the clock on each call, so the pool, image and volume headers can
        /// differ by the time between their calls.
        /// </summary>
        public List<MediaPoolInventory> GetMediaPoolInventory()
        {
            return new List<MediaPoolInventory>()
            {
                new MediaPoolInventory()
                {
                    InventoryID = 1,
                    ServerName = _serverName,
                    InventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.Now.ToUniversalTime())
                }
            };
        }

        /// <summary>
        /// Folds volumes into one record per pool by summing used and capacity bytes, keeping
        /// first-seen pool order. Example: NODE_0 rows DISK0 (10 used, 100 capacity) and DISK1 (5
        /// used, 100 capacity) give one record with ByteCount 15 and Capacity 200.
        /// </summary>
        public List<MediaPoolInventoryRecord> GetMediaPoolInventoryRecords()
        {
            List<MediaPoolInventoryRecord> mediaPoolInventoryRecordList = new List<MediaPoolInventoryRecord>();

            foreach (var volumeInfo in _capacityInfo)
            {
                var matched = mediaPoolInventoryRecordList.FirstOrDefault(it => it.PoolName == volumeInfo.PoolName);

                if (matched == null)
                {
                    // The prefix check is case-sensitive and decides all three type fields: NODE_
                    // pools get canonical type "Disk", and every other pool gets "Data Domain".
                    bool isAvamarNode = volumeInfo.PoolName.StartsWith("NODE_");

                    mediaPoolInventoryRecordList.Add(new MediaPoolInventoryRecord()
                    {
                        ByteCount = volumeInfo.UsedBytes,
                        Capacity = volumeInfo.CapacityBytes,
                        InventoryID = 1,
                        PoolName = volumeInfo.PoolName,
                        TypeName = isAvamarNode ? "Avamar Node" : "Data Domain",
                        ProprietaryType = isAvamarNode ? "Avamar Node" : "Data Domain",
                        CanonicalType = isAvamarNode ? "Disk" : "Data Domain"
                    });
                }
                else
                {
                    matched.ByteCount += volumeInfo.UsedBytes;
                    matched.Capacity += volumeInfo.CapacityBytes;
                }
            }

            return mediaPoolInventoryRecordList;
        }

        public List<MediaImageInventory> GetMediaImageInventory()
        {
            return new List<MediaImageInventory>()
            {
                new MediaImageInventory()
                {
                    InventoryID = 1,
                    ServerName = _serverName,
                    InventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.Now.ToUniversalTime())
                }
            };
        }

        public List<MediaVolumeInventory> GetMediaVolumeInventory()
        {
            return new List<MediaVolumeInventory>()
            {
                new MediaVolumeInventory()
                    {
                        InventoryID = 1,
                        ServerName = _serverName,
                        InventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.Now.ToUniversalTime())
                    }
            };
        }

        public List<MediaVolumeInventoryRecord> GetMediaVolumeInventoryRecords()
        {
            List<MediaVolumeInventoryRecord> mviRecords = new List<MediaVolumeInventoryRecord>();

            foreach (var volumeInfo in _capacityInfo)
            {
                // Unlike pool records, every volume becomes its own record. Node disks reuse names
                // such as DISK0 on each node, so those names get the pool appended (DISK0 on
                // NODE_1 becomes DISK0_NODE_1); other volume names are kept as read.
                mviRecords.Add(new MediaVolumeInventoryRecord()                                                
                    {
                        ByteCount = volumeInfo.UsedBytes,
                        Capacity = volumeInfo.CapacityBytes,
                        CreationDate = null,
                        InventoryID = 1,
                        MediaServerName = _serverName,
                        LibraryName = "",
                        PoolName = volumeInfo.PoolName, 
                        Status = GetMediaVolumeStatus(volumeInfo.UsedBytes, volumeInfo.CapacityBytes),
                        VolumeName = volumeInfo.VolumeName.StartsWith("DISK", StringComparison.InvariantCultureIgnoreCase) ? volumeInfo.VolumeName + "_" + volumeInfo.PoolName : volumeInfo.VolumeName
                    });
            }

            return mviRecords;
        }

        public List<MediaImageInventoryRecord> GetMediaImageInventoryRecords()
        {            
            var result = new List<MediaImageInventoryRecord>();
            // The client query reports node storage under the destination "Avamar" rather than a
            // NODE_ pool name, so those clients are given the first node pool in capacity order;
            // with no node pool this is null, and so is their PoolName.
            var nodeVolume = _capacityInfo.FirstOrDefault(ci => ci.PoolName.StartsWith("NODE", StringComparison.InvariantCultureIgnoreCase))?.PoolName;

            foreach (var client in _mediaInventoryClients)
            {
                // ByteCount is bytes sent by backups and ByteCountPrecompression is bytes scanned
                // by unexpired backups; other destinations are host names, the same values the
                // capacity query uses as pool names.
                result.Add(new MediaImageInventoryRecord()
                {
                    ByteCount = client.ByteCount,
                    ByteCountPrecompression = client.BytesRetained,
                    ClientName = client.ClientName,
                    InventoryID = 1,
                    MediaServerName = _serverName,
                    PoolName = client.MediaPoolName == "Avamar" ? nodeVolume : client.MediaPoolName,
                    MediaGroupName = "n/a"
                });
            }

            return result;
        }

        public List<Selrifen.ManagedAPI.Client> GetClients()
        {
            if (_mediaInventoryClients == null)
                return null;

            return _mediaInventoryClients.Select(it => new Selrifen.ManagedAPI.Client()
            {
                ClientName = it.ClientName,
                ClientOs = it.ClientOs,
                ClientVersion = it.ClientVersion,
                ProprietaryClientType = it.ClientType,
                CanonicalClientType = ClientTypeMap.GetClientCanonicalType(it.ClientType)
            }).ToList();
        }

        /// <summary>
        /// Capacity is fetched before clients, and client bytes count only backups expiring now or
        /// later. Success depends only on capacity: an empty client list still returns true, while
        /// no capacity rows returns false.
        /// </summary>
        public bool CollectMediaInventory()
        {
            Logger.LogInfo("Collecting capacity info...");
            _capacityInfo = _dataSource.GetCapacityInfo();

            Logger.LogInfo("Collecting media inventory clients ...");
            _mediaInventoryClients = _dataSource.GetMediaInventoryClients(DateTime.UtcNow);

            return _capacityInfo != null && _capacityInfo.Any();
        }

        /// <summary>
        /// Checks zero first: 0 of 100 bytes gives 3, 100 of 100 gives 1, and anything else,
        /// including 50 of 100 or usage above capacity, gives 4. A volume with 0 capacity and 0
        /// used counts as empty.
        /// </summary>
        private static long GetMediaVolumeStatus(long byteCount, long capacity)
        {
            if (byteCount == 0)
            {
                return 3; // 3 = empty
            }
            else if (byteCount == capacity)
            {
                return 1; // 1 = full
            }

            return 4; // 4 = in use
        }

    }

    public class AvamarMediaInventoryClient
    {
        public string ClientName { get; set; }
        public string MediaPoolName { get; set; }
        public long BytesRetained { get; set; }
        public long ByteCount { get; set; }
        public string ClientOs { get; set; }
        public string ClientVersion { get; set; }
        public string ClientType { get; set; }
    }

    /// <summary>
    /// Holds byte values already scaled from the capacity query's megabyte columns.
    /// </summary>
    public class AvamarCapacityInfo
    {
        public string PoolName { get; set; } // ddr_hostname or NODE_0, NODE_1, ...
        public string VolumeName { get; set; } // ddr_hostname or DISK0, DISK1, ..
        public long UsedBytes { get; set; }
        public long CapacityBytes { get; set; }
    }
}
