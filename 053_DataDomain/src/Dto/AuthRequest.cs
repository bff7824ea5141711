/*
 * Login request body: the constructor wraps the given username and password in an AuthInfo, so
 * Newtonsoft.Json writes them nested as {"auth_info":{"username":...,"password":...}}.
 */
using Newtonsoft.Json;

namespace DataDomain.Dto
{
    public class AuthRequest
    {
        public AuthRequest(string user, string pass)
        {
            this.AuthInfo = new AuthInfo { Username = user, Password = pass };
        }

        [JsonProperty("auth_info")]
        public AuthInfo AuthInfo { get; set; }
    }

    public class AuthInfo
    {
        [JsonProperty("username")]
        public string Username { get; set; }

        [JsonProperty("password")]
        public string Password { get; set; }
    }
}
