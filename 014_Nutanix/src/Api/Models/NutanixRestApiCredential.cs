/*
 * Holds the connection settings and session state for the REST client: base URL, login, retry
 * settings, and the token and authentication location that the client checks around each request.
 */
using System;

namespace Nutanix.Api.Models
{
    public class NutanixRestApiCredential
    {
        public string NutanixBaseURL { get; set; }
        public string Host 
        {
            get 
            {
                var splittedEndpoint = NutanixBaseURL.Split(new string[] {"://"}, StringSplitOptions.None);
                return splittedEndpoint[1];
            }
        }
        public string Login { get; set; }
        public string Password { get; set; }
        public int RetryWaitTimeoutSeconds { get; set; }
        public int RetryCount { get; set; }
        public string Token { get; set; }
        public string NtnxSessionMeta { get; set; }

        public string AuthenticationLocation { get; set; }

    }
}
