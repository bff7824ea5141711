/*
 * Plain data classes that Newtonsoft.Json fills from the cluster's API responses. Most property
 * names use the JSON's own lower-case, underscore style, so they bind without attributes; Frame
 * maps its hyphenated keys through JsonProperty. The occupancy collector reads Capacity and
 * Cluster, and it parses each entry of Capacity.details into a PathData. Value-type properties
 * that may arrive as JSON null are declared nullable. List properties start as empty lists, so a
 * missing key leaves an empty list rather than null.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace VAST
{
    public class Snapshot
    {
        public int id { get; set; }
        public string name { get; set; }
        public string path { get; set; }
        public string state { get; set; }
        public string cluster { get; set; }
        /// <summary>
        /// Nullable, so a JSON null binds here; a JSON null on a non-nullable value property such
        /// as id makes Json.NET throw.
        /// </summary>
        public int? protection_policy_id { get; set; }
        public string protection_policy { get; set; }
        public DateTime expiration_time { get; set; }
        public DateTime created { get; set; }
        public string type { get; set; }
        public double eta_sec { get; set; }
    }

    public class Restorepoint
    {
        public int id { get; set; }
        public string name { get; set; }
        public string stream_name { get; set; }
        public int stream_index { get; set; }
        public string state { get; set; }
        public string target_name { get; set; }
        public int progress_promil { get; set; }
        public long physical_size { get; set; }
        public long logical_size { get; set; }
        public DateTime created { get; set; }
        public DateTime upload_finish_time { get; set; }
        public DateTime upload_start_time { get; set; }
        public double? eta_sec { get; set; }
    }

    public class ProtectedPath
    {
        public int id { get; set; }
        public string name { get; set; }
        public string protection_policy_name { get; set; }
        public int protection_policy_id { get; set; }
        public string state { get; set; }
        public string peer_connection_state { get; set; }
        public string peer_cluster_name { get; set; }
        public DateTime? last_snapshot_creation_time { get; set; }
        public string source_dir { get; set; }
        public string target_exported_dir { get; set; }
        public string role { get; set; }
        public bool is_local { get; set; }
        public DateTime? last_restore_point_time { get; set; }
        public int? bw { get; set; }
    }

    public class Frame
    {
        [JsonProperty("every")]
        public string Every { get; set; }
        /// <summary>
        /// A hyphen cannot appear in a C# identifier, so the start-at key is bound by attribute, as
        /// keep-local and keep-remote are below.
        /// </summary>
        [JsonProperty("start-at")]
        public DateTime StartAt { get; set; }
        /// <summary>
        /// Retention time for restore points stored locally on the leading cluster.
        /// </summary>
        [JsonProperty("keep-local")]
        public string KeepLocal { get; set; }
        /// <summary>
        /// Retention time for restore points stored on the paired remote cluster or in the target bucket.
        /// </summary>
        [JsonProperty("keep-remote")]
        public string KeepRemote { get; set; }
    }

    public class ProtectionPolicy
    {
        public int id { get; set; }
        public string name { get; set; }
        public string target_name { get; set; }
        public string clone_type { get; set; }
        public bool is_local { get; set; }
        public string state { get; set; }
        /// <summary>
        /// Starts empty, so a policy whose JSON has no frames key still gives an empty list.
        /// </summary>
        public List<Frame> frames { get; set; } = new List<Frame>();
    }

    /// <summary>
    /// Shape of the JSON text held in the second element of a Capacity.details entry; CollectData
    /// keeps only entries whose parent is "/" and whose data holds exactly three values.
    /// </summary>
    public class PathData
    {
        public string parent { get; set; }
        public float percent { get; set; }
        public DateTime average_atime { get; set; }
        /// <summary>
        /// Read by index: data[0] becomes the image byte count and data[2] its precompression
        /// count, while data[1] is not read.
        /// </summary>
        public List<long> data { get; set; } = new List<long>();
    }

    /// <summary>
    /// Capacity info stored in this object
    /// data.data[0] = total usable physical space
    /// data.data[1] = total usable physical space used
    /// data.data[2] = total precompression amount
    /// </summary>
    public class Capacity
    {
        public DateTime time { get; set; }
        public string sort_key { get; set; }
        /// <summary>
        /// Each inner list is a JSON array of mixed types, hence object; CollectData expects the
        /// path string first and an object second, which it turns back into JSON text and parses as
        /// PathData.
        /// </summary>
        public List<List<object>> details { get; set; } = new List<List<object>>();
        public List<string> keys { get; set; } = new List<string>();
        public List<long> root_data { get; set; } = new List<long>();
        public List<List<object>> small_folders { get; set; } = new List<List<object>>();
    }

    public class Cluster
    {
        public int id { get; set; }
        public string name { get; set; }
        public string state { get; set; }
        public string sw_version { get; set; }
        public bool enabled { get; set; }
        public long physical_space { get; set; }
        public long physical_space_in_use { get; set; }
        public long free_physical_space { get; set; }
        public long logical_space { get; set; }
        public long logical_space_in_use { get; set; }
        public long free_logical_space { get; set; }
        /// <summary>
        /// Minus free_usable_capacity this gives a volume's occupied bytes, e.g. 1000 usable minus
        /// 400 free is 600 bytes.
        /// </summary>
        public long usable_capacity_bytes { get; set; }
        public long free_usable_capacity { get; set; }
        public long usable_auxiliary_space_in_use { get; set; }
        public long auxiliary_space_in_use { get; set; }
        public long logical_auxiliary_space_in_use { get; set; }
    }
}
