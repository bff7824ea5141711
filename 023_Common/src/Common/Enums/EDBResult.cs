namespace Common.Enums
{
	/// <summary>
	/// Result of a database call; most values are the @errorcode a stored procedure sends back.
	/// Values follow the generated copy (022 PelroRix/Enums.cs: None 0, Failure 2, NoPrivilege 3,
	/// AlreadyExists 5, Conflict 6, NotFound 7, DatabaseError 9), except that the procedures' "no error"
	/// is 0 (ZUserDAL/ZRoleDAL map 0 to Success and 6 to DuplicateKey). The callers name one value in
	/// several ways, so each name is kept.
	/// </summary>
	public enum EDBResult
	{
		Success = 0,
		SUCCESS = Success,
		OK = Success,
		eOK = Success,
		dbSuccess = Success,
		DB_OK = Success,
		DB_EXECUTION_SUCCESS = Success,
		RECORDOK = Success,
		NONE = Success,

		Failure = 2,
		FAILURE = Failure,
		Fail = Failure,
		Failed = Failure,
		dbFailure = Failure,
		Error = Failure,
		ERROR = Failure,
		SPError = Failure,
		INVALID_PARAMETER = Failure,
		DB_EXECUTION_FAILURE = Failure,
		Failed_Add = Failure,
		InsertFailed = Failure,
		UpdateFailed = Failure,

		DB_NO_PERMISSION_TO_DELETE = 3,

		NameCollision = 5,
		DB_NAME_COLLISION = NameCollision,
		ServerAlreadyInQueue = NameCollision,

		ITEM_ALREADY_EXISTS = 6,
		DuplicateKey = ITEM_ALREADY_EXISTS,
		Failed_Add_Relation_Changed = ITEM_ALREADY_EXISTS,

		DOES_NOT_EXIST_FAILURE = 7,
		Failed_Update = DOES_NOT_EXIST_FAILURE,
		RoleNotExists = DOES_NOT_EXIST_FAILURE,

		ERROR_DB = 9,
		UNKNOWN_ERROR = ERROR_DB,
		EXCEPTION = ERROR_DB,

		INVALID_CALL_FAILURE = 11,
		Failed_Delete = INVALID_CALL_FAILURE,
		InvaildReportSet = INVALID_CALL_FAILURE,

		DUSNotEnabled = 12,
	}
}
