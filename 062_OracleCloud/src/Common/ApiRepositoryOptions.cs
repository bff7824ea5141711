/*
 * Groups the settings an API repository is built from: OCI authentication, a capture object,
 * request timeout, page size, retry limits and SDK logging.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using OCI = Oci.Common.Auth.IBasicAuthenticationDetailsProvider;

namespace OracleCloud.Common
{
	public class ApiRepositoryOptions
	{
		public OCI AuthenticationDetailsProvider { get; set; }

		public Capture Capture { get; set; } 

		public int RequestTimeoutInSeconds { get; set; }

		public int PageSizeLimit { get; set; }

		public int RetryDelayInSeconds { get; set; }

		public int RetryMaxAttempts { get; set; }

		public bool AdvancedOciSdkLogs { get; set; }
	}
}
