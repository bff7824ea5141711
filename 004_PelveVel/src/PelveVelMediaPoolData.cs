/*
 * Holds one media pool's name, type, library id, sizes and media type, copied field by field from
 * a CvMediaPoolData by Populate and written as a single debug line by Dump. Nothing here
 * transforms the values.
 */
using Selrifen.ManagedAPI;

namespace PelveVel
{
    internal class PelveVelMediaPoolData
    {
        public string PoolName { get; set; }

        public string TypeName { get; set; }

        public long InventoryId { get; set; }

        public long? Capacity { get; set; }

        public long? ByteCount { get; set; }

        public string MediaType { get; set; }

        public void Dump()
        {
            Logger.LogDebug("Media Pool {0}, Type {1}, InventoryId {2}, ByteCount {3}, Capacity {4}, MediaType {5}", PoolName, TypeName, InventoryId, ByteCount, Capacity, MediaType);
        }

        public void Populate(CvMediaPoolData data)
        {
            PoolName = data.MasterPoolName;
            TypeName = data.Type;
            // Capacity and ByteCount keep the megabyte values as given, whereas the volume record
            // scales its sizes to bytes.
            Capacity = data.CapacityMb;
            ByteCount = data.ByteCountMb;
            // InventoryId takes the pool's LibraryID.
            InventoryId = data.LibraryID;
            MediaType = data.MediaType;
        }
    }
}
