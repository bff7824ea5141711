/*
 * Mirrors the full record for one EC2 instance: the identity, SLA, account and region fields of
 * AwsEc2InstanceSummary plus operating system, VPC, relic and storage volume fields. ToJson and
 * FromJson are its only behaviour. Properties marked Required.AllowNull must appear as keys when
 * FromJson reads them, though they may carry null. The Required.Default ones with
 * NullValueHandling.Ignore may be missing, and ToJson leaves them out while null. The
 * DataAnnotations Required attributes are not checked by either method; they only take effect when
 * a caller runs validation such as Validator.ValidateObject.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AwsEc2InstanceDetail
    {
        /// <summary>
        /// Starts as null despite the non-nullable type until set or read; validation would reject
        /// null but allow an empty string. The other required strings behave the same way.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("configuredSlaDomainId", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainId { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("configuredSlaDomainName", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainName { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("primaryClusterId", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; } = default!;

        /// <summary>
        /// SlaAssignment1 is serialized by member name through StringEnumConverter. Without the key
        /// FromJson throws, and a name that matches no member also fails the read.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("slaAssignment", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SlaAssignment1 SlaAssignment { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("effectiveSlaDomainId", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainId { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("effectiveSlaDomainName", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainName { get; set; } = default!;

        /// <summary>
        /// Unlike the SLA domain fields above, the source object id and name are optional: absent
        /// keys leave them null and null values are not written.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("effectiveSlaSourceObjectId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? EffectiveSlaSourceObjectId { get; set; }

        [Newtonsoft.Json.JsonProperty("effectiveSlaSourceObjectName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? EffectiveSlaSourceObjectName { get; set; }

        [Newtonsoft.Json.JsonProperty("instanceId", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string InstanceId { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("instanceName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? InstanceName { get; set; }

        [Newtonsoft.Json.JsonProperty("instanceType", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string InstanceType { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("accountId", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string AccountId { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("accountName", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string AccountName { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("region", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Region { get; set; } = default!;

        /// <summary>
        /// Read and written as the member name; an unset instance holds the zero value of
        /// OperatingSystemType.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("operatingSystemType", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OperatingSystemType OperatingSystemType { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("vpcId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? VpcId { get; set; }

        [Newtonsoft.Json.JsonProperty("vpcName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? VpcName { get; set; }

        /// <summary>
        /// The key must be present in the JSON; when it is never assigned the value is false.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isRelic", Required = Newtonsoft.Json.Required.AllowNull)]
        public bool IsRelic { get; set; } = default!;

        /// <summary>
        /// Starts as an empty collection, so a newly built instance serializes "storageVolumeIds":
        /// [] rather than null. When reading, the default object creation handling adds the JSON
        /// items to this existing collection. An explicit null in the JSON replaces it with null,
        /// which the DataAnnotations Required check would then reject.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("storageVolumeIds", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<string> StorageVolumeIds { get; set; } = new System.Collections.ObjectModel.Collection<string>();

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static AwsEc2InstanceDetail FromJson(string data)
        {
            // Given the text "null", this returns null despite the non-nullable return type, since
            // the ! only silences the compiler.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<AwsEc2InstanceDetail>(data)!;
        }
    }
}
