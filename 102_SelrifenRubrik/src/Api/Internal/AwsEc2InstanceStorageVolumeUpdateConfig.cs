/*
 * Carries the single flag that sets whether a volume is excluded from snapshots, serialized by
 * ToJson and parsed by FromJson. Being a plain bool, it is always written, as false when unset,
 * and FromJson requires the key.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AwsEc2InstanceStorageVolumeUpdateConfig
    {
        [Newtonsoft.Json.JsonProperty("excludeFromSnapshots", Required = Newtonsoft.Json.Required.AllowNull)]
        public bool ExcludeFromSnapshots { get; set; } = default!;

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static AwsEc2InstanceStorageVolumeUpdateConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<AwsEc2InstanceStorageVolumeUpdateConfig>(data)!;
        }
    }
}
