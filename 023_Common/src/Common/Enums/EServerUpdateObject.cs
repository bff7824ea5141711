namespace Common.Enums
{
	/// <summary>
	/// What a row of a multi-server property save updates: a column of dbo.servers, a column of
	/// the server's schedule command (with a command type condition), or its server group.
	/// </summary>
	public enum EServerUpdateObject
	{
		PROPERTIES,
		SCHEDULE_COMMAND,
		SERVER_GROUP,
	}
}
