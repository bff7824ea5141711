/*
 * Represents one restore-data row, identified by a text primary key. It holds byte and file
 * counts, client and host names, and group, job, level, schedule and target details, mapped to a
 * table through LINQ to SQL attributes. An instance can be created empty or from a DbDataReader
 * row, in which case each non-NULL column is converted to the property type before assignment.
 * Every setter compares, raises PropertyChanging with shared empty arguments, stores the value,
 * then raises PropertyChanged with its own property name, so change tracking and bound listeners
 * see each edit.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Net.Http.Headers;
using System.Reflection;


namespace PelveVel
{
    /// <summary>
    /// Implementing INotifyPropertyChanging lets a LINQ to SQL DataContext capture an object's
    /// original values only when it is about to change, instead of copying every tracked object up
    /// front.
    /// </summary>
    [Table(Name="main.cvRestoreData")]
    public class CvRestoreData : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// The two byte totals and the file count are long, so they can hold values above
        /// int.MaxValue (2,147,483,647); the other numeric fields are int.
        /// </summary>
        private long _byteCount;
        private long _byteprotected;
        private string _canonicalLevel;
        private string _clientFqnAme;
        private string _clientDisplayName;
        private string _hostName;
        /// <summary>
        /// Dates, durations and retention are kept as the raw ints of their integer columns;
        /// nothing in this class turns them into DateTime or TimeSpan.
        /// </summary>
        private int _completeDate;
        private int _description;
        private int _expirationDate;
        private long _fileCount;
        private int _groupDate;
        private int _groupDuration;
        private int _groupID;
        private string _groupName;
        private string _groupSession;
        private string _note;
        private int _jobDuration;
        private string _jobFailedReason;
        private int _jobID;
        private int _jobSession;
        private string _jobStatus;
        /// <summary>
        /// Backing field of the primary-key column.
        /// </summary>
        private string _key;
        private int _levelCode;
        private string _levelName;
        private int _queuedDate;
        private int _retention;
        private int _startDate;
        private string _targetName;
        private string _targetNameV2;
        /// <summary>
        /// The schedule fields are all text columns without CanBeNull=false, so they may stay null.
        /// </summary>
        private string _scheduleId;
        private string _scheduleName;
        private string _schedulePolicy;
        private string _schedulePattern;
        private string _scheduleBackupType;
        private string _scheduleTask;
        private string _scheduleBackupDay;
        private string _proprietaryType;

        /// <summary>
        /// Walks every public property and fills it from the same-named column of the reader's
        /// current row. NULL columns are skipped, which leaves strings null and numbers 0. Each
        /// property's column must be present or GetOrdinal throws.
        /// </summary>
        public CvRestoreData(DbDataReader r) {
          foreach (var item in this.GetType().GetProperties()) {
            if (!r.IsDBNull(r.GetOrdinal(item.Name))) {
              var x = r.GetValue(r.GetOrdinal(item.Name));
              var t = item.PropertyType;
              // Converts the provider's value to the property type. For example, an integer column
              // read as Int64 42 becomes Int32 42 for JobID. A value above int.MaxValue throws
              // OverflowException, and a value with no defined conversion throws
              // InvalidCastException.
              x = Convert.ChangeType(x,t);
              // Assignment runs through the setter, but no handler can be subscribed yet, so the
              // base SendProperty methods find both events null and notify no one.
              item.SetValue(this,x,null);
            }
          }
        }

        /// <summary>
        /// Creates an empty row with null strings and zero numbers; properties set afterwards
        /// notify any subscribed listeners.
        /// </summary>
        public CvRestoreData() { }
        
        /// <summary>
        /// LINQ to SQL loads this column through the Storage field and bypasses the setter, so only
        /// assignments made by code raise the change events; the same holds for every property
        /// below.
        /// </summary>
        [Column(Storage = "_byteCount", Name = "bytecount", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public long ByteCount {
            get {
                return _byteCount;
            }
            set {
                // Equal values return without events. For example, setting ByteCount from 10 to 10
                // raises nothing, while 10 to 12 raises each event once.
                if ((_byteCount != value))
                {
                    // PropertyChanging must fire before the store, so a tracking listener can
                    // still read the old value.
                    this.SendPropertyChanging();
                    _byteCount = value;
                    // PropertyChanged fires after the store with a literal name, so renaming the
                    // property means changing this string too.
                    this.SendPropertyChanged("ByteCount");
                }
            }
        }
        
        [Column(Storage = "_byteprotected", Name = "byteprotected", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public long ByteProtected {
            get {
                return this._byteprotected;
            }
            set {
                if ((this._byteprotected != value))
                {
                    this.SendPropertyChanging();
                    this._byteprotected = value;
                    this.SendPropertyChanged("ByteProtected");
                }
            }
        }
        
        /// <summary>
        /// Non-nullable text column; string != compares by value, so assigning an equal string held
        /// in a different instance raises no events.
        /// </summary>
        [Column(Storage = "_canonicalLevel", Name = "canonicallevel", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public string CanonicalLevel {
            get {
                return this._canonicalLevel;
            }
            set {
                if ((this._canonicalLevel != value))
                {
                    this.SendPropertyChanging();
                    this._canonicalLevel = value;
                    this.SendPropertyChanged("CanonicalLevel");
                }
            }
        }
        
        [Column(Storage = "_clientFqnAme", Name = "clientfqname", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public string ClientFQName {
            get {
                return this._clientFqnAme;
            }
            set {
                if ((this._clientFqnAme != value))
                {
                    this.SendPropertyChanging();
                    this._clientFqnAme = value;
                    this.SendPropertyChanged("ClientFQName");
                }
            }
        }
        
        [Column(Storage = "_clientDisplayName", Name = "clientdisplayname", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public string ClientDisplayName {
            get {
                return this._clientDisplayName;
            }
            set {
                if ((this._clientDisplayName != value))
                {
                    this.SendPropertyChanging();
                    this._clientDisplayName = value;
                    this.SendPropertyChanged("ClientDisplayName");
                }
            }
        }
        
        /// <summary>
        /// The column name hostName keeps mixed case, the same name CvClients maps; the reader
        /// constructor still looks it up by the property name HostName.
        /// </summary>
        [Column(Storage = "_hostName", Name = "hostName", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public string HostName {
            get {
                return this._hostName;
            }
            set {
                if ((this._hostName != value))
                {
                    this.SendPropertyChanging();
                    this._hostName = value;
                    this.SendPropertyChanged("HostName");
                }
            }
        }
        
        [Column(Storage = "_completeDate", Name = "completedate", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int CompleteDate {
            get {
                return this._completeDate;
            }
            set {
                if ((this._completeDate != value))
                {
                    this.SendPropertyChanging();
                    this._completeDate = value;
                    this.SendPropertyChanged("CompleteDate");
                }
            }
        }
        
        [Column(Storage = "_description", Name = "description", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int Description {
            get {
                return this._description;
            }
            set {
                if ((this._description != value))
                {
                    this.SendPropertyChanging();
                    this._description = value;
                    this.SendPropertyChanged("Description");
                }
            }
        }
        
        [Column(Storage = "_expirationDate", Name = "expirationdate", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int ExpirationDate {
            get {
                return this._expirationDate;
            }
            set {
                if ((this._expirationDate != value))
                {
                    this.SendPropertyChanging();
                    this._expirationDate = value;
                    this.SendPropertyChanged("ExpirationDate");
                }
            }
        }
        
        /// <summary>
        /// A long property on an integer column: Convert.ChangeType in the reader constructor
        /// widens an Int32 value and passes an Int64 through unchanged.
        /// </summary>
        [Column(Storage = "_fileCount", Name = "filecount", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public long FileCount {
            get {
                return this._fileCount;
            }
            set {
                if ((this._fileCount != value))
                {
                    this.SendPropertyChanging();
                    this._fileCount = value;
                    this.SendPropertyChanged("FileCount");
                }
            }
        }
        
        [Column(Storage = "_groupDate", Name = "groupdate", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int GroupDate {
            get {
                return this._groupDate;
            }
            set {
                if ((this._groupDate != value))
                {
                    this.SendPropertyChanging();
                    this._groupDate = value;
                    this.SendPropertyChanged("GroupDate");
                }
            }
        }
        
        [Column(Storage = "_groupDuration", Name = "groupduration", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int GroupDuration {
            get {
                return this._groupDuration;
            }
            set {
                if ((this._groupDuration != value))
                {
                    this.SendPropertyChanging();
                    this._groupDuration = value;
                    this.SendPropertyChanged("GroupDuration");
                }
            }
        }
        
        /// <summary>
        /// GroupID, like JobID and LevelCode, is non-nullable, so a NULL from the reader leaves the
        /// default 0, which cannot be told apart from a stored 0.
        /// </summary>
        [Column(Storage = "_groupID", Name = "groupid", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int GroupID {
            get {
                return this._groupID;
            }
            set {
                if ((this._groupID != value))
                {
                    this.SendPropertyChanging();
                    this._groupID = value;
                    this.SendPropertyChanged("GroupID");
                }
            }
        }
        
        /// <summary>
        /// GroupName and GroupSession omit CanBeNull, so LINQ to SQL treats these string columns as
        /// nullable, and a NULL in a row leaves the field null.
        /// </summary>
        [Column(Storage = "_groupName", Name = "groupname", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string GroupName {
            get {
                return this._groupName;
            }
            set {
                if ((this._groupName != value))
                {
                    this.SendPropertyChanging();
                    this._groupName = value;
                    this.SendPropertyChanged("GroupName");
                }
            }
        }
        
        [Column(Storage = "_groupSession", Name = "groupsession", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string GroupSession {
            get {
                return this._groupSession;
            }
            set {
                if ((this._groupSession != value))
                {
                    this.SendPropertyChanging();
                    this._groupSession = value;
                    this.SendPropertyChanged("GroupSession");
                }
            }
        }
        
        [Column(Storage = "_note", Name = "note", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string Note {
            get {
                return this._note;
            }
            set {
                if ((this._note != value))
                {
                    this.SendPropertyChanging();
                    this._note = value;
                    this.SendPropertyChanged("Note");
                }
            }
        }
        
        [Column(Storage = "_jobDuration", Name = "jobduration", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int JobDuration {
            get {
                return this._jobDuration;
            }
            set {
                if ((this._jobDuration != value))
                {
                    this.SendPropertyChanging();
                    this._jobDuration = value;
                    this.SendPropertyChanged("JobDuration");
                }
            }
        }
        
        /// <summary>
        /// Nullable text, so code that reads this property must allow null.
        /// </summary>
        [Column(Storage = "_jobFailedReason", Name = "jobfailedreason", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string JobFailedReason {
            get {
                return this._jobFailedReason;
            }
            set {
                if ((this._jobFailedReason != value))
                {
                    this.SendPropertyChanging();
                    this._jobFailedReason = value;
                    this.SendPropertyChanged("JobFailedReason");
                }
            }
        }
        
        /// <summary>
        /// The mapping does not treat JobID as unique, because the table's primary key is Key.
        /// </summary>
        [Column(Storage = "_jobID", Name = "jobid", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int JobID {
            get {
                return this._jobID;
            }
            set {
                if ((this._jobID != value))
                {
                    this.SendPropertyChanging();
                    this._jobID = value;
                    this.SendPropertyChanged("JobID");
                }
            }
        }
        
        [Column(Storage = "_jobSession", Name = "jobsession", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int JobSession {
            get {
                return this._jobSession;
            }
            set {
                if ((this._jobSession != value))
                {
                    this.SendPropertyChanging();
                    this._jobSession = value;
                    this.SendPropertyChanged("JobSession");
                }
            }
        }
        
        [Column(Storage = "_jobStatus", Name = "jobstatus", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string JobStatus {
            get {
                return this._jobStatus;
            }
            set {
                if ((this._jobStatus != value))
                {
                    this.SendPropertyChanging();
                    this._jobStatus = value;
                    this.SendPropertyChanged("JobStatus");
                }
            }
        }
        
        /// <summary>
        /// IsPrimaryKey makes this the identity LINQ to SQL uses to match rows with tracked objects
        /// and to build UPDATE and DELETE conditions. It must be set before an insert, and LINQ to
        /// SQL rejects a change to it on an object it already tracks.
        /// </summary>
        [Column(Storage = "_key", Name = "key", DbType = "text", IsPrimaryKey = true, AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public string Key {
            get {
                return this._key;
            }
            set {
                if ((this._key != value))
                {
                    this.SendPropertyChanging();
                    this._key = value;
                    this.SendPropertyChanged("Key");
                }
            }
        }
        
        [Column(Storage = "_levelCode", Name = "levelcode", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int LevelCode {
            get {
                return this._levelCode;
            }
            set {
                if ((this._levelCode != value))
                {
                    this.SendPropertyChanging();
                    this._levelCode = value;
                    this.SendPropertyChanged("LevelCode");
                }
            }
        }
        
        [Column(Storage = "_levelName", Name = "levelname", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public string LevelName {
            get {
                return this._levelName;
            }
            set {
                if ((this._levelName != value))
                {
                    this.SendPropertyChanging();
                    this._levelName = value;
                    this.SendPropertyChanged("LevelName");
                }
            }
        }
        
        /// <summary>
        /// QueuedDate, StartDate and CompleteDate are independent int columns; this class does not
        /// check their order.
        /// </summary>
        [Column(Storage = "_queuedDate", Name = "queueddate", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int QueuedDate {
            get {
                return this._queuedDate;
            }
            set {
                if ((this._queuedDate != value))
                {
                    this.SendPropertyChanging();
                    this._queuedDate = value;
                    this.SendPropertyChanged("QueuedDate");
                }
            }
        }
        
        [Column(Storage = "_retention", Name = "retention", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int Retention {
            get {
                return this._retention;
            }
            set {
                if ((this._retention != value))
                {
                    this.SendPropertyChanging();
                    this._retention = value;
                    this.SendPropertyChanged("Retention");
                }
            }
        }
        
        [Column(Storage = "_startDate", Name = "startdate", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
        [DebuggerNonUserCode()]
        public int StartDate {
            get {
                return this._startDate;
            }
            set {
                if ((this._startDate != value))
                {
                    this.SendPropertyChanging();
                    this._startDate = value;
                    this.SendPropertyChanged("StartDate");
                }
            }
        }
        
        /// <summary>
        /// TargetName is nullable, whereas TargetNameV2 below is declared CanBeNull=false.
        /// </summary>
        [Column(Storage = "_targetName", Name = "targetname", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string TargetName {
            get {
                return this._targetName;
            }
            set {
                if ((this._targetName != value))
                {
                    this.SendPropertyChanging();
                    this._targetName = value;
                    this.SendPropertyChanged("TargetName");
                }
            }
        }

        /// <summary>
        /// This setter raises change notifications, like the other properties of this class.
        /// An edit made here is reported to listeners.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_targetNameV2", Name="targetnameV2", AutoSync=AutoSync.Never, DbType="text", CanBeNull=false)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string TargetNameV2
        {
            // The column name targetnameV2 keeps an uppercase V; the reader constructor finds the
            // column through the property name TargetNameV2.
            get
            {
                return this._targetNameV2;
            }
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
        /// The schedule columns use camelCase names such as scheduleId; the reader constructor is
        /// unaffected because it uses the property names.
        /// </summary>
        [Column(Storage = "_scheduleId", Name = "scheduleId", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string ScheduleId {
            get {
                return this._scheduleId;
            }
            set {
                if ((this._scheduleId != value))
                {
                    this.SendPropertyChanging();
                    this._scheduleId = value;
                    this.SendPropertyChanged("ScheduleId");
                }
            }
        }
        
        [Column(Storage = "_scheduleName", Name = "scheduleName", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string ScheduleName {
            get {
                return this._scheduleName;
            }
            set {
                if ((this._scheduleName != value))
                {
                    this.SendPropertyChanging();
                    this._scheduleName = value;
                    this.SendPropertyChanged("ScheduleName");
                }
            }
        }
        
        [Column(Storage = "_schedulePolicy", Name = "schedulePolicy", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string SchedulePolicy {
            get {
                return this._schedulePolicy;
            }
            set {
                if ((this._schedulePolicy != value))
                {
                    this.SendPropertyChanging();
                    this._schedulePolicy = value;
                    this.SendPropertyChanged("SchedulePolicy");
                }
            }
        }
        
        [Column(Storage = "_schedulePattern", Name = "schedulePattern", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string SchedulePattern {
            get {
                return this._schedulePattern;
            }
            set {
                if ((this._schedulePattern != value))
                {
                    this.SendPropertyChanging();
                    this._schedulePattern = value;
                    this.SendPropertyChanged("SchedulePattern");
                }
            }
        }
        
        [Column(Storage = "_scheduleBackupType", Name = "scheduleBackupType", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string ScheduleBackupType {
            get {
                return this._scheduleBackupType;
            }
            set {
                if ((this._scheduleBackupType != value))
                {
                    this.SendPropertyChanging();
                    this._scheduleBackupType = value;
                    this.SendPropertyChanged("ScheduleBackupType");
                }
            }
        }
        
        [Column(Storage = "_scheduleTask", Name = "scheduleTask", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string ScheduleTask {
            get {
                return this._scheduleTask;
            }
            set {
                if ((this._scheduleTask != value))
                {
                    this.SendPropertyChanging();
                    this._scheduleTask = value;
                    this.SendPropertyChanged("ScheduleTask");
                }
            }
        }
        
        [Column(Storage = "_scheduleBackupDay", Name = "scheduleBackupDay", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string ScheduleBackupDay {
            get {
                return this._scheduleBackupDay;
            }
            set {
                if ((this._scheduleBackupDay != value))
                {
                    this.SendPropertyChanging();
                    this._scheduleBackupDay = value;
                    this.SendPropertyChanged("ScheduleBackupDay");
                }
            }
        }
        
        /// <summary>
        /// Like every public property, this one must have a column in any reader passed to the
        /// constructor, so queries feeding it must select proprietaryType too.
        /// </summary>
        [Column(Storage = "_proprietaryType", Name = "proprietaryType", DbType = "text", AutoSync = AutoSync.Never)]
        [DebuggerNonUserCode()]
        public string ProprietaryType {
            get {
                return this._proprietaryType;
            }
            set {
                if ((this._proprietaryType != value))
                {
                    this.SendPropertyChanging();
                    this._proprietaryType = value;
                    this.SendPropertyChanged("ProprietaryType");
                }
            }
        }
        
        /// <summary>
        /// Raised before a property value changes and carries no property name; LINQ to SQL change
        /// tracking subscribes here when it attaches the object.
        /// </summary>
        public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
        
        /// <summary>
        /// Raised after a change with the changed property's name, for data binding or other
        /// observers.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Virtual, so a derived class can extend notification; an override also runs during the
        /// reader constructor, because that constructor assigns through the setters.
        /// </summary>
        protected virtual void SendPropertyChanging() {
            // The delegate is copied to a local so that a handler removed on another thread
            // between the null test and the call cannot cause a NullReferenceException.
            System.ComponentModel.PropertyChangingEventHandler h = this.PropertyChanging;
            if ((h != null))
            {
                // Reuses one static arguments object instead of allocating per change, so
                // listeners get no specific property name from this event.
                h(this, emptyChangingEventArgs);
            }
        }
        
        protected virtual void SendPropertyChanged(String propertyName) {
            System.ComponentModel.PropertyChangedEventHandler h = this.PropertyChanged;
            if ((h != null))
            {
                // New arguments are allocated on each call because the name differs from property
                // to property.
                h(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// One instance serves every object, since PropertyChangingEventArgs exposes PropertyName
        /// for reading only.
        /// </summary>
        private static System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new System.ComponentModel.PropertyChangingEventArgs(String.Empty);
    }
}
