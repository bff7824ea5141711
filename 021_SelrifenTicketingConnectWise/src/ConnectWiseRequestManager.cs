using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;
using Entities;
using DAL.TicketingAPIDAL;
using Common;

namespace Selrifen.Ticketing.ConnectWise
{
    public class ConnectWiseRequestManager
    {
        TicketingInstanceApiConnection _connectWiseInstance;
        public string _accessType;
        string _passwordDecrypted;
        string _authHeader;
        HttpClient _client;

        public static class Const
        {
            public const string HttpNotFound = "HTTP Status 404 \u2013 Not Found";
            public const int HttpClientTimeoutSeconds = 60;
            public const string HttpTimeOut = "HTTP Status 408 - Request Timeout";
            public const string HttpRateLimitingExceeded = "HTTP Status 429 - Rate limiting exceeded";
            public const string OnPremCodeBase = "v4_6_release";
        }

        int MaxRetriesAttempt { get; set; }

        int RetryInterval { get; set; }

        /// <summary>
        /// Get integration Url
        /// </summary>
        /// <param name="connectWiseInstance"></param>
        /// <param name="isToGetCompanyInformation">Is for company information</param>
        /// <returns></returns>
        string GetBaseUrl(TicketingInstanceApiConnection connectWiseInstance, bool isToGetCompanyInformation)
        {
            TypeIntegrationTicketingSystem typeintegration = TypeIntegrationTicketingSystemDal.Instance.GetTypeIntegrationTicketingSystemById(connectWiseInstance.TypeIntegration);
            string strApiUrl = typeintegration.APIURL
                .Replace("{INSTANCENAME}", connectWiseInstance.InstanceName)
                .Replace("{CODEBASE}", connectWiseInstance.PrimaryAffectedService);
            if (isToGetCompanyInformation)
            {
                //GetCompany information is on APi rest platform just for connectWise.
                strApiUrl = "https://" + connectWiseInstance.InstanceName + "/";
            }
            #region For the on-premise code base it is necessary to remove "api-" from the instance name.
            if (connectWiseInstance.PrimaryAffectedService == ConnectWiseRequestManager.Const.OnPremCodeBase)
            {
                strApiUrl = strApiUrl.Replace("api-", "");
            }

            #endregion
            return strApiUrl;
        }

        HttpClient GetHttpClient(bool isAuthRequired, Dictionary<string, string> defaultHeaders)
        {
            //Prepare RestClient
            HttpClientHandler httpClientHandler = new HttpClientHandler();


            HttpClient client = new HttpClient(httpClientHandler);
            client.DefaultRequestHeaders.Clear();
            client.BaseAddress = BaseAddress;


            if (isAuthRequired)
            {
                client.DefaultRequestHeaders.Add("Authorization", _accessType + " " + _authHeader);
            }

            if (defaultHeaders != null && defaultHeaders.Any()) //Add Customer Default Headers.
            {
                foreach (KeyValuePair<string, string> kvp in defaultHeaders)
                {
                    client.DefaultRequestHeaders.Add(kvp.Key, kvp.Value);
                }
            }
            return client;
        }
        T ParseJson<T>(string json) where T : class, new()
        {
            string jsonToLower = json;
            T response = null;
            if (jsonToLower.StartsWith("\""))
            {
                jsonToLower = JsonConvert.DeserializeObject<string>(jsonToLower);
            }
            response = JsonConvert.DeserializeObject<T>(jsonToLower);

            return response;
        }

        /// <summary>
        /// Set default ConnectWise API Connection information.
        /// </summary>
        /// <param name="connectWiseInstance"></param>
        /// <returns></returns>
        TicketingInstanceApiConnection SetDefaultSettings(TicketingInstanceApiConnection connectWiseInstance)
        {
            if (connectWiseInstance == null || connectWiseInstance.InstanceId == 0)
            {
                connectWiseInstance.TypeIntegration = 4; //ConnectWise
            };
            return connectWiseInstance;
        }




        public Uri BaseAddress { get; set; }
        public ConnectWiseRequestManager(TicketingInstanceApiConnection connectWiseInstance, bool isCompanyInfoRequest = false)
        {
            _connectWiseInstance = connectWiseInstance;
            MaxRetriesAttempt = 3;
            RetryInterval = 30;
            BaseAddress = new Uri(GetBaseUrl(connectWiseInstance, isCompanyInfoRequest));
            _authHeader = Convert.ToBase64String(Encoding.ASCII.GetBytes(
                  connectWiseInstance.CompanyName + "+" + connectWiseInstance.PublicKey + ":" + connectWiseInstance.PrivateKey));
            _accessType = "Basic ";


            Dictionary<string, string> defaultHeaders = new Dictionary<string, string>{ { "clientId", connectWiseInstance.ClientId } };

            #region Required to resolve the error "connectionclosed" when creating the calls
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            #endregion
            _client = GetHttpClient(true, defaultHeaders);
        }


        internal TokenResponse ExecuteGetRequestToken(string methodUrl, Dictionary<string, string> requestParams, bool isAuthRequired = true, dynamic defaultHeaders = null)
        {
            string getMethodUrlParams;

            if (requestParams != null && requestParams.Any())
            {
                getMethodUrlParams = requestParams
                    .Aggregate(new StringBuilder(""),
                        (sb, prop) => sb.Append("&" + HttpUtility.UrlEncode(prop.Key) + "=" + HttpUtility.UrlEncode(prop.Value.ToString()))).ToString();
                getMethodUrlParams = getMethodUrlParams.Substring(1, getMethodUrlParams.Length - 1);
                // Send the parameters in the query string
                getMethodUrlParams = methodUrl + "/?" + getMethodUrlParams;
            }
            else
            {
                getMethodUrlParams = methodUrl;
            }

            Log.Info("ConnectWise REST API - GET " + methodUrl + "." + Environment.NewLine);

            using (var response = _client.GetAsync(getMethodUrlParams))
            {
                response.Wait();
                using (var reader = response.Result.Content.ReadAsStringAsync())
                {
                    reader.Wait();
                    return new TokenResponse(response.Result.IsSuccessStatusCode, reader.Result == null ? String.Empty : reader.Result, getMethodUrlParams);
                }
            }
        }

        /// <summary>
        /// Execute a request. It forces to execute a few times if fails, and it means what the service does not respond for the services.
        /// </summary>
        /// <param name="request">request type: GET, POST, PUT</param>
        /// <param name="methodUrl"></param>
        /// <param name="requestParams"></param>
        /// <param name="isAuthRequired"></param>
        /// <returns></returns>
        internal TokenResponse ExecuteRequestTokenByForce(string request, string methodUrl, dynamic requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null)
        {
            TokenResponse response = null;
            for (int i = 0; i < MaxRetriesAttempt; i++)
            {
                try
                {
                    if (request == "GET")
                    {
                        response = ExecuteGetRequestToken(methodUrl, (Dictionary<string, string>)requestParams, isAuthRequired, defaultHeaders);
                    }
                    if (request == "PUT")
                    {
                        response = ExecutePutRequestToken(methodUrl, requestParams, isAuthRequired, defaultHeaders);
                    }
                    if (request == "POST")
                    {
                        response = ExecutePostRequestToken(methodUrl, requestParams, isAuthRequired, defaultHeaders);
                    }
                    if (response.success)
                    {
                        return response;
                    }
                    if (response.MustRetry() && i < MaxRetriesAttempt - 1) //wait until is last attempt to return the error.
                    {
                        Task.Delay(TimeSpan.FromSeconds(RetryInterval)).Wait();
                    }
                    else
                    {
                        return new TokenResponse(false, response?.token, methodUrl);
                    }
                }
                catch (Exception aggEx)
                {
                    if (aggEx.InnerException is TaskCanceledException)
                    {
                        Task.Delay(TimeSpan.FromSeconds(RetryInterval)).Wait();
                        if (i == MaxRetriesAttempt - 1)
                            return new TokenResponse(false, aggEx.Message, methodUrl);
                    }
                    else
                        throw aggEx;
                }
            }
            return response;
        }

        /// <summary>
        /// Execute a PUT methodUrl request and return the response token.
        /// </summary>
        /// <param name="methodUrl">API End point method url</param>
        /// <param name="requestParams">Serialized object with PUTbody params </param>
        /// <param name="isAuthRequired">Is auth required for the request?</param>
        /// <param name="defaultHeaders">Is headers required?</param>
        /// <returns>The Reponse Token informed by the API</returns>
        internal TokenResponse ExecutePutRequestToken(string methodUrl, Dictionary<string, object> requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null)
        {

            string getMethodUrlParams = methodUrl;

            // We want to send the body request
            string json = JsonConvert.SerializeObject(requestParams, Formatting.None, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore });
            StringContent queryString = new StringContent(json, Encoding.UTF8, "application/json");

            Log.Info("ConnectWise REST API - PUT " + methodUrl + "." + Environment.NewLine);

            Stopwatch sw = new Stopwatch();
            sw.Start();
            using (var response = _client.PutAsync(getMethodUrlParams, queryString))
            {
                response.Wait();
                using (var reader = response.Result.Content.ReadAsStringAsync())
                {
                    reader.Wait();
                    return new TokenResponse(response.Result.IsSuccessStatusCode
                        , reader.Result == null ? String.Empty : reader.Result, getMethodUrlParams);
                }
            }
        }

        /// <summary>
        /// Execute a POST methodUrl request and return the response token.
        /// </summary>
        /// <param name="methodUrl">API End point method url</param>
        /// <param name="requestParams">Serialized object with POSTbody params </param>
        /// <param name="isAuthRequired">Is auth required for the request?</param>
        /// <param name="defaultHeaders">Is headers required?</param>
        /// <returns>The Reponse Token informed by the API</returns>
        internal TokenResponse
            ExecutePostRequestToken(string methodUrl, Dictionary<string, object> requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null)
        {

            string getMethodUrlParams = methodUrl;

            // We want to send the body request
            string json = JsonConvert.SerializeObject(requestParams, Formatting.None, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore });
            HttpContent queryString = new StringContent(json, Encoding.UTF8, "application/json");

            Log.Info("ConnectWise REST API - POST " + methodUrl + "." + Environment.NewLine);

            using (var response = _client.PostAsync(getMethodUrlParams, queryString))
            {
                response.Wait();
                using (var reader = response.Result.Content.ReadAsStringAsync())
                {
                    reader.Wait();
                    return new TokenResponse(response.Result.IsSuccessStatusCode
                        , reader.Result == null ? String.Empty : reader.Result, getMethodUrlParams);
                }
            }
        }

        /// <summary>
        /// Execute a POST methodUrl request and return a T format object.
        /// </summary>
        /// <typeparam name="T">T object response</typeparam>
        /// <param name="methodUrl">API End point method url</param>
        /// <param name="requestParams">Serialized object with POSTbody params </param>
        /// <param name="isAuthRequired">Is auth required for the request?</param>
        /// <param name="defaultHeaders">Is headers required?</param>
        /// <returns>The Reponse Token informed by the API as T format</returns>
        public T ExecutePostRequest<T>(string resource, dynamic requestParam, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null) where T : class, new()
        {
            TokenResponse response = ExecuteRequestTokenByForce("POST", resource, requestParam, isAuthRequired, defaultHeaders);
            if (response != null && response.success)
            {
                return ParseJson<T>(response.token);
            }
            else
            {
                string sError = "Error: ConnectWise REST API - POST " + response?.requestUri + " - " + response?.token + "." + Environment.NewLine;
                Log.Error(sError);
                throw new Exception(sError);
            }
        }

        /// <summary>
        /// Execute a GET methodUrl request and return a T format object.
        /// </summary>
        /// <typeparam name="T">T object response</typeparam>
        /// <param name="methodUrl">API End point method url</param>
        /// <param name="requestParams">Query string params </param>
        /// <param name="isAuthRequired">Is auth required for the request?</param>
        /// <param name="defaultHeaders">Is headers required?</param>
        /// <returns>The Reponse Token informed by the API as T format</returns>
        public T ExecuteGetRequest<T>(string resource, Dictionary<string, string> requestParam, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null) where T : class, new()
        {
            TokenResponse response = ExecuteRequestTokenByForce("GET", resource, requestParam, isAuthRequired, defaultHeaders);
            if (response != null && response.success)
            {
                return ParseJson<T>(response.token);
            }
            else
            {
                string sError = "Error: ConnectWise REST API - GET " + response?.requestUri + " - " + response?.token + "." + Environment.NewLine;
                Log.Error(sError);
                throw new Exception(sError);
            }
        }

        /// <summary>
        /// Execute a GET methodUrl request and return the response as a string.
        /// </summary>
        /// <param name="methodUrl">API End point method url</param>
        /// <param name="requestParams">Query string params </param>
        /// <param name="isAuthRequired">Is auth required for the request?</param>
        /// <param name="defaultHeaders">Is headers required?</param>
        /// <returns>The Reponse Token informed by the API, or null on failure</returns>
        public string ExecuteGetStringRequest(string methodUrl, Dictionary<string, string> requestParams, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null)
        {
            TokenResponse response = ExecuteRequestTokenByForce("GET", methodUrl, requestParams, isAuthRequired, defaultHeaders);
            if (response != null && response.success)
            {
                return response.token;
            }
            else
            {
                string sError = "Error: ConnectWise REST API - GET " + response?.requestUri + " - " + response?.token + "." + Environment.NewLine;
                Log.Error(sError);
                return null;
            }
        }
        
        /// <summary>
        /// Execute a PUT methodUrl request and return a T format object.
        /// </summary>
        /// <typeparam name="T">T object response</typeparam>
        /// <param name="methodUrl">API End point method url</param>
        /// <param name="requestParams">Serialized object with PUTbody params </param>
        /// <param name="isAuthRequired">Is auth required for the request?</param>
        /// <param name="defaultHeaders">Is headers required?</param>
        /// <returns>The Reponse Token informed by the API as T format</returns>
        public T ExecutePutRequest<T>(string resource, dynamic requestParam, bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null) where T : class, new()
        {
            TokenResponse response = ExecuteRequestTokenByForce("PUT", resource, requestParam, isAuthRequired, defaultHeaders);
            if (response != null && response.success)
            {
                return ParseJson<T>(response.token);
            }
            else
            {
                string sError = "Error: ConnectWise REST API - PUT " + response?.requestUri + " - " + response?.token + "." + Environment.NewLine;
                Log.Error(sError);
                throw new Exception(sError);
            }
        }
    }
}
