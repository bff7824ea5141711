/*
 * Models one cloud account record returned by the API, for Newtonsoft.Json deserialization, with
 * each property bound to a snake_case key. Keys for different providers sit side by side, so any
 * the payload does not send stay null, and ExpireSnapshot stays false if absent.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PowerProtectCSM.Dto
{
    public class CloudAccountResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("account_number")]
        public string AccountNumber { get; set; }

        [JsonProperty("display_name")]
        public string DisplayName { get; set; }

        [JsonProperty("cloud_provider")]
        public string CloudProvider { get; set; }

        [JsonProperty("role_arn")]
        public string RoleArn { get; set; }

        [JsonProperty("external_id")]
        public string ExternalId { get; set; }

        [JsonProperty("trusted_aws_account")]
        public string TrustedAwsAccount { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("expire_snapshot")]
        public bool ExpireSnapshot { get; set; }

        /// <summary>
        /// Null, not empty, when the payload has no regions key.
        /// </summary>
        [JsonProperty("regions")]
        public List<string> Regions { get; set; }

        [JsonProperty("project_id")]
        public string ProjectId { get; set; }

        [JsonProperty("subscription_id")]
        public string SubscriptionId { get; set; }

        [JsonProperty("application_id")]
        public string ApplicationId { get; set; }

        [JsonProperty("active_directory_id")]
        public string ActiveDirectoryId { get; set; }
    }
}
