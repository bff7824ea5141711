/*
 * Maps rows of the main.cvBackupData table onto objects shaped as LINQ to SQL entities, with one
 * column-mapped property per column, backed by a private field. Instances come from LINQ to SQL,
 * which uses the parameterless constructor and writes the Storage fields named in each
 * ColumnAttribute, or from the DbDataReader constructor, which copies each non-null column of the
 * reader's current row into the public property of the same name by reflection. Every setter
 * follows one pattern: skip an equal value, raise PropertyChanging, store, then raise
 * PropertyChanged with the property's name. Listeners therefore see the old value during the first
 * event and the new value during the second.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.Reflection;

namespace PelveVel
{
	/// <summary>
	/// The table mapping and the column attributes below are only metadata for LINQ to SQL. The two
	/// interfaces let a change tracker or a data-bound view hear about every property assignment
	/// that changes a value.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.cvBackupData")]
	public class CvBackupData : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name serves every PropertyChanging event of
		/// every object. The changing event therefore never says which property is about to change,
		/// and raising it allocates nothing. Only PropertyChanged carries the name.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		/// <summary>
		/// Each backing field is named in the Storage argument of its ColumnAttribute. LINQ to SQL
		/// can then write the field directly when it loads a row, so no change events fire at that
		/// point. The reader constructor goes through the setters instead.
		/// </summary>
		private long _byteCount;
		
		/// <summary>
		/// Declared before _bytebackedup, while the ByteBackedUp property comes before
		/// ByteProtected. Neither the LINQ to SQL mapping nor the reader constructor depends on
		/// declaration order, so reordering members is harmless.
		/// </summary>
		private long _byteprotected;
		
		private long _bytebackedup;
		
		private string _canonicalLevel;
		
		/// <summary>
		/// The unusual casing of this field's name is referenced verbatim in the Storage argument
		/// of ClientFQName, so renaming the field means editing that string as well.
		/// </summary>
		private string _clientFqnAme;
		
		private string _clientDisplayName;
		
		private string _hostName;

		private string _nodeName;

		private int _completeDate;
		
		private int _description;
		
		private int _expirationDate;
		
		private long _fileCount;
		
		private int _groupDate;
		
		private int _groupDuration;
		
		private int _groupID;
		
		private string _groupName;
		
		private string _groupSession;
		
		private int _jobDuration;
		
		private string _jobFailedReason;
		
		private int _jobID;
		
		private int _jobSession;
		
		private string _jobStatus;
		
		/// <summary>
		/// Holds the primary key value, a string. While it is null the object has no usable
		/// identity for LINQ to SQL.
		/// </summary>
		private string _key;
		
		private int _levelCode;
		
		private string _levelName;
		
		private int _queuedDate;
		
		private int _retention;
		
		private int _startDate;
		
		private string _targetName;
		
		private string _targetNameV2;
		
		private string _instance;
		
		private string _mediaAgent;
		
		private string _devicenames;
		
		private string _volumenames;
		
		private string _librarynames;
		
		private string _scheduleId;
		
		private string _scheduleName;
		
		private string _schedulePolicy;
		
		private string _schedulePattern;
		
		private string _scheduleBackupType;
		
		private string _scheduleTask;
		
		private string _scheduleBackupDay;
		
		private string _proprietaryType;
		
		private int _parentJobId;
		
		private string _vmName;
		
		private long _vmSizeBytes;
		
		private string _vmChildJobFailureReason;
		
		private string _encrypted;
		
		private string _immutable;
		
		private string _physicalNode;

		private int _dataVerificationStatusId;

		private string _copyName;

		private int _copyRetention;

		private string _storagePolicy;

		private string _operationType;
		
		/// <summary>
		/// Builds an object from the row the reader currently points at, so the caller must already
		/// have called Read successfully. A column that holds DBNull leaves its property at the
		/// field default: 0 for int and long, null for string.
		/// </summary>
		public CvBackupData(DbDataReader r)
		{
			// GetProperties returns every public instance property, and here that means every
			// column-mapped property. The reader must therefore supply a column for each one.
			// GetOrdinal throws IndexOutOfRangeException for a name it cannot find, which aborts
			// construction.
			foreach (PropertyInfo p in GetType().GetProperties())
			{
				// The lookup uses the property name, not the Name in the ColumnAttribute. The two
				// agree only when letter case is ignored, for example ByteCount against bytecount,
				// so the reader has to resolve the property spelling. The ordinal is looked up
				// twice per property, once here and once below.
				if (!r.IsDBNull(r.GetOrdinal(p.Name)))
				{
					object o = r.GetValue(r.GetOrdinal(p.Name));
					// SetValue calls the public setter, so the equality check and both events run.
					// No handler can be subscribed while the constructor is still running, so
					// nothing is notified. SetValue does not narrow numbers: an Int64 value for an
					// int property such as JobID throws ArgumentException, while a value already
					// of the property's type is stored as is.
					p.SetValue(this, o, null);
				}
			}
		}

		/// <summary>
		/// LINQ to SQL needs this parameterless constructor to materialize query results. It leaves
		/// every field at its default until the mapping or an object initializer fills them.
		/// </summary>
		public CvBackupData()
		{
		}

		/// <summary>
		/// bytecount is declared as an integer column but held in a long, so values above the int
		/// range are kept. CanBeNull=false tells LINQ to SQL the column never holds null. The
		/// reader constructor still turns a DBNull into 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_byteCount", Name="bytecount", DbType="integer", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public long ByteCount
		{
			get
			{
				return this._byteCount;
			}
			set
			{
				// Assigning the current value returns without raising either event. For example,
				// setting ByteCount to 0 on a fresh object does nothing.
				if ((this._byteCount != value))
				{
					// The changing event is raised before the field is written, so a listener such
					// as a LINQ to SQL change tracker can snapshot the original value. Writing
					// first would hand it the new value as the original.
					this.SendPropertyChanging();
					this._byteCount = value;
					// The string passed here must match the property name exactly. Listeners that
					// filter on PropertyName, such as data bindings, ignore a misspelled name.
					this.SendPropertyChanged("ByteCount");
				}
			}
		}

		/// <summary>
		/// Another integer column stored in a long, so an Int32 value from a reader widens into it
		/// without error.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bytebackedup", Name="bytebackedup", DbType="integer", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public long ByteBackedUp
		{
			get
			{
				return this._bytebackedup;
			}
			set
			{
				if ((this._bytebackedup != value))
				{
					this.SendPropertyChanging();
					this._bytebackedup = value;
					this.SendPropertyChanged("ByteBackedUp");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_byteprotected", Name="byteprotected", DbType="integer", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public long ByteProtected
		{
			get
			{
				return this._byteprotected;
			}
			set
			{
				if ((this._byteprotected != value))
				{
					this.SendPropertyChanging();
					this._byteprotected = value;
					this.SendPropertyChanged("ByteProtected");
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false on a string column is a rule for LINQ to SQL only. The C# property still
		/// accepts null, and the reader constructor leaves it null when the column is DBNull.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_canonicalLevel", Name="canonicallevel", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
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
		
		/// <summary>
		/// The Storage string reproduces the field's exact spelling, including its odd
		/// capitalization. LINQ to SQL resolves the mapping through this string, so it must change
		/// together with the field.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clientFqnAme", Name="clientfqname", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ClientFQName
		{
			get
			{
				return this._clientFqnAme;
			}
			set
			{
				if ((this._clientFqnAme != value))
				{
					this.SendPropertyChanging();
					this._clientFqnAme = value;
					this.SendPropertyChanged("ClientFQName");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clientDisplayName", Name="clientdisplayname", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ClientDisplayName
		{
			get
			{
				return this._clientDisplayName;
			}
			set
			{
				if ((this._clientDisplayName != value))
				{
					this.SendPropertyChanging();
					this._clientDisplayName = value;
					this.SendPropertyChanged("ClientDisplayName");
				}
			}
		}

		/// <summary>
		/// Unlike most columns here, the mapped Name starts with a capital letter. Any SQL written
		/// against this mapping uses that exact spelling.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nodeName", Name="NodeName", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string NodeName
		{
			get
			{
				return this._nodeName;
			}
			set
			{
				if ((this._nodeName != value))
				{
					this.SendPropertyChanging();
					this._nodeName = value;
					this.SendPropertyChanged("NodeName");
				}
			}
		}

		/// <summary>
		/// The mapped Name is camel-cased as hostName, while the property is HostName.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_hostName", Name="hostName", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string HostName
		{
			get
			{
				return this._hostName;
			}
			set
			{
				if ((this._hostName != value))
				{
					this.SendPropertyChanging();
					this._hostName = value;
					this.SendPropertyChanged("HostName");
				}
			}
		}

		/// <summary>
		/// This column is typed integer but held in an int, so a reader row must deliver an Int32
		/// here. The same holds for every int property in this class.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_completeDate", Name="completedate", DbType="integer", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public int CompleteDate
		{
			get
			{
				return this._completeDate;
			}
			set
			{
				if ((this._completeDate != value))
				{
					this.SendPropertyChanging();
					this._completeDate = value;
					this.SendPropertyChanged("CompleteDate");
				}
			}
		}
		
		/// <summary>
		/// Despite its name, Description is mapped as an integer column into an int, and the setter
		/// compares numbers, not text.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_description", Name="description", DbType="integer", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public int Description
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_expirationDate", Name="expirationdate", DbType="integer", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public int ExpirationDate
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
		
		/// <summary>
		/// File counts are kept in a long, like the byte counts, rather than an int.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fileCount", Name="filecount", DbType="integer", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public long FileCount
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_groupDate", Name="groupdate", DbType="integer", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public int GroupDate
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_groupDuration", Name="groupduration", DbType="integer", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public int GroupDuration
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
		/// A non-nullable int mapped with CanBeNull=false. A DBNull in a reader row leaves it at 0,
		/// which cannot be told apart from a stored 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_groupID", Name="groupid", DbType="integer", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public int GroupID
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
		
		/// <summary>
		/// The attribute has no CanBeNull=false, so the mapping lets this column be null, and a
		/// null string is a normal value for this property.
		/// </summary>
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
				// String != compares contents. Assigning an equal string from another instance
				// raises no events, while null and an empty string count as different values.
				if ((this._groupName != value))
				{
					this.SendPropertyChanging();
					this._groupName = value;
					this.SendPropertyChanged("GroupName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_groupSession", Name="groupsession", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jobDuration", Name="jobduration", DbType="integer", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public int JobDuration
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
		
		/// <summary>
		/// Nullable text column. A null here and an empty string are separate states for both the
		/// setter check and the database.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jobFailedReason", Name="jobfailedreason", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string JobFailedReason
		{
			get
			{
				return this._jobFailedReason;
			}
			set
			{
				if ((this._jobFailedReason != value))
				{
					this.SendPropertyChanging();
					this._jobFailedReason = value;
					this.SendPropertyChanged("JobFailedReason");
				}
			}
		}
		
		/// <summary>
		/// Another non-null integer column in an int. Like every property, it is filled from the
		/// reader column whose name matches JobID when letter case is ignored.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jobID", Name="jobid", DbType="integer", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public int JobID
		{
			get
			{
				return this._jobID;
			}
			set
			{
				if ((this._jobID != value))
				{
					this.SendPropertyChanging();
					this._jobID = value;
					this.SendPropertyChanged("JobID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jobSession", Name="jobsession", DbType="integer", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public int JobSession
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jobStatus", Name="jobstatus", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string JobStatus
		{
			get
			{
				return this._jobStatus;
			}
			set
			{
				if ((this._jobStatus != value))
				{
					this.SendPropertyChanging();
					this._jobStatus = value;
					this.SendPropertyChanged("JobStatus");
				}
			}
		}
		
		/// <summary>
		/// IsPrimaryKey makes this text column the row identity LINQ to SQL uses to track objects
		/// and target updates and deletes. AutoSync.Never, shared by every column, means LINQ to
		/// SQL never reads values back into the object after an insert or update.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_key", Name="key", DbType="text", IsPrimaryKey=true, AutoSync=AutoSync.Never, CanBeNull=false)]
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
		/// Integer column stored in an int and mapped as non-null. The setter applies the same
		/// equality check as the others.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_levelCode", Name="levelcode", DbType="integer", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public int LevelCode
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
		/// Text column marked CanBeNull=false, though the C# property itself has no guard against
		/// null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_levelName", Name="levelname", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_queuedDate", Name="queueddate", DbType="integer", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public int QueuedDate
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_retention", Name="retention", DbType="integer", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public int Retention
		{
			get
			{
				return this._retention;
			}
			set
			{
				if ((this._retention != value))
				{
					this.SendPropertyChanging();
					this._retention = value;
					this.SendPropertyChanged("Retention");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_startDate", Name="startdate", DbType="integer", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public int StartDate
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
		
		/// <summary>
		/// TargetName may be null in the mapping, while TargetNameV2 below is declared non-null.
		/// Each is read and written on its own, and neither is derived from the other.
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

		/// <summary>
		/// The mapped Name mixes lower case with a capital V, as targetnameV2, while the property
		/// is TargetNameV2.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_targetNameV2", Name="targetnameV2", DbType="text", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string TargetNameV2
		{
			get
			{
				return this._targetNameV2;
			}
			// This setter assigns the field only when the value differs, and raises the change
			// events like the other setters.
			set
			{
				if ((this._targetNameV2 != value))
				{
					this.SendPropertyChanging();
					this._targetNameV2 = value;
					this.SendPropertyChanged("TargetNameV2");
				}
			}
		}
		
		/// <summary>
		/// Nullable text column with the standard compare, notify, store, notify setter.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_instance", Name="instance", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string Instance
		{
			get
			{
				return this._instance;
			}
			set
			{
				if ((this._instance != value))
				{
					this.SendPropertyChanging();
					this._instance = value;
					this.SendPropertyChanged("Instance");
				}
			}
		}
		
		/// <summary>
		/// The mapped Name is camel-cased as mediaAgent. Like every column here, its value is
		/// copied as given, with no parsing.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mediaAgent", Name="mediaAgent", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string MediaAgent
		{
			get
			{
				return this._mediaAgent;
			}
			set
			{
				if ((this._mediaAgent != value))
				{
					this.SendPropertyChanging();
					this._mediaAgent = value;
					this.SendPropertyChanged("MediaAgent");
				}
			}
		}
		
		/// <summary>
		/// Held as one string. This class never splits or otherwise interprets the value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_devicenames", Name="devicenames", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string DeviceNames
		{
			get
			{
				return this._devicenames;
			}
			set
			{
				if ((this._devicenames != value))
				{
					this.SendPropertyChanging();
					this._devicenames = value;
					this.SendPropertyChanged("DeviceNames");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_volumenames", Name="volumenames", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string VolumeNames
		{
			get
			{
				return this._volumenames;
			}
			set
			{
				if ((this._volumenames != value))
				{
					this.SendPropertyChanging();
					this._volumenames = value;
					this.SendPropertyChanged("VolumeNames");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_librarynames", Name="librarynames", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string LibraryNames
		{
			get
			{
				return this._librarynames;
			}
			set
			{
				if ((this._librarynames != value))
				{
					this.SendPropertyChanging();
					this._librarynames = value;
					this.SendPropertyChanged("LibraryNames");
				}
			}
		}
		
		/// <summary>
		/// Although named as an identifier, this column is mapped as text, so its values compare as
		/// strings, not numbers.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_scheduleId", Name="scheduleId", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ScheduleId
		{
			get
			{
				return this._scheduleId;
			}
			set
			{
				if ((this._scheduleId != value))
				{
					this.SendPropertyChanging();
					this._scheduleId = value;
					this.SendPropertyChanged("ScheduleId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_scheduleName", Name="scheduleName", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_schedulePolicy", Name="schedulePolicy", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string SchedulePolicy
		{
			get
			{
				return this._schedulePolicy;
			}
			set
			{
				if ((this._schedulePolicy != value))
				{
					this.SendPropertyChanging();
					this._schedulePolicy = value;
					this.SendPropertyChanged("SchedulePolicy");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_schedulePattern", Name="schedulePattern", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string SchedulePattern
		{
			get
			{
				return this._schedulePattern;
			}
			set
			{
				if ((this._schedulePattern != value))
				{
					this.SendPropertyChanging();
					this._schedulePattern = value;
					this.SendPropertyChanged("SchedulePattern");
				}
			}
		}
		
		/// <summary>
		/// Nullable text column. Every schedule property in this group is a plain string that the
		/// class stores without validation.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_scheduleBackupType", Name="scheduleBackupType", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ScheduleBackupType
		{
			get
			{
				return this._scheduleBackupType;
			}
			set
			{
				if ((this._scheduleBackupType != value))
				{
					this.SendPropertyChanging();
					this._scheduleBackupType = value;
					this.SendPropertyChanged("ScheduleBackupType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_scheduleTask", Name="scheduleTask", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ScheduleTask
		{
			get
			{
				return this._scheduleTask;
			}
			set
			{
				if ((this._scheduleTask != value))
				{
					this.SendPropertyChanging();
					this._scheduleTask = value;
					this.SendPropertyChanged("ScheduleTask");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_scheduleBackupDay", Name="scheduleBackupDay", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ScheduleBackupDay
		{
			get
			{
				return this._scheduleBackupDay;
			}
			set
			{
				if ((this._scheduleBackupDay != value))
				{
					this.SendPropertyChanging();
					this._scheduleBackupDay = value;
					this.SendPropertyChanged("ScheduleBackupDay");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_proprietaryType", Name="proprietaryType", DbType="text", AutoSync=AutoSync.Never)]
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
		/// Non-null integer column in an int. Rows read through the reader constructor with a
		/// DBNull here get 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_parentJobId", Name="parentJobId", DbType="integer", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public int ParentJobId
		{
			get
			{
				return this._parentJobId;
			}
			set
			{
				if ((this._parentJobId != value))
				{
					this.SendPropertyChanging();
					this._parentJobId = value;
					this.SendPropertyChanged("ParentJobId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmName", Name="vmName", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string VmName
		{
			get
			{
				return this._vmName;
			}
			set
			{
				if ((this._vmName != value))
				{
					this.SendPropertyChanging();
					this._vmName = value;
					this.SendPropertyChanged("VmName");
				}
			}
		}
		
		/// <summary>
		/// Held in a long, like the other byte counts.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmSizeBytes", Name="vmSizeBytes", DbType="integer", AutoSync=AutoSync.Never, CanBeNull=false)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public long VmSizeBytes
		{
			get
			{
				return this._vmSizeBytes;
			}
			set
			{
				if ((this._vmSizeBytes != value))
				{
					this.SendPropertyChanging();
					this._vmSizeBytes = value;
					this.SendPropertyChanged("VmSizeBytes");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vmChildJobFailureReason", Name="vmChildJobFailureReason", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string VmChildJobFailureReason
		{
			get
			{
				return this._vmChildJobFailureReason;
			}
			set
			{
				if ((this._vmChildJobFailureReason != value))
				{
					this.SendPropertyChanging();
					this._vmChildJobFailureReason = value;
					this.SendPropertyChanged("VmChildJobFailureReason");
				}
			}
		}
		
		/// <summary>
		/// Mapped as text rather than a boolean. The setter compares strings, so different
		/// spellings of the same flag count as changes.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_encrypted", Name="encrypted", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string Encrypted
		{
			get
			{
				return this._encrypted;
			}
			set
			{
				if ((this._encrypted != value))
				{
					this.SendPropertyChanging();
					this._encrypted = value;
					this.SendPropertyChanged("Encrypted");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_immutable", Name="immutable", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string Immutable
		{
			get
			{
				return this._immutable;
			}
			set
			{
				if ((this._immutable != value))
				{
					this.SendPropertyChanging();
					this._immutable = value;
					this.SendPropertyChanged("Immutable");
				}
			}
		}
		
		/// <summary>
		/// The mapped Name starts with a capital letter, as PhysicalNode does.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_physicalNode", Name="PhysicalNode", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string PhysicalNode
		{
			get
			{
				return this._physicalNode;
			}
			set
			{
				if ((this._physicalNode != value))
				{
					this.SendPropertyChanging();
					this._physicalNode = value;
					this.SendPropertyChanged("PhysicalNode");
				}
			}
		}

		/// <summary>
		/// Unlike the other int properties, this mapping omits CanBeNull=false even though the C#
		/// type cannot hold null. A DBNull in a reader row leaves it at 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dataVerificationStatusId", Name="dataVerificationStatusId", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public int DataVerificationStatusId
		{
			get
			{
				return this._dataVerificationStatusId;
			}
			set
			{
				// Written without the extra parentheses used elsewhere, but it applies the same
				// check: an equal value returns without events.
				if (this._dataVerificationStatusId != value)
				{
					this.SendPropertyChanging();
					this._dataVerificationStatusId = value;
					this.SendPropertyChanged("DataVerificationStatusId");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_copyName", Name="copyName", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string CopyName
		{
			get
			{
				return this._copyName;
			}
			set
			{
				if ((this._copyName != value))
				{
					this.SendPropertyChanging();
					this._copyName = value;
					this.SendPropertyChanged("CopyName");
				}
			}
		}

		/// <summary>
		/// Like DataVerificationStatusId, an int mapped without CanBeNull=false, so 0 is what
		/// remains when the reader sees DBNull.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_copyRetention", Name="copyRetention", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public int CopyRetention
		{
			get
			{
				return this._copyRetention;
			}
			set
			{
				if (this._copyRetention != value)
				{
					this.SendPropertyChanging();
					this._copyRetention = value;
					this.SendPropertyChanged("CopyRetention");
				}
			}
		}

		/// <summary>
		/// The mapped Name starts with a capital letter, as StoragePolicy does.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_storagePolicy", Name="StoragePolicy", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string StoragePolicy
		{
			get
			{
				return this._storagePolicy;
			}
			set
			{
				if ((this._storagePolicy != value))
				{
					this.SendPropertyChanging();
					this._storagePolicy = value;
					this.SendPropertyChanged("StoragePolicy");
				}
			}
		}

		/// <summary>
		/// Nullable text column. After this property, the class declares only the two change events
		/// and the helpers that raise them.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_operationType", Name="operationType", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string OperationType
		{
			get
			{
				return this._operationType;
			}
			set
			{
				if ((this._operationType != value))
				{
					this.SendPropertyChanging();
					this._operationType = value;
					this.SendPropertyChanged("OperationType");
				}
			}
		}
		
		/// <summary>
		/// Raised before a mapped field changes, always with the shared empty-name argument, so
		/// handlers learn only that this object is about to change.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		/// <summary>
		/// Raised after a mapped field changes, naming the property that was updated.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Virtual, so a subclass can change or suppress how the changing notification is raised
		/// for every setter at once.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			// Copying the delegate into a local makes the null check and the call use the same
			// handler list, even if another thread removes the last handler in between.
			PropertyChangingEventHandler h = this.PropertyChanging;
			if ((h != null))
			{
				// Passes the shared static argument instead of allocating one per call.
				h(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Called only after the field has been written, so handlers that read the property see the
		/// new value.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			PropertyChangedEventHandler h = this.PropertyChanged;
			if ((h != null))
			{
				// A new argument object is created per call because each one carries a property
				// name.
				h(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591
