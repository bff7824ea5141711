/*
 * Gets a bearer token with the OAuth client-credentials grant and uses it to send form-encoded
 * POST and query-string GET requests, parsing each JSON reply into T. Authenticate keeps the token
 * response and its expiry in fields that IsAuthenticated checks. ExecutePostRequest, through
 * GetHttpClient, and ExecuteGetRequest call Authenticate whenever that check fails, so callers
 * need not call it first. Each request blocks on its task, stores the status in statusCode and
 * throws ApplicationException with the body when the status is not a success. The token fields and
 * statusCode are shared by all calls on an instance and are read and written without locking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace CydeTra
{
    /// <summary>
    ///  ClassName - AzureRequestManager
    ///  Desc - Manages the request calls for the Azure API
    /// </summary>
    public class AzureRequestManager
    {
        #region Nested Classes

        //Const values used for azure api requests
        public static class Const
        {
            /// <summary>
            /// Sent as the resource field of the token request.
            /// </summary>
            public const string ApiResourceName = "20e940b3-4c77-4b0b-9a53-9e16a1b010a7";
            public const string ApiGrantType = "client_credentials";
            public const string TokenType = "Bearer";
            /// <summary>
            /// Authenticate fills {0} with TenantId; any format supplied through the
            /// AzureTokenUrlFormat appSetting also receives the tenant as {0}.
            /// </summary>
            public const string GetTokenUrlFormat = "https://login.microsoftonline.com/{0}/oauth2/token";

            /// <summary>
            /// TenantId goes into the token URL; ClientId and ClientSecret travel in the form body
            /// of the token request.
            /// </summary>
            public const string TenantId = "<TENANT_ID>";
            public const string ClientId = "<CLIENT_ID>";
            public const string ClientSecret = "<CLIENT_SECRET>";
        }

        #endregion

        #region Class Variables

        /// <summary>
        /// Stays null until the first Authenticate; together with _tokenExpiresOn it decides
        /// IsAuthenticated.
        /// </summary>
        private AccessAuthTokenRsp _apiAccessTokenRsp;
        private DateTime _tokenExpiresOn;

        #endregion

        #region Class Properties

        /// <summary>
        /// Relative methodUrl values are resolved against this; an absolute URL such as the token
        /// URL ignores it.
        /// </summary>
        public Uri BaseAddress { get; set; }
        /// <summary>
        /// Holds the status of the most recent response from either request method, set before the
        /// success check, so it still holds the failing status after an exception.
        /// </summary>
        public System.Net.HttpStatusCode statusCode { get; set; }

        #endregion

        #region Constructors

        public AzureRequestManager()
        {
            // The appSettings MarketplaceApiUrl and AzureTokenUrlFormat, when set, name other hosts (a stand-in).
            BaseAddress = new Uri(System.Configuration.ConfigurationManager.AppSettings["MarketplaceApiUrl"] ?? "https://marketplaceapi.microsoft.com/");
            // ServicePointManager.SecurityProtocol is process-wide, so each construction sets
            // these TLS versions for all HttpWebRequest-based traffic in the process.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls
                 | System.Net.SecurityProtocolType.Tls11
                 | System.Net.SecurityProtocolType.Tls12;
        }

        #endregion

        #region Class Methods


        /// <summary>
        ///  Authenticate - Gets and sets the API access token
        /// </summary>
        /// <returns>True if authenticated</returns>
        public bool Authenticate()
        {
            //If we are already authenticated, return authenticated!
            if (this.IsAuthenticated)
                return true;

                // Field names follow the OAuth 2.0 client-credentials form.
                var authReqParams = new
            {
                grant_type = Const.ApiGrantType,
                client_id = Const.ClientId,
                client_secret = Const.ClientSecret,
                resource = Const.ApiResourceName
            };

            string getTokenUrl = string.Format(System.Configuration.ConfigurationManager.AppSettings["AzureTokenUrlFormat"] ?? Const.GetTokenUrlFormat, Const.TenantId);
            // Passes false for isAuthRequired because GetHttpClient would otherwise call
            // Authenticate again before any token exists, recursing without end.
            _apiAccessTokenRsp = this.ExecutePostRequest<AccessAuthTokenRsp>(getTokenUrl, authReqParams, false);

            // expires_on counts seconds since the Unix epoch, so a value of 3600 gives one hour
            // past the epoch's midnight.
            _tokenExpiresOn = DateTimeOffset.Parse("1970-01-01T00:00:00Z").DateTime.AddSeconds(_apiAccessTokenRsp.expires_on);

            // Can still be false if the returned token is blank or already past its expiry; a
            // failed HTTP status throws instead of returning false.
            return this.IsAuthenticated;
        }

        /// <summary>
        ///  ExecutePostRequest - Executes a POST Method call to specified url and parameters
        /// </summary>
        /// <typeparam name="T">The Response type</typeparam>
        /// <param name="methodUrl">The URL for the pose call</param>
        /// <param name="requestParams">The parmeters to pass along with the POST call</param>
        /// <returns></returns>
        public T ExecutePostRequest<T>(string methodUrl, object requestParams,
            bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null)
            where T : class, new()
        {
            T response = new T();

            // A new client is built and disposed for each call, so the auth and extra headers
            // apply only to this request.
            using (HttpClient Client = GetHttpClient(isAuthRequired, defaultHeaders))
            {
                var jsonString = JsonConvert.SerializeObject(requestParams);
                // The body is sent as application/x-www-form-urlencoded pairs built from
                // requestParams.
                using (var keyContent = new FormUrlEncodedContent(requestParams.ToKeyValue()))
                {
                      using (Task<HttpResponseMessage> msg = Client.PostAsync(methodUrl, keyContent))
                      {
                        // Blocks the calling thread; a transport failure surfaces as an
                        // AggregateException from Wait.
                        msg.Wait();
                          var headerHash = msg.Result.Headers.ToDictionary(h => h.Key, h => h.Value);

                        if (msg.Result.Content != null && msg.Result.Content.Headers != null)
                            foreach (var contentHeader in msg.Result.Content.Headers)
                                headerHash[contentHeader.Key] = contentHeader.Value;

                        statusCode = msg.Result.StatusCode;

                        using (Task<string> responseMsg = msg.Result.Content.ReadAsStringAsync())
                        {
                            responseMsg.Wait();

                            // On failure the exception message is the raw response body, so
                            // callers must parse it themselves.
                            if (msg.Result.IsSuccessStatusCode)
                                response = ParseJson<T>(responseMsg.Result);
                            else
                                throw new ApplicationException(responseMsg.Result);

                            return response;
                        }
                      }
                }
            }
        }

        /// <summary>
        ///  ExecuteGetRequest - Executes a GET Method call to specified url and parameters
        /// </summary>
        /// <typeparam name="T">The Response type</typeparam>
        /// <param name="methodUrl">The URL for the pose call</param>
        /// <param name="requestParams">The parmeters to pass along with the POST call</param>
        /// <returns></returns>
        public T ExecuteGetRequest<T>(string methodUrl, Dictionary<string, string> requestParams) where T : class, new()
        {
            T response = default(T);

            //Make the request
            using (HttpClient Client = new HttpClient() { BaseAddress = BaseAddress })
            {
                // Fetches or renews the token only when it is missing or expired, as the POST
                // path does.
                if (!this.IsAuthenticated)
                    Authenticate();
                // Uses the cached token directly, so it relies on the Authenticate call above
                // having filled _apiAccessTokenRsp.
                Client.DefaultRequestHeaders.Add("Authorization", "Bearer " + _apiAccessTokenRsp.access_token);

                string requestUrl = methodUrl;
                // Keys and values are escaped and appended with & if methodUrl already has a
                // query; for example "api/x?v=1" with {a: "b c"} becomes "api/x?v=1&a=b%20c", and
                // a null value gives "a=".
                if (requestParams != null && requestParams.Any())
                    requestUrl += (methodUrl.Contains("?") ? "&" : "?") + string.Join("&", requestParams.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? string.Empty)));

                // Reading msg.Result blocks until the response arrives.
                using (Task<HttpResponseMessage> msg = Client.GetAsync(requestUrl))
                {
                    var headerHash = msg.Result.Headers.ToDictionary(h => h.Key, h => h.Value);

                    if (msg.Result.Content != null && msg.Result.Content.Headers != null)
                        foreach (var contentHeader in msg.Result.Content.Headers)
                            headerHash[contentHeader.Key] = contentHeader.Value;

                    statusCode = msg.Result.StatusCode;
                    using (Task<string> responseMsg = msg.Result.Content.ReadAsStringAsync())
                    {
                        responseMsg.Wait();

                        if (msg.Result.IsSuccessStatusCode)
                            response = ParseJson<T>(responseMsg.Result);
                        else
                            throw new ApplicationException(responseMsg.Result);

                        return response;
                    }
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The caller owns and must dispose the returned client; extra headers go into
        /// DefaultRequestHeaders, which throws for content headers such as Content-Type.
        /// </summary>
        private HttpClient GetHttpClient(bool isAuthRequired, Dictionary<string, string> defaultHeaders)
        {
            var httpClient = new HttpClient(new HttpClientHandler())
            {
                BaseAddress = BaseAddress
            }; 
            


            if (isAuthRequired)
            {
                if (!this.IsAuthenticated)
                    Authenticate();
                httpClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + _apiAccessTokenRsp.access_token);
            }
           
            if (defaultHeaders != null && defaultHeaders.Any())
            {
                foreach (var item in defaultHeaders)
                {
                    httpClient.DefaultRequestHeaders.Add(item.Key, item.Value);
                }
            }
            return httpClient;
        }
        /// <summary>
        /// True only when a response exists, its token is not blank and the stored expiry is later
        /// than the current UTC time.
        /// </summary>
        private bool IsAuthenticated
        {
            get
            {
                return _apiAccessTokenRsp != null
                    && !string.IsNullOrWhiteSpace(_apiAccessTokenRsp.access_token)
                    && _tokenExpiresOn > DateTime.UtcNow;

            }
        }

        /// <summary>
        /// Unwraps a reply that is a JSON string literal holding JSON: "\"{\\\"a\\\":1}\"" first
        /// becomes {"a":1}, which is then deserialized to T; detection looks only for a leading
        /// quote.
        /// </summary>
        private T ParseJson<T>(string json) where T : class, new()
        {
            string tmpJson = json;
            if (tmpJson.StartsWith("\""))
            {
                tmpJson = JsonConvert.DeserializeObject<string>(tmpJson);
            }
            return JsonConvert.DeserializeObject<T>(tmpJson);
        }
        #endregion
    }
}
