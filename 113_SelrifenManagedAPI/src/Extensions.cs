/*
 * Maps two database tables, main.backupjob and main.media_device_inventory, to DbLinq entity
 * classes that raise change notifications. Every mapped setter follows the same steps: compare the
 * new value with the stored field, and only on a difference raise PropertyChanging, write the
 * field, then raise PropertyChanged with the property name. BackupJob links to child BackupEvent
 * and BackupJobExtension rows through entity sets that match its Key to their JobKey, and its
 * attach/detach callbacks keep each child's back-reference current. At construction BackupJob
 * hooks the event set's OnAdding. Each event added afterwards is checked against a per-error-code
 * cap, and accepted events are folded into the job's ErrorSet and ErrorCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using DbLinq.Data.Linq;

namespace Selrifen.ManagedAPI
{
	/// <summary>
	/// One row of main.backupjob. Every column uses AutoSync.Never, so the mapping does not refresh
	/// these values from the database after a write. The dictionaries and set below carry no Column
	/// attribute and exist only in memory.
	/// </summary>
	[System.Data.Linq.Mapping.Table(Name = "main.backupjob")]
	public class BackupJob : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// Each member carries a StringValue attribute with its display text. Undefined is pinned
		/// to 0, so Disk, Tape, DataDomain and Cloud number 1 to 4 in declaration order; reordering
		/// members changes those numbers.
		/// </summary>
		public enum CanonicalTypes
		{
			[StringValue("Undefined")]
			Undefined = 0,

			[StringValue("Disk")]
			Disk,

			[StringValue("Tape")]
			Tape,

			[StringValue("Data Domain")]
			DataDomain,

			[StringValue("Cloud")]
			Cloud
		}

		/// <summary>
		/// One shared instance with an empty property name is passed for every PropertyChanging
		/// raise, so listeners cannot tell from it which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs("");

		/// <summary>
		/// These backing fields are named as Storage by the Column attributes below. Nullable types
		/// let a missing database value stay null.
		/// </summary>
		private long? _byteCount;
		private long? _bytesBackedUp;
		private long? _bytesProtected;
		private long? _bytesCompressed;
		private long? _bytesPostDedup;
		private string _canonicalLevel;
		private string _clientName;
		private string _comment;
		private string _description;
		private long? _errorCount;
		private long? _errorSet;
		private long? _expirationDate;
		private long? _fileCount;
		private long? _groupDate;
		private long? _groupDuration;
		private long? _groupID;
		private string _groupName;
		private string _groupSession;
		private long? _jobDuration;
		private string _jobSession;
		private string _key;
		private long? _levelCode;
		private string _levelName;
		private long? _queuedDate;
		private string _canonicalType;
		private string _proprietaryType;
		private string _policyName;
		private string _policyType;
		private string _scheduleName;
		private long? _startDate;
		private string _targetName;
		private string _vmInstanceUuid;
		/// <summary>
		/// Child rows whose JobKey equals this job's Key; both sets are created in the constructor
		/// with attach/detach callbacks.
		/// </summary>
		private EntitySet<BackupEvent> _backupEvent;
		private EntitySet<BackupJobExtension> _backupJobExtension;
		private string _remediationUrl;
		private string _note;

		/// <summary>
		/// Not mapped to any column, so contents live only as long as this object. Readonly fixes
		/// the dictionary reference, not its contents.
		/// </summary>
		public readonly Dictionary<string, MediaOperation> MediaOps = new Dictionary<string, MediaOperation>();
		public readonly HashSet<string> PartialTargets = new HashSet<string>();

		/// <summary>
		/// Running count of events seen per proprietary error code, used by MessageCapReached. It
		/// holds one entry per distinct non-empty code.
		/// </summary>
		internal readonly Dictionary<string, int> MessageCap = new Dictionary<string, int>();

		public event PropertyChangingEventHandler PropertyChanging;
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The entity sets must exist before OnCreated runs, because OnCreated subscribes through
		/// the BackupEvent property; swapping these steps would dereference a null set.
		/// </summary>
		public BackupJob()
		{
			_backupEvent = new EntitySet<BackupEvent>(BackupEvent_Attach, BackupEvent_Detach);
			_backupJobExtension = new EntitySet<BackupJobExtension>(BackupJobExtension_Attach, BackupJobExtension_Detach);
			OnCreated();
		}

		/// <summary>
		/// Counts one more occurrence of errorCode and reports whether the count now exceeds
		/// Repository.MessageCap. Example with a cap of 3: calls one to three return false, and the
		/// fourth and every later call return true.
		/// </summary>
		bool MessageCapReached(string errorCode)
		{
			// Events without an error code are never counted and never capped.
			if (String.IsNullOrEmpty(errorCode))
				return false;

			if (!MessageCap.ContainsKey(errorCode))
				MessageCap[errorCode] = 0;

			// The count keeps rising after the cap is passed, so every later event with this code
			// is also refused.
			MessageCap[errorCode]++;

			// Strict comparison, so exactly Repository.MessageCap events per code are allowed
			// through.
			return MessageCap[errorCode] > Repository.MessageCap;
		}

		/// <summary>
		/// Adding hook for the BackupEvent set: clearing add refuses the event, and leaving it set
		/// lets the event in and merges its error data into the job.
		/// </summary>
		public void CheckMessageCapOnAdding(BackupEvent ev, ref bool add)
		{
			// An event already refused by an earlier handler is neither counted against the cap
			// nor merged.
			if (!add)
				return;

			//If any individual messages exceed the cap then don't add them.
			if (MessageCapReached(ev.ProprietaryErrorCode))
			{
				// A capped event is refused before the merge below, so its ErrorSet bits and
				// ErrorCount are not added to the job's totals.
				add = false;
				return;
			}

			//For Job Messages we want to bucket all of these messages into a single ErrorSet and add the count to errorCount.
			ErrorSet |= ev.ErrorSet;

			// Both updates go through the property setters, so change notifications fire. Example:
			// job ErrorSet 5 and ErrorCount 2, plus an event with ErrorSet 2 and ErrorCount 3,
			// gives ErrorSet 7 and ErrorCount 5. Both use nullable arithmetic, so a null on the
			// job side leaves the total null.
			ErrorCount = ErrorCount + ev.ErrorCount;
		}

		/// <summary>
		/// Produces a one-line dump for logging. Null text and numbers print as NULL, but a missing
		/// StartDate or GroupDate prints DateTime.MinValue rather than NULL.
		/// </summary>
		public override string ToString()
		{
			// Dates are stored as long values and converted with SelrifenUtils.FromSelrifenDate
			// before printing.
			return $"BackupJob - JobKey: {Key ?? "NULL"}, Description: {Description ?? "NULL"}, ByteCount: {(ByteCount.HasValue ? ByteCount.ToString() : "NULL")}, FileCount: {(FileCount.HasValue ? FileCount.ToString() : "NULL")}', StartDate: {(StartDate.HasValue ? SelrifenUtils.FromSelrifenDate(StartDate.Value) : DateTime.MinValue)}', Duration: {(JobDuration.HasValue ? JobDuration.ToString() : "NULL")}, GroupDate: {(GroupDate.HasValue ? SelrifenUtils.FromSelrifenDate(GroupDate.Value) : DateTime.MinValue)}, GroupDuration: {(GroupDuration.HasValue ? GroupDuration.ToString() : "NULL")}, GroupName: {GroupName ?? "NULL"}, GroupSession: {GroupSession ?? "NULL"}, GroupID: {(GroupID.HasValue ? GroupID.ToString() : "NULL")}, ErrorCount: {(ErrorCount.HasValue ? ErrorCount.ToString() : "NULL")}, ErrorSet: {(ErrorSet.HasValue ? ErrorSet.ToString() : "NULL")}, ClientName: {ClientName ?? "NULL"}, TargetName: {TargetName ?? "NULL"}, LevelName: {LevelName ?? "NULL"}, LevelCode: {(LevelCode.HasValue ? LevelCode.ToString() : "NULL")}, CanonicalLevel: {(CanonicalLevel ?? "NULL")} ";
		}

		/// <summary>
		/// Runs once from the constructor, after the entity sets exist.
		/// </summary>
		private void OnCreated()
		{
			// Starting both totals at 0 instead of null lets the nullable sums in
			// CheckMessageCapOnAdding produce numbers.
			ErrorCount = 0;
			ErrorSet = 0;
			// The subscription is tied to the set instance that exists at this moment.
			BackupEvent.OnAdding += CheckMessageCapOnAdding;
		}

		/// <summary>
		/// Each mapped property below follows the same setter pattern: an unchanged value raises no
		/// events, and a changed one raises PropertyChanging before the write and PropertyChanged
		/// after it.
		/// </summary>
		[System.Data.Linq.Mapping.Column(Storage = "_byteCount", Name = "bytecount", DbType = "integer", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public long? ByteCount
		{
			get { return _byteCount; }
			set
			{
				// Nullable comparison, so null to null is no change, while null to 0 counts as a
				// change.
				if (_byteCount != value)
				{
					SendPropertyChanging();
					_byteCount = value;
					SendPropertyChanged("ByteCount");
				}
			}
		}

		/// <summary>
		/// This getter and the three that follow report -999999 when the field is null. Because
		/// Storage names the field, the mapping still reads and writes the raw null.
		/// </summary>
		[System.Data.Linq.Mapping.Column(Storage = "_bytesBackedUp", Name = "bytes_backed_up", DbType = "integer", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public long? BytesBackedUp
		{
			// Example: with no value stored, reading gives -999999, so callers cannot tell a
			// missing total from one explicitly set to -999999.
			get { return _bytesBackedUp ?? -999999L; }
			set
			{
				// The setter compares against the field, not the getter, so assigning null to an
				// empty field raises nothing, while assigning -999999 to it stores the number and
				// raises both events.
				if (_bytesBackedUp != value)
				{
					SendPropertyChanging();
					_bytesBackedUp = value;
					SendPropertyChanged("BytesBackedUp");
				}
			}
		}

		/// <summary>
		/// Same -999999 sentinel on read as BytesBackedUp.
		/// </summary>
		[System.Data.Linq.Mapping.Column(Storage = "_bytesProtected", Name = "bytes_protected", DbType = "integer", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public long? BytesProtected
		{
			get { return _bytesProtected ?? -999999L; }
			set
			{
				if (_bytesProtected != value)
				{
					SendPropertyChanging();
					_bytesProtected = value;
					SendPropertyChanged("BytesProtected");
				}
			}
		}

		/// <summary>
		/// Same -999999 sentinel on read as BytesBackedUp.
		/// </summary>
		[System.Data.Linq.Mapping.Column(Storage = "_bytesCompressed", Name = "bytes_compressed", DbType = "integer", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public long? BytesCompressed
		{
			get { return _bytesCompressed ?? -999999L; }
			set
			{
				if (_bytesCompressed != value)
				{
					SendPropertyChanging();
					_bytesCompressed = value;
					SendPropertyChanged("BytesCompressed");
				}
			}
		}

		/// <summary>
		/// Same -999999 sentinel on read as BytesBackedUp.
		/// </summary>
		[System.Data.Linq.Mapping.Column(Storage = "_bytesPostDedup", Name = "bytes_postdedup", DbType = "integer", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public long? BytesPostDedup
		{
			get { return _bytesPostDedup ?? -999999L; }
			set
			{
				if (_bytesPostDedup != value)
				{
					SendPropertyChanging();
					_bytesPostDedup = value;
					SendPropertyChanged("BytesPostDedup");
				}
			}
		}

		[System.Data.Linq.Mapping.Column(Storage = "_canonicalLevel", Name = "canonicallevel", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public string CanonicalLevel
		{
			get { return _canonicalLevel; }
			set
			{
				if (_canonicalLevel != value)
				{
					SendPropertyChanging();
					_canonicalLevel = value;
					SendPropertyChanged("CanonicalLevel");
				}
			}
		}

		[System.Data.Linq.Mapping.Column(Storage = "_clientName", Name = "clientname", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public string ClientName
		{
			get { return _clientName; }
			set
			{
				if (_clientName != value)
				{
					SendPropertyChanging();
					_clientName = value;
					SendPropertyChanged("ClientName");
				}
			}
		}

		[System.Data.Linq.Mapping.Column(Storage = "_comment", Name = "comment", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public string Comment
		{
			get { return _comment; }
			set
			{
				if (_comment != value)
				{
					SendPropertyChanging();
					_comment = value;
					SendPropertyChanged("Comment");
				}
			}
		}

		[System.Data.Linq.Mapping.Column(Storage = "_description", Name = "description", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public string Description
		{
			get { return _description; }
			set
			{
				if (_description != value)
				{
					SendPropertyChanging();
					_description = value;
					SendPropertyChanged("Description");
				}
			}
		}

		/// <summary>
		/// Besides direct assignment, this grows by each accepted event's ErrorCount through
		/// CheckMessageCapOnAdding.
		/// </summary>
		[System.Data.Linq.Mapping.Column(Storage = "_errorCount", Name = "errorcount", DbType = "integer", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public long? ErrorCount
		{
			get { return _errorCount; }
			set
			{
				if (_errorCount != value)
				{
					SendPropertyChanging();
					_errorCount = value;
					SendPropertyChanged("ErrorCount");
				}
			}
		}

		/// <summary>
		/// Treated as a bit field: accepted events OR their bits into it, so bits are only ever
		/// added by that path.
		/// </summary>
		[System.Data.Linq.Mapping.Column(Storage = "_errorSet", Name = "errorset", DbType = "integer", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public long? ErrorSet
		{
			get { return _errorSet; }
			set
			{
				if (_errorSet != value)
				{
					SendPropertyChanging();
					_errorSet = value;
					SendPropertyChanged("ErrorSet");
				}
			}
		}

		[System.Data.Linq.Mapping.Column(Storage = "_expirationDate", Name = "expirationdate", DbType = "integer", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public long? ExpirationDate
		{
			get { return _expirationDate; }
			set
			{
				if (_expirationDate != value)
				{
					SendPropertyChanging();
					_expirationDate = value;
					SendPropertyChanged("ExpirationDate");
				}
			}
		}

		[System.Data.Linq.Mapping.Column(Storage = "_fileCount", Name = "filecount", DbType = "integer", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public long? FileCount
		{
			get { return _fileCount; }
			set
			{
				if (_fileCount != value)
				{
					SendPropertyChanging();
					_fileCount = value;
					SendPropertyChanged("FileCount");
				}
			}
		}

		/// <summary>
		/// Stored as a long and converted with SelrifenUtils.FromSelrifenDate when printed by
		/// ToString.
		/// </summary>
		[System.Data.Linq.Mapping.Column(Storage = "_groupDate", Name = "groupdate", DbType = "integer", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public long? GroupDate
		{
			get { return _groupDate; }
			set
			{
				if (_groupDate != value)
				{
					SendPropertyChanging();
					_groupDate = value;
					SendPropertyChanged("GroupDate");
				}
			}
		}

		[System.Data.Linq.Mapping.Column(Storage = "_groupDuration", Name = "groupduration", DbType = "integer", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public long? GroupDuration
		{
			get { return _groupDuration; }
			set
			{
				if (_groupDuration != value)
				{
					SendPropertyChanging();
					_groupDuration = value;
					SendPropertyChanged("GroupDuration");
				}
			}
		}

		[System.Data.Linq.Mapping.Column(Storage = "_groupID", Name = "group_id", DbType = "integer", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public long? GroupID
		{
			get { return _groupID; }
			set
			{
				if (_groupID != value)
				{
					SendPropertyChanging();
					_groupID = value;
					SendPropertyChanged("GroupID");
				}
			}
		}

		[System.Data.Linq.Mapping.Column(Storage = "_groupName", Name = "groupname", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public string GroupName
		{
			get { return _groupName; }
			set
			{
				if (_groupName != value)
				{
					SendPropertyChanging();
					_groupName = value;
					SendPropertyChanged("GroupName");
				}
			}
		}

		[System.Data.Linq.Mapping.Column(Storage = "_groupSession", Name = "groupsession", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public string GroupSession
		{
			get { return _groupSession; }
			set
			{
				if (_groupSession != value)
				{
					SendPropertyChanging();
					_groupSession = value;
					SendPropertyChanged("GroupSession");
				}
			}
		}

		[System.Data.Linq.Mapping.Column(Storage = "_jobDuration", Name = "jobduration", DbType = "integer", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public long? JobDuration
		{
			get { return _jobDuration; }
			set
			{
				if (_jobDuration != value)
				{
					SendPropertyChanging();
					_jobDuration = value;
					SendPropertyChanged("JobDuration");
				}
			}
		}

		[System.Data.Linq.Mapping.Column(Storage = "_jobSession", Name = "jobsession", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public string JobSession
		{
			get { return _jobSession; }
			set
			{
				if (_jobSession != value)
				{
					SendPropertyChanging();
					_jobSession = value;
					SendPropertyChanged("JobSession");
				}
			}
		}

		/// <summary>
		/// Primary key of the row, and the ThisKey side of both associations, so child rows match
		/// on their JobKey equal to this value.
		/// </summary>
		[System.Data.Linq.Mapping.Column(Storage = "_key", Name = "key", DbType = "text", IsPrimaryKey = true, AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public string Key
		{
			get { return _key; }
			set
			{
				if (_key != value)
				{
					SendPropertyChanging();
					_key = value;
					SendPropertyChanged("Key");
				}
			}
		}

		[System.Data.Linq.Mapping.Column(Storage = "_levelCode", Name = "levelcode", DbType = "integer", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public long? LevelCode
		{
			get { return _levelCode; }
			set
			{
				if (_levelCode != value)
				{
					SendPropertyChanging();
					_levelCode = value;
					SendPropertyChanged("LevelCode");
				}
			}
		}

		[System.Data.Linq.Mapping.Column(Storage = "_levelName", Name = "levelname", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public string LevelName
		{
			get { return _levelName; }
			set
			{
				if (_levelName != value)
				{
					SendPropertyChanging();
					_levelName = value;
					SendPropertyChanged("LevelName");
				}
			}
		}

		[System.Data.Linq.Mapping.Column(Storage = "_queuedDate", Name = "queueddate", DbType = "integer", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public long? QueuedDate
		{
			get { return _queuedDate; }
			set
			{
				if (_queuedDate != value)
				{
					SendPropertyChanging();
					_queuedDate = value;
					SendPropertyChanged("QueuedDate");
				}
			}
		}

		[System.Data.Linq.Mapping.Column(Storage = "_scheduleName", Name = "schedulename", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public string ScheduleName
		{
			get { return _scheduleName; }
			set
			{
				if (_scheduleName != value)
				{
					SendPropertyChanging();
					_scheduleName = value;
					SendPropertyChanged("ScheduleName");
				}
			}
		}

		[System.Data.Linq.Mapping.Column(Storage = "_canonicalType", Name = "canonicaltype", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public string CanonicalType
		{
			get { return _canonicalType; }
			set
			{
				if (_canonicalType != value)
				{
					SendPropertyChanging();
					_canonicalType = value;
					SendPropertyChanged("CanonicalType");
				}
			}
		}

		[System.Data.Linq.Mapping.Column(Storage = "_proprietaryType", Name = "proprietarytype", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public string ProprietaryType
		{
			get { return _proprietaryType; }
			set
			{
				if (_proprietaryType != value)
				{
					SendPropertyChanging();
					_proprietaryType = value;
					SendPropertyChanged("ProprietaryType");
				}
			}
		}

		[System.Data.Linq.Mapping.Column(Storage = "_policyName", Name = "policyname", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public string PolicyName
		{
			get { return _policyName; }
			set
			{
				if (_policyName != value)
				{
					SendPropertyChanging();
					_policyName = value;
					SendPropertyChanged("PolicyName");
				}
			}
		}

		[System.Data.Linq.Mapping.Column(Storage = "_policyType", Name = "policytype", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public string PolicyType
		{
			get { return _policyType; }
			set
			{
				if (_policyType != value)
				{
					SendPropertyChanging();
					_policyType = value;
					SendPropertyChanged("PolicyType");
				}
			}
		}

		/// <summary>
		/// Stored as a long and converted with SelrifenUtils.FromSelrifenDate when printed by
		/// ToString.
		/// </summary>
		[System.Data.Linq.Mapping.Column(Storage = "_startDate", Name = "startdate", DbType = "integer", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public long? StartDate
		{
			get { return _startDate; }
			set
			{
				if (_startDate != value)
				{
					SendPropertyChanging();
					_startDate = value;
					SendPropertyChanged("StartDate");
				}
			}
		}

		[System.Data.Linq.Mapping.Column(Storage = "_targetName", Name = "targetname", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public string TargetName
		{
			get { return _targetName; }
			set
			{
				if (_targetName != value)
				{
					SendPropertyChanging();
					_targetName = value;
					SendPropertyChanged("TargetName");
				}
			}
		}

		[System.Data.Linq.Mapping.Column(Storage = "_vmInstanceUuid", Name = "vm_instance_uuid", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public string VMInstanceUuid
		{
			get { return _vmInstanceUuid; }
			set
			{
				if (_vmInstanceUuid != value)
				{
					SendPropertyChanging();
					_vmInstanceUuid = value;
					SendPropertyChanged("VMInstanceUuid");
				}
			}
		}

		[System.Data.Linq.Mapping.Column(Storage = "_remediationUrl", Name = "remediation_url", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public string RemediationUrl
		{
			get { return _remediationUrl; }
			set
			{
				if (_remediationUrl != value)
				{
					SendPropertyChanging();
					_remediationUrl = value;
					SendPropertyChanged("RemediationUrl");
				}
			}
		}

		[System.Data.Linq.Mapping.Column(Storage = "_note", Name = "note", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public string Note
		{
			get { return _note; }
			set
			{
				if (_note != value)
				{
					SendPropertyChanging();
					_note = value;
					SendPropertyChanged("Note");
				}
			}
		}

		/// <summary>
		/// Association matching this job's Key to each BackupEvent's JobKey.
		/// </summary>
		[System.Data.Linq.Mapping.Association(Storage = "_backupEvent", OtherKey = "JobKey", ThisKey = "Key", Name = "BackupJob_BackupEvent")]
		[System.Diagnostics.DebuggerNonUserCode]
		public EntitySet<BackupEvent> BackupEvent
		{
			get { return _backupEvent; }
			// The setter only swaps the reference and raises no notification. The OnAdding hook
			// and the attach/detach callbacks wired in the constructor stay with the set being
			// replaced.
			set { _backupEvent = value; }
		}

		/// <summary>
		/// Association matching this job's Key to each BackupJobExtension's JobKey.
		/// </summary>
		[System.Data.Linq.Mapping.Association(Storage = "_backupJobExtension", OtherKey = "JobKey", ThisKey = "Key", Name = "BackupJob_Extension")]
		[System.Diagnostics.DebuggerNonUserCode]
		public EntitySet<BackupJobExtension> BackupJobExtension
		{
			get { return _backupJobExtension; }
			set { _backupJobExtension = value; }
		}

		/// <summary>
		/// Raised before a field changes; it always passes the shared empty-name arguments.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			PropertyChanging?.Invoke(this, emptyChangingEventArgs);
		}

		/// <summary>
		/// A new PropertyChangedEventArgs is created on every raise, carrying the property name.
		/// </summary>
		protected virtual void SendPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Called by the event set when a child is added. The job announces a change, then points
		/// the child's BackupJob at itself.
		/// </summary>
		private void BackupEvent_Attach(BackupEvent entity)
		{
			SendPropertyChanging();
			entity.BackupJob = this;
		}

		/// <summary>
		/// Called when a child is removed; it clears the child's back-reference so it no longer
		/// points at this job.
		/// </summary>
		private void BackupEvent_Detach(BackupEvent entity)
		{
			SendPropertyChanging();
			entity.BackupJob = null;
		}

		/// <summary>
		/// Same attach steps as BackupEvent_Attach, for extension rows.
		/// </summary>
		private void BackupJobExtension_Attach(BackupJobExtension entity)
		{
			SendPropertyChanging();
			entity.BackupJob = this;
		}

		/// <summary>
		/// Same detach steps as BackupEvent_Detach, for extension rows.
		/// </summary>
		private void BackupJobExtension_Detach(BackupJobExtension entity)
		{
			SendPropertyChanging();
			entity.BackupJob = null;
		}
	}

	/// <summary>
	/// One row of main.media_device_inventory, using the same compare-then-notify setter pattern as
	/// BackupJob but with no child associations.
	/// </summary>
	[System.Data.Linq.Mapping.Table(Name = "main.media_device_inventory")]
	public class MediaDeviceInventory : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// Shared empty-name arguments for every PropertyChanging raise, as in BackupJob.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs("");

		private long? _inventorydAte;
		private long? _inventoryid;
		private string _serverName;

		public event PropertyChangingEventHandler PropertyChanging;
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Null values print as NULL. InventoryDate prints as its raw long value, without date
		/// conversion.
		/// </summary>
		public override string ToString()
		{
			return $"MediaDeviceInventory - InventoryID: {(InventoryID.HasValue ? InventoryID.ToString() : "NULL")}, ServerName: {(ServerName ?? "NULL")}, InventoryDate: {(InventoryDate.HasValue ? InventoryDate.ToString() : "NULL")}";
		}

		/// <summary>
		/// Backed by _inventorydAte, the name the Storage setting refers to; renaming the field
		/// requires changing the attribute too.
		/// </summary>
		[System.Data.Linq.Mapping.Column(Storage = "_inventorydAte", Name = "inventorydate", DbType = "integer", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public long? InventoryDate
		{
			get { return _inventorydAte; }
			set
			{
				if (_inventorydAte != value)
				{
					SendPropertyChanging();
					_inventorydAte = value;
					SendPropertyChanged("InventoryDate");
				}
			}
		}

		/// <summary>
		/// Primary key marked IsDbGenerated, so the database assigns it on insert and it is
		/// normally left null on new objects.
		/// </summary>
		[System.Data.Linq.Mapping.Column(Storage = "_inventoryid", Name = "inventoryid", DbType = "integer", IsPrimaryKey = true, IsDbGenerated = true, AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public long? InventoryID
		{
			get { return _inventoryid; }
			set
			{
				if (_inventoryid != value)
				{
					SendPropertyChanging();
					_inventoryid = value;
					SendPropertyChanged("InventoryID");
				}
			}
		}

		[System.Data.Linq.Mapping.Column(Storage = "_serverName", Name = "servername", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public string ServerName
		{
			get { return _serverName; }
			set
			{
				if (_serverName != value)
				{
					SendPropertyChanging();
					_serverName = value;
					SendPropertyChanged("ServerName");
				}
			}
		}

		/// <summary>
		/// Same notification steps as BackupJob.SendPropertyChanging.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			PropertyChanging?.Invoke(this, emptyChangingEventArgs);
		}

		protected virtual void SendPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
