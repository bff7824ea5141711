/*
 * Holds the fixed values shared by the Data Domain client: REST endpoint paths, the session token
 * header name, session-life and retry defaults, page size and parallelism limits, storage tier and
 * text labels, and enums for connection methods and TLS choices. Everything is compile-time
 * constant.
 */
using Selrifen.ManagedAPI;

namespace DataDomain.Common
{
    public static class Constants
    {
		public static class ApiConstants
		{
			public const int MaxRetry = 5;
			public const int RetryTimeOutSeconds = 30;
			/// <summary>
			/// 1800 seconds is 30 minutes; IsAuthorized treats a token as expired once its
			/// LastTokenUpdate is older than this.
			/// </summary>
			public const int SessionAuth_LifeSeconds = 1800;

			public const string EndPoint_Auth = "api/v1.0/auth";
			public const string EndPoint_System = "api/v1.0/system";
			public const string EndPoint_FileSystems = "api/v1.0/dd-systems/0/file-systems";
			public const string EndPoint_FileSystemsEncryptions = "api/v1.0/dd-systems/0/file-systems/encryptions";
			public const string EndPoint_CapacityStats = "api/v2.0/dd-systems/0/stats/capacity";
			public const string EndPoint_MTrees = "api/v3.0/dd-systems/0/mtrees";
			/// <summary>
			/// The {0} placeholder is filled with an MTree id through string.Format before use.
			/// </summary>
			public const string EndPoint_MtreeCapacityStats = "api/v2.0/dd-systems/0/mtrees/{0}/stats/capacity";
			public const string EndPoint_MtreeCompressionStats = "api/v3.0/dd-systems/0/mtrees/{0}/stats/compressions";

			/// <summary>
			/// The same name is used to read the token from the auth response headers and to set it
			/// as a default header on every later request.
			/// </summary>
			public const string Headers_X_DD_AUTH_TOKEN		= "X-DD-AUTH-TOKEN";

			public const string Playback_PlaceHolder = "playback";

			public const int PageSize = 20;
			public const int Port = 3009;
			public const ushort MaxParallelism = 4;

			public const string Tier_Total		= "total";
			public const string Tier_Active		= "active";
			public const string Tier_Cloud		= "cloud";
			public const string Tier_CloudUnit	= "cloud_unit";
		}

		public static class TextConstants
		{
			public const string Yes			= "Yes";
			public const string No			= "No";
			public const string Unavailable	= "Unavailable";

			public const string VersionPrefix = "Data Domain OS ";
		}

		/// <summary>
		/// The connection methods for devices/media servers.
		/// </summary>
		public enum BackupAndMediaConnectionMethod
		{
			[StringValue("SSH")]
			SSH = 0
		}

		/// <summary>
		/// The connection methods for storage servers.
		/// </summary>
		public enum StorageConnectionMethod
		{
			[StringValue("REST API")]
			REST_API = 1
		}

		public static class EnvConstants
		{
			public const string ASPNETCORE_ENVIRONMENT	= "ASPNETCORE_ENVIRONMENT";
			public const string TestingEnvironment		= "Testing";
		}

		/// <summary>
		/// GetSecurityProtocol turns each member into a set of SecurityProtocolType flags. For
		/// example, TLS_1_1 becomes Tls11 | Tls.
		/// </summary>
		public enum SecurityProtocolEnum
		{
			[StringValue("TLS 1.3")]
			TLS_1_3 = 0,

			[StringValue("Default: TLS 1.2")]
			DefaultTLS_1_2 = 1,

			[StringValue("TLS 1.0")]
			TLS_1_0 = 2,

			[StringValue("TLS 1.1")]
			TLS_1_1 = 3
		}
	}
}
