/*
 * Maps rows of main.tsm_policy_ar_copygroups to objects through LINQ to SQL attributes, following
 * the pattern of the other table classes here: each property names its column and its backing
 * field, and reading a row fills the fields directly. ChgTime is the only integer column and the
 * only long?, while the other eleven columns are text mapped to string. With no primary key
 * column, these objects serve for queries only and aren't change-tracked.
 */
using System.Data;
using System.Xml.Serialization;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Diagnostics;


namespace Selrifen.ManagedAPI
{
	[Table(Name="main.tsm_policy_ar_copygroups")]
	public class TsmPolicyARCopyGroups
	{
		/// <summary>
		/// Field names must match the Storage strings exactly, including case, so that LINQ to SQL
		/// can find them by reflection.
		/// </summary>
		private string _ChGAdMiN;
		private long? _ChGTime;
		private string _ClassName;
		private string _CopyGroupName;
		private string _Destination;
		private string _DomainName;
		private string _Profile;
		private string _RetInIt;
		private string _RetMiN;
		private string _RetVer;
		private string _Serialization;
		private string _SetName;
		public TsmPolicyARCopyGroups()
		{
		}
		/// <summary>
		/// Storage points LINQ to SQL at _ChGAdMiN, so loaded rows bypass this setter.
		/// AutoSync.Never keeps the value from being refreshed after writes.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_ChGAdMiN", Name="chg_admin", DbType="text", AutoSync=AutoSync.Never)]
		public string ChgAdmin
		{
			get { return _ChGAdMiN; }
			set
			{
				// Equal strings leave the field untouched. A null replacing a non-null value, or
				// the reverse, counts as a change and is stored.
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
				// This is a lifted comparison on long?: null to null is no change, and 42 to null
				// stores null.
				if ((_ChGTime != value))
				{
					_ChGTime = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_ClassName", Name="class_name", DbType="text", AutoSync=AutoSync.Never)]
		public string ClassName
		{
			get { return _ClassName; }
			set
			{
				if ((_ClassName != value))
				{
					_ClassName = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_CopyGroupName", Name="copygroup_name", DbType="text", AutoSync=AutoSync.Never)]
		public string CopyGroupName
		{
			get { return _CopyGroupName; }
			set
			{
				if ((_CopyGroupName != value))
				{
					_CopyGroupName = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_Destination", Name="destination", DbType="text", AutoSync=AutoSync.Never)]
		public string Destination
		{
			get { return _Destination; }
			set
			{
				if ((_Destination != value))
				{
					_Destination = value;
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
		[Column(Storage="_Profile", Name="profile", DbType="text", AutoSync=AutoSync.Never)]
		public string Profile
		{
			get { return _Profile; }
			set
			{
				if ((_Profile != value))
				{
					_Profile = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_RetInIt", Name="retinit", DbType="text", AutoSync=AutoSync.Never)]
		public string RetInit
		{
			get { return _RetInIt; }
			set
			{
				if ((_RetInIt != value))
				{
					_RetInIt = value;
				}
			}
		}
		/// <summary>
		/// The property RetMIn maps to column retmin through field _RetMiN. Queries must use the
		/// property's exact casing, because C# member names are case-sensitive.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_RetMiN", Name="retmin", DbType="text", AutoSync=AutoSync.Never)]
		public string RetMIn
		{
			get { return _RetMiN; }
			set
			{
				if ((_RetMiN != value))
				{
					_RetMiN = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_RetVer", Name="retver", DbType="text", AutoSync=AutoSync.Never)]
		public string RetVer
		{
			get { return _RetVer; }
			set
			{
				if ((_RetVer != value))
				{
					_RetVer = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_Serialization", Name="serialization", DbType="text", AutoSync=AutoSync.Never)]
		public string Serialization
		{
			get { return _Serialization; }
			set
			{
				if ((_Serialization != value))
				{
					_Serialization = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_SetName", Name="set_name", DbType="text", AutoSync=AutoSync.Never)]
		public string SetName
		{
			get { return _SetName; }
			set
			{
				if ((_SetName != value))
				{
					_SetName = value;
				}
			}
		}
	}
}
