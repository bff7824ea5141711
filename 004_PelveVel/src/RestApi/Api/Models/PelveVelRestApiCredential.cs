namespace PelveVel.RestApi.Api.Models
{
    using System;

    using Selrifen.ManagedAPI;
    using PelveVel.RestApi.Common;

    /// <summary>
    /// Collection of various configuration information.
    /// </summary>
    public class PelveVelRestApiCredential
    {
        /// <summary>
        /// PelveVel RestApi Url
        /// </summary>
        public string PelveVelBaseURL { get; set; }

        /// <summary>
        /// The authentication url
        /// if null default value will be used to set the url
        /// </summary>
        public string AuthenticationURL { get; set; }

        /// <summary>
        /// Version
        /// </summary>
        public ApiVersion Version { get; set; }

        /// <summary>
        /// Authentication Type
        /// </summary>
        public RestApiAuthenticationType RestApiAuthenticationType { get; set; }

        /// <summary>
        /// Username
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// password
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Wait time to retry
        /// </summary>
        public int RetryWaitTimeoutSeconds { get; set; }

        /// <summary>
        /// Number of Retry
        /// </summary>
        public int RetryCount { get; set; }

        /// <summary>
        /// Time that the token is valid
        /// </summary>
        public int TokenTimeOutMinutes { get; set; }

        /// <summary>
        /// Page Size
        /// </summary>
        public int PageSizeLimit { get; set; }

        /// <summary>
        /// Lookup time
        /// </summary>
        public int LookupSeconds { get; set; }

        /// <summary>
        /// Authentication Token
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// New Authentication Token
        /// </summary>
        public AuthToken AuthToken { get; set; }

        /// <summary>
        /// Maximum number of parallel collections
        /// </summary>
        public ushort MaximumNumberOfParallelCollections { get; set; }

        /// <summary>
        /// Chunk size to get and represents the number of requests to get job detail, items of a job detail request are in predefined variable PelveVelJobDetailConstants.MAX_REQUEST_CHUNK
        /// </summary>
        public int ChunkForJobDetailRequests { get; set; }

        /// <summary>
        /// Enable Collection of work orders as job events
        /// </summary>
        public YesNoSelection CollectJobEvents { get; set; }

        /// <summary>
        /// Enable Collection of Job Policies
        /// </summary>
        public YesNoSelection CollectJobPolicies { get; set; }

        /// <summary>
        /// Enable the Policies collection to collect policies also from backups
        /// </summary>
        public YesNoSelection CollectPoliciesFromBackups { get; set; }

        /// <summary>
        /// Determine if is authenticated by token
        /// </summary>
        /// <returns>true if is authenticated by Token.</returns>
        public bool IsTokenAuthentication()
        {
            // Any other authentication type returns false, including the default value of the
            // enum.
            return this.RestApiAuthenticationType == RestApiAuthenticationType.Token;
        }
    }
}
