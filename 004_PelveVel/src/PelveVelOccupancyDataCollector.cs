/*
 * Builds inventory snapshots of media pools, volumes, devices and images from a repository file
 * and bulk-inserts them through the plugin's repository. CollectMediaInvetory is the entry point:
 * it can first write one header row per inventory table, then builds and inserts pools, volumes
 * and devices as whole lists, and finally streams images in fixed-size chunks. Each collector
 * wraps a source record in a PelveVel data object, calls Populate and Dump, and copies fields onto
 * an inventory record; volumes, devices and images also get the plugin's server name. Volume names
 * are made unique within one call before insertion.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using Selrifen.ManagedAPI;
using Dol = DbLinq.Sqlite.SQLiteDataContext;

namespace PelveVel
{
    class PelveVelOccupancyDataCollector : SelrifenPlugin
    {

        PelveVelPlugin plugin;

        /// <summary>
        /// Number of image records read, mapped and inserted per chunk, which bounds how many image
        /// records are held in memory at once.
        /// </summary>
        const int OccupancyImagesBufferSize = 1000000;

        public PelveVelOccupancyDataCollector(PelveVelPlugin plugin)
        {
            this.plugin = plugin;
        }

        /// <summary>
        /// When insertMediaSettings is true, the header rows are inserted before any inventory
        /// record. Pools, volumes and devices are each built fully in memory and inserted in one
        /// call, while images go through the chunked path at the end.
        /// </summary>
        public void CollectMediaInvetory(string file, bool insertMediaSettings)
        {
            CvRepository cvRepository = new CvRepository(file);

            if (insertMediaSettings)
            {
                InsertMediaSetting();
            }

            plugin.Repository.MediaPoolInventoryRecord.BulkInsert(CollectOccupancyMediaPools(cvRepository));
            plugin.Repository.MediaVolumeInventoryRecord.BulkInsert(CollectOccupancyVolumes(cvRepository));
            plugin.Repository.MediaDeviceInventoryRecord.BulkInsert(CollectOccupancyDevices(cvRepository));

            CollectOccupancyImagesData(cvRepository);
        }

        private List<MediaPoolInventoryRecord> CollectOccupancyMediaPools(CvRepository CvRep)
        {
            foreach (CvVersionData cvVersionData in CvRep.CvVersionData)
                Logger.LogDomInfo("PelveVel: Server version is {0}", cvVersionData.SwVersion);

            Logger.LogDomInfo("PelveVel: Collecting media pool inventory data ...");

            List<MediaPoolInventoryRecord> MediaPoolInventoryRecordList = new List<MediaPoolInventoryRecord>();

            foreach (CvMediaPoolData mediaPoolData in CvRep.CvMediaPoolData)
            {
                var pelveVelMediaPoolData = new PelveVelMediaPoolData();

                pelveVelMediaPoolData.Populate(mediaPoolData);
                pelveVelMediaPoolData.Dump();

                MediaPoolInventoryRecordList.Add(
                    new MediaPoolInventoryRecord()
                    {
                        ByteCount = pelveVelMediaPoolData.ByteCount,
                        Capacity = pelveVelMediaPoolData.Capacity,
                        InventoryID = pelveVelMediaPoolData.InventoryId,
                        PoolName = pelveVelMediaPoolData.PoolName,
                        TypeName = pelveVelMediaPoolData.TypeName,
                        ProprietaryType = Utility.GetProprietaryType(pelveVelMediaPoolData.TypeName),
                        CanonicalType = Utility.GetCanonicalType(Utility.GetProprietaryType(pelveVelMediaPoolData.MediaType))
                    });
            }

            return MediaPoolInventoryRecordList;
        }

        private List<MediaVolumeInventoryRecord> CollectOccupancyVolumes(CvRepository CvRep)
        {
            Logger.LogDomInfo("PelveVel: Collecting occupancy volume data ...");

            List<MediaVolumeInventoryRecord> MediaVolumeInventoryRecordList = new List<MediaVolumeInventoryRecord>();

            // Keys are the volume names already given out in this call; each value is the counter
            // reached when that name was assigned.
            IDictionary<string, int> Volumes = new Dictionary<string, int>();

            foreach (CvVolumeData volumeData in CvRep.CvVolumeData)
            {
                var pelveVelVolumeData = new PelveVelVolumeData();
                pelveVelVolumeData.Populate(volumeData);
                pelveVelVolumeData.MediaServerName = plugin.Server;
                pelveVelVolumeData.Dump();

                string oldVolumeName = pelveVelVolumeData.VolumeName;
                string newVolumeName = pelveVelVolumeData.VolumeName;  // Because of some Pelvevel bug, somehow some volumes can have an identical name, so need to take account for that
                // Appends " (n)" to the original name and raises n until the result is free. For
                // three volumes named A, the first keeps A and the second becomes A (1). The third
                // tries A (1), finds it taken, and becomes A (2).
                int indexOrdinalNumber = 1;
                while (Volumes.ContainsKey(newVolumeName))
                {
                    newVolumeName = oldVolumeName + " (" + indexOrdinalNumber.ToString() + ")";
                    indexOrdinalNumber++;
                }
                // Add cannot throw on a duplicate key here, because the loop above has already
                // made the name a new key.
                Volumes.Add(newVolumeName, indexOrdinalNumber);

                MediaVolumeInventoryRecordList.Add(
                    new MediaVolumeInventoryRecord()
                    {
                        ByteCount = pelveVelVolumeData.ByteCount,
                        Capacity = pelveVelVolumeData.Capacity,
                        CreationDate = pelveVelVolumeData.CreationDate,
                        InventoryID = pelveVelVolumeData.InventoryId,
                        LibraryName = pelveVelVolumeData.LibraryName,
                        MediaServerName = pelveVelVolumeData.MediaServerName,
                        PoolName = pelveVelVolumeData.PoolName,
                        Status = pelveVelVolumeData.Status,
                        VolumeName = newVolumeName
                    });
            }
            Logger.LogDomInfo("PelveVel: Collected occupancy volume data for {0} volumes", MediaVolumeInventoryRecordList.Count());

            return MediaVolumeInventoryRecordList;
        }

        private List<MediaDeviceInventoryRecord> CollectOccupancyDevices(CvRepository CvRep)
        {
            Logger.LogDomInfo("PelveVel: Collecting occupancy device data ...");

            List<MediaDeviceInventoryRecord> MediaDeviceInventoryRecordList = new List<MediaDeviceInventoryRecord>();

            foreach (CvDeviceData deviceData in CvRep.CvDeviceData)
            {
                var pelveVelDeviceData = new PelveVelDeviceData();

                pelveVelDeviceData.Populate(deviceData);
                pelveVelDeviceData.MediaServerName = plugin.Server;
                pelveVelDeviceData.Dump();
                Logger.LogInfo("PelveVel: Collected device " + pelveVelDeviceData.DeviceName);

                MediaDeviceInventoryRecordList.Add(
                    new MediaDeviceInventoryRecord()
                    {
                        DeviceName = pelveVelDeviceData.DeviceName,
                        InventoryID = pelveVelDeviceData.InventoryId,
                        LibraryName = pelveVelDeviceData.LibraryName,
                        MediaServerName = pelveVelDeviceData.MediaServerName,
                        Status = pelveVelDeviceData.Status,
                        TypeName = pelveVelDeviceData.TypeName
                    });
            }

            return MediaDeviceInventoryRecordList;
        }

        /// <summary>
        /// Writes one header row into each of the device, pool, volume and image inventory tables.
        /// Every row has InventoryID 1, the plugin's server name and the current UTC time converted
        /// by SelrifenUtils. Each row reads DateTime.Now separately, so the four dates can differ
        /// slightly.
        /// </summary>
        void InsertMediaSetting()
        {
            plugin.Repository.MediaDeviceInventory.BulkInsert(new[]
               {
                  new MediaDeviceInventory()
                  {
                      InventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.Now.ToUniversalTime()),
                      InventoryID = 1,
                      ServerName = plugin.Server
                  },
            });

            plugin.Repository.MediaPoolInventory.BulkInsert(new[]
               {
                  new MediaPoolInventory()
                  {
                      InventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.Now.ToUniversalTime()),
                      InventoryID = 1,
                      ServerName = plugin.Server
                  },
            });

            plugin.Repository.MediaVolumeInventory.BulkInsert(new[]
               {
                  new MediaVolumeInventory()
                  {
                      InventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.Now.ToUniversalTime()),
                      InventoryID = 1,
                      ServerName = plugin.Server
                  }
            });

            plugin.Repository.MediaImageInventory.BulkInsert(new[]
               {
                  new MediaImageInventory()
                  {
                      InventoryDate = SelrifenUtils.ToSelrifenDate(DateTime.Now.ToUniversalTime()),
                      InventoryID = 1,
                      ServerName = plugin.Server
                  }
            });

        }

        /// <summary>
        /// Maps one chunk of source images to inventory records without touching the database; the
        /// caller inserts the result.
        /// </summary>
        private List<MediaImageInventoryRecord> CollectOccupancyImagesChunk(List<CvImageData> cvImageDataList)
        {
            int mediaImageCountTotal = cvImageDataList.Count();
            Logger.LogDomInfo($"PelveVel: Collecting occupancy images data chunk in the amount of: {mediaImageCountTotal} ...");

            List<MediaImageInventoryRecord> mediaImageInventoryRecordList = new List<MediaImageInventoryRecord>();

            foreach (CvImageData cvImageData in cvImageDataList)
            {
                mediaImageInventoryRecordList.Add(MapMediaImageInventoryRecord(cvImageData));
            }

            return mediaImageInventoryRecordList;
        }

        /// <summary>
        /// Pages through the image data with Skip and Take and inserts each chunk before it fetches
        /// the next. With 2,500,000 images the pages hold 1,000,000, 1,000,000 and 500,000 records;
        /// then Skip(3,000,000) returns nothing and the loop stops. With no images the first page
        /// is empty and nothing is inserted.
        /// </summary>
        private void CollectOccupancyImagesData(CvRepository repository)
        {
            Logger.LogDomInfo("PelveVel: Collecting occupancy image data ...");
            // The count is only logged; the paging below does not depend on it.
            Logger.LogDomInfo($"PelveVel: Occupancy Images Count: {repository.CvImageData.Count()}");

            var datata = new List<CvImageData>();

            datata = repository.CvImageData.Take(OccupancyImagesBufferSize).ToList();

            // Offset of the next page, which grows by one buffer after each fetch.
            var skiper = OccupancyImagesBufferSize;

            while (datata != null && datata.Any())
            {
                plugin.Repository.MediaImageInventoryRecord.BulkInsert(CollectOccupancyImagesChunk(datata));
                // Drops the reference to the inserted chunk and forces a collection, so its
                // records can be reclaimed before the next page is loaded.
                datata = new List<CvImageData>();
                GC.Collect();
                GC.WaitForPendingFinalizers();
                datata = repository.CvImageData.Skip(skiper).Take(OccupancyImagesBufferSize).ToList();
                skiper += OccupancyImagesBufferSize;
            }

            Logger.LogDomInfo("PelveVel: Occupancy image data collection is complete.");
        }

        /// <summary>
        /// Called once per image: it wraps the source record, stamps the plugin's server name and
        /// copies the fields into a new inventory record.
        /// </summary>
        private MediaImageInventoryRecord MapMediaImageInventoryRecord(CvImageData cvImageData)
        {
            var pelveVelImageData = new PelveVelImageData();
            pelveVelImageData.Populate(cvImageData);
            pelveVelImageData.MediaServerName = plugin.Server;
            pelveVelImageData.Dump();

            return new MediaImageInventoryRecord()
            {
                ByteCount = pelveVelImageData.ByteCount,
                ClientName = pelveVelImageData.ClientName,
                Expiration = pelveVelImageData.Expiration,
                FileCount = pelveVelImageData.FileCount,
                InventoryID = pelveVelImageData.InventoryId,
                MediaGroupName = pelveVelImageData.MediaGroupName,
                MediaServerName = pelveVelImageData.MediaServerName
            };
        }
    }
}
