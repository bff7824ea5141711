/*
 * Holds one backup job's raw values (names, binary ids, status, byte counts, and server-local
 * start, end and group times) for BackupJobHelper to turn into BackupJob or InProgressBackupJob
 * records. The helper converts every local time to UTC using the server time zone.
 */
using System;
using System.Collections.Generic;

namespace OEM
{	
	public class BackupJobData
	{
		public BackupJobData()
		{
			// Messages starts as an empty list, so a job with no messages takes the helper's
			// synthesized-status path.
			Messages = new List<MessageData>();
		}

		public string JobName { get; set; }
		public string DbName { get; set; }
		public string HostName { get; set; }
		public string JobDescription { get; set; }

		/// <summary>
		/// ExecutionId is read only when JobName is set; exactly 16 bytes are formatted as a Guid
		/// string.
		/// </summary>
		public byte[] JobId { get; set; }
		public byte[] ExecutionId { get; set; }
		public byte[] TargetGuid { get; set; }

		public Decimal SessionKey { get; set; }
		public string Status { get; set; }

		public string InputType { get; set; }
		public string OutputDeviceType { get; set; }
		public string JobType { get; set; }

		public DateTime StartDateTimeLocal { get; set; }
		public DateTime EndDateTimeLocal { get; set; }
		public DateTime? ProtectionTime { get; set; }

		public Decimal InputByteCount { get; set; }
		public Decimal OutputByteCount { get; set; }

		public Decimal? IncrementalLevel { get; set; }

		public DateTime GroupStartDateTimeLocal { get; set; }
		public DateTime GroupEndDateTimeLocal { get; set; }

		public List<MessageData> Messages { get; set; }
	}	
}
