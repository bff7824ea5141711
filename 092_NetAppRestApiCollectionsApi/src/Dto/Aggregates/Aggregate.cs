/*
 * Holds one aggregate record read by Json.NET, with the API's uuid key mapped to Id and nested
 * objects for space, encryption and efficiency.
 */
using Newtonsoft.Json;

namespace NetApp.RestApiCollections.Api.Dto.Aggregates
{
    public class Aggregate
    {
        [JsonProperty("uuid")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("space")]
        public AggregateSpace Space { get; set; }

        [JsonProperty("data_encryption")]
        public DataEncryption DataEncryption { get; set; }

        [JsonProperty("snaplock_type")]
        public string SnaplockType { get; set; }

        [JsonProperty("efficiency")]
        public AggregateEfficiency Efficiency { get; set; }

        [JsonProperty("root")]
        public bool Root { get; set; }

        /// <summary>
        /// These four fields have no JSON key attribute and start with fixed values, which they
        /// keep unless set later.
        /// </summary>
        public long InventoryID = 1;
        public string TypeName = "Aggregate";
        public string ProprietaryType = "Aggregate";
        public string CanonicalType = "Disk";
    }
}
