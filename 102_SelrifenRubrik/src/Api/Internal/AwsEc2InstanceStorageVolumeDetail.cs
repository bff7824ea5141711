/*
 * Describes one storage volume of an EC2 instance, with its id, path, size and two flags. ToJson
 * and FromJson convert it to and from JSON. Every key is marked Required.AllowNull, so FromJson
 * throws if any is missing.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AwsEc2InstanceStorageVolumeDetail
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("volumeId", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string VolumeId { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("volumePath", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string VolumePath { get; set; } = default!;

        /// <summary>
        /// Kept as a 64-bit number with no unit stated in this class; an unset instance reports 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("volumeSize", Required = Newtonsoft.Json.Required.AllowNull)]
        public long VolumeSize { get; set; } = default!;

        /// <summary>
        /// Both flags are plain bool, so an unset instance reports false for each and ToJson always
        /// writes them.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("excludeFromSnapshots", Required = Newtonsoft.Json.Required.AllowNull)]
        public bool ExcludeFromSnapshots { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("rootVolume", Required = Newtonsoft.Json.Required.AllowNull)]
        public bool RootVolume { get; set; } = default!;

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static AwsEc2InstanceStorageVolumeDetail FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<AwsEc2InstanceStorageVolumeDetail>(data)!;
        }
    }
}
