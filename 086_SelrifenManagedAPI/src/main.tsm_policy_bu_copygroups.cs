/*
 * Maps rows of main.tsm_policy_bu_copygroups to objects through LINQ to SQL. The Table attribute
 * names the table, and each Column attribute links a property to one column and to the field that
 * stores it. Two columns, chg_time and frequency, are integers exposed as long? so that NULL
 * survives the read, and the other fourteen are text. Reading a row writes the fields directly,
 * skipping the setters, and with no primary key column LINQ to SQL neither tracks these objects
 * nor writes them back through SubmitChanges.
 */
using System.Data;
using System.Xml.Serialization;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Diagnostics;


namespace Selrifen.ManagedAPI
{
	[Table(Name="main.tsm_policy_bu_copygroups")]
	public class TsmPolicyBUCopyGroups
	{
		/// <summary>
		/// Each field name is copied verbatim into a Storage argument below, and LINQ to SQL looks
		/// the member up by that exact, case-sensitive string.
		/// </summary>
		private string _ChGAdMiN;
		private long? _ChGTime;
		private string _ClassName;
		private string _CopyGroupName;
		private string _Destination;
		private string _DomainName;
		private long? _Frequency;
		private string _Mode;
		private string _Profile;
		private string _RetExtra;
		private string _RetOnly;
		private string _Serialization;
		private string _SetName;
		private string _ToCdEstination;
		private string _VerdeLetEd;
		private string _VereXists;
		public TsmPolicyBUCopyGroups()
		{
		}
		/// <summary>
		/// This property is spelled ChgAdmIn, unlike ChgAdmin in the sibling classes. Code that
		/// handles several of these types by property name must use each class's own spelling.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_ChGAdMiN", Name="chg_admin", DbType="text", AutoSync=AutoSync.Never)]
		public string ChgAdmIn
		{
			get { return _ChGAdMiN; }
			set
			{
				// Assigning a string that equals the stored one under ordinal comparison leaves
				// the field as it is, but "ABC" followed by "abc" counts as a change.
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
		/// <summary>
		/// Frequency comes from an integer column into a long?, so a NULL in the database reads
		/// back as null rather than 0.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_Frequency", Name="frequency", DbType="integer", AutoSync=AutoSync.Never)]
		public long? Frequency
		{
			get { return _Frequency; }
			set
			{
				// With the field at 7, assigning 7 skips the write, and assigning null stores null
				// because the lifted != sees null and 7 as different.
				if ((_Frequency != value))
				{
					_Frequency = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_Mode", Name="mode", DbType="text", AutoSync=AutoSync.Never)]
		public string Mode
		{
			get { return _Mode; }
			set
			{
				if ((_Mode != value))
				{
					_Mode = value;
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
		[Column(Storage="_RetExtra", Name="retextra", DbType="text", AutoSync=AutoSync.Never)]
		public string RetExtra
		{
			get { return _RetExtra; }
			set
			{
				if ((_RetExtra != value))
				{
					_RetExtra = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_RetOnly", Name="retonly", DbType="text", AutoSync=AutoSync.Never)]
		public string RetOnly
		{
			get { return _RetOnly; }
			set
			{
				if ((_RetOnly != value))
				{
					_RetOnly = value;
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
		/// <summary>
		/// The column Name is toc_destination, while the property name has no underscore. LINQ to
		/// SQL uses Name in the SQL it generates and the property name in queries.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_ToCdEstination", Name="toc_destination", DbType="text", AutoSync=AutoSync.Never)]
		public string TocDestination
		{
			get { return _ToCdEstination; }
			set
			{
				if ((_ToCdEstination != value))
				{
					_ToCdEstination = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_VerdeLetEd", Name="verdeleted", DbType="text", AutoSync=AutoSync.Never)]
		public string VerDeleted
		{
			get { return _VerdeLetEd; }
			set
			{
				if ((_VerdeLetEd != value))
				{
					_VerdeLetEd = value;
				}
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode]
		[Column(Storage="_VereXists", Name="verexists", DbType="text", AutoSync=AutoSync.Never)]
		public string VerExists
		{
			get { return _VereXists; }
			set
			{
				if ((_VereXists != value))
				{
					_VereXists = value;
				}
			}
		}
	}
}
