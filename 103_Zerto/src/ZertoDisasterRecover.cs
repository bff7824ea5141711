/*
 * Defines the JSON data contracts for alerts, events, entity links and the authentication token.
 * Newtonsoft.Json maps server property names to these members through JsonProperty attributes.
 * Alerts and events refer to VPGs, sites and other entities through Link, ApiLink and VpgLink
 * objects instead of embedding them.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.ExceptionServices;
using System.Web;

namespace Zerto
{
    /// <summary>
    /// Zerto alert.
    /// </summary>
    public class Alert
    {
        /// <summary>
        /// The same Link shape serves the alert's own reference and, below, its Site and each entry
        /// of AffectedVpgs.
        /// </summary>
        [JsonProperty("Link")]
        public Link Link { get; set; }
        [JsonProperty("Level")]
        public string Level { get; set; }
        [JsonProperty("Entity")]
        public string Entity { get; set; }
        [JsonProperty("IsDismissed")]
        public bool IsDismissed { get; set; }
        [JsonProperty("HelpIdentifier")]
        public string HelpIdentifier { get; set; }
        [JsonProperty("Site")]
        public Link Site { get; set; }
        [JsonProperty("Description")]
        public string Description { get; set; }
        /// <summary>
        /// Bound as a DateTime, so Newtonsoft.Json must be able to parse the server's timestamp
        /// text or deserialization fails.
        /// </summary>
        [JsonProperty("TurnedOn")]
        public DateTime TurnedOn { get; set; }
        [JsonProperty("AffectedVpgs")]
        public List<Link> AffectedVpgs { get; set; }
        /// <summary>
        /// Typed as object, so each entry is kept as a raw JSON token and can hold any shape.
        /// </summary>
        [JsonProperty("AffectedZorgs")]
        public List<object> AffectedZorgs { get; set; }
    }

    public class Link
    {
        [JsonProperty("rel")]
        public string Rel { get; set; }
        [JsonProperty("href")]
        public string Href { get; set; }
        [JsonProperty("type")]
        public string Type { get; set; }
        [JsonProperty("identifier")]
        public string Identifier { get; set; }
    }

    /// <summary>
    /// Zerto event.
    /// </summary>
    public class Event
    {
        [JsonProperty("Link")]
        public ApiLink Link { get; set; }
        [JsonProperty("EventIdentifier")]
        public string EventIdentifier { get; set; }
        [JsonProperty("Description")]
        public string Description { get; set; }
        [JsonProperty("OccurredOn")]
        public DateTime OccurredOn { get; set; }
        /// <summary>
        /// The JSON key is literally "Link_{0}", braces included. Newtonsoft.Json applies no
        /// formatting to property names.
        /// </summary>
        [JsonProperty("Link_{0}")]
        public ApiLink Link0 { get; set; }
        [JsonProperty("EventType")]
        public int EventType { get; set; }
        [JsonProperty("Vpgs")]
        public List<VpgLink> Vpgs { get; set; }
        [JsonProperty("HelpLink")]
        public string HelpLink { get; set; }
        [JsonProperty("SiteName")]
        public string SiteName { get; set; }
        [JsonProperty("SiteIdentifier")]
        public string SiteIdentifier { get; set; }
        /// <summary>
        /// Declared as Object so null, strings or nested objects all deserialize without a type
        /// mismatch. ZorgIdentifier below is the same.
        /// </summary>
        [JsonProperty("ZorgName")]
        public Object ZorgName { get; set; }
        [JsonProperty("ZorgIdentifier")]
        public Object ZorgIdentifier { get; set; }
        [JsonProperty("EventCompletedSuccessfully")]
        public bool EventCompletedSuccessfully { get; set; }
        [JsonProperty("EntityType")]
        public int EntityType { get; set; }
        [JsonProperty("EventCategory")]
        public string EventCategory { get; set; }
        [JsonProperty("UserName")]
        public string UserName { get; set; }
        [JsonProperty("RelatedEntities")]
        public RelatedEntities RelatedEntities { get; set; }
    }

    public class VpgLink
    {
        [JsonProperty("VpgIdentifier")]
        public string VpgIdentifier { get; set; }
        [JsonProperty("VpgName")]
        public string VpgName { get; set; }
        [JsonProperty("Link_{0}")]
        public ApiLink Link0 { get; set; }
    }

    public class ApiLink
    {
        /// <summary>
        /// Unlike Link.Rel, this is Object, so a non-string rel value still deserializes.
        /// </summary>
        [JsonProperty("rel")]
        public Object Rel { get; set; }
        [JsonProperty("href")]
        public string Href { get; set; }
        [JsonProperty("type")]
        public string Type { get; set; }
        [JsonProperty("identifier")]
        public string Identifier { get; set; }
    }

    public class RelatedEntities
    {
        [JsonProperty("Vpgs")]
        public List<ApiLink> Vpgs { get; set; }
        [JsonProperty("Sites")]
        public List<ApiLink> Sites { get; set; }
        [JsonProperty("Hosts")]
        public List<object> Hosts { get; set; }
        [JsonProperty("Zorgs")]
        public List<object> Zorgs { get; set; }
        [JsonProperty("Alerts")]
        public List<object> Alerts { get; set; }
        [JsonProperty("FlrSessions")]
        public object FlrSessions { get; set; }
        [JsonProperty("Repositories")]
        public object Repositories { get; set; }
    }

    // Authentication response
    public class AuthenticationResponse
    {
        /// <summary>
        /// Maps the response's access_token field onto Token.
        /// </summary>
        [JsonProperty("access_token")]
        public string Token { get; set; }
    }
}
