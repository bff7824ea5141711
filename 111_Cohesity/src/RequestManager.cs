/*
 * Sends blocking HTTP requests to one host through three clients that differ only in base path,
 * after authenticating once in the constructor. The constructor stores a credential chosen by
 * AuthenticationType: the API key as given, or a bearer token or session id obtained by a login
 * POST. AddAuthenticationTypeHeader puts that credential on every GET, while POSTs carry only the
 * Accept header. Each request clears the chosen shared client's default headers and rebuilds them,
 * so headers never carry over between calls. GETs come in two forms: the TokenResponse path
 * reports HTTP failure without throwing and retries it, and the raw-string path throws on HTTP
 * failure and retries only timeouts.
 */
using Selrifen.ManagedAPI;
using Cohesity.Factory;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Script.Serialization;

namespace Cohesity
{
  #region Classes
  internal class RequestManager
  {
    private const long PageSize = 1000000L;

    /// <summary>
    /// Request timeout in seconds, applied to all three clients.
    /// </summary>
    public const int HttpClientTimeoutSeconds = 60;
    /// <summary>
    /// Pause in milliseconds between retry attempts, passed to Thread.Sleep.
    /// </summary>
    public const int WaitTimeToRetry = 1000;
    /// <summary>
    /// Text placed in exception messages when retries run out after timeouts.
    /// </summary>
    public const string HttpTimeOut = "HTTP Status 408 - Request Timeout";
    /// <summary>
    /// Set once in the constructor: the API key, bearer token or session id, depending on
    /// _authenticationType; null for any other type.
    /// </summary>
    private readonly string _accessToken;
    private ObjectFactory _objectFactory = new ObjectFactory();
    private AuthenticationType _authenticationType;
    /// <summary>
    /// Set only for Bearer; used as the scheme word in front of the token in the Authorization
    /// header.
    /// </summary>
    private readonly string _tokenType;
    private JavaScriptSerializer _serializer;
    /// <summary>
    /// The three clients share one handler and host but have different base paths; GetHttpClient
    /// picks one per request.
    /// </summary>
    private readonly HttpClient _publicApiClient;
    private readonly HttpClient _internalApiClient;
    private readonly HttpClient _v2ApiClient;

    /// <summary>
    /// Kept so GetHttpClient can apply the same protocol setting again before each request.
    /// </summary>
    private SecurityProtocolEnum _securityProtocol;

    /// <summary>
    /// Order matters here: the clients and serializer must exist before the switch, because the
    /// Bearer and Session logins call ExecutePostRequest, which uses both.
    /// </summary>
    public RequestManager(
        string apiHostName,
        string userName,
        string password,
        string domain,
        AuthenticationType authenticationType,
        string apiKey,
        SecurityProtocolEnum securityProtocol)
    {
      _securityProtocol = securityProtocol;

      Utils.EnsureSecurityProtocolAndValidationBypass(_securityProtocol);

      var httpClientHandler = new HttpClientHandler();
      // The handler's allowed SSL protocols come from the same setting that was just applied.
      httpClientHandler.SslProtocols = Utils.GetSSLProtocol(_securityProtocol);

      // Relative method names are appended after the trailing slash of these base paths, so the
      // final segment of each base path is kept when a request is resolved.
      _publicApiClient =
        new HttpClient(httpClientHandler)
        {
          BaseAddress = new Uri("https://" + apiHostName + "/irisservices/api/v1/public/"),
          Timeout = TimeSpan.FromSeconds(RequestManager.HttpClientTimeoutSeconds)
        };

      _internalApiClient =
        new HttpClient(httpClientHandler)
        {
          BaseAddress = new Uri("https://" + apiHostName + "/irisservices/api/v1/"),
          Timeout = TimeSpan.FromSeconds(RequestManager.HttpClientTimeoutSeconds)
        };

      _v2ApiClient =
        new HttpClient(httpClientHandler)
        {
          BaseAddress = new Uri("https://" + apiHostName + "/v2/"),
          Timeout = TimeSpan.FromSeconds(RequestManager.HttpClientTimeoutSeconds)
        };

      _serializer = new JavaScriptSerializer();
      // Raises the length limit for the JSON bodies this serializer writes for POSTs.
      _serializer.MaxJsonLength = Int32.MaxValue;

      this._authenticationType = authenticationType;

      string accessToken = null;
      switch (_authenticationType)
      {
        // ApiKey needs no login request; the key is used as the credential directly.
        case AuthenticationType.ApiKey:
          accessToken = apiKey;
          break;
        case AuthenticationType.Bearer:
          // Bearer posts the credentials to the public client's accessTokens method and keeps both
          // the token and its type for the header.
          var accessTokenResponse = this.GetAccessToken(userName, password, domain);
          accessToken = accessTokenResponse.AccessToken;
          this._tokenType = accessTokenResponse.TokenType;
          break;
        case AuthenticationType.Session:
          // Session posts to the v2 client, because isV2ApiRequest takes precedence over
          // isPublicApiRequest in GetHttpClient.
          var session = this.GetSession(userName, password, domain);
          accessToken = session.SessionId;
          break;
        // Any other type leaves the credential null, and AddAuthenticationTypeHeader then adds no
        // header.
        default:
          break;
      }
      this._accessToken = accessToken;
    }

    private AccessTokenResponse GetAccessToken(string userName, string password, string domain)
    {
      // Serialized as a JSON object with the keys username, password and domain.
      var parms = new
      {
        username = userName,
        password = password,
        domain = domain,
      };

      // A non-success status throws ApplicationException carrying the server's error message, so a
      // failed login stops the constructor.
      var accessTokenResponse = ExecutePostRequest<AccessTokenResponse>(
          "accessTokens",
          parms,
          isPublicApiRequest: true);
      return accessTokenResponse;
    }

    private SessionResponse GetSession(string userName, string password, string domain)
    {
      var parms = new
      {
        username = userName,
        password = password,
        domain = domain,
      };

      var sessionResponse = ExecutePostRequest<SessionResponse>(
          "users/sessions",
          parms,
          isPublicApiRequest: true, isV2ApiRequest: true);

      return sessionResponse;
    }
    /// <summary>
    /// Selection order: the v2 flag wins, then the public flag, else the internal client; for
    /// example (true, true) yields the v2 client and (false, false) the internal one.
    /// </summary>
    private HttpClient GetHttpClient(bool isPublicApiRequest, bool isV2ApiRequest = false)
    {
      // Applied again on every request, not only at construction.
      Utils.EnsureSecurityProtocolAndValidationBypass(_securityProtocol);

      HttpClient httpClient;
      if (isV2ApiRequest)
      {
        httpClient = _v2ApiClient;
      }
      else if (isPublicApiRequest)
      {
        httpClient = _publicApiClient;
      }
      else
      {
        httpClient = _internalApiClient;
      }

      return httpClient;
    }
    /// <summary>
    /// Serializes requestParams as the JSON body, posts it and blocks for the reply; a success body
    /// is parsed into T, otherwise the body is parsed as ErrorResponse and its Message is thrown as
    /// ApplicationException.
    /// </summary>
    public T ExecutePostRequest<T>(string webMethod, object requestParams, bool isPublicApiRequest = true, bool isV2ApiRequest = false)
        where T : class, new()
    {
      var returnedObject = default(T);

      var httpClient = GetHttpClient(isPublicApiRequest, isV2ApiRequest);

      // Clearing drops headers left on this shared client by an earlier request, including any
      // credential, so posts go out with the Accept header only.
      httpClient.DefaultRequestHeaders.Clear();
      httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

      var content = new StringContent(_serializer.Serialize(requestParams), Encoding.UTF8, "application/json");

      Logger.LogInfo($"{DateTime.UtcNow:o}: Executing Post request through Cohesity API: " +
          $"{httpClient.BaseAddress}" +
          $"{webMethod}" +
          $"{Environment.NewLine}"
          );
      using (var asyncPost = httpClient.PostAsync(webMethod, content))
      {
        // Blocks until the response arrives; a client timeout surfaces here as an exception
        // wrapping a cancelled task.
        asyncPost.Wait();

        using (var readAsString = asyncPost.Result.Content.ReadAsStringAsync())
        {
          readAsString.Wait();

          var json = readAsString.Result;

          if (asyncPost.Result.IsSuccessStatusCode)
          {
            returnedObject = Utils.ParseJson<T>(json);
          }
          else
          {
            // An error body must parse as ErrorResponse; the server's message becomes the
            // exception text.
            var errorResponse = Utils.ParseJson<ErrorResponse>(json);
            throw new ApplicationException(errorResponse.Message);
          }
        }
      }
      return returnedObject;
    }

    /// <summary>
    /// Repeats single GETs until one reports success, up to maxRetryAttempt times. Unlike the
    /// raw-string path, a non-success status is retried rather than thrown. Example with 3 tries
    /// that all fail: fail, sleep, fail, sleep, fail, sleep, then an ApplicationException naming
    /// the last URI and body.
    /// </summary>
    internal TokenResponse ExecuteGetRequestTokenByForce(
     string methodUrl,
     Dictionary<string, string> requestParams,
     bool isPublicApiRequest = true,
     bool isV2ApiRequest = false,
     int maxRetryAttempt = 3,
     Dictionary<string, string> requestHeaders = null
    )
    {
      TokenResponse tokenResponse = null;
      for (int tryCount = 0; tryCount < maxRetryAttempt; tryCount++)
      {
        try
        {
          tokenResponse = this.ExecuteGetRequestToken(methodUrl, requestParams, isPublicApiRequest, isV2ApiRequest, requestHeaders);

          if (tokenResponse.Success)
          {
            return tokenResponse;
          }

          // Runs after every non-success reply, including the last, before the loop ends.
          Thread.Sleep(WaitTimeToRetry);
        }
        catch (Exception ex)
        {
          // Only timeouts, which Wait wraps around a TaskCanceledException, are retried; on the
          // final try they become an ApplicationException with the timeout text, and other
          // exceptions propagate at once.
          if (ex.InnerException is TaskCanceledException)
          {
            if (tryCount == maxRetryAttempt - 1)
            {
              throw new ApplicationException($"Error GetRequest {methodUrl} - {RequestManager.HttpTimeOut} - {ex.Message}", ex);
            }

            Thread.Sleep(WaitTimeToRetry);
          }
          else
          {
            throw ex;
          }
        }
      }

      // Reached when every try returned non-success, or when maxRetryAttempt is zero or less so
      // the loop never ran and tokenResponse is null; the message then falls back to methodUrl.
      if (tokenResponse == null || !tokenResponse.Success)
      {
        throw new ApplicationException($"Error GetRequest {(tokenResponse?.RequestUri ?? methodUrl)} - {tokenResponse?.Token}");
      }

      return tokenResponse;
    }
    /// <summary>
    /// Adds one header for the active scheme: apiKey with the key, Authorization as the token type,
    /// a space and the token, or session-id. Callers clear the default headers first, so each
    /// request carries a single copy.
    /// </summary>
    internal HttpClient AddAuthenticationTypeHeader(HttpClient httpClient)
    {
      //http://docs.cohesity.com/apidocs/athens/Content/API/access.htm
      switch (_authenticationType)
      {
        case AuthenticationType.ApiKey:
          httpClient.DefaultRequestHeaders.Add("apiKey", _accessToken);
          break;
        case AuthenticationType.Bearer:
          httpClient.DefaultRequestHeaders.Add("Authorization", this._tokenType + " " + _accessToken);
          break;
        case AuthenticationType.Session:
          httpClient.DefaultRequestHeaders.Add("session-id", this._accessToken);
          break;
        default:
          break;
      }

      return httpClient;
    }

    /// <summary>
    /// Builds the final URL, sends one blocking GET, logs its duration, and returns status, body
    /// and URL in a TokenResponse without throwing on an HTTP failure status.
    /// </summary>
    internal TokenResponse ExecuteGetRequestToken(
    string methodUrl,
    Dictionary<string, string> requestParams,
    bool isPublicApiRequest,
    bool isV2ApiRequest,
    Dictionary<string, string> requestHeaders
    )
    {
      var httpClient = GetHttpClient(isPublicApiRequest, isV2ApiRequest);
      httpClient.DefaultRequestHeaders.Clear();
      httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
      httpClient = AddAuthenticationTypeHeader(httpClient);

      string methodUrlFinal;

      // Caller-supplied headers are added after the credential header.
      if (requestHeaders?.Any() == true)
      {
        foreach (var parameter in requestHeaders)
        {
          httpClient.DefaultRequestHeaders.Add(parameter.Key, parameter.Value);
        }
      }

      // Example: {a=1, b="x y"} in enumeration order builds "&a=1&b=x+y", the leading "&" is
      // dropped, and the result is methodUrl + "/?a=1&b=x+y"; only values are URL-encoded, keys go
      // in as given.
      if (requestParams?.Any() == true)
      {
        string parameters = requestParams.Aggregate(new StringBuilder(""), (sb, prop) =>
                                                    sb.Append("&" + prop.Key + "=" + HttpUtility.UrlEncode(prop.Value))).ToString();
        parameters = parameters.Substring(1, parameters.Length - 1);
        methodUrlFinal = methodUrl + "/?" + parameters;
      }
      else
      {
        methodUrlFinal = methodUrl;
      }


      Logger.LogDebug($"{DateTime.UtcNow:o}: Cohesity RESTful API request - {methodUrlFinal}");

      var stopWatch = new
          Stopwatch();
      stopWatch.Start();

      using (var asyncGet = httpClient.GetAsync(methodUrlFinal))
      {
        asyncGet.Wait();
        stopWatch.Stop();
        var duration = (double)stopWatch.Elapsed.TotalMilliseconds;
        Logger.LogDebug($"REQUEST {methodUrlFinal} DURATION - {duration} milliseconds.");
        using (var readAsString = asyncGet.Result.Content.ReadAsStringAsync())
        {
          readAsString.Wait();
          // A null body becomes empty, so HasData reports false for it.
          return new TokenResponse(asyncGet.Result.IsSuccessStatusCode, readAsString.Result ?? string.Empty, methodUrlFinal);
        }
      }
    }

    /// <summary>
    /// Delegates to the retry method with a fixed three attempts.
    /// </summary>
    internal string ExecuteGetRequestReturningRawString(
    string methodUrl,
    Dictionary<string, string> requestParams,
    bool isPublicApiRequest,
    bool isV2ApiRequest,
    Dictionary<string, string> requestHeaders
    )
    {
      string json = ExecuteGetRequestReturningRawStringWithRetry(methodUrl, requestParams, isPublicApiRequest, isV2ApiRequest, 3, requestHeaders);

      return json;
    }

    /// <summary>
    /// Retries only when the failure wraps a TaskCanceledException, as a client timeout does,
    /// sleeping between tries; an HTTP error status throws from the inner method and is rethrown
    /// without retrying.
    /// </summary>
    internal string ExecuteGetRequestReturningRawStringWithRetry(
        string methodUrl,
        Dictionary<string, string> requestParams,
        bool isPublicApiRequest,
        bool isV2ApiRequest,
        int maxRetryAttempt,
        Dictionary<string, string> requestHeaders
        )
    {
      // Zero or less would skip the loop entirely, so it is rejected before any request.
      if (maxRetryAttempt <= 0)
      {
        throw new ArgumentOutOfRangeException(nameof(maxRetryAttempt), maxRetryAttempt, $"{nameof(maxRetryAttempt)} must be greater than zero.");
      }

      for (int tryCount = 0; tryCount < maxRetryAttempt; tryCount++)
      {
        try
        {
          return ExecuteGetRequestReturningRawStringInternal(
              methodUrl,
              requestParams,
              isPublicApiRequest,
              isV2ApiRequest,
              requestHeaders
              );
        }
        catch (Exception ex)
        {
          if (ex.InnerException is TaskCanceledException)
          {
            if (tryCount == maxRetryAttempt - 1)
            {
              throw new ApplicationException(
                  $"Error GetRequest {methodUrl} - {HttpTimeOut} - {ex.Message}",
                  ex
                  );
            }

            Thread.Sleep(WaitTimeToRetry);
          }
          else
          {
            throw;
          }
        }
      }

      //if maxRetryAttempt is greater or equal 1, the above for loop would 
      //return something - will never hit the below code but adding for completeness
      throw new ApplicationException("Error GetRequest " + methodUrl + " - " + RequestManager.HttpTimeOut);
    }

    /// <summary>
    /// Same URL building, headers and timing as ExecuteGetRequestToken, but a non-success status
    /// throws ApplicationException with the URL, numeric status code and body; otherwise the body
    /// is returned.
    /// </summary>
    private string ExecuteGetRequestReturningRawStringInternal(
        string methodUrl,
        Dictionary<string, string> requestParams,
        bool isPublicApiRequest,
        bool isV2ApiRequest,
        Dictionary<string, string> requestHeaders
        )
    {
      string json = "";
      var httpClient = GetHttpClient(isPublicApiRequest, isV2ApiRequest);
      httpClient.DefaultRequestHeaders.Clear();
      httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
      httpClient = AddAuthenticationTypeHeader(httpClient);

      string methodUrlFinal;

      if (requestHeaders?.Any() == true)
      {
        foreach (var parameter in requestHeaders)
        {
          httpClient.DefaultRequestHeaders.Add(parameter.Key, parameter.Value);
        }
      }

      if (requestParams?.Any() == true)
      {
        string parameters = requestParams.Aggregate(new StringBuilder(""), (sb, prop) =>
                                                    sb.Append("&" + prop.Key + "=" + HttpUtility.UrlEncode(prop.Value))).ToString();
        parameters = parameters.Substring(1, parameters.Length - 1);
        methodUrlFinal = methodUrl + "/?" + parameters;
      }
      else
      {
        methodUrlFinal = methodUrl;
      }

      Logger.LogDebug($"{DateTime.UtcNow:o}: Cohesity RESTful API request - {methodUrlFinal}");

      var stopWatch = new Stopwatch();
      stopWatch.Start();

      using (var asyncGet = httpClient.GetAsync(methodUrlFinal))
      {
        asyncGet.Wait();
        stopWatch.Stop();
        var duration = (double)stopWatch.Elapsed.TotalMilliseconds;

        Logger.LogDebug($"REQUEST {methodUrlFinal} DURATION - {duration} milliseconds.");

        using (var readAsString = asyncGet.Result.Content.ReadAsStringAsync())
        {
          readAsString.Wait();
          // A null body is treated as empty, so callers get an empty string rather than null.
          json = (readAsString.Result ?? string.Empty);
          if (!asyncGet.Result.IsSuccessStatusCode)
          {
            throw new ApplicationException($"Error GetRequest {methodUrlFinal} - {(int)asyncGet.Result.StatusCode} - {json}");
          }
        }
      }
      return json;
    }
    #endregion
  }
}
