/*
 * Maps one row of the main.Job table to an object for LINQ to SQL, with one property per column
 * and JobId as the primary key. Every property setter follows the same sequence. It returns early
 * if the value is unchanged, then calls the partial Changing hook with the new value, raises
 * PropertyChanging, stores the field, raises PropertyChanged with the property name, and calls the
 * partial Changed hook. PropertyChanging is raised before the field is written so a change tracker
 * can capture the old value, so keep that order when editing a setter.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.ComponentModel;

namespace vRangerBackup
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.Job")]
	public partial class Job : INotifyPropertyChanging, INotifyPropertyChanged
	{

		/// <summary>
		/// One instance is shared by all Job objects and all setters, so PropertyChanging never
		/// names the property being changed; listeners that need the name must use PropertyChanged.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		/// <summary>
		/// The backing fields are named in each column's Storage, so LINQ to SQL fills them
		/// directly when loading rows, without running the setters or raising events.
		/// </summary>
		private string _jobID;

		private string _templateVersionID;

		private string _jobStateID;

		private string _jobStatusID;

		private string _jobTypeID;

		private System.Nullable<System.DateTime> _startTime;

		private System.Nullable<System.DateTime> _endTime;

		private string _error;

		/// <summary>
		/// Runs the OnCreated hook; a call to a partial method that has no implementing declaration
		/// does nothing.
		/// </summary>
		public Job()
		{
			OnCreated();
		}

		/// <summary>
		/// AutoSync.Never means the value is not read back from the database after an insert or
		/// update; as the primary key it forms the object's identity within a data context.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jobID", Name="JobId", DbType="text", IsPrimaryKey=true, AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string JobID
		{
			get
			{
				return this._jobID;
			}
			set
			{
				// String inequality compares contents, so assigning an equal string, or null over
				// null, raises no events and calls neither hook.
				if ((this._jobID != value))
				{
					this.OnJobIDChanging(value);
					this.SendPropertyChanging();
					this._jobID = value;
					this.SendPropertyChanged("JobID");
					this.OnJobIDChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_templateVersionID", Name="TemplateVersionId", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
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
					this.OnTemplateVersionIDChanging(value);
					this.SendPropertyChanging();
					this._templateVersionID = value;
					this.SendPropertyChanged("TemplateVersionID");
					this.OnTemplateVersionIDChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jobStateID", Name="JobStateId", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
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
					this.OnJobStateIDChanging(value);
					this.SendPropertyChanging();
					this._jobStateID = value;
					this.SendPropertyChanged("JobStateID");
					this.OnJobStateIDChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jobStatusID", Name="JobStatusId", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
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
					this.OnJobStatusIDChanging(value);
					this.SendPropertyChanging();
					this._jobStatusID = value;
					this.SendPropertyChanged("JobStatusID");
					this.OnJobStatusIDChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jobTypeID", Name="JobTypeId", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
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
					this.OnJobTypeIDChanging(value);
					this.SendPropertyChanging();
					this._jobTypeID = value;
					this.SendPropertyChanged("JobTypeID");
					this.OnJobTypeIDChanged();
				}
			}
		}

		/// <summary>
		/// Nullable comparison treats null against a value as a change and null against null as no
		/// change; the value maps to a datetime column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_startTime", Name="StartTime", DbType="datetime", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<System.DateTime> StartTime
		{
			get
			{
				return this._startTime;
			}
			set
			{
				if ((this._startTime != value))
				{
					this.OnStartTimeChanging(value);
					this.SendPropertyChanging();
					this._startTime = value;
					this.SendPropertyChanged("StartTime");
					this.OnStartTimeChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_endTime", Name="EndTime", DbType="datetime", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<System.DateTime> EndTime
		{
			get
			{
				return this._endTime;
			}
			set
			{
				if ((this._endTime != value))
				{
					this.OnEndTimeChanging(value);
					this.SendPropertyChanging();
					this._endTime = value;
					this.SendPropertyChanged("EndTime");
					this.OnEndTimeChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_error", Name="Error", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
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
					this.OnErrorChanging(value);
					this.SendPropertyChanging();
					this._error = value;
					this.SendPropertyChanged("Error");
					this.OnErrorChanged();
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Copying the event into a local before the null check stops a handler removed on another
		/// thread, between the check and the call, from causing a NullReferenceException.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			PropertyChangingEventHandler handler = this.PropertyChanging;
			if ((handler != null))
			{
				handler(this, emptyChangingEventArgs);
			}
		}

		/// <summary>
		/// Allocates new event arguments on each call, carrying the property name passed by the
		/// setter.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if ((handler != null))
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		/// <summary>
		/// Extension hooks called from the constructor and setters; Changing hooks receive the new
		/// value before it is stored, and Changed hooks run after PropertyChanged has been raised.
		/// </summary>
		partial void OnCreated();
		partial void OnJobIDChanging(string value);
		partial void OnJobIDChanged();
		partial void OnTemplateVersionIDChanging(string value);
		partial void OnTemplateVersionIDChanged();
		partial void OnJobStateIDChanging(string value);
		partial void OnJobStateIDChanged();
		partial void OnJobStatusIDChanging(string value);
		partial void OnJobStatusIDChanged();
		partial void OnJobTypeIDChanging(string value);
		partial void OnJobTypeIDChanged();
		partial void OnStartTimeChanging(System.Nullable<System.DateTime> value);
		partial void OnStartTimeChanged();
		partial void OnEndTimeChanging(System.Nullable<System.DateTime> value);
		partial void OnEndTimeChanged();
		partial void OnErrorChanging(string value);
		partial void OnErrorChanged();
	}
}
#pragma warning restore 1591
