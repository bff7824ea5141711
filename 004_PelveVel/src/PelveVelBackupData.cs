/*
 * Holds one backup or restore job in the form the plugin reports, built by Populate from a
 * CvBackupData or CvRestoreData. Populate converts epoch-second dates through ConvertEpochTime and
 * ToSelrifenDate and copies sizes and names. It derives a group name and a policy name, and for
 * virtual machine backups it rekeys the job by VM. PostProcess can later overwrite the key,
 * client, target and group from bracketed fields in a message. The status helpers all start from
 * jobstatus, which may hold either words or digit strings.
 */
using Selrifen.ManagedAPI;
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace PelveVel
{
	public class PelveVelBackupData
	{
		public string key { get; set; }

		public long jobid { get; set; }

		public long startdate { get; set; }

		public long completedate { get; set; }

		public long queueddate { get; set; }

		public long expirationdate { get; set; }

		public string description { get; set; }

		public int jobsession { get; set; }

		public long bytecount { get; set; }

		public long byteprotected { get; set; }

		public long bytebackedup { get; set; }

		public long filecount { get; set; }

		public string canonicallevel { get; set; }

		public string levelname { get; set; }

		public int levelcode { get; set; }

		public string clientname { get; set; }

		public string clientdisplayname { get; set; }

		public string NodeName { get; set; }

		public string hostname { get; set; }

		public ErrorSet errorset { get; set; }

		public int errorcount { get; set; }

		public int jobduration { get; set; }

		public string targetname { get; set; }

		public string targetnameV2 { get; set; }

		public string instance { get; set; }

		public string mediaAgent { get; set; }

		public string devicenames { get; set; }

		public string volumenames { get; set; }

		public string librarynames { get; set; }

		public string groupname { get; set; }

		public string groupsession { get; set; }

		public string groupsessionVM { get; set; }

		public long groupduration { get; set; }

		public long groupdate { get; set; }

		public int groupid { get; set; }

		public string note { get; set; }

		public string jobstatus { get; set; }

		public string jobfailedreason { get; set; }

		public string PolicyName { get; set; }

		public string ScheduleName { get; set; }

		public string ProprietaryType { get; set; }

		public long ParentJobId { get; set; }

		public string VMName { get; set; }

		public long VMSizeBytes { get; set; }

		public string VMChildJobFailureReason { get; set; }

		public string Encryption { get; set; }

		public string Immutable { get; set; }

		public string PhysicalNode { get; set; }

		public string StoragePolicy { get; set; }

		public int? DataVerificationStatusId { get; set; }

		public string CopyName { get; set; }

		public int? CopyRetention { get; set; }

		public long? CopyExpireDate { get; set; }

		public string OperationType { get; set; }

		/// <summary>
		/// A child job has a non-zero parent id that differs from its own id. With jobid 501, a
		/// ParentJobId of 500 gives true, while 0 or 501 gives false.
		/// </summary>
		public bool IsVMChildJob()
		{
			if (ParentJobId != 0 && ParentJobId != jobid)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Turns ids 1 to 6 into text. A missing id, 0 or any other number gives an empty string.
		/// </summary>
		public string GetDataVerificationStatus()
		{
			if (DataVerificationStatusId.HasValue)
			{
				switch (DataVerificationStatusId.GetValueOrDefault())
				{
				case 0:
					return string.Empty;
				case 1:
					return "Verification Expired";
				case 2:
					return "Do not Verify";
				case 3:
					return "Picked for Verification";
				case 4:
					return "Partially Verified";
				case 5:
					return "Successful";
				case 6:
					return "Failed";
				}
			}
			return string.Empty;
		}

		public bool IsVMWareJob()
		{
			return !string.IsNullOrEmpty(VMName);
		}

		/// <summary>
		/// Normalises jobstatus to a digit id and accepts either the word or the digit, so "Failed"
		/// and "2" both give "2". "Successful" maps to "0" and "Success" to "1". Null and unlisted
		/// text, including "0" itself, fall back to "0".
		/// </summary>
		public string GetPelvevelJobStatusId()
		{
			string status;
			if ((status = jobstatus) != null)
			{
				switch (status)
				{
				case "Successful":
					return "0";
				case "Success":
				case "1":
					return "1";
				case "Failed":
				case "2":
					return "2";
				case "PartialSuccess":
				case "3":
					return "3";
				case "Killed":
				case "4":
					return "4";
				case "Stopped":
				case "5":
					return "5";
				case "Interrupted":
				case "6":
					return "6";
				case "Failed to Start":
				case "9":
					return "9";
				}
			}
			return "0";
		}

		/// <summary>
		/// Turns the normalised id back into a word. An unlisted raw status is described as
		/// "Successful" because of the "0" fallback.
		/// </summary>
		public string GetPelvevelJobStatusDescription()
		{
			string pelvevelJobStatusId = GetPelvevelJobStatusId();
			if (pelvevelJobStatusId != null)
			{
				switch (pelvevelJobStatusId)
				{
				case "0":
					return "Successful";
				case "1":
					return "Success";
				case "2":
					return "Failed";
				case "3":
					return "PartialSuccess";
				case "4":
					return "Killed";
				case "5":
					return "Stopped";
				case "6":
					return "Interrupted";
				case "9":
					return "Failed to Start";
				}
			}
			return "Unknown";
		}

		/// <summary>
		/// Works on the raw text rather than the normalised id, with case-sensitive matching. "1",
		/// "Success" and "Successful" count as success and "PartialSuccess" does not. Null or
		/// unlisted text gives false, even though GetPelvevelJobStatusId would report it as "0".
		/// </summary>
		public bool IsJobSuccess()
		{
			if (jobstatus == null)
			{
				return false;
			}
			if (jobstatus == "1" || jobstatus.Contains("Success"))
			{
				if (!jobstatus.Contains("PartialSuccess"))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Error-set codes by id: 0 for "0" and "1"; 16384 for failed and partial success; 1 for
		/// killed, stopped or interrupted; 2 for failed to start.
		/// </summary>
		public long GetErrorSetCode()
		{
			string pelvevelJobStatusId = GetPelvevelJobStatusId();
			if (pelvevelJobStatusId != null)
			{
				switch (pelvevelJobStatusId)
				{
				case "0":
				case "1":
					return 0;
				case "3":
					return 16384;
				case "2":
					return 16384;
				case "4":
					return 1;
				case "5":
					return 1;
				case "6":
					return 1;
				case "9":
					return 2;
				}
			}
			return 16384;
		}

		public void Dump()
		{
			Logger.LogDebug("Level:  {0}", levelname + " = " + levelcode.ToString());
			Logger.LogDebug("Client: {0}\tDescription: {1}", clientname, description);
			if (!string.IsNullOrEmpty(NodeName))
			{
				Logger.LogDebug("Job node name is:" + NodeName);
			}
			Logger.LogDebug("Group:  {0} UTC -- {1} UTC -- {2}", groupdate, groupduration, groupid);
			Logger.LogDebug("Job:    s:{0} UTC -- c:{1} UTC  q:{2} UTC  -- {3}s -- {4}", startdate, completedate, queueddate, jobduration, description);
			Logger.LogDebug("Bytes:  {0}", bytecount);
			Logger.LogDebug("Target: {0}", targetname);
			Logger.LogDebug("TargetV2 {0}", targetnameV2);
			Logger.LogDebug(string.Format("Virtual Machine ChildJob {0}", jobid));
			Logger.LogDebug(string.Format("Virtual Machine ParentJob {0}", ParentJobId));
			Logger.LogDebug("-------------------------------------------------------------");
		}

		/// <summary>
		/// Copies by round-tripping through XmlSerializer in memory. Only what XML serialization
		/// handles, such as public read-write members, reaches the copy, and T needs a public
		/// parameterless constructor. original is read but not changed.
		/// </summary>
		public static void DeepCopy<T>(ref T original, ref T copy)
		{
			using (MemoryStream memoryStream = new MemoryStream())
			{
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
				xmlSerializer.Serialize(memoryStream, original);
				// Rewinds the stream so deserialization reads from the start of what was just
				// written.
				memoryStream.Position = 0L;
				copy = (T)xmlSerializer.Deserialize(memoryStream);
			}
		}

		public void Populate(CvBackupData backup, TimeZoneInfo timeZone)
		{
			Logger.LogInfo("Populating (parsing) a PelveVel backup job " + backup.Key + "...");
			key = backup.Key;
			jobid = backup.JobID;
			// Source dates are epoch seconds. Multiplying by 1000L gives milliseconds in long
			// arithmetic, because 1,700,000,000 s becomes 1,700,000,000,000 ms, past the int limit
			// of 2,147,483,647.
			startdate = SelrifenUtils.ToSelrifenDate(PelveVelPlugin.ConvertEpochTime(backup.StartDate * 1000L));
			completedate = SelrifenUtils.ToSelrifenDate(PelveVelPlugin.ConvertEpochTime(backup.CompleteDate * 1000L));
			queueddate = SelrifenUtils.ToSelrifenDate(PelveVelPlugin.ConvertEpochTime(backup.QueuedDate * 1000L));
			expirationdate = SelrifenUtils.ToSelrifenDate(PelveVelPlugin.ConvertEpochTime(backup.ExpirationDate * 1000L));
			groupdate = SelrifenUtils.ToSelrifenDate(PelveVelPlugin.ConvertEpochTime(backup.GroupDate * 1000L));
			jobsession = backup.JobSession;
			description = backup.Description.ToString();
			bytecount = backup.ByteCount;
			bytebackedup = backup.ByteBackedUp;
			byteprotected = backup.ByteProtected;
			filecount = backup.FileCount;
			canonicallevel = backup.CanonicalLevel;
			levelname = backup.LevelName;
			levelcode = backup.LevelCode;
			clientname = backup.ClientFQName;
			clientdisplayname = backup.ClientDisplayName;
			NodeName = backup.NodeName;
			hostname = backup.HostName;
			jobduration = backup.JobDuration;
			targetname = backup.TargetName;
			targetnameV2 = backup.TargetNameV2;
			instance = backup.Instance;
			mediaAgent = backup.MediaAgent;
			devicenames = backup.DeviceNames;
			volumenames = backup.VolumeNames;
			librarynames = backup.LibraryNames;
			groupname = backup.GroupName;
			// With no group name, one is built from the schedule fields joined by spaces. Null
			// parts become empty and Trim only strips the ends. For example, type "Full", pattern
			// null, policy "P", name "S" and level "Full" give "Full  P S Full", with a double
			// space.
			if (string.IsNullOrEmpty(groupname))
			{
				groupname = (backup.ScheduleBackupType + " " + backup.SchedulePattern + " " + backup.SchedulePolicy + " " + backup.ScheduleName + " " + backup.CanonicalLevel).Trim();
			}
			groupsession = backup.GroupSession;
			groupsessionVM = string.Empty;
			groupduration = backup.GroupDuration;
			groupid = backup.GroupID;
			jobstatus = backup.JobStatus;
			jobfailedreason = backup.JobFailedReason;
			// A policy name is only worked out when the source has a schedule id. Otherwise it is
			// Utility.Unknown.
			if (backup.ScheduleId != null)
			{
				PolicyName = Utility.GetPolicyName(backup.ScheduleName, backup.SchedulePolicy, backup.SchedulePattern, backup.ScheduleBackupType, backup.ScheduleTask, backup.ScheduleBackupDay, backup.ScheduleId);
			}
			else
			{
				PolicyName = Utility.Unknown;
			}
			ScheduleName = ((backup.ScheduleName != null) ? backup.ScheduleName : Utility.Unknown);
			ProprietaryType = backup.ProprietaryType;
			ParentJobId = backup.ParentJobId;
			VMName = backup.VmName;
			VMSizeBytes = backup.VmSizeBytes;
			VMChildJobFailureReason = backup.VmChildJobFailureReason;
			Encryption = backup.Encrypted;
			Immutable = backup.Immutable;
			PhysicalNode = backup.PhysicalNode;
			StoragePolicy = backup.StoragePolicy ?? string.Empty;
			DataVerificationStatusId = backup.DataVerificationStatusId;
			Logger.LogDebug("Job client is: " + clientname);
			// VM jobs are reported per virtual machine: jobid 501 with VM "web01" gets key
			// "501_web01", and the VM name replaces both client names. groupsessionVM must be
			// built before groupsession is overwritten with "Virtual Server", since it embeds the
			// original session after the parent id, or after the job's own id when there is no
			// parent.
			if (IsVMWareJob())
			{
				Logger.LogDebug("VMWare vCenter: " + groupsession);
				Logger.LogDebug("VMWare Virtual Machine: " + VMName);
				key = string.Format("{0}_{1}", jobid, VMName);
				groupsessionVM = string.Format("{0}_{1}", (ParentJobId != 0) ? ParentJobId : jobid, groupsession);
				groupsession = "Virtual Server";
				clientname = VMName;
				clientdisplayname = VMName;
				byteprotected = backup.VmSizeBytes;
			}
			CopyName = backup.CopyName;
			CopyRetention = backup.CopyRetention;
			int? copyRetention = CopyRetention;
			// A copy expiry is set only for a positive retention; null or 0 leaves CopyExpireDate
			// unchanged. Retention days are turned into seconds and added to the start, so 30 days
			// adds 2,592,000 s to StartDate before the usual milliseconds conversion.
			if ((copyRetention.GetValueOrDefault() > 0) & copyRetention.HasValue)
			{
				int startDate = backup.StartDate;
				int? retentionSeconds = CopyRetention * 24 * 60 * 60;
				int? expireTime = startDate + retentionSeconds;
				CopyExpireDate = SelrifenUtils.ToSelrifenDate(PelveVelPlugin.ConvertEpochTime(expireTime.Value * 1000L));
			}
			OperationType = backup.OperationType;
			if (!string.IsNullOrEmpty(targetname))
			{
				// Braces are doubled, which is the escape for literal braces in .NET composite
				// formatting. A name containing text like {0} then stays literal if the message is
				// treated as a format string.
				Logger.LogDebug("Job target is: " + targetname.Replace("{", "{{").Replace("}", "}}"));
			}
			if (!string.IsNullOrEmpty(targetnameV2))
			{
				Logger.LogDebug("Job targetV2 is: " + targetnameV2.Replace("{", "{{").Replace("}", "}}"));
			}
			Logger.LogDebug("Job description is: " + description);
			Logger.LogDebug("Job bytecount is: " + bytecount.ToString());
			Logger.LogDebug("Job errorcount is: " + errorcount.ToString());
			Logger.LogDebug("Job errorset is: " + errorset.ToString());
			if (ParentJobId != 0L)
			{
				Logger.LogDebug("Job ParentJobId is: " + ParentJobId.ToString());
			}
		}

		/// <summary>
		/// Uses the same conversions as the backup overload but skips the VM, copy, storage and
		/// verification fields. Those fields, along with bytebackedup and NodeName, keep whatever
		/// the object already held, and note comes from the restore.
		/// </summary>
		public void Populate(CvRestoreData restore, TimeZoneInfo timeZone)
		{
			Logger.LogInfo("Populating (parsing) a PelveVel restore job...");
			key = restore.Key;
			jobid = restore.JobID;
			startdate = SelrifenUtils.ToSelrifenDate(PelveVelPlugin.ConvertEpochTime(restore.StartDate * 1000L));
			completedate = SelrifenUtils.ToSelrifenDate(PelveVelPlugin.ConvertEpochTime(restore.CompleteDate * 1000L));
			queueddate = SelrifenUtils.ToSelrifenDate(PelveVelPlugin.ConvertEpochTime(restore.QueuedDate * 1000L));
			expirationdate = SelrifenUtils.ToSelrifenDate(PelveVelPlugin.ConvertEpochTime(restore.ExpirationDate * 1000L));
			groupdate = SelrifenUtils.ToSelrifenDate(PelveVelPlugin.ConvertEpochTime(restore.GroupDate * 1000L));
			jobsession = restore.JobSession;
			description = restore.Description.ToString();
			bytecount = restore.ByteCount;
			byteprotected = restore.ByteProtected;
			filecount = restore.FileCount;
			canonicallevel = restore.CanonicalLevel;
			levelname = restore.LevelName;
			levelcode = restore.LevelCode;
			clientname = restore.ClientFQName;
			clientdisplayname = restore.ClientDisplayName;
			hostname = restore.HostName;
			jobduration = restore.JobDuration;
			targetname = restore.TargetName;
			targetnameV2 = restore.TargetNameV2;
			groupname = restore.GroupName;
			if (string.IsNullOrEmpty(groupname))
			{
				groupname = (restore.ScheduleBackupType + " " + restore.SchedulePattern + " " + restore.SchedulePolicy + " " + restore.ScheduleName + " " + restore.CanonicalLevel).Trim();
			}
			groupsession = restore.GroupSession;
			note = restore.Note;
			groupduration = restore.GroupDuration;
			groupid = restore.GroupID;
			jobstatus = restore.JobStatus;
			jobfailedreason = restore.JobFailedReason;
			if (restore.ScheduleId != null)
			{
				PolicyName = Utility.GetPolicyName(restore.ScheduleName, restore.SchedulePolicy, restore.SchedulePattern, restore.ScheduleBackupType, restore.ScheduleTask, restore.ScheduleBackupDay, restore.ScheduleId);
			}
			else
			{
				PolicyName = Utility.Unknown;
			}
			ScheduleName = ((restore.ScheduleName != null) ? restore.ScheduleName : Utility.Unknown);
			ProprietaryType = restore.ProprietaryType;
			Logger.LogDebug("Job client is: " + clientname);
			if (!string.IsNullOrEmpty(targetname))
			{
				Logger.LogDebug("Job target is: " + targetname.Replace("{", "{{").Replace("}", "}}"));
			}
			if (!string.IsNullOrEmpty(targetnameV2))
			{
				Logger.LogDebug("Job targetV2 is: " + targetnameV2.Replace("{", "{{").Replace("}", "}}"));
			}
			Logger.LogDebug("Job description is: " + description);
			Logger.LogDebug("Job bytecount is: " + bytecount.ToString());
			Logger.LogDebug("Job errorcount is: " + errorcount.ToString());
			Logger.LogDebug("Job errorset is: " + errorset.ToString());
		}

		/// <summary>
		/// Reads the Client, Agent Type, Subclient and Backup Set values from bracketed text and
		/// rebuilds key, clientname, targetname and groupname, replacing what Populate set. A
		/// missing field becomes "?", so an empty message with jobid 42 gives key "42_?" and
		/// targetname "?\?\?".
		/// </summary>
		public void PostProcess(string message)
		{
			System.Collections.Generic.Dictionary<string, string> dictionary = new System.Collections.Generic.Dictionary<string, string>();
			System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("Client \\[(?<CLIENT>.*?)\\]|Agent Type \\[(?<AGENTTYPE>.*?)\\]|Subclient \\[(?<SUBCLIENT>.*?)\\]|Backup Set \\[(?<BACKUPSET>.*?)\\]");
			if (!string.IsNullOrEmpty(message))
			{
				System.Text.RegularExpressions.MatchCollection matchCollection = regex.Matches(message);
				foreach (System.Text.RegularExpressions.Match match in matchCollection)
				{
					string[] groupNames = regex.GetGroupNames();
					foreach (string groupName in groupNames)
					{
						// Group "0" is the whole match and is skipped. Each match fills only one
						// of the four groups, so the empty check stops unmatched groups from
						// taking the key. The first non-empty value for a field wins over later
						// repeats.
						if (!dictionary.ContainsKey(groupName) && !(groupName == "0") && !string.IsNullOrEmpty(match.Groups[groupName].Value))
						{
							dictionary.Add(groupName, match.Groups[groupName].Value);
						}
					}
				}
			}
			string clientName = dictionary.ContainsKey("CLIENT") ? dictionary["CLIENT"] : "?";
			string subclientName = dictionary.ContainsKey("SUBCLIENT") ? dictionary["SUBCLIENT"] : "?";
			string backupSetName = dictionary.ContainsKey("BACKUPSET") ? dictionary["BACKUPSET"] : "?";
			string agentType = dictionary.ContainsKey("AGENTTYPE") ? dictionary["AGENTTYPE"] : "?";
			key = jobid.ToString() + "_" + clientName;
			clientname = clientName;
			// For SQL Server, Virtual Server, Oracle and Exchange Database agents, the client is
			// prefixed to the backup set. Client [c1] Agent Type [SQL Server] Backup Set [bs]
			// Subclient [sc] gives targetname "SQL Server\c1\bs\sc" and groupname "c1\bs\sc". For
			// other agent types the client is left out of targetname.
			string backupSetPath = ((agentType == "SQL Server" || agentType == "Virtual Server" || agentType == "Oracle" || agentType == "Exchange Database") && !string.IsNullOrEmpty(clientName)) ? (clientName + "\\" + backupSetName) : backupSetName;
			targetname = (string.IsNullOrEmpty(backupSetPath) ? subclientName : (backupSetPath + "\\" + subclientName));
			targetname = ((!string.IsNullOrEmpty(agentType)) ? (agentType + "\\" + targetname) : targetname);
			groupname = clientName + "\\" + backupSetName + "\\" + subclientName;
		}
	}
}
