/*
 * Deserialization shape for a JSON expiration summary whose "data" array holds one entry per
 * medium, with its cell manager, label, location, pool, type and expiration date all kept as
 * strings. Each entry can test whether it sits on a given device.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace DataProtector.RestPlugin.Models.ApiResponse
{
    class GetExpirationSummary
    {
        [JsonProperty("data")]
        public List<VolumeExpiration> Data { get; set; }
    }

    class VolumeExpiration
    {
        [JsonProperty("cellManagerName")]
        public string CellManagerName { get; set; }

        [JsonProperty("mediumId")]
        public string MediumId { get; set; }

        [JsonProperty("mediumLabel")]
        public string MediumLabel { get; set; }

        [JsonProperty("mediaLocation")]
        public string MediaLocation { get; set; }

        [JsonProperty("mediaPool")]
        public string MediaPool { get; set; }

        [JsonProperty("mediaType")]
        public string MediaType { get; set; }

        [JsonProperty("expirationDate")]
        public string ExpirationDate { get; set; }

        internal bool IsFromDevice(DataProtector.Api.ResponseModels.Device device)
        {
            // Exact, case-sensitive equality: a device named Tape1 matches only a location of
            // exactly "[Tape1:".
            return MediaLocation.CompareTo("[" + device.DeviceName + ":") == 0;
        }
    }
}
