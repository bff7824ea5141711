/*
 * Converts BackupJobData rows into the Selrifen API's BackupJob and InProgressBackupJob records,
 * one output per input and in input order. Each row gets a unique key, a description, a level
 * resolved from its job description or type, a media type, and dates converted from the server
 * time zone to UTC and then to the API's date form. For completed jobs, messages become
 * BackupEvent entries through CreateJobEventFromMessageData, and only those with a nonzero
 * ErrorSet are kept. When a job has no messages, one status event is built instead. LevelDict
 * supplies the shared level templates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;

namespace OEM
{
	public static class BackupJobHelper
	{
		/// <summary>
		/// Four level templates keyed by short name. GetLevel returns these entries directly, while
		/// CreateOtherLevel copies the code and canonical name of the "other" entry.
		/// </summary>
		public static Dictionary<string, Level> LevelDict = new Dictionary<string, Level>()
		{
			{"full", new Level() { LevelCode = 0, CanonicalName = CanonicalLevel.Full, LevelName = "full" } },
			{"incr", new Level() { LevelCode = 1, CanonicalName = CanonicalLevel.Incremental, LevelName = "incr" } },
			{"archivelog", new Level() { LevelCode = 3, CanonicalName = CanonicalLevel.Archival, LevelName = "archivelog" } },
			{"other", new Level() { LevelCode = 100, CanonicalName = CanonicalLevel.Other, LevelName = "other" } },
		};

		private static class CanonicalLevel
		{
			//0
			public const string Full = "Full";
			//1
			public const string Incremental = "Incremental";
			//3
			public const string Archival =  "Archival";
			//100
			public const string Other = "Other";
		}

		/// <summary>
		/// Requires non-null Messages on every row, a non-null ExecutionId whenever JobName is set,
		/// and a non-null Status when Messages is empty.
		/// </summary>
		public static List<BackupJob> GetBackupJobs(IEnumerable<BackupJobData> backupJobData, TimeZoneInfo serverTimeZone)
		{
			var result = new List<BackupJob>();

			foreach (var bjd in backupJobData)
			{
				var backupJob = new BackupJob();

				if (!string.IsNullOrEmpty(bjd.JobName))
				{
					// Execution ids of other lengths are shown as dash-separated hex.
					var sExecutionId = bjd.ExecutionId.Length == 16
						? new Guid(bjd.ExecutionId).ToString()
						: BitConverter.ToString(bjd.ExecutionId);

					// Guid.NewGuid makes every key unique, so converting the same row twice gives
					// two different keys. Named jobs key on name and execution id, and the others
					// on SessionKey.
					backupJob.Key = string.Format("{0}_{1}_{2}_{3}", bjd.JobName, sExecutionId, bjd.DbName, Guid.NewGuid());
					backupJob.Description = string.Format("Job Type: {2}, DB Name: {0}, Execution Id: {1}", bjd.DbName, sExecutionId, bjd.JobType);
					backupJob.Description = "Job Name: " + bjd.JobName + ", " + backupJob.Description;
					// Every row from one execution shares this GroupSession, so rows can be
					// grouped by execution.
					backupJob.GroupSession = sExecutionId;
					backupJob.GroupName = bjd.JobName;
				}
				else
				{
					backupJob.Key = string.Format("{0}_{1}_{2}", bjd.SessionKey, bjd.DbName, Guid.NewGuid());
					backupJob.Description = string.Format("Job Type: {2}, DB Name: {0}, Session Key: {1}", bjd.DbName, bjd.SessionKey, bjd.JobType);
					// Without a job name, rows are grouped by session key and GroupName is left
					// unset.
					backupJob.GroupSession = bjd.SessionKey.ToString();
				}
				

				// Only messages that carry an error code get a nonzero ErrorSet, so plain
				// informational messages are dropped. A job whose messages are all informational
				// ends up with no events at all.
				foreach (MessageData message in bjd.Messages)
				{
					BackupEvent jobEvent = CreateJobEventFromMessageData(message, serverTimeZone);
					var errorSet = jobEvent.ErrorSet;
					if (errorSet != 0)
						backupJob.BackupEvent.Add(jobEvent);
				}

				//If no Messages are present create a message with successful or failed status
				if (bjd.Messages.Count() == 0)
				{
					var be = new BackupEvent { ErrorCount = 0, ErrorSet = 0 };

					// The status is matched by case-insensitive prefix, so "Failed with errors"
					// also counts as one error. It uses the same 16384 ErrorSet value that coded
					// messages receive.
					if (bjd.Status.StartsWith("FAILED", StringComparison.InvariantCultureIgnoreCase) 
						|| bjd.Status.StartsWith("ERROR", StringComparison.InvariantCultureIgnoreCase))
					{						
						be.ErrorSet = 16384L;
						be.ErrorCount = 1;
					}

					// For example, Status "COMPLETED" gives the text "Backup COMPLETED" with zero
					// errors.
					be.MessageText = "Backup " + bjd.Status;
					be.EventDate = SelrifenUtils.ToSelrifenDate(SelrifenUtils.ConvertTimeToUtc(bjd.StartDateTimeLocal, serverTimeZone));
					be.ProprietaryErrorCode = string.Empty;
					backupJob.BackupEvent.Add(be);
				}

				// For example, three kept error events of one each give 3, while a synthesized
				// success event adds 0.
				backupJob.ErrorCount = backupJob.BackupEvent.Sum(be => be.ErrorCount); 

				// A decimal-to-long cast drops the fraction and throws OverflowException beyond
				// long's range. Bytes backed up come from the input count, and bytes compressed
				// from the output count.
				backupJob.ByteCount = (long)bjd.InputByteCount;
				backupJob.BytesBackedUp = (long)bjd.InputByteCount;
				backupJob.BytesCompressed = (long)bjd.OutputByteCount;

				// Completed jobs take their level from JobDescription and fall back to InputType.
				var level = GetLevel(bjd.JobDescription, bjd.InputType);

				backupJob.LevelCode = level.LevelCode;
				backupJob.LevelName = level.LevelName;
				backupJob.CanonicalLevel = level.CanonicalName;
				backupJob.ClientName = bjd.HostName;
				backupJob.TargetName = bjd.DbName;

				// A missing ProtectionTime leaves ExpirationDate null instead of converting a
				// default date.
				backupJob.ExpirationDate = bjd.ProtectionTime.HasValue
					? (long?)SelrifenUtils.ToSelrifenDate(SelrifenUtils.ConvertTimeToUtc(bjd.ProtectionTime.Value, serverTimeZone))
					: null;
				backupJob.GroupDate = SelrifenUtils.ToSelrifenDate(SelrifenUtils.ConvertTimeToUtc(bjd.GroupStartDateTimeLocal, serverTimeZone));
				// Durations are truncated whole milliseconds of the local-time difference. For
				// example, a span of 90.5 seconds gives 90500.
				backupJob.GroupDuration = (long)(bjd.GroupEndDateTimeLocal - bjd.GroupStartDateTimeLocal).TotalMilliseconds;
				backupJob.StartDate = SelrifenUtils.ToSelrifenDate(SelrifenUtils.ConvertTimeToUtc(bjd.StartDateTimeLocal, serverTimeZone));
				backupJob.JobDuration = (long)(bjd.EndDateTimeLocal - bjd.StartDateTimeLocal).TotalMilliseconds;
				// The queued date equals the start date, so no queue time is reported.
				backupJob.QueuedDate = backupJob.StartDate;

				// An empty device type falls back to File's string value, so GetCanonicalType
				// always receives a non-null string.
				backupJob.ProprietaryType = string.IsNullOrEmpty(bjd.OutputDeviceType)
					? BackupJob.CanonicalTypes.File.GetStringValue()
					: bjd.OutputDeviceType;

				backupJob.CanonicalType  = GetCanonicalType(backupJob.ProprietaryType);

				result.Add(backupJob);
			}

			return result;
		}

		/// <summary>
		/// Uses the same key and description scheme as GetBackupJobs, but also sets a mapped
		/// Status, takes the level from JobDescription and then JobType, and measures durations in
		/// whole seconds. This method attaches no events.
		/// </summary>
		public static List<InProgressBackupJob> GetInProgressBackupJobs(IEnumerable<BackupJobData> backupJobData, TimeZoneInfo serverTimeZone)
		{
			var result = new List<InProgressBackupJob>();

			foreach (var bjd in backupJobData)
			{
				var backupJob = new InProgressBackupJob();

				if (!string.IsNullOrEmpty(bjd.JobName))
				{
					var sExecutionId = bjd.ExecutionId.Length == 16
						? new Guid(bjd.ExecutionId).ToString()
						: BitConverter.ToString(bjd.ExecutionId);

					backupJob.Key = string.Format("{0}_{1}_{2}_{3}", bjd.JobName, sExecutionId, bjd.DbName, Guid.NewGuid());
					backupJob.Description = string.Format("Job Type: {2}, DB Name: {0}, Execution Id: {1}", bjd.DbName, sExecutionId, bjd.JobType);
					backupJob.Description = "Job Name: " + bjd.JobName + ", " + backupJob.Description;
					backupJob.GroupName = bjd.JobName;
				}
				else
				{
					backupJob.Key = string.Format("{0}_{1}_{2}", bjd.SessionKey, bjd.DbName, Guid.NewGuid());
					backupJob.Description = string.Format("Job Type: {2}, DB Name: {0}, Session Key: {1}", bjd.DbName, bjd.SessionKey, bjd.JobType);
					}

				foreach (MessageData message in bjd.Messages)
				{
					CreateJobEventFromMessageData(message, serverTimeZone);
				}

				var level = GetLevel(bjd.JobDescription, bjd.JobType);

				backupJob.LevelCode = level.LevelCode;
				backupJob.ProprietaryLevel = level.LevelName;
				backupJob.CanonicalLevel = level.CanonicalName;
				backupJob.ByteCount = (long)bjd.InputByteCount;
				backupJob.ClientName = bjd.HostName;
				backupJob.TargetName = bjd.DbName;
				backupJob.StartDateTime = SelrifenUtils.ToSelrifenDate(SelrifenUtils.ConvertTimeToUtc(bjd.StartDateTimeLocal, serverTimeZone));
				// TotalSeconds is truncated, so a run of 90.9 seconds gives 90.
				backupJob.BackupDurationSeconds = (long)(bjd.EndDateTimeLocal - bjd.StartDateTimeLocal).TotalSeconds;
				backupJob.QueuedDateTime = backupJob.StartDateTime;
				backupJob.QueuedDurationSeconds = 0;
				backupJob.ExpirationDate = bjd.ProtectionTime.HasValue
					? (long?)SelrifenUtils.ToSelrifenDate(SelrifenUtils.ConvertTimeToUtc(bjd.ProtectionTime.Value, serverTimeZone))
					: null;
				// See GetInProgressJobStatus for how source statuses map to these values.
				backupJob.Status = GetInProgressJobStatus(bjd.Status);
				backupJob.GroupDateTime = SelrifenUtils.ToSelrifenDate(SelrifenUtils.ConvertTimeToUtc(bjd.GroupStartDateTimeLocal, serverTimeZone));
				backupJob.GroupDuration = (long)(bjd.GroupEndDateTimeLocal - bjd.GroupStartDateTimeLocal).TotalSeconds;

				backupJob.ProprietaryType = string.IsNullOrEmpty(bjd.OutputDeviceType)
					? BackupJob.CanonicalTypes.File.GetStringValue()
					: bjd.OutputDeviceType;

				backupJob.CanonicalType = GetCanonicalType(backupJob.ProprietaryType);

				result.Add(backupJob);
			}

			return result;
		}

		/// <summary>
		/// Uppercases the status with the current culture. COMPLETED, SUCCEEDED and RUNNING match
		/// by prefix, while FAILED, ERROR, SCHEDULED and WAITING must match exactly. For example,
		/// "Completed with warnings" gives SuccessIP, but "FAILED WITH ERRORS" is logged and
		/// returns UNKNOWN. Requires a non-null status.
		/// </summary>
		private static string GetInProgressJobStatus(string sourceStatus)
		{
			sourceStatus = sourceStatus.ToUpper();

			if (sourceStatus.StartsWith("COMPLETED") || sourceStatus.StartsWith("SUCCEEDED"))
				return "SuccessIP";

			if (sourceStatus == "FAILED" || sourceStatus == "ERROR")
				return "FailedIP";

			if (sourceStatus == "SCHEDULED" || sourceStatus == "WAITING")
				return "Pending";

			if (sourceStatus.StartsWith("RUNNING"))
				return "Running";

			Logger.LogError("Unexpected job status: {0}", sourceStatus);
			return "UNKNOWN";
		}

		/// <summary>
		/// Converts the message's local time to UTC with the server time zone before formatting the
		/// event date. A present ErrorCode is copied as text and counts as one error.
		/// </summary>
		public static BackupEvent CreateJobEventFromMessageData(MessageData message, TimeZoneInfo serverTimeZone)
		{
			var jobEvent = new BackupEvent();

			jobEvent.MessageText = message.Text;
			jobEvent.EventDate = SelrifenUtils.ToSelrifenDate(SelrifenUtils.ConvertTimeToUtc(message.DateTimeLocal, serverTimeZone));
			
			// Messages without an error code get zero error fields; others are marked as errors.
			if (!message.ErrorCode.HasValue)
			{
				jobEvent.ErrorCount = 0;
				jobEvent.ProprietaryErrorCode = "";
				jobEvent.ErrorSet = 0;
			}
			else
			{
				jobEvent.ErrorCount = 1;
				jobEvent.ProprietaryErrorCode = message.ErrorCode.Value.ToString();
				jobEvent.ErrorSet = 16384L;
			}

			return jobEvent;
		}

		/// <summary>
		/// A non-empty JobDescription always decides the level and jobType is then never consulted.
		/// Known descriptions map to their templates, and any other description becomes an Other
		/// level named after it in lowercase. For example, "Nightly Backup" gives code 100,
		/// canonical Other and name "nightly backup". When both arguments are empty, the shared
		/// "other" entry is returned.
		/// </summary>
		private static Level GetLevel(string jobDescription, string jobType)
		{
			if (!string.IsNullOrEmpty(jobDescription))
			{
				if ("Archived Logs Backup".Equals(jobDescription, StringComparison.InvariantCultureIgnoreCase))
					return LevelDict["archivelog"];
				else if ("ORCL Incr Database Backup".Equals(jobDescription, StringComparison.InvariantCultureIgnoreCase))
					return LevelDict["incr"];
				else if ("Whole Database Backup".Equals(jobDescription, StringComparison.InvariantCultureIgnoreCase))
					return LevelDict["full"];
				else
				{
					var otherLevel = CreateOtherLevel(jobDescription.ToLowerInvariant());
					return otherLevel;
				}
			}
			
			if (!string.IsNullOrEmpty(jobType))
			{
				// based on 'jobType'
				if ("ARCHIVELOG".Equals(jobType, StringComparison.InvariantCultureIgnoreCase))
					return LevelDict["archivelog"];
				else if ("DB INCR".Equals(jobType, StringComparison.InvariantCultureIgnoreCase))
					return LevelDict["incr"];
				else if ("DB FULL".Equals(jobType, StringComparison.InvariantCultureIgnoreCase))
					return LevelDict["full"];
				else
				{
					var otherLevel = CreateOtherLevel(jobType.ToLowerInvariant());
					return otherLevel;
				}
			}

			return LevelDict["other"];
		}

		/// <summary>
		/// Returns a new Level, so the supplied name never overwrites the shared "other" template
		/// in LevelDict.
		/// </summary>
		private static Level CreateOtherLevel(string levelName)
		{
			var template = LevelDict["other"];
			return new Level() { LevelCode = template.LevelCode, CanonicalName = template.CanonicalName, LevelName = levelName };
		}

		/// <summary>
		/// Returns JobType in uppercase and requires a non-null JobType.
		/// </summary>
		private static string GetTargetName(BackupJobData bjd)
		{
			return bjd.JobType.ToUpper();
		}

		/// <summary>
		/// Compares the media type in uppercase. DISK gives Disk, SBT_TAPE gives Tape, and "*" or
		/// any other value gives File.
		/// </summary>
		private static string GetCanonicalType(string proprietaryMediaType)
		{
			switch (proprietaryMediaType.ToUpper())
			{
				case "DISK":
					return BackupJob.CanonicalTypes.Disk.GetStringValue();
				case "SBT_TAPE":
					return BackupJob.CanonicalTypes.Tape.GetStringValue();
				case "*":
				default:
					return BackupJob.CanonicalTypes.File.GetStringValue();
			}
		}
	}
}
