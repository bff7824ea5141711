/*
 * Builds an HttpClientHandler for a chosen TLS level and proxy mode. GetProxyHandle maps the
 * protocol choice twice. It sets SslProtocols on the new handler and SecurityProtocolType on
 * ServicePointManager, which is process-wide and so affects later requests across the process, not
 * only this handler's. The proxy mode then selects the OS proxy, an explicit host and port, or no
 * proxy.
 */
using System.Net;
using System.Net.Http;
using System.Security.Authentication;

namespace Selrifen.Ticketing.Common
{
    public enum ProxyServer
    {
        OsSettings,
        No,
        Yes
    }

    public enum SecurityProtocolEnum
    {
        TLS_1_3,
        DefaultTLS_1_2,
        TLS_1_1,
        SystemDefault
    }

    public class Security
    {
        private static SecurityProtocolType GetSecurityProtocol(SecurityProtocolEnum securityProtocol)
        {
            switch (securityProtocol)
            {
                case SecurityProtocolEnum.DefaultTLS_1_2:
                    // Each choice enables its own version plus every lower one. For example,
                    // DefaultTLS_1_2 also allows TLS 1.0 and 1.1.
                    return SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

                case SecurityProtocolEnum.TLS_1_3:
                    return SecurityProtocolType.Tls13 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 |
                           SecurityProtocolType.Tls;

                case SecurityProtocolEnum.TLS_1_1:
                    return SecurityProtocolType.Tls | SecurityProtocolType.Tls11;

                default:
                    // SystemDefault and any value not listed leave protocol selection to the
                    // operating system.
                    return SecurityProtocolType.SystemDefault;
            }
        }

        private static SslProtocols GetSSLProtocol(SecurityProtocolEnum securityProtocol)
        {
            switch (securityProtocol)
            {
                case SecurityProtocolEnum.DefaultTLS_1_2:
                    return SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12;

                case SecurityProtocolEnum.TLS_1_3:
                    return SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12 |
                           SslProtocols.Tls13;

                case SecurityProtocolEnum.TLS_1_1:
                    return SslProtocols.Tls | SslProtocols.Tls11;

                default:
                    // SslProtocols.None likewise lets the operating system pick the version.
                    return SslProtocols.None;
            }
        }

        public static HttpClientHandler GetProxyHandle(SecurityProtocolEnum securityProtocol,
            ProxyServer useProxyServer, string proxyServerHostName, string proxyPort)
        {
            var handler = new HttpClientHandler();

            handler.SslProtocols = GetSSLProtocol(securityProtocol);

            ServicePointManager.SecurityProtocol = GetSecurityProtocol(securityProtocol);

            // A ProxyServer value outside the three handled here leaves the handler's default
            // proxy settings unchanged.
            if (useProxyServer == ProxyServer.OsSettings)
            {
                handler.Proxy = WebRequest.GetSystemWebProxy();
            }
            else if (useProxyServer == ProxyServer.Yes)
            {
                int port;
                // An empty host or an unparsable port, such as "80a", falls back to the system
                // proxy instead of failing.
                if (!string.IsNullOrEmpty(proxyServerHostName) && int.TryParse(proxyPort, out port))
                {
                    var webProxy = new WebProxy(proxyServerHostName, port);
                    handler.Proxy = webProxy;
                }
                else
                {
                    handler.Proxy = WebRequest.GetSystemWebProxy();
                }
            }
            else if (useProxyServer == ProxyServer.No)
            {
                // With UseProxy false, requests go direct no matter what Proxy holds.
                handler.UseProxy = false;
                handler.Proxy = null;
            }

            return handler;
        }
    }
}
