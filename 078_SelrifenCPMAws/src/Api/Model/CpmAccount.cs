using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace Selrifen.CPMAws.Api.Model
{
    /// <summary>
    /// Account record as sent by the service. The JSON names are fixed by the attributes and must
    /// match the API even when the property names differ.
    /// </summary>
    public class CpmAccount
    {
        [JsonProperty("id")]
        public long Id { get; set; }
        
        [JsonProperty("user")]
        public long User { get; set; }

        /// <summary>
        /// Name of cloud account
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// The account number
        /// </summary>
        [JsonProperty("account_number")]
        public string AccountNumber { get; set; }

        /// <summary>
        /// An account to assume role from
        /// </summary>
        [JsonProperty("assume_from_account")]
        public long AssumeFromAccount { get; set; }

        /// <summary>
        /// An aws access key
        /// </summary>
        [JsonProperty("aws_access_key")]
        public string AwsAccessKey { get; set; }

        /// <summary>
        /// Is this a DR account
        /// </summary>
        [JsonProperty("is_dr_account")]
        public bool IsDrAccount { get; set; }

        /// <summary>
        /// Capture VPCs and their costs
        /// </summary>
        [JsonProperty("capture_vpcs")]
        public bool CaptureVpcs { get; set; }

        /// <summary>
        /// An externally supplied ID
        /// </summary>
        [JsonProperty("external_id")]
        public string ExternalId { get; set; }

        /// <summary>
        /// The role name being set
        /// </summary>
        [JsonProperty("role_name")]
        public string RoleName { get; set; }

        /// <summary>
        /// Gets or Sets ScanRegions
        /// </summary>
        [JsonProperty("scan_regions")]
        public List<long> ScanRegions { get; set; }

        /// <summary>
        /// Scan for resources based on AWS resource tags
        /// </summary>
        [JsonProperty("scan_tagged_resources")]
        public bool ScanTaggedResources { get; set; }

        /// <summary>
        /// Gets or Sets Authentication
        /// </summary>
        [JsonProperty("authentication"), JsonConverter(typeof(StringEnumConverter))]
        public AccountAuthenticationType Authentication { get; set; }
    }
}
