using Oci.Common;
using Oci.Common.Http;
using System.Text;
using System.Net.Http;
using System.Threading.Tasks;

namespace OracleCloud.Dal
{
    /// <summary>
    /// HTTP message handler that logs HTTP requests and responses for debugging
    /// Intercepts all HTTP traffic between the OCI SDK and OCI API endpoints
    /// </summary>
    public class LoggingHandler : System.Net.Http.DelegatingHandler
    {
        /// <summary>
        /// Intercepts and logs HTTP requests and responses
        /// </summary>
        /// <param name="request">The HTTP request message</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>HTTP response message</returns>
        protected override async Task<System.Net.Http.HttpResponseMessage> SendAsync(System.Net.Http.HttpRequestMessage request, System.Threading.CancellationToken cancellationToken)
        {
            // Log the request
            OracleCloud.Common.Utils.LogInfo($"\n{new string('=', 70)}");
            OracleCloud.Common.Utils.LogInfo($"REQUEST: {request.Method} {request.RequestUri}");
            OracleCloud.Common.Utils.LogInfo(new string('=', 70));

            // Send the request and get response
            System.Net.Http.HttpResponseMessage response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);

            // Read and buffer the response content
            byte[] responseContent = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
            // The whole body is buffered in memory and decoded as UTF-8, so binary responses are
            // logged as garbled text.
            string contentString = Encoding.UTF8.GetString(responseContent);

            // Log the response
            OracleCloud.Common.Utils.LogInfo($"\n{new string('=', 70)}");
            // Prints the numeric code followed by the enum name, for example "404 NotFound".
            OracleCloud.Common.Utils.LogInfo($"RESPONSE: {(int)response.StatusCode} {response.StatusCode}");
            OracleCloud.Common.Utils.LogInfo($"Content-Type: {response.Content.Headers.ContentType}");
            // This is the character count of the decoded text, not the byte length from the
            // headers; for multibyte UTF-8 content the two differ.
            OracleCloud.Common.Utils.LogInfo($"Content-Length: {contentString.Length}");
            OracleCloud.Common.Utils.LogInfo(new string('=', 70));
            OracleCloud.Common.Utils.LogInfo(contentString);
            OracleCloud.Common.Utils.LogInfo(new string('=', 70));

            // Reconstruct response with buffered content
            System.Net.Http.ByteArrayContent newContent = new System.Net.Http.ByteArrayContent(responseContent);

            // Copy original headers to new content
            foreach (var header in response.Content.Headers)
            {
                // Reading the content consumed the original stream, so the body is replaced with
                // the buffered bytes and the content headers are carried over so callers still see
                // the same Content-Type and length.
                newContent.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }

            response.Content = newContent;
            return response;
        }
    }
}
