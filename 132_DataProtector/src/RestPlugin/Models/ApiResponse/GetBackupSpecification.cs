/*
 * Deserialization shape for a JSON reply whose "items" array lists backup specifications by name
 * and type.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace DataProtector.RestPlugin.Models.ApiResponse
{
    class GetBackupSpecification
    {
        [JsonProperty("items")]
        public List<BackupSpecification> Items { get; set; }
    }

    class BackupSpecification
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("type")]
        public string Type { get; set; }
    }
}
