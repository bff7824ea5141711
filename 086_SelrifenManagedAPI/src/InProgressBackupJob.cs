/*
 * Maps one row of main.backupjob_inprogress, keyed by the text column key, and reports changes
 * through the standard property-change interfaces so a change tracker or bound UI can observe
 * edits. Every field-backed setter follows one order: compare with the current value, raise
 * PropertyChanging, store the new value, then raise PropertyChanged with the property's name.
 * Counts, durations and date-times are nullable longs in integer columns, and names and
 * descriptive fields are text. PolicyName and ScheduleName are auto-properties with no Storage
 * field, so they sit outside that notification path.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Linq.Mapping;

// ReSharper disable All
namespace Selrifen.ManagedAPI
{
	[System.Data.Linq.Mapping.Table(Name="main.backupjob_inprogress")]
	public class InProgressBackupJob: INotifyPropertyChanging, INotifyPropertyChanged
	{
		#region Routines
		/// <summary>
		/// Both events may have no subscribers, and the Send methods below check for that before
		/// raising.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Raises PropertyChanging with one shared argument object whose property name is empty, so
		/// listeners learn that something is about to change but not which property. Setters call
		/// this before overwriting the field, while the old value can still be read.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			// Copying the delegate into a local first means that if a handler is removed on
			// another thread between the null check and the call, the call does not hit null.
			PropertyChangingEventHandler? ph = this.PropertyChanging;
			if ((ph != null))
			{
				ph(this, emptyChangingEventArgs);
			}
		}
		/// <summary>
		/// Raised after the field has been written, using the name the setter passes. That string
		/// must match the property name exactly for bindings to react, and a wrong name gives no
		/// compile error.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			PropertyChangedEventHandler? ph = this.PropertyChanged;
			if ((ph != null))
			{
				// A new argument object is made on each call because the name differs each time,
				// unlike the shared changing argument.
				ph(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		/// <summary>
		/// Static and shared by every instance and every setter. It is only read, so one allocation
		/// serves all PropertyChanging events.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);
		#endregion

		/// <summary>
		/// Backing fields for the notifying properties, each named again in its attribute's Storage
		/// string. The nullable long fields start as null until the row or a caller sets them.
		/// </summary>
		private long? _backupDurationSeconds;
		private long? _byteCount;
		private string _canonicalLevel;
		private string _canonicalType;
		private string _clientName;
		private string _comment;
		private string _description;
		private long? _errorCount;
		private long? _errorSet;
		private long? _expirationDate;
		private long? _fileCount;
		private long? _groupDateTime;
		private long? _groupDuration;
		private string _groupName;
		private string _key;
		private long? _levelCode;
		private string _proprietaryLevel;
		private string _proprietaryType;
		private long? _startDateTime;
		private long? _queuedDateTime;
		private long? _queuedDurationSeconds;
		private string _status;
		private string _targetName;

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_byteCount", Name="bytecount", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public long? ByteCount
		{
			get
			{
				return this._byteCount;
			}
			set
			{
				// This is a lifted comparison on long?: null versus 5 counts as different, and
				// null versus null as equal. Setting null twice therefore raises no events, while
				// changing 0 to null raises both.
				if ((this._byteCount != value))
				{
					this.SendPropertyChanging();
					this._byteCount = value;
					this.SendPropertyChanged("ByteCount");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_backupDurationSeconds", Name="backupdurationseconds", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public long? BackupDurationSeconds
		{
			get
			{
				return this._backupDurationSeconds;
			}
			set
			{
				if ((this._backupDurationSeconds != value))
				{
					this.SendPropertyChanging();
					this._backupDurationSeconds = value;
					this.SendPropertyChanged("BackupDurationSeconds");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_canonicalLevel", Name="canonicallevel", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_canonicalType", Name="canonicaltype", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clientName", Name="clientname", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ClientName
		{
			get
			{
				return this._clientName;
			}
			set
			{
				if ((this._clientName != value))
				{
					this.SendPropertyChanging();
					this._clientName = value;
					this.SendPropertyChanged("ClientName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_comment", Name="comment", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_errorCount", Name="errorcount", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public long? ErrorCount
		{
			get
			{
				return this._errorCount;
			}
			set
			{
				if ((this._errorCount != value))
				{
					this.SendPropertyChanging();
					this._errorCount = value;
					this.SendPropertyChanged("ErrorCount");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_errorSet", Name="errorset", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public long? ErrorSet
		{
			get
			{
				return this._errorSet;
			}
			set
			{
				if ((this._errorSet != value))
				{
					this.SendPropertyChanging();
					this._errorSet = value;
					this.SendPropertyChanged("ErrorSet");
				}
			}
		}
		
		/// <summary>
		/// Like the other date and time values here, this is an integer column held in a long?. The
		/// class does no conversion, so callers must apply whatever unit the table stores.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_expirationDate", Name="expirationdate", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public long? ExpirationDate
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
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public long? FileCount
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_groupDateTime", Name="groupdatetime", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public long? GroupDateTime
		{
			get
			{
				return this._groupDateTime;
			}
			set
			{
				if ((this._groupDateTime != value))
				{
					this.SendPropertyChanging();
					this._groupDateTime = value;
					this.SendPropertyChanged("GroupDateTime");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_groupDuration", Name="groupduration", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public long? GroupDuration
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_groupName", Name="groupname", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
		
		/// <summary>
		/// IsPrimaryKey marks Key as the row identity. It is the only column so marked across these
		/// mapped classes, yet its setter goes through the same notification steps as every other
		/// column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_key", Name="key", DbType="text", IsPrimaryKey=true, AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string Key
		{
			get
			{
				return this._key;
			}
			set
			{
				if ((this._key != value))
				{
					this.SendPropertyChanging();
					this._key = value;
					this.SendPropertyChanged("Key");
				}
			}
		}
		
		/// <summary>
		/// The long? type matches Level.LevelCode and the long constants in Level.backupLevel, so
		/// comparisons need no cast. A null LevelCode matches none of those constants.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_levelCode", Name="levelcode", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public long? LevelCode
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
		
		/// <summary>
		/// An auto-property with no Storage, so the mapper goes through the property itself.
		/// Setting it raises neither PropertyChanging nor PropertyChanged, so listeners never see
		/// changes to it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="policyname", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string PolicyName { get; set; }
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_proprietaryLevel", Name="proprietarylevel", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ProprietaryLevel
		{
			get
			{
				return this._proprietaryLevel;
			}
			set
			{
				if ((this._proprietaryLevel != value))
				{
					this.SendPropertyChanging();
					this._proprietaryLevel = value;
					this.SendPropertyChanged("ProprietaryLevel");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_proprietaryType", Name="proprietarytype", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
		
		/// <summary>
		/// QueuedDateTime and QueuedDurationSeconds sit beside StartDateTime and
		/// BackupDurationSeconds. Each is stored on its own, and no property is computed from
		/// another.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_queuedDateTime", Name="queueddatetime", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public long? QueuedDateTime
		{
			get
			{
				return this._queuedDateTime;
			}
			set
			{
				if ((this._queuedDateTime != value))
				{
					this.SendPropertyChanging();
					this._queuedDateTime = value;
					this.SendPropertyChanged("QueuedDateTime");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_queuedDurationSeconds", Name="queueddurationseconds", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public long? QueuedDurationSeconds
		{
			get
			{
				return this._queuedDurationSeconds;
			}
			set
			{
				if ((this._queuedDurationSeconds != value))
				{
					this.SendPropertyChanging();
					this._queuedDurationSeconds = value;
					this.SendPropertyChanged("QueuedDurationSeconds");
				}
			}
		}
		
		/// <summary>
		/// Same as PolicyName: a mapped auto-property outside the notification path.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="schedulename", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ScheduleName { get; set; }

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_startDateTime", Name="startdatetime", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public long? StartDateTime
		{
			get
			{
				return this._startDateTime;
			}
			set
			{
				if ((this._startDateTime != value))
				{
					this.SendPropertyChanging();
					this._startDateTime = value;
					this.SendPropertyChanged("StartDateTime");
				}
			}
		}
		
		/// <summary>
		/// Status is free text. The class checks no values, so any string, including null, is
		/// stored and announced.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_status", Name="status", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string Status
		{
			get
			{
				return this._status;
			}
			set
			{
				if ((this._status != value))
				{
					this.SendPropertyChanging();
					this._status = value;
					this.SendPropertyChanged("Status");
				}
			}
		}
		
		/// <summary>
		/// A new notifying column needs a field, a matching Storage string, and a setter that calls
		/// SendPropertyChanging before the write and SendPropertyChanged after it, with the exact
		/// property name.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_targetName", Name="targetname", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
	}
}
