/*
 * Holds the connection settings and login data for the API. From the configured base URL it
 * derives an IP-based form that is used for requests.
 */
using System;
using System.Net;

namespace AcronisCyberProtect.Api.Models
{
    public class RestApiCredential
    {
        private string _host;

        public string AcronisCyberProtectBaseURL { get; set; }

        public string Host
        {
            get
            {
                if (_host != null) return _host;

                var hostFirstIndexOf = AcronisCyberProtectBaseURL.IndexOf("://") + 3;
                var portIndex = AcronisCyberProtectBaseURL.IndexOf(':', hostFirstIndexOf);

                var host = portIndex == -1
                    ? AcronisCyberProtectBaseURL.Substring(hostFirstIndexOf)
                    : AcronisCyberProtectBaseURL.Substring(hostFirstIndexOf, portIndex - hostFirstIndexOf);

                var port = portIndex == -1 ? string.Empty : AcronisCyberProtectBaseURL.Substring(portIndex + 1);

                var address = IPAddress.TryParse(host, out var _)
                    ? host
                    : Dns.GetHostAddresses(host)[0].ToString();

                if (address.Contains(":")) address = $"[{address}]";

                _host = string.IsNullOrEmpty(port) ? address : $"{address}:{port}";

                return _host;
            }
        }

        /// <summary>
        /// The scheme and :// from the base URL followed by Host, so a name-based URL becomes its
        /// address-based equivalent.
        /// </summary>
        public string AcronisCyberProtectBaseIpUrl
        {
            get
            {
                var hostFirstIndexOf = AcronisCyberProtectBaseURL.IndexOf("://") + 3;
                return AcronisCyberProtectBaseURL.Substring(0, hostFirstIndexOf) + Host;
            }
        }

        public string Login { get; set; }
        public string Password { get; set; }

        public int RetryWaitTimeoutSeconds { get; set; }
        public int RetryCount { get; set; }

        public string Token { get; set; }

        public string AuthenticationLocation { get; set; }

        // Api timeout settings
        public int ApiRequestTimeoutSeconds { get; set; }
    }
}
