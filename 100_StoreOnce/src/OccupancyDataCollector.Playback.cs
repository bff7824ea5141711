/*
 * Replays captured status files from a directory into inventory record lists, each file holding
 * one JSON document per line. If the storage file is absent, the work goes to
 * PlaybackCaptureForGen4. Otherwise each service set in that file becomes a volume record. The
 * number of lines read then decides how many store files are read for image records. Records are
 * appended to the caller's lists, and mediaPools is only passed on to the Gen4 path.
 */
using Selrifen.ManagedAPI;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;

namespace StoreOnce {
    partial class OccupancyDataCollector {
        /// <summary>
        /// The lists are only added to, never replaced, so they must be non-null on entry. Records
        /// take their server name from _serverName; serverName is used only when delegating to the
        /// Gen4 path.
        /// </summary>
        public void PlaybackCapture(string serverName, string path, ref Dictionary<Int32, MediaPoolInventoryRecord> mediaPools, ref List<MediaVolumeInventoryRecord> volumes, ref List<MediaImageInventoryRecord> imageRecords)
        {
            var filename = Path.Combine(path, storageFileName);
            // The Gen4 path is chosen purely by the storage file's absence, and nothing below runs
            // in that case.
            if (!File.Exists(filename))
            {
                PlaybackCaptureForGen4(serverName, path, ref mediaPools, ref volumes, ref imageRecords);
                return;
            }
            // Every line counts, including lines whose service sets throw, because this total
            // later sets how many store files are read.
            var lineCount = 0;
            using (StreamReader reader = new StreamReader(filename))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    lineCount += 1;
                    dynamic data = _serializer.DeserializeObject(line);
                    try
                    {
                        // Each serviceset is walked as a sequence of key/value properties. Keys
                        // that are not listed, and numeric values that fail to parse, leave the
                        // matching field null.
                        foreach (dynamic serviceset in data["servicesets"]["serviceset"]["properties"])
                        {
                            long? quantity = null;
                            long? allocated = null;
                            long? used = null;
                            long? actualSize = null;
                            string storeName = "";
                            foreach (dynamic property in serviceset)
                            {
                                long x = 0;
                                if (property.Key == "capacityBytes" & long.TryParse(property.Value, out x))
                                    quantity = x;
                                else if (property.Key == "freeBytes" & long.TryParse(property.Value, out x))
                                    allocated = x;
                                else if (property.Key == "userBytes" & long.TryParse(property.Value, out x))
                                    used = x;
                                else if (property.Key == "diskBytes" & long.TryParse(property.Value, out x))
                                    actualSize = x;
                                else if (property.Key == "name")
                                {
                                    storeName = property.Value;
                                }
                            }
                            // BytesCleanable uses lifted nullable arithmetic, so it is null if any
                            // of the three inputs is missing. For example, capacity 1000, disk 300
                            // and free 200 give 500.
                            volumes.Add(new MediaVolumeInventoryRecord
                            {
                                ByteCount = actualSize,
                                Capacity = quantity,
                                ByteCountPrecompression = used,
                                BytesCleanable = quantity - actualSize - allocated,
                                CreationDate = null,
                                InventoryID = 1,
                                LibraryName = "",
                                MediaServerName = _serverName,
                                Status = 4,
                                VolumeName = storeName
                            }
                            );
                        }
                    }
                    catch (Exception ex)
                    {
                        // Service sets already added from this line stay in volumes. Only the rest
                        // of the line is dropped before moving to the next line.
                        Logger.LogWarn($"storage: {ex.Message}");
                    }
                }
            }
            // There is one pass per storage line. With zero lines, no store file is opened.
            int cluster = 1;
            string storeFilePath = Path.Combine(path, storeFileName);
            while (cluster <= lineCount)
            {
                // A missing store file throws out of this method, since this loop has no catch.
                using (StreamReader reader = new StreamReader(storeFilePath))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        dynamic data = _serializer.DeserializeObject(line);
                        foreach (dynamic serviceset in data["stores"]["store"]["properties"])
                        {
                            long? deduplicationSize = null;
                            long? actualSize = null;
                            long? fileCount = null;
                            string clientName = "";
                            foreach (dynamic property in serviceset)
                            {
                                long x = 0;
                                if (property.Key == "userBytes" & long.TryParse(property.Value, out x))
                                    deduplicationSize = x;
                                else if (property.Key == "diskBytes" & long.TryParse(property.Value, out x))
                                    actualSize = x;
                                else if (property.Key == "numItems" & long.TryParse(property.Value, out x))
                                    fileCount = x;
                                else if (property.Key == "name")
                                {
                                    clientName = property.Value;
                                }
                            }

                            // ByteCount and ByteCountDedup both take diskBytes. ClientName carries
                            // the pass number in parentheses, while MediaGroupName keeps the bare
                            // name.
                            imageRecords.Add(new MediaImageInventoryRecord
                            {
                                ByteCount = actualSize,
                                ByteCountPrecompression = deduplicationSize,
                                ByteCountDedup = actualSize,
                                FileCount = fileCount,
                                ClientName = clientName + "(" + cluster.ToString() + ")",
                                InventoryID = 1,
                                MediaGroupName = clientName,
                                MediaServerName = _serverName
                            }
                            );
                        }
                    }
                }
                // The next pass's file name is built before the increment, so the file suffix
                // trails the label by one. With three lines, pass 1 reads storeFileName itself,
                // pass 2 reads the name with ".txt" replaced by "1.txt", and pass 3 reads the name
                // ending "2.txt".
                storeFilePath = Path.Combine(path, storeFileName.Replace(".txt", $"{cluster}.txt"));
                cluster++;
            }
        }
    }

}
