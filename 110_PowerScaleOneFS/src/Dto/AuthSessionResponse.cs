/*
 * Holds one login session: the JSON fields of the session reply, plus the CSRF token and session
 * id that are taken from the cookies.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PowerScaleOneFS.Dto
{
    public class AuthSessionResponse
    {
        /// <summary>
        /// Set when the object is created, which is at deserialization, and used by IsAuthorized as
        /// the start of TimeoutAbsolute.
        /// </summary>
        public DateTime LastTokenUpdate { get; set; } = DateTime.UtcNow;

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
    }
}
