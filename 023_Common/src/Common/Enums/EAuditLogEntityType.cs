namespace Common.Enums
{
	/// <summary>
	/// Kind of object an audit log entry is about (sent to the database as a byte).
	/// </summary>
	public enum EAuditLogEntityType : byte
	{
		ACCESS_USER_MGMT = 1,
		Client = 2,
		Server = 3,
		SERVER = Server,
		ServerGroups = 4,
		Rule = 5,
		eRuleGroup = 6,
		TargetRenamingRule = 7,
		ClientRangeIgnore = 8,
		AlertConfig = 9,
		EmailBloc = 10,
		EmailingSchedule = 11,
		SavedReport = 12,
		Tag = 13,
		DeviceUpdateServer = 14,
		BackupServerZoningAssignment = 15,
		SnowInstanceApiConnection = 16,
		ProductKey = 17,
		Settings = 18,
	}
}
