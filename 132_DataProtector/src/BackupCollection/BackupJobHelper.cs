/*
 * Turns session and job data into BackupJob and InProgressBackupJob records and attaches message
 * events to them. Levels are resolved through the shared LevelDict table, and session times in
 * seconds are multiplied into milliseconds. GetGroupName and RemoveDataListTypeName normalise
 * group, policy and schedule names. GetBackupJobs maps reported jobs one to one, while
 * CreateSessionJobs builds one job per distinct client of a session, using zero counts and the
 * session's own times and finding clients through GetDistinctClientNames. NeedProcessSession
 * filters which sessions are handled, and the two AssignEvents methods attach messages either by
 * matching client and target in the text or to a single job wholesale.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Selrifen.ManagedAPI;

namespace DataProtector.BackupCollection
{
	public static class BackupJobHelper
	{
		public const int MilliSecsInSec = 1000; //millisecs in second

		/// <summary>
		/// Maps lower-case proprietary level names to a numeric code and a canonical category.
		/// GetBackupLevel looks keys up here, and an absent key throws KeyNotFoundException.
		/// </summary>
		public static readonly ConcurrentDictionary<string, Level> LevelDict =
			new ConcurrentDictionary<string, Level>(new Dictionary<string, Level>
			{
				["full"] = new Level { LevelCode = 0, CanonicalName = "Full", LevelName = "full" },
				["incr1"] = new Level { LevelCode = 1, CanonicalName = "Incremental", LevelName = "incr1" },
				["incr2"] = new Level { LevelCode = 2, CanonicalName = "Incremental", LevelName = "incr2" },
				["incr3"] = new Level { LevelCode = 3, CanonicalName = "Incremental", LevelName = "incr3" },
				["incr4"] = new Level { LevelCode = 4, CanonicalName = "Incremental", LevelName = "incr4" },
				["incr5"] = new Level { LevelCode = 5, CanonicalName = "Incremental", LevelName = "incr5" },
				["incr6"] = new Level { LevelCode = 6, CanonicalName = "Incremental", LevelName = "incr6" },
				["incr7"] = new Level { LevelCode = 7, CanonicalName = "Incremental", LevelName = "incr7" },
				["incr8"] = new Level { LevelCode = 8, CanonicalName = "Incremental", LevelName = "incr8" },
				["incr9"] = new Level { LevelCode = 9, CanonicalName = "Incremental", LevelName = "incr9" },
				["incr"] = new Level { LevelCode = 10, CanonicalName = "Incremental", LevelName = "incr" },
				["diff"] = new Level { LevelCode = 13, CanonicalName = "Differential", LevelName = "diff" },
				["snapshot"] = new Level { LevelCode = 14, CanonicalName = "Other", LevelName = "snapshot" },
				["disk_only"] = new Level { LevelCode = 15, CanonicalName = "Other", LevelName = "disk_only" },
				["disk_only_copy"] = new Level { LevelCode = 16, CanonicalName = "Other", LevelName = "disk_only_copy" },
				["trans"] = new Level { LevelCode = 18, CanonicalName = "Incremental", LevelName = "trans" },
				["mode1"] = new Level { LevelCode = 19, CanonicalName = "Other", LevelName = "mode1" },
				["mode2"] = new Level { LevelCode = 20, CanonicalName = "Other", LevelName = "mode2" },
				["mode3"] = new Level { LevelCode = 21, CanonicalName = "Other", LevelName = "mode3" },
				["mode4"] = new Level { LevelCode = 22, CanonicalName = "Other", LevelName = "mode4" },
				["mode5"] = new Level { LevelCode = 23, CanonicalName = "Other", LevelName = "mode5" },
				["mode6"] = new Level { LevelCode = 24, CanonicalName = "Other", LevelName = "mode6" },
				["mode7"] = new Level { LevelCode = 25, CanonicalName = "Other", LevelName = "mode7" },
				["delta"] = new Level { LevelCode = 26, CanonicalName = "Other", LevelName = "delta" },
				["copy"] = new Level { LevelCode = 27, CanonicalName = "Other", LevelName = "copy" },
				["max"] = new Level { LevelCode = 28, CanonicalName = "Other", LevelName = "max" },
				["other"] = new Level { LevelCode = 100, CanonicalName = "Other", LevelName = "other" },
				["consolidation"] = new Level { LevelCode = 101, CanonicalName = "Synthetic Full", LevelName = "Consolidation" },
				["restore"] = new Level { LevelCode = 102, CanonicalName = "Restore", LevelName = "Restore" },
				["replication"] = new Level { LevelCode = 103, CanonicalName = "Replication", LevelName = "Replication" }
			});

		//Get one job per distinct client name based on a session
		public static List<BackupJob> CreateSessionJobs(SessionData session, ConcurrentBag<string> dataListTypes, List<BackupJobData> sessionBackupJobData, string sessionMessages)
		{
			var backupJobs = new List<BackupJob>();
			// The returned list is never empty, so every session produces at least one job.
			var distinctClientNamesSameSession = GetDistinctClientNames(session, sessionBackupJobData, sessionMessages);
			foreach(var clientName  in distinctClientNamesSameSession)
			{
				BackupJob backupJob = new BackupJob();
				backupJob.ByteCount = 0;
				// Only Restore sessions get a Restore level; every other session type is marked
				// Other.
				backupJob.CanonicalLevel = session.Type == "Restore" ? "Restore" : "Other"; 
				backupJob.CanonicalType = "Unknown";
				backupJob.ClientName = clientName;
				backupJob.Description = session.Name;
				backupJob.ErrorCount = 0;
				backupJob.ExpirationDate = 0;
				backupJob.FileCount = 0;
				// Example: StartTimeUnix 100 and EndTimeUnix 160 give a GroupDate of 100000 and a
				// GroupDuration of 60000 milliseconds.
				backupJob.GroupDate = session.StartTimeUnix * MilliSecsInSec;
				backupJob.GroupDuration = (session.EndTimeUnix - session.StartTimeUnix) * MilliSecsInSec;
				backupJob.GroupName = GetGroupName(session.Type, session.Specification);
				backupJob.GroupSession = session.Name;
				backupJob.JobDuration = backupJob.GroupDuration;
				// The key is the session name with sequence 0, and all jobs built here for one
				// session share this key.
				backupJob.Key = backupJob.GroupSession + "_" + 0;
				if (session.Type == "Restore")
				{
					backupJob.LevelCode = LevelDict["restore"].LevelCode;
					backupJob.LevelName = LevelDict["restore"].LevelName;
				}
				else
				{
					backupJob.LevelCode = LevelDict["other"].LevelCode;
					backupJob.LevelName = LevelDict["other"].LevelName;
				}
				// Policy and schedule both come from the session specification, with any leading
				// data list type word removed.
				backupJob.PolicyName = RemoveDataListTypeName(session.Specification, dataListTypes);
				backupJob.ProprietaryType = "Unknown";
				backupJob.QueuedDate = 0;
				backupJob.ScheduleName = RemoveDataListTypeName(session.Specification, dataListTypes);
				backupJob.StartDate = session.StartTimeUnix * MilliSecsInSec;
				backupJob.TargetName = GetGroupName(session.Type, session.Specification);
				backupJob.VMInstanceUuid = "";
				backupJobs.Add(backupJob);
			}
			return backupJobs;
		}

		//Returns the sessions BackupJobs
		public static List<BackupJob> GetBackupJobs(
			List<BackupJobData> backupJobData, SessionData sessionData, ConcurrentDictionary<string, MediaDeviceData> mediaDevicesDict, ConcurrentBag<string> dataListTypes)
		{
			// Keys are numbered from 1 in list order, so the same job data order must be kept to
			// reproduce the same keys.
			int sequence = 1;
			var backupJobs = new List<BackupJob>();
			foreach (var jobData in backupJobData)
			{
				BackupJob backupJob = new BackupJob();
				// Throws KeyNotFoundException when the job's level is not in LevelDict.
				Level level = GetBackupLevel(jobData.Level, sessionData.Type);
				backupJob.ByteCount = jobData.ByteCount;
				backupJob.CanonicalLevel = level.CanonicalName;
				backupJob.CanonicalType = "Unknown";
				backupJob.ClientName = jobData.Client;
				backupJob.Comment = jobData.Description;
				backupJob.Description = jobData.Description;
				backupJob.ErrorCount = jobData.ErrorCount;
				// GetSelrifenDate turns an unset protection time into 0.
				backupJob.ExpirationDate = GetSelrifenDate(jobData.ProtectionTimeUtc);
				backupJob.FileCount = jobData.FileCount;
				backupJob.GroupDate = jobData.GroupDate * MilliSecsInSec;
				backupJob.GroupDuration = jobData.GroupDuration * MilliSecsInSec;
				backupJob.GroupName = GetGroupName(sessionData.Type, sessionData.Specification);
				backupJob.GroupSession = jobData.GroupSession;
				// Example: start 10 and end 10 fail the test, so a Duration of 5 gives 5000
				// milliseconds; start 10 and end 25 give 15000.
				backupJob.JobDuration = (jobData.EndTimeUnix > jobData.StartTimeUnix ? ((jobData.EndTimeUnix - jobData.StartTimeUnix) * MilliSecsInSec) : jobData.Duration * 1000); //if end time was not sent then we consider Duration instead of getting the substraction between EndTime and StartTime
				backupJob.Key = backupJob.GroupSession + "_" + sequence;
				backupJob.LevelCode = level.LevelCode;
				backupJob.LevelName = level.LevelName;

				backupJob.PolicyName = RemoveDataListTypeName(jobData.PolicyName, dataListTypes);
				backupJob.ProprietaryType = "Unknown";
				backupJob.QueuedDate = 0;
				backupJob.ScheduleName = RemoveDataListTypeName(jobData.ScheduleName, dataListTypes);
				backupJob.StartDate = GetSelrifenDate(jobData.StartTimeUtc);
				backupJob.TargetName = jobData.Target;

				// A media operation is added only for a named device that is present in
				// mediaDevicesDict; otherwise none is added.
				if (!string.IsNullOrEmpty(jobData.MediaDeviceName) && mediaDevicesDict.ContainsKey(jobData.MediaDeviceName))
				{
					// The operation reuses the job's key, start, duration and byte count, and
					// takes the library and host from the device entry.
					backupJob.MediaOps[backupJob.Key] = new MediaOperation
					{
						JobKey = backupJob.Key,
						StartDate = backupJob.StartDate,
						Duration = backupJob.JobDuration,
						ByteCount = backupJob.ByteCount,
						DeviceName = jobData.MediaDeviceName,
						LibraryName = mediaDevicesDict[jobData.MediaDeviceName].LibraryName,
						MediaServerName = mediaDevicesDict[jobData.MediaDeviceName].HostName,
						Operation = "WRITE"
					};
				}
				backupJobs.Add(backupJob);
				sequence++;
			}
			return backupJobs;
		}

		//Returns the sessions InProgressBackupJobs
		public static List<InProgressBackupJob> GetInProgressBackupJobs(List<BackupJobData> backupJobData, SessionData sessionData)
		{
			int sequence = 1;
			var inProgressJobs = new List<InProgressBackupJob>();
			foreach (var jobData in backupJobData)
			{
				InProgressBackupJob inProgressBackupJob = new InProgressBackupJob();
				// The key follows the same GroupSession_sequence form as GetBackupJobs, with the
				// sequence starting at 1.
				inProgressBackupJob.Key = jobData.GroupSession + "_" + sequence;
				Level level = GetBackupLevel(jobData.Level, sessionData.Type);
				inProgressBackupJob.LevelCode = level.LevelCode;
				inProgressBackupJob.ProprietaryLevel = level.LevelName;
				inProgressBackupJob.CanonicalLevel = level.CanonicalName;
				inProgressBackupJob.ByteCount = jobData.ByteCount;
				inProgressBackupJob.ClientName = jobData.Client;
				inProgressBackupJob.TargetName = jobData.Target;
				inProgressBackupJob.Description = jobData.Description;
				inProgressBackupJob.StartDateTime = GetSelrifenDate(jobData.StartTimeUtc);
				// Duration stays in seconds here, unlike the millisecond group values below.
				inProgressBackupJob.BackupDurationSeconds = jobData.Duration;
				// No queue time is known, so the queued time equals the start and the queued
				// duration is zero.
				inProgressBackupJob.QueuedDateTime = inProgressBackupJob.StartDateTime;
				inProgressBackupJob.QueuedDurationSeconds = 0;
				inProgressBackupJob.ExpirationDate = GetSelrifenDate(jobData.ProtectionTimeUtc);
				// Statuses outside the four handled by GetInProgressJobStatus become Unknown and
				// are logged.
				inProgressBackupJob.Status = GetInProgressJobStatus(jobData.Status);
				inProgressBackupJob.GroupDateTime = jobData.GroupDate * MilliSecsInSec;
				// Like GroupDateTime just above, this value is scaled to milliseconds.
				inProgressBackupJob.GroupDuration = jobData.GroupDuration * MilliSecsInSec;
				inProgressBackupJob.ProprietaryType = "Unknown";
				inProgressBackupJob.CanonicalType = "Unknown";
				inProgressJobs.Add(inProgressBackupJob);
				sequence++;
			}
			return inProgressJobs;
		}

		//Returns the sessions BackupJobs from scheduled sessions
		public static List<InProgressBackupJob> GetScheduledBackupJobs(List<ScheduledBackupSpecificationData> specifications)
		{
			var inProgressJobs = new List<InProgressBackupJob>();
			// The counter is shared across all specifications, so keys carry a running number over
			// the whole list, starting at 1.
			var sequence = 0;
			foreach (var specification in specifications)
			{
				foreach (var clientTargetInfo in specification.ClientTargetInfo)
				{
					sequence++;
					InProgressBackupJob inProgressBackupJob = new InProgressBackupJob();
					// Example: the first client and target pair of specification Nightly gets
					// Nightly, then the start formatted as yyyyMMdd_HH_mm, then _#1.
					inProgressBackupJob.Key = $"{specification.Name}_{specification.StartTimeUtc.ToString("yyyyMMdd_HH_mm")}_#{sequence}";
					// The level name other never reaches the full branch of GetBackupLevel, so the
					// empty session type has no effect.
					Level level = GetBackupLevel("other", string.Empty);
					inProgressBackupJob.LevelCode = level.LevelCode;
					inProgressBackupJob.ProprietaryLevel = level.LevelName;
					inProgressBackupJob.CanonicalLevel = level.CanonicalName;
					inProgressBackupJob.ClientName = clientTargetInfo.ClientName;
					inProgressBackupJob.TargetName = clientTargetInfo.TargetName;
					inProgressBackupJob.Description = specification.Name;
					inProgressBackupJob.StartDateTime = GetSelrifenDate(specification.StartTimeUtc);
					// Future jobs have not run: duration, expiration and group duration are zero,
					// and the group time equals the start.
					inProgressBackupJob.BackupDurationSeconds = 0;
					inProgressBackupJob.QueuedDateTime = inProgressBackupJob.StartDateTime;
					inProgressBackupJob.QueuedDurationSeconds = 0;
					inProgressBackupJob.ExpirationDate = 0;
					inProgressBackupJob.Status = "Future";
					inProgressBackupJob.GroupDateTime = inProgressBackupJob.StartDateTime;
					inProgressBackupJob.GroupDuration = 0;
					inProgressBackupJob.ProprietaryType = "Unknown";
					inProgressBackupJob.CanonicalType = "Unknown";
					inProgressJobs.Add(inProgressBackupJob);
				}
			}
			return inProgressJobs;
		}

		/// <summary>
		/// A case-sensitive match on five session types; any other type is skipped.
		/// </summary>
		public static bool NeedProcessSessionByType(SessionData session)
		{
			return
				session.Type == "Backup" ||
				session.Type == "Consolidation" ||
				session.Type == "Copy" ||
				session.Type == "Replication" ||
				session.Type == "Restore";
		}

		/// <summary>
		/// A session is handled only if its type passes NeedProcessSessionByType and its status is
		/// one of these five exact strings.
		/// </summary>
		public static bool NeedProcessSession(SessionData session)
		{
			return
				NeedProcessSessionByType(session) &&
				(session.Status == "Completed" ||
				session.Status == "Completed/Errors" ||
				session.Status == "Completed/Failures" ||
				session.Status == "Failed" ||
				session.Status == "In Progress");
		}

		public static void AssignEventsToJobs(List<BackupJob> sessionBackupJobs, List<MessageData> messages, bool ignoreNormalSeverityMessages)
		{
			//parse client names from backup jobs & create patterns
			Dictionary<string, List<string>> clientNames = new Dictionary<string, List<string>>();
			// Builds one regex per job, grouped by client name. The target group captures the run
			// of non-space characters after the client name and a colon or whitespace. Example:
			// client host1 and the text host1:/data ok capture /data.
			foreach (var bj in sessionBackupJobs)
			{
				var pattern = $"{bj.ClientName}[:\\s](?<target>[\\S]+)";
				if (!clientNames.ContainsKey(bj.ClientName))
					clientNames.Add(bj.ClientName, new List<string> { pattern });
				else
					clientNames[bj.ClientName].Add(pattern);
			}

			//Event messages should be assigned to jobs
			foreach (var message in messages)
			{
				// Normal-severity messages are dropped only when the caller asks for it.
				if (ignoreNormalSeverityMessages && message.Severity == MessageSeverity.Normal)
					continue;

				BackupJob backupJob = null;
				//for messages having client or target empty we match our own formats
				if (string.IsNullOrEmpty(message.Client) || string.IsNullOrEmpty(message.Target))
				{
					// Only messages missing a client or a target are searched; a message with both
					// already set is not assigned by this method.
					foreach (var client in clientNames.Keys)
					{
						foreach (var patten in clientNames[client])
						{
							IDictionary<string, string> capturedValues;
							uint errorPosition;
							if (RegExUtility.GetNamedGroup(message.Text, patten, out capturedValues, out errorPosition))
							{
								// The message is updated in place with the matched client and the
								// captured target, even if no job then matches.
								message.Client = client;
								if (capturedValues.ContainsKey("target"))
									message.Target = capturedValues["target"];
								// Slashes are stripped and case is ignored on both sides, so a
								// message target /data matches a job target \data or DATA.
								backupJob = sessionBackupJobs.FirstOrDefault(bj =>
									bj.ClientName.Equals(message.Client, StringComparison.InvariantCultureIgnoreCase) &&
									RemoveSlashes(bj.TargetName).Equals(RemoveSlashes(message.Target), StringComparison.InvariantCultureIgnoreCase));
								// The first job found stops both loops; without a match, the next
								// pattern and then the next client are tried.
								if (backupJob != null)
									break;
							}
						}
						if (backupJob != null)
							break;
					}
				}
				// Matched messages become events with no client names stripped.
				if (backupJob != null)
				{
					//Create event that will be assigned to the job
					BackupEvent backupEvent = EventMessageHelper.CreateEventFromMessageData(message, null);
					backupJob.BackupEvent.Add(backupEvent);
				}
			}
		}

		/// <summary>
		/// Attaches every message, apart from skipped normal-severity ones, to the one given job
		/// without any client or target matching.
		/// </summary>
		public static void AssignEventsToBackupJob(BackupJob backupJob, List<MessageData> messages, bool ignoreNormalSeverityMessages, List<string> distinctClientNamesSameSession = null)
		{
			//event message client name might include the string on clientNamesToRemoveFromMessageClient, that might be host.domain meanwhile DataProtector only have host
			List<string> clientNamesToRemoveFromMessageClient = null;
			// With a single client, or no list given, the list stays null and nothing is stripped
			// from the message client.
			if(distinctClientNamesSameSession?.Count > 1) //remove all ClientNames except clientName
			{
				// The other client names of the session pass through GetClientNameWithoutDomain,
				// leaving out this job's own client.
				clientNamesToRemoveFromMessageClient = distinctClientNamesSameSession.Where(x => x != backupJob.ClientName).Select(x => EventMessageHelper.GetClientNameWithoutDomain(x)).ToList();
			}

			foreach (var message in messages)
			{
				if (ignoreNormalSeverityMessages && message.Severity == MessageSeverity.Normal)
					continue;

				BackupEvent backupEvent = EventMessageHelper.CreateEventFromMessageData(message, clientNamesToRemoveFromMessageClient);
				backupJob.BackupEvent.Add(backupEvent);
			}
		}

		/// <summary>
		/// Any status other than Pending or Running, in any case, counts as complete, including
		/// unknown statuses.
		/// </summary>
		public static bool IsJobComplete(BackupJobData backupJobData)
		{
			return !(
				backupJobData.Status.Equals("Pending", StringComparison.InvariantCultureIgnoreCase) ||
				backupJobData.Status.Equals("Running", StringComparison.InvariantCultureIgnoreCase));
		}

		public static long GetSelrifenDate(DateTime dateTimeUtc)
		{
			// A default DateTime stands for an unset value and maps to 0 instead of being
			// converted.
			if (dateTimeUtc != default(DateTime))
			{
				return dateTimeUtc.ToSelrifenDate();
			}
			return 0;
		}

		/// <summary>
		/// Full levels are reclassified by session type: full in a Consolidation session maps to
		/// consolidation (101), and in a Copy session to copy (27). Other levels are lower-cased
		/// first, so INCR2 gives incr2 with code 2; the full test itself is case-sensitive.
		/// </summary>
		public static Level GetBackupLevel(string proprietaryLevel, string sessionType)
		{
			if (proprietaryLevel == "full")
			{
				if (sessionType == "Consolidation")
				{
					return LevelDict["consolidation"];
				}
				if (sessionType == "Copy")
				{
					return LevelDict["copy"];
				}
			}
			return LevelDict[proprietaryLevel.ToLower()];
		}

		/// <summary>
		/// Example: Restore gives Restore, Backup with specification S gives S, and Copy with S
		/// gives Copy-S. The type tests ignore case.
		/// </summary>
		public static string GetGroupName(string sessionType, string sessionSpecification)
		{
			if (sessionType.Equals("Restore", StringComparison.InvariantCultureIgnoreCase))
			{
				return sessionType;
			}
			if (sessionType.Equals("Backup", StringComparison.InvariantCultureIgnoreCase))
			{
				return sessionSpecification;
			}
			return sessionType + "-" + sessionSpecification;
		}

		private static string RemoveSlashes(string str)
		{
			return str.Replace("\\", "").Replace("/", "");
		}

		/// <summary>
		/// Example: with FS in dataListTypes, FS nightly becomes nightly. A specification without a
		/// space, or whose first word's upper-case form is not in the bag, comes back unchanged.
		/// </summary>
		public static string RemoveDataListTypeName(string specification, ConcurrentBag<string> dataListTypes)
		{
			if (!specification.Contains(" ")) // If no empty space, there isnt a name to remove
			{
				return specification;
			}

			string dataListName = specification.Split(' ')[0];

			// The first word is compared in upper case, so bag entries must be upper case to
			// match.
			if (dataListTypes.Contains(dataListName.ToUpper()))
			{
				specification = specification.Replace(dataListName, string.Empty).TrimStart(); // .TrimStart() removes empty spaces.
			}

			return specification;
		}

		public static string GetInProgressJobStatus(string sourceStatus)
		{
			// Matching ignores case: Completed becomes SuccessIP, Failed or Aborted become
			// FailedIP, and Running and Pending keep their names.
			if (sourceStatus.Equals("Completed", StringComparison.InvariantCultureIgnoreCase))
			{
				return "SuccessIP";
			}
			else if (sourceStatus.Equals("Failed", StringComparison.InvariantCultureIgnoreCase) || sourceStatus.Equals("Aborted", StringComparison.InvariantCultureIgnoreCase))
			{
				return "FailedIP";
			}
			else if (sourceStatus.Equals("Running", StringComparison.InvariantCultureIgnoreCase))
			{
				return "Running";
			}
			else if (sourceStatus.Equals("Pending", StringComparison.InvariantCultureIgnoreCase))
			{
				return "Pending";
			}
			else
			{
				Logger.LogError("Unexpected job status: {0}", sourceStatus);
				return "Unknown";
			}
		}

		/// <summary>
		/// Tries three sources in turn: the distinct Client values of the job data, a client name
		/// parsed from the session message, and the session host name, with Unknown as the last
		/// fallback. The returned list is never empty.
		/// </summary>
		internal static List<string> GetDistinctClientNames(SessionData session, List<BackupJobData> sessionBackupJobData, string sessionMessage)
		{
			if (sessionBackupJobData?.Count > 0)
			{
				return sessionBackupJobData.Select(it => it.Client).Distinct().ToList();
			}
			if (!string.IsNullOrWhiteSpace(sessionMessage))
			{
				// Each entry is either a regex whose named group holds the name, or a literal
				// marker after which the name runs up to a separator. The first entry that yields
				// a name wins.
				foreach (var pair in SessionMessagesForClientName)
				{
					if (pair.Value.pattern)
					{
						var re = Regex.Match(sessionMessage, pair.Key);
						if (re.Success)
						{
							// An expression of the form G1->G2 returns group G1 only when it
							// contains group G2, ignoring case; otherwise the next entry is tried.
							if (pair.Value.expression.Contains("->"))
							{
								var values = pair.Value.expression.Split(new string[] { "->" }, StringSplitOptions.RemoveEmptyEntries);
								if (values.Length == 2 && re.Groups[values[0]].Value.ToLower().Contains(re.Groups[values[1]].Value.ToLower()))
									return new List<string> { re.Groups[values[0]].Value };
							}
							else
							{
								var clientName = re.Groups[pair.Value.expression].Value;
								if (!string.IsNullOrWhiteSpace(clientName))
									return new List<string> { clientName };
							}
						}
					}
					else
					{
						var index = sessionMessage.IndexOf(pair.Key);
						if (index >= 0)
						{
							// Example: the marker Deduplication Statistics for, found in
							// Deduplication Statistics for host1: ..., leaves host1: ..., which
							// splits on the colon to host1.
							var splits = sessionMessage.Substring(index + pair.Key.Length).Split(new string[] { pair.Value.expression }, StringSplitOptions.None);
							// At least one separator must follow, and the piece before it must not
							// be blank.
							if (splits.Length > 1 && !string.IsNullOrWhiteSpace(splits[0]) && splits[0] != pair.Key)
								return new List<string> { splits[0] };
						}
					}
				}
			}
			if (!string.IsNullOrEmpty(session.HostName))
				return new List<string> { session.HostName };
			return new List<string> { "Unknown" }; //workaround to missing inprogress jobs
		}
		/// <summary>
		/// Keys are the search text, pattern tells whether the key is a regex, and expression is a
		/// group name, a G1-&gt;G2 pair or a literal separator.
		/// </summary>
		private static readonly Dictionary<string, (bool pattern, string expression)> SessionMessagesForClientName = new Dictionary<string, (bool pattern, string expression)> {
			{ "Deduplication Statistics for ", // Not all message returns computer name value.
				(pattern: false,
				expression: ":")
			},
			{ "Mailbox Databases selected for backup on server ",
				(pattern: false,
				expression: Environment.NewLine)
			},
			{ @"Lost connection to (?<G1>.+) named \""(?<G2>.+)\""[\r\n\s]*on host(\s)*(?<G3>.+)\.",
				(pattern: true,
				expression: "G3")
			}, // contains full java/db/. Should return the server name is the last val, If there isn't more info. Then it handle ClientName:TargetName by itself.
			{ @"Cannot connect to inet for starting of OB2BAR application (?<G1>.+)[\r\n\s]*on host(\s)*\""(?<G2>.+)\"".",
				(pattern: true,
				expression: "G2")
			}, // contains full java/db/. Should return the server name is the last val, If there isn't more info. Then it handle ClientName:TargetName by itself.
			{ @"@(?<G1>.+) ""(.+(?<G2>.{5}))""",
				(pattern: true,
				expression: "G1->G2")
			}
		};
	}
}
