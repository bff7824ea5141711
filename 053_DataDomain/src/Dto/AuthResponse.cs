/*
 * Maps the authentication reply's service_status block, which holds details text, a numeric code
 * and rel/href links, and also carries two extra values that have no JSON names of their own.
 */
using Newtonsoft.Json;
using System;

namespace DataDomain.Dto
{
    public class AuthResponse
    {
        [JsonProperty("service_status")]
        public ServiceStatus ServiceStatus { get; set; }

        /// <summary>
        /// Newtonsoft.Json can bind this only by the property name itself, because it has no
        /// JsonProperty attribute.
        /// </summary>
        public string Headers_X_DD_AUTH_TOKEN { get; set; }
        /// <summary>
        /// Set to the current UTC time whenever the object is constructed, including during
        /// deserialization, unless the JSON supplies a value.
        /// </summary>
        public DateTime LastTokenUpdate { get; set; } = DateTime.UtcNow;
    }

    public class ServiceStatus
    {
        [JsonProperty("details")]
        public string Details { get; set; }

        [JsonProperty("code")]
        public int Code { get; set; }

        [JsonProperty("link")]
        public System.Collections.Generic.List<Link> Link { get; set; }
    }

    public class Link
    {
        [JsonProperty("rel")]
        public string Rel { get; set; }

        [JsonProperty("href")]
        public string Href { get; set; }
    }
}
