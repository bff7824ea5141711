/*
 * Maps one row of main.backupjob to an object for DbLinq. Each column is a private field behind a
 * property whose setter raises PropertyChanging, stores the value and raises PropertyChanged, but
 * only when the value really differs. The four byte-volume getters return -999999 for a null
 * column. Two one-to-many associations join each child's JobKey to this Key. The constructor
 * creates both child sets with attach and detach callbacks that keep each child's BackupJob
 * back-reference pointing here, then calls OnCreated.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using DbLinq.Data.Linq;
using DbLinq.Data.Linq.Mapping;
using AutoSync = System.Data.Linq.Mapping.AutoSync;

namespace Selrifen.ManagedAPI
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.backupjob")]
	public partial class BackupJob : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// Shared by every PropertyChanging notification, so listeners learn only that some
		/// property of this job, or its child sets, is about to change, never which one.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs("");
		
		/// <summary>
		/// Backing fields hold the raw column values. Integer columns map to long? so that a
		/// database null stays distinct from zero.
		/// </summary>
		private System.Nullable<long> _byteCount;
		
		private System.Nullable<long> _bytesBackedUp;
		
		private System.Nullable<long> _bytesProtected;
		
		private System.Nullable<long> _bytesCompressed;
		
		private System.Nullable<long> _bytesPostDedup;
		
		private string _canonicalLevel;
		
		private string _clientName;
		
		private string _comment;
		
		private string _description;
		
		private System.Nullable<long> _errorCount;
		
		private System.Nullable<long> _errorSet;
		
		private System.Nullable<long> _expirationDate;
		
		private System.Nullable<long> _fileCount;
		
		private System.Nullable<long> _groupDate;
		
		private System.Nullable<long> _groupDuration;
		
		private System.Nullable<long> _groupID;
		
		private string _groupName;
		
		private string _groupSession;
		
		private System.Nullable<long> _jobDuration;
		
		private string _jobSession;
		
		private string _key;
		
		private System.Nullable<long> _levelCode;
		
		private string _levelName;
		
		private System.Nullable<long> _queuedDate;
		
		private string _canonicalType;
		
		private string _proprietaryType;
		
		private string _policyName;
		
		private string _policyType;
		
		private string _scheduleName;
		
		private System.Nullable<long> _startDate;
		
		private string _targetName;
		
		private string _vmInstanceUuid;
		
		/// <summary>
		/// Holds the events whose JobKey equals this job's Key, as the association on the
		/// BackupEvent property declares.
		/// </summary>
		private EntitySet<BackupEvent> _backupEvent;
		
		private EntitySet<BackupJobExtension> _backupJobExtension;
		
		private string _remediationUrl;

        private string _note;
        #region Extensibility Method Definitions
		/// <summary>
		/// Declared without a body. When an implementation is supplied in another part of the class
		/// it runs at the end of the constructor; otherwise the call compiles away.
		/// </summary>
		partial void OnCreated();
		#endregion

		/// <summary>
		/// No column is assigned here, so a new job starts with every nullable field null, and the
		/// four byte getters read -999999 until values are set.
		/// </summary>
		public BackupJob()
		{
			// Each set calls back on attach and detach, and those callbacks set or clear the
			// child's BackupJob. Adding an event to this set therefore also links the event back
			// to this job.
			this._backupEvent = new EntitySet<BackupEvent>(new Action<BackupEvent>(this.BackupEvent_Attach), new Action<BackupEvent>(this.BackupEvent_Detach));
			this._backupJobExtension = new EntitySet<BackupJobExtension>(new Action<BackupJobExtension>(this.BackupJobExtension_Attach), new Action<BackupJobExtension>(this.BackupJobExtension_Detach));
			// Must stay after the two set initialisations: an OnCreated that touches BackupEvent,
			// such as subscribing to its OnAdding, would otherwise dereference null.
			OnCreated();
		}
		
		/// <summary>
		/// AutoSync.Never tells the mapper not to re-read this column after insert or update, so
		/// the object keeps whatever value was last assigned. Every column here uses the same
		/// setting.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_byteCount", Name="bytecount", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> ByteCount
		{
			get
			{
				return this._byteCount;
			}
			set
			{
				// Lifted nullable comparison: null against null counts as equal and null against 0
				// as different, so only real changes raise the two notifications.
				if ((this._byteCount != value))
				{
					// Changing fires before the field is written, so a listener can still read the
					// old value through the getter.
					this.SendPropertyChanging();
					this._byteCount = value;
					this.SendPropertyChanged("ByteCount");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bytesBackedUp", Name="bytes_backed_up", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public long? BytesBackedUp
		{
			get
			{
                // A null column reads back as -999999 rather than null, so this getter never
                // returns a value with HasValue false. The change check works on the raw field, so
                // assigning null to a null field raises no events.
                if (!this._bytesBackedUp.HasValue)
                    return -999999L;
                return this._bytesBackedUp;
			}
			set
			{
				// Example: with the field null, assigning -999999 passes the check, raises both
				// events and stores -999999, although the getter returns the same number as
				// before.
				if ((this._bytesBackedUp != value))
				{
					this.SendPropertyChanging();
					this._bytesBackedUp = value;
					this.SendPropertyChanged("BytesBackedUp");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bytesProtected", Name="bytes_protected", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public long? BytesProtected
		{
			get
			{
				// Same substitution of -999999 for null as BytesBackedUp, with the change check
				// again on the raw field.
				if (!this._bytesProtected.HasValue)
                    return -999999L;
                return this._bytesProtected;
			}
			set
			{
				if ((this._bytesProtected != value))
				{
					this.SendPropertyChanging();
					this._bytesProtected = value;
					this.SendPropertyChanged("BytesProtected");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bytesCompressed", Name="bytes_compressed", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public long? BytesCompressed
		{
			get
			{
				// Same substitution of -999999 for null as the other byte columns.
				if(!this._bytesCompressed.HasValue)
                    return -999999L;
                return this._bytesCompressed;                
			}
			set
			{
				if ((this._bytesCompressed != value))
				{
					this.SendPropertyChanging();
					this._bytesCompressed = value;
					this.SendPropertyChanged("BytesCompressed");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bytesPostDedup", Name="bytes_postdedup", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public long? BytesPostDedup
		{
			get
			{
                // Same substitution of -999999 for null as the other byte columns.
                if (!this._bytesPostDedup.HasValue)
                    return -999999L;
                return this._bytesPostDedup;                
			}
			set
			{
				if ((this._bytesPostDedup != value))
				{
					this.SendPropertyChanging();
					this._bytesPostDedup = value;
					this.SendPropertyChanged("BytesPostDedup");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_canonicalLevel", Name="canonicallevel", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string CanonicalLevel
		{
			get
			{
				return this._canonicalLevel;
			}
			set
			{
				if ((this._canonicalLevel != value))
				{
					this.SendPropertyChanging();
					this._canonicalLevel = value;
					this.SendPropertyChanged("CanonicalLevel");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clientName", Name="clientname", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string ClientName
		{
			get
			{
				return this._clientName;
			}
			set
			{
				// String != compares by content, so assigning an equal string held in a different
				// instance raises no events. The same holds for every text column in this class.
				if ((this._clientName != value))
				{
					this.SendPropertyChanging();
					this._clientName = value;
					this.SendPropertyChanged("ClientName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_comment", Name="comment", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Comment
		{
			get
			{
				return this._comment;
			}
			set
			{
				if ((this._comment != value))
				{
					this.SendPropertyChanging();
					this._comment = value;
					this.SendPropertyChanged("Comment");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_description", Name="description", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Description
		{
			get
			{
				return this._description;
			}
			set
			{
				if ((this._description != value))
				{
					this.SendPropertyChanging();
					this._description = value;
					this.SendPropertyChanged("Description");
				}
			}
		}
		
		/// <summary>
		/// OnCreated starts this at 0, and CheckMessageCapOnAdding adds each accepted event's count
		/// to it through this setter.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_errorCount", Name="errorcount", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public long? ErrorCount
		{
			get
			{
				return this._errorCount;
			}
			set
			{
				// Example: an accepted event adding an error count of 0 leaves the value equal, so
				// no notifications fire.
				if ((this._errorCount != value))
				{
					this.SendPropertyChanging();
					this._errorCount = value;
					this.SendPropertyChanged("ErrorCount");
				}
			}
		}
		
		/// <summary>
		/// Used as a bit set: CheckMessageCapOnAdding ORs in each accepted event's ErrorSet, so
		/// that path never clears a bit.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_errorSet", Name="errorset", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> ErrorSet
		{
			get
			{
				return this._errorSet;
			}
			set
			{
				// Example: with ErrorSet at 5, merging an event set of 4 gives 5 | 4 = 5, which is
				// equal, so no events are raised.
				if ((this._errorSet != value))
				{
					this.SendPropertyChanging();
					this._errorSet = value;
					this.SendPropertyChanged("ErrorSet");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_expirationDate", Name="expirationdate", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> ExpirationDate
		{
			get
			{
				return this._expirationDate;
			}
			set
			{
				if ((this._expirationDate != value))
				{
					this.SendPropertyChanging();
					this._expirationDate = value;
					this.SendPropertyChanged("ExpirationDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fileCount", Name="filecount", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> FileCount
		{
			get
			{
				return this._fileCount;
			}
			set
			{
				if ((this._fileCount != value))
				{
					this.SendPropertyChanging();
					this._fileCount = value;
					this.SendPropertyChanged("FileCount");
				}
			}
		}
		
		/// <summary>
		/// Holds a stored integer date. ToString converts it with SelrifenUtils.FromSelrifenDate, in
		/// the same way as StartDate.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_groupDate", Name="groupdate", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> GroupDate
		{
			get
			{
				return this._groupDate;
			}
			set
			{
				if ((this._groupDate != value))
				{
					this.SendPropertyChanging();
					this._groupDate = value;
					this.SendPropertyChanged("GroupDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_groupDuration", Name="groupduration", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> GroupDuration
		{
			get
			{
				return this._groupDuration;
			}
			set
			{
				if ((this._groupDuration != value))
				{
					this.SendPropertyChanging();
					this._groupDuration = value;
					this.SendPropertyChanged("GroupDuration");
				}
			}
		}
		
		/// <summary>
		/// Mapped to column group_id. ToString prints it as GroupID, or NULL when it has no value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_groupID", Name="group_id", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> GroupID
		{
			get
			{
				return this._groupID;
			}
			set
			{
				if ((this._groupID != value))
				{
					this.SendPropertyChanging();
					this._groupID = value;
					this.SendPropertyChanged("GroupID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_groupName", Name="groupname", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string GroupName
		{
			get
			{
				return this._groupName;
			}
			set
			{
				if ((this._groupName != value))
				{
					this.SendPropertyChanging();
					this._groupName = value;
					this.SendPropertyChanged("GroupName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_groupSession", Name="groupsession", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string GroupSession
		{
			get
			{
				return this._groupSession;
			}
			set
			{
				if ((this._groupSession != value))
				{
					this.SendPropertyChanging();
					this._groupSession = value;
					this.SendPropertyChanged("GroupSession");
				}
			}
		}
		
		/// <summary>
		/// ToString prints this value under the label Duration.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jobDuration", Name="jobduration", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> JobDuration
		{
			get
			{
				return this._jobDuration;
			}
			set
			{
				if ((this._jobDuration != value))
				{
					this.SendPropertyChanging();
					this._jobDuration = value;
					this.SendPropertyChanged("JobDuration");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jobSession", Name="jobsession", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string JobSession
		{
			get
			{
				return this._jobSession;
			}
			set
			{
				if ((this._jobSession != value))
				{
					this.SendPropertyChanging();
					this._jobSession = value;
					this.SendPropertyChanged("JobSession");
				}
			}
		}
		
		/// <summary>
		/// Primary key of the table and the ThisKey of both associations, so children belong to
		/// this job when their JobKey equals this value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_key", Name="key", DbType="text", IsPrimaryKey=true, AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Key
		{
			get
			{
				return this._key;
			}
			set
			{
				// Only this job's field changes here; the JobKey values of children already in the
				// sets are left as they were by this setter.
				if ((this._key != value))
				{
					this.SendPropertyChanging();
					this._key = value;
					this.SendPropertyChanged("Key");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_levelCode", Name="levelcode", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> LevelCode
		{
			get
			{
				return this._levelCode;
			}
			set
			{
				if ((this._levelCode != value))
				{
					this.SendPropertyChanging();
					this._levelCode = value;
					this.SendPropertyChanged("LevelCode");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_levelName", Name="levelname", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string LevelName
		{
			get
			{
				return this._levelName;
			}
			set
			{
				if ((this._levelName != value))
				{
					this.SendPropertyChanging();
					this._levelName = value;
					this.SendPropertyChanged("LevelName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_queuedDate", Name="queueddate", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> QueuedDate
		{
			get
			{
				return this._queuedDate;
			}
			set
			{
				if ((this._queuedDate != value))
				{
					this.SendPropertyChanging();
					this._queuedDate = value;
					this.SendPropertyChanged("QueuedDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_scheduleName", Name="schedulename", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string ScheduleName
		{
			get
			{
				return this._scheduleName;
			}
			set
			{
				if ((this._scheduleName != value))
				{
					this.SendPropertyChanging();
					this._scheduleName = value;
					this.SendPropertyChanged("ScheduleName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_canonicalType", Name="canonicaltype", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string CanonicalType
		{
			get
			{
				return this._canonicalType;
			}
			set
			{
				if ((this._canonicalType != value))
				{
					this.SendPropertyChanging();
					this._canonicalType = value;
					this.SendPropertyChanged("CanonicalType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_proprietaryType", Name="proprietarytype", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string ProprietaryType
		{
			get
			{
				return this._proprietaryType;
			}
			set
			{
				if ((this._proprietaryType != value))
				{
					this.SendPropertyChanging();
					this._proprietaryType = value;
					this.SendPropertyChanged("ProprietaryType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_policyName", Name="policyname", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string PolicyName
		{
			get
			{
				return this._policyName;
			}
			set
			{
				if ((this._policyName != value))
				{
					this.SendPropertyChanging();
					this._policyName = value;
					this.SendPropertyChanged("PolicyName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_policyType", Name="policytype", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string PolicyType
		{
			get
			{
				return this._policyType;
			}
			set
			{
				if ((this._policyType != value))
				{
					this.SendPropertyChanging();
					this._policyType = value;
					this.SendPropertyChanged("PolicyType");
				}
			}
		}
		
		/// <summary>
		/// Holds a stored integer date that ToString converts with SelrifenUtils.FromSelrifenDate. A
		/// null prints as DateTime.MinValue.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_startDate", Name="startdate", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> StartDate
		{
			get
			{
				return this._startDate;
			}
			set
			{
				if ((this._startDate != value))
				{
					this.SendPropertyChanging();
					this._startDate = value;
					this.SendPropertyChanged("StartDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_targetName", Name="targetname", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string TargetName
		{
			get
			{
				return this._targetName;
			}
			set
			{
				if ((this._targetName != value))
				{
					this.SendPropertyChanging();
					this._targetName = value;
					this.SendPropertyChanged("TargetName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmInstanceUuid", Name="vm_instance_uuid", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string VMInstanceUuid
		{
			get
			{
				return this._vmInstanceUuid;
			}
			set
			{
				if ((this._vmInstanceUuid != value))
				{
					this.SendPropertyChanging();
					this._vmInstanceUuid = value;
					this.SendPropertyChanged("VMInstanceUuid");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_remediationUrl", Name="remediation_url", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string RemediationUrl
		{
			get
			{
				return this._remediationUrl;
			}
			set
			{
				if ((this._remediationUrl != value))
				{
					this.SendPropertyChanging();
					this._remediationUrl = value;
					this.SendPropertyChanged("RemediationUrl");
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_note", Name = "note", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string Note
        {
            get
            {
                return this._note;
            }
            set
            {
                if ((this._note != value))
                {
                    this.SendPropertyChanging();
                    this._note = value;
                    this.SendPropertyChanged("Note");
                }
            }
        }

		/// <summary>
		/// One-to-many join on Key = JobKey, so the set lists BackupEvent rows whose JobKey matches
		/// this job.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_backupEvent", OtherKey="JobKey", ThisKey="Key", Name="BackupJob_BackupEvent")]
		[DebuggerNonUserCode()]
		public EntitySet<BackupEvent> BackupEvent
		{
			get
			{
				return this._backupEvent;
			}
			set
			{
				// Replaces the set outright and raises no notifications. The attach and detach
				// callbacks from the constructor, and any OnAdding subscription made in OnCreated,
				// stay with the previous instance.
				this._backupEvent = value;
			}
		}
		
		/// <summary>
		/// Same join on Key = JobKey as BackupEvent, for BackupJobExtension rows.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Storage="_backupJobExtension", OtherKey="JobKey", ThisKey="Key", Name="BackupJob_Extension")]
		[DebuggerNonUserCode()]
		public EntitySet<BackupJobExtension> BackupJobExtension
		{
			get
			{
				return this._backupJobExtension;
			}
			set
			{
				// As with BackupEvent, the new set does not inherit the constructor's attach and
				// detach callbacks.
				this._backupJobExtension = value;
			}
		}
		
		/// <summary>
		/// Raised with the shared empty-name args before each column change and before a child is
		/// attached or detached.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Virtual so that a subclass can change how the notification is raised. With no subscriber
		/// it does nothing.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				// Passes the shared args, so every column change and every child attach or detach
				// raise an identical changing notification.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// A new args object per call carries the property name, unlike the shared changing
				// args.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Called by the BackupEvent set when an event joins it. It raises PropertyChanging on the
		/// job, then points the event at this job.
		/// </summary>
		private void BackupEvent_Attach(BackupEvent entity)
		{
			this.SendPropertyChanging();
			entity.BackupJob = this;
		}
		
		/// <summary>
		/// Mirrors attach: it raises PropertyChanging, then clears the event's back-reference as
		/// the event leaves the set.
		/// </summary>
		private void BackupEvent_Detach(BackupEvent entity)
		{
			this.SendPropertyChanging();
			entity.BackupJob = null;
		}
		
		/// <summary>
		/// Same pattern as BackupEvent_Attach, for extension rows joining the BackupJobExtension
		/// set.
		/// </summary>
		private void BackupJobExtension_Attach(BackupJobExtension entity)
		{
			this.SendPropertyChanging();
			entity.BackupJob = this;
		}
		
		/// <summary>
		/// Clears the extension row's back-reference as it leaves the set, after raising
		/// PropertyChanging on the job.
		/// </summary>
		private void BackupJobExtension_Detach(BackupJobExtension entity)
		{
			this.SendPropertyChanging();
			entity.BackupJob = null;
		}
	}
}
