namespace Common.Enums
{
	/// <summary>
	/// Status of a package exchanged with a remote data collection server (the byte "status" column
	/// of the exchanged packages); only a Pending exchange can be cancelled.
	/// </summary>
	public enum ERemoteDCSStatus : byte
	{
		Pending = 0,
	}
}
