/*
 * Declares the enums used by custom reports: stored report attributes, detail page kinds, history
 * and SLA groupings, search scope and group types, validation codes, detail levels, backup client
 * report columns and backup statuses. Several members carry attributes holding display text or
 * column names, and those are only readable through reflection. Most of these enums use implicit
 * ordinals, so reordering members changes any stored or cast values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using AlvaNix.BrGlobals;
using AlvaNix.NsCommon;
using AlvaNix.NsData;

namespace AlvaNix.BrData
{
	public enum TBrCustomReportAttribute
	{
		reportname,
		reporttype,
		reportdesc,
		daterangetype,
		exporttype,
		reportlocation,
		notifyaddress,
		notifysubject,
		/// <summary>
		/// TypeCode.Boolean marks the yes/no attributes; members without the tag carry no type
		/// mark.
		/// </summary>
		[TypeCode(TypeCode.Boolean)]
		notifyurlyesno,
		[TypeCode(TypeCode.Boolean)]
		notifyyesno,
		schedule_id,
		timezone_id,
		[TypeCode(TypeCode.Boolean)]
		scheduledyesno,
		priority,
		[TypeCode(TypeCode.Boolean)]
		usersqlyesnoflag,
		usersql,
		reportqualifiertype_id,
		notifymessage,
		criteriadesc,
		querycriteriaset_id,
		emailreportcontenttype,
		[TypeCode(TypeCode.Boolean)]
		emailreportzipyesno,
		// Read by the report generator's history report form (121).
		jobtypekeyword,
		descending
	}

	public enum TBrSfDetailPageType
	{
		Unknown,
		Summary,
		Details,
		JobMessages,
		InfoMessages,
		Server,
		ServerInfo
	};

	public enum TBrSfHistoryGrouping
	{
		/// <summary>
		/// Values are explicit, from -1 to 13, so a stored number keeps mapping to the same member
		/// even if the listing order changes. Going by their contents, each attribute's three
		/// strings are a label, a name column and an id column.
		/// </summary>
		UnknownOrZone = -1,
		[TBrSfHistoryGrouping("Backup Server", "serverfqname", "server_id")]
			ByServer = 0,
		[TBrSfHistoryGrouping("Media Server", "servername", "mediaserver_id")]
			ByMediaServer = 1,
		/// <summary>
		/// All three strings contain a {0} placeholder, so they must be formatted before use as
		/// text or column names.
		/// </summary>
		[TBrSfHistoryGrouping("Zone Type {0}", "zonename{0}", "zone_id{0}")]
			ByZone_obs = 2,
		[TBrSfHistoryGrouping("Owner", "ownername", "owner_id")]
			ByOwner = 3,
		[TBrSfHistoryGrouping("Backup Level", "canonicallevelname", "")]
			ByLevel = 4,
		[TBrSfHistoryGrouping("Job Group", "groupname", "backupgroup_id")]
			ByGroup = 5,
		[TBrSfHistoryGrouping("Error Type", "errorset", "")]
			ByErrorType = 6,
		[TBrSfHistoryGrouping("Client", "clientfqname", "client_id")]
			ByClient = 7,
		[TBrSfHistoryGrouping("Target", "targetname", "target_id")]
			ByTarget = 8,
		[TBrSfHistoryGrouping("Priority (obsolete)", "", "")]
			ByPriority_obs = 9,
		[TBrSfHistoryGrouping("Product", "productname", "product_id")]
			ByProduct = 10,
		[TBrSfHistoryGrouping("No grouping", "", "")]
			ByNone = 11,
		[TBrSfHistoryGrouping("Advanced...", "serverfqname", "")]
			ByAdvanced = 12,
		[TBrSfHistoryGrouping("SLA", "slaprofilename", "slaprofile_id")]
			BySlaProfile = 13
	}

	public enum TBrSlaGridGrouping
	{
		/// <summary>
		/// The implicit ordinals here differ from TBrSfHistoryGrouping: ByServer is 1 here but 0
		/// there, and ByNone is 0 here but 11 there, so values cannot be cast between the two
		/// enums.
		/// </summary>
		ByNone,
		ByServer,
		ByClient,
		ByTarget,
		ByProduct,
		ByZone_obs,
		ByOwner,
		BySla,
		ByNonCompliance,
		ByAdvanced
	}

	public enum TBrSearchScopeCollectionItemType
	{
		MediaServer,
		Group,
		Client,
		BackupServer,
		AssetName,
		MediaGroup,
		MediaPool,
		TsmPolicyDomain,
		None
	}

	public enum TBrGroupType
	{
		BackupLevels,
		Clients,
		JobGroups,
		Levels,
		MediaLibraries,
		MediaPools,
		MediaServers,
		MediaVolumeStatus,
		OrphanDisplayMode,
		Owners,
		PriceLists,
		Products,
		Servers,
		SLAProfiles,
		Zones
	};

	public enum TBrValidationExceptionCode
	{
		DuplicateKey,
		DuplicateOrdinal,
		BlankKey,
		DefaultKey,
		Generic
	};

	public enum TSfDetailLevel
	{
		Level1,
		Level2,
		Level3
	}
	
	public enum TBrBackupClientReportColumn
	{
		/// <summary>
		/// Unknown = -1 makes ClientFQName 0 and ZoneColumn 11, and ZoneColumn is the only column
		/// without a Description.
		/// </summary>
		Unknown = -1,
		[Description("Client")]
		ClientFQName,
		[Description("Client Nickname")]
		ClientNickName,
		[Description("Backup Server")]
		ServerFQName,
		[Description("Owner")]
		OwnerName,
		[Description("SLA Profile")]
		SLAProfileName,
		[Description("Price List")]
		PriceListName,
		[Description("Product")]
		ProductName,
		[Description("Timezone")]
		TimezoneName,
		[Description("Active")]
		Active,
		[Description("Ignored")]
		Ignored,
		[Description("Last Activity")]
		LastActivity,
		ZoneColumn
	};

	public enum TBrBackupStatus
	{
		/// <summary>
		/// BR_NO_BACKUP is ordinal 0, so a default-initialised status reads as no backup attempt.
		/// </summary>
		[Description("No Backup Attempt")]
		BR_NO_BACKUP,
		[Description("Failure")]
		BR_FAILED_BACKUP,
		[Description("Partial Success")]
		BR_PARTIAL_BACKUP,
		[Description("Errors Undetermined")]
		BR_ORANGE_BACKUP,
		[Description("Success")]
		BR_SUCCESSFUL_BACKUP
	}; // TBrBackupStatus
}
