using Selrifen.ManagedAPI;
using Netbackup;
using Netbackup.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace NetbackupREST
{
	/// <summary>
	/// Helps to transform the data for agents usage
	/// </summary>
	class BackupJobHelper
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BackupJobHelper"/> class.
		/// </summary>
		/// <param name="retentionLevels"></param>
		/// <param name="storageUnits"></param>
		public BackupJobHelper(
			List<RetentionLevelData> retentionLevels,
			List<StorageUnitDefinition> storageUnits,
			Plugin.ConsolidateClientsName consolidateClientName,
			string criteriaToConsolidateClients,
			bool keepLogClientsConsolidated,
			Plugin.VMNameSource vMNameSource,
			List<string> slpNames = null,
			TimeZoneInfo timeZone = null)
		{
			// Setup retention levels
			RetentionLevelsDict = new Dictionary<long, RetentionLevelData>();
			// The first entry for each id wins, and later duplicates are ignored.
			if (retentionLevels != null)
			{
				foreach (RetentionLevelData level in retentionLevels)
				{
					if (RetentionLevelsDict.ContainsKey(level.Id))
					{
						continue;
					}

					RetentionLevelsDict[level.Id] = level;
				}
			}

			// Setup storage unit definitions
			StorageUnitsDict = new Dictionary<string, StorageUnitDefinition>();
			if (storageUnits != null)
			{
				// As above, the first definition for each storage unit id is kept.
				foreach (StorageUnitDefinition definition in storageUnits)
				{
					if (StorageUnitsDict.ContainsKey(definition.Id))
					{
						continue;
					}

					StorageUnitsDict[definition.Id] = definition;
				}
			}

			// SLP names are compared with case sensitivity.
			SlpNames = slpNames != null ? new HashSet<string>(slpNames.Distinct()) : new HashSet<string>();
			TimeZone = timeZone;
			ConsolidateShortClientsName = consolidateClientName;
			KeepLogClientsConsolidated = keepLogClientsConsolidated;
			// CriteriaToConsolidateClientName is static and only appended to here, so the criteria
			// from every construction accumulate.
			if (ConsolidateShortClientsName == Plugin.ConsolidateClientsName.Pattern && criteriaToConsolidateClients != string.Empty)
			{
				CriteriaToConsolidateClientName.AddRange(criteriaToConsolidateClients.Split(','));
			}

			VmNameSource = vMNameSource;
		}

		public static string GetVMDisplayName(string uuid, Dictionary<string, string> vmDisplayNameMapping)
		{
			// A missing mapping, an empty uuid, or an absent key all give an empty string, which
			// callers treat as having no display name.
			if (vmDisplayNameMapping == null || string.IsNullOrEmpty(uuid))
			{
				return string.Empty;
			}

			if (!vmDisplayNameMapping.TryGetValue(uuid, out string value))
			{
				return string.Empty;
			}

			return value;
		}

		/// <summary>
		/// Gets the InProgress Backup jobs.
		/// </summary>
		/// <param name="jobs">The jobs.</param>
		/// <returns></returns>
		public List<InProgressBackupJob> GetInProgressBackupJobs(IEnumerable<BackupData> jobs)
		{
			Logger.LogInfo("In GetInProgressBackupJobs");
			Dictionary<long, List<long>> hierarchyTree = GetJobsHierarchy(jobs);
			List<InProgressBackupJob> inProgressBackupJobs = new List<InProgressBackupJob>();
			foreach (BackupData item in jobs)
			{
				var targetReplaced = false;
				var backupJob = this.MapBackupDataToBackupJob(item, hierarchyTree, ref targetReplaced);
				InProgressJobStatus inProgressJobStatus = InProgressJobStatus.Running;
				if (!string.IsNullOrWhiteSpace(item.Attributes.State))
				{
					// Any non-empty state other than the exact string "ACTIVE" counts as Queued. A
					// job with no state is reported as Running.
					inProgressJobStatus = item.Attributes.State.Equals("ACTIVE") ? InProgressJobStatus.Running : InProgressJobStatus.Queued;
				}

				long queuedDuration = 0;

				// The queued time is computed only while the job is still running, that is, when
				// the end time is the epoch placeholder and the two elapsed fields differ. A parse
				// failure returns -1, which the >0 checks exclude, leaving 0.
				if (item?.Attributes?.EndTime != null && item.Attributes.EndTime.StartsWith("1970-01-01") && item?.Attributes?.ActiveElapsedTime != null && item?.Attributes?.ElapsedTime != null && item?.Attributes?.ActiveElapsedTime != item?.Attributes?.ElapsedTime)
				{
					// Parse elapsed times (hh:mm:ss format)
					var activeElapsedSeconds = GetJobDuration(item.Attributes.ActiveElapsedTime);
					var totalElapsedSeconds = GetJobDuration(item.Attributes.ElapsedTime);

					// Calculate queued duration as difference
					// Queued time = Total time - Active time
					if (activeElapsedSeconds > 0 && totalElapsedSeconds > 0)
					{
						// Abs keeps the value non-negative even if the active time exceeds the
						// total. For example, a total of 00:10:00 and an active time of 00:07:30
						// give 150 seconds queued.
						queuedDuration = Math.Abs(totalElapsedSeconds - activeElapsedSeconds);
					}
				}

				var inProgressBackupJob = new InProgressBackupJob
				{
					Key = backupJob.Key,
					Status = inProgressJobStatus.ToString(),
					ClientName = backupJob.ClientName,
					TargetName = backupJob.TargetName,
					Description = backupJob.Description,
					ErrorSet = inProgressJobStatus == InProgressJobStatus.Queued ? 0 : backupJob.ErrorSet,
					ErrorCount = inProgressJobStatus == InProgressJobStatus.Queued ? 0 : backupJob.ErrorCount,
					CanonicalType = backupJob.CanonicalType,
					ProprietaryType = backupJob.ProprietaryType,
					ScheduleName = backupJob.ScheduleName,
					PolicyName = backupJob.PolicyName,
					StartDateTime = backupJob.StartDate,
					QueuedDateTime = backupJob.QueuedDate,
					QueuedDurationSeconds = queuedDuration,
					//Duration in seconds where the client is doing backup.
					BackupDurationSeconds = backupJob.JobDuration,
					//Duration in seconds where the job moved to backup stage (regardless to the client)
					GroupDateTime = backupJob.StartDate,
					GroupDuration = backupJob.JobDuration,
					GroupName = backupJob.GroupName,
					ByteCount = backupJob.ByteCount,
					LevelCode = backupJob.LevelCode,
					CanonicalLevel = backupJob.CanonicalLevel,
					ProprietaryLevel = backupJob.LevelName,
				};

				inProgressBackupJobs.Add(inProgressBackupJob);
			}

			return inProgressBackupJobs;
		}

		private static long GetJobDuration(string elapsedTime)
		{
			// A return of -1 means "no duration". This covers blank input, input that is not in
			// h:m:s form, and numbers that cannot be parsed.
			if (string.IsNullOrWhiteSpace(elapsedTime))
			{
				return -1;
			}

			try
			{
				var parts = elapsedTime.Split(':');

				if (parts.Length != 3)
				{
					return -1;
				}

				var hours = int.Parse(parts[0]);
				var minutes = int.Parse(parts[1]);
				var seconds = int.Parse(parts[2]);

				// This TimeSpan constructor accepts minutes or seconds above 59 and carries them
				// over, so "0:90:00" gives 5400 seconds.
				var timeSpan = new TimeSpan(hours, minutes, seconds);

				return (long)timeSpan.TotalSeconds;
			}
			catch (Exception ex)
			{
				Logger.LogError($"Failed to parse elapsed time: {elapsedTime}. Exception: {ex}");

				return -1;
			}
		}

		/// <summary>
		/// Gets the client name based on user input - some users want for shorter versions.
		/// </summary>
		/// <param name="job">The job data.</param>
		/// <returns>The client name to use.</returns>
		private string GetVMNameSource(BackupData job)
		{
			// The default value is the 'client name'.
			var vmName = job.Attributes.ClientName;

			// If the VM Name Source is not set to display name or the policy type is not vmware and source is not hypervisor then return the default value
			var returnDefaultSource = VmNameSource != Plugin.VMNameSource.DisplayName ||
						!("VMWARE".Equals(job.Attributes.PolicyType, StringComparison.InvariantCultureIgnoreCase)
						|| "Hypervisor".Equals(job.Attributes.PolicyType, StringComparison.InvariantCultureIgnoreCase));

			// Only override the short client name if policy type is vmware and source is Hypervisor and user wants the display name.
			if (returnDefaultSource)
			{
				return vmName;
			}

			if (!string.IsNullOrWhiteSpace(job.Attributes?.WorkloadDisplayName))
			{
				vmName = job.Attributes.WorkloadDisplayName;
			}
			else if (!string.IsNullOrWhiteSpace(job.Attributes?.AssetDisplayableName))
			{
				vmName = job.Attributes.AssetDisplayableName;
			}

			return vmName;
		}

		/// <summary>
		/// Maps the backup data to backup job.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns></returns>
		private BackupJob MapBackupDataToBackupJob(BackupData item, Dictionary<long, List<long>> jobsHierarchyTree, ref bool targetReplaced)
		{
			BackupJob backupJob = new BackupJob
			{
				Key = item.Id.ToString()
			};
			backupJob.Description = backupJob.Key;
			// Make sure that the time is in UTC
			DateTime startDate;
			// The epoch date "1970-01-01" marks an unset time here. If parsing fails, startDate
			// stays DateTime.MinValue.
			if (item.Attributes.ActiveTryStartTime != null && !item.Attributes.ActiveTryStartTime.StartsWith("1970-01-01"))
			{
				DateTime.TryParse(item.Attributes.ActiveTryStartTime, out startDate);
			}
			else
			{
				DateTime.TryParse(item.Attributes.StartTime, out startDate);
			}

			backupJob.StartDate = SelrifenUtils.ToSelrifenDate(startDate.ToUniversalTime());

			// Calculate "Queued Date" since it doesn't exist in NBU.
			DateTime queueDate = startDate;
			// The queued date falls back to the start date when StartTime is missing, set to the
			// epoch placeholder, or unparsable. TryParse writes MinValue on failure, so the
			// reassignment is needed.
			if (item.Attributes?.StartTime != null && !item.Attributes.StartTime.StartsWith("1970-01-01") && !DateTime.TryParse(item.Attributes.StartTime, out queueDate))
			{
				queueDate = startDate;
			}

			backupJob.QueuedDate = SelrifenUtils.ToSelrifenDate(queueDate.ToUniversalTime());

			// Check if EndTime exists (Selrifen requires all jobs to have start and end time
			// However NBU may have jobs in PV that haven't ended.
			// For those we use the start date and the current datetime
			if (item?.Attributes?.EndTime != null && item.Attributes.EndTime.StartsWith("1970-01-01"))
			{
				TimeSpan jobDuration = DateTime.UtcNow - startDate.ToUniversalTime();

				// Try to get duration from ActiveElapsedTime first
				if (item?.Attributes?.ActiveElapsedTime != null)
				{
					long durationFromActiveElapsedTime = GetJobDuration(item.Attributes.ActiveElapsedTime);
					if (durationFromActiveElapsedTime < 0)
					{
						// If parsing fails, use the calculated duration
						backupJob.JobDuration = (long)jobDuration.TotalSeconds;
					}
					else
					{
						backupJob.JobDuration = durationFromActiveElapsedTime;
					}
				}
				else
				{
					// If ActiveElapsedTime is not available, use the calculated duration
					backupJob.JobDuration = (long)jobDuration.TotalSeconds;
				}
			}
			else
			{
				// Job is complete - parse EndTime
				DateTime.TryParse(item.Attributes.EndTime, out var endDate);
				// Both dates are in the product's millisecond scale, so this duration is in
				// milliseconds, whereas the running branch yields seconds.
				backupJob.JobDuration = SelrifenUtils.ToSelrifenDate(endDate.ToUniversalTime()) - backupJob.StartDate;
			}


			// Determine expiration date from retention period
			if (RetentionLevelsDict.ContainsKey(item.Attributes.RetentionLevel))
			{
				// The retention period is in seconds and StartDate is in milliseconds, hence the
				// factor of 1000. For example, 7 days is 604800 s, which becomes 604800000 ms
				// added to the start.
				backupJob.ExpirationDate = backupJob.StartDate + (RetentionLevelsDict[item.Attributes.RetentionLevel].Attributes.RetentionPeriodInSeconds * 1000);
			}

			// Add NBU session info to job extensions for future reference
			backupJob.JobSession = "<nbuinfo jobid='" +
				item.Id +
				"' parentid='" +
				item.Attributes.ParentJobId +
				"' backupid='" +
				(item.Attributes.BackupId ?? string.Empty) +
				"' storage='" +
				item.Attributes.DestinationStorageUnitName +
				"' retention='" +
				item.Attributes.RetentionLevel +
				"' multiplex = '0'" +
				string.Format(" jobtype = '{0}' />", GetJobTypeCode(item.Attributes.JobType));

			// -1: size not captured, -2: size captured by the child jobs.

			backupJob.ByteCount = GetByteCount(item.Attributes, jobsHierarchyTree);
			backupJob.BytesBackedUp = -1;
			backupJob.BytesProtected = backupJob.ByteCount;
			backupJob.BytesCompressed = -1;
			backupJob.BytesPostDedup = -1;
			backupJob.FileCount = item.Attributes.NumberOfFiles;

			// Populate/overwrite level details.
			Level level = GetJobLevel(item);
			PopulateLevelInfo(backupJob, level);

			backupJob.GroupDate = backupJob.StartDate;
			backupJob.GroupDuration = backupJob.JobDuration;
			backupJob.GroupName = item.Attributes.PolicyName;
			// A job with no parent groups under its own id, while child jobs group under the
			// parent id.
			backupJob.GroupSession = item.Attributes.ParentJobId == 0 ? item.Attributes.JobId.ToString() : item.Attributes.ParentJobId.ToString();
			backupJob.PolicyName = item.Attributes.PolicyName;
			backupJob.PolicyType = GetPolicyType(item.Attributes.PolicyName, item.Attributes.PolicyType);
			backupJob.ScheduleName = item.Attributes.ScheduleName;

			// Define vm source name
			var vmNameSource = GetVMNameSource(item);

			backupJob.ClientName = GetShortClientName(vmNameSource);
			// The flag is reset before GetTargetName, so it reflects only this job's target
			// parsing.
			targetReplaced = false;

			backupJob.TargetName = GetTargetName(item.Attributes.AssetDisplayableName, item.FileList, backupJob.PolicyType, ref targetReplaced);

			backupJob.ProprietaryType = GetProprietaryType(item.Attributes.DestinationStorageUnitName);
			backupJob.CanonicalType = GetCanonicalType(item.Attributes.DestinationStorageUnitName);

			// Copy the NBU job type as an agent extension.
			// This type refers to "Backup Type" within NBU
			// which in other terms, means Policy Type
			if (!string.IsNullOrEmpty(backupJob.PolicyType))
			{
				CommonPluginHelper.AddJobExtension(ref backupJob, "Backup Type", backupJob.PolicyType);
			}

			// Copy deduplication ratio (percentage) as an agent extension.
			if (item.Attributes?.DedupRatio != null)
			{
				if (item.Attributes?.DedupRatio != 0)
				{
					if (backupJob.ByteCount >= 0)
					{
						// The post-dedup size is ByteCount × (1 − ratio/100). For example, 1000
						// bytes at a ratio of 80 gives 200. This is skipped for the negative
						// sentinel sizes and for a ratio of 0.
						backupJob.BytesPostDedup = (long)((double)backupJob.ByteCount * (1 - (item.Attributes.DedupRatio.Value / 100)));
						// The decimal separator is forced to "." so that the value does not depend
						// on the culture.
						CommonPluginHelper.AddJobExtension(ref backupJob, "Dedup Ratio", (item.Attributes.DedupRatio).ToString().Replace(",", "."));
					}
				}
			}

			if (item.Attributes?.DedupSpaceRatio != null)
			{
				CommonPluginHelper.AddJobExtension(ref backupJob, "Dedup Space Ratio", item.Attributes.DedupSpaceRatio.ToString().Replace(",", "."));
			}

			if (item.FileList != null && item.FileList.Count > 0)
			{
				string fileList = string.Join(", ", item.FileList);
				// The joined file list is capped at 2000 characters.
				fileList = fileList.Substring(0, Math.Min(fileList.Length, 2000));
				CommonPluginHelper.AddJobExtension(ref backupJob, "File List", fileList);
			}

			return backupJob;
		}

		public List<BackupJob> GetBackupJobs(IEnumerable<BackupData> jobs)
		{
			Dictionary<long, List<long>> hierarchyTree = GetJobsHierarchy(jobs);
			List<BackupJob> backupJobs = new List<BackupJob>();
			foreach (BackupData item in jobs)
			{
				var targetReplaced = false;
				var backupJob = this.MapBackupDataToBackupJob(item, hierarchyTree, ref targetReplaced);
				// Add job messages
				AddJobMessages(item, backupJob, targetReplaced);
				ProcessImageData(item, backupJob);

				// A BACKUP job whose parent is a SNAPSHOT takes its target from the SNAPSHOT's
				// parent BACKUP job. The messages were already added above with the job's own
				// targetReplaced value.
				var grandParentJob = GetGrandParentJob(item, jobs);
				if (grandParentJob != null)
				{
					targetReplaced = true;
					backupJob.TargetName = GetTargetName(
						grandParentJob.Attributes.AssetDisplayableName,
						grandParentJob.FileList,
						GetPolicyType(grandParentJob.Attributes.PolicyName,
						grandParentJob.Attributes.PolicyType),
						ref targetReplaced);
				}

				backupJobs.Add(backupJob);
			}

			return backupJobs;
		}

		private BackupData GetGrandParentJob(BackupData job, IEnumerable<BackupData> jobs)
		{
			// A job that is its own parent, or whose type is not exactly "BACKUP", has no
			// grandparent. Each lookup takes the first job with the id and type required.
			if (job == null || jobs == null || job.Attributes.ParentJobId == job.Attributes.JobId ||
				job.Attributes.JobType != "BACKUP")
			{
				return null;
			}

			var parentJob = jobs.Where(j => j.Attributes.JobId == job.Attributes.ParentJobId && j.Attributes.JobType == "SNAPSHOT").FirstOrDefault();

			if (parentJob == null || parentJob.Attributes.JobId == parentJob.Attributes.ParentJobId)
			{
				return null;
			}

			parentJob = jobs.Where(j => j.Attributes.JobId == parentJob.Attributes.ParentJobId && j.Attributes.JobType == "BACKUP").FirstOrDefault();

			return parentJob;
		}

		/// <summary>
		/// Gets the v machines.
		/// </summary>
		/// <param name="wmwareImagesDict">The wmware images dictionary.</param>
		/// <returns></returns>
		public List<VMachine> GetVMachines(Dictionary<string, VMImageData> wmwareImagesDict, Dictionary<string, string> vmDisplayNameMapping = null)
		{
			List<VMachine> vMachines = new List<VMachine>();
			foreach (VMImageData imageData in wmwareImagesDict.Values)
			{
				VMachine machine = new VMachine
				{
					UUID = imageData.Attributes?.instanceUUID
				};

				var displayName = GetVMDisplayName(imageData.Attributes?.Client, vmDisplayNameMapping);
				// The VM name is the mapped display name when one exists, otherwise the client
				// name. Either way it is shortened by the consolidation rules.
				machine.VMName = string.IsNullOrEmpty(displayName) ? GetShortClientName(imageData.Attributes?.Client) : GetShortClientName(displayName);
				// The key is the UUID followed directly by the name, with no separator.
				machine.VMKey = machine.UUID + machine.VMName;
				vMachines.Add(machine);
			}
			return vMachines;
		}

		/// <summary>
		/// Gets the v machine clients.
		/// </summary>
		/// <param name="wmwareImagesDict">The wmware images dictionary.</param>
		/// <param name="clientPolicies">The client policies.</param>
		/// <returns></returns>
		public List<Client> GetVMachineClients(Dictionary<string, VMImageData> wmwareImagesDict, List<PolicyData> clientPolicies, Dictionary<string, string> vmDisplayNameMapping = null)
		{
			List<Client> clients = new List<Client>();
			foreach (VMImageData vmwareImageData in wmwareImagesDict.Values)
			{
				Client client = new Client();

				var displayName = GetVMDisplayName(vmwareImageData.Attributes.Client, vmDisplayNameMapping);

				client.ClientName = string.IsNullOrEmpty(displayName) ? GetShortClientName(vmwareImageData.Attributes.Client) : GetShortClientName(displayName);
				client.ClientDescription = vmwareImageData.Attributes.instanceUUID;
				client.Vm_Uuid = vmwareImageData.Attributes.instanceUUID;
				client.Vm_Key = vmwareImageData.Attributes.instanceUUID + client.ClientName;
				client.ClientVersion = string.Empty;
				// The client OS comes from the policy whose id equals the image's client name. If
				// it is not found or is empty, "Guest OS" is used.
				string clientOs = clientPolicies.Find((PolicyData x) => x.Id.Equals(vmwareImageData.Attributes.Client))?.Attributes.OS;
				client.ClientOs = string.IsNullOrEmpty(clientOs) ? "Guest OS" : clientOs;
				clients.Add(client);
			}
			return clients;
		}

		/// <summary>
		/// Gets the nbu clients.
		/// </summary>
		/// <param name="hosts">The hosts.</param>
		/// <returns></returns>
		public List<Client> GetNbuClients(List<HostData> hosts)
		{
			List<Client> nbuClients = new List<Client>();

			foreach (HostData host in hosts)
			{
				string nbuVersion = ParseServerVersion(host.NbuVersion);

				nbuClients.Add(new Client
				{
					ClientName = this.GetShortClientName(host.HostName),
					ClientOs = host.OsVersion,
					ClientVersion = nbuVersion,
					ClientDescription = nbuVersion + "," + host.OsVersion
				});
			}

			return nbuClients;
		}

		/// <summary>
		/// Merges the clients.
		/// </summary>
		/// <param name="nbuClients">The nbu clients.</param>
		/// <param name="vmClients">The vm clients.</param>
		public void MergeClients(List<Client> nbuClients, List<Client> vmClients)
		{
			foreach (Client vmClient in vmClients)
			{
				// A VM client that matches an existing client by name, ignoring case, passes its
				// VM key and UUID to that client.
				Client existingClient = nbuClients.FirstOrDefault<Client>((Client nc) => nc.ClientName.Equals(vmClient.ClientName, StringComparison.InvariantCultureIgnoreCase));
				if (existingClient != null)
				{
					existingClient.Vm_Key = vmClient.Vm_Key;
					existingClient.Vm_Uuid = vmClient.Vm_Uuid;
				}
			}
			// The removal compares names case-sensitively, unlike the match above, so a name that
			// differs only in case is both merged and kept.
			vmClients.RemoveAll((Client vmc) => nbuClients.Select<Client, string>((Client nc) => nc.ClientName).Contains(vmc.ClientName));
		}

		/// <summary>
		/// Parses the server version.
		/// </summary>
		/// <param name="strVersion">The string version.</param>
		/// <returns></returns>
		public static string ParseServerVersion(string strVersion)
		{
			// Only a version with exactly one "_" yields the part after it. Any other form gives
			// an empty string. This throws if strVersion is null.
			string[] serverVersion = strVersion.Split('_');

			if (serverVersion.Length != 2)
			{
				return string.Empty;
			}

			return serverVersion[1];
		}

		/// <summary>
		/// Gets the type of the policy.
		/// For now, the logic to identify if a job is an SLP child job is being based on the list of active slps
		/// At the moment there is no way to relate a child job with the master job
		/// </summary>
		/// <param name="policyName">Name of the policy.</param>
		/// <param name="policyType">Type of the policy.</param>
		/// <returns></returns>
		private string GetPolicyType(string policyName, string policyType)
		{
			// The "SLP_" prefix is removed before the lookup, so "SLP_x" and "x" both match the
			// SLP name "x". This throws if policyName is null.
			if (policyName.StartsWith(SlpPolicyTypePrefix))
			{
				policyName = policyName.Substring(SlpPolicyTypePrefix.Length);
			}

			if (!SlpNames.Contains(policyName))
			{
				return policyType;
			}

			return SlpPolicyType;
		}

		/// <summary>
		/// Processes the image data.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <param name="backupJob">The backup job.</param>
		private static void ProcessImageData(BackupData item, BackupJob backupJob)
		{
			// Media writes are recorded only for jobs with a positive byte count, which excludes
			// the -1 and -2 sentinels and zero sizes. Fragments are keyed by media id, so a later
			// fragment on the same media replaces an earlier one.
			if (backupJob.ByteCount <= 0 || item.Image == null || item.Image.Attributes == null || item.Image.Attributes.Fragments == null)
			{
				return;
			}
			foreach (ImageFragment fragment in item.Image.Attributes.Fragments)
			{
				backupJob.MediaOps[fragment.MediaId] = new MediaOperation
				{
					JobKey = backupJob.Key,
					StartDate = backupJob.StartDate,
					Duration = backupJob.JobDuration,
					ByteCount = fragment.Kbytes64 * 1024,
					VolumeName = fragment.MediaId,
					DeviceName = "n/a",
					LibraryName = "n/a",
					MediaServerName = fragment.Host,
					Operation = "WRITE"
				};
			}
		}

		/// <summary>
		/// Adds the job messages.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <param name="backupJob">The backup job.</param>
		private static void AddJobMessages(BackupData item, BackupJob backupJob, bool targetReplaced)
		{
			// The customized message does not provide the job retry count
			EventMessageHelper.AddMessage(backupJob, $"Job {item.Id} executed {item.Attributes.Try} attempts.", backupJob.StartDate.Value);
			if (item.Attributes.Status == 0)
			{
				EventMessageHelper.AddMessage(backupJob, $"The requested operation completed successfully (0)", backupJob.StartDate.Value);
			}
			else
			{
				EventMessageHelper.AddMessage(backupJob, $"Status code was ({item.Attributes.Status}).", backupJob.StartDate.Value);
			}

			// The generic message for a status code is skipped when any log line would produce a
			// custom error message for it.
			if (item.Attributes.Status > 0 && !ContainsPartialThatWillBeCustomizingErrorMessage(item.Log))
			{
				EventMessageHelper.AddMessage(backupJob, $"--------- Error Message: --------", backupJob.StartDate.Value);
				EventMessageHelper.AddErrorMessageByStatusCode(backupJob, item.Attributes.Status, backupJob.StartDate.Value);
			}

			EventMessageHelper.AddMessage(backupJob, "--------- Try log messages: --------", backupJob.StartDate.Value);
			EventMessageHelper.AddTryLogs(backupJob, item.Log, backupJob.StartDate.Value, targetReplaced);

			if (backupJob.PolicyType == SlpPolicyType && item.FileList != null && item.FileList.Count > 0)
			{
				// Add message for SLP related messages
				EventMessageHelper.AddMessage(backupJob, $"--------- SLP messages: --------", backupJob.StartDate.Value);
				// Add the original master job id and start time
				if (RegExUtility.GetNamedGroup(item.FileList[0], "[^_]+_(?<epochtime>\\d{10})", out IDictionary<string, string> namedGroups, out _))
				{
					if (namedGroups.ContainsKey("epochtime"))
					{
						long epochTime = long.Parse(namedGroups["epochtime"]);
						// The constructor leaves TimeZone null when none is given; UTC is used
						// in that case.
						TimeZoneInfo timeZone = TimeZone ?? TimeZoneInfo.Utc;
						DateTime time = TimeZoneInfo.ConvertTimeFromUtc(SelrifenUtils.FromSelrifenDate(epochTime * 1000), timeZone);
						string message = $"Original backup done at {epochTime} epoch time which is {time} {timeZone}";

						EventMessageHelper.AddMessage(backupJob, message, backupJob.StartDate.Value);
					}
				}
			}
		}

		private static bool ContainsPartialThatWillBeCustomizingErrorMessage(List<string> logs)
		{
			if (logs == null || logs.Count == 0)
			{
				return false;
			}

			return logs.Any(log => Netbackup.CustomErrorMessageMetadata.TryGetCustomErrorMetadata(log, out _));
		}

		/// <summary>
		/// Get jobs in a Dictionary<long, List<long>> strucuture, representing the level associated to each job.
		/// </summary>
		/// <param name="jobs">List of BackupData objects.</param>
		/// <returns>Dictionary that contains the job hierarchy.</returns>
		private static Dictionary<long, List<long>> GetJobsHierarchy(IEnumerable<BackupData> jobs)
		{
			var jobHierarchy = new Dictionary<long, List<long>>();

			foreach (BackupData job in jobs)
			{
				// Jobs with parent 0 stand alone and are not entered in the tree. A job listing
				// itself as parent creates its key but is not added as a child. The Contains check
				// keeps ids unique per parent.
				if (job.Attributes.ParentJobId == 0)
				{
					continue;
				}

				if (!jobHierarchy.ContainsKey(job.Attributes.ParentJobId))
				{
					jobHierarchy[job.Attributes.ParentJobId] = new List<long>();
					// This self-check applies only when the key is first created. A self-parented
					// job seen later is still added by the else branch below.
					if (job.Id != job.Attributes.ParentJobId)
					{
						jobHierarchy[job.Attributes.ParentJobId].Add(job.Id);
					}
				}
				else
				{
					if (!jobHierarchy[job.Attributes.ParentJobId].Contains(job.Id))
					{
						jobHierarchy[job.Attributes.ParentJobId].Add(job.Id);
					}
				}
			}

			return jobHierarchy;
		}

		/// <summary>
		/// Gets the byte count.
		/// </summary>
		/// <param name="attributes">The attributes.</param>
		/// <returns></returns>
		private long? GetByteCount(JobDetails attributes, Dictionary<long, List<long>> jobsHierarchyTree)
		{
			JobHierarchyType jobHierarchyType = getJobHierarchyType(attributes, jobsHierarchyTree);

			if (jobHierarchyType == JobHierarchyType.Tlog)
			{
				// Transaction-log jobs report no captured size.
				return -1;
			}

			if (jobHierarchyType == JobHierarchyType.NbuParentjobWithChildren)
			{
				return -2;
			}

			//if job type is DBBACKUP and subtype is DBBACKUP_STAGING then capacity of the job is not captured
			if ("DBBACKUP".Equals(attributes.JobType, StringComparison.InvariantCultureIgnoreCase) &&
				"DBBACKUP_STAGING".Equals(attributes.JobSubType, StringComparison.InvariantCultureIgnoreCase))
			{
				return -1;
			}

			//if job type is DBBACKUP and KB transferred is 0 then capacity of the job is not captured
			//https://www.veritas.com/support/en_US/article.100038745
			if ("DBBACKUP".Equals(attributes.JobType, StringComparison.InvariantCultureIgnoreCase)
				&& attributes.KilobytesTransferred == 0)
			{
				return -1;
			}

			// KilobytesTransferred is converted to bytes. For example, 5 KB becomes 5120.
			return attributes.KilobytesTransferred * 1024;
		}

		/// <summary>
		/// The jobHierarchyTypemethod determines the hierarch of a job.
		/// </summary>
		/// <param name="attributes">The JobDetails instance.</param>
		/// <param name="jobsHierarchyTree">2-D dictornary whose key in the parent jobId and list of all children jobId are assigned.</param>
		
		private JobHierarchyType getJobHierarchyType(JobDetails attributes, Dictionary<long, List<long>> jobsHierarchyTree)
		{
			// Parent 0 means a standalone job. A self-parented job with children is the parent
			// whose children carry the size. A job with a different parent id that has children of
			// its own is treated the same way.
			if (attributes.ParentJobId == 0)
			{
				return JobHierarchyType.NbuStandaloneJob;
			}
			if (attributes.JobId == attributes.ParentJobId && HasChildren(attributes.JobId, jobsHierarchyTree))
			{
				return JobHierarchyType.NbuParentjobWithChildren;
			}
			if (attributes.ScheduleName == "-" && attributes.JobId == attributes.ParentJobId && !HasChildren(attributes.JobId, jobsHierarchyTree))
			{
				return JobHierarchyType.NbuParentjobNochildren;
			}
			if (attributes.JobId != attributes.ParentJobId)
			{
				if (!HasChildren(attributes.JobId, jobsHierarchyTree))
				{
					return JobHierarchyType.NbuChildJob;
				}

				return JobHierarchyType.NbuParentjobWithChildren;
			}

			return JobHierarchyType.NbuStandaloneJob;
		}

		/// <summary>
		/// The HasChildren method verifies if a job has children.
		/// </summary>
		/// <param name="jobId">jobId of the job that needs to be verified.</param>
		/// <param name="jobsHierarchyTree">2-D dictornary whose key in the parent jobId and list of all children jobId are assigned.</param>
		private bool HasChildren(long jobId, Dictionary<long, List<long>> jobsHierarchyTree)
		{
			return jobsHierarchyTree.ContainsKey(jobId) && jobsHierarchyTree[jobId].Count > 0;
		}

		/// <summary>
		/// Gets the job type code.
		/// </summary>
		/// <param name="jobType">Type of the job.</param>
		private long GetJobTypeCode(string jobType)
		{
			// Job types not listed here get -1 in the session info.
			switch (jobType)
			{
				case "BACKUP":
					return 0;
				case "DUPLICATE":
					return 4;
				case "DBBACKUP":
					return 6;
				default:
					return -1;
			}
		}

		/// <summary>
		/// Populates the level information for a given backup job.
		/// </summary>
		/// <param name="backupJob">The backup job.</param>
		/// <param name="level">The level.</param>
		private static void PopulateLevelInfo(BackupJob backupJob, Level level)
		{
			backupJob.LevelCode = level.LevelCode;
			backupJob.LevelName = level.LevelName;
			backupJob.CanonicalLevel = level.CanonicalName;
		}

		private static readonly Dictionary<string, Level> LevelDict = new Dictionary<string, Level>
		{
			{
				"FULL",
				new Level
				{
					LevelCode = 0,
					CanonicalName = "Full",
					LevelName = "Full Backup"
				}
			},
			{
				"FULL_BACKUP",
				new Level
				{
					LevelCode = 0,
					CanonicalName = "Full",
					LevelName = "Full Backup"
				}
			},
			{
				"DIFFERENTIAL_INCREMENTAL",
				new Level
				{
					LevelCode = 1,
					CanonicalName = "Incremental",
					LevelName = "Incr Backup"
				}
			},
			{
				"DIFFERENTIAL-INC",
				new Level
				{
					LevelCode = 1,
					CanonicalName = "Incremental",
					LevelName = "Incr Backup"
				}
			},
			{
				"DIFFERENTIAL_INCREMENTAL_BACKUP",
				new Level
				{
					LevelCode = 1,
					CanonicalName = "Incremental",
					LevelName = "Incr Backup"
				}
			},
			{
				"USER_BACKUP",
				new Level
				{
					LevelCode = 2,
					CanonicalName = "Manual",
					LevelName = "User Backup"
				}
			},
			{
				"USER_ARCHIVE",
				new Level
				{
					LevelCode = 3,
					CanonicalName = "Archival",
					LevelName = "User Archive"
				}
			},
			{
				"CUMULATIVE-INC",
				new Level
				{
					LevelCode = 4,
					CanonicalName = "Differential",
					LevelName = "Cinc Backup"
				}
			},
			{
				"CUMULATEIVE-INC",
				new Level
				{
					LevelCode = 4,
					CanonicalName = "Differential",
					LevelName = "Cinc Backup"
				}
			},
			{
				"CUMULATIVE_INCREMENTAL",
				new Level
				{
					LevelCode = 4,
					CanonicalName = "Differential",
					LevelName = "Cinc Backup"
				}
			},
			{
				"CUMULATIVE_INCREMENTAL_BACKUP",
				new Level
				{
					LevelCode = 4,
					CanonicalName = "Differential",
					LevelName = "Cinc Backup"
				}
			},
			{
				"DUPLICATE",
				new Level
				{
					LevelCode = 5,
					CanonicalName = "Duplicate",
					LevelName = "Duplication"
				}
			},
			{
				"RESTORE",
				new Level
				{
					LevelCode = 7,
					CanonicalName = "Restore",
					LevelName = "Restore"
				}
			},
			{
				"Restore",
				new Level
				{
					LevelCode = 7,
					CanonicalName = "Restore",
					LevelName = "Restore"
				}
			},
			{
				"TRANSACTION_LOG",
				new Level
				{
					LevelCode = 8,
					CanonicalName = "Transaction Log",
					LevelName = "Transaction Log"
				}
			},
			{
				"TRANSACTION_LOG_BACKUP",
				new Level
				{
					LevelCode = 8,
					CanonicalName = "Transaction Log",
					LevelName = "Transaction Log"
				}
			},
			{
				"SNAPSHOT",
				new Level
				{
					LevelCode = 9,
					CanonicalName = "Snapshot",
					LevelName = "Snapshot"
				}
			},
			{
				"VERIFY",
				new Level
				{
					LevelCode = 10,
					CanonicalName = "Verify",
					LevelName = "Verify"
				}
			},
			{
				"SNAPREPLICATE",
				new Level
				{
					LevelCode = 11,
					CanonicalName = "Replication Write",
					LevelName = "SnapReplicate"
				}
			},
			{
				"ARCHIVE",
				new Level
				{
					LevelCode = 12,
					CanonicalName = "Archival",
					LevelName = "Archive"
				}
			},
			{
				"Unknown",
				new Level
				{
					LevelCode = 100,
					CanonicalName = "Other",
					LevelName = "Unknown"
				}
			}
		};

		/// <summary>
		/// Gets the job level.
		/// </summary>
		/// <param name="backupData">The backup data.</param>
		/// <returns></returns>
		private static Level GetJobLevel(BackupData backupData)
		{
			string lvl = backupData?.Attributes?.JobType ?? string.Empty;
			if (!string.IsNullOrEmpty(lvl))
			{
				lvl = lvl.ToUpperInvariant();
				// These job types set the level directly. All others derive it from the schedule
				// type, falling back to the schedule name.
				if (lvl == "VERIFY" || lvl == "SNAPREPLICATE" || lvl == "ARCHIVE" || lvl == "RESTORE" || lvl == "DUPLICATE" || lvl == "SNAPSHOT")
				{
					if (LevelDict.ContainsKey(lvl))
					{
						return LevelDict[lvl];
					}
				}
			}
			lvl = (!string.IsNullOrEmpty(backupData?.Attributes?.ScheduleType)) ? backupData.Attributes.ScheduleType : (!string.IsNullOrEmpty(backupData?.Attributes?.ScheduleName) ? backupData.Attributes.ScheduleName : string.Empty);
			// The placeholder schedule types defer to the schedule name, which may be null.
			// IsNullOrEmpty below handles that case.
			if (lvl.Equals("UNUSED") || lvl.Equals("UNRECOGNIZED_VALUE"))
			{
				lvl = backupData?.Attributes?.ScheduleName;
			}
			// A schedule named "Full", in any case, overrides the schedule type.
			if (!string.IsNullOrEmpty(backupData?.Attributes?.ScheduleName) && backupData.Attributes.ScheduleName.Equals("Full", StringComparison.InvariantCultureIgnoreCase))
			{
				lvl = backupData.Attributes.ScheduleName;
			}
			if (string.IsNullOrEmpty(lvl))
			{
				return LevelDict["Unknown"];
			}
			lvl = lvl.ToUpperInvariant();
			if (LevelDict.ContainsKey(lvl))
			{
				return LevelDict[lvl];
			}
			Level unknownLevel = LevelDict["Unknown"];
			// Unmapped levels keep code 100 and the canonical name "Other", but show the raw
			// schedule type as their name.
			if (!string.IsNullOrEmpty(backupData.Attributes.ScheduleType))
			{
				return new Level
				{
					LevelCode = unknownLevel.LevelCode,
					LevelName = backupData.Attributes.ScheduleType,
					CanonicalName = unknownLevel.CanonicalName
				};
			}
			return unknownLevel;
		}

		/// <summary>
		/// Gets the short name of the client.
		/// </summary>
		/// <param name="clientName">Name of the client.</param>
		/// <returns></returns>
		public string GetShortClientName(string clientName)
		{
			// Pattern mode returns the first comma-separated criterion that the name contains.
			// Default mode cuts at the first dot. Dotted IPv4 addresses are kept whole.
			if (ConsolidateShortClientsName == Plugin.ConsolidateClientsName.No)
			{
				return clientName;
			}

			if (ConsolidateShortClientsName == Plugin.ConsolidateClientsName.Pattern)
			{
				// In pattern mode, a name that matches no criterion is returned unchanged.
				if (CriteriaToConsolidateClientName?.Count() > 0)
				{
					foreach (var consolidateWith in CriteriaToConsolidateClientName)
					{
						// Criteria are compared case-sensitively and are not trimmed, so a space
						// after a comma becomes part of the criterion.
						if (!string.IsNullOrEmpty(consolidateWith) && clientName.Contains(consolidateWith))
						{
							// Each consolidated name is logged only once, because
							// ClientsConsolidated remembers it across calls.
							if (KeepLogClientsConsolidated && !ClientsConsolidated.Contains(clientName))
							{
								ClientsConsolidated.Add(clientName);
								Logger.LogDomInfo("Client Name " + clientName + " consolidated to " + consolidateWith);
							}
							return consolidateWith;
						}
					}
				}
				return clientName;
			}
			else if (ConsolidateShortClientsName == Plugin.ConsolidateClientsName.Default)
			{
				int indexOf = clientName.IndexOf('.');
				if (indexOf == -1)
				{
					return clientName;
				}

				// Check for IPv4 patterns
				if (System.Text.RegularExpressions.Regex.IsMatch(clientName, @"^[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}$"))
				{
					return clientName;
				}

				if (KeepLogClientsConsolidated && !ClientsConsolidated.Contains(clientName))
				{
					ClientsConsolidated.Add(clientName);
					Logger.LogDomInfo("Client Name " + clientName + " consolidated to " + clientName.Substring(0, indexOf));
				}
				// For example, "host1.corp.example" becomes "host1".
				return clientName.Substring(0, indexOf);
			}
			return clientName;
		}

		private static string TryExtractNdmpVolumePath(System.Collections.Generic.List<string> fileList)
		{
			if (fileList == null || fileList.Count == 0) return null;

			// Case A: path = </__VOLUME__/...>
			var reTopLevel = new System.Text.RegularExpressions.Regex(
				@"\bpath\s*=\s*(?<p>/__VOLUME__/[^\s]+)",
				System.Text.RegularExpressions.RegexOptions.IgnoreCase);

			foreach (var line in fileList)
			{
				if (string.IsNullOrWhiteSpace(line)) continue;
				var m = reTopLevel.Match(line);
				if (m.Success && m.Groups["p"] != null)
					return m.Groups["p"].Value.Trim().TrimEnd('/');
			}

			// Case B: PATH[x of y] : </__VOLUME__/...>
			var rePathList = new System.Text.RegularExpressions.Regex(
				@"\bPATH\[\d+\s+of\s+\d+\]\s*:\s*(?<p>/__VOLUME__/[^\s]+)",
				System.Text.RegularExpressions.RegexOptions.IgnoreCase);

			foreach (var line in fileList)
			{
				if (string.IsNullOrWhiteSpace(line)) continue;
				if (line.IndexOf("SET ", System.StringComparison.OrdinalIgnoreCase) >= 0) continue; // skip SET lines
				var m = rePathList.Match(line);
				if (m.Success && m.Groups["p"] != null)
					return m.Groups["p"].Value.Trim().TrimEnd('/');
			}

			// Case C: Generic </__VOLUME__/...> (fallback, skip SET lines)
			foreach (var line in fileList)
			{
				if (string.IsNullOrWhiteSpace(line)) continue;
				if (line.IndexOf("SET ", System.StringComparison.OrdinalIgnoreCase) >= 0) continue;

				var idx = line.IndexOf("/__VOLUME__/", System.StringComparison.OrdinalIgnoreCase);
				if (idx >= 0)
				{
					var candidate = line.Substring(idx).Trim();
					var end = candidate.IndexOfAny(new[] { ' ', '\t', '\r', '\n' });
					if (end >= 0)
						candidate = candidate.Substring(0, end);

					if (candidate.StartsWith("/__VOLUME__/", System.StringComparison.OrdinalIgnoreCase))
						return candidate.Trim().TrimEnd('/');
				}
			}

			return null;
		}

		/// <summary>
		/// Gets the name of the target.
		/// </summary>
		/// <param name="assetDisplayableName">Displayable name of native and cloud assets</param>
		/// <param name="fileList">The file list.</param>
		/// <param name="policyType">Type of the policy.</param>
		/// <param name="targetReplaced">If the target was replaced with a different value.</param>
		/// <returns></returns>
		private static string GetTargetName(string assetDisplayableName, List<string> fileList, string policyType, ref bool targetReplaced)
		{
			// Throws if fileList is null. A job whose file list is empty gets the target
			// "Unknown".
			if (!fileList.Any())
			{
				return "Unknown";
			}

			if (fileList.Any(t => t.Contains("FIS_VM_BI_ATTRS_FILE") && t.Contains("NBU_DATA.xml")))
			{
				int index = fileList.FindIndex(t => t.Contains("FIS_VM_BI_ATTRS_FILE") && t.Contains("NBU_DATA.xml"));
				// Strip the numeric suffix that precedes the file extension
				fileList[index] = Regex.Replace(fileList[index], "_[0-9]{9,}(?=\\.)", "");
			}

			// Remove NDMP metadata lines that are not actual backup targets
			// SET SNAP_ID=169221219 lines and NEW_STREAM lines are metadata, not backup targets
			// UNSET( lines are cleanup artifacts from NDMP operations
			fileList.RemoveAll(item =>
				item.StartsWith("SET SNAP_ID=") ||
				item.Contains("NEW_STREAM") ||
				item.Contains("UNSET("));

			// Ensure we still have a valid target after removing metadata
			if (!fileList.Any())
			{
				return "Unknown";
			}

			if (!string.IsNullOrEmpty(policyType))
			{
				// For MS-SQL-SERVER, a non-empty asset displayable name takes precedence over
				// parsing the file list. The result is "instance\database" when both parts parse,
				// or just the database when only that part parses.
				if (policyType.Equals("MS-SQL-SERVER"))
				{
					// Asset displayable name is the instance data source for a MS-SQL-SERVER
					if (!string.IsNullOrEmpty(assetDisplayableName))
					{
						targetReplaced = true;

						return assetDisplayableName;
					}

					var branchVarible = string.Empty;

					var instanceMatch = Constants.INSTANCEDBRegex.Match(fileList[0]);
					if (!string.IsNullOrEmpty(instanceMatch?.Groups[1]?.Value) && instanceMatch.Success)
					{
						branchVarible = instanceMatch?.Groups[1]?.Value + @"\";
					}

					var dbRgx = Constants.DATABASERegex.Match(fileList[0]);

					var dataSource = dbRgx?.Groups[1]?.Value ?? string.Empty;
					if (dbRgx.Success && !string.IsNullOrEmpty(dataSource))
					{
						targetReplaced = true;

						return branchVarible + dataSource;
					}
				}

				if (policyType.Equals("ORACLE"))
				{
					var rgxInstance = Constants.INSTANCEDBRegex.Match(fileList[0]);
					if (rgxInstance?.Success == true && !string.IsNullOrEmpty(rgxInstance.Groups[1].Value))
					{
						targetReplaced = true;

						return rgxInstance.Groups[1].Value;
					}

					// This repeats the match from above, which already returned on success. Beyond
					// this point only the database branch can return.
					var rgxInstance2 = Constants.INSTANCEDBRegex.Match(fileList[0]);
					var rgxDb = Constants.DATABASERegex.Match(fileList[0]);

					var instanceName = rgxInstance2?.Groups[1]?.Value ?? string.Empty;
					var databaseName = rgxDb?.Groups[1]?.Value ?? string.Empty;

					if (rgxInstance2?.Success == true && rgxDb?.Success == true
						&& !string.IsNullOrEmpty(instanceName) && !string.IsNullOrEmpty(databaseName))
					{
						targetReplaced = true;

						return instanceName;
					}

					if (rgxDb?.Success == true && !string.IsNullOrEmpty(databaseName))
					{
						targetReplaced = true;

						return databaseName;
					}
				}

				if (policyType.Equals("NDMP"))
				{
					// - Top-level:  path = </__VOLUME__/...>
					// - PATH[...]:  PATH[1 of 1] : </__VOLUME__/...>
					// - Generic:    </__VOLUME__/...>
					var ndmpTarget = BackupJobHelper.TryExtractNdmpVolumePath(fileList);
					if (!string.IsNullOrEmpty(ndmpTarget))
					{
						targetReplaced = true;
						return ndmpTarget;
					}
				}
			}


			IDictionary<string, string> namedGroups2;

			// Any named group in this pattern makes the result "Unknown" when "target" is absent.
			// Paths that fall through to the next branch keep their own text.
			if (RegExUtility.GetNamedGroup(fileList[0], "BACKUP (?<target>.+) USING (.+)", out namedGroups2))
			{
				if (namedGroups2.ContainsKey("target"))
				{
					return namedGroups2["target"];
				}

				return "Unknown";
			}

			// Usually for VMware jobs, NetBackup may replace "host:/path/tmp" by
			// "host:/path/tmp_1415360555" so we need to clear the client value
			if (RegExUtility.GetNamedGroup(fileList[0], @"[^_]+_(?<epochtime>\d{10})", out namedGroups2))
			{
				if (namedGroups2.ContainsKey("epochtime"))
				{
					var epochtimeValue = "_" + namedGroups2["epochtime"];

					// String.Replace removes each occurrence of the suffix, not only the one the
					// regex matched.
					return fileList[0].Replace(epochtimeValue, "");
				}
			}

			return fileList[0];
		}

		/// <summary>
		/// Gets the type of the proprietary type.
		/// </summary>
		/// <param name="destinationStorageUnitName">Name of the destination storage unit.</param>
		/// <returns></returns>
		private string GetProprietaryType(string destinationStorageUnitName)
		{
			// The proprietary type is the storage server type, or the storage type when that is
			// empty. An unknown or empty unit gives "Unknown".
			if (string.IsNullOrEmpty(destinationStorageUnitName) || !StorageUnitsDict.ContainsKey(destinationStorageUnitName))
			{
				return "Unknown";
			}

			string storageType = StorageUnitsDict[destinationStorageUnitName].Attributes.StorageServerType;

			if (string.IsNullOrEmpty(storageType))
			{
				storageType = StorageUnitsDict[destinationStorageUnitName].Attributes.StorageType;
			}

			return storageType;
		}

		private static readonly Dictionary<string, string> StorageUnitTypeDict = new Dictionary<string, string>()
		{
			{ "DataDomain", "Data Domain" },
			{ "AdvancedDisk", "Disk" },
			{ "BasicDisk", "Disk" },
			{ "hp-StoreOnceCatalyst", "Disk" },
			{ "Tape", "Tape" }
		};

		/// <summary>
		/// Gets the type of the canonical.
		/// </summary>
		/// <param name="destinationStorageUnitName">Name of the destination storage unit.</param>
		/// <returns></returns>
		private string GetCanonicalType(string destinationStorageUnitName)
		{
			if (string.IsNullOrEmpty(destinationStorageUnitName) || !StorageUnitsDict.ContainsKey(destinationStorageUnitName))
			{
				return "Unknown";
			}

			string storageType = StorageUnitsDict[destinationStorageUnitName].Attributes.StorageServerType;

			if (string.IsNullOrEmpty(storageType))
			{
				storageType = StorageUnitsDict[destinationStorageUnitName].Attributes.StorageType;
			}

			// Storage types not listed in StorageUnitTypeDict map to "Unknown". The keys are
			// matched case-sensitively.
			if (!string.IsNullOrEmpty(storageType) && StorageUnitTypeDict.ContainsKey(storageType))
			{
				return StorageUnitTypeDict[storageType];
			}

			return "Unknown";
		}

		private const string UnknownTargetName = "Unknown";
		private const string UnknownStorageUnitType = "Unknown";
		private const string RestoreLevel = "Restore";
		private const string UnknownLevel = "Unknown";
		private const string SlpPolicyType = "SLP";
		private const string SlpPolicyTypePrefix = "SLP_";

		/// <summary>
		/// These fields are static, so the most recent constructor call sets them for every
		/// instance.
		/// </summary>
		private static Dictionary<long, RetentionLevelData> RetentionLevelsDict;
		private static Dictionary<string, StorageUnitDefinition> StorageUnitsDict;
		private static Plugin.ConsolidateClientsName ConsolidateShortClientsName;
		private static bool KeepLogClientsConsolidated;
		private static Plugin.VMNameSource VmNameSource;
		private static List<string> CriteriaToConsolidateClientName = new List<string>();
		private static List<string> ClientsConsolidated = new List<string>();
		private static HashSet<string> SlpNames;
		private static TimeZoneInfo TimeZone;
	}
}
