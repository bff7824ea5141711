/*
 * Maps rows of main.nbu_policy_schedule_date to LINQ to SQL objects, one object per row. Each
 * object holds the policyName and scheduleName text columns plus seven int columns exposed as
 * Nullable<long>. Loading writes the private fields named in each Storage value. The properties
 * only read or replace those fields and apply no range checks to values such as month or day.
 */
using System;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Linq.Expressions;

namespace Selrifen.ManagedAPI
{
	/// <summary>
	/// No column sets IsPrimaryKey, and nothing in this mapping makes the policy and schedule names
	/// unique. A query by those names alone can therefore return many rows.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.nbu_policy_schedule_date")]
	public class NBUPolicyScheduleDate
	{
		
		private System.Nullable<long> _day;
		
		private System.Nullable<long> _dayOfMonth;
		
		private System.Nullable<long> _dayOfWeek;
		
		private System.Nullable<long> _month;
		
		private string _policyName;
		
		private string _scheduleName;
		
		private System.Nullable<long> _type;
		
		private System.Nullable<long> _weekNumber;
		
		private System.Nullable<long> _year;

		public NBUPolicyScheduleDate()
		{
		}

		/// <summary>
		/// The day column is separate from dayOfMonth and dayOfWeek. Each property reads only its
		/// own field, so none of them is derived from the others.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_day", Name="day", DbType="int", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> Day
		{
			get
			{
				return this._day;
			}
			set
			{
				if ((this._day != value))
				{
					this._day = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dayOfMonth", Name="dayOfMonth", DbType="int", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> DayOfMonth
		{
			get
			{
				return this._dayOfMonth;
			}
			set
			{
				if ((this._dayOfMonth != value))
				{
					this._dayOfMonth = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dayOfWeek", Name="dayOfWeek", DbType="int", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> DayOfWeek
		{
			get
			{
				return this._dayOfWeek;
			}
			set
			{
				if ((this._dayOfWeek != value))
				{
					this._dayOfWeek = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_month", Name="month", DbType="int", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> Month
		{
			get
			{
				return this._month;
			}
			set
			{
				if ((this._month != value))
				{
					this._month = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_policyName", Name="policyName", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string PolicyName
		{
			get
			{
				return this._policyName;
			}
			set
			{
				if ((this._policyName != value))
				{
					this._policyName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_scheduleName", Name="scheduleName", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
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
					this._scheduleName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_type", Name="type", DbType="int", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> Type
		{
			get
			{
				return this._type;
			}
			set
			{
				if ((this._type != value))
				{
					this._type = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_weekNumber", Name="weekNumber", DbType="int", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> WeekNumber
		{
			get
			{
				return this._weekNumber;
			}
			set
			{
				if ((this._weekNumber != value))
				{
					this._weekNumber = value;
				}
			}
		}
		
		/// <summary>
		/// Year, like the other date parts, is a plain nullable number. Null means the column was
		/// NULL, and no value is checked against a calendar here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_year", Name="year", DbType="int", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> Year
		{
			get
			{
				return this._year;
			}
			set
			{
				// The field is assigned only when the lifted comparison reports a change. With 7
				// stored, assigning 7 again does nothing, while assigning null replaces it.
				if ((this._year != value))
				{
					this._year = value;
				}
			}
		}
	}
}
