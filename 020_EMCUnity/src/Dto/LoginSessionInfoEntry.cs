/*
 * Maps one entry of the login session collection, whose content describes the signed-in user,
 * their roles and the session's idle timeout. The repository reads only the idle timeout to decide
 * when a cached session must be renewed.
 */
namespace EMCUnity.Dto
{
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;

    public class LoginSessionInfoEntry
    {
        [JsonProperty("@base")]
        public string Base { get; set; }

        [JsonProperty("updated")]
        public DateTime Updated { get; set; }

        [JsonProperty("links")]
        public List<Link> Links { get; set; }

        [JsonProperty("content")]
        public LoginSessionInfoContent Content { get; set; }
    }

    public class LoginSessionInfoContent
    {
        [JsonProperty("domain")]
        public string Domain { get; set; }

        [JsonProperty("roles")]
        public List<Role> Roles { get; set; }

        [JsonProperty("user")]
        public User User { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// Seconds of inactivity allowed; the session check adds it to the last token update, and a
        /// missing key leaves 0.
        /// </summary>
        [JsonProperty("idleTimeout")]
        public int IdleTimeout { get; set; }

        [JsonProperty("isPasswordChangeRequired")]
        public bool IsPasswordChangeRequired { get; set; }
    }

    /// <summary>
    /// Roles and users carry only an id here.
    /// </summary>
    public class Role
    {
        [JsonProperty("id")]
        public string Id { get; set; }
    }

    public class User
    {
        [JsonProperty("id")]
        public string Id { get; set; }
    }
}
