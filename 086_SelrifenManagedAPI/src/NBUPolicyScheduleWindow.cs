/*
 * Maps rows of main.nbu_policy_schedule_window to LINQ to SQL objects. Each object holds the
 * policy and schedule names, a day-of-week number, and open and close numbers. LINQ to SQL fills
 * the fields through their Storage names, and the properties only read or replace them.
 */
using System;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Linq.Expressions;

namespace Selrifen.ManagedAPI
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.nbu_policy_schedule_window")]
	public class NBUPolicyScheduleWindow
	{
		
		private System.Nullable<long> _close;
		
		private System.Nullable<long> _dayOfWeek;
		
		private System.Nullable<long> _open;
		
		private string _policyName;
		
		private string _scheduleName;

		public NBUPolicyScheduleWindow()
		{
		}

		/// <summary>
		/// Close and Open are independent nullable numbers. This class does not compare them or
		/// check that one comes before the other.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_close", Name="close", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> Close
		{
			get
			{
				return this._close;
			}
			set
			{
				if ((this._close != value))
				{
					this._close = value;
				}
			}
		}
		
		/// <summary>
		/// The dayOfWeek number is passed through exactly as the column holds it, with no range
		/// check.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dayOfWeek", Name="dayOfWeek", DbType="integer", AutoSync=AutoSync.Never)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_open", Name="open", DbType="integer", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> Open
		{
			get
			{
				return this._open;
			}
			set
			{
				if ((this._open != value))
				{
					this._open = value;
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
				// As in the other setters, an equal string skips the assignment. An unequal one,
				// including null, replaces the field.
				if ((this._scheduleName != value))
				{
					this._scheduleName = value;
				}
			}
		}
	}
}
