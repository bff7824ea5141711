/*
 * Deserialization shape for an extended media list reply: a "data" array of media records with
 * condition, protection, space figures, pool, type and the sessions written to them. The space
 * figures are nullable, so a value missing from the JSON stays null instead of becoming zero. Each
 * record can test whether it sits on a given device and can derive a policy name from its session
 * specifications through PolicyAdapter.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using DataProtector.RestPlugin.Adapters;

namespace DataProtector.RestPlugin.Models.ApiResponse
{
    class GetExtendedMediaList
    {
        [JsonProperty("data")]
        public List<ExtendedMedia> Data { get; set; }
    }

    class ExtendedMedia
    {
        [JsonProperty("cellManagerName")]
        public string CellManagerName { get; set; }

        /// <summary>
        /// The JSON keys here are lower case, unlike the camel-case keys of the expiration summary.
        /// </summary>
        [JsonProperty("mediumid")]
        public string MediumId { get; set; }

        [JsonProperty("mediumlabel")]
        public string MediumLabel { get; set; }

        [JsonProperty("medialocation")]
        public string MediaLocation { get; set; }

        [JsonProperty("mediacondition")]
        public string MediaCondition { get; set; }

        [JsonProperty("mediaprotection")]
        public string MediaProtection { get; set; }

        [JsonProperty("usedspace")]
        public double? UsedSpace { get; set; }

        [JsonProperty("totalspace")]
        public double? TotalSpace { get; set; }

        [JsonProperty("lastaccesstime")]
        public string LastAccessTime { get; set; }

        [JsonProperty("mediapool")]
        public string MediaPool { get; set; }

        [JsonProperty("mediatype")]
        public string MediaType { get; set; }

        [JsonProperty("sessions_specifications")]
        public string SessionsSpecifications { get; set; }

        [JsonProperty("session_type")]
        public string SessionType { get; set; }

        [JsonProperty("session_subtype")]
        public string SessionSubtype { get; set; }

        internal bool IsFromDevice(DataProtector.Api.ResponseModels.Device device)
        {
            return MediaLocation.CompareTo("[" + device.DeviceName + ":") == 0;
        }

        internal string PolicyName()
        {
            // Passes the raw sessions_specifications string to PolicyAdapter, so the result
            // depends entirely on that adapter.
            return PolicyAdapter.PolicyName(SessionsSpecifications);
        }
    }
}
