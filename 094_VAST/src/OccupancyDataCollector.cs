/*
 * Turns the cluster's capacity and cluster-list responses into media image and volume inventory
 * records, appending them to lists the caller owns. It has three paths. A live run calls the
 * capacity and cluster endpoints. A capture run saves those same raw responses to two files. A
 * playback run reads the first line of each file and parses it the same way. CollectData makes one
 * image record per first-level folder, and each cluster becomes one volume record. The server-only
 * constructor serves playback, while the credential constructor authenticates before any request
 * is made.
 */
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.IO;

namespace VAST
{
    //Limitations:
    //    1. It reads capacity info from the leading cluster, which doesn't have the aggregated capacity info
    //    2. It is impossible to calculate pre-compression for the follower cluster
    class OccupancyDataCollector
    {
        /// <summary>
        /// WriteCapture and PlaybackCapture share these file names, so renaming either breaks
        /// playback of folders captured earlier.
        /// </summary>
        public static string capacityFileName = "capacity.txt";
        public static string clustersFileName = "clusters.txt";

        string _serverName;
        RequestManager _requestManager;

        /// <summary>
        /// No authentication happens here; on this path only ParseJson is called on the request
        /// manager.
        /// </summary>
        public OccupancyDataCollector(string serverName)
        {
            _serverName = serverName;
            _requestManager = new RequestManager(serverName);
        }

        public OccupancyDataCollector(string serverName, string userName, string password)
        {
            _serverName = serverName;
            _requestManager = new RequestManager(serverName, userName, password);
            // Authentication runs in the constructor, so the object is ready for requests, and a
            // failed login throws out of construction.
            _requestManager.Authenticate();
        }

        /// <summary>
        /// Only details entries with exactly two elements are considered: a path string and a
        /// PathData object. A non-string first element makes the cast throw, and the exception
        /// reaches the caller.
        /// </summary>
        private void CollectData(Capacity capacity, ref List<MediaVolumeInventoryRecord> volumes, ref List<MediaImageInventoryRecord> imageRecords)
        {
            foreach (List<object> l in capacity.details)
            {
                if (l.Count == 2)
                {
                    object[] a = l.ToArray();
                    string path = (string)a[0];
                    PathData d = _requestManager.ParseJson<PathData>(a[1].ToString());
                    // Skipping the root "/" and any entry whose parent is not "/" keeps only
                    // first-level folders, and the count check guards the data[2] index below.
                    if (path != "/" && d.parent == "/" && d.data.Count == 3)
                    {
                        // Example: data [600, 500, 900] gives ByteCount 600, ByteCountDedup 600
                        // and ByteCountPrecompression 900. Client and media server are both the
                        // server name, and InventoryID 1 matches the inventory header rows the
                        // plugin inserts.
                        imageRecords.Add(new MediaImageInventoryRecord
                        {
                            ByteCount = d.data[0],
                            ByteCountDedup = d.data[0],
                            ByteCountPrecompression = d.data[2],
                            ClientName = _serverName,
                            InventoryID = 1,
                            MediaServerName = _serverName,
                            MediaGroupName = path
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Capacity is fetched and parsed before the cluster list; both results are appended to the
        /// caller's lists, not put in place of their contents.
        /// </summary>
        public void CollectOccupancyData(ref Dictionary<string, MediaPoolInventoryRecord> mediaPools, ref List<MediaVolumeInventoryRecord> volumes, ref List<MediaImageInventoryRecord> imageRecords)
        {
            //Get stored capacity info
            string r = "/api/capacity/";
            Capacity capacity = _requestManager.ExecuteGetRequest<Capacity>(r);
            CollectData(capacity, ref volumes, ref imageRecords);

            //Get cluster list
            r = "/api/clusters/";
            List<Cluster> clusters = _requestManager.ExecuteGetRequest<List<Cluster>>(r);
            foreach(Cluster c in clusters)
            {
                // One volume per cluster: e.g. 1000 usable and 400 free give ByteCount 600 and
                // Capacity 1000.
                volumes.Add(new MediaVolumeInventoryRecord
                {
                    ByteCount = c.usable_capacity_bytes - c.free_usable_capacity, //bytes occupied by data
                    Capacity = c.usable_capacity_bytes,
                    BytesCleanable = c.usable_auxiliary_space_in_use,
                    ByteCountPrecompression = c.logical_space_in_use,
                    CreationDate = null,
                    InventoryID = 1,
                    LibraryName = "",
                    MediaServerName = _serverName,
                    PoolName = "",
                    Status = 0x0004, //available
                    VolumeName = c.name
                });
            }
        }

        /// <summary>
        /// Saves all API responses to the specified folder
        /// </summary>
        /// <param name="path"></param>
        public void WriteCapture(string path)
        {
            string filePath = Path.Combine(path, capacityFileName);
            string r = "/api/capacity/";
            // The raw response text is used here, not a parsed object, so the saved file can be
            // parsed later exactly as a live response would be.
            string response = _requestManager.ExecuteGetRequest(r);
            // An empty response writes no file, and a later playback of that folder then fails
            // when it opens the file.
            if (!string.IsNullOrEmpty(response))
            {
                using (StreamWriter sw = new StreamWriter(filePath, false))
                {
                    // CRLF pairs are removed so that a multi-line response lands on one line,
                    // because PlaybackCapture reads only the first line of each file.
                    sw.WriteLine(response.Replace("\r\n", ""));
                }
            }

            filePath = Path.Combine(path, clustersFileName);
            r = "/api/clusters/";
            response = _requestManager.ExecuteGetRequest(r);
            if (!string.IsNullOrEmpty(response))
            {
                using (StreamWriter sw = new StreamWriter(filePath, false))
                {
                    sw.WriteLine(response.Replace("\r\n", ""));                    
                }
            }
        }

        /// <summary>
        /// Needs both files in the folder; a missing one throws from the StreamReader constructor.
        /// </summary>
        public void PlaybackCapture(string path, ref Dictionary<string, MediaPoolInventoryRecord> mediaPools, ref List<MediaVolumeInventoryRecord> volumes, ref List<MediaImageInventoryRecord> imageRecords)
        {
            string filePath = Path.Combine(path, capacityFileName);
            string response = string.Empty;
            using (StreamReader sr = new StreamReader(filePath))
            {
                response = sr.ReadLine();
                Capacity capacity = _requestManager.ParseJson<Capacity>(response);
                CollectData(capacity, ref volumes, ref imageRecords);
            }

            using (StreamReader sr = new StreamReader(Path.Combine(path, clustersFileName)))
            {
                response = sr.ReadLine();
                //Get cluster list
                List<Cluster> clusters = _requestManager.ParseJson<List<Cluster>>(response);
                foreach (Cluster c in clusters)
                {
                    // Same mapping as in CollectOccupancyData; the two must stay alike for
                    // playback to reproduce live output.
                    volumes.Add(new MediaVolumeInventoryRecord
                    {
                        ByteCount = c.usable_capacity_bytes - c.free_usable_capacity, //bytes occupied by data
                        Capacity = c.usable_capacity_bytes,
                        BytesCleanable = c.usable_auxiliary_space_in_use,
                        ByteCountPrecompression = c.logical_space_in_use,
                        CreationDate = null,
                        InventoryID = 1,
                        LibraryName = "",
                        MediaServerName = _serverName,
                        PoolName = "",
                        Status = 0x0004, //available
                        VolumeName = c.name
                    });
                }

            }
        }
    }
}
