/*
 * Describes an in-place restore from one snapshot, serialized with ToJson and parsed with
 * FromJson.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AwsEc2InstanceInplaceRestoreConfig
    {
        [Newtonsoft.Json.JsonProperty("snapshotId", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SnapshotId { get; set; } = default!;

        /// <summary>
        /// Defaults to true, so a missing or null powerOn in the JSON keeps true. Setting it to
        /// null drops the key from ToJson output rather than writing false.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("powerOn", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? PowerOn { get; set; } = true;

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static AwsEc2InstanceInplaceRestoreConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<AwsEc2InstanceInplaceRestoreConfig>(data)!;
        }
    }
}
