/*
 * Maps the JSON reply of platform/{version}/cluster/config, which covers the cluster's identity,
 * its OneFS version, its timezone and a list of devices. Newtonsoft fills each property by its
 * JsonProperty name. Names missing from the reply leave the defaults, such as null lists, false
 * flags and zero numbers.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PowerScaleOneFS.Dto
{
    public class ClusterConfigResponse
    {
        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// TestConnection treats a null or empty list as a failed connection.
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

        [JsonProperty("local_devid")]
        public int LocalDevid { get; set; }

        [JsonProperty("local_lnn")]
        public int LocalLnn { get; set; }

        [JsonProperty("local_serial")]
        public string LocalSerial { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// A nested object, mapped by the OnefsVersion class below.
        /// </summary>
        [JsonProperty("onefs_version")]
        public OnefsVersion OnefsVersion { get; set; }

        [JsonProperty("timezone")]
        public Timezone Timezone { get; set; }

        [JsonProperty("upgrade_type")]
        public string UpgradeType { get; set; }
    }

    /// <summary>
    /// One element of the devices array.
    /// </summary>
    public class Device
    {
        [JsonProperty("devid")]
        public int Devid { get; set; }

        [JsonProperty("guid")]
        public string Guid { get; set; }

        [JsonProperty("is_up")]
        public bool IsUp { get; set; }

        [JsonProperty("lnn")]
        public int Lnn { get; set; }
    }

    /// <summary>
    /// All version fields are kept as strings, except Reldate.
    /// </summary>
    public class OnefsVersion
    {
        [JsonProperty("build")]
        public string Build { get; set; }

        [JsonProperty("copyright")]
        public string Copyright { get; set; }

        /// <summary>
        /// Read as an integer, so a value that cannot be converted makes the whole deserialization
        /// throw.
        /// </summary>
        [JsonProperty("reldate")]
        public int Reldate { get; set; }

        [JsonProperty("release")]
        public string Release { get; set; }

        [JsonProperty("revision")]
        public string Revision { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }
    }

    /// <summary>
    /// Timezone settings, held as four plain strings.
    /// </summary>
    public class Timezone
    {
        [JsonProperty("abbreviation")]
        public string Abbreviation { get; set; }

        [JsonProperty("custom")]
        public string Custom { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("path")]
        public string Path { get; set; }
    }
}
