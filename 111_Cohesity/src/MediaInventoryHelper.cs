/*
 * Turns cluster data into media inventory records: one pool record and one volume record from the
 * cluster-wide usage statistics, and one image record per view box. GetMediaVolumeStatus derives
 * the volume status from the partition's removal state and from how much of the capacity is used.
 * Every record carries InventoryID 1.
 */
using System;
using System.Collections.Generic;
using Selrifen.ManagedAPI;

namespace Cohesity
{
    class MediaInventoryHelper
    {
        /// <summary>
        /// Removal-state strings that GetMediaVolumeStatus compares case-insensitively; only
        /// DontRemove is checked there.
        /// </summary>
        public static class RemovalState
        {
            public const string DontRemove = "kDontRemove";
            public const string MarkedForRemoval = "kMarkedForRemoval";
            public const string OkToRemove = "kOkToRemove";
        }

        /// <summary>
        /// Usage and capacity are the cluster's physical figures, and the cluster name is used as
        /// the pool name. A null Stats or UsagePerfStats throws NullReferenceException.
        /// </summary>
        public static List<MediaPoolInventoryRecord> GetMediaPoolInventoryRecords(ClusterInfo clusterInfo)
        {
            return new List<MediaPoolInventoryRecord> {
                new MediaPoolInventoryRecord
                {
                    ByteCount = clusterInfo.Stats.UsagePerfStats.TotalPhysicalUsageBytes,
                    Capacity = clusterInfo.Stats.UsagePerfStats.PhysicalCapacityBytes,
                    InventoryID = 1,
                    PoolName = clusterInfo.Name,
                    TypeName = "Storage Domain",
                    ProprietaryType = "Storage Domain",
                    CanonicalType = "Data Domain"
                } };
        }

        /// <summary>
        /// The volume shares the cluster's byte count and capacity and is named after the
        /// partition. CreationDate is left at its default and LibraryName is empty.
        /// </summary>
        public static List<MediaVolumeInventoryRecord> GetMediaVolumeInventoryRecords(ClusterInfo clusterInfo
            , ClusterPartition clusterPartition, string serverName)
        {
            return new List<MediaVolumeInventoryRecord>
            {
               new MediaVolumeInventoryRecord
               {
                    ByteCount = clusterInfo.Stats.UsagePerfStats.TotalPhysicalUsageBytes,
                    Capacity = clusterInfo.Stats.UsagePerfStats.PhysicalCapacityBytes,
                    CreationDate = default,
                    InventoryID = 1,
                    MediaServerName = serverName,
                    LibraryName = "",
                    PoolName = clusterInfo.Name,                    
                    Status = GetMediaVolumeStatus(clusterPartition.RemovalState
                    , clusterInfo.Stats.UsagePerfStats.TotalPhysicalUsageBytes
                        , clusterInfo.Stats.UsagePerfStats.PhysicalCapacityBytes),
                    VolumeName = clusterPartition.Name,
               }
            };
        }

        /// <summary>
        /// Each view box becomes one image record whose byte count is that view box's physical
        /// usage, and all records share the given server and pool names. An empty list gives an
        /// empty result.
        /// </summary>
        public static List<MediaImageInventoryRecord> GetMediaImageInventoryRecords(List<ViewBox> viewBoxes, string serverName, string poolName)
        {
            var mediaImageInventoryRecordList = new List<MediaImageInventoryRecord>();

            foreach(var viewBox in viewBoxes)
            {
                mediaImageInventoryRecordList.Add(new MediaImageInventoryRecord
                {
                    ByteCount = viewBox.Stats.UsagePerfStats.TotalPhysicalUsageBytes,
                    ClientName = viewBox.Name,
                    InventoryID = 1,
                    MediaServerName = serverName,
                    PoolName = poolName,
                    MediaGroupName = "n/a"                    
                });
            }

            return mediaImageInventoryRecordList;
        }

         /// <summary>
         /// Returns 3, 1 or 4 for a DontRemove state depending on usage, and 2 for any other state.
         /// Example: kDontRemove with 500 of 1000 bytes used gives 4, and with 1000 of 1000 gives
         /// 1; kOkToRemove gives 2 whatever the usage. A null removalState throws
         /// NullReferenceException from Equals.
         /// </summary>
         private static long GetMediaVolumeStatus(string removalState, long byteCount, long capacity)
        {
            if (removalState.Equals(RemovalState.DontRemove, StringComparison.InvariantCultureIgnoreCase))
            {
                if(byteCount == 0)
                {
                    return 3;
                }else if(byteCount == capacity)
                {
                    return 1;
                }else
                {
                    return 4;
                }
            }

            return 2;
        }
    }
}
