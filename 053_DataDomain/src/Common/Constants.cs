/*
 * Holds shared constants: connection and protocol choices with display strings, environment names,
 * REST endpoint paths and limits, tier names used in API responses, and fixed display texts.
 */
using Selrifen.ManagedAPI;

namespace DataDomain.Common
{
    public static class Constants
    {
        public enum BackupAndMediaConnectionMethod
        {
            /// <summary>
            /// StringValue supplies the display text for each enum member.
            /// </summary>
            [StringValue("SSH")]
            SSH
        }

        public enum SecurityProtocolEnum
        {
            [StringValue("TLS 1.3")]
            TLS_1_3,

            [StringValue("Default: TLS 1.2")]
            DefaultTLS_1_2,

            [StringValue("TLS 1.0")]
            TLS_1_0,

            [StringValue("TLS 1.1")]
            TLS_1_1
        }

        public enum StorageConnectionMethod
        {
            /// <summary>
            /// This enum starts at 1, unlike the others, which start at 0.
            /// </summary>
            [StringValue("REST API")]
            REST_API = 1,
        }

        public static class EnvConstants
        {
            public const string ASPNETCORE_ENVIRONMENT = "ASPNETCORE_ENVIRONMENT";
            public const string TestingEnvironment = "Testing";
        }

        public static class ApiConstants
        {
            public const int MaxRetry = 5;
            public const int RetryTimeOutSeconds = 30;
            public const int SessionAuth_LifeSeconds = 1800;

            // Endpoints
            public const string EndPoint_Auth = "api/v1.0/auth";
            public const string EndPoint_System = "api/v1.0/system";
            /// <summary>
            /// The "0" in these paths is the fixed system id segment, and "{0}" is a format
            /// placeholder for the MTree id.
            /// </summary>
            public const string EndPoint_FileSystems = "api/v1.0/dd-systems/0/file-systems";
            public const string EndPoint_FileSystemsEncryptions = "api/v1.0/dd-systems/0/file-systems/encryptions";
            public const string EndPoint_CapacityStats = "api/v2.0/dd-systems/0/stats/capacity";

            public const string EndPoint_MTrees = "api/v3.0/dd-systems/0/mtrees";
            public const string EndPoint_MtreeCapacityStats = "api/v2.0/dd-systems/0/mtrees/{0}/stats/capacity";
            public const string EndPoint_MtreeCompressionStats = "api/v3.0/dd-systems/0/mtrees/{0}/stats/compressions";

            // Other Constants
            public const string Headers_X_DD_AUTH_TOKEN = "X-DD-AUTH-TOKEN";
            public const string Playback_PlaceHolder = "playback";
            public const int PageSize = 20;
            public const int Port = 3009;
            /// <summary>
            /// Bounds how many MTrees StorageCollectionService processes at once through its
            /// semaphore.
            /// </summary>
            public const ushort MaxParallelism = 4;

            // Tier values
            public const string Tier_Total = "total";
            /// <summary>
            /// Tier names must match the API's values exactly where compared with ==, as the
            /// encryption helpers do; only "total" is matched ignoring case.
            /// </summary>
            public const string Tier_Active = "active";
            public const string Tier_Cloud = "cloud";
            public const string Tier_CloudUnit = "cloud_unit";
        }

        public static class TextConstants
        {
            public const string Yes = "Yes";
            public const string No = "No";
            public const string Unavailable = "Unavailable";
            /// <summary>
            /// The trailing space is part of the prefix, so the version string after stripping
            /// starts at the number.
            /// </summary>
            public const string VersionPrefix = "Data Domain OS ";
        }
    }
}
