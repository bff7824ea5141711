/*
 * Maps rows of the main.tsm_policy_policysets table to plain objects for LINQ to SQL. Each
 * property is tied to one column, and the mapper fills the private field named in Storage directly
 * when it reads a row. A setter overwrites its field only when the value differs and raises no
 * notifications.
 */
using System.Data.Linq.Mapping;
using System;
using System.Data.Linq;
using System.Data;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Diagnostics;

namespace Selrifen.ManagedAPI
{
	/// <summary>
	/// No column here sets IsPrimaryKey, so LINQ to SQL treats this mapping as read-only: rows can
	/// be queried, but inserting, updating or deleting them through a DataContext throws.
	/// </summary>
	[Table(Name = "main.tsm_policy_policysets")]
	public class TsmPolicyPolicySets
	{
		/// <summary>
		/// Backing fields named by each column's Storage; loading a row writes these directly and
		/// never runs the setters.
		/// </summary>
		private string _chGAdMiN;
		private System.Nullable<long> _chGTime;
		private string _defMgMtClass;
		private string _description;
		private string _domainName;
		private string _profile;
		private string _setName;
		public TsmPolicyPolicySets()
		{
		}
		/// <summary>
		/// AutoSync.Never means the value is not reloaded from the database after an insert or
		/// update. DebuggerNonUserCode makes the debugger step over the accessors.
		/// </summary>
		[Column(Storage = "_chGAdMiN", Name = "chg_admin", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string ChgAdmin
		{
			get
			{
				return this._chGAdMiN;
			}
			set
			{
				if ((this._chGAdMiN != value))
				{
					this._chGAdMiN = value;
				}
			}
		}
		[Column(Storage = "_chGTime", Name = "chg_time", DbType = "integer", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public System.Nullable<long> ChgTime
		{
			get
			{
				return this._chGTime;
			}
			set
			{
				// Nullable comparison treats null against null as equal and null against 5 as
				// different, so only a real change is stored.
				if ((this._chGTime != value))
				{
					this._chGTime = value;
				}
			}
		}
		[Column(Storage = "_defMgMtClass", Name = "defmgmtclass", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string DefMgmtClass
		{
			get
			{
				return this._defMgMtClass;
			}
			set
			{
				if ((this._defMgMtClass != value))
				{
					this._defMgMtClass = value;
				}
			}
		}
		[Column(Storage = "_description", Name = "description", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Description
		{
			get
			{
				return this._description;
			}
			set
			{
				if ((this._description != value))
				{
					this._description = value;
				}
			}
		}
		[Column(Storage = "_domainName", Name = "domain_name", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string DomainName
		{
			get
			{
				return this._domainName;
			}
			set
			{
				if ((this._domainName != value))
				{
					this._domainName = value;
				}
			}
		}
		[Column(Storage = "_profile", Name = "profile", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string Profile
		{
			get
			{
				return this._profile;
			}
			set
			{
				if ((this._profile != value))
				{
					this._profile = value;
				}
			}
		}
		[Column(Storage = "_setName", Name = "set_name", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode()]
		public string SetName
		{
			get
			{
				return this._setName;
			}
			set
			{
				if ((this._setName != value))
				{
					this._setName = value;
				}
			}
		}
	}
}
