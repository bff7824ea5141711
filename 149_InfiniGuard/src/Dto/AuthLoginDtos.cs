/*
 * Shapes the login reply: LoginResponse wraps a LoginResult in the shared envelope, and the result
 * carries roles, a name and per-user objects. SessionCookie is marked JsonIgnore, so Newtonsoft
 * neither reads nor writes it, and code that handles the response headers must fill it.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace InfiniGuard.Dto
{
    public sealed class LoginResponse : ApiEnvelope<LoginResult>
    {
    }

    public sealed class LoginResult
    {
        [JsonProperty("roles")]
        public List<string> Roles { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("user_objects")]
        public List<LoginUserObject> UserObjects { get; set; }

        // Parsed from Set-Cookie: JSESSIONID=...
        [JsonIgnore]
        public string SessionCookie { get; set; }
    }

    public sealed class LoginUserObject
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        /// <summary>
        /// Not nullable, so a missing id deserializes as 0.
        /// </summary>
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("role")]
        public string Role { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        /// <summary>
        /// Nullable, like the flags after it, so an absent field stays null and is not taken as 0
        /// or false.
        /// </summary>
        [JsonProperty("password_digest_version")]
        public int? PasswordDigestVersion { get; set; }

        [JsonProperty("enabled")]
        public bool? Enabled { get; set; }

        [JsonProperty("enforce_user_password_policy")]
        public bool? EnforceUserPasswordPolicy { get; set; }

        [JsonProperty("is_digest_sufficient")]
        public bool? IsDigestSufficient { get; set; }

        [JsonProperty("roles")]
        public List<string> Roles { get; set; }
    }
}
