/*
 * Models a protection run as a tree of plain classes: ProtectionRun holds one BackupRun and a list
 * of CopyRun entries, which break down further into per-source backup statuses or per-snapshot
 * copy tasks, each with its own stats. Every class here is a set of auto-properties with no logic,
 * so any nested object or list stays null unless something fills it. Timestamps are long values in
 * properties suffixed Usecs.
 */
using System.Collections.Generic;

namespace Selrifen.Rubrik.Api.Model
{
	/// <summary>
	/// Holds only run-level start and end times; the byte counters sit per source in
	/// BackupRunStats.
	/// </summary>
	public class GroupRunStats
	{
		public long StartTimeUsecs { get; set; }
		public long EndTimeUsecs { get; set; }
	}

	public class BackupRunStats
	{

		public long StartTimeUsecs { get; set; }

		public long AdmittedTimeUsecs { get; set; }

		public long EndTimeUsecs { get; set; }

		public long TimeTakenUsecs { get; set; }

		public long TotalSourceSizeBytes { get; set; }

		public long TotalBytesReadFromSource { get; set; }

		public long TotalLogicalBackupSizeBytes { get; set; }

		public long TotalPhysicalBackupSizeBytes { get; set; }

	}

	public class VmWareProtectionSourceId
	{
		public string Uuid { get; set; }
	}

	public class VmWareProtectionSource
	{
		public string Name { get; set; }

		public VmWareProtectionSourceId Id { get; set; }
	}

	/// <summary>
	/// Identifies a backed-up object by numeric id and name; VMware details, when present, hang off
	/// VmWareProtectionSource, which ProtectionSourceObject reuses.
	/// </summary>
	public class BackupSource
	{

		public long Id { get; set; }

		public string Name { get; set; }

		public VmWareProtectionSource VmWareProtectionSource { get; set; }

	}

	public class SourceBackupStatus
	{
		public int NumRestarts { get; set; }
		public string Status { get; set; }
		public string Error { get; set; }
		public List<string> Warnings { get; set; }
		public BackupSource Source { get; set; }
		public BackupRunStats Stats { get; set; }
	}

	public class BackupRun
	{
		public string RunType { get; set; }
		public long JobRunId { get; set; }
		public GroupRunStats Stats { get; set; }
		public List<SourceBackupStatus> SourceBackupStatus { get; set; }
	}

	public class CopyRunStats
	{
		public long StartTimeUsecs { get; set; }
		public long EndTimeUsecs { get; set; }
		public long LogicalSizeBytes { get; set; }
		public long LogicalBytesTransferred { get; set; }
		public long PhysicalBytesTransferred { get; set; }
		public bool IsIncremental { get; set; }
	}

	public class CopySnapshotTask
	{
		public long TaskStartTimeUsecs { get; set; }
		public long TaskEndTimeUsecs { get; set; }
		public string Status { get; set; }
		public string Error { get; set; }
		public BackupSource Source { get; set; }
		public CopyRunStats Stats { get; set; }
	}

	/// <summary>
	/// TaskUid reuses JobUidInfo from the restore models, and Target records where the copy went,
	/// as a replication cluster or an archival vault.
	/// </summary>
	public class CopyRun
	{
		public JobUidInfo TaskUid { get; set; }
		public long RunStartTimeUsecs { get; set; }
		public long ExpiryTimeUsecs { get; set; }
		public List<CopySnapshotTask> CopySnapshotTasks { get; set; }
		public string Error { get; set; }
		public string Status { get; set; }
		public CopyRunStats Stats { get; set; }
        public SnapshotTarget Target { get; set; }
    }

	public class ProtectionRun
	{
        public string JobName { get; set; }
        public long JobId { get; set; }
        public BackupRun BackupRun { get; set; }
        public List<CopyRun> CopyRun { get; set; }
    }
}
