/*
 * Maps one row of the main.client table to a plain object through the LINQ-to-SQL mapping
 * attributes that DbLinq reads. Each of the eleven string properties reads and writes its own
 * private field. Its Column attribute names that field as Storage so the mapper can find it. Every
 * column is text. Setters assign only when the new value differs and raise no change events, so
 * nothing on the object reports edits to listeners.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using DbLinq.Data.Linq;

// ReSharper disable All
namespace Selrifen.ManagedAPI
{
	[global::System.Data.Linq.Mapping.Table(Name="main.client")]
	public class Client
	{
		/// <summary>
		/// Backing fields. Each name appears again as a string in the Storage setting of its column
		/// attribute, so renaming a field here without updating that string breaks the mapping.
		/// </summary>
		private string _clientDescription;
		private string _clientName;
		private string _vm_uuid;
		private string _vm_key;
		private string _client_os;
		private string _client_version;
		private string _contact;
		private string _canonical_client_type;
		private string _proprietary_client_type;
		private string _clientkey;
		private string _tag;
		
		/// <summary>
		/// A parameterless constructor lets the mapper create an instance before it fills the
		/// fields from a row.
		/// </summary>
		public Client()
		{
		}
						
		/// <summary>
		/// Name gives the column as spelled in the table. AutoSync.Never means the mapper does not
		/// read this value back from the database after an insert or update.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clientDescription", Name="clientdescription", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ClientDescription
		{
			get
			{
				return this._clientDescription;
			}
			set
			{
				// String inequality compares by value. Assigning an equal string, or null when the
				// field is already null, skips the write.
				if ((this._clientDescription != value))
				{
					this._clientDescription = value;
				}
			}
		}

        /// <summary>
        /// This column name is all lower case, while ClientExtension maps its client name to
        /// clientName. Each attribute must match the spelling in its own table.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_clientName", Name = "clientname", DbType = "text", AutoSync = AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ClientName
		{
			get
			{
				return this._clientName;
			}
			set
			{
				if ((this._clientName != value))
				{
					this._clientName = value;
				}
			}
		}
			
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vm_uuid", Name="vm_uuid", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string Vm_Uuid
		{
			get
			{
				return this._vm_uuid;
			}
			set
			{
				if ((this._vm_uuid != value))
				{
					this._vm_uuid = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vm_key", Name="vm_key", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string Vm_Key
		{
			get
			{
				return this._vm_key;
			}
			set
			{
				if ((this._vm_key != value))
				{
					this._vm_key = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_client_os", Name="client_os", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_client_version", Name="client_version", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ClientVersion
		{
			get
			{
				return this._client_version;
			}
			set
			{
				if ((this._client_version != value))
				{
					this._client_version = value;
				}
			}
		}
				
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_contact", Name="contact", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_canonical_client_type", Name="canonical_client_type", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string CanonicalClientType
		{
			get
			{
				return this._canonical_client_type;
			}
			set
			{
				if ((this._canonical_client_type != value))
				{
					this._canonical_client_type = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_proprietary_client_type", Name="proprietary_client_type", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ProprietaryClientType
		{
			get
			{
				return this._proprietary_client_type;
			}
			set
			{
				if ((this._proprietary_client_type != value))
				{
					this._proprietary_client_type = value;
				}
			}
		}
		
		/// <summary>
		/// ClientKey and Tag follow the same field-backed pattern. Tag is one text column on the
		/// client row, separate from the key/value rows that ClientTag maps.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clientkey", Name="clientkey", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ClientKey
		{
			get
			{
				return this._clientkey;
			}
			set
			{
				if ((this._clientkey != value))
				{
					this._clientkey = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tag", Name="tag", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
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
	}
}
