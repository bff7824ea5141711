/*
 * Maps rows of the main.cmdb_client and main.cmdb_zones tables to plain objects for LINQ to SQL,
 * one private field per column with a public property over it. The Column attribute on each
 * property gives the column name, its DbType and, through Storage, the backing field. LINQ to SQL
 * then reads and writes that field directly when it loads or saves a row, so setter logic runs
 * only when application code assigns a property. Integer columns become Nullable<long>, so a NULL
 * column arrives as null. The one exception is CmdbZone.Ordinal, which is a plain long.
 */
using System;
using System.Data.Linq.Mapping;

namespace Selrifen.ManagedAPI
{
	[Table(Name="main.cmdb_client")]
	public class CmdbClient
	{
		
		/// <summary>
		/// Receives trimmed text when set through CmdbBackupClientName. A row loaded from the
		/// database lands here as stored, because Storage bypasses the setter and no trim runs.
		/// </summary>
		private string _cmdb_backup_client_name;
		
		private string _cmdb_client_record_id;
		
		private string _cmdb_backup_server_name;
		
		private string _clientnickname;
		
		private string _contact;
		
		private string _contact_email;
		
		/// <summary>
		/// Raw integer from lastaccess_timeutc, or null for a NULL column. This class does no
		/// conversion to DateTime.
		/// </summary>
		private Nullable<long> _lastaccess_timeutc;

		private string _client_backupproduct;

		private string _client_bp_version;
		
		private string _client_os;
		
		private string _client_os_version;
		
		private string _passexp;
		
		private string _ip_address;
		
		private string _ip_address2;
		
		private Nullable<long> _commissioned_timeutc;
		
		private Nullable<long> _decommissioned_timeutc;

		/// <summary>
		/// Kept as Nullable&lt;long&gt; rather than bool, so whatever integer the column holds,
		/// including NULL, comes through unchanged.
		/// </summary>
		private Nullable<long> _backup_required;
		
		private string _custom1;
		
		private string _custom2;

		private string _tag;
		
		private string _selrifen_fqzonename;
		
		private string _cmdb_ci_name;
		
		private string _cmdb_company;
		
		private string _cmdb_account;
		
		private Nullable<long> _client_powerstate;
		
		private string _client_resourcetype;
		
		/// <summary>
		/// LINQ to SQL builds instances through this parameterless constructor and then fills the
		/// fields from the row. Every field starts as null.
		/// </summary>
		public CmdbClient()
		{
		}
		
		/// <summary>
		/// Storage names the private field, so renaming the field means changing this string as
		/// well, because the mapping finds it by name at runtime. AutoSync.Never means the value is
		/// not re-read from the database after an insert or update.
		/// </summary>
		[Column(Storage="_cmdb_backup_client_name", Name="cmdb_backup_client_name", DbType="text", AutoSync= AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string CmdbBackupClientName
		{
			get
			{
				return this._cmdb_backup_client_name;
			}
			set
			{
				// The comparison runs before trimming. Assigning " abc " when "abc" is stored
				// passes the check, is trimmed to "abc" and leaves the value as it was.
				if ((this._cmdb_backup_client_name != value))
				{
					// Trim is called on the incoming value. A null is stored as null without
					// trimming.
					this._cmdb_backup_client_name = (value == null) ? null : value.Trim();
				}
			}
		}
		
		/// <summary>
		/// The record id is text, so values compare as strings: "042" and "42" are different ids.
		/// </summary>
		[Column(Storage="_cmdb_client_record_id", Name="cmdb_client_record_id", DbType="text", AutoSync= AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string CmdbClientRecordId
		{
			get
			{
				
				return this._cmdb_client_record_id;
				
			}
			set
			{
				// Same rule as the client name: null is stored as null. Otherwise
				// leading and trailing whitespace is removed, e.g. " 42 " is stored as "42".
				if ((this._cmdb_client_record_id != value))
				{
					this._cmdb_client_record_id = (value == null) ? null : value.Trim();
				}
			}
		}
		
		/// <summary>
		/// Unlike the client name, the server name is stored without trimming, so " srv1 " keeps
		/// its spaces.
		/// </summary>
		[Column(Storage="_cmdb_backup_server_name", Name="cmdb_backup_server_name", DbType="text", AutoSync= AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string CmdbBackupServerName
		{
			get
			{
				return this._cmdb_backup_server_name;
			}
			set
			{
				if ((this._cmdb_backup_server_name != value))
				{
					this._cmdb_backup_server_name = value;
				}
			}
		}
		
		/// <summary>
		/// Same trim rule as CmdbBackupClientName. A value of only whitespace, such as "   ",
		/// becomes an empty string, not null.
		/// </summary>
		[Column(Storage="_clientnickname", Name="clientnickname", DbType="text", AutoSync= AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string ClientNickName
		{
			get
			{
				return this._clientnickname;
			}
			set
			{
				if ((this._clientnickname != value))
				{
					this._clientnickname = (value == null) ? null : value.Trim();
				}
			}
		}
		
		/// <summary>
		/// Contact and ContactEmail are stored exactly as given, with no trimming or format check.
		/// </summary>
		[Column(Storage="_contact", Name="contact", DbType="text", AutoSync= AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string Contact
		{
			get
			{
				return this._contact;
			}
			set
			{
				if ((this._contact != value))
				{
					this._contact = value;
				}
			}
		}
		
		[Column(Storage="_contact_email", Name="contact_email", DbType="text", AutoSync= AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string ContactEmail
		{
			get
			{
				return this._contact_email;
			}
			set
			{
				if ((this._contact_email != value))
				{
					this._contact_email = value;
				}
			}
		}
		
		[Column(Storage="_lastaccess_timeutc", Name="lastaccess_timeutc", DbType="integer", AutoSync= AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public Nullable<long> LastAccessTimeUtc
		{
			get
			{
				return this._lastaccess_timeutc;
			}
			set
			{
				// The lifted comparison on Nullable<long> treats null != 5 as true and null !=
				// null as false, so assigning null over null skips the store.
				if ((this._lastaccess_timeutc != value))
				{
					this._lastaccess_timeutc = value;
				}
			}
		}

		/// <summary>
		/// ClientBackupProduct and ClientBpVersion are free text. Nothing here parses or compares
		/// the version.
		/// </summary>
		[Column(Storage="_client_backupproduct", Name="client_backupproduct", DbType="text", AutoSync= AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string ClientBackupProduct
		{
			get
			{
				return this._client_backupproduct;
			}
			set
			{
				if ((this._client_backupproduct != value))
				{
					this._client_backupproduct = value;
				}
			}
		}

		[Column(Storage="_client_bp_version", Name="client_bp_version", DbType="text", AutoSync= AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string ClientBpVersion
		{
			get
			{
				return this._client_bp_version;
			}
			set
			{
				if ((this._client_bp_version != value))
				{
					this._client_bp_version = value;
				}
			}
		}
		
		
		[Column(Storage="_client_os", Name="client_os", DbType="text", AutoSync= AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string ClientOs
		{
			get
			{
				return this._client_os;
			}
			set
			{
				if ((this._client_os != value))
				{
					this._client_os = value;
				}
			}
		}
		
		[Column(Storage="_client_os_version", Name="client_os_version", DbType="text", AutoSync= AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string ClientOsVersion
		{
			get
			{
				return this._client_os_version;
			}
			set
			{
				if ((this._client_os_version != value))
				{
					this._client_os_version = value;
				}
			}
		}
		
		/// <summary>
		/// Stored as text and never parsed here, so its format is whatever the column holds.
		/// </summary>
		[Column(Storage="_passexp", Name="passexp", DbType="text", AutoSync= AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string PassExp
		{
			get
			{
				return this._passexp;
			}
			set
			{
				if ((this._passexp != value))
				{
					this._passexp = value;
				}
			}
		}
		
		/// <summary>
		/// The address is plain text with no parsing or validation. IpAddress2 below maps a second
		/// column in the same way.
		/// </summary>
		[Column(Storage="_ip_address", Name="ip_address", DbType="text", AutoSync= AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string IpAddress
		{
			get
			{
				return this._ip_address;
			}
			set
			{
				if ((this._ip_address != value))
				{
					this._ip_address = value;
				}
			}
		}
		
		[Column(Storage="_ip_address2", Name="ip_address2", DbType="text", AutoSync= AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string IpAddress2
		{
			get
			{
				return this._ip_address2;
			}
			set
			{
				if ((this._ip_address2 != value))
				{
					this._ip_address2 = value;
				}
			}
		}

		/// <summary>
		/// CommissionedTimeUtc and DecommissionedTimeUtc are independent columns. The setters
		/// accept any pair, including null for either one.
		/// </summary>
		[Column(Storage="_commissioned_timeutc", Name="commissioned_timeutc", DbType="integer", AutoSync= AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public Nullable<long> CommissionedTimeUtc
		{
			get
			{
				return this._commissioned_timeutc;
			}
			set
			{
				if ((this._commissioned_timeutc != value))
				{
					this._commissioned_timeutc = value;
				}
			}
		}
		
		[Column(Storage="_decommissioned_timeutc", Name="decommissioned_timeutc", DbType="integer", AutoSync= AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public Nullable<long> DecommissionedTimeUtc
		{
			get
			{
				return this._decommissioned_timeutc;
			}
			set
			{
				if ((this._decommissioned_timeutc != value))
				{
					this._decommissioned_timeutc = value;
				}
			}
		}

		[Column(Storage="_backup_required", Name="backup_required", DbType="integer", AutoSync= AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public Nullable<long> BackupRequired
		{
			get
			{
				return this._backup_required;
			}
			set
			{
				if ((this._backup_required != value))
				{
					this._backup_required = value;
				}
			}
		}
		
		/// <summary>
		/// Custom1 and Custom2 are free-form text columns passed through unchanged in both
		/// directions.
		/// </summary>
		[Column(Storage="_custom1", Name="custom1", DbType="text", AutoSync= AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string Custom1
		{
			get
			{
				return this._custom1;
			}
			set
			{
				if ((this._custom1 != value))
				{
					this._custom1 = value;
				}
			}
		}
		
		[Column(Storage="_custom2", Name="custom2", DbType="text", AutoSync= AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string Custom2
		{
			get
			{
				return this._custom2;
			}
			set
			{
				if ((this._custom2 != value))
				{
					this._custom2 = value;
				}
			}
		}

		[Column(Storage="_tag", Name="tag", DbType="text", AutoSync= AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string Tag
		{
			get
			{
				return this._tag;
			}
			set
			{
				if ((this._tag != value))
				{
					this._tag = value;
				}
			}
		}
		
		/// <summary>
		/// No Association attribute links this to CmdbZone.FqZoneName, so any join between the two
		/// tables has to be written in the query.
		/// </summary>
		[Column(Storage="_selrifen_fqzonename", Name="selrifen_fqzonename", DbType="text", AutoSync= AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string Selrifen_fqzonename
		{
			get
			{
				return this._selrifen_fqzonename;
			}
			set
			{
				if ((this._selrifen_fqzonename != value))
				{
					this._selrifen_fqzonename = value;
				}
			}
		}
		
		[Column(Storage="_cmdb_ci_name", Name="cmdb_ci_name", DbType="text", AutoSync= AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string CmdbCiName
		{
			get
			{
				return this._cmdb_ci_name;
			}
			set
			{
				if ((this._cmdb_ci_name != value))
				{
					this._cmdb_ci_name = value;
				}
			}
		}
		
		[Column(Storage="_cmdb_company", Name="cmdb_company", DbType="text", AutoSync= AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string CmdbCompany
		{
			get
			{
				return this._cmdb_company;
			}
			set
			{
				if ((this._cmdb_company != value))
				{
					this._cmdb_company = value;
				}
			}
		}
		
		[Column(Storage="_cmdb_account", Name="cmdb_account", DbType="text", AutoSync= AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string CmdbAccount
		{
			get
			{
				return this._cmdb_account;
			}
			set
			{
				if ((this._cmdb_account != value))
				{
					this._cmdb_account = value;
				}
			}
		}
		
		/// <summary>
		/// client_powerstate and client_resourcetype keep the column names as their property names,
		/// unlike the PascalCase members above. Callers and queries must use these exact spellings.
		/// </summary>
		[Column(Storage="_client_powerstate", Name="client_powerstate", DbType="integer", AutoSync= AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public Nullable<long> client_powerstate
		{
			get
			{
				return this._client_powerstate;
			}
			set
			{
				if ((this._client_powerstate != value))
				{
					this._client_powerstate = value;
				}
			}
		}
		
		[Column(Storage="_client_resourcetype", Name="client_resourcetype", DbType="text", AutoSync= AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string client_resourcetype
		{
			get
			{
				return this._client_resourcetype;
			}
			set
			{
				if ((this._client_resourcetype != value))
				{
					this._client_resourcetype = value;
				}
			}
		}
	}

	/// <summary>
	/// Mapping for rows of main.cmdb_zones. It follows the same field, property and Column pattern
	/// as CmdbClient, and none of its setters trim.
	/// </summary>
	[Table(Name="main.cmdb_zones")]
	public class CmdbZone
	{
		
		/// <summary>
		/// A plain long, unlike the other integer columns, so it cannot hold null and a new
		/// instance starts at 0.
		/// </summary>
		private long _ordinal;
		
		private string _zonename;
		
		private string _fqzonename;
		
		private string _parent_fqzonename;
		
		private string _zonetypename;
		
		private string _zonedesc;
		
		public CmdbZone()
		{
		}
		
		[Column(Storage="_ordinal", Name="ordinal", DbType="integer", AutoSync= AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public long Ordinal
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
		
		[Column(Storage="_zonename", Name="zonename", DbType="text", AutoSync= AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string ZoneName
		{
			get
			{
				return this._zonename;
			}
			set
			{
				if ((this._zonename != value))
				{
					this._zonename = value;
				}
			}
		}
		
		[Column(Storage="_fqzonename", Name="fqzonename", DbType="text", AutoSync= AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string FqZoneName
		{
			get
			{
				return this._fqzonename;
			}
			set
			{
				if ((this._fqzonename != value))
				{
					this._fqzonename = value;
				}
			}
		}
		
		/// <summary>
		/// Plain text with no check that a zone with this name exists. Null is accepted.
		/// </summary>
		[Column(Storage="_parent_fqzonename", Name="parent_fqzonename", DbType="text", AutoSync= AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string ParentFqZoneName
		{
			get
			{
				return this._parent_fqzonename;
			}
			set
			{
				if ((this._parent_fqzonename != value))
				{
					this._parent_fqzonename = value;
				}
			}
		}
		
		[Column(Storage="_zonetypename", Name="zonetypename", DbType="text", AutoSync= AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string ZoneTypeName
		{
			get
			{
				return this._zonetypename;
			}
			set
			{
				if ((this._zonetypename != value))
				{
					this._zonetypename = value;
				}
			}
		}
		
		[Column(Storage="_zonedesc", Name="zonedesc", DbType="text", AutoSync= AutoSync.Never)]
		[System.Diagnostics.DebuggerNonUserCode()]
		public string ZoneDesc
		{
			get
			{
				return this._zonedesc;
			}
			set
			{
				if ((this._zonedesc != value))
				{
					this._zonedesc = value;
				}
			}
		}
	}
}
