namespace Common.Enums
{
	/// <summary>
	/// What an audit log entry records (sent to the database as a byte): an add, a delete or an
	/// update. The callers name each value in several ways, so each name is kept.
	/// </summary>
	public enum EAuditLogActionType : byte
	{
		Add = 1,
		ADD = Add,
		Create = Add,
		eCreate = Add,
		Insert = Add,
		AddEntity = Add,
		AddedEntity = Add,

		Delete = 2,
		DELETE = Delete,
		eDelete = Delete,
		DeleteEntity = Delete,

		Update = 3,
		Edit = Update,
		EDIT = Update,
		eUpdate = Update,
		Change = Update,
		EditEntity = Update,
		UpdatedEntity = Update,
	}
}
