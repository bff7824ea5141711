/*
 * Runs authenticated JSON GET requests against a base URL and deserializes the responses with
 * Json.NET. ExecuteGetRequest routes each request through a capture layer that can replay a stored
 * result for a tag or record a fresh one, then blocks for the result. Each attempt builds a new
 * HttpClient, adds the query string, and retries only on gateway timeouts up to the configured
 * count; other failures throw with the status, body and headers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Newtonsoft.Json;
using System.Web;

namespace NetApp.RestApiCollections.Api;

using Model;

public class NetAppRequestManager
{
    private readonly int _requestTimeoutInMinutes;
    private readonly int _requestMaxRetry;
    private readonly int _requestRetryTimeOutSeconds;
    private readonly Uri _baseAddress;
    private readonly AuthToken _authToken;
    private readonly string _captureName;

    public virtual LoggerWrapper _Logger { get; }

    /// <summary>
    /// A non-positive timeout throws, a non-positive retry count falls back to 5, and a
    /// non-positive delay falls back to 10 seconds. Relative request paths resolve against the
    /// absolute base URL by standard URI rules, so a base path without a trailing slash loses its
    /// last segment.
    /// </summary>
    public NetAppRequestManager(string apiBaseUrl, AuthToken authToken, LoggerWrapper logger,
        int requestTimeoutInMinutes, int requestMaxRetry, int requestRetryTimeOutSeconds, string captureName)
    {
        if (requestTimeoutInMinutes <= 0)
        {
            string msg = $"Invalid value {requestTimeoutInMinutes} for RequestTimeoutInMinutes property";
            Logger.LogDomError(msg);
            throw new Exception(msg);
        }

        _requestTimeoutInMinutes = requestTimeoutInMinutes;
        _requestMaxRetry = requestMaxRetry > 0 ? requestMaxRetry : 5;
        _requestRetryTimeOutSeconds = requestRetryTimeOutSeconds > 0 ? requestRetryTimeOutSeconds : 10;
        _baseAddress = new Uri(apiBaseUrl);
        _authToken = authToken;
        _Logger = logger;
        _captureName = captureName;
    }

    /// <summary>
    /// Blocks on the async pipeline with GetAwaiter().GetResult(), so exceptions surface unwrapped,
    /// and passes no cancellation.
    /// </summary>
    public T ExecuteGetRequest<T>(
        string methodUrl,
        string captureTag,
        Dictionary<string, string> requestParams
    ) where T : class, new()
    {
        return ExecuteCapturedMethod(
            async () => await ExecuteGetRequestAsync<T>(methodUrl, requestParams, CancellationToken.None),
            captureTag, _captureName).GetAwaiter().GetResult();
    }

    /// <summary>
    /// With an empty capture name the request simply runs. Otherwise a tag in playback returns its
    /// stored data-contract form with no request, and a tag being captured stores the fresh result
    /// once the request succeeds.
    /// </summary>
    private async Task<T> ExecuteCapturedMethod<T>(Func<Task<T>> mapperFunc, string tag, string captureName)
    {
        if(captureName == "")
            return await mapperFunc();

        CaptureUtil capture = CaptureUtil.Get(captureName);
        if (capture.PlayingBack(tag))
            return capture.DataContractDeserializeObject<T>(capture.ReadPlayback(tag));

        T mapped = await mapperFunc();
        if (capture.Capturing(tag))
            capture.WriteCapture(tag, capture.DataContractSerializeObject(mapped));
        return mapped;
    }


    private async Task<T> ExecuteGetRequestAsync<T>(string methodUrl, Dictionary<string, string> requestParams, CancellationToken token) where T : class, new()
    {
        // Counts attempts; with the default of 5, five gateway timeouts in a row end the loop.
        int retryCount = 0;
        do
        {
            using (var client = GetHttClient())
            {
                client.DefaultRequestHeaders.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                client.DefaultRequestHeaders.Add("Authorization", _authToken.TokenType + " " + _authToken.AccessToken);

                string requestUri;

                // Each parameter becomes "&key=value" with only the value URL-encoded; the leading
                // '&' is dropped and the rest follows "/?", so "storage/volumes" with
                // max_records=10 becomes "storage/volumes/?max_records=10".
                if (requestParams != null && requestParams.Any())
                {
                    requestUri = requestParams.Aggregate(new StringBuilder(""), (sb, prop) =>
                        sb.Append("&" + prop.Key + "=" + HttpUtility.UrlEncode(prop.Value))).ToString();
                    requestUri = requestUri[1..];
                    requestUri = methodUrl + "/?" + requestUri;
                }
                else
                    requestUri = methodUrl;

                _Logger.LogInfo(
                    $"{DateTime.UtcNow:o}: Executing NetApp REST API GET request with the next URL: {_baseAddress}{requestUri}.{Environment.NewLine}");
                using (var response = await client.GetAsync(requestUri).ConfigureAwait(false))
                {
                    // Response and content headers are merged into one map, content headers
                    // overwriting equal keys; the map is used only in the exception.
                    Dictionary<string, IEnumerable<string>> headers = response.Headers
                        .ToDictionary(h_ => h_.Key, h_ => h_.Value);
                    if (response.Content != null && response.Content.Headers != null)
                    {
                        foreach (var header in response.Content.Headers)
                        {
                            headers[header.Key] = header.Value;
                        }
                    }

                    // The body is read before the status check so a failure can carry it in the
                    // log or the exception.
                    var r = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (response.IsSuccessStatusCode)
                    {
                        return ParseJson<T>(r);
                    }
                    else
                    {
                        // Only 504 is retried, after a fixed delay that also runs after the final
                        // attempt before the loop gives up.
                        if (response.StatusCode == System.Net.HttpStatusCode.GatewayTimeout)
                        { // wait before retrying
                            _Logger.LogInfo(
                                $"{DateTime.UtcNow:o}: Delay for {_requestRetryTimeOutSeconds}, and retry count [{retryCount+1}] " +
                                $"for {requestUri} - http error message is: {r}");
                            await Task.Delay(new TimeSpan(0,0,_requestRetryTimeOutSeconds));
                        }
                        else
                            throw new NetAppApiException(
                                $"HTTP status code: {response.StatusCode} ({(int)response.StatusCode}). " +
                                $"URL: {_baseAddress}{requestUri}",
                                (int)response.StatusCode, r, headers);
                    }
                }
            }

            retryCount++;
        } while (retryCount < _requestMaxRetry);

        // Reached only when every attempt got a gateway timeout; exceptions thrown by GetAsync
        // itself, such as a client timeout, leave the loop without a retry.
        throw new Exception("Retry attempts to " + methodUrl + " ended");
    }

    /// <summary>
    /// Virtual; each call makes a fresh client and handler with the base address and a timeout in
    /// minutes, and the caller disposes it.
    /// </summary>
    public virtual HttpClient GetHttClient()
    {
        var client = new HttpClient(GetHttpHandler());
        client.BaseAddress = _baseAddress;
        client.Timeout = TimeSpan.FromMinutes(_requestTimeoutInMinutes);
        return client;
    }

    private HttpClientHandler GetHttpHandler()
    {
        var handler = new HttpClientHandler();

        return handler;
    }

    /// <summary>
    /// UTF-8 encodes the text and returns its Base64 form, so "ab" gives "YWI=".
    /// </summary>
    public static string ToBase64String(string value)
    {
        var asBytes = Encoding.UTF8.GetBytes(value);
        return Convert.ToBase64String(asBytes);
    }

    private T ParseJson<T>(string json) where T : class, new()
    {
        var content = json;
        // A body starting with a quote is a JSON string literal; it is first unwrapped to its
        // inner text, which is then parsed as T.
        if (content.StartsWith("\"")) // workaround for json string value that starts and ends with \"
        {
            content = JsonConvert.DeserializeObject<string>(content);
        }

        return JsonConvert.DeserializeObject<T>(content);
    }
}
