/*
 * Maps the single table main.Job for DbLinq. Main is the data context that holds the connection
 * and hands out the Job table for queries. Job is the row entity whose properties map to text and
 * datetime columns. Each setter raises PropertyChanging before a real change and PropertyChanged
 * after it, so a subscriber to those events sees every edit made through the properties.
 */
namespace VeeamBackup
{
    using System;
    using System.Data;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.ComponentModel;
    /// <summary>
    /// The constructors only forward to DbLinq's DataContext; the choice among them decides whether
    /// a mapping source or an SQL dialect vendor is given explicitly.
    /// </summary>
    public class Main : DbLinq.Data.Linq.DataContext
    {
        public Main(string connectionString) : 
                base(connectionString)
        {
        }
        
        public Main(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
                base(connection, mappingSource)
        {
        }

        public Main(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
            base(connection, mappingSource)
        {
        }

        /// <summary>
        /// Each access asks the context for its Job table; LINQ queries over it are translated to
        /// SQL against main.Job when enumerated.
        /// </summary>
        public DbLinq.Data.Linq.Table<Job> Job
        {
            get
            {
                return this.GetTable<Job>();
            }
        }

        /// <summary>
        /// With only a connection, the SQLite dialect vendor is assumed, so a connection to another
        /// engine needs the overload that takes a vendor.
        /// </summary>
        public Main(IDbConnection connection) : 
                this(connection, new DbLinq.Sqlite.SqliteVendor())
        {
        }
        public Main(IDbConnection connection, DbLinq.Vendor.IVendor sqlDialect) : 
                base(connection, sqlDialect)
        {
        }
        public Main(IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource, DbLinq.Vendor.IVendor sqlDialect) : 
                base(connection, mappingSource, sqlDialect)
        {
        }
    }

    /// <summary>
    /// Under SQLite, main names the connection's primary database, so the table is looked up there.
    /// </summary>
    [Table(Name = "main.Job")]
	public class Job : INotifyPropertyChanging, INotifyPropertyChanged
	{

        /// <summary>
        /// One shared args instance with an empty property name is sent for every PropertyChanging
        /// event, so handlers cannot tell from it which property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private string _jobID;

        private string _templateVersionID;

        private string _jobStateID;

        private string _jobStatusID;

        private string _jobTypeID;

        private Nullable<System.DateTime> _startTime;

        private Nullable<System.DateTime> _endTime;

        private string _error;

        public Job()
		{
		}

        /// <summary>
        /// JobId is the primary key that identifies the row on update and delete. Storage points
        /// the mapper at the backing field, and AutoSync.Never means the value is not re-read from
        /// the database after an insert or update.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_jobID", Name = "JobId", DbType = "text", IsPrimaryKey = true, AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
		public string JobID
		{
			get
			{
				return this._jobID;
			}
			set
			{
				// Assigning an equal value raises no events; string comparison here is by value,
				// so the same text in a new instance is also skipped.
				if ((this._jobID != value))
				{
					this.SendPropertyChanging();
					this._jobID = value;
					this.SendPropertyChanged("JobID");
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_templateVersionID", Name = "TemplateVersionId", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
		public string TemplateVersionID
		{
			get
			{
				return this._templateVersionID;
			}
			set
			{
				if ((this._templateVersionID != value))
				{
					this.SendPropertyChanging();
					this._templateVersionID = value;
					this.SendPropertyChanged("TemplateVersionID");
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_jobStateID", Name = "JobStateId", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
		public string JobStateID
		{
			get
			{
				return this._jobStateID;
			}
			set
			{
				if ((this._jobStateID != value))
				{
					this.SendPropertyChanging();
					this._jobStateID = value;
					this.SendPropertyChanged("JobStateID");
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_jobStatusID", Name = "JobStatusId", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
		public string JobStatusID
		{
			get
			{
				return this._jobStatusID;
			}
			set
			{
				if ((this._jobStatusID != value))
				{
					this.SendPropertyChanging();
					this._jobStatusID = value;
					this.SendPropertyChanged("JobStatusID");
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_jobTypeID", Name = "JobTypeId", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
		public string JobTypeID
		{
			get
			{
				return this._jobTypeID;
			}
			set
			{
				if ((this._jobTypeID != value))
				{
					this.SendPropertyChanging();
					this._jobTypeID = value;
					this.SendPropertyChanged("JobTypeID");
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_startTime", Name = "StartTime", DbType = "datetime", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
		public Nullable<System.DateTime> StartTime
		{
			get
			{
				return this._startTime;
			}
			set
			{
				// The lifted comparison treats two nulls as equal and null versus a value as
				// different, so clearing a set time does raise both events.
				if ((this._startTime != value))
				{
					this.SendPropertyChanging();
					this._startTime = value;
					this.SendPropertyChanged("StartTime");
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_endTime", Name = "EndTime", DbType = "datetime", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
		public Nullable<System.DateTime> EndTime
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_error", Name = "Error", DbType = "text", AutoSync = AutoSync.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
		public string Error
		{
			get
			{
				return this._error;
			}
			set
			{
				if ((this._error != value))
				{
					this.SendPropertyChanging();
					this._error = value;
					this.SendPropertyChanged("Error");
				}
			}
		}

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised while the field still holds the old value, since every setter calls it before
        /// assigning.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// A new args object carrying the property name is built for each change; nothing is raised
        /// when no handler is attached.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

}
