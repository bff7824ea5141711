/*
 * Holds the session data returned by authentication, deserialized by Newtonsoft.Json from
 * snake_case keys. CsrfToken and SessionId have no JsonProperty name, so they bind only to keys
 * that match their C# names.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PowerScaleOneFS.Dto
{
    public class AuthSessionResponse
    {
        [JsonProperty("services")]
        public List<string> Services { get; set; }

        [JsonProperty("timeout_absolute")]
        public int TimeoutAbsolute { get; set; }

        [JsonProperty("timeout_inactive")]
        public int TimeoutInactive { get; set; }

        [JsonProperty("username")]
        public string Username { get; set; }
        public string CsrfToken { get; set; }
        public string SessionId { get; set; }

        /// <summary>
        /// Set to the UTC time the object is created, including during deserialization, unless it
        /// is assigned a new value.
        /// </summary>
        public DateTime LastTokenUpdate { get; set; } = DateTime.UtcNow;

    }
}
