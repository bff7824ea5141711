/*
 * Json.NET shapes for the web API's common reply envelope, its login payload and its error block,
 * plus the connection settings a client keeps. GeneralRsp carries the success flag and the error
 * next to an untyped data object. SynoAuthRespond holds the session id and token from a login.
 * SynoRestApiCredential holds the host, port, user, retry settings, session values and a cookie
 * container, and derives the API base address from them.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace SynoHyperBackup.Dto
{
    public class GeneralRsp
    {
        /// <summary>
        /// Left as a raw JObject so each caller can convert it to whichever response type it
        /// expects.
        /// </summary>
        [JsonProperty("data")]
        public JObject Data { get; set; }

        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("error")]
        public SynoErrorRespond Error { get; set; }
    }

    public class SynoAuthRespond
    {
        [JsonProperty("did")]
        public string DId { get; set; }
        [JsonProperty("device_id")]
        public string Device_Id { get; set; }
        [JsonProperty("is_portal_port")]
        public bool IsPortalPort { get; set; }
        /// <summary>
        /// Session id
        /// </summary>
        [JsonProperty("sid")]
        public string SId { get; set; }
        [JsonProperty("synotoken")]
        public string SynoToken { get; set; }
    }

    public class SynoErrorRespond
    {
        [JsonProperty("code")]
        public int Code { get; set; }
        [JsonProperty("errors")]
        public List<object> Errors { get; set; }
    }

    public class SynoRestApiCredential
    {
        public string WebConsoleURL { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public string APIPort { get; set; }
        public string BaseURL
        {
            get
            {
                string apiPort = APIPort;
                if (string.IsNullOrEmpty(apiPort))
                {
                    apiPort = this.UsesSSL ? "5001" : "5000";
                }
                return (this.UsesSSL ? "https://" : "http://") + WebConsoleURL + ":" + apiPort + "/webapi/";
            }
        }
        public int RetryWaitTimeoutSeconds { get; set; }
        public int RetryCount { get; set; }
        public string SynoToken { get; set; }
        public string SynoSid { get; set; }
        public string SynoDevice_Id { get; set; }

        public System.Net.CookieContainer CookieContainer { get; set; }

        public bool UsesSSL { get; set; }
    }
}
