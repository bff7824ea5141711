namespace Common.Enums
{
	/// <summary>
	/// Status change pushed to a remote data collection server (@actionType of
	/// UmpPushChangeRdcsStatusNotification, sent as its int value).
	/// </summary>
	public enum ERemoteDcsActionType
	{
		Disable = 0,
		Enable = 1,
	}
}
