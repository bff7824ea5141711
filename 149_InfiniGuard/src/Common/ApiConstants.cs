/*
 * Holds compile-time constants for calling a REST API: retry and timeout limits, paging size,
 * endpoint paths, query-string keys and values, HTTP header names and values, and the session
 * cookie name. Every endpoint path is ApiRoot joined with a suffix, so all paths share one prefix.
 * Two small classes add an environment variable name with its testing value, and two system name
 * strings. Because these are const, other assemblies embed the values when they compile and must
 * be recompiled to see a change.
 */
namespace InfiniGuard.Common
{
    public static class ApiConstants
    {
        public const int MaxRetry = 5;
        public const int RetryTimeOutSeconds = 30;
        public const int RequestTimeoutSeconds = 60;
        public const int MaxParallelConnections = 4;
        public const int PageSize = 10;
        /// <summary>
        /// 1800 seconds equals 30 minutes.
        /// </summary>
        public const int SessionAuth_LifeSeconds = 1800;

        /// <summary>
        /// Each endpoint below is concatenated with this value at compile time, so editing it moves
        /// every path at once. It has no trailing slash because each suffix starts with one.
        /// </summary>
        public const string ApiRoot = "/api/rest";

        public const string EndPoint_Login = ApiRoot + "/users/login";
        public const string EndPoint_System = ApiRoot + "/system";
        public const string EndPoint_SystemCapacity = ApiRoot + "/system/capacity";
        public const string EndPoint_SystemEntityCounts = ApiRoot + "/system/entity_counts";
        public const string EndPoint_GuiOverview = ApiRoot + "/gui/overview";
        public const string EndPoint_Nodes = ApiRoot + "/nodes";
        public const string EndPoint_SmbServerCapabilities = ApiRoot + "/smb/server_capabilities";
        public const string EndPoint_Pools = ApiRoot + "/pools";
        public const string EndPoint_Datasets = ApiRoot + "/datasets";
        public const string EndPoint_DdeNodes = ApiRoot + "/integrations/infiniguard/dde_nodes";
        public const string EndPoint_SystemStats = ApiRoot + "/system/stats";
        public const string EndPoint_IntegrationsConfig = ApiRoot + "/integrations/config";
        public const string EndPoint_InfinisafeConfig = ApiRoot + "/integrations/config/infinisafe";
        public const string EndPoint_Links = ApiRoot + "/links";
        public const string EndPoint_SSAExpressInfo = ApiRoot + "/system/ssa_express_info";

        // Query-string parameter names
        public const string QS_Fields = "fields";
        public const string QS_Sort = "sort";
        public const string QS_Filter = "filter";
        public const string QS_PageSize = "page_size";
        public const string QS_Page = "page";
        public const string QS_Filter_PoolId = "pool_id";

        // Sort directives
        public const string Sort_Timestamp = "timestamp";
        public const string Sort_Name = "name";
        public const string Sort_DdeInstanceId = "dde_instance_id";

        /// <summary>
        /// Both field names travel as one comma-separated value in a single query-string parameter.
        /// </summary>
        public const string Fields_NodeIdServices = "id,services";
        public const string Filter_ParentId = "parent_id";
        /// <summary>
        /// Operator and operand share one colon-joined value; Filter_ParentId is the key it pairs
        /// with.
        /// </summary>
        public const string Filter_ParentIdEq0 = "eq:0";

        // Header names
        public const string Header_Cookie = "Cookie";
        public const string Header_Accept = "Accept";
        public const string Header_ContentType = "Content-Type";
        public const string Header_CacheControl = "Cache-Control";
        public const string Header_UserAgent = "User-Agent";
        public const string Header_XInfinidatSource = "X-Infinidat-Source";
        public const string Header_SetCookie = "Set-Cookie";
        public const string HeaderValue_ApplicationJson = "application/json";
        public const string HeaderValue_NoCache = "no-cache";
        public const string Cookie_JSessionId = "JSESSIONID";
    }
    public static class EnvConstants
    {
        /// <summary>
        /// ASP.NET Core reads this environment variable to choose the hosting environment, and
        /// TestingEnvironment is one value it can hold.
        /// </summary>
        public const string ASPNETCORE_ENVIRONMENT = "ASPNETCORE_ENVIRONMENT";
        public const string TestingEnvironment = "Testing";
    }
    /// <summary>
    /// These strings equal the SystemType member names, so calling ToString on an enum value gives
    /// the matching constant.
    /// </summary>
    public static class SystemNameConstants
    {
        public const string InfiniBox = "InfiniBox";
        public const string InfiniGuard = "InfiniGuard";
    }
}
