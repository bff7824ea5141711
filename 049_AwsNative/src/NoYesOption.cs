using Selrifen.ManagedAPI;

namespace AwsNative;
	/// <summary>
	/// No is 0, so a default or unset value reads as No.
	/// </summary>
	public enum NoYesOption
	{
		[StringValue("No")]
		No = 0,

		[StringValue("Yes")]
		Yes = 1,

		// The storage collection's (013) spelling of No.
		[StringValue("No")]
		NO = No
	}
