/*
 * String constants naming backup levels, from Full, Incremental and Differential to Verify, Skip
 * and Severed. The values for ReplicationRead and ReplicationWrite contain a space, so any text
 * matched against them must include it.
 */
namespace Common.Constants
{
	public class BackupLevelNames
	{

		public const string Archival = "Archival";
		public const string Differential = "Differential";
		public const string Full = "Full";
		public const string Copy = "Copy";
		public const string Incremental = "Incremental";
		public const string Manual = "Manual";
		public const string Other = "Other";
		public const string Partial = "Partial";
		public const string Restore = "Restore";
		public const string Unknown = "Unknown";
		public const string Verify = "Verify";
		public const string ReplicationRead = "Replication Read";
		public const string ReplicationWrite = "Replication Write";
		public const string Skip = "Skip";
		public const string Duplicate = "Duplicate";
		public const string Severed = "Severed";
	}
}
