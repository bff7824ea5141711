/*
 * Maps rows of main.client_tag, each holding one key/value tag for the client named by ClientName,
 * plus an integer ResourceType. It follows the same pattern as the other plain entity classes: one
 * private field per column, named by the Storage setting, and no change events.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using DbLinq.Data.Linq;

// ReSharper disable All
namespace Selrifen.ManagedAPI
{
	[global::System.Data.Linq.Mapping.Table(Name="main.client_tag")]
	public class ClientTag
	{
		private string _clientName;
		private string _tag_key;
		private string _tag_value;
		/// <summary>
		/// This is a non-nullable int, so a new ClientTag starts with ResourceType 0 until it is
		/// set. Unlike the long? columns elsewhere, the object cannot hold null here.
		/// </summary>
		private int _resource_type;
		
		public ClientTag()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clientName", Name="clientname", DbType="text", AutoSync=AutoSync.Never)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tag_key", Name="tag_key", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string TagKey
		{
			get
			{
				return this._tag_key;
			}
			set
			{
				if ((this._tag_key != value))
				{
					this._tag_key = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tag_value", Name="tag_value", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string TagValue
		{
			get
			{
				return this._tag_value;
			}
			set
			{
				if ((this._tag_value != value))
				{
					this._tag_value = value;
				}
			}
		}
		
		/// <summary>
		/// DbType integer maps to int here, whereas the integer columns in the other classes use
		/// long?.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_resource_type", Name="resource_type", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public int ResourceType
		{
			get
			{
				return this._resource_type;
			}
			set
			{
				if ((this._resource_type != value))
				{
					this._resource_type = value;
				}
			}
		}
	}
}
