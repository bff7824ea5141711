/*
 * Reads and updates records in a MicroFocus table over REST and converts the vendor responses into
 * the common RESTSingleResponse<T> and RESTQueryResponse<T> models. The constructor resolves the
 * table name, base URL and credentials through MicroFocusTicketingSystem<T> and builds a field
 * list from T's JSON property names. Each public call builds a URL, sends it through one shared
 * WebClient and records any failure as ErrorMsg plus StatusCode. It then hands the result to a
 * Response* method, which deserializes the vendor JSON and round-trips it through JSON into the
 * common model.
 */
using System;
using System.Linq;
using System.Net;
using Common;
using Selrifen.Ticketing.Common.ResponseModels;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Entities;
using System.Reflection;

namespace Selrifen.Ticketing.MicroFocus
{
    public class MicroFocusRestApiClient<T>
    {
        private string _TableName;
        private string _InstanceName;
        private string _ApiURL;
        private string _FieldList;
        private WebClient APIWebClient;
        /// <summary>
        /// URL building, credential setup and error-text extraction are all delegated to this
        /// helper, which is created once per client.
        /// </summary>
        MicroFocusTicketingSystem<T> _MicroFocusTicketingSystem;

        public MicroFocusRestApiClient(TicketingInstanceApiConnection instanceApi, string tableName, bool allowNonPrefixedDecryption)
        {
            _MicroFocusTicketingSystem = new MicroFocusTicketingSystem<T>();
            _TableName = _MicroFocusTicketingSystem.GetTableName(tableName);
            _InstanceName = instanceApi.InstanceName;
            _ApiURL = _MicroFocusTicketingSystem.GetAPIURL(instanceApi);
            // One WebClient with fixed credentials serves every request; WebClient does not
            // support overlapping operations, so one client instance should not be used from
            // several threads at once.
            APIWebClient = new WebClient();
            APIWebClient.Credentials = _MicroFocusTicketingSystem.GetNetworkCredentials(instanceApi, allowNonPrefixedDecryption);

            // Collects the name given by each JsonProperty attribute on T's public properties into
            // a comma-separated list, e.g. properties tagged "number" and "status" give
            // "number,status"; properties without the attribute are skipped. The list is sent with
            // GetById, the one-argument GetByQuery and UpdateIncident.
            _FieldList = "";
            Type objectType = typeof(T);
            PropertyInfo[] props = objectType.GetProperties();
            foreach (PropertyInfo propInfo in props)
            {

                // The attribute is matched by its type name, so any attribute class named
                // JsonPropertyAttribute is picked up, not only Newtonsoft's.
                CustomAttributeData abc = propInfo.CustomAttributes.FirstOrDefault(x => x.AttributeType.Name == "JsonPropertyAttribute");
                if (abc != null)
                {
                    // The first constructor argument of type string is taken as the property's
                    // JSON name.
                    CustomAttributeTypedArgument value = abc.ConstructorArguments.FirstOrDefault(x => x.ArgumentType.Name == "String");

                    if (_FieldList.Length > 0)
                    {
                        _FieldList += ",";
                    }

                    _FieldList += value.Value?.ToString();
                }
            }
        }

        /// <summary>
        /// Rebuilt from the API URL and table name on every access.
        /// </summary>
        private string URL
        {
            get
            {
                return _MicroFocusTicketingSystem.GetURL(_ApiURL, _TableName);
            }
        }

        /// <summary>
        /// When a WebException carries an HTTP response, its real status code is reported; any
        /// other WebException is reported as NotAcceptable.
        /// </summary>
        private static HttpStatusCode GetHttpStatusCodeResponse(WebException ex)
        {
            if (ex.Response != null && ex.Response is HttpWebResponse)
            {
                HttpWebResponse response = (HttpWebResponse)ex.Response;
                return response.StatusCode;
            }
            else return HttpStatusCode.NotAcceptable;
        }

        private RESTSingleResponse<T> ResponseGetIncident(string action, RESTSingleResponse<T> response)
        {
            // An empty or failed response passes through unchanged, keeping its ErrorMsg and
            // StatusCode.
            if (string.IsNullOrEmpty(response.RawJSON) || response.IsError)
            {
                return response;
            }
            else
            {
                // The new result copies the status and error but not RawJSON.
                var result = new RESTSingleResponse<T>();
                result.StatusCode = response.StatusCode;
                result.ErrorMsg = response.ErrorMsg;

                try
                {
                    RESTSingleResponseMicroFocus<T> responseAPI = JsonConvert.DeserializeObject<RESTSingleResponseMicroFocus<T>>(response.RawJSON);
                    if (responseAPI != null)
                    {
                        Log.Info(string.Format("MicroFocus API: {0} - Response: {1}", action, responseAPI.Messages));
                        // ToIncidentResult yields a dictionary keyed by the common field names;
                        // serializing it and deserializing it as RESTSingleResponse<T> lets the
                        // JSON attributes on T map those names onto T's properties.
                        var jsonDefault = JsonConvert.SerializeObject(responseAPI.ToIncidentResult(), Formatting.Indented);
                        var responseDefault = JsonConvert.DeserializeObject<RESTSingleResponse<T>>(jsonDefault);
                        result.Result = responseDefault.Result;
                    }
                }
                catch (Exception ex)
                {
                    // A failure in parsing or conversion turns a response that was received into
                    // an error with NotAcceptable.
                    result.StatusCode = HttpStatusCode.NotAcceptable;
                    result.ErrorMsg = "An error occured retrieving the REST response: " + ex.Message;
                    Log.Error("Microfocus API: " + action + " - An error occured retrieving the REST response - JSON " + response.RawJSON, ex);
                }

                return result;
            }
        }

        private RESTQueryResponse<T> ResponseGetByQuery(RESTQueryResponse<T> response)
        {
            var result = new RESTQueryResponse<T>();
            // As in ResponseGetIncident, errors and empty bodies are returned as they are; here
            // the JSON parsing has no try block, so a malformed body throws out of GetByQuery to
            // its caller.
            if (string.IsNullOrEmpty(response.RawJSON) || response.IsError)
            {
                return response;
            }
            else
            {
                RESTQueryResponseMicroFocus responseAPI = JsonConvert.DeserializeObject<RESTQueryResponseMicroFocus>(response.RawJSON);
                if (responseAPI != null)
                {
                    // A non-zero ReturnCode means the service rejected the query; its first
                    // message becomes ErrorMsg, and the status is set to NotAcceptable even though
                    // the HTTP call itself succeeded.
                    if (responseAPI.ReturnCode != 0)
                    {
                        result.StatusCode = HttpStatusCode.NotAcceptable;
                        result.ErrorMsg = responseAPI.Messages[0];
                        Log.Info(string.Format("Microfocus API: GET - Response: {0} - {1}", responseAPI.ReturnCode, result.ErrorMsg));
                        Log.Debug(response.RawJSON);
                    }
                    else
                    {
                        if (responseAPI.Messages.Count() > 0)
                        {
                            Log.Info(string.Format("Microfocus API: GET - Response: {0} - {1}", responseAPI.ReturnCode, responseAPI.Messages[0]));
                        }
                        else
                        {
                            Log.Info(string.Format("Microfocus API: GET - Response: {0} - {1} records founds", responseAPI.ReturnCode, responseAPI.ResultCount));
                        }

                        // The same JSON round-trip as for single records puts the query rows into
                        // T objects; StatusCode is set to OK only on this path.
                        var jsonDefault = JsonConvert.SerializeObject(responseAPI.Result(), Formatting.Indented);
                        var responseDefault = JsonConvert.DeserializeObject<RESTQueryResponse<T>>(jsonDefault);

                        result.StatusCode = HttpStatusCode.OK;
                        result.Result = responseDefault.Result;
                    }
                }

                return result;
            }
        }

        public RESTSingleResponse<T> GetById(string id)
        {
            var result = new RESTSingleResponse<T>();
            string url = _MicroFocusTicketingSystem.GetURLById(URL, id, _FieldList); 

            try
            {
                Log.Info("Microfocus API (GetById): GET - " + url);
                result.RawJSON = APIWebClient.DownloadString(url);
            }
            catch (WebException ex)
            {
                // For an HTTP error, the server's status code and the message extracted by
                // ParseWebException are kept; any other exception is reported as NotAcceptable.
                result.ErrorMsg = _MicroFocusTicketingSystem.ParseWebException(ex);
                result.StatusCode = GetHttpStatusCodeResponse(ex);
                Log.Error("Microfocus API (GetById): GET - WebException Response Error : " + result.ErrorMsg, ex);
            }
            catch(Exception ex)
            {
                result.ErrorMsg = "An error occured retrieving the REST response: " + ex.Message;
                result.StatusCode = HttpStatusCode.NotAcceptable;
                Log.Error("Microfocus API (GetById): GET - Exception Response Error : " + result.ErrorMsg, ex);
            }

            // ResponseGetIncident runs after success and after failure alike; RawJSON is not
            // assigned when a catch runs, so the error fields set above are what the caller sees.
            result = ResponseGetIncident("GET", result);
            return result;
        }

        public RESTQueryResponse<T> GetByQuery(string query)
        {
            var result = new RESTQueryResponse<T>();
            // Uses the field list built from T in the constructor.
            string url = _MicroFocusTicketingSystem.GetURLByQuery(URL, _FieldList, query); 

            try
            {
                Log.Info("Microfocus API: (GetByQuery) - GET: " + url);
                result.RawJSON = APIWebClient.DownloadString(url);
            }
            catch (WebException ex)
            {
                result.ErrorMsg = _MicroFocusTicketingSystem.ParseWebException(ex);
                result.StatusCode = GetHttpStatusCodeResponse(ex);
                Log.Error("Microfocus API: (GetByQuery) - GET - WebException Response Error : " + result.ErrorMsg, ex);
            }
            catch(Exception ex)
            {
                result.ErrorMsg = "An error occured retrieving the REST response: " + ex.Message;
                result.StatusCode = HttpStatusCode.NotAcceptable;
                Log.Error("Microfocus API: (GetByQuery) - GET - Exception Response Error : " + result.ErrorMsg, ex);
            }

            result = ResponseGetByQuery(result);
            return result;
        }

        public RESTQueryResponse<T> GetByQuery(string query, string fields)
        {
            var result = new RESTQueryResponse<T>();
            // Same as the one-argument overload, but the caller supplies the field list in place
            // of the one built from T.
            string url = _MicroFocusTicketingSystem.GetURLByQuery(URL, fields, query); 

            try
            {
                Log.Info("Microfocus API: GetByQuery - GET: " + url);
                result.RawJSON = APIWebClient.DownloadString(url);
            }
            catch (WebException ex)
            {
                result.ErrorMsg = _MicroFocusTicketingSystem.ParseWebException(ex);
                result.StatusCode = GetHttpStatusCodeResponse(ex);
                Log.Error("Microfocus API: GetByQuery - GET - WebException Response Error : " + result.ErrorMsg, ex);
            }
            catch(Exception ex)
            {
                result.ErrorMsg = "An error occured retrieving the REST response: " + ex.Message;
                result.StatusCode = HttpStatusCode.NotAcceptable;
                Log.Error("Microfocus API: GetByQuery - GET - Exception Response Error : " + result.ErrorMsg, ex);
            }

            result = ResponseGetByQuery(result);
            return result;
        }

        /// <summary>
        /// Update Incident
        /// </summary>
        /// <param name="sysId"></param>
        /// <param name="jsonData"></param>
        /// <returns></returns>
        public RESTSingleResponse<T> UpdateIncident(string sysId, string jsonData)
        {
            var result = new RESTSingleResponse<T>();
            // Targets the same id URL as GetById, field list included, and sends jsonData
            // unchanged as the body of a PUT.
            string url = _MicroFocusTicketingSystem.GetURLById(URL, sysId, _FieldList); 
            
            try
            {
                Log.Info("Microfocus API:  PUT: " + url);
                result.RawJSON = APIWebClient.UploadString(url, "PUT", jsonData);
            }
            catch (WebException ex)
            {
                result.ErrorMsg = _MicroFocusTicketingSystem.ParseWebException(ex);
                result.StatusCode = GetHttpStatusCodeResponse(ex);
                Log.Error("Microfocus API: PUT - WebException Response Error : " + result.ErrorMsg + " - JSON " + jsonData, ex);
            }
            catch (Exception ex)
            {
                result.ErrorMsg = "An error occurred retrieving the REST response: " + ex.Message;
                result.StatusCode = HttpStatusCode.NotAcceptable;
                Log.Error("Microfocus API: PUT - An error occurred retrieving the REST response - JSON " + jsonData, ex);
            }

            // The PUT response is converted the same way as a GET response, so the caller receives
            // the returned record as T.
            result = ResponseGetIncident("PUT", result);
            return result;
        }
    }
}
