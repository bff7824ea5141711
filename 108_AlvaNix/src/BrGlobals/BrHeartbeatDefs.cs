using System.Collections.Generic;
using AlvaNix.Common;
using AlvaNix.NsCommon;
using AlvaNix.NsData;
using AlvaNix.BrCommon;
using System.Web;
using AlvaNix.BrSystem;
using AlvaNix.BrConfiguration;
using AlvaNix.BrLegacy;
using AlvaNix.BrReport;

#pragma warning disable CS1591
namespace AlvaNix.BrGlobals
{
	/// <summary>
	/// Values are stored as numbers. svcPolicy is pinned to 21 and svcCustom follows as 22;
	/// svcRunCommand is pinned to 23 so that it stays distinct from svcPolicy.
	/// </summary>
	public enum TBrDusServiceCode
	{
		svcUpdate,
		svcUpdateMedia,
		svcReport,
		svcDbMaint,
		svcBrUsage,
		svcServerDeletionPostCleanup,
		svcDus,
		svcReportIndex,
		svcReportNotification,
		svcReportAdHoc,
		svcSlaCompliance,
		svcAssetNaming,
		svcUpdateAsset,
		svcUpdatePreBackup,
		svcDisableSchedule,
		svcClientIgnoreUpdate,
		svcBrRules,
		svcMediaLibDeletionPostCleanup,
		svcOccupancy,
		svcTestConnection,
		svcNetworkScan,
		svcRunCommand = 23,
		svcPolicy = 21,
		svcCustom
	}

	/// <summary>
	/// Status of a background job service activity. statSuccessful is zero, so a default value
	/// reads as success.
	/// </summary>
	public enum TBrDusStatusCode
	{
		statSuccessful,
		statInProgress,
		statFailed,
		statPending,
		statUnscheduled,
		statAborting,
		statNeverProcessed
	}

	/// <summary>
	/// List of errors thrown by the BackupExecWEB database layer
	/// </summary>
	public enum TBrErrorCodes
	{
		Connection = 1,
		Query,
		Serialization,
		Unexpected,
		TooMuchData
	} // TBrErrorCodes

	/// <summary>
	/// Values are explicit and listed out of numeric order; they are stored codes, so match by
	/// number, not by position. None is 11 and ErrorType 10.
	/// </summary>
	public enum TBrGroupByCode
	{
		BackupLevel = 0,
		Client = 1,
		Device = 2,
		ErrorType = 10,
		JobGroup = 3,
		Library = 4,
		MediaDevice = 18,
		MediaGroup = 19,
		MediaErrorType = 17,
		MediaPool = 13,
		MediaServer = 5,
		MediaVolumeStatus = 14,
		MediaVolumeType = 16,
		MediaVolume = 15,
		Owner = 6,
		Product = 9,
		Server = 7,
		Sla = 12,
		Zone = 8,
		None = 11
	} // TBrGroupByCode
}
