/*
 * Maps five tables of the PellaRa SQLite database onto C# classes, one class per table, using the
 * LINQ mapping attributes that DbLinq reads: jobs, log entries, sessions, the version row and the
 * job map. Each Table attribute names its lower-case table under the "main" schema, and each
 * Column attribute ties a property to its column name, SQL type and backing field. Every class can
 * be filled in two ways: DbLinq writes the backing fields named in Storage, or the DbDataReader
 * constructor walks the class's public properties by reflection and copies matching non-NULL
 * reader columns through the setters. AsJob, AsLog and AsSession raise change notifications from
 * their setters; AsVersion and AsJobMap only assign.
 */
using Selrifen.ManagedAPI;
using DbLinq;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Reflection;


namespace PellaRa
{
    /// <summary>
    /// Repesents a database for PellaRa SQLIte database
    /// </summary>
    /// <remarks>
    /// The tables map the names in the PellaRa Sqlite DB so we have to use the DBlinq attributes to menaully map what the class names are called vs the table names and the column names
    /// Selrifen DB and C# DB getters/setters don't necessarily match in naming
    /// DBLinq always does a query wit hthe table name in caps, so this will be everywhere:    SELECT t.ID FROM "main"."ASJOB" AS t
    /// However we set up seperate connections and attach the databases using SQLIte .ATTACH which requires table names to be lower case, so queries shoudl be using lower case
    /// <para>
    /// There are lots of text fields meaning titles/names are the same name evrythere, however Identifiers are the table name, underscore, column name in some cases, eg JobId i nthe AsSession class and Id in the AsJob class.
    /// This includes the case where we might expect it to be the classname, followed by the title (to ensure uniqueness) or the table name with the word Id - but we are authoritative and what is in the DB is what is in the DB.
    /// </para>
    /// CamelCase of C# properties don't have to match database names as the attributes for the classes and column spoecity the database names ot use.
    ///</remarks>
    [Table(Name = "main.asjob")]
    public class AsJob
        : INotifyPropertyChanging, INotifyPropertyChanged
    {
        #region Private Fields
        /// <summary>
        /// Backing fields for the mapped columns; the Storage value of each Column attribute must
        /// spell one of these names exactly, case included, because it is looked up by name.
        /// </summary>
        private string _comment;
        private DateTime _endTime;
        private int _Id;
        private string _jhOstName;
        private int _no;
        private string _owner;
        private DateTime _startTime;
        private int _status;
        private int _type;
        /// <summary>
        /// Extra per-job collection of BackupJob objects keyed by string, empty on each new AsJob.
        /// It is a public field rather than a property, so the reflection loop in the reader
        /// constructor skips it, and with no Column attribute it is not part of the table mapping.
        /// Readonly fixes only the reference; entries can still be added and removed.
        /// </summary>
        public readonly Dictionary<string, BackupJob> SelrifenJobs = new Dictionary<string, BackupJob>();



        #endregion

        #region Public property initializers
        /// <summary>
        /// Construct column data from an existing reader
        /// </summary>
        /// <param name="r"></param>
        public AsJob(DbDataReader r)
        {
            // automatically set the values of each property based on the name of th eproperty
            // NOTE: The names of all elements in a table must be distinct otherwise only the first one will get picked up
            foreach (var pi in GetType().GetProperties())
            {
                // Looks the column up by the C# property name, not by the Column attribute's Name,
                // so the reader must expose a column for every public property. A NULL column is
                // skipped and the field keeps its default, e.g. a NULL comment leaves Comment null
                // and a NULL endtime leaves EndTime at DateTime.MinValue. The value goes to
                // SetValue exactly as the reader returned it, with no conversion, so its runtime
                // type must fit the property type.
                if (DBNull.Value != r.GetValue(r.GetOrdinal(pi.Name)))
                    pi.SetValue(this, r.GetValue(r.GetOrdinal(pi.Name)), null);
            }
        }

        /// <summary>
        /// Leaves every field at its default: null strings, zero integers and DateTime.MinValue, so
        /// Id reads 0 until a value is assigned or loaded.
        /// </summary>
        public AsJob()
        {
        }

        #endregion

        #region Column mapping

        /// <summary>
        /// Storage names the field that DbLinq reads and writes directly, Name is the lower-case
        /// column in the table, and AutoSync.Never means the value is not read back from the
        /// database after an insert or update.
        /// </summary>
        [Column(Storage = "_comment", Name = "comment", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string Comment
        {
            get
            {
                return this._comment;
            }
            set
            {
                // Setting the value it already holds does nothing and raises no events; e.g.
                // assigning the same comment text twice notifies only once.
                if ((this._comment != value))
                {
                    // Changing is raised before the field is written and Changed after it, so a
                    // listener on PropertyChanging still sees the old value.
                    this.SendPropertyChanging();
                    this._comment = value;
                    this.SendPropertyChanged("Comment");
                }
            }
        }

        /// <summary>
        /// CanBeNull = false matches the non-nullable DateTime; when the reader constructor meets a
        /// NULL here it leaves the field at DateTime.MinValue instead of failing.
        /// </summary>
        [Column(Storage = "_endTime", Name = "endtime", DbType = "datetime", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public System.DateTime EndTime
        {
            get
            {
                return this._endTime;
            }
            set
            {
                if ((this._endTime != value))
                {
                    this.SendPropertyChanging();
                    this._endTime = value;
                    this.SendPropertyChanged("EndTime");
                }
            }
        }

        /// <summary>
        /// Primary key whose value the database generates on insert; because AutoSync is Never it
        /// is not copied back into the object automatically, so a new AsJob keeps Id 0 unless it is
        /// set or reloaded.
        /// </summary>
        [Column(Storage = "_Id", Name = "Id", DbType = "integer", IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                if ((this._Id != value))
                {
                    this.SendPropertyChanging();
                    this._Id = value;
                    this.SendPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// The property name JHostName differs in case from both the field and the column name
        /// jhostname, so a reader-based load finds this column only if the reader's name lookup
        /// ignores case.
        /// </summary>
        [Column(Storage = "_jhOstName", Name = "jhostname", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string JHostName
        {
            get
            {
                return this._jhOstName;
            }
            set
            {
                if ((this._jhOstName != value))
                {
                    this.SendPropertyChanging();
                    this._jhOstName = value;
                    this.SendPropertyChanged("JHostName");
                }
            }
        }

        /// <summary>
        /// Integer column "no"; the property is named No, so it matches the reader column only by
        /// ignoring case.
        /// </summary>
        [Column(Storage = "_no", Name = "no", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int No
        {
            get
            {
                return this._no;
            }
            set
            {
                if ((this._no != value))
                {
                    this.SendPropertyChanging();
                    this._no = value;
                    this.SendPropertyChanged("No");
                }
            }
        }

        /// <summary>
        /// Text column; a NULL owner in the database leaves Owner null after a reader-based load.
        /// </summary>
        [Column(Storage = "_owner", Name = "owner", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string Owner
        {
            get
            {
                return this._owner;
            }
            set
            {
                if ((this._owner != value))
                {
                    this.SendPropertyChanging();
                    this._owner = value;
                    this.SendPropertyChanged("Owner");
                }
            }
        }

        /// <summary>
        /// Same NULL rule as EndTime: a NULL starttime keeps DateTime.MinValue.
        /// </summary>
        [Column(Storage = "_startTime", Name = "starttime", DbType = "datetime", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public System.DateTime StartTime
        {
            get
            {
                return this._startTime;
            }
            set
            {
                if ((this._startTime != value))
                {
                    this.SendPropertyChanging();
                    this._startTime = value;
                    this.SendPropertyChanged("StartTime");
                }
            }
        }

        /// <summary>
        /// Holds the raw integer status code; no enum or range check is applied here, so any int
        /// the database holds is accepted.
        /// </summary>
        [Column(Storage = "_status", Name = "status", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int Status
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
        /// Raw integer type code stored as read, with no mapping to named values in this class.
        /// </summary>
        [Column(Storage = "_type", Name = "type", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int Type
        {
            get
            {
                return this._type;
            }
            set
            {
                if ((this._type != value))
                {
                    this.SendPropertyChanging();
                    this._type = value;
                    this.SendPropertyChanged("Type");
                }
            }
        }
        #endregion

        #region INotify
        #pragma warning disable 0067
        /// <summary>
        /// Listeners for change notifications; both are raised only by the setters below and only
        /// when a value actually changes.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;
        #pragma warning restore 0067

        /// <summary>
        /// Raised with an empty property name, which gives no hint which property is about to
        /// change; listeners that need that must wait for PropertyChanged.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            // The delegate is copied to a local first so the null check and the call use the same
            // handler list even if a listener unsubscribes in between.
            PropertyChangingEventHandler handler = PropertyChanging;
            if ((handler != null))
                handler(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Unlike the changing event, this one builds new arguments on each call carrying the name
        /// passed in by the setter.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if ((handler != null))
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// One shared instance serves every changing notification of every AsJob, which works
        /// because the arguments carry no per-call data.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs =
                new PropertyChangingEventArgs(String.Empty);
        #endregion
    }


    /// <summary>
    /// Row of the aslog table; same mapping pattern, reader constructor and notification scheme as
    /// AsJob.
    /// </summary>
    [Table(Name = "main.aslog")]
    public class AsLog
        : INotifyPropertyChanging, INotifyPropertyChanged
    {
        #region Private Fields
        private string _agentHost;
        private int _Id;
        /// <summary>
        /// Holds the jobId column; the name matches AsJob's key, but no association attribute is
        /// declared, so linking a log entry to its job is left to queries.
        /// </summary>
        private int _jobId;
        private DateTime _logTime;
        private string _msgText;
        private int _msgTextId;
        private int _msgTypeId;
        private int _seSSId;
        private int _severity;
        #endregion

        #region Public property initializers
        /// <summary>
        /// Construct column data from an existing reader
        /// </summary>
        /// <param name="r"></param>
        public AsLog(DbDataReader r)
        {
            // automatically set the values of each property based on the name of th eproperty
            // NOTE: The names of all elements in a table must be distinct otherwise only the first one will get picked up
            // but DBNull means the column data was NULL so we can't just query it like a string unless it is a valid string
            // so we are going to have to test if it is NULL first
            foreach (var pi in GetType().GetProperties())
            {
                // Same property-name lookup as AsJob; a NULL agenthost or msgtext stays null, and
                // a NULL in any int column keeps 0, which cannot be told apart from a stored 0.
                if (DBNull.Value != r.GetValue(r.GetOrdinal(pi.Name)))
                    pi.SetValue(this, r.GetValue(r.GetOrdinal(pi.Name)), null);
            }
        }

        /// <summary>
        /// Leaves all fields at their defaults; strings are null and integers 0 until assigned.
        /// </summary>
        public AsLog()
        {
        }

        #endregion
        
        #region Column mapping

        /// <summary>
        /// Text column for the agent host; nullable in the database since CanBeNull is not set to
        /// false.
        /// </summary>
        [Column(Storage = "_agentHost", Name = "agenthost", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string AgentHost
        {
            get
            {
                return this._agentHost;
            }
            set
            {
                if ((this._agentHost != value))
                {
                    this.SendPropertyChanging();
                    this._agentHost = value;
                    this.SendPropertyChanged("AgentHost");
                }
            }
        }

        /// <summary>
        /// Generated primary key of the log table; behaves like AsJob.Id, staying 0 on a new object
        /// until set or reloaded.
        /// </summary>
        [Column(Storage = "_Id", Name = "Id", DbType = "integer", IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                if ((this._Id != value))
                {
                    this.SendPropertyChanging();
                    this._Id = value;
                    this.SendPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// Column name "jobId" keeps its mixed case in the attribute while the table name is all
        /// lower case.
        /// </summary>
        [Column(Storage = "_jobId", Name = "jobId", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int JobId
        {
            get
            {
                return this._jobId;
            }
            set
            {
                if ((this._jobId != value))
                {
                    this.SendPropertyChanging();
                    this._jobId = value;
                    this.SendPropertyChanged("JobId");
                }
            }
        }

        /// <summary>
        /// Non-nullable log timestamp; a NULL read through the reader constructor leaves
        /// DateTime.MinValue.
        /// </summary>
        [Column(Storage = "_logTime", Name = "logtime", DbType = "datetime", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public System.DateTime LogTime
        {
            get
            {
                return this._logTime;
            }
            set
            {
                if ((this._logTime != value))
                {
                    this.SendPropertyChanging();
                    this._logTime = value;
                    this.SendPropertyChanged("LogTime");
                }
            }
        }

        /// <summary>
        /// Free message text; a NULL column leaves null, so callers must check before using it.
        /// </summary>
        [Column(Storage = "_msgText", Name = "msgtext", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string MsgText
        {
            get
            {
                return this._msgText;
            }
            set
            {
                if ((this._msgText != value))
                {
                    this.SendPropertyChanging();
                    this._msgText = value;
                    this.SendPropertyChanged("MsgText");
                }
            }
        }

        /// <summary>
        /// The attribute names the column "msgtextId" while the property is MsgTextId; they differ
        /// only by case, which matters for the reader constructor's name lookup.
        /// </summary>
        [Column(Storage = "_msgTextId", Name = "msgtextId", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int MsgTextId
        {
            get
            {
                return this._msgTextId;
            }
            set
            {
                if ((this._msgTextId != value))
                {
                    this.SendPropertyChanging();
                    this._msgTextId = value;
                    this.SendPropertyChanged("MsgTextId");
                }
            }
        }

        /// <summary>
        /// Integer message-type code, stored as read without any mapping.
        /// </summary>
        [Column(Storage = "_msgTypeId", Name = "msgtypeId", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int MsgTypeId
        {
            get
            {
                return this._msgTypeId;
            }
            set
            {
                if ((this._msgTypeId != value))
                {
                    this.SendPropertyChanging();
                    this._msgTypeId = value;
                    this.SendPropertyChanged("MsgTypeId");
                }
            }
        }

        /// <summary>
        /// The Storage string "_seSSId" must match the odd-cased field name letter for letter; the
        /// column itself is "sessId".
        /// </summary>
        [Column(Storage = "_seSSId", Name = "sessId", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int SessId
        {
            get
            {
                return this._seSSId;
            }
            set
            {
                if ((this._seSSId != value))
                {
                    this.SendPropertyChanging();
                    this._seSSId = value;
                    this.SendPropertyChanged("SessId");
                }
            }
        }

        /// <summary>
        /// Raw integer severity, copied as read with no range check.
        /// </summary>
        [Column(Storage = "_severity", Name = "severity", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int Severity
        {
            get
            {
                return this._severity;
            }
            set
            {
                if ((this._severity != value))
                {
                    this.SendPropertyChanging();
                    this._severity = value;
                    this.SendPropertyChanged("Severity");
                }
            }
        }
        #endregion

        #region INotify
#pragma warning disable 0067
        /// <summary>
        /// Same notification pair as AsJob; nothing in this class subscribes to them.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;
#pragma warning restore 0067

        /// <summary>
        /// Shares the empty-name argument pattern of AsJob: listeners are told that something will
        /// change, not which property.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            PropertyChangingEventHandler handler = PropertyChanging;
            if ((handler != null))
                handler(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Each call allocates fresh arguments naming the property that just changed.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if ((handler != null))
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// A separate shared instance for AsLog, static and reused across all its objects.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs =
                new PropertyChangingEventArgs(String.Empty);
        #endregion
    }


    /// <summary>
    /// Row of the assession table, including tape, size and file totals; same mapping, reader
    /// constructor and notification pattern as AsJob.
    /// </summary>
    [Table(Name = "main.assession")]
    public class AsSession
        : INotifyPropertyChanging, INotifyPropertyChanged
    {
        #region Private Fields
        private DateTime _endTime;
        private int _Id;
        private int _jobId;
        private int _method;
        private int _num;
        private int _sizeOnTapeKb;
        private DateTime _startTime;
        private int _status;
        private int _tapeId;
        private int _totalFiles;
        private int _totalKb;
        private int _totalMissed;
        private int _type;
        /// <summary>
        /// The three name fields are the only nullable columns of this class; every int and
        /// DateTime column is declared non-nullable.
        /// </summary>
        private string _clientName;
        private string _targetName;
        private string _tapeName;

        #endregion

        #region Public property initializers

        /// <summary>
        /// Construct column data from an existing reader
        /// </summary>
        /// <param name="r"></param>
        public AsSession(DbDataReader r)
        {
            // automatically set the values of each property based on the name of th eproperty
            // NOTE: The names of all elements in a table must be distinct otherwise only the first one will get picked up
            // but DBNull means the column data was NULL so we can't just query it like a string unless it is a valid string
            // so we are going to have to test if it is NULL first
            foreach (var pi in GetType().GetProperties())
            {
                // Same reader loop; a NULL clientname, targetname or tapename stays null, while
                // NULLs in numeric or time columns leave 0 or DateTime.MinValue.
                if (DBNull.Value != r.GetValue(r.GetOrdinal(pi.Name)))
                    pi.SetValue(this, r.GetValue(r.GetOrdinal(pi.Name)), null);
            }
        }

        /// <summary>
        /// All fields start at their defaults, so a new session reads zero totals and MinValue
        /// times.
        /// </summary>
        public AsSession()
        {
        }

        #endregion
        
        #region Column mapping

        /// <summary>
        /// Non-nullable end time; a NULL read leaves DateTime.MinValue.
        /// </summary>
        [Column(Storage = "_endTime", Name = "endtime", DbType = "datetime", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public System.DateTime EndTime
        {
            get
            {
                return this._endTime;
            }
            set
            {
                if ((this._endTime != value))
                {
                    this.SendPropertyChanging();
                    this._endTime = value;
                    this.SendPropertyChanged("EndTime");
                }
            }
        }

        /// <summary>
        /// Generated primary key of the session table, with the same no-read-back behaviour as the
        /// other Id properties.
        /// </summary>
        [Column(Storage = "_Id", Name = "Id", DbType = "integer", IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                if ((this._Id != value))
                {
                    this.SendPropertyChanging();
                    this._Id = value;
                    this.SendPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// Session's jobId column; as in AsLog, no association attribute ties it to AsJob, so
        /// matching to a job is done by value.
        /// </summary>
        [Column(Storage = "_jobId", Name = "jobId", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int JobId
        {
            get
            {
                return this._jobId;
            }
            set
            {
                if ((this._jobId != value))
                {
                    this.SendPropertyChanging();
                    this._jobId = value;
                    this.SendPropertyChanged("JobId");
                }
            }
        }

        /// <summary>
        /// Integer method code, stored as read.
        /// </summary>
        [Column(Storage = "_method", Name = "method", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int Method
        {
            get
            {
                return this._method;
            }
            set
            {
                if ((this._method != value))
                {
                    this.SendPropertyChanging();
                    this._method = value;
                    this.SendPropertyChanged("Method");
                }
            }
        }

        /// <summary>
        /// Integer column "num", copied as read with no check.
        /// </summary>
        [Column(Storage = "_num", Name = "num", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int Num
        {
            get
            {
                return this._num;
            }
            set
            {
                if ((this._num != value))
                {
                    this.SendPropertyChanging();
                    this._num = value;
                    this.SendPropertyChanged("Num");
                }
            }
        }

        /// <summary>
        /// Size in KB held in an int, so the largest value is 2,147,483,647 KB, just under 2 TiB;
        /// the column name "sizeOnTapeKB" differs in case from the property.
        /// </summary>
        [Column(Storage = "_sizeOnTapeKb", Name = "sizeOnTapeKB", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int SizeOnTapeKb
        {
            get
            {
                return this._sizeOnTapeKb;
            }
            set
            {
                if ((this._sizeOnTapeKb != value))
                {
                    this.SendPropertyChanging();
                    this._sizeOnTapeKb = value;
                    this.SendPropertyChanged("SizeOnTapeKb");
                }
            }
        }

        /// <summary>
        /// Non-nullable start time; same MinValue fallback on NULL as EndTime.
        /// </summary>
        [Column(Storage = "_startTime", Name = "starttime", DbType = "datetime", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public System.DateTime StartTime
        {
            get
            {
                return this._startTime;
            }
            set
            {
                if ((this._startTime != value))
                {
                    this.SendPropertyChanging();
                    this._startTime = value;
                    this.SendPropertyChanged("StartTime");
                }
            }
        }

        /// <summary>
        /// Raw integer status code for the session.
        /// </summary>
        [Column(Storage = "_status", Name = "status", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int Status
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
        /// Integer tape identifier; TapeName below is a separate nullable text column, and nothing
        /// here keeps the two consistent.
        /// </summary>
        [Column(Storage = "_tapeId", Name = "tapeId", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int TapeId
        {
            get
            {
                return this._tapeId;
            }
            set
            {
                if ((this._tapeId != value))
                {
                    this.SendPropertyChanging();
                    this._tapeId = value;
                    this.SendPropertyChanged("TapeId");
                }
            }
        }

        /// <summary>
        /// Total file count as an int, copied as read.
        /// </summary>
        [Column(Storage = "_totalFiles", Name = "totalfiles", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int TotalFiles
        {
            get
            {
                return this._totalFiles;
            }
            set
            {
                if ((this._totalFiles != value))
                {
                    this.SendPropertyChanging();
                    this._totalFiles = value;
                    this.SendPropertyChanged("TotalFiles");
                }
            }
        }

        /// <summary>
        /// Total size in KB as an int, with the same 2,147,483,647 KB ceiling as SizeOnTapeKb.
        /// </summary>
        [Column(Storage = "_totalKb", Name = "totalkb", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int TotalKb
        {
            get
            {
                return this._totalKb;
            }
            set
            {
                if ((this._totalKb != value))
                {
                    this.SendPropertyChanging();
                    this._totalKb = value;
                    this.SendPropertyChanged("TotalKb");
                }
            }
        }

        /// <summary>
        /// Count of missed items as stored in the database.
        /// </summary>
        [Column(Storage = "_totalMissed", Name = "totalmissed", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int TotalMissed
        {
            get
            {
                return this._totalMissed;
            }
            set
            {
                if ((this._totalMissed != value))
                {
                    this.SendPropertyChanging();
                    this._totalMissed = value;
                    this.SendPropertyChanged("TotalMissed");
                }
            }
        }

        /// <summary>
        /// Raw integer type code for the session.
        /// </summary>
        [Column(Storage = "_type", Name = "type", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int Type
        {
            get
            {
                return this._type;
            }
            set
            {
                if ((this._type != value))
                {
                    this.SendPropertyChanging();
                    this._type = value;
                    this.SendPropertyChanged("Type");
                }
            }
        }

        /// <summary>
        /// CanBeNull = true marks the column as nullable, matching the string property that can
        /// hold null.
        /// </summary>
        [Column(Storage = "_clientName", Name = "clientname", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = true)]
        [DebuggerNonUserCode()]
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
        /// Nullable target name; a NULL column leaves null after a reader-based load.
        /// </summary>
        [Column(Storage = "_targetName", Name = "targetname", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = true)]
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

        /// <summary>
        /// Nullable tape name, kept separately from TapeId.
        /// </summary>
        [Column(Storage = "_tapeName", Name = "tapename", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = true)]
        [DebuggerNonUserCode()]
        public string TapeName
        {
            get
            {
                return this._tapeName;
            }
            set
            {
                if ((this._tapeName != value))
                {
                    this.SendPropertyChanging();
                    this._tapeName = value;
                    this.SendPropertyChanged("TapeName");
                }
            }
        }
        #endregion

        #region INotify
#pragma warning disable 0067
        /// <summary>
        /// Notification events for session properties, raised only from the setters and only on
        /// real changes.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;
#pragma warning restore 0067

        /// <summary>
        /// Raised before each change with the shared empty-name arguments.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            PropertyChangingEventHandler handler = PropertyChanging;
            if ((handler != null))
                handler(this, emptyChangingEventArgs);
        }

        /// <summary>
        /// Raised after each change with the name of the property that changed.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if ((handler != null))
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Static shared arguments for all AsSession instances.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs =
                new PropertyChangingEventArgs(String.Empty);
        #endregion
    }


	/// <summary>
	/// Row of the asversion table; unlike the classes above it raises no change notifications, so
	/// its setters only assign.
	/// </summary>
	[Table(Name="main.asversion")]
	public class AsVersion
	{
        #region Private Fields

        /// <summary>
        /// Build and minor numbers are nullable ints, so a NULL in the database is kept as null
        /// rather than collapsed to 0; the major number is a plain int.
        /// </summary>
        private System.Nullable<int> _buildNumber;
		
		private int _majorVersion;
		
		private System.Nullable<int> _minorVersion;

        #endregion

        #region Public property initializers    
        /// <summary>
        /// Construct column data from an existing reader
        /// </summary>
        /// <param name="r"></param>
        public AsVersion(DbDataReader r)
        {
            // automatically set the values of each property based on the name of th eproperty
            // NOTE: The names of all elements in a table must be distinct otherwise only the first one will get picked up
            // but DBNull means the column data was NULL so we can't just query it like a string unless it is a valid string
            // so we are going to have to test if it is NULL first
            foreach (var pi in GetType().GetProperties())
            {
                // With the Nullable properties, skipping a NULL column leaves null, e.g. a row
                // with majorversion 2 and NULL minorversion and buildnumber loads as 2, null,
                // null.
                if (DBNull.Value != r.GetValue(r.GetOrdinal(pi.Name)))
                    pi.SetValue(this, r.GetValue(r.GetOrdinal(pi.Name)), null);
            }

        }
        /// <summary>
        /// Leaves MajorVersion 0 and both nullable numbers null.
        /// </summary>
        public AsVersion()
		{
		}
        #endregion

        #region Column mapping

        /// <summary>
        /// No CanBeNull = false here, so the column may be NULL, matching the nullable property.
        /// </summary>
        [Column(Storage="_buildNumber", Name="buildnumber", DbType="integer", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public System.Nullable<int> BuildNumber
        {
            get
            {
                return this._buildNumber;
            }
            // The inequality check on Nullable<int> treats null and a value as different, so
            // assigning null over 5 stores null, and null over null does nothing.
            set
            {
                if ((this._buildNumber != value))
                {
                    this._buildNumber = value;
                }
            }
        }

        /// <summary>
        /// Non-nullable major number; a NULL read leaves 0.
        /// </summary>
        [Column(Storage="_majorVersion", Name="majorversion", DbType="integer", AutoSync=AutoSync.Never, CanBeNull=false)]
        [DebuggerNonUserCode()]
        public int MajorVersion
        {
            get
            {
                return this._majorVersion;
            }
            set
            {
                if ((this._majorVersion != value))
                {
                    this._majorVersion = value;
                }
            }
        }

        /// <summary>
        /// Nullable minor number, mapped like BuildNumber.
        /// </summary>
        [Column(Storage="_minorVersion", Name="minorversion", DbType="integer", AutoSync=AutoSync.Never)]
        [DebuggerNonUserCode()]
        public System.Nullable<int> MinorVersion
        {
            get
            {
                return this._minorVersion;
            }
            // Plain guarded assignment; no events are raised because this class has none.
            set
            {
                if ((this._minorVersion != value))
                {
					this._minorVersion = value;
                }
            }
        }
        #endregion
    }

	/// <summary>
	/// Row of the asjobmap table; no Column here is marked IsPrimaryKey, and the class raises no
	/// change notifications.
	/// </summary>
	[Table(Name="main.asjobmap")]
	public class AsJobMap
	{
        #region Private Fields
        /// <summary>
        /// Both columns are non-nullable ints, so a NULL read through the reader constructor leaves
        /// 0.
        /// </summary>
        private int _jobId;
        private int _mastersLaveFlag;
        #endregion

        #region Public property initializers     
        /// <summary>
        /// Construct column data from an existing reader
        /// </summary>
        /// <param name="r"></param>
        public AsJobMap(DbDataReader r)
        {
            // automatically set the values of each property based on the name of th eproperty
            // NOTE: The names of all elements in a table must be distinct otherwise only the first one will get picked up
            // but DBNull means the column data was NULL so we can't just query it like a string unless it is a valid string
            // so we are going to have to test if it is NULL first
            foreach (var pi in GetType().GetProperties())
            {
                // Same property-name lookup: the reader must expose columns matching JobId and
                // MastersLaveFlag, with the second only differing from "masterslaveflag" by case.
                if (DBNull.Value != r.GetValue(r.GetOrdinal(pi.Name)))
                    pi.SetValue(this, r.GetValue(r.GetOrdinal(pi.Name)), null);
            }
        }

        /// <summary>
        /// Leaves both fields at 0.
        /// </summary>
        public AsJobMap()
		{
		}
        #endregion
        
        #region Column mapping

        /// <summary>
        /// The job id this map row refers to, stored as read.
        /// </summary>
        [Column(Storage="_jobId", Name="jobId", DbType="integer", AutoSync=AutoSync.Never, CanBeNull=false)]
        [DebuggerNonUserCode()]
        public int JobId
        {
            get
            {
                return this._jobId;
            }
            set
            {
                if ((this._jobId != value))
                {
                    this._jobId = value;
                }
            }
        }

        /// <summary>
        /// Integer flag column "masterslaveflag"; its values are kept as read and not interpreted
        /// here.
        /// </summary>
        [Column(Storage="_mastersLaveFlag", Name="masterslaveflag", DbType="integer", AutoSync=AutoSync.Never, CanBeNull=false)]
        [DebuggerNonUserCode()]
        public int MastersLaveFlag
        {
            get
            {
                return this._mastersLaveFlag;
            }
            set
            {
                // Plain assignment with no notification, matching the rest of this class.
                if ((this._mastersLaveFlag != value))
                {
                    this._mastersLaveFlag = value;
                }
            }
        }
        #endregion

    }
}
