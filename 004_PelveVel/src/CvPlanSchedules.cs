/*
 * Maps one row of the cvPlanSchedules table to an object, either through the LINQ mapping
 * attributes or through the constructor that copies a DbDataReader row into properties by name. A
 * row carries the plan id and name, an attribute name and value, task and subtask ids, and
 * schedule fields such as policy, pattern, interval, backup day and time. The setters only store
 * values and raise no events, so both paths leave the object as plain data.
 */
using DbLinq.Data.Linq;
using System.Data;
using System.Data.Common;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Reflection;

namespace PelveVel
{
	/// <summary>
	/// The Column attributes give the mapped column names and types. Storage points the mapping at
	/// the private backing fields, so the mapper writes those fields directly rather than going
	/// through the setters.
	/// </summary>
	[Table(Name="main.cvPlanSchedules")]
	public class CvPlanSchedules
	{
		private int _planId;

		private string _planName;

		private string _attrName;

		private string _attrVal;

		private int _taskId;

		private int _subTaskId;

		private string _subTaskName;

		private string _schedulePolicy;

		private string _scheduleName;

		private string _scheduleTask;

		private string _schedBackupType;

		private string _schedPattern;

		private string _schedInterval;

		private string _schedBackupDay;

		private string _schedBackupTime;

		/// <summary>
		/// Fills the object from the reader's current row, so the reader must already be positioned
		/// on a row. Columns are looked up by each public property's own name, not by the Column
		/// Name, so the result needs a column matching every public property name.
		/// </summary>
		public CvPlanSchedules(DbDataReader r)
		{
			PropertyInfo[] properties = GetType().GetProperties();
			foreach (PropertyInfo propertyInfo in properties)
			{
				int ordinal = r.GetOrdinal(propertyInfo.Name);
				// A NULL column is skipped and its field keeps its default: 0 for the ints and
				// null for the strings. A NULL TaskId therefore reads back as 0.
				if (!r.IsDBNull(ordinal))
				{
					// The value goes to the setter exactly as the reader returns it, with no
					// conversion, so its runtime type has to fit the property type.
					propertyInfo.SetValue(this, r.GetValue(ordinal), null);
				}
			}
		}

		/// <summary>
		/// Parameterless constructor for the LINQ mapper and for callers that set the properties
		/// themselves.
		/// </summary>
		public CvPlanSchedules()
		{
		}

		[Column(Storage = "_planId", Name = "PlanId", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = false)]
		[DebuggerNonUserCode]
		public int PlanId
		{
			get
			{
				return _planId;
			}
			set
			{
				// The comparison only skips a redundant write. With no change notification, the
				// result is the same as a plain assignment.
				if (_planId != value)
				{
					_planId = value;
				}
			}
		}

		[Column(Storage = "_planName", Name = "PlanName", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
		[DebuggerNonUserCode]
		public string PlanName
		{
			get
			{
				return _planName;
			}
			set
			{
				if (!(_planName == value))
				{
					_planName = value;
				}
			}
		}

		[Column(Storage = "_attrName", Name = "AttrName", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
		[DebuggerNonUserCode]
		public string Attrname
		{
			get
			{
				return _attrName;
			}
			set
			{
				if (!(_attrName == value))
				{
					_attrName = value;
				}
			}
		}

		[Column(Storage = "_attrVal", Name = "AttrVal", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = true)]
		[DebuggerNonUserCode]
		public string AttrVal
		{
			get
			{
				return _attrVal;
			}
			set
			{
				if (_attrVal != value)
				{
					_attrVal = value;
				}
			}
		}

		/// <summary>
		/// The column allows NULL, but the property is a plain int, so a NULL comes back from the
		/// reader constructor as 0.
		/// </summary>
		[Column(Storage = "_taskId", Name = "TaskId", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = true)]
		[DebuggerNonUserCode]
		public int TaskId
		{
			get
			{
				return _taskId;
			}
			set
			{
				if (_taskId != value)
				{
					_taskId = value;
				}
			}
		}

		[Column(Storage = "_subTaskId", Name = "SubTaskId", DbType = "integer", AutoSync = AutoSync.Never, CanBeNull = true)]
		[DebuggerNonUserCode]
		public int SubTaskId
		{
			get
			{
				return _subTaskId;
			}
			set
			{
				if (_subTaskId != value)
				{
					_subTaskId = value;
				}
			}
		}

		[Column(Storage = "_subTaskName", Name = "SubTaskName", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = true)]
		[DebuggerNonUserCode]
		public string SubTaskName
		{
			get
			{
				return _subTaskName;
			}
			set
			{
				if (!(_subTaskName == value))
				{
					_subTaskName = value;
				}
			}
		}

		[Column(Storage = "_schedulePolicy", Name = "SchedulePolicy", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = true)]
		[DebuggerNonUserCode]
		public string SchedulePolicy
		{
			get
			{
				return _schedulePolicy;
			}
			set
			{
				if (!(_schedulePolicy == value))
				{
					_schedulePolicy = value;
				}
			}
		}

		[Column(Storage = "_scheduleName", Name = "ScheduleName", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = true)]
		[DebuggerNonUserCode]
		public string ScheduleName
		{
			get
			{
				return _scheduleName;
			}
			set
			{
				if (!(_scheduleName == value))
				{
					_scheduleName = value;
				}
			}
		}

		[Column(Storage = "_scheduleTask", Name = "ScheduleTask", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = true)]
		[DebuggerNonUserCode]
		public string ScheduleTask
		{
			get
			{
				return _scheduleTask;
			}
			set
			{
				if (!(_scheduleTask == value))
				{
					_scheduleTask = value;
				}
			}
		}

		[Column(Storage = "_schedBackupType", Name = "SchedBackupType", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = true)]
		[DebuggerNonUserCode]
		public string SchedBackupType
		{
			get
			{
				return _schedBackupType;
			}
			set
			{
				if (!(_schedBackupType == value))
				{
					_schedBackupType = value;
				}
			}
		}

		[Column(Storage = "_schedPattern", Name = "SchedPattern", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = true)]
		[DebuggerNonUserCode]
		public string SchedPattern
		{
			get
			{
				return _schedPattern;
			}
			set
			{
				if (!(_schedPattern == value))
				{
					_schedPattern = value;
				}
			}
		}

		[Column(Storage = "_schedInterval", Name = "SchedInterval", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = true)]
		[DebuggerNonUserCode]
		public string SchedInterval
		{
			get
			{
				return _schedInterval;
			}
			set
			{
				if (!(_schedInterval == value))
				{
					_schedInterval = value;
				}
			}
		}

		[Column(Storage = "_schedBackupDay", Name = "SchedBackupDay", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = true)]
		[DebuggerNonUserCode]
		public string SchedBackupDay
		{
			get
			{
				return _schedBackupDay;
			}
			set
			{
				if (!(_schedBackupDay == value))
				{
					_schedBackupDay = value;
				}
			}
		}

		[Column(Storage = "_schedBackupTime", Name = "SchedBackupTime", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = true)]
		[DebuggerNonUserCode]
		public string SchedBackupTime
		{
			get
			{
				return _schedBackupTime;
			}
			set
			{
				if (!(_schedBackupTime == value))
				{
					_schedBackupTime = value;
				}
			}
		}
	}
}
