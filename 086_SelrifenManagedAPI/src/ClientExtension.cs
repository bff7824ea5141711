/*
 * Maps rows of main.clientextension, where each row holds one named value for a client. ClientName
 * says which client the row belongs to, and ColumnName and ColumnValue form a name/value pair. A
 * client can therefore have any number of rows. Setters skip equal assignments and raise no
 * events.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using DbLinq.Data.Linq;

// ReSharper disable All
namespace Selrifen.ManagedAPI
{
	[global::System.Data.Linq.Mapping.Table(Name="main.clientextension")]
	public class ClientExtension
	{
		private string _clientName;
		private string _columnName;
		private string _columnValue;
		private DbLinq.Data.Linq.EntityRef<BackupJob> _backupJob;
		
		public ClientExtension()
		{
		}
		
		/// <summary>
		/// These column names are camelCase (columnName, columnValue, clientName), unlike the
		/// lower-case names in Client. They must match this table's columns exactly.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_columnName", Name="columnName", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ColumnName
		{
			get
			{
				return this._columnName;
			}
			set
			{
				if ((this._columnName != value))
				{
					this._columnName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_columnValue", Name="columnValue", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string ColumnValue
		{
			get
			{
				return this._columnValue;
			}
			set
			{
				if ((this._columnValue != value))
				{
					this._columnValue = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_clientName", Name="clientName", DbType="text", AutoSync=AutoSync.Never)]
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
	}
}
