/*
 * Maps rows of main.Lcdp, each pairing a numeric id with a job key and a path. It uses the same
 * field-backed, non-notifying property pattern as the other plain entity classes.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using DbLinq.Data.Linq;

// ReSharper disable All
namespace Selrifen.ManagedAPI
{
	[global::System.Data.Linq.Mapping.Table(Name="main.Lcdp")]
	public class Lcdp
	{
		private long? _id;
		private string _jobKey;
		private string _path;
		
		public Lcdp()
		{
		}
		
		/// <summary>
		/// Mapped as a nullable long integer column but not marked as primary key. A new instance
		/// has ID null until it is set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", Name="id", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public long? ID
		{
			get
			{
				return this._id;
			}
			set
			{
				if ((this._id != value))
				{
					this._id = value;
				}
			}
		}
		
		/// <summary>
		/// JobKey is text, the same type as InProgressBackupJob.Key.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jobKey", Name="jobkey", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string JobKey
		{
			get
			{
				return this._jobKey;
			}
			set
			{
				if ((this._jobKey != value))
				{
					this._jobKey = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_path", Name="path", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string Path
		{
			get
			{
				return this._path;
			}
			set
			{
				if ((this._path != value))
				{
					this._path = value;
				}
			}
		}
	}
}
