using System;
using System.Net;
using System.Net.Security;
using System.Security.Authentication;
using Newtonsoft.Json;

namespace Cohesity
{
    /// <summary>
    /// TLS settings and JSON parsing shared by the plugin's RequestManager and the storage connector (151).
    /// </summary>
    public static class Utils
    {
        private static readonly RemoteCertificateValidationCallback AcceptAllCertificates =
            (sender, certificate, chain, sslPolicyErrors) => true;

        /// <summary>
        /// Parses a reply body as T; a body that is a JSON string holding JSON is unwrapped first.
        /// </summary>
        public static T ParseJson<T>(string json)
        {
            var text = json;
            if (text.StartsWith("\""))
            {
                text = JsonConvert.DeserializeObject<string>(text);
            }
            return JsonConvert.DeserializeObject<T>(text);
        }

        /// <summary>
        /// Sets the process's protocols to the chosen setting and accepts the cluster's certificate (clusters
        /// usually serve a self-signed one); the callback is added once however often this runs.
        /// </summary>
        public static void EnsureSecurityProtocolAndValidationBypass(SecurityProtocolEnum securityProtocol)
        {
            ServicePointManager.SecurityProtocol = GetSecurityProtocol(securityProtocol);
            ServicePointManager.ServerCertificateValidationCallback -= AcceptAllCertificates;
            ServicePointManager.ServerCertificateValidationCallback += AcceptAllCertificates;
        }

        public static SecurityProtocolType GetSecurityProtocol(SecurityProtocolEnum securityProtocol)
        {
            switch (securityProtocol)
            {
                case SecurityProtocolEnum.DefaultTLS_1_2:
                    return SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
                case SecurityProtocolEnum.TLS_1_3:
                    return SecurityProtocolType.Tls13 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
                case SecurityProtocolEnum.TLS_1_1:
                    return SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
                default:
                    return SecurityProtocolType.SystemDefault;
            }
        }

        /// <summary>The same choice for an HttpClientHandler's own SslProtocols.</summary>
        public static SslProtocols GetSSLProtocol(SecurityProtocolEnum securityProtocol)
        {
            switch (securityProtocol)
            {
                case SecurityProtocolEnum.DefaultTLS_1_2:
                    return SslProtocols.Tls12 | SslProtocols.Tls11 | SslProtocols.Tls;
                case SecurityProtocolEnum.TLS_1_3:
                    return SslProtocols.Tls13 | SslProtocols.Tls12 | SslProtocols.Tls11 | SslProtocols.Tls;
                case SecurityProtocolEnum.TLS_1_1:
                    return SslProtocols.Tls11 | SslProtocols.Tls;
                default:
                    return SslProtocols.None;
            }
        }
    }
}
