/*
 * Fills a volume record from CvVolumeData. It converts the creation time through
 * PelveVelPlugin.ConvertEpochTime into a date value, and scales the megabyte totals to bytes. From
 * free space it derives the used byte count and a status code. Dump writes everything to the debug
 * log.
 */
using Selrifen.ManagedAPI;

namespace PelveVel
{
    internal class PelveVelVolumeData
    {
        public string VolumeName { get; set; }

        public long InventoryId { get; set; }

        public long CreationDate { get; set; }

        public string LibraryName { get; set; }

        public string PoolName { get; set; }

        public string MediaServerName { get; set; }

        public long? Capacity { get; set; }

        public long? ByteCount { get; set; }

        public long? Status { get; set; }


        public void Dump()
        {
            // Checking the level first skips all four log calls when debug output is off.
            if (Logger.isEnabled(Logger.Debug))
            {
                Logger.LogDebug("PelveVel volume {0}, inventory Id {1}, Creation Date {2}", this.VolumeName, this.InventoryId, this.CreationDate);
                Logger.LogDebug("Libary {0}, Pool {1}, Media Server {2}", this.LibraryName, this.PoolName, this.MediaServerName);
                Logger.LogDebug("Capacity {0}, ByteCount {1}, Status {2}", this.Capacity, this.ByteCount, this.Status);
                Logger.LogDebug("-------------------------------------------------------------------------------------------------");
            }
        }

        public void Populate(CvVolumeData data)
        {
            VolumeName = data.VolumeName;
            // InventoryId is fixed at 1 for every volume rather than read from the data.
            InventoryId = 1;
            // CreationTime is in seconds; multiplying by 1000L (a long: the int product overflows for any date
            // after January 1970) turns it into the milliseconds passed to ConvertEpochTime.
            CreationDate = PelveVelPlugin.ConvertEpochTime(data.CreationTime * 1000L).ToSelrifenDate();
            LibraryName = data.LibraryName;
            PoolName = data.MasterPoolName;
            // Megabytes to bytes: 2 MB free becomes 2097152.
            var freeSpace = data.TotalFreeSpaceMb * 1024 * 1024;
            Capacity = data.TotalSpaceMb * 1024 * 1024;
            // Used bytes are total minus free. For example, 10 MB total and 4 MB free give
            // 10485760 − 4194304 = 6291456.
            ByteCount = Capacity - freeSpace;
            // Status is 1 when no free space remains and 4 otherwise. MediaServerName is not set
            // by this method.
            if (freeSpace == 0)
            {
                Status = 1;
            }
            else
            {
                Status = 4;
            }
        }
    }
}
