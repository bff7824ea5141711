/*
 * Replays captured pool inventory from files on disk instead of querying a live server, filling
 * the caller's pool, volume and image collections. Each pass reads a pool file and a detail file
 * from the same folder. The pool file's first line is a JSON object whose "pools" array yields one
 * record per pool. The detail file is then read one line per pool, in the order the pools
 * dictionary is enumerated. Passes continue through numbered file pairs until either file of a
 * pair is missing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using Selrifen.ManagedAPI;
using DbLinq.Data.Linq;
using DbLinq.Sqlite;

namespace SpectrumProtectPlus
{
    internal partial class OccupancyDataCollector
    {
        public void PlaybackCapture(string serverName, string path, ref Dictionary<string, MediaPoolInventoryRecord> mediaPools,
            ref List<MediaVolumeInventoryRecord> volumes, ref List<MediaImageInventoryRecord> imageRecords)
        {
            string poolPath = Path.Combine(path, poolFileName);
            string detailPath = Path.Combine(path, detailFileName);

            // Suffix number for the next file pair. The first pass uses the unnumbered names.
            int runCount = 1;

            while (File.Exists(poolPath) && File.Exists(detailPath))
            {
                // Pool records for this pass only, keyed by the pool's "id". A repeated id
                // overwrites the earlier entry.
                Dictionary<string, MediaPoolInventoryRecord> poolStats = new Dictionary<string, MediaPoolInventoryRecord>();

                using (StreamReader inFile = new StreamReader(poolPath))
                {
                    // Only the first line of the pool file is parsed.
                    string poolRecord = inFile.ReadLine();
                    dynamic poolObject = _serializer.DeserializeObject(poolRecord);

                    foreach (dynamic poolStat in (IEnumerable)poolObject["pools"])
                    {
                        poolStats[poolStat["id"]] = new MediaPoolInventoryRecord
                        {
                            ByteCount = Convert.ToInt64(poolStat["size_used"]),
                            Capacity = Convert.ToInt64(poolStat["size_total"]),
                            InventoryID = 1,
                            PoolName = poolStat["name"],
                            TypeName = poolStat["pool_type"]
                        };
                    }
                }

                using (StreamReader inFile = new StreamReader(detailPath))
                {
                    // Each pool consumes exactly one detail line, so the line order in the detail
                    // file must match the dictionary's enumeration order.
                    foreach (KeyValuePair<string, MediaPoolInventoryRecord> pool in poolStats)
                    {
                        string detailRecord = inFile.ReadLine();
                        dynamic detailObject = _serializer.DeserializeObject(detailRecord);
                        MediaPoolInventoryRecord record = pool.Value;
                        // The server name is prefixed here, so the volume and image records built
                        // below, and the key in mediaPools, all carry the prefixed name.
                        record.PoolName = serverName + " " + record.PoolName;

                        // Example with both flags on: size_before_deduplication 1000,
                        // size_before_compression 400 and size_used 250 give BackedUp 1000,
                        // Postdedup 400, and Compressed and Protected 250. When neither flag is
                        // set, none of these byte fields are assigned.
                        if (detailObject["deduplication"] && detailObject["compression"])
                        {
                            record.BytesBackedUp = Convert.ToInt64(detailObject["size_before_deduplication"]);
                            record.BytesPostdedup = Convert.ToInt64(detailObject["size_before_compression"]);
                            record.BytesCompressed = Convert.ToInt64(detailObject["size_used"]);
                            record.BytesProtected = record.BytesCompressed;
                        }
                        else if (detailObject["deduplication"])
                        {
                            record.BytesBackedUp = Convert.ToInt64(detailObject["size_before_deduplication"]);
                            record.BytesPostdedup = Convert.ToInt64(detailObject["size_used"]);
                            record.BytesCompressed = record.BytesPostdedup;
                            record.BytesProtected = record.BytesPostdedup;
                        }
                        else if (detailObject["compression"])
                        {
                            record.BytesBackedUp = Convert.ToInt64(detailObject["size_before_compression"]);
                            record.BytesCompressed = Convert.ToInt64(detailObject["size_used"]);
                            record.BytesProtected = record.BytesCompressed;
                        }

                        foreach (dynamic disk in (IEnumerable)detailObject["disks"])
                        {
                            // The disk key is compared case-insensitively with the pool's
                            // pool_type. Each matching entry adds one volume and one image record.
                            if (String.Compare(disk.Key, record.TypeName, true) == 0)
                            {
                                record.ProprietaryType = "Disk";
                                record.CanonicalType = "Disk";

                                MediaVolumeInventoryRecord volume = new MediaVolumeInventoryRecord
                                {
                                    ByteCount = record.ByteCount,
                                    Capacity = record.Capacity,
                                    CreationDate = Convert.ToInt64(detailObject["time_created"]),
                                    InventoryID = 1,
                                    MediaServerName = serverName,
                                    PoolName = record.PoolName,
                                    Status = (String.Compare(detailObject["status"], "ONLINE", true) == 0) ? 4 : 0,
                                    VolumeName = disk.Value[0]
                                };

                                volumes.Add(volume);
                                imageRecords.Add(new MediaImageInventoryRecord
                                {
                                    ByteCount = record.ByteCount,
                                    ByteCountPrecompression = record.BytesBackedUp,
                                    ByteCountDedup = record.BytesPostdedup,
                                    ClientName = _serverName,
                                    InventoryID = 1,
                                    MediaGroupName = serverName,
                                    MediaServerName = serverName,
                                    PoolName = record.PoolName
                                });
                            }
                        }

                        // The key is the server-prefixed name, so a pool with the same name in a
                        // later pass replaces the earlier record.
                        mediaPools[record.PoolName] = record;
                    }
                }

                // Inserts the run number before ".txt". For example, "x.txt" becomes "x1.txt" on
                // the first pass and "x2.txt" on the next.
                poolPath = Path.Combine(path, poolFileName.Replace(".txt", String.Format("{0}.txt", runCount)));
                detailPath = Path.Combine(path, detailFileName.Replace(".txt", String.Format("{0}.txt", runCount)));
                ++runCount;
            }
        }
    }
}
