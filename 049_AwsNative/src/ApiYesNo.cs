using Selrifen.ManagedAPI;

namespace AwsNative;
	/// <summary>
	/// Yes/No as numbers for API fields such as CmdbClient.BackupRequired: No is 0, Yes is 1.
	/// </summary>
	public enum ApiYesNo
	{
		[StringValue("No")]
		No = 0,

		[StringValue("Yes")]
		Yes = 1
	}
