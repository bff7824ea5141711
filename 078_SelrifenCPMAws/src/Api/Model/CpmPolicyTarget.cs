using Newtonsoft.Json;

namespace Selrifen.CPMAws.Api.Model
{
    /// <summary>
    /// Resource record returned for a policy. Storage and Capacity use the same unit, as sent by
    /// the API.
    /// </summary>
    public class CpmPolicyTarget
    {
        /// <summary>
        ///     Gets or Sets Id
        /// </summary>
        [JsonProperty("id")]
        public long Id { get; set; }

        /// <summary>
        ///     Instance Name
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        ///     AWS Resource Id for Instance
        /// </summary>
        [JsonProperty("aws_resource_id")]
        public string AwsResourceId { get; set; }

        /// <summary>
        ///     AWS region for Instance
        /// </summary>
        [JsonProperty("aws_region")]
        public string AwsRegion { get; set; }

        /// <summary>
        ///     Multi-AZ deployment
        /// </summary>
        [JsonProperty("multi_az")]
        public bool MultiAz { get; set; }

        /// <summary>
        ///     Class of Instance
        /// </summary>
        [JsonProperty("aws_resource_class")]
        public string AwsResourceClass { get; set; }

        /// <summary>
        ///     Gets or Sets Status
        /// </summary>
        [JsonProperty("status")]
        public string Status { get; set; }

        /// <summary>
        ///     Amount of utilized storage
        /// </summary>
        [JsonProperty("storage")]
        public long Storage { get; set; }

        /// <summary>
        ///     Total storage capacity
        /// </summary>
        [JsonProperty("capacity")]
        public long Capacity { get; set; }

        /// <summary>
        ///     Type of Storage
        /// </summary>
        [JsonProperty("storage_type")]
        public string StorageType { get; set; }

        /// <summary>
        ///     IOPS
        /// </summary>
        [JsonProperty("iops")]
        public long Iops { get; set; }

        /// <summary>
        ///     Engine
        /// </summary>
        [JsonProperty("engine")]
        public string Engine { get; set; }

        /// <summary>
        ///     Availability Zone of Instance
        /// </summary>
        [JsonProperty("zone")]
        public string Zone { get; set; }

        /// <summary>
        ///     Publicly-Accessible Instance
        /// </summary>
        [JsonProperty("publicly_accessible")]
        public bool? PubliclyAccessible { get; set; }

        /// <summary>
        ///     AWS Resource Type of Instance
        /// </summary>
        [JsonProperty("resource_type")]
        public string ResourceType { get; set; }
    }
}
