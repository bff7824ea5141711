/*
 * Builds ServiceNow table API URLs with query and paging parameters and fetches their raw JSON
 * text through a ServiceNowRequestManager, which handles authentication, retries and the HTTP
 * connection. The constructor derives the API root from the configured instance and creates the
 * manager, which may already contact the server for an OAuth token. GetAsString joins the root,
 * route and parameters, and turns an empty or failed response into an exception.
 */
using Selrifen.ManagedAPI;
using Cmdb.RestClient;
using Cmdb.RestClient.Models;
using Newtonsoft.Json;
using System;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using static System.Net.Mime.MediaTypeNames;
using Newtonsoft.Json.Linq;
using System.Security.Policy;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using Microsoft.SqlServer.Management.SqlParser.SqlCodeDom;
using System.Runtime.InteropServices.ComTypes;

namespace Cmdb.RestClient
{
    public class ServiceNowRestApiClient
    {
        private string _TableName;
        private string _InstanceName;
        private ServiceNowRequestManager _requestManager;
        public string _ApiURL;

        public ServiceNowRestApiClient(CmdbServerProperties serverProperties)
        {
            string instance = serverProperties.CmdbInstance.ToLower().Trim();
            int apiPort = 443;
            this._TableName = serverProperties.ServiceNowClass;
            string urlTemplate = "https://{INSTANCENAME}.service-now.com:{APIPORT}";
            if (instance.StartsWith("http"))
            {
                instance = instance.EndsWith("/") ? instance.Substring(0, instance.Length - 1) : instance;
                urlTemplate = instance;
            }
            _InstanceName = instance;
            _ApiURL = GetApiURL(urlTemplate, instance, (int)apiPort, true);
            _requestManager = new ServiceNowRequestManager(serverProperties);
        }
        
        private string GetApiURL(string urlTemplate, string instanceName, int apiPort, bool isHttps = true)
        {
            string url = urlTemplate
                    .Replace("{INSTANCENAME}", instanceName)
                    .Replace("{APIPORT}", apiPort.ToString());

            if (!isHttps)
                url = url.Replace("https://", "http://");

            return url;
        }

        private string URL
        {
            get
            {
                return _ApiURL;
            }
        }

        /// <summary>
        /// The parameters always begin with &amp;. With fields name,sys_id, query active=true and
        /// default paging, the result is
        /// URL?&amp;sysparm_fields=name,sys_id&amp;sysparm_query=active%3Dtrue&amp;sysparm_limit=1000&amp;sysparm_offset=0&amp;sysparm_display_value=true;
        /// only the query is escaped.
        /// </summary>
        private string GetURLByQuery(string URL, string fieldList = null, string query = null, int limit = 1000, int offset = 0)
        {
            if (!string.IsNullOrEmpty(query))
            {
                query = Uri.EscapeDataString(query);
            }

            string urlParameters = (!string.IsNullOrEmpty(fieldList) ? "&sysparm_fields=" + fieldList : "")
                + (!string.IsNullOrEmpty(query) ? "&sysparm_query=" + query : "")
                + "&sysparm_limit=" + limit.ToString()
                + "&sysparm_offset=" + offset.ToString();

            urlParameters = urlParameters + "&sysparm_display_value=true";

            return URL + (!string.IsNullOrEmpty(urlParameters) ? "?" + urlParameters : "");
        }

        /// <summary>
        /// Passes the full URL with no parameters, so the manager sends it unchanged; a null result
        /// from a failed GET becomes an exception here, which is logged and rethrown.
        /// </summary>
        public string GetAsString(string route, string query = null, string fields = null, int limit = 1000, int offset = 0)
        {
            string jsonString = "";
            var URL = GetURLByQuery(this.URL + route, fields, query, limit, offset);
            try
            {
                Logger.LogInfo($"ServiceNow API: Get - GET - URL: " + URL);

                jsonString = _requestManager.ExecuteGetStringRequest(URL, null);
                if (string.IsNullOrEmpty(jsonString))
                {
                    throw new Exception($"NULL response from request {URL}");
                }
            }
            catch (Exception ex)
            {
                Logger.LogError($"ServiceNow API: GET - Exception Response Error : {ex.Message}", ex);
                throw;
            }
            return jsonString;
        }

        public void CloseConnection()
        {
            this._requestManager.CloseConnection();
        }
    }
}
