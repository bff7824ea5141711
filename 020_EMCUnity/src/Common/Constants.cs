using System.Net;

namespace EMCUnity.Common
{
    /// <summary>
    /// Values here are compile-time constants, so assemblies referencing them embed the literal and
    /// need rebuilding after a change.
    /// </summary>
    public static class Constants
    {
        public static class ApiConstants
        {
            // API Retry Settings
            public const int MaxRetry = 5;
            public const int RetryTimeOutSeconds = 30;

            public const int MaxParallelConnections = 10;

            // API Auth Setting
            // Unity REST API Session Expires After 28,800 Seconds
            // The non-persistent session will also be kept for this duration.
            // This session will expire in 3,600 seconds if it has not been accessed during that time.
            public const int SessionAuth_LifeSeconds = 3600;

            // Unity API EndPoints
            public const string EndPoint_LoginSessionInfo = "api/types/loginSessionInfo/instances";
            public const string EndPoint_BasicSystemInfo = "api/types/basicSystemInfo/instances";
            public const string EndPoint_SystemCapacity = "api/types/systemCapacity/instances";
            public const string EndPoint_Pool = "api/types/pool/instances";
            public const string EndPoint_SoftwareVersion = "api/types/installedSoftwareVersion/instances";
            /// <summary>
            /// Unlike the type endpoints, this addresses a single instance by id and ends with a
            /// slash.
            /// </summary>
            public const string EndPoint_System = "api/instances/system/0/";

            // HTTP Cookies
            public const string Cookies_MOD_SEC_EMC = "mod_sec_emc";
            public const string Cookies_MOD_AUTH_CAS_S = "MOD_AUTH_CAS_S";

            // HTTP Headers
            public const string Headers_EMC_CSRF_TOKEN = "EMC-CSRF-TOKEN";
            public const string Headers_X_EMC_REST_CLIENT = "X-EMC-REST-CLIENT";
            /// <summary>
            /// Sent as the value of the X-EMC-REST-CLIENT header named above.
            /// </summary>
            public const string Headers_X_EMC_REST_CLIENT_Value = "true";
            public const string Headers_SetCookie = "Set-Cookie";
            public const string Headers_Cookie = "Cookie";
            public const string Headers_Referer = "Referer";

            // placeholder
            public const string Playback_PlaceHolder = "playback";

            // Api page size
            public const int PageSize = 2000;
            /// <summary>
            /// Kept as a ushort, so any replacement value must lie between 0 and 65535.
            /// </summary>
            public const ushort MaxParallelism = 4;

            // port
            public const int Port = 443;

            // query strings
            public const string QS_Fields = "fields";
            public const string QS_Compact = "compact";
            public const string QS_CompactValueTrue = "true";
            public const string QS_Visibility = "visibility";
            public const string QS_VisibilityEngineering = "Engineering";
            public const string QS_Page = "page";
            public const string QS_PerPage = "per_page";
        }
        public static class EnvConstants
        {
            /// <summary>
            /// Name of the environment variable compared with TestingEnvironment below.
            /// </summary>
            public const string ASPNETCORE_ENVIRONMENT = "ASPNETCORE_ENVIRONMENT";
            public const string TestingEnvironment = "Testing";
        }
    }
}
