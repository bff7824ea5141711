/*
 * Sends JSON POST and GET requests over HTTPS and logs in with a username and password to get a
 * bearer token. The token and its expiry are kept as shared state and reused until IsAuthenticated
 * finds them missing, blank or expired. Each request builds its own HttpClient and logs in again
 * if needed. It adds the Authorization header, blocks on the task and stores the status code. A
 * successful body is parsed through ParseJson. Failed responses throw ApplicationException with
 * the body as message, except the untyped GET, which returns an empty string.
 */
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;

namespace StoreOnce
{
    public class RequestManager
    {
        private readonly string _userName;
        private readonly string _password;

        /// <summary>
        /// The login reply and the expiry below together make up the cached session that
        /// IsAuthenticated checks.
        /// </summary>
        private AccessAuthTokenRsp _apiAccessTokenRsp;
        private DateTime _tokenExpiresOn;

        public Uri BaseAddress { get; set; }
        /// <summary>
        /// Status of the most recent request, set before the success check, so it is readable even
        /// after an exception.
        /// </summary>
        public HttpStatusCode statusCode { get; set; }

        public RequestManager( string serverName)
        {
            this.BaseAddress = new Uri("https://" + serverName);
        }

        public RequestManager(string serverName, string userName, string password)
        {
            this.BaseAddress = new Uri("https://" + serverName);
            _userName = userName;
            _password = password;           
            // ServicePointManager.SecurityProtocol is process-wide, so this changes the allowed
            // TLS versions for every connection in the process.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
        }

        public bool Authenticate()
        {
            // A still-valid token skips the login request entirely.
            if (this.IsAuthenticated)
            {
                return true;
            }
            dynamic body = new
            {

                auth_method = "password",
                username = this._userName,
                password = this._password
            };
            // The clock is read before the request, so the stored expiry errs early by the
            // round-trip time. For example, a request sent at 10:00:00 with expires_in 3600
            // expires at 11:00:00 even if the reply arrives at 10:00:02.
            _tokenExpiresOn = DateTime.UtcNow;
            // isAuthRequired is false so GetHttpClient does not call Authenticate again, which
            // would recurse. A failed login throws here and leaves the old token in place.
            this._apiAccessTokenRsp = ExecutePostRequest<AccessAuthTokenRsp>("/pml/login/authenticatewithobject", body, false);
            // An expires_in of zero or less makes IsAuthenticated false at once, so the method
            // returns false.
            _tokenExpiresOn = _tokenExpiresOn.AddSeconds(_apiAccessTokenRsp.expires_in);
            return IsAuthenticated;
        }

        /// <summary>
        /// Serializes requestParams to JSON and posts it relative to BaseAddress. The optional
        /// headers are added to the client before sending.
        /// </summary>
        public T ExecutePostRequest<T>(string methodUrl, object requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null) where T : class, new()
        {
            T rsp = new T();
            using (var httpClient = GetHttpClient(isAuthRequired, defaultHeaders))
            {                
                using (var request = new StringContent(JsonConvert.SerializeObject(requestParams), System.Text.Encoding.UTF8, "application/json"))
                {
                    using (var response = httpClient.PostAsync(methodUrl, request))
                    {
                        response.Wait();
                        Dictionary<string, IEnumerable<string>> headers = response.Result.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);
                        if (response.Result.Content != null && response.Result.Content.Headers != null)
                        {
                            foreach (var item in response.Result.Content.Headers)
                            {
                                headers[item.Key] = item.Value;
                            }
                        }
                        // Stored before the success check so callers can inspect it after catching
                        // the exception below.
                        this.statusCode = response.Result.StatusCode;
                        using (var responseContent = response.Result.Content.ReadAsStringAsync())
                        {
                            responseContent.Wait();
                            string apiResponse = responseContent.Result;
                            if (response.Result.IsSuccessStatusCode)
                            {
                                rsp = this.ParseJson<T>(apiResponse);
                            }
                            else
                            {
                                // The raw response body becomes the exception message.
                                throw new ApplicationException(apiResponse);
                            }
                            return rsp;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the raw body on success and never throws for an error status. Callers must read
        /// statusCode to learn why the result was empty.
        /// </summary>
        public string ExecuteGetRequest(string methodUrl)
        {
            using (var httpClient = new HttpClient() { BaseAddress = this.BaseAddress })
            {
                // Logs in first when the stored token is missing or expired.
                if (!this.IsAuthenticated)
                {
                    this.Authenticate();
                }
                // Each new client needs the header again, since the token lives on this object
                // rather than on a shared client.
                httpClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + this._apiAccessTokenRsp.access_token);
                using (var response = httpClient.GetAsync(methodUrl))
                {
                    statusCode = response.Result.StatusCode;
                    using (var responseContent = response.Result.Content.ReadAsStringAsync())
                    {
                        responseContent.Wait();
                        if (response.Result.IsSuccessStatusCode)
                        {
                            return responseContent.Result;
                        }
                        return String.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Works like the untyped GET but parses the body into T and throws ApplicationException on
        /// an error status.
        /// </summary>
        public T ExecuteGetRequest<T>(string methodUrl) where T : class,new()
        {
            T rsp ;
            rsp = default(T);
            using (var httpClient = new HttpClient() { BaseAddress = this.BaseAddress })
            {
                if (!this.IsAuthenticated)
                {
                    this.Authenticate();
                }
                httpClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + this._apiAccessTokenRsp.access_token);
                using (var response = httpClient.GetAsync(methodUrl))
                {
                    statusCode = response.Result.StatusCode;
                    using (var responseContent = response.Result.Content.ReadAsStringAsync())
                    {
                        responseContent.Wait();
                        string apiResponse = responseContent.Result;
                        if (response.Result.IsSuccessStatusCode)
                        {
                            rsp = this.ParseJson<T>(apiResponse);
                        }
                        else
                        {
                            throw new ApplicationException(apiResponse);
                        }
                        return rsp;
                    }
                }
            }
        }

        /// <summary>
        /// The caller owns and disposes the returned client. With isAuthRequired set, it logs in
        /// first if the token is invalid.
        /// </summary>
        private HttpClient GetHttpClient(bool isAuthRequired, Dictionary<string, string> defaultHeaders)
        {
            var httpClient = new HttpClient(new HttpClientHandler() ) { BaseAddress = this.BaseAddress };
            if (isAuthRequired)
            {
                if (!this.IsAuthenticated)
                {
                    this.Authenticate();
                }
                httpClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + this._apiAccessTokenRsp.access_token);
            }
            if (defaultHeaders != null && defaultHeaders.Any())
            {
                foreach (var header in defaultHeaders)
                {
                    // HttpHeaders.Add rejects content headers such as Content-Type and throws for
                    // them.
                    httpClient.DefaultRequestHeaders.Add(header.Key, header.Value);
                }
            }
            return httpClient;
        }
        /// <summary>
        /// True only with a non-blank access token whose expiry time is still later than now in
        /// UTC.
        /// </summary>
        bool IsAuthenticated => this._apiAccessTokenRsp != null && !string.IsNullOrWhiteSpace(this._apiAccessTokenRsp.access_token) && this._tokenExpiresOn > DateTime.UtcNow;

        /// <summary>
        /// json must not be null. A body that starts with a quote is treated as a JSON string
        /// holding JSON and is unwrapped once. For example, "{\"a\":1}" in quotes becomes {"a":1}
        /// before being deserialized into T.
        /// </summary>
        public T ParseJson<T>(string json) where T : class, new()
        {
                                 
            string cleanedResponse = json;
            if (cleanedResponse.StartsWith("\""))
                cleanedResponse = JsonConvert.DeserializeObject<String>(cleanedResponse);
            return JsonConvert.DeserializeObject<T>(cleanedResponse);

        }

        /// <summary>
        /// Names the password grant and Bearer token strings that the login body and Authorization
        /// headers spell out.
        /// </summary>
        public static class Const
        {
            public const string ApiGrantType = "password";
            public const string TokenType = "Bearer";
        }
    }
}
