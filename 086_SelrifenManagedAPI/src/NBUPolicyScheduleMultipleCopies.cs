/*
 * Maps rows of main.nbu_policy_schedule_multiple_copies to LINQ to SQL objects. Each row holds the
 * policy and schedule names plus per-copy settings: an ordinal, a residence, a volume pool, a
 * retention level and a fail-on-error value. Fields are filled directly through their Storage
 * names on load. The properties read or replace them without validation.
 */
using System;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Linq.Expressions;

namespace Selrifen.ManagedAPI
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="main.nbu_policy_schedule_multiple_copies")]
	public class NBUPolicyScheduleMultipleCopies
	{
		
		/// <summary>
		/// Fail_on_Error is kept as a nullable number rather than a bool, so any integer or NULL in
		/// the column passes through as it is.
		/// </summary>
		private System.Nullable<long> _failOnError;
		
		private System.Nullable<long> _ordinal;
		
		private string _policyName;
		
		private string _residence;
		
		private System.Nullable<long> _retentionLevel;
		
		private string _scheduleName;
		
		private string _volumePool;

		public NBUPolicyScheduleMultipleCopies()
		{
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_failOnError", Name="Fail_on_Error", DbType="int", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> FailOnError
		{
			get
			{
				return this._failOnError;
			}
			set
			{
				if ((this._failOnError != value))
				{
					this._failOnError = value;
				}
			}
		}
		
		/// <summary>
		/// Nothing in this class orders rows by ordinal. A caller that wants the copies in order
		/// must sort on Ordinal in its query.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ordinal", Name="ordinal", DbType="int", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> Ordinal
		{
			get
			{
				return this._ordinal;
			}
			set
			{
				if ((this._ordinal != value))
				{
					this._ordinal = value;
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_residence", Name="Residence", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Residence
		{
			get
			{
				return this._residence;
			}
			set
			{
				if ((this._residence != value))
				{
					this._residence = value;
				}
			}
		}
		
		/// <summary>
		/// Retention_Level maps an int column to a long property, so reading the value widens it
		/// without loss.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_retentionLevel", Name="Retention_Level", DbType="int", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> RetentionLevel
		{
			get
			{
				return this._retentionLevel;
			}
			set
			{
				if ((this._retentionLevel != value))
				{
					this._retentionLevel = value;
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_volumePool", Name="Volume_Pool", DbType="text", AutoSync=AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string VolumePool
		{
			get
			{
				return this._volumePool;
			}
			set
			{
				// The guard stores a new string only when it differs by value from the current
				// one. No change event is raised in either case.
				if ((this._volumePool != value))
				{
					this._volumePool = value;
				}
			}
		}
	}
}
