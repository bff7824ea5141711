/*
 * Deserialization shape for the media pool list reply: a "data" array of pools, each with its
 * name, description, media type, and counts of media by total, protection state and condition.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace DataProtector.RestPlugin.Models.ApiResponse
{
    class GetMediaPoolList
    {
        [JsonProperty("data")]
        public List<Pool> Data { get; set; }
    }

    class Pool
    {
        [JsonProperty("cellManagerName")]
        public string CellManagerName { get; set; }

        [JsonProperty("poolname")]
        public string PoolName { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("mediatype")]
        public string MediaType { get; set; }

        /// <summary>
        /// Every count is a nullable long, so a field absent from the JSON stays null rather than
        /// zero.
        /// </summary>
        [JsonProperty("totalmedia")]
        public long? TotalMedia { get; set; }

        [JsonProperty("fullMediaProtectedData")]
        public long? FullMediaProtectedData { get; set; }

        /// <summary>
        /// The property binds only through this exact key spelling; altering it would leave the
        /// property null.
        /// </summary>
        [JsonProperty("appendableMediaWithprotectedDat")]
        public long? AppendableMediaWithprotectedDat { get; set; }

        [JsonProperty("freeMediaNoProtectedData")]
        public long? FreeMediaNoProtectedData { get; set; }

        [JsonProperty("totalpoormedia")]
        public long? Totalpoormedia { get; set; }

        [JsonProperty("totalfairmedia")]
        public long? Totalfairmedia { get; set; }

        [JsonProperty("totalgoodmedia")]
        public long? Totalgoodmedia { get; set; }
    }
}
