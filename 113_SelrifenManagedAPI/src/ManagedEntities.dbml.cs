/*
 * Maps three tables of the main schema to entity classes for DbLinq: backup events and job
 * extension rows, each tied to a BackupJob through its jobkey column, and server events, which
 * have no link. Each column is a private field behind a property, and the property's Column
 * attribute names that field as storage, so DbLinq reads and writes the field directly. Equality
 * rests on two columns rather than a key, and each hash code is built from the same pair so it
 * agrees with Equals. The BackupJob association setters keep both ends of the link and the jobkey
 * field in step.
 */
namespace Selrifen.ManagedAPI
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using DbLinq.Data.Linq;
    using DbLinq.Vendor;
    
    /// <summary>
    /// One row of backupevent; JobKey holds the Key of the owning BackupJob, and the BackupJob
    /// property gives access to that job.
    /// </summary>
    [Table(Name = "main.backupevent")]
    public class BackupEvent
    {
        private string _comment;
        private System.Nullable<long> _errorCount;
        private System.Nullable<long> _errorSet;
        /// <summary>
        /// Stored as a nullable long so a NULL integer column maps to null instead of failing to
        /// load.
        /// </summary>
        private System.Nullable<long> _eventDate;
        private string _jobKey;
        private string _messageText;
        private System.Nullable<long> _ordinal;
        private string _proprietaryErrorCode;
        /// <summary>
        /// Holds the related job; it is reached only through the BackupJob property, whose
        /// Association attribute joins JobKey here to Key on BackupJob.
        /// </summary>
        private DbLinq.Data.Linq.EntityRef<BackupJob> _backupJob;
        
        public override bool Equals(object obj)
        {
            var item = obj as BackupEvent;
            if (item == null)
                return false;
            // Only EventDate and MessageText decide equality, so two events with the same date and
            // text are equal even when JobKey, Ordinal or the error columns differ; two null dates
            // count as equal, while null against 5 does not.
            return EventDate == item.EventDate && MessageText == item.MessageText;
        }
        
        public override int GetHashCode()
        {
            // A null EventDate hashes to 0 and a null MessageText is treated as the empty string,
            // so the result is never a NullReferenceException; with EventDate 5 the value is 5 XOR
            // the text's hash.
            return EventDate.GetHashCode() ^ (MessageText ?? "").GetHashCode();
        }
        
        public BackupEvent()
        {
        }
        
        /// <summary>
        /// AutoSync.Never means DbLinq does not read this column back from the database after an
        /// insert or update; the field keeps whatever was set in code.
        /// </summary>
        [Column(Storage = "_comment", Name = "comment", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string Comment
        {
            get { return _comment; }
            // The field is written only when the value differs; there is no change notification,
            // so this has the same result as a plain assignment.
            set
            {
                if (_comment != value)
                    _comment = value;
            }
        }
        
        [Column(Storage = "_errorCount", Name = "errorcount", DbType = "integer", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public System.Nullable<long> ErrorCount
        {
            get { return _errorCount; }
            set
            {
                if (_errorCount != value)
                    _errorCount = value;
            }
        }
        
        [Column(Storage = "_errorSet", Name = "errorset", DbType = "integer", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public System.Nullable<long> ErrorSet
        {
            get { return _errorSet; }
            set
            {
                if (_errorSet != value)
                    _errorSet = value;
            }
        }
        
        [Column(Storage = "_eventDate", Name = "eventdate", DbType = "integer", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public System.Nullable<long> EventDate
        {
            get { return _eventDate; }
            set
            {
                if (_eventDate != value)
                    _eventDate = value;
            }
        }
        
        [Column(Storage = "_jobKey", Name = "jobkey", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string JobKey
        {
            get { return _jobKey; }
            set
            {
                if (_jobKey != value)
                    _jobKey = value;
            }
        }
        
        [Column(Storage = "_messageText", Name = "messagetext", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string MessageText
        {
            get { return _messageText; }
            set
            {
                if (_messageText != value)
                    _messageText = value;
            }
        }
        
        [Column(Storage = "_ordinal", Name = "ordinal", DbType = "integer", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public System.Nullable<long> Ordinal
        {
            get { return _ordinal; }
            set
            {
                if (_ordinal != value)
                    _ordinal = value;
            }
        }
        
        [Column(Storage = "_proprietaryErrorCode", Name = "proprietaryerrorcode", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string ProprietaryErrorCode
        {
            get { return _proprietaryErrorCode; }
            set
            {
                if (_proprietaryErrorCode != value)
                    _proprietaryErrorCode = value;
            }
        }
        
        /// <summary>
        /// The foreign key runs from this row's JobKey to the job's Key; the setter below also
        /// updates the job's BackupEvent collection and JobKey.
        /// </summary>
        [Association(Storage = "_backupJob", OtherKey = "Key", ThisKey = "JobKey", Name = "BackupJob_BackupEvent", IsForeignKey = true)]
        [System.Diagnostics.DebuggerNonUserCode]
        public BackupJob BackupJob
        {
            get { return _backupJob.Entity; }
            set
            {
                // Returns when the new job is the same reference as the current one, including
                // when both are null, so reassigning the same job neither removes nor re-adds this
                // event.
                if ((object)_backupJob.Entity == (object)value)
                    return;
                if (_backupJob.Entity != null)
                {
                    var previous = _backupJob.Entity;
                    // The reference is cleared before removing from the old job's collection, so
                    // if that removal sets BackupJob to null on this event, the first check sees
                    // null already and returns.
                    _backupJob.Entity = null;
                    previous.BackupEvent.Remove(this);
                }
                _backupJob.Entity = value;
                if (value != null)
                {
                    // Adding to the new job's collection keeps the job side of the link matching
                    // this side.
                    value.BackupEvent.Add(this);
                    // The key is copied into the field, not the JobKey property, so the
                    // foreign-key column follows the newly assigned job.
                    _jobKey = value.Key;
                }
                else
                {
                    // Assigning null detaches the event from any job and clears the jobkey column
                    // with it.
                    _jobKey = null;
                }
            }
        }
    }
    
    /// <summary>
    /// One row of backupjobextension: a named value attached to a job through jobkey, linked the
    /// same way as BackupEvent.
    /// </summary>
    [Table(Name = "main.backupjobextension")]
    public class BackupJobExtension
    {
        private string _jobKey;
        private string _columnName;
        private string _columnValue;
        private DbLinq.Data.Linq.EntityRef<BackupJob> _backupJob;
        
        public override bool Equals(object obj)
        {
            var item = obj as BackupJobExtension;
            if (item == null)
                return false;
            // JobKey is not compared, so extensions with the same name and value under different
            // jobs are equal.
            return ColumnName == item.ColumnName && ColumnValue == item.ColumnValue;
        }
        
        public override int GetHashCode()
        {
            // Each null part hashes as the empty string; equal name-value pairs give equal hashes
            // whatever their JobKey.
            return (ColumnName ?? "").GetHashCode() ^ (ColumnValue ?? "").GetHashCode();
        }
        
        public BackupJobExtension()
        {
        }
        
        [Column(Storage = "_columnName", Name = "columnName", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string ColumnName
        {
            get { return _columnName; }
            set
            {
                if (_columnName != value)
                    _columnName = value;
            }
        }
        
        [Column(Storage = "_columnValue", Name = "columnValue", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string ColumnValue
        {
            get { return _columnValue; }
            set
            {
                if (_columnValue != value)
                    _columnValue = value;
            }
        }
        
        /// <summary>
        /// Setting JobKey directly changes only the column value; the loaded BackupJob reference
        /// and the job's collection stay as they were.
        /// </summary>
        [Column(Storage = "_jobKey", Name = "jobkey", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string JobKey
        {
            get { return _jobKey; }
            set
            {
                if (_jobKey != value)
                    _jobKey = value;
            }
        }
        
        /// <summary>
        /// Follows the same sequence as BackupEvent.BackupJob, but maintains the job's
        /// BackupJobExtension collection.
        /// </summary>
        [Association(Storage = "_backupJob", OtherKey = "Key", ThisKey = "JobKey", Name = "BackupJob_BackupJobExtension", IsForeignKey = true)]
        [System.Diagnostics.DebuggerNonUserCode]
        public BackupJob BackupJob
        {
            get { return _backupJob.Entity; }
            set
            {
                if ((object)_backupJob.Entity == (object)value)
                    return;
                if (_backupJob.Entity != null)
                {
                    var previous = _backupJob.Entity;
                    _backupJob.Entity = null;
                    // As with events, the reference is nulled first so a call back into this
                    // setter stops at the identity check.
                    previous.BackupJobExtension.Remove(this);
                }
                _backupJob.Entity = value;
                if (value != null)
                {
                    value.BackupJobExtension.Add(this);
                    // Keeps the jobkey column equal to the Key of the job now assigned.
                    _jobKey = value.Key;
                }
                else
                {
                    _jobKey = null;
                }
            }
        }
    }
    
    /// <summary>
    /// One row of serverevent: the same columns as BackupEvent except jobkey, and with no
    /// association to a job.
    /// </summary>
    [Table(Name = "main.serverevent")]
    public class ServerEvent
    {
        private string _comment;
        private System.Nullable<long> _errorCount;
        private System.Nullable<long> _errorSet;
        private System.Nullable<long> _eventDate;
        private string _messageText;
        private System.Nullable<long> _ordinal;
        private string _proprietaryErrorCode;
        
        public override bool Equals(object obj)
        {
            var item = obj as ServerEvent;
            if (item == null)
                return false;
            // As for backup events, only the date and message text are compared; comment, ordinal
            // and error columns are ignored.
            return EventDate == item.EventDate && MessageText == item.MessageText;
        }
        
        public override int GetHashCode()
        {
            // A null date contributes 0 and null text is hashed as the empty string, matching the
            // two fields Equals compares.
            return EventDate.GetHashCode() ^ (MessageText ?? "").GetHashCode();
        }
        
        public ServerEvent()
        {
        }
        
        [Column(Storage = "_comment", Name = "comment", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string Comment
        {
            get { return _comment; }
            set
            {
                if (_comment != value)
                    _comment = value;
            }
        }
        
        [Column(Storage = "_errorCount", Name = "errorcount", DbType = "integer", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public System.Nullable<long> ErrorCount
        {
            get { return _errorCount; }
            set
            {
                if (_errorCount != value)
                    _errorCount = value;
            }
        }
        
        [Column(Storage = "_errorSet", Name = "errorset", DbType = "integer", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public System.Nullable<long> ErrorSet
        {
            get { return _errorSet; }
            set
            {
                if (_errorSet != value)
                    _errorSet = value;
            }
        }
        
        /// <summary>
        /// An integer column mapped to a nullable long, as in BackupEvent; a NULL date loads as
        /// null.
        /// </summary>
        [Column(Storage = "_eventDate", Name = "eventdate", DbType = "integer", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public System.Nullable<long> EventDate
        {
            get { return _eventDate; }
            set
            {
                if (_eventDate != value)
                    _eventDate = value;
            }
        }
        
        [Column(Storage = "_messageText", Name = "messagetext", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string MessageText
        {
            get { return _messageText; }
            set
            {
                if (_messageText != value)
                    _messageText = value;
            }
        }
        
        [Column(Storage = "_ordinal", Name = "ordinal", DbType = "integer", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public System.Nullable<long> Ordinal
        {
            get { return _ordinal; }
            set
            {
                if (_ordinal != value)
                    _ordinal = value;
            }
        }
        
        /// <summary>
        /// A text column read as a string; null and empty are distinct values here and both pass
        /// through unchanged.
        /// </summary>
        [Column(Storage = "_proprietaryErrorCode", Name = "proprietaryerrorcode", DbType = "text", AutoSync = AutoSync.Never)]
        [System.Diagnostics.DebuggerNonUserCode]
        public string ProprietaryErrorCode
        {
            get { return _proprietaryErrorCode; }
            set
            {
                if (_proprietaryErrorCode != value)
                    _proprietaryErrorCode = value;
            }
        }
    }
}
