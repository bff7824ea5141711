/*
 * Maps one entry of the basic system info collection: the entry envelope with its links and update
 * time, and the content giving the system's id, model, name and software and API versions.
 */
namespace EMCUnity.Dto
{
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;

    public class BasicSystemInfoEntry
    {
        [JsonProperty("@base")]
        public string Base { get; set; }

        [JsonProperty("updated")]
        public DateTime Updated { get; set; }

        [JsonProperty("links")]
        public List<Link> Links { get; set; }

        /// <summary>
        /// Null when the entry has no content object.
        /// </summary>
        [JsonProperty("content")]
        public BasicSystemInfoContent Content { get; set; }
    }

    public class BasicSystemInfoContent
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("model")]
        public string Model { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("softwareVersion")]
        public string SoftwareVersion { get; set; }

        [JsonProperty("softwareFullVersion")]
        public string SoftwareFullVersion { get; set; }

        [JsonProperty("apiVersion")]
        public string ApiVersion { get; set; }

        [JsonProperty("earliestApiVersion")]
        public string EarliestApiVersion { get; set; }
    }
}
