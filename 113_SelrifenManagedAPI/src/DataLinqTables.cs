/*
 * Defines entity classes that map rows of tables in the "main" schema through System.Data.Linq
 * mapping attributes, with DbLinq supplying the EntityRef type. Each column names its private
 * field in Storage, so the mapping layer reads and writes the field directly rather than going
 * through the property setter. Setters with a backing field assign only when the new value differs
 * from the stored one. InProgressBackupJob also raises PropertyChanging before and PropertyChanged
 * after each such assignment. MediaVolumeInventoryRecordExtension keeps its VolumeName and its
 * parent record's child collection in step whenever its parent reference is reassigned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.Diagnostics;

using DbLinq.Data.Linq;

namespace Selrifen.ManagedAPI
{
	#region IMediaVolumeInventoryRecordExtension
	/// <summary>
	/// One name/value row hung off a media volume record by VolumeName. None of its columns is
	/// marked IsPrimaryKey, and its setters raise no change notifications.
	/// </summary>
	[Table(Name="main.media_volume_inventory_record_extension")]
	public class MediaVolumeInventoryRecordExtension
	{
		#region MediaVolumeInventoryRecordExtension
		/// <summary>
		/// Equality uses ColumnName and ColumnValue only, so VolumeName and the parent reference
		/// are ignored. For example, ("size", "10") on volume A equals ("size", "10") on volume B.
		/// String == compares ordinally, and two nulls compare equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			// The is test returns false for a null obj and for unrelated types, so the comparison
			// below never sees null; a subclass instance still passes.
			if (!(obj is MediaVolumeInventoryRecordExtension)) { return false; }
			MediaVolumeInventoryRecordExtension mvire2 = obj as MediaVolumeInventoryRecordExtension;
			return (this.ColumnName == mvire2.ColumnName) && (this.ColumnValue == mvire2.ColumnValue);
		}

		/// <summary>
		/// Hashes exactly the two fields Equals compares, so equal objects get equal hashes. Null
		/// and "" hash alike, but Equals still treats them as different values.
		/// </summary>
		public override int GetHashCode()
		{
			// A null ColumnName or ColumnValue hashes as "". XOR is symmetric, so a record with
			// name "a" and value "b" hashes the same as one with name "b" and value "a". Equals
			// still tells them apart.
			return (this.ColumnName ?? "").GetHashCode() ^ (this.ColumnValue ?? "").GetHashCode();
		}

		public override string ToString()
		{
			// Each null field prints as the text NULL. VolumeName is included here even though
			// Equals ignores it, so two equal objects can print differently.
			return string.Format("MediaVolumeInventoryRecordExtension - VolumeName: {0}, ColumnName: {1}, ColumnValue: {2} ", this.VolumeName ?? "NULL", this.ColumnName ?? "NULL", this.ColumnValue ?? "NULL");
		}
		#endregion

		#region Interface: IMediaVolumeInventoryRecordExtension
		private string _volumeName;
		private string _columnName;
		private string _columnValue;
		/// <summary>
		/// Holds the parent record reference; the association property below reads and writes it
		/// through .Entity.
		/// </summary>
		private EntityRef<MediaVolumeInventoryRecord> _mediaVolumeInventoryRecord;

		/// <summary>
		/// AutoSync.Never means the mapping layer does not re-read this value from the database
		/// after an insert or update. The same holds for every column in this document.
		/// </summary>
		[Column(Name="volumeName", DbType="text", AutoSync=AutoSync.Never, Storage="_volumeName")]
		[System.Diagnostics.DebuggerNonUserCode]
		public string VolumeName
		{
			get
			{
				return this._volumeName;
			}
			set
			{
				// Writing VolumeName directly leaves the parent reference untouched, so the key
				// and MediaVolumeInventoryRecord can disagree until the association setter runs.
				if ((this._volumeName != value))
				{
					this._volumeName = value;
				}
			}
		}

		[Column(Name="columnName", DbType="text", AutoSync=AutoSync.Never, Storage="_columnName")]
		[System.Diagnostics.DebuggerNonUserCode]
		public string ColumnName
		{
			get
			{
				return this._columnName;
			}
			set
			{
				if ((this._columnName != value))
				{
					this._columnName = value;
				}
			}
		}

		[Column(Name="columnValue", DbType="text", AutoSync=AutoSync.Never, Storage="_columnValue")]
		[System.Diagnostics.DebuggerNonUserCode]
		public string ColumnValue
		{
			get
			{
				return this._columnValue;
			}
			set
			{
				if ((this._columnValue != value))
				{
					this._columnValue = value;
				}
			}
		}

		/// <summary>
		/// ThisKey VolumeName is matched against the record's VolumeName, which ties each extension
		/// row to one media volume record.
		/// </summary>
		[Association(Name="MediaVolumeInventoryRecord_MediaVolumeInventoryRecordExtension", Storage="_mediaVolumeInventoryRecord", ThisKey="VolumeName", OtherKey="VolumeName", IsForeignKey=true)]
		[System.Diagnostics.DebuggerNonUserCode]
		public MediaVolumeInventoryRecord MediaVolumeInventoryRecord
		{
			get
			{
				return this._mediaVolumeInventoryRecord.Entity;
			}
			set
			{
				// Assigning the current parent again does nothing, which avoids removing this row
				// from the collection and re-adding it.
				if ((this._mediaVolumeInventoryRecord.Entity != value))
				{
					if ((this._mediaVolumeInventoryRecord.Entity != null))
					{
						// Keeps the previous parent so this row can be taken out of its collection
						// after the reference is cleared.
						MediaVolumeInventoryRecord oldMediaVolumeInventoryRecordExtension = this._mediaVolumeInventoryRecord.Entity;
						// The reference is cleared before Remove. If that removal calls back into
						// this setter with null, the check above sees null equal to null and the
						// nested call returns at once.
						this._mediaVolumeInventoryRecord.Entity = null;
						oldMediaVolumeInventoryRecordExtension.MediaVolumeInventoryRecordExtension.Remove(this);
					}
					// The new parent is stored before Add for the same reason. A callback that
					// assigns the same record finds nothing to change.
					this._mediaVolumeInventoryRecord.Entity = value;
					if ((value != null))
					{
						value.MediaVolumeInventoryRecordExtension.Add(this);
						// Copies the parent's key into the foreign-key field. This bypasses the
						// VolumeName setter, so the two stay consistent.
						this._volumeName = value.VolumeName;
					}
					else
					{
						// A detached row has a null VolumeName, because the foreign key follows
						// the parent.
						this._volumeName = default(string);
					}
				}
			}
		}
		#endregion
	}
	#endregion

	#region IInProgressBackupJob
	/// <summary>
	/// Row for a backup job, with Key as its one primary-key column. Setters with a backing field
	/// notify listeners around every change.
	/// </summary>
	[Table(Name="main.backupjob_inprogress")]
	public class InProgressBackupJob : INotifyPropertyChanging, INotifyPropertyChanged
	{
		#region InProgressBackupJob
		#region INotifyPropertyChanging & INotifyPropertyChanged members
		/// <summary>
		/// A single shared instance with an empty property name is reused for every
		/// PropertyChanging event. Listeners learn which property is about to change only from the
		/// later PropertyChanged event.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		public event PropertyChangingEventHandler PropertyChanging;
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises PropertyChanging only when someone is subscribed. It is virtual so a subclass can
		/// alter or suppress the notification.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
 
		/// <summary>
		/// Unlike the changing event, this creates fresh args for each call, carrying the name
		/// passed by the setter.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
		#endregion

		#region Interface: IInProgressBackupJob
		/// <summary>
		/// Columns declared as integer are held as long?, so a row can carry no value at all rather
		/// than a forced 0.
		/// </summary>
		private System.Nullable<long> _backupDurationSeconds;
		private System.Nullable<long> _byteCount;
		private string _canonicalLevel;
		private string _canonicalType;
		private string _clientName;
		private string _comment;
		private string _description;
		private System.Nullable<long> _errorCount;
		private System.Nullable<long> _errorSet;
		private System.Nullable<long> _expirationDate;
		private System.Nullable<long> _fileCount;
		private System.Nullable<long> _groupDateTime;
		private System.Nullable<long> _groupDuration;
		private string _groupName;
		private string _key;
		private System.Nullable<long> _levelCode;
		private string _proprietaryLevel;
		private string _proprietaryType;
		private System.Nullable<long> _startDateTime;
		private System.Nullable<long> _queuedDateTime;
		private System.Nullable<long> _queuedDurationSeconds;
		private string _status;
		private string _targetName;

		/// <summary>
		/// Pattern shared by the setters below: compare, raise PropertyChanging, assign, then raise
		/// PropertyChanged with the property's name. The lifted != on long? treats null and null as
		/// equal but null and 0 as different. Setting null over 0 therefore raises both events,
		/// while setting 5 over 5 raises none.
		/// </summary>
		[Column(Name="bytecount", DbType="integer", AutoSync=AutoSync.Never, Storage="_byteCount")]
		[System.Diagnostics.DebuggerNonUserCode]
		public System.Nullable<long> ByteCount
		{
			get
			{
				return this._byteCount;
			}
			set
			{
				if ((this._byteCount != value))
				{
					this.SendPropertyChanging();
					this._byteCount = value;
					this.SendPropertyChanged("ByteCount");
				}
			}
		}

		/// <summary>
		/// The stored field is named in Storage, so values loaded by the mapping layer bypass the
		/// setter and raise no events; only assignments made in code do.
		/// </summary>
		[Column(Name="backupdurationseconds", DbType="integer", AutoSync=AutoSync.Never, Storage="_backupDurationSeconds")]
		[System.Diagnostics.DebuggerNonUserCode]
		public System.Nullable<long> BackupDurationSeconds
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

		/// <summary>
		/// Text columns are compared with string inequality, which is ordinal: "Full" over "full"
		/// counts as a change and fires both events.
		/// </summary>
		[Column(Name="canonicallevel", DbType="text", AutoSync=AutoSync.Never, Storage="_canonicalLevel")]
		[System.Diagnostics.DebuggerNonUserCode]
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

		[Column(Name="canonicaltype", DbType="text", AutoSync=AutoSync.Never, Storage="_canonicalType")]
		[System.Diagnostics.DebuggerNonUserCode]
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

		[Column(Name="clientname", DbType="text", AutoSync=AutoSync.Never, Storage="_clientName")]
		[System.Diagnostics.DebuggerNonUserCode]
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

		/// <summary>
		/// The property name passed to SendPropertyChanged is a literal, so renaming the property
		/// means updating that string as well.
		/// </summary>
		[Column(Name="comment", DbType="text", AutoSync=AutoSync.Never, Storage="_comment")]
		[System.Diagnostics.DebuggerNonUserCode]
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

		[Column(Name="description", DbType="text", AutoSync=AutoSync.Never, Storage="_description")]
		[System.Diagnostics.DebuggerNonUserCode]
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

		[Column(Name="errorcount", DbType="integer", AutoSync=AutoSync.Never, Storage="_errorCount")]
		[System.Diagnostics.DebuggerNonUserCode]
		public System.Nullable<long> ErrorCount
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

		[Column(Name="errorset", DbType="integer", AutoSync=AutoSync.Never, Storage="_errorSet")]
		[System.Diagnostics.DebuggerNonUserCode]
		public System.Nullable<long> ErrorSet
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
		/// Stored as a long? with no conversion in this class; any translation to a date happens
		/// outside it.
		/// </summary>
		[Column(Name="expirationdate", DbType="integer", AutoSync=AutoSync.Never, Storage="_expirationDate")]
		[System.Diagnostics.DebuggerNonUserCode]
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

		[Column(Name="filecount", DbType="integer", AutoSync=AutoSync.Never, Storage="_fileCount")]
		[System.Diagnostics.DebuggerNonUserCode]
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

		[Column(Name="groupdatetime", DbType="integer", AutoSync=AutoSync.Never, Storage="_groupDateTime")]
		[System.Diagnostics.DebuggerNonUserCode]
		public System.Nullable<long> GroupDateTime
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

		[Column(Name="groupduration", DbType="integer", AutoSync=AutoSync.Never, Storage="_groupDuration")]
		[System.Diagnostics.DebuggerNonUserCode]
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

		[Column(Name="groupname", DbType="text", AutoSync=AutoSync.Never, Storage="_groupName")]
		[System.Diagnostics.DebuggerNonUserCode]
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
		/// Key is the only column here marked IsPrimaryKey, yet its setter behaves like the rest.
		/// Changing it on a loaded row raises the same pair of events as any other column.
		/// </summary>
		[Column(Name="key", DbType="text", AutoSync=AutoSync.Never, IsPrimaryKey=true, Storage="_key")]
		[System.Diagnostics.DebuggerNonUserCode]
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

		[Column(Name="levelcode", DbType="integer", AutoSync=AutoSync.Never, Storage="_levelCode")]
		[System.Diagnostics.DebuggerNonUserCode]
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

		/// <summary>
		/// An auto-property with no Storage, so the mapping layer goes through the property itself.
		/// Setting it raises neither PropertyChanging nor PropertyChanged, so subscribers are never
		/// told it changed.
		/// </summary>
		[Column(Name="policyname", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public string PolicyName { get; set; }

		/// <summary>
		/// Returns to the notifying pattern: equal values are ignored, and different ones raise
		/// both events around the assignment.
		/// </summary>
		[Column(Name="proprietarylevel", DbType="text", AutoSync=AutoSync.Never, Storage="_proprietaryLevel")]
		[System.Diagnostics.DebuggerNonUserCode]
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

		[Column(Name="proprietarytype", DbType="text", AutoSync=AutoSync.Never, Storage="_proprietaryType")]
		[System.Diagnostics.DebuggerNonUserCode]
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

		[Column(Name="queueddatetime", DbType="integer", AutoSync=AutoSync.Never, Storage="_queuedDateTime")]
		[System.Diagnostics.DebuggerNonUserCode]
		public System.Nullable<long> QueuedDateTime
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

		[Column(Name="queueddurationseconds", DbType="integer", AutoSync=AutoSync.Never, Storage="_queuedDurationSeconds")]
		[System.Diagnostics.DebuggerNonUserCode]
		public System.Nullable<long> QueuedDurationSeconds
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
		/// Like PolicyName, an auto-property that raises no change events.
		/// </summary>
		[Column(Name="schedulename", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode]
		public string ScheduleName { get; set; }

		[Column(Name="startdatetime", DbType="integer", AutoSync=AutoSync.Never, Storage="_startDateTime")]
		[System.Diagnostics.DebuggerNonUserCode]
		public System.Nullable<long> StartDateTime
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
		/// Status is plain text with no check on its content; any string, including null, is
		/// accepted and announced.
		/// </summary>
		[Column(Name="status", DbType="text", AutoSync=AutoSync.Never, Storage="_status")]
		[System.Diagnostics.DebuggerNonUserCode]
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
		/// Last notifying column; like the others it fires nothing when the new value equals the
		/// stored one.
		/// </summary>
		[Column(Name="targetname", DbType="text", AutoSync=AutoSync.Never, Storage="_targetName")]
		[System.Diagnostics.DebuggerNonUserCode]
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
		#endregion
	}
	#endregion

	#region IClient
	/// <summary>
	/// Plain client row with no change notification and no column marked IsPrimaryKey. Each setter
	/// only skips assignment when the value is unchanged.
	/// </summary>
	[Table(Name="main.client")]
	public class Client
	{
		#region Interface: IClient
		private string _clientDescription;
		private string _clientName;
		/// <summary>
		/// Fields named with underscores map to columns whose names use the same underscores. The
		/// public property names drop them, for example ClientOs for client_os.
		/// </summary>
		private string _vm_uuid;
		private string _vm_key;
		private string _client_os;
		private string _client_version;
		private string _contact;
		private string _canonical_client_type;
		private string _proprietary_client_type;
		private string _clientkey;
		private string _tag;

		[Column(Name="clientdescription", DbType="text", AutoSync=AutoSync.Never, Storage="_clientDescription")]
		[System.Diagnostics.DebuggerNonUserCode]
		public string ClientDescription
		{
			get
			{
				return this._clientDescription;
			}
			set
			{
				if ((this._clientDescription != value))
				{
					this._clientDescription = value;
				}
			}
		}

		/// <summary>
		/// Maps to column clientname in lowercase, matching InProgressBackupJob.ClientName rather
		/// than the camel-case clientName used by ClientExtension.
		/// </summary>
		[Column(Name="clientname", DbType="text", AutoSync=AutoSync.Never, Storage="_clientName")]
		[System.Diagnostics.DebuggerNonUserCode]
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
					this._clientName = value;
				}
			}
		}

		[Column(Name="vm_uuid", DbType="text", AutoSync=AutoSync.Never, Storage="_vm_uuid")]
		[System.Diagnostics.DebuggerNonUserCode]
		public string Vm_Uuid
		{
			get
			{
				return this._vm_uuid;
			}
			set
			{
				if ((this._vm_uuid != value))
				{
					this._vm_uuid = value;
				}
			}
		}

		[Column(Name="vm_key", DbType="text", AutoSync=AutoSync.Never, Storage="_vm_key")]
		[System.Diagnostics.DebuggerNonUserCode]
		public string Vm_Key
		{
			get
			{
				return this._vm_key;
			}
			set
			{
				if ((this._vm_key != value))
				{
					this._vm_key = value;
				}
			}
		}

		[Column(Name="client_os", DbType="text", AutoSync=AutoSync.Never, Storage="_client_os")]
		[System.Diagnostics.DebuggerNonUserCode]
		public string ClientOs
		{
			get
			{
				return this._client_os;
			}
			set
			{
				if ((this._client_os != value))
				{
					this._client_os = value;
				}
			}
		}

		[Column(Name="client_version", DbType="text", AutoSync=AutoSync.Never, Storage="_client_version")]
		[System.Diagnostics.DebuggerNonUserCode]
		public string ClientVersion
		{
			get
			{
				return this._client_version;
			}
			set
			{
				if ((this._client_version != value))
				{
					this._client_version = value;
				}
			}
		}

		[Column(Name="contact", DbType="text", AutoSync=AutoSync.Never, Storage="_contact")]
		[System.Diagnostics.DebuggerNonUserCode]
		public string Contact
		{
			get
			{
				return this._contact;
			}
			set
			{
				if ((this._contact != value))
				{
					this._contact = value;
				}
			}
		}

		[Column(Name="canonical_client_type", DbType="text", AutoSync=AutoSync.Never, Storage="_canonical_client_type")]
		[System.Diagnostics.DebuggerNonUserCode]
		public string CanonicalClientType
		{
			get
			{
				return this._canonical_client_type;
			}
			set
			{
				if ((this._canonical_client_type != value))
				{
					this._canonical_client_type = value;
				}
			}
		}

		[Column(Name="proprietary_client_type", DbType="text", AutoSync=AutoSync.Never, Storage="_proprietary_client_type")]
		[System.Diagnostics.DebuggerNonUserCode]
		public string ProprietaryClientType
		{
			get
			{
				return this._proprietary_client_type;
			}
			set
			{
				if ((this._proprietary_client_type != value))
				{
					this._proprietary_client_type = value;
				}
			}
		}

		/// <summary>
		/// Column clientkey is text like every column in this class; nothing here marks it as a key
		/// for mapping purposes.
		/// </summary>
		[Column(Name="clientkey", DbType="text", AutoSync=AutoSync.Never, Storage="_clientkey")]
		[System.Diagnostics.DebuggerNonUserCode]
		public string ClientKey
		{
			get
			{
				return this._clientkey;
			}
			set
			{
				if ((this._clientkey != value))
				{
					this._clientkey = value;
				}
			}
		}

		[Column(Name="tag", DbType="text", AutoSync=AutoSync.Never, Storage="_tag")]
		[System.Diagnostics.DebuggerNonUserCode]
		public string Tag
		{
			get
			{
				return this._tag;
			}
			set
			{
				if ((this._tag != value))
				{
					this._tag = value;
				}
			}
		}
		#endregion
	}
	#endregion

	#region IClientExtension
	/// <summary>
	/// Name/value row keyed to a client by name, mirroring the volume extension but exposing no
	/// association property and no overridden equality.
	/// </summary>
	[Table(Name="main.clientextension")]
	public class ClientExtension
	{
		#region Interface: IClientExtension
		private string _clientName;
		private string _columnName;
		private string _columnValue;
		private EntityRef<BackupJob> _backupJob;

		[Column(Name="columnName", DbType="text", AutoSync=AutoSync.Never, Storage="_columnName")]
		[System.Diagnostics.DebuggerNonUserCode]
		public string ColumnName
		{
			get
			{
				return this._columnName;
			}
			set
			{
				if ((this._columnName != value))
				{
					this._columnName = value;
				}
			}
		}

		[Column(Name="columnValue", DbType="text", AutoSync=AutoSync.Never, Storage="_columnValue")]
		[System.Diagnostics.DebuggerNonUserCode]
		public string ColumnValue
		{
			get
			{
				return this._columnValue;
			}
			set
			{
				if ((this._columnValue != value))
				{
					this._columnValue = value;
				}
			}
		}

		/// <summary>
		/// Column name is the camel-case clientName, unlike the lowercase clientname used by Client
		/// and ClientTag.
		/// </summary>
		[Column(Name="clientName", DbType="text", AutoSync=AutoSync.Never, Storage="_clientName")]
		[System.Diagnostics.DebuggerNonUserCode]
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
					this._clientName = value;
				}
			}
		}
		#endregion
	}
	#endregion

	#region IClientTag
	/// <summary>
	/// Tag row for a client, with tag key and value plus a resource type.
	/// </summary>
	[Table(Name="main.client_tag")]
	public class ClientTag
	{
		#region Interface: IClientTag
		private string _clientName;
		private string _tag_key;
		private string _tag_value;
		/// <summary>
		/// Unlike the long? columns elsewhere, this is a non-nullable int. A new instance starts at
		/// 0 and has no way to represent a missing value.
		/// </summary>
		private System.Int32 _resource_type;

		[Column(Name="clientname", DbType="text", AutoSync=AutoSync.Never, Storage="_clientName")]
		[System.Diagnostics.DebuggerNonUserCode]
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
					this._clientName = value;
				}
			}
		}

		[Column(Name="tag_key", DbType="text", AutoSync=AutoSync.Never, Storage="_tag_key")]
		[System.Diagnostics.DebuggerNonUserCode]
		public string TagKey
		{
			get
			{
				return this._tag_key;
			}
			set
			{
				if ((this._tag_key != value))
				{
					this._tag_key = value;
				}
			}
		}

		[Column(Name="tag_value", DbType="text", AutoSync=AutoSync.Never, Storage="_tag_value")]
		[System.Diagnostics.DebuggerNonUserCode]
		public string TagValue
		{
			get
			{
				return this._tag_value;
			}
			set
			{
				if ((this._tag_value != value))
				{
					this._tag_value = value;
				}
			}
		}

		[Column(Name="resource_type", DbType="integer", AutoSync=AutoSync.Never, Storage="_resource_type")]
		[System.Diagnostics.DebuggerNonUserCode]
		public System.Int32 ResourceType
		{
			get
			{
				return this._resource_type;
			}
			set
			{
				// Plain int comparison; assigning the value already held leaves the field as is.
				if ((this._resource_type != value))
				{
					this._resource_type = value;
				}
			}
		}
		#endregion
	}
	#endregion

	#region ILcdp
	/// <summary>
	/// Row linking a job key to a path. The mapped table name keeps its mixed case, and no column
	/// is marked IsPrimaryKey.
	/// </summary>
	[Table(Name="main.Lcdp")]
	public class Lcdp
	{
		#region Interface: ILcdp
		private System.Nullable<long> _id;
		private string _jobKey;
		private string _path;

		/// <summary>
		/// The id column is nullable here, so an unsaved or unassigned row carries null rather than
		/// 0.
		/// </summary>
		[Column(Name="id", DbType="integer", AutoSync=AutoSync.Never, Storage="_id")]
		[System.Diagnostics.DebuggerNonUserCode]
		public System.Nullable<long> ID
		{
			get
			{
				return this._id;
			}
			set
			{
				if ((this._id != value))
				{
					this._id = value;
				}
			}
		}

		/// <summary>
		/// Text column holding a job key as a plain string, with no association declared to any job
		/// entity.
		/// </summary>
		[Column(Name="jobkey", DbType="text", AutoSync=AutoSync.Never, Storage="_jobKey")]
		[System.Diagnostics.DebuggerNonUserCode]
		public string JobKey
		{
			get
			{
				return this._jobKey;
			}
			set
			{
				if ((this._jobKey != value))
				{
					this._jobKey = value;
				}
			}
		}

		[Column(Name="path", DbType="text", AutoSync=AutoSync.Never, Storage="_path")]
		[System.Diagnostics.DebuggerNonUserCode]
		public string Path
		{
			get
			{
				return this._path;
			}
			set
			{
				if ((this._path != value))
				{
					this._path = value;
				}
			}
		}
		#endregion
	}
	#endregion

	#region ILevel
	/// <summary>
	/// Row pairing a level code with a level name and a canonical name.
	/// </summary>
	[Table(Name="main.level")]
	public class Level
	{
		#region Interface: ILevel
		private string _canonicalName;
		private System.Nullable<long> _levelCode;
		private string _levelName;

		/// <summary>
		/// Columns in this table use camel-case names such as canonicalName and levelCode.
		/// InProgressBackupJob maps its own level code to the lowercase levelcode.
		/// </summary>
		[Column(Name="canonicalName", DbType="text", AutoSync=AutoSync.Never, Storage="_canonicalName")]
		[System.Diagnostics.DebuggerNonUserCode]
		public string CanonicalName
		{
			get
			{
				return this._canonicalName;
			}
			set
			{
				if ((this._canonicalName != value))
				{
					this._canonicalName = value;
				}
			}
		}

		/// <summary>
		/// Nullable like the other integer columns, so a row may carry names without a code.
		/// </summary>
		[Column(Name="levelCode", DbType="integer", AutoSync=AutoSync.Never, Storage="_levelCode")]
		[System.Diagnostics.DebuggerNonUserCode]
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
					this._levelCode = value;
				}
			}
		}

		[Column(Name="levelName", DbType="text", AutoSync=AutoSync.Never, Storage="_levelName")]
		[System.Diagnostics.DebuggerNonUserCode]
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
					this._levelName = value;
				}
			}
		}
		#endregion
	}
	#endregion
}
