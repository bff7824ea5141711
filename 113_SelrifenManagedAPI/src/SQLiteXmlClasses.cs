/*
 * Defines LINQ to SQL entity classes that map rows of three tables in the "main" schema to plain
 * objects. Each class is marked with a TableAttribute, and each public property carries a Column
 * attribute that links it to a private backing field through Storage and to a database column
 * through Name and DbType. Every setter writes its field only when the value changes, and no class
 * holds logic beyond those assignments.
 */
using System;
using System.Data.Linq.Mapping;

namespace Selrifen.ManagedAPI
{
    /// <summary>
    /// Maps rows of main.dr_state_data. All five columns are declared as text and stored as
    /// strings, so a database null reads as a null reference.
    /// </summary>
    [System.Data.Linq.Mapping.TableAttribute(Name = "main.dr_state_data")]
    public class DrStateData
    {
        private string _drStateGroupKey;

        private string _clientFqName;

        private string _drStateKey;

        private string _drStateValue;

        private string _drStateExtdataXml;

        /// <summary>
        /// Storage names the private field, so LINQ to SQL reads and writes _drStateGroupKey
        /// directly rather than through this property. AutoSync.Never means the member is not
        /// refreshed from the database after an insert or update.
        /// </summary>
        [Column(Storage = "_drStateGroupKey", Name = "dr_state_group_key", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string StateGroupKey
        {
            get { return this._drStateGroupKey; }
            set
            {
                // The inequality check means assigning an equal value does nothing. There is no
                // change notification here, so skipping the write has no other effect.
                if ((this._drStateGroupKey != value))
                {
                    this._drStateGroupKey = value;
                }
            }
        }

        /// <summary>
        /// The column name "clientfqname" differs in spelling from the property, and only the Name
        /// in the attribute decides which column is used.
        /// </summary>
        [Column(Storage = "_clientFqName", Name = "clientfqname", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ClientFqName
        {
            get { return this._clientFqName; }
            set
            {
                if ((this._clientFqName != value))
                {
                    this._clientFqName = value;
                }
            }
        }

        /// <summary>
        /// With dr_state_group_key and clientfqname, this is one of the string columns a row
        /// carries. No column in this class is marked as a primary key.
        /// </summary>
        [Column(Storage = "_drStateKey", Name = "dr_state_key", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string DrStateKey
        {
            get { return this._drStateKey; }
            set
            {
                if ((this._drStateKey != value))
                {
                    this._drStateKey = value;
                }
            }
        }

        /// <summary>
        /// The value is kept as raw text. Any parsing of it is left to the code that reads the
        /// entity.
        /// </summary>
        [Column(Storage = "_drStateValue", Name = "dr_state_value", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string DrStateValue
        {
            get { return this._drStateValue; }
            set
            {
                if ((this._drStateValue != value))
                {
                    this._drStateValue = value;
                }
            }
        }

        /// <summary>
        /// Holds the dr_state_extdata_xml text as a plain string. No XML parsing or validation
        /// happens in this class.
        /// </summary>
        [Column(Storage = "_drStateExtdataXml", Name = "dr_state_extdata_xml", DbType = "text",
            AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string DrStateExtdataXml
        {
            get { return this._drStateExtdataXml; }
            set
            {
                if ((this._drStateExtdataXml != value))
                {
                    this._drStateExtdataXml = value;
                }
            }
        }
    }

    /// <summary>
    /// Maps rows of main.restore_point. The text columns map to strings, and the three integer
    /// columns map to nullable longs so that database nulls survive.
    /// </summary>
    [System.Data.Linq.Mapping.TableAttribute(Name = "main.restore_point")]
    public class RestorePoint
    {
        private string _clientName;
        private string _group_name;
        private string _repository;
        private string _folder;
        private string _file_name;
        /// <summary>
        /// The nullable longs back the integer columns, where a null field stands for a database
        /// null rather than 0.
        /// </summary>
        private Nullable<long> _data_size;
        private Nullable<long> _backup_size;
        /// <summary>
        /// creation_time is stored as a plain integer. How it converts to a date is not defined in
        /// this class.
        /// </summary>
        private Nullable<long> _creation_time;
        private string _retentionPeriod;
        private string _id;
        private string _mediaType;
        /// <summary>
        /// Like every member here, Storage points at the backing field, and DebuggerNonUserCode
        /// makes the debugger step over the accessor.
        /// </summary>
        [Column(Storage = "_clientName", Name = "clientname", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ClientName
        {
            get { return this._clientName; }
            set
            {
                if ((this._clientName != value))
                {
                    this._clientName = value;
                }
            }
        }

        [Column(Storage = "_group_name", Name = "group_name", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string GroupName
        {
            get { return this._group_name; }
            set
            {
                if ((this._group_name != value))
                {
                    this._group_name = value;
                }
            }
        }

        [Column(Storage = "_repository", Name = "repository", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Repository
        {
            get { return this._repository; }
            set
            {
                if ((this._repository != value))
                {
                    this._repository = value;
                }
            }
        }

        [Column(Storage = "_folder", Name = "folder", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Folder
        {
            get { return this._folder; }
            set
            {
                if ((this._folder != value))
                {
                    this._folder = value;
                }
            }
        }

        [Column(Storage = "_file_name", Name = "file_name", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string FileName
        {
            get { return this._file_name; }
            set
            {
                if ((this._file_name != value))
                {
                    this._file_name = value;
                }
            }
        }

        /// <summary>
        /// The inequality on Nullable&lt;long&gt; treats null and 0 as different values, so
        /// changing null to 0 still writes the field.
        /// </summary>
        [Column(Storage = "_data_size", Name = "data_size", DbType = "integer", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Nullable<long> DataSize
        {
            get { return this._data_size; }
            set
            {
                if ((this._data_size != value))
                {
                    this._data_size = value;
                }
            }
        }

        [Column(Storage = "_backup_size", Name = "backup_size", DbType = "integer", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Nullable<long> BackupSize
        {
            get { return this._backup_size; }
            set
            {
                if ((this._backup_size != value))
                {
                    this._backup_size = value;
                }
            }
        }

        /// <summary>
        /// Maps the integer creation_time column. The value is passed through unchanged, with no
        /// unit conversion.
        /// </summary>
        [Column(Storage = "_creation_time", Name = "creation_time", DbType = "integer", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Nullable<long> CreationTime
        {
            get { return this._creation_time; }
            set
            {
                if ((this._creation_time != value))
                {
                    this._creation_time = value;
                }
            }
        }

        [Column(Storage = "_retentionPeriod", Name = "retentionPeriod", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string RetentionPeriod
        {
            get { return this._retentionPeriod; }
            set
            {
                if ((this._retentionPeriod != value))
                {
                    this._retentionPeriod = value;
                }
            }
        }
        /// <summary>
        /// Maps a text "id" column to a string. No IsPrimaryKey flag is set on it or on any other
        /// column in this class.
        /// </summary>
        [Column(Storage = "_id", Name = "id", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ID
        {
            get { return this._id; }
            set
            {
                if ((this._id != value))
                {
                    this._id = value;
                }
            }
        }
        [Column(Storage = "_mediaType", Name = "mediaType", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string MediaType
        {
            get { return this._mediaType; }
            set
            {
                if ((this._mediaType != value))
                {
                    this._mediaType = value;
                }
            }
        }
    }

    /// <summary>
    /// Maps rows of main.system_event. EventTime is the only member whose field is not a string.
    /// </summary>
    [System.Data.Linq.Mapping.TableAttribute(Name = "main.system_event")]
    public class SystemEvent
    {
        private string _eventId;
        private string _eventType;
        /// <summary>
        /// A non-nullable long: unlike the RestorePoint sizes, this member has no null state.
        /// </summary>
        private long _eventTime;
        private string _eventUser;
        private string _eventAction;
        private string _eventMessage;
        private string _eventSeverity;
        private string _eventStatus;
        private string _eventDetails;
        /// <summary>
        /// Holds the event_id text. Like the other members, it is never refreshed automatically
        /// because AutoSync is Never.
        /// </summary>
        [Column(Storage = "_eventId", Name = "event_id", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string EventId
        {
            get { return this._eventId; }
            set
            {
                if ((this._eventId != value))
                {
                    this._eventId = value;
                }
            }
        }

        [Column(Storage = "_eventType", Name = "event_type", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string EventType
        {
            get { return this._eventType; }
            set
            {
                if ((this._eventType != value))
                {
                    this._eventType = value;
                }
            }
        }

        /// <summary>
        /// The attribute declares this column as text while the member is a long, so any conversion
        /// between the two happens when the row is read or written.
        /// </summary>
        [Column(Storage = "_eventTime", Name = "event_time", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public long EventTime
        {
            get { return this._eventTime; }
            set
            {
                if ((this._eventTime != value))
                {
                    this._eventTime = value;
                }
            }
        }

        [Column(Storage = "_eventUser", Name = "event_user", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string EventUser
        {
            get { return this._eventUser; }
            set
            {
                if ((this._eventUser != value))
                {
                    this._eventUser = value;
                }
            }
        }

        [Column(Storage = "_eventAction", Name = "event_action", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string EventAction
        {
            get { return this._eventAction; }
            set
            {
                if ((this._eventAction != value))
                {
                    this._eventAction = value;
                }
            }
        }

        [Column(Storage = "_eventMessage", Name = "event_message", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string EventMessage
        {
            get { return this._eventMessage; }
            set
            {
                if ((this._eventMessage != value))
                {
                    this._eventMessage = value;
                }
            }
        }

        [Column(Storage = "_eventSeverity", Name = "event_severity", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string EventSeverity
        {
            get { return this._eventSeverity; }
            set
            {
                if ((this._eventSeverity != value))
                {
                    this._eventSeverity = value;
                }
            }
        }

        [Column(Storage = "_eventStatus", Name = "event_status", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string EventStatus
        {
            get { return this._eventStatus; }
            set
            {
                if ((this._eventStatus != value))
                {
                    this._eventStatus = value;
                }
            }
        }

        /// <summary>
        /// Holds the event_details text as given. The class puts no limit on its length or format.
        /// </summary>
        [Column(Storage = "_eventDetails", Name = "event_details", DbType = "text", AutoSync = System.Data.Linq.Mapping.AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string EventDetails
        {
            get { return this._eventDetails; }
            set
            {
                if ((this._eventDetails != value))
                {
                    this._eventDetails = value;
                }
            }
        }
    }
}
