using Selrifen.ManagedAPI;

namespace AwsNative;
	/// <summary>
	/// LoadPerEachOU takes the value 1 implicitly, following the 0 above it.
	/// </summary>
	public enum ORGS_ACCOUNT_VALIDATION_MODE
	{
		[StringValue("Load Entire Organization Hierarchy")]
		LoadEntireOrganizationHierarchy = 0,

		[StringValue("Load Per Specific OUs")]
		LoadPerEachOU,

		// The storage collection's (013) name for the default, LoadEntireOrganizationHierarchy.
		[StringValue("Load Entire Organization Hierarchy")]
		NONE = LoadEntireOrganizationHierarchy
	}
