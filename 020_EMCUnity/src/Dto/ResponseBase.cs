/*
 * Models the envelope shared by Unity collection responses: base, update time, links, and a list
 * of entries whose type each derived response sets. Link holds one relation name and its address.
 */
namespace EMCUnity.Dto
{
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;

    public class ResponseBase<T>
    {
        [JsonProperty("@base")]
        public string Base { get; set; }

        [JsonProperty("updated")]
        public DateTime Updated { get; set; }

        [JsonProperty("links")]
        public List<Link> Links { get; set; }

        /// <summary>
        /// Null when the JSON has no entries key, so callers use null-conditional access before
        /// Count.
        /// </summary>
        [JsonProperty("entries")]
        public List<T> Entries { get; set; }
    }

    public class Link
    {
        [JsonProperty("rel")]
        public string Rel { get; set; }

        [JsonProperty("href")]
        public string Href { get; set; }
    }
}
