using Selrifen.ManagedAPI;

namespace AwsNative;
	/// <summary>
	/// Says whether listed OUs are given by ID or by Name.
	/// </summary>
	public enum OUListType 
	{
		[StringValue("ID")]
		ID = 0,

		[StringValue("Name")]
		Name = 1,

		// The storage collection's (013) name for the default, ID.
		[StringValue("ID")]
		RAW_ORGS = ID
	}
