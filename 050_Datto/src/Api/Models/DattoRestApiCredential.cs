/*
 * Connection settings for the REST client: base URL, auth values, token, retry and paging limits,
 * plus host and URL strings derived from the base URL.
 */
namespace Datto.Api.Models
{
    public class DattoRestApiCredential
    {
        public string DattoBaseURL { get; set; }
        public string Host
        {
            get
            {
                // Host begins right after "://"; with an "https" scheme that is index 8. If the
                // URL lacks "://", IndexOf gives -1 and startIndex becomes 2.
                int startIndex = DattoBaseURL.IndexOf("://") + 3;
                int colonIndex = DattoBaseURL.IndexOf(':', startIndex);
                // The first colon after the scheme splits host from port, so "h:8443" yields host
                // "h" and port "8443"; everything after that colon is kept as the port.
                string host = colonIndex == -1 ? DattoBaseURL.Substring(startIndex) : DattoBaseURL.Substring(startIndex, colonIndex - startIndex);
                string port = colonIndex == -1 ? string.Empty : DattoBaseURL.Substring(colonIndex + 1);
                // With no colon, or a colon with nothing after it, only the host part is returned.
                return string.IsNullOrEmpty(port) ? host : $"{host}:{port}";
            }
        }
        public string DattoBaseIpUrl
        {
            get
            {
                int startIndex = DattoBaseURL.IndexOf("://") + 3;
                // Rebuilds the URL from the scheme prefix and Host.
                return DattoBaseURL.Substring(0, startIndex) + Host;
            }
        }

        public string BasicAuthorizationValue { get; set; }
        public int RetryWaitTimeoutSeconds { get; set; }
        public int RetryCount { get; set; }
        public string Token { get; set; }
        public string AuthenticationLocation { get; set; }
        public int PageSizeLimit { get; set; }
    }
}
