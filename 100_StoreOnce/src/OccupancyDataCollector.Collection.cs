/*
 * Gathers capacity and usage figures from a REST service by walking numbered service-set URIs, and
 * appends them as inventory records to the caller's collections. When _isGen4 is set, the work
 * goes to CollectOccupancyDataForGen4 instead. Otherwise four passes run in order: storage per
 * service set into volumes, then VTL libraries, NAS shares and stores into imageRecords. Each pass
 * requests indexes upward until GetResponse reports failure and deserializes the body with
 * _serializer. It then reads each property set's key/value pairs into nullable longs, so absent or
 * unparsable figures stay null. Only the storage pass catches exceptions.
 */
using System;
using System.Collections.Generic;
using Selrifen.ManagedAPI;

namespace StoreOnce
{
    partial class OccupancyDataCollector
    {
        /// <summary>
        /// Records are added with Add, so entries already in the passed lists are kept and new ones
        /// follow them.
        /// </summary>
        public void CollectOccupancyData (ref Dictionary<int, MediaPoolInventoryRecord> mediaPools, ref List<MediaVolumeInventoryRecord> volumes, ref List<MediaImageInventoryRecord> imageRecords)
        {
            if(_isGen4)
            {                
                // The return keeps the Gen4 collection and the REST walk below from both running.
                CollectOccupancyDataForGen4(ref mediaPools, ref volumes, ref imageRecords);
                return;
            }

            string sURI, sResponse;

            // Service sets are numbered from 1. Because of the post-increment inside
            // String.Format, the counter already points at the next set when the response is
            // checked.
            int cluster = 1;
            while (true)
            {
                sURI = String.Format("/d2dservices/cluster/servicesets/{0}/storage/", cluster++);

                // The first index whose request fails ends the storage pass, so a gap in the
                // numbering stops the scan there.
                if (!GetResponse(sURI, out sResponse))
                    break;

                dynamic json = _serializer.DeserializeObject(sResponse);

                try
                {
                    foreach (var set in json["servicesets"]["serviceset"]["properties"])
                    {
                        string pool = "";
                        long total = 0, free = 0, used = 0;
                        // These stay null unless the matching key is present and its value parses,
                        // so missing figures reach the record as null rather than 0.
                        long? capacity = null, freeBytes = null, userBytes = null, diskBytes = null;
                        foreach (var property in set)
                        {
                            // The single & evaluates both sides, so TryParse runs on every
                            // property whatever its key. total, free and used are only parse
                            // targets, and a nullable field is set just when the key matches and
                            // the text parses.
                            if (property.Key == "capacityBytes" & long.TryParse(property.Value, out total))
                                capacity = total;
                            else if (property.Key == "freeBytes" & long.TryParse(property.Value, out free))
                                freeBytes = free;
                            else if (property.Key == "userBytes" & long.TryParse(property.Value, out total))
                                userBytes = total;
                            else if (property.Key == "diskBytes" & long.TryParse(property.Value, out used))
                                diskBytes = used;
                            else if (property.Key == "name")
                                pool = property.Value;
                        }

                        // Lifted nullable arithmetic makes BytesCleanable null if any of the three
                        // figures is missing. For example, capacity 1000, diskBytes 600 and
                        // freeBytes 300 give 100.
                        volumes.Add(new MediaVolumeInventoryRecord()
                        {
                            ByteCount = diskBytes,
                            Capacity = capacity,
                            ByteCountPrecompression = userBytes,
                            BytesCleanable = 
                                capacity - diskBytes - freeBytes, 
                            CreationDate = null,
                            InventoryID = 1,
                            LibraryName = "", 
                            MediaServerName = _serverName,
                            Status = 4,
                            VolumeName = pool
                        });
                    }
                }
                catch (Exception ex)
                {
                    // A failure here drops only that service set's volume records; the loop goes
                    // on with the next index.
                    Logger.LogWarn(@"storage: " + ex.Message);
                }

            }

            int cat = 0;
            cluster = 1;
            while (true)
            {
                // cat restarts at 0 for every service set, because libraries are indexed from 0
                // while service sets start at 1.
                cat = 0;
                while (true)
                {
                    sURI = String.Format("/d2dservices/cluster/servicesets/{1}/services/vtl/libraries/{0}/", cat++, cluster);
                    if (!GetResponse(sURI, out sResponse))
                        break;

                    // This pass has no try/catch, so a bad body or missing key throws out of
                    // CollectOccupancyData, and the later passes are skipped.
                    dynamic json = _serializer.DeserializeObject(sResponse);
                    foreach (var set in json["libraries"]["library"]["properties"])
                    {
                        string client = "";
                        long total = 0, free = 0, fileCount = 0;
                        long? userBytes = null, diskBytes = null, numFiles = null;
                        foreach (var property in set)
                        {
                            if (property.Key == "diskBytes" & long.TryParse(property.Value, out free))
                                diskBytes = free;
                            else if (property.Key == "userBytes" & long.TryParse(property.Value, out total))
                                userBytes = total;
                            else if (property.Key == "numFiles" & long.TryParse(property.Value, out fileCount))
                                numFiles = fileCount;
                            else if (property.Key == "name")
                                client = property.Value;
                        }

                        // ByteCount and ByteCountDedup both take diskBytes, and the library name
                        // fills both ClientName and MediaGroupName.
                        imageRecords.Add(new MediaImageInventoryRecord()
                        {
                            ByteCount = diskBytes,
                            ByteCountPrecompression = userBytes,
                            ByteCountDedup = diskBytes,
                            FileCount = numFiles,
                            ClientName = client,
                            InventoryID = 1,
                            MediaGroupName = client,
                            MediaServerName = _serverName
                        });
                    }

                }

                // cat is post-incremented, so it equals 1 only when index 0 itself failed, and
                // that ends the pass. For example, set 1 returns libraries 0 and 1 and fails at 2
                // (cat 3), so cluster becomes 2. Set 2 then fails at 0 (cat 1), so the pass stops,
                // even if later sets have libraries.
                if (cat == 1)
                    break;
                cluster++;
            }

            // NAS shares are walked with the same nested indexing and stop rule as libraries,
            // again without exception handling.
            cluster = 1;
            while (true)
            {
                cat = 0;
                while (true)
                {
                    sURI = String.Format("/d2dservices/cluster/servicesets/{1}/services/nas/shares/{0}/", cat++, cluster);
                    if (!GetResponse(sURI, out sResponse))
                        break;

                    dynamic json = _serializer.DeserializeObject(sResponse);
                    foreach (var set in json["shares"]["share"]["properties"])
                    {
                        string client = "";
                        long total = 0, free = 0, fileCount = 0;
                        long? userBytes = null, diskBytes = null, numFiles = null;
                        foreach (var property in set)
                        {
                            if (property.Key == "diskBytes" & long.TryParse(property.Value, out free))
                                diskBytes = free;
                            else if (property.Key == "userBytes" & long.TryParse(property.Value, out total))
                                userBytes = total;
                            else if (property.Key == "numFiles" & long.TryParse(property.Value, out fileCount))
                                numFiles = fileCount;
                            else if (property.Key == "name")
                                client = property.Value;
                        }

                        imageRecords.Add(new MediaImageInventoryRecord()
                        {
                            ByteCount = diskBytes,
                            ByteCountPrecompression = userBytes,
                            ByteCountDedup = diskBytes,
                            FileCount = numFiles,
                            ClientName = client,
                            InventoryID = 1,
                            MediaGroupName = client,
                            MediaServerName = _serverName
                        });
                    }

                }

                // As with libraries, a service set whose share 0 cannot be fetched ends the share
                // pass.
                if (cat == 1)
                    break;
                cluster++;
            }

            // call stores
            cluster = 1;
            // Stores follow the same cluster/index walk. Their item count comes from numItems
            // rather than numFiles.
            while (true)
            {
                cat = 0;
                while (true)
                {
                    sURI = String.Format("/d2dservices/cluster/servicesets/{1}/services/cat/stores/{0}/", cat++, cluster);
                    if (!GetResponse(sURI, out sResponse))
                        break;


                    dynamic json = _serializer.DeserializeObject(sResponse);
                    foreach (var set in json["stores"]["store"]["properties"])
                    {
                        string client = "";
                        long total = 0, free = 0, fileCount = 0;
                        long? userBytes = null, diskBytes = null, numItems = null;
                        foreach (var property in set)
                        {
                            if (property.Key == "diskBytes" & long.TryParse(property.Value, out free))
                                diskBytes = free;
                            else if (property.Key == "userBytes" & long.TryParse(property.Value, out total))
                                userBytes = total;
                            else if (property.Key == "numItems" & long.TryParse(property.Value, out fileCount))
                                numItems = fileCount;                            
                            else if (property.Key == "name")
                                client = property.Value;
                        }

                        // FileCount is taken from numItems here. ClientName gets the service-set
                        // index appended, so a store named s1 in set 2 becomes s1(2), while
                        // MediaGroupName keeps the bare name.
                        imageRecords.Add(new MediaImageInventoryRecord()
                        {
                            ByteCount = diskBytes,
                            ByteCountPrecompression = userBytes,
                            ByteCountDedup = diskBytes,
                            FileCount = numItems,
                            ClientName = client + "(" + cluster.ToString() + ")",
                            InventoryID = 1,
                            MediaGroupName = client,
                            MediaServerName = _serverName
                        });
                    }

                }

                // The store pass, and with it the whole method, ends at the first service set with
                // no store at index 0.
                if (cat == 1)
                    break;
                cluster++;
            }
        }
        
    }
}
