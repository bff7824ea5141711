using System.ComponentModel.DataAnnotations;

namespace Selrifen.Rubrik.Api.Internal
{
#pragma warning disable // Disable all warnings

    using System = global::System;

    /// <summary>
    /// This schema describes all the configuration variables needed in a backend service
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GlobalCloudConfig
    {
        /// <summary>
        /// maximum time between retries(in millis)
        /// </summary>
        [Newtonsoft.Json.JsonProperty("maxEC2RequestRetrySleepTimeMillis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxEC2RequestRetrySleepTimeMillis { get; set; }

        [Newtonsoft.Json.JsonProperty("maxEC2RequestRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxEC2RequestRetries { get; set; }

        /// <summary>
        /// sleep time (in millis) before checking to see if our instance is up is about to be terminated
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sleepTimeForRubrikBoltInstanceInMillis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SleepTimeForRubrikBoltInstanceInMillis { get; set; }

        /// <summary>
        /// sleep time (in millis) before polling isClusterHealthy action on Bolt
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sleepTimeToPollIsClusterHealthyInMillis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SleepTimeToPollIsClusterHealthyInMillis { get; set; }

        [Newtonsoft.Json.JsonProperty("healthInstanceCheckInParallel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? HealthInstanceCheckInParallel { get; set; }

        /// <summary>
        /// type of volume to create when manufacturing a bolt instance
        /// </summary>
        [Newtonsoft.Json.JsonProperty("manufactureBoltInstaceVolumeType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ManufactureBoltInstaceVolumeType { get; set; }

        /// <summary>
        /// size(in GiB) of the EBS volume to manufacture for bolt node
        /// </summary>
        [Newtonsoft.Json.JsonProperty("manufactureBoltInstanceVolumeSizeInGb", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ManufactureBoltInstanceVolumeSizeInGb { get; set; }

        [Newtonsoft.Json.JsonProperty("manufactureBoltInstanceDeviceName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ManufactureBoltInstanceDeviceName { get; set; }

        /// <summary>
        /// Custom encryption support for EBS data volumes is not there for AWS, so disable this functionality for AWS customers.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("supportEncryptionForStormDataDisksInAws", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? SupportEncryptionForStormDataDisksInAws { get; set; }

        /// <summary>
        /// feature flag to enable use of proxy for communicating with AWS EC2 APIs
        /// </summary>
        [Newtonsoft.Json.JsonProperty("useProxyForEc2", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? UseProxyForEc2 { get; set; }

        /// <summary>
        /// URL to take customer to on aws permission error
        /// </summary>
        [Newtonsoft.Json.JsonProperty("awsPermissionSupportURL", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AwsPermissionSupportURL { get; set; }

        /// <summary>
        /// URL to take customer to on azure permission error
        /// </summary>
        [Newtonsoft.Json.JsonProperty("azurePermissionSupportURL", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AzurePermissionSupportURL { get; set; }

        /// <summary>
        /// description text about permissions
        /// </summary>
        [Newtonsoft.Json.JsonProperty("permissionSupportText", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PermissionSupportText { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static GlobalCloudConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GlobalCloudConfig>(data);
        }
    }

#pragma warning restore
}
