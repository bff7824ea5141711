/*
 * Holds the target settings for a snapshot export: instance name, instance type, region, subnet
 * and security group, all plain strings. Each key must be present when FromJson reads the JSON,
 * but none is checked for content, so an empty or null value passes the read. Unset properties
 * stay null, and ToJson writes them as explicit nulls rather than omitting them.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AwsEc2InstanceSnapshotExportConfig
    {
        [Newtonsoft.Json.JsonProperty("instanceName", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string InstanceName { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("instanceType", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string InstanceType { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("region", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Region { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("subnetId", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SubnetId { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("securityGroupId", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SecurityGroupId { get; set; } = default!;

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// Throws a JsonSerializationException naming the property when any of the five keys is
        /// absent.
        /// </summary>
        public static AwsEc2InstanceSnapshotExportConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<AwsEc2InstanceSnapshotExportConfig>(data)!;
        }
    }
}
