namespace Common.Enums
{
	/// <summary>
	/// What a report run is for; logged by name in the report usage data (column "action_type").
	/// DoNotLog, DoNotLogNoWait and DoNotSave runs are logged without the user.
	/// </summary>
	public enum EReportDataActionType
	{
		Nothing = 0,
		View,
		RunReport,
		GetData,
		Pull,
		Export,
		ExportReport,
		SaveReport,
		CreateSchedule,
		Email,
		GenerateEmailAttachment,
		GenerateScheduledReport,
		MailingDashboard,
		MailingScheduledObject,
		NightlyAlertProcessor,
		DoNotLog,
		DoNotLogNoWait,
		DoNotSave,
	}
}
