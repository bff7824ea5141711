/*
 * Two ways of supplying OCI credentials, each with a display string.
 */
using Selrifen.ManagedAPI;

namespace OracleCloud.Common
{
	public enum AuthenticationDetailsProviderType : int
	{
		[StringValue("Simple")]
		Simple = 0,

		[StringValue("Configuration file")]
		ConfigFile = 1
	}
}
