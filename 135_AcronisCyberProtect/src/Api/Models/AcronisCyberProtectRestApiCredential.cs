/*
 * Holds the connection settings and credentials, and derives from the base URL the Host header
 * value and the IP-based URL used by the authentication steps.
 */
#nullable enable
using Selrifen.ManagedAPI;
using System;
using System.Net;

namespace AcronisCyberProtect.Api.Models
{
    public class AcronisCyberProtectRestApiCredential
    {
        public string? AcronisCyberProtectBaseURL { get; set; }

        public string Host
        {
            get
            {
                int protocolLength = AcronisCyberProtectBaseURL.IndexOf("://") + 3;
                int rawPortStart = AcronisCyberProtectBaseURL.IndexOf(':', protocolLength);

                var rawHost = rawPortStart == -1 ? AcronisCyberProtectBaseURL.Substring(protocolLength) : AcronisCyberProtectBaseURL.Substring(protocolLength, rawPortStart - protocolLength);
                var port = rawPortStart == -1 ? string.Empty : AcronisCyberProtectBaseURL.Substring(rawPortStart + 1);

                bool isValidIpAddress = IPAddress.TryParse(rawHost, out IPAddress parsedAddress);
                string ipOrHost = isValidIpAddress ? rawHost : Dns.GetHostAddresses(rawHost)[0].ToString();

                if (string.IsNullOrEmpty(port))
                {
                    return ipOrHost;
                }

                return $"{ipOrHost}:{port}";
            }
        }
        public string AcronisCyberProtectBaseIpUrl
        {
            get
            {
                int protocolLength = AcronisCyberProtectBaseURL.IndexOf("://") + 3;
                var protocol = AcronisCyberProtectBaseURL.Substring(0, protocolLength);
                return $"{protocol}{Host}";
            }
        }
        public string? Login { get; set; }
        public string? Password { get; set; }
        public int RetryWaitTimeoutSeconds { get; set; }
        public int RetryCount { get; set; }
        public string? Token { get; set; }
        public string? AuthenticationLocation { get; set; }
        public int ApiRequestTimeoutSeconds { get; set; }
    }
}
