namespace Selrifen.Rubrik.Api
{
    /// <summary>
    /// The Rubrik Security Cloud's answer to a cluster token request: the session holding the token and its expiry.
    /// </summary>
    public class BearerTokenRSC
    {
        [Newtonsoft.Json.JsonProperty("session", Required = Newtonsoft.Json.Required.Always)]
        public BearerTokenRSCSession Session { get; set; }
    }

    public class BearerTokenRSCSession
    {
        [Newtonsoft.Json.JsonProperty("token", Required = Newtonsoft.Json.Required.Always)]
        public string Token { get; set; }

        [Newtonsoft.Json.JsonProperty("expiration", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime Expiration { get; set; }
    }
}
