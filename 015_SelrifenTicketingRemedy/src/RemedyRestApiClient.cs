/*
 * Wraps a Remedy AR System REST API for incident tickets: the public methods log in, build an
 * entry URL, send one HTTP request and turn the JSON reply into a result. Each public call first
 * runs Login, which reuses the stored JWT if a cheap user lookup still succeeds, and otherwise
 * logs out and posts the credentials again. The request helpers create a fresh HttpClient with the
 * given headers, send the request, then capture status, headers and body in a RESTResponseRemedy.
 * The async helpers are awaited synchronously, so every public method blocks until its reply
 * arrives.
 */
using Selrifen.Ticketing.Remedy.ReponseModels;
using Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace Selrifen.Ticketing.Remedy
{
    public class RemedyRestApiClient
    {
        /// <summary>
        /// Expected to end with Const.BaseAddressAPI, because the login and logout URLs are made by
        /// replacing that segment.
        /// </summary>
        private string _baseAddress;
        private string _userName;
        private string _password;
        /// <summary>
        /// Empty until the first login. It then holds the raw login response body, which is sent
        /// back as the token in the Authorization header.
        /// </summary>
        private string _tokenId;

        public static class Const
        {
            public const string TokenName = "AR-JWT";
            public const string BaseAddressAPI = "api/arsys/v1/entry/";

            /// <summary>
            /// The trailing slash lets a request ID or a query string follow directly, while the
            /// filter variant has none because "?fields=" is appended to it.
            /// </summary>
            public const string GetIncidentAPIMethod = "HPD:IncidentInterface/";
            public const string GetIncidentsByFilterAPIMethod = "HPD:IncidentInterface";
        }

        public RemedyRestApiClient(string baseAddress, string userName, string password)
        {
            _baseAddress = baseAddress;
            _userName = userName;
            _password = password;
            _tokenId = string.Empty;

            // Blocks the constructor on a network round trip, so a new instance already holds a
            // token.
            Login();
        }

        #region RequestURL
        private string RequestUrlUser()
        {
            // Builds a query for the configured user, 'Login Name'="name", with every piece
            // URL-encoded. Login calls it only to check that the stored token is still accepted.
            return _baseAddress + "User?q=" + HttpUtility.UrlEncode("\'Login Name\'=") + 
                HttpUtility.UrlEncode("\"") + HttpUtility.UrlEncode(_userName) + HttpUtility.UrlEncode("\"");
        }

        private string RequestUrlLogin()
        {
            // For a base ending in api/arsys/v1/entry/, the result ends in api/jwt/login instead.
            // If the base lacks that segment, Replace leaves it unchanged.
            return _baseAddress.Replace(Const.BaseAddressAPI, "api/jwt/login");
        }

        private string RequestUrlLogout()
        {
            return _baseAddress.Replace(Const.BaseAddressAPI, "api/jwt/logout");
        }

        private string RequestUrlCreateIncident()
        {
            // Asks the create form to return only the Incident Number field, which CreateIncident
            // reads from the reply.
            return _baseAddress + "HPD:IncidentInterface_Create?fields=values(Incident Number)";
        }

        private string RequestUrlGetIncidentByNumber(string incidentNumber)
        {
            // Only the field list is sent unencoded. The 'Incident Number'="value" query is
            // URL-encoded piece by piece, so quotes and spaces in the number survive.
            return _baseAddress + Const.GetIncidentAPIMethod +
                "?fields=values(Incident Number, Request ID, Status, Last Modified Date, Submit Date, Resolution, " +
                "Status_Reason, Urgency, Impact, Priority, Assigned Group, Assignee, " +
                "Service Type, Last Resolved Date, Closed Date, Description, Detailed Decription)" +
                "&q=" + HttpUtility.UrlEncode("\'Incident Number\'") + HttpUtility.UrlEncode("=") + HttpUtility.UrlEncode("\"") + HttpUtility.UrlEncode(incidentNumber) + HttpUtility.UrlEncode("\"");
        }

        private string RequestUrlGetIncidentsByFilter(string fields, string filter)
        {
            // Both fields and filter are inserted exactly as given, so the caller supplies a
            // filter that is already URL-encoded.
            return _baseAddress + Const.GetIncidentsByFilterAPIMethod + "?fields=values(" + fields + ")&q=" + filter;
        }

        private string RequestUrlUpdateIncident(string requestId)
        {
            return _baseAddress + "HPD:IncidentInterface/" + requestId;
        }
        #endregion

        #region HTTP
        private Dictionary<string, string> GetDefaultHeader()
        {
            Dictionary<string, string> headers = new Dictionary<string, string>();
            // Produces "AR-JWT <token>". With an empty token the header still goes out, carrying
            // only the prefix and a space.
            headers.Add("Authorization", Const.TokenName + " " + _tokenId);
            return headers;
        }

        private HttpClient GetHttpClient(Dictionary<string, string> header)
        {
            // A new client is made for every request and disposed by the helper that asked for it
            // once the body has been read.
            var client = new HttpClient();

            if (header != null && header.Any())
            {
                foreach (var item in header)
                {
                    client.DefaultRequestHeaders.Add(item.Key, item.Value);
                }
            }

            return client;
        }

        private ErrorsRsp MapErrorRsp(string resultJSON)
        {
            ErrorsRsp errorRsp = new ErrorsRsp();
            try
            {
                // Remedy error bodies are read as a JSON array and only the first entry is kept. A
                // null or empty array yields a blank ErrorsRsp.
                ErrorsRsp[] errors = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorsRsp[]>(resultJSON);
                if (errors != null && errors.Count() > 0)
                {
                    errorRsp = errors[0];
                }

                return errorRsp;
            }
            catch (Exception e)
            {
                Log.Error(e.Message);
                // When the body is not a valid error array the exception is logged and null is
                // returned, so RESTResponseRemedy may receive a null error object.
                return null;
            }
        }

        private Dictionary<string, IEnumerable<string>> GetHeaderResponse(HttpResponseMessage response)
        {
            // Content headers are copied over the response headers afterwards, so on a duplicate
            // key the content header's value wins.
            Dictionary<string, IEnumerable<string>> headersResponse = response.Headers.ToDictionary(h_ => h_.Key, h_ => h_.Value);

            if (response.Content != null && response.Content.Headers != null)
            {
                foreach (var h_ in response.Content.Headers)
                    headersResponse[h_.Key] = h_.Value;
            }

            return headersResponse;
        }

        private async Task<RESTResponseRemedy> PostAsync(string requestURL,
            List<KeyValuePair<string, string>> postParameters,
            Dictionary<string, string> header,
            Dictionary<string, object> data)
        {
            var client = GetHttpClient(header);

            // Form-encoded parameters are the default body, which is how Login sends the username
            // and password. Any non-null data replaces them with an indented JSON body.
            HttpContent content = new System.Net.Http.FormUrlEncodedContent(postParameters);
            if (data != null)
            {
                var jsondata = Newtonsoft.Json.JsonConvert.SerializeObject(data, Newtonsoft.Json.Formatting.Indented);
                content = new StringContent(jsondata, Encoding.UTF8, "application/json");
            }

            Log.Info("Executing POST request through REMEDY REST API with the next URL: " + requestURL);

            var response = await client.PostAsync(requestURL, content).ConfigureAwait(false);
            Log.Info(string.Format("REMEDY RESTAPI HTTP POST response status code: {0}", response.StatusCode));

            var headersResponse = GetHeaderResponse(response);

            string resultJSON = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            client.Dispose();
            var msgError = string.Empty;
            var errorRsp = new ErrorsRsp();
            // The body is read before the status check, so the raw text is kept on success and
            // failure alike and is also placed in the error message.
            if (!response.IsSuccessStatusCode)
            {
                msgError = string.Format("REMEDY RESTAPI: HTTP response status code: {0} - {1} - ERROR {2}", (int)response.StatusCode, response.StatusCode, resultJSON);
                errorRsp = MapErrorRsp(resultJSON);
            }

            var responseRestApi = new RESTResponseRemedy(resultJSON, msgError, response, errorRsp, headersResponse);

            return responseRestApi;
        }

        private async Task<RESTResponseRemedy> PutAsync(string requestURL,
            List<KeyValuePair<string, string>> postParameters,
            Dictionary<string, string> header,
            Dictionary<string, object> data)
        {
            var client = GetHttpClient(header);

            // Same body rule as PostAsync: the JSON from data replaces the form parameters
            // whenever data is not null.
            HttpContent content = new System.Net.Http.FormUrlEncodedContent(postParameters);
            if (data != null)
            {
                var jsondata = Newtonsoft.Json.JsonConvert.SerializeObject(data, Newtonsoft.Json.Formatting.Indented);
                content = new StringContent(jsondata, Encoding.UTF8, "application/json");
            }

            Log.Info("Executing PUT request through REMEDY REST API with the next URL: " + requestURL);

            // Apart from the verb and the log text, the rest of this method matches PostAsync step
            // for step.
            var response = await client.PutAsync(requestURL, content).ConfigureAwait(false);
            Log.Info(string.Format("REMEDY RESTAPI HTTP PUT response status code: {0}", response.StatusCode));

            var headersResponse = GetHeaderResponse(response);

            string resultJSON = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            client.Dispose();
            var msgError = string.Empty;
            var errorRsp = new ErrorsRsp();
            if (!response.IsSuccessStatusCode)
            {
                msgError = string.Format("REMEDY RESTAPI: HTTP response status code: {0} - {1} - ERROR {2}", (int)response.StatusCode, response.StatusCode, resultJSON);
                errorRsp = MapErrorRsp(resultJSON);
            }

            var responseRestApi = new RESTResponseRemedy(resultJSON, msgError, response, errorRsp, headersResponse);

            return responseRestApi;
        }

        private async Task<RESTResponseRemedy> GetAsync(string requestURL,
            List<KeyValuePair<string, string>> postParameters,
            Dictionary<string, string> header)
        {
            var client = GetHttpClient(header);

            HttpContent content = new System.Net.Http.FormUrlEncodedContent(postParameters);

            Log.Info("Executing GET request through REMEDY REST API with the next URL: " + requestURL);

            // Only the URL and the default headers go out, and the request carries no body.
            var response = await client.GetAsync(requestURL).ConfigureAwait(false);
            Log.Info(string.Format("REMEDY RESTAPI HTTP GET response status code: {0}", response.StatusCode));

            var headersResponse = GetHeaderResponse(response);

            string resultJSON = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            client.Dispose();
            var msgError = string.Empty;
            var errorRsp = new ErrorsRsp();
            if (!response.IsSuccessStatusCode)
            {
                msgError = string.Format("REMEDY RESTAPI: HTTP response status code: {0} - {1} - ERROR {2}", (int)response.StatusCode, response.StatusCode, resultJSON);
                errorRsp = MapErrorRsp(resultJSON);
            }

            var responseRestApi = new RESTResponseRemedy(resultJSON, msgError, response, errorRsp, headersResponse);

            return responseRestApi;
        }
        #endregion

        #region APi's METHODS
        private void Login()
        {
            List<KeyValuePair<string, string>> parameter = new List<KeyValuePair<string, string>>();

            RESTResponseRemedy response;
            // A non-empty token means an earlier login ran. On the first call from the constructor
            // this block is skipped and the code goes straight to the credential post.
            if (_tokenId != string.Empty)
            {
                // Verify if the _tokenId works
                response = GetAsync(RequestUrlUser(), parameter, GetDefaultHeader()).GetAwaiter().GetResult();
                // Any success status on the user lookup counts as a valid session, so no new token
                // is requested.
                if (!response.IsError)
                {
                    // Return if the token generated works correctly
                    return;
                }

                // Logout from the current token if they have one
                response = PostAsync(RequestUrlLogout(), parameter, GetDefaultHeader(), null).GetAwaiter().GetResult();
                response.LogError();
            }

            // Parameter to login to Remedy
            parameter.Add(new KeyValuePair<string, string>("username", _userName));
            parameter.Add(new KeyValuePair<string, string>("password", _password));

            // Do login and generate tokenId
            response = PostAsync(RequestUrlLogin(), parameter, null, null).GetAwaiter().GetResult();
            response.LogError();
            _tokenId = response.RawJSON;
        }

        public string CreateIncident(Dictionary<string, object> data)
        {
            // Logging first
            Login();

            List<KeyValuePair<string, string>> parameter = new List<KeyValuePair<string, string>>();
            var response = PostAsync(RequestUrlCreateIncident(), parameter, GetDefaultHeader(), data).GetAwaiter().GetResult();
            response.LogError();

            // Expects a body whose values object holds Incident Number, as requested by the create
            // URL. The number is returned as text.
            var res = Newtonsoft.Json.JsonConvert.DeserializeObject<CreateIncidentRsp>(response.RawJSON);

            return res.Values.IncidentNumber;
        }

        public string UpdateIncident(string requestId, Dictionary<string, object> data)
        {
            // Loggin first
            Login();

            List<KeyValuePair<string, string>> parameter = new List<KeyValuePair<string, string>>();

            // The request ID from the URL names the entry, and the JSON data carries the fields to
            // change.
            var response = PutAsync(RequestUrlUpdateIncident(requestId), parameter, GetDefaultHeader(), data).GetAwaiter().GetResult();
            response.LogError();

            // The raw reply body is returned without parsing, for both success and failure.
            return response.RawJSON;
        }

        public IncidentRsp GetIncidentByNumber(string incidentNumber)
        {
            // Loggin first
            Login();

            List<KeyValuePair<string, string>> parameter = new List<KeyValuePair<string, string>>();

            var response = GetAsync(RequestUrlGetIncidentByNumber(incidentNumber), parameter, GetDefaultHeader()).GetAwaiter().GetResult();
            response.LogError();

            // Deserialized into IncidentRsp whatever the status code. On failure LogError has
            // already recorded the error text.
            var res = Newtonsoft.Json.JsonConvert.DeserializeObject<IncidentRsp>(response.RawJSON);

            return res;
        }

        public IncidentRsp GetIncidentsByFilter(string fields, string filter)
        {
            // Loggin first
            Login();

            List<KeyValuePair<string, string>> parameter = new List<KeyValuePair<string, string>>();

            var response = GetAsync(RequestUrlGetIncidentsByFilter(fields, filter), parameter, GetDefaultHeader()).GetAwaiter().GetResult();
            response.LogError();

            // Uses the same IncidentRsp shape as the single-number lookup, so the caller's fields
            // list decides which values are filled.
            var res = Newtonsoft.Json.JsonConvert.DeserializeObject<IncidentRsp>(response.RawJSON);

            return res;
        }
        #endregion APi's METHODS
    }
}
