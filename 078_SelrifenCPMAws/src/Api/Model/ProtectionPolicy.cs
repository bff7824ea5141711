using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Selrifen.CPMAws.Api.Model
{
    /// <summary>
    /// Policy record keyed by Id, with Account and User holding the numeric ids of related records.
    /// </summary>
    public class ProtectionPolicy
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// User ID
        /// </summary>
        [JsonProperty("user")]
        public long User { get; set; }

        /// <summary>
        /// Account ID
        /// </summary>
        [JsonProperty("account")]
        public long Account { get; set; }

        /// <summary>
        /// Max generations to retain
        /// </summary>
        [JsonProperty("generations")]
        public long Generations { get; set; }

        /// <summary>
        /// Is the policy enabled
        /// </summary>
        [JsonProperty("enabled")]
        public bool IsDrAccount { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// Date of last modification
        /// </summary>
        [JsonProperty("last_modified")]
        public DateTime LastModified { get; set; }

        /// <summary>
        /// Gets or Sets AutoRemoveResource
        /// </summary>
        [JsonProperty("auto_remove_resource"), JsonConverter(typeof(StringEnumConverter))]
        public Options AutoRemoveResource { get; set; }

        /// <summary>
        /// Schedule IDs
        /// </summary>
        [JsonProperty("schedules")]
        public List<long> Schedules { get; set; }
    }
}
