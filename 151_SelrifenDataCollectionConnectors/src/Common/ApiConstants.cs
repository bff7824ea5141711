/*
 * Collects the fixed values the Cohesity connector's HTTP layer shares: a retry limit and timeout,
 * a session lifetime, relative endpoint paths, header names, the URL scheme and a parallelism cap.
 * Being const, these values are compiled into each caller, so a change needs those callers
 * rebuilt.
 */
namespace Selrifen.DataCollection.Connectors.Cohesity.Infra.Common
{
    public static class ApiConstants
    {
        public const int MaxRetry = 5;
        public const int RetryTimeOutSeconds = 30;
        /// <summary>
        /// 1800 seconds, that is 30 minutes.
        /// </summary>
        public const int SessionAuth_LifeSeconds = 1800;
        /// <summary>
        /// Paths carry no leading slash, and several already contain a query string, so further
        /// parameters must be appended with '&amp;', not '?'.
        /// </summary>
        public const string EndPoint_AccessToken = "irisservices/api/v1/public/accessTokens";
        public const string EndPoint_Session = "v2/users/sessions";
        public const string EndPoint_Cluster = "irisservices/api/v1/public/cluster?fetchStats=true";
        public const string EndPoint_Nodes = "irisservices/api/v1/public/nodes";
        public const string EndPoint_Tenants = "irisservices/api/v1/public/tenants";
        public const string EndPoint_ProtectionJobs = "irisservices/api/v1/public/protectionJobs";
        public const string EndPoint_ProtectionJobConsumption = "irisservices/api/v1/public/stats/consumers?consumerType=kProtectionRuns";
        public const string EndPoint_StorageDomains = "irisservices/api/v1/public/stats/viewBoxes?msecsBeforeCurrentTimeToCompare=604800000";
        public const string EndPoint_StorageDomainDetails = "irisservices/api/v1/public/viewBoxes";
        public const string EndPoint_Policies = "irisservices/api/v1/public/protectionPolicies";
        public const string Header_Authorization = "Authorization";
        public const string Header_ApiKey = "apiKey";
        public const string Header_SessionId = "session-id";
        public const string Protocol = "https://";
        public const ushort MaxParallelism = 4;
    }
}
