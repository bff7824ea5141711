namespace Common.Enums
{
	/// <summary>
	/// Status of a request (zrequests.statuscode, a byte); 0 marks a request as done. Same codes as
	/// TBrDusStatusCode in 108_AlvaNix. Callers show the member name.
	/// </summary>
	public enum EStatusCode
	{
		Successful = 0,
		InProgress = 1,
		Failed = 2,
		Pending = 3,
		Unscheduled = 4,
		Aborting = 5,
		NeverProcessed = 6,
	}
}
