/*
 * Maps rows of main.tsm_policy_associations to objects through LINQ to SQL attributes, with each
 * Storage string naming the field that a row is loaded into. Of the five columns, only ChgTime is
 * an integer, exposed as long?. Lacking a primary key column, these objects are query results
 * only.
 */
using System.Data;
using System.Xml.Serialization;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Diagnostics;


namespace Selrifen.ManagedAPI
{
	[Table(Name="main.tsm_policy_associations")]
	public class TsmPolicyAssociations
	{
		private string _ChGAdMiN;
		private long? _ChGTime;
		private string _DomainName;
		private string _NodeName;
		private string _ScheduleName;
		public TsmPolicyAssociations()
		{
		}
		/// <summary>
		/// The setter stores only a value that differs from the current one. Rows loaded by LINQ to
		/// SQL skip it and write _ChGAdMiN directly.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_ChGAdMiN", Name="chg_admin", DbType="text", AutoSync=AutoSync.Never)]
		public string ChgAdmin
		{
			get { return _ChGAdMiN; }
			set
			{
				if ((_ChGAdMiN != value))
				{
					_ChGAdMiN = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_ChGTime", Name="chg_time", DbType="integer", AutoSync=AutoSync.Never)]
		public long? ChgTime
		{
			get { return _ChGTime; }
			set
			{
				// Two nulls compare equal, so assigning null to an unset ChgTime does nothing.
				if ((_ChGTime != value))
				{
					_ChGTime = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_DomainName", Name="domain_name", DbType="text", AutoSync=AutoSync.Never)]
		public string DomainName
		{
			get { return _DomainName; }
			set
			{
				if ((_DomainName != value))
				{
					_DomainName = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_NodeName", Name="node_name", DbType="text", AutoSync=AutoSync.Never)]
		public string NodeName
		{
			get { return _NodeName; }
			set
			{
				if ((_NodeName != value))
				{
					_NodeName = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_ScheduleName", Name="schedule_name", DbType="text", AutoSync=AutoSync.Never)]
		public string ScheduleName
		{
			get { return _ScheduleName; }
			set
			{
				if ((_ScheduleName != value))
				{
					_ScheduleName = value;
				}
			}
		}
	}
}
