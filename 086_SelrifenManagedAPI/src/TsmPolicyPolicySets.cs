/*
 * Maps each row of the main.tsm_policy_policysets table to one object for LINQ to SQL, with one
 * property per column and a private backing field behind each. The class raises no change events,
 * so a DataContext that tracks these objects finds edits by comparing them against a copy of the
 * original values it keeps for each one.
 */
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System;

namespace Selrifen.ManagedAPI
{
	/// <summary>
	/// No member is marked IsPrimaryKey, so LINQ to SQL can query rows of this type but refuses to
	/// insert, update or delete them through a table of this type.
	/// </summary>
	[Table(Name="main.tsm_policy_policysets")]
	public class TsmPolicyPolicySets
	{
		public TsmPolicyPolicySets()
		{
		}

		private string _chGAdMiN;

		/// <summary>
		/// Storage names the field, so rows loaded from the database are written straight into it
		/// without running the setter. AutoSync.Never means the value is not read back after a
		/// submit.
		/// </summary>
		[Column(Storage="_chGAdMiN", Name="chg_admin", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string ChgAdmin
		{
			get
			{
				return _chGAdMiN;
			}
			set
			{
				if ((_chGAdMiN != value))
				{
					_chGAdMiN = value;
				}
			}
		}

		private System.Nullable<long> _chGTime;

		/// <summary>
		/// Nullable, so a NULL chg_time maps to null instead of failing to load.
		/// </summary>
		[Column(Storage="_chGTime", Name="chg_time", DbType="integer", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public System.Nullable<long> ChgTime
		{
			get
			{
				return _chGTime;
			}
			set
			{
				// The comparison is lifted over Nullable: null against null counts as equal, but
				// null against 0 differs, so the assignment happens.
				if ((_chGTime != value))
				{
					_chGTime = value;
				}
			}
		}

		private string _defMgMtClass;

		[Column(Storage="_defMgMtClass", Name="defmgmtclass", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string DefMgmtClass
		{
			get
			{
				return _defMgMtClass;
			}
			set
			{
				if ((_defMgMtClass != value))
				{
					_defMgMtClass = value;
				}
			}
		}

		private string _description;

		[Column(Storage="_description", Name="description", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				if ((_description != value))
				{
					_description = value;
				}
			}
		}

		private string _domainName;

		[Column(Storage="_domainName", Name="domain_name", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string DomainName
		{
			get
			{
				return _domainName;
			}
			set
			{
				if ((_domainName != value))
				{
					_domainName = value;
				}
			}
		}

		private string _profile;

		[Column(Storage="_profile", Name="profile", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string Profile
		{
			get
			{
				return _profile;
			}
			set
			{
				if ((_profile != value))
				{
					_profile = value;
				}
			}
		}

		private string _setName;

		[Column(Storage="_setName", Name="set_name", DbType="text", AutoSync=AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string SetName
		{
			get
			{
				return _setName;
			}
			set
			{
				if ((_setName != value))
				{
					_setName = value;
				}
			}
		}
	}
}
