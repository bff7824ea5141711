using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using AzureREST.Helper;

namespace AzureREST.Api
{
    public interface IAzureRequestManager
    {
        /// <summary>
        /// Base address used when a request passes no customBaseAddress.
        /// </summary>
        Uri DefaultBaseAddress { get; set; }
        Uri LogAnalyticsUri { get; set; }
        string AzurePortalUrl { get; set; }

        /// <summary>
        /// Generically handles executing post requests to the Azure API, including authenticating if required and chunking the results.
        /// </summary>
        /// <param name="methodUrl">Relative URL of the method to call</param>
        /// <param name="requestParams">Dictionary of request parameters</param>
        /// <param name="isAuthRequired">Whether or not the request requires authentication</param>
        /// <param name="defaultHeaders">Dictionary of default headers, if any</param>
        /// <param name="customBaseAddress">Any custom base URL, or null for default</param>
        /// <param name="postContentType">What type of content the request contains</param>
        /// <param name="customSecondsRetryWait">If provided overwrites the default time delay between retries</param>
        /// <returns></returns>
        Task<T> ExecutePostRequest<T>(string methodUrl, object requestParams, bool isAuthRequired = true,
                                      Dictionary<string, string> defaultHeaders = null, Uri customBaseAddress = null,
                                      PostContentType postContentType = PostContentType.FormUrlEncodedContent,
                                      int? customSecondsRetryWait = null) where T : class, new();

        /// <summary>
        /// Generically handles executing get requests to the Azure API, including authenticating if required and chunking the results.
        /// </summary>
        /// <param name="methodUrl">Relative URL of the method to call</param>
        /// <param name="requestParams">Dictionary of request parameters</param>
        /// <param name="isAuthRequired">Whether or not the request requires authentication</param>
        /// <param name="defaultHeaders">Dictionary of default headers, if any</param>
        /// <param name="customBaseAddress">Any custom base URL, or null for default</param>
        /// <param name="apiFormat">The format to return the results in: JSON or XML</param>
        /// <param name="encodeParams">Whether or not to URL Encode the request parameters</param>
        /// <returns></returns>
        Task<T> ExecuteGetRequest<T>(string methodUrl, Dictionary<string, string> requestParams,
                                     bool isAuthRequired = true, Dictionary<string, string> defaultHeaders = null,
                                     Uri customBaseAddress = null, ApiFormat apiFormat = ApiFormat.Json,
                                     bool encodeParams = true) where T : class, new();

        /// <summary>
        /// Authenticate to access the Azure REST API
        /// </summary>
        /// <returns>A boolean indicating a successful authentication attempt.</returns>
        Task<bool> Authenticate(string apiResourceName);
        /// <summary>
        /// Exposed as a read-only string rather than an enum.
        /// </summary>
        public string CostManagementClientType { get; }


    }
}
