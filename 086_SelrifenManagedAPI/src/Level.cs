/*
 * Maps rows of main.level, each pairing a numeric level code with a level name and a canonical
 * name, and adds a nested set of named code constants. Properties store into private fields
 * without raising events.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using DbLinq.Data.Linq;

// ReSharper disable All
namespace Selrifen.ManagedAPI
{
	[global::System.Data.Linq.Mapping.Table(Name="main.level")]
	public class Level
	{
		private string _canonicalName;
		private long? _levelCode;
		private string _levelName;

		public Level()
		{
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_canonicalName", Name="canonicalName", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string CanonicalName
		{
			get
			{
				return this._canonicalName;
			}
			set
			{
				if ((this._canonicalName != value))
				{
					this._canonicalName = value;
				}
			}
		}

		/// <summary>
		/// Nullable long, so a row with no code reads as null and equals none of the backupLevel
		/// constants.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_levelCode", Name="levelCode", DbType="integer", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public long? LevelCode
		{
			get
			{
				return this._levelCode;
			}
			set
			{
				if ((this._levelCode != value))
				{
					this._levelCode = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_levelName", Name="levelName", DbType="text", AutoSync=AutoSync.Never)]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public string LevelName
		{
			get
			{
				return this._levelName;
			}
			set
			{
				if ((this._levelName != value))
				{
					this._levelName = value;
				}
			}
		}

		/// <summary>
		/// Level codes by name (the codes the Rubrik plugin gives its jobs' levels).
		/// </summary>
		public static class backupLevel
		{
			/// <summary>
			/// The codes are not contiguous: 1 and 2 are absent and the last two start at 100. Code
			/// must not treat them as a dense range or use them as array indexes.
			/// </summary>
			public const long Full = 0;
			public const long ReplicationWrite = 3;
			public const long Incremental = 4;
			public const long Archival = 5;
			public const long TransactionLog = 6;
			public const long Restore = 100;
			public const long Other = 101;
		}
	}
}
