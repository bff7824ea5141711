using System;

namespace RubrikSecurityCloud.Common
{
    /// <summary>
    /// Encapsulates configuration values required for API calls
    /// </summary>
    public class ApiRepositoryOptions
    {
        /// <summary>
        /// Host name for the Rubrik API
        /// </summary>
        public string ApiHostName { get; set; }

        /// <summary>
        /// API endpoint for the Rubrik API
        /// This will siply add https:// to the api host if needed
        /// </summary>
        public string ApiBaseUrl
        {
            get
            {
                if (_baseUrl == null)
                {
                    string trimedUrl = ApiHostName;
                    // Any value starting with "http", including a bare host name beginning with
                    // those letters, is left without a scheme added.
                    if (!trimedUrl.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                    {
                        trimedUrl = $"https://{trimedUrl}";
                    }
                    // Trailing slashes are reduced to exactly one, so relative paths join
                    // correctly.
                    _baseUrl = trimedUrl.TrimEnd('/') + "/";                    
                }
                return _baseUrl;
            }                        
        }

        private string _baseUrl = null;

        /// <summary>
        /// This will strip https:// from the api base url
        /// This uri is used set ALPN protocol
        /// </summary>
        public string ApiHostOnly
        {            
            // Like ApiBaseUrl, this is cached on the first read and throws on a null ApiHostName.
            get
            {
                if (_apiHostOnly == null)
                {

                    string trimedUrl = ApiHostName;
                    if (!trimedUrl.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                    {
                        trimedUrl = $"https://{trimedUrl}";
                    }
                    // A value that does not form a valid URI throws UriFormatException here. A
                    // path or port is dropped and only the host is kept.
                    Uri uriParse = new Uri(trimedUrl);                    
                    _apiHostOnly = uriParse.Host;
                }
                return _apiHostOnly;
            }
        }
        private string _apiHostOnly = null;

        /// <summary>
        /// Service user client id field from the service account json file.
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// Service user client secret field from the service account json file.
        /// </summary>
        public string ClientSecret { get; set; }

        /// <summary>
        /// How many times should we retry the connection before failing out completely?
        /// </summary>
        public int MaxRetries { get; set; }

        /// <summary>
        /// How long to wait to retry if a connection fails?
        /// </summary>
        public int RetryDelaySeconds { get; set; }

        /// <summary>
        /// Bearer token once it is received from authenticating. 
        /// </summary>
        public string BearerToken { get; set; }

        public DateTimeOffset? BearerTokenExpiresAtUtc { get; set; }

        // used for PAGING in api calls
        public int PageSize { get; set; }

        public bool CollectReplication { get; set; }

        public bool CollectArchive { get; set; }

        public int MaxParallelism { get; set; }

        public bool LimitJobMessages { get; set; }
        public int SuccessLogLimit { get; set; }
        public int FailedLogLimit { get; set; }
        public bool IsCaptureOrPlayback { get; set; }
        
    }
}
