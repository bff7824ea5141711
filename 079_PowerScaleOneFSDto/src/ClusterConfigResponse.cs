/*
 * Maps the cluster configuration JSON into typed properties, with a list of Device entries, a
 * OnefsVersion and a Timezone nested inside. The plugin's connection test reads Devices and fails
 * when that list is null or empty, so that member matters most to callers.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PowerScaleOneFS.Dto
{
    public class ClusterConfigResponse
    {
        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// Stays null when the key is absent, which is why callers use null-conditional access
        /// before reading Count.
        /// </summary>
        [JsonProperty("devices")]
        public List<Device> Devices { get; set; }

        [JsonProperty("encoding")]
        public string Encoding { get; set; }

        [JsonProperty("guid")]
        public string Guid { get; set; }

        [JsonProperty("has_quorum")]
        public bool HasQuorum { get; set; }

        [JsonProperty("is_compliance")]
        public bool IsCompliance { get; set; }

        [JsonProperty("is_virtual")]
        public bool IsVirtual { get; set; }

        [JsonProperty("is_vonefs")]
        public bool IsVonefs { get; set; }

        [JsonProperty("join_mode")]
        public string JoinMode { get; set; }

        /// <summary>
        /// LocalDevid and LocalLnn are value types, so a missing key reads as 0 rather than null.
        /// </summary>
        [JsonProperty("local_devid")]
        public int LocalDevid { get; set; }

        [JsonProperty("local_lnn")]
        public int LocalLnn { get; set; }

        [JsonProperty("local_serial")]
        public string LocalSerial { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Nested objects stay null when the JSON omits them, so read them with null checks.
        /// </summary>
        [JsonProperty("onefs_version")]
        public OnefsVersion OnefsVersion { get; set; }

        [JsonProperty("timezone")]
        public Timezone Timezone { get; set; }

        [JsonProperty("upgrade_type")]
        public string UpgradeType { get; set; }
    }
}
