/*
 * Maps rows of main.version_info, each pairing a schema name with a version string; both setters
 * only store the value, and neither column is read back from the database after a save.
 */
using System.Data.Linq.Mapping;
using System.Diagnostics;

namespace Selrifen.ManagedAPI
{
	[Table(Name = "main.version_info")]
	public class VersionInfo
	{
		private string _schemaName;

		private string _version;

		[Column(Storage = "_schemaName", Name = "schemaname", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string SchemaName
		{
			get
			{
				return _schemaName;
			}
			set
			{
				if ((_schemaName != value))
				{
					_schemaName = value;
				}
			}
		}

		[Column(Storage = "_version", Name = "version", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string Version
		{
			get
			{
				return _version;
			}
			set
			{
				if ((_version != value))
				{
					_version = value;
				}
			}
		}
	}
}
