/*
 * Turns the backup product's repository rows into Selrifen backup jobs, job events, in-progress
 * jobs, server events and client tags. CollectBackupData drives a fixed sequence: it caches
 * expanded message texts per job, builds per-job BackupEvent lists, reads backup rows and merges
 * those events into jobs through AddBackupJob and PopulateBackupJob, adds per-client jobs for
 * disk-open errors, rewrites event codes, then reads restore and replication rows. The instance
 * fields carry state between these steps and between public calls, so GetClients,
 * GetLatestCompletionDate, GetInProgressBackupJobs and the client filter in CollectClientTags only
 * see data after CollectBackupData has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using System.IO;

namespace PelveVel
{
    /// <summary>
    /// Holds all results as instance state. BackupJobs, Clients, serverEvents and the event caches
    /// fill up as rows are read, and only jobWithError and jobClients are emptied at the start of
    /// CollectBackupData. One instance reused for a second collection therefore keeps the first
    /// run's jobs and adds to them.
    /// </summary>
    internal class PelveVelBackupDataCollector
    {
        #region Variables

        /// <summary>
        /// Fixed message prefix that marks disk-open failures for a virtual machine.
        /// UpdateErrorSetFromMessage and AddErrorToClient test it with StartsWith,
        /// GetClientNameFromErrorOpeningDisk searches for it anywhere in the text, and
        /// AddErrorToClient also uses it as the inner key of clientWithSameError.
        /// </summary>
        private static string ErrorOpeningDiskForVM = "Error opening the disks for virtual machine";
        /// <summary>
        /// Pattern made of the prefix above, a space and a bracketed value captured in the named
        /// group client; for the text '&lt;prefix&gt; [vm01]' the group would hold vm01. It must
        /// stay declared after ErrorOpeningDiskForVM, because static field initializers run in
        /// declaration order, and moved above it the prefix would still be null and interpolate as
        /// an empty string.
        /// </summary>
        static readonly string ClientNameRegEx = $"{ErrorOpeningDiskForVM} \\[(?<client>.+)\\]";

        /// <summary>
        /// Lookup table from proprietary level names to canonical level names, matched by exact,
        /// case-sensitive LevelName in GetCanonicalLevelName. Several names share one canonical
        /// value; for example, 'Online Full', 'Backup Copy Full' and 'Disaster Recovery Backup' all
        /// map to Full. The LevelCode values here are not what jobs receive, because
        /// GetCanonicalLevelName writes the row's own level code, or -1, into the returned Level.
        /// </summary>
        public static readonly List<Level> BackupLevels = new List<Level> {
            new Level { LevelCode=0, LevelName = "Full", CanonicalName = CanonicalLevels.Full() },
            new Level { LevelCode=0, LevelName = "Online Full", CanonicalName = CanonicalLevels.Full() },
            new Level { LevelCode=1, LevelName = "Incremental", CanonicalName = CanonicalLevels.Incremental() },
            new Level { LevelCode=-1, LevelName = "Differential", CanonicalName = CanonicalLevels.Differential() },
            new Level { LevelCode=-1, LevelName = "Restore", CanonicalName = CanonicalLevels.Restore() },
            new Level { LevelCode=-1, LevelName = "Index Restore", CanonicalName = CanonicalLevels.Restore() },
            new Level { LevelCode=-1, LevelName = "SyntheticFull", CanonicalName = CanonicalLevels.SyntheticFull() },
            new Level { LevelCode=-1, LevelName = "Synthetic Full", CanonicalName = CanonicalLevels.SyntheticFull() },
            new Level { LevelCode=-1, LevelName = "Replication", CanonicalName = CanonicalLevels.ReplicationWrite() },
            new Level { LevelCode=-1, LevelName = "Replication Write", CanonicalName = CanonicalLevels.ReplicationWrite() },
            new Level { LevelCode=-1, LevelName = "Trans. Log No Trunc.", CanonicalName = CanonicalLevels.TransactionLog() },
            new Level { LevelCode=-1, LevelName = "Transaction Log", CanonicalName = CanonicalLevels.TransactionLog() },
            new Level { LevelCode=-1, LevelName = "Log Only", CanonicalName = CanonicalLevels.TransactionLog() },
            new Level { LevelCode=-1, LevelName = "Backup Copy Full", CanonicalName = CanonicalLevels.Full() },
            new Level { LevelCode=-1, LevelName = "Backup Copy Incremental", CanonicalName = CanonicalLevels.Incremental() },
            new Level { LevelCode=-1, LevelName = "Backup Copy Differential", CanonicalName = CanonicalLevels.Differential() },
            new Level { LevelCode=-1, LevelName = "Backup Copy SyntheticFull", CanonicalName = CanonicalLevels.SyntheticFull() },
            new Level { LevelCode=-1, LevelName = "Disaster Recovery Backup", CanonicalName = CanonicalLevels.Full() },
            new Level { LevelCode=-1, LevelName = "Aux Copy", CanonicalName = CanonicalLevels.ReplicationWrite() },
            new Level { LevelCode=-1, LevelName = "Auxiliary Copy (Dash)", CanonicalName = CanonicalLevels.ReplicationWrite() },
            new Level { LevelCode=-1, LevelName = "Data Aging", CanonicalName = CanonicalLevels.Maintenance() },
            new Level { LevelCode=-1, LevelName = "Data Verification", CanonicalName = CanonicalLevels.Maintenance() },
            new Level { LevelCode=-1, LevelName = "DDB Verification", CanonicalName = CanonicalLevels.Maintenance() },
            new Level { LevelCode=-1, LevelName = "Unknown", CanonicalName = CanonicalLevels.Unknown() }
        };

        /// <summary>
        /// Written as an int into ResourceType of every ClientTag built by CollectClientTags.
        /// </summary>
        TagResourceOrigin resourceOrigin;

        /// <summary>
        /// When true, CollectClientTags returns an empty list without reading CvClientTags at all.
        /// </summary>
        bool isOlderPelvevelVersion;
        /// <summary>
        /// Plan rows copied by PopulatePlans; the list stays empty unless the CollectPlans option
        /// is Yes.
        /// </summary>
        List<CvPlan> cvPlans = new List<CvPlan>();
        /// <summary>
        /// Plan schedules that GetPlanAndSchedule searches by plan id and backup type.
        /// </summary>
        List<CvPlanSchedules> cvPlanSchedules = new List<CvPlanSchedules>();
        /// <summary>
        /// Receives the 'Clients' group from Utility.GetCvPlanClients; the plan matching in this
        /// class reads only the 'Targets' group below.
        /// </summary>
        List<CvPlanClients> cvPlanClients = new List<CvPlanClients>();
        /// <summary>
        /// Receives the 'Targets' group; ExistsPlanForClient and GetPlanClient match a job's client
        /// and subclient against its entries.
        /// </summary>
        List<CvPlanClients> cvPlanClientsAndTargets = new List<CvPlanClients>();

        /// <summary>
        /// Latest completion time over the rows added by AddBackupJob and
        /// AddRestoreOrReplicationJob. It starts at the earliest DateTime, so the first row always
        /// raises it, and GetLatestCompletionDate returns it.
        /// </summary>
        DateTime latestCompletionDate = DateTime.MinValue.ToUniversalTime();
        /// <summary>
        /// Anchor for the millisecond conversions. The date is first read as local time and shifted
        /// by ToUniversalTime, but every conversion subtracts Epoch.Ticks again, so that shift
        /// cancels out and only the millisecond value from the row matters.
        /// </summary>
        DateTime Epoch = (new DateTime(1970, 1, 1, 0, 0, 0, 0)).ToUniversalTime();

        /// <summary>
        /// List the Job information in the the CvBackupJobMediaInfoHistory
        /// </summary>
        List<PelveVelJobMediaInfoHistory> pelveVelJobMediaInfoHistories = new List<PelveVelJobMediaInfoHistory>();

        /// <summary>
        /// Map to save CvBackupDataServerEvents
        /// </summary>
        Dictionary<string, List<BackupEvent>> jobEvents;

        /// <summary>
        /// Map to save the clients availables
        /// </summary>
        Dictionary<string, HashSet<string>> jobClients = new Dictionary<string, HashSet<string>>();

        /// <summary>
        /// Map to save the jobs that could contain error on different agents
        /// </summary>
        Dictionary<string, JobErrorContainer> jobWithError = new Dictionary<string, JobErrorContainer>();

        /// <summary>
        /// Map to save the errors on the agents
        /// </summary>
        Dictionary<string, Dictionary<string, HashSet<long>>> clientWithSameError = new Dictionary<string, Dictionary<string, HashSet<long>>>();

        /// <summary>
        /// Map to save the <messageId, Completed event.> for CvBackupDataServerEvents
        /// </summary>
        Dictionary<string, Dictionary<int, MessageData>> messageCache;

        /// <summary>
        /// Map of the message type to the message code
        /// </summary>
        Dictionary<string, string> messageIdToCode = new Dictionary<string, string>();

        /// <summary>
        /// Map of the message types whose events override the job as successful
        /// </summary>
        Dictionary<string, string> successOverrideCode = new Dictionary<string, string>();

        /// <summary>
        /// Represent the message that show the results of the backup
        /// </summary>
        const string CompletedEventMarker = "completed.";
        /// <summary>
        /// Text that precedes the agent type in a completion message; 'Agent Type [SQL Server]'
        /// yields SQL Server in GetJobGroupWithAgentTypeFromJobMessage.
        /// </summary>
        const string AgentTypeMarker = "Agent Type [";
        /// <summary>
        /// Text that precedes the level name in a completion message, read only when a job's level
        /// is Unknown; 'Backup Level [Incremental]' yields Incremental.
        /// </summary>
        const string BackupLevelMarker = "Backup Level [";
        /// <summary>
        /// Key format client@tag for the tag dictionary in CollectClientTags, e.g. host1@Owner, so
        /// one client can hold several different tags.
        /// </summary>
        const string dictionaryTagKey = "{0}@{1}";

        /// <summary>
        /// Save the job already collect and consolidated
        /// </summary>
        Dictionary<string, BackupJob> BackupJobs = new Dictionary<string, BackupJob>();
        /// <summary>
        /// Filled by AddServerEvent and CollectServerMessages and never emptied, so
        /// CollectServerMessages returns this same list with the rows from every earlier call as
        /// well.
        /// </summary>
        List<ServerEvent> serverEvents = new List<ServerEvent>();
        /// <summary>
        /// Client registry keyed by client name, filled by PopulateBackupJob for rows that carry a
        /// host name; a later row with the same name replaces the earlier entry. It is passed to
        /// Plugin.GatherClientInfo and limits the tags that CollectClientTags returns.
        /// </summary>
        Dictionary<string, Client> Clients = new Dictionary<string, Client>();

        #endregion Variables

        #region Methods

        /// <summary>
        /// Only stores the arguments; no repository data is read until one of the Collect methods
        /// is called.
        /// </summary>
        public PelveVelBackupDataCollector(string aServer, TimeZoneInfo aTimeZone, PelveVelPlugin plugin, TagResourceOrigin resourceOrigin, bool OlderPelvevelVersion)
        {
            Server = aServer;
            TimeZone = aTimeZone;
            Plugin = plugin;
            this.resourceOrigin = resourceOrigin;
            isOlderPelvevelVersion = OlderPelvevelVersion;
        }

        /// <summary>
        /// Get the list of plans fromm the cvrepository
        /// </summary>
        /// <param name="cvRepository"></param>
        private void PopulatePlans(CvRepository cvRepository)
        {
            // The lists are appended to, not replaced, so each call adds every plan and schedule
            // again; FetchBackupData calls this on every CollectBackupData run while CollectPlans
            // is on.
            foreach (CvPlan plane in cvRepository.CvPlan)
            {
                cvPlans.Add(plane);
            }

            foreach (CvPlanSchedules plane in cvRepository.CvPlanSchedules)
            {
                cvPlanSchedules.Add(plane);
            }

            // The helper groups plan clients under the keys 'Clients' and 'Targets'; a null or
            // empty result, or a missing key, leaves the corresponding field as it was.
            Dictionary<string, List<CvPlanClients>> clients = Utility.GetCvPlanClients(cvRepository);
            if (clients != null && clients.Any())
            {
                if (clients.ContainsKey("Clients"))
                {
                    // TryGetValue writes straight into the field, so afterwards the field refers
                    // to the list held in the returned dictionary instead of the list created with
                    // the instance.
                    clients.TryGetValue("Clients", out cvPlanClients);
                }

                if (clients.ContainsKey("Targets"))
                {
                    clients.TryGetValue("Targets", out cvPlanClientsAndTargets);
                }
            }

            return;
        }

        /// <summary>
        /// When Yes, SetJobStatusBasedOnPelvevelJob clears the errors on every event of a job whose
        /// row reports success.
        /// </summary>
        private bool UsePelvevelJobStatus() => this.Plugin.UsePelvevelJobStatus == PelvevelYesNo.Yes;

        /// <summary>
        /// True only when the option is Yes and either no backup types are configured, so every
        /// type qualifies, or the type occurs in the configured text ignoring case. The test is a
        /// substring match: with 'SQL Server,Oracle' configured, 'Oracle' and also 'SQL' qualify,
        /// while an empty backup type does not.
        /// </summary>
        private bool UseDBClusterInstance(string backupType) => this.Plugin.UseDBClusterInstance == PelvevelYesNo.Yes && 
            (string.IsNullOrEmpty(this.Plugin.BackupTypesForDBCluster) || (!string.IsNullOrEmpty(backupType) && this.Plugin.BackupTypesForDBCluster.Contains(backupType, StringComparison.OrdinalIgnoreCase)));
        
        /// <summary>
        /// Governs copy handling: key stripping and event cloning in AddBackupJob, and the Copy
        /// Name extension, description suffix and copy expiration in PopulateBackupJob.
        /// </summary>
        public bool CollectCopyDetails() => this.Plugin.CollectCopyDetails == PelvevelYesNo.Yes;

        /// <summary>
        /// Governs both the PopulatePlans call in FetchBackupData and the plan lookup in
        /// GetPlanAndSchedule.
        /// </summary>
        public bool CollectPlans() => this.Plugin.CollectPlans == PelvevelYesNo.Yes;

        public bool CollectOperationType() => this.Plugin.CollectOperationType == PelvevelYesNo.Yes;


        #region Properties

        /// <summary>
        /// Gets the server the plugin is running on.
        /// </summary>
        /// <value>The server.</value>
        private string Server 
        { 
            get; 
            set; 
        }
        
        /// <summary>
        /// Time zone of the Backup server. SQL does not store timezone information
        /// so we have to specify it as a plugin parameter.
        /// </summary>
        private TimeZoneInfo TimeZone 
        { 
            get; 
            set; 
        }
        /// <summary>
        /// Source of every option read by this class, such as the target format, the client name
        /// source and the collection switches.
        /// </summary>
        private PelveVelPlugin Plugin 
        { 
            get; 
            set; 
        }
        #endregion Properties

        /// <summary>
        /// Obtains the name of the job: JobName (client name of the backup) plus the sla type identified in the status message
        /// </summary>
        /// <param name="jobGroup"></param>
        /// <param name="jobMessage"></param>
        /// <param name="agentType"></param>
        /// <returns></returns>
        private string GetJobGroupWithAgentTypeFromJobMessage(string jobGroup, string jobMessage, out string agentType)
        {
            // Stays empty unless a complete bracketed value follows the marker, so callers can
            // test it with IsNullOrEmpty.
            agentType = string.Empty;

            // Only the first marker is used. Trace: group 'Daily' and message '... Agent Type [SQL
            // Server] ...' give agentType 'SQL Server' and the result 'Daily SQL Server'.
            int index = jobMessage.IndexOf(AgentTypeMarker);
            if (index != -1)
            {
                string substring = jobMessage.Substring(index + AgentTypeMarker.Length);
                // The first ']' after the marker closes the value; without one, neither agentType
                // nor the group name changes.
                int index2 = substring.IndexOf("]");
                if (index2 != -1)
                {
                    agentType = substring.Substring(0, index2);

                    // An empty value, as in 'Agent Type []', leaves the group name unchanged.
                    if (!string.IsNullOrEmpty(agentType))
                    {
                        jobGroup = jobGroup + " " + agentType;
                    }
                }
            }

            return jobGroup;
        }

        /// <summary>
        /// Gives the backup-set part that the Legacy target format uses as a prefix for the target
        /// name.
        /// </summary>
        private string GetBackupSetFromJobGroupName(PelveVelBackupData backupData)
        {
            string name = string.Empty;
            
            // VMware jobs always use the fixed backup set 'Virtual Server', whatever their group
            // name holds.
            if (backupData.IsVMWareJob())
            {
                return "Virtual Server";
            }
            
            // Otherwise the second-to-last backslash segment of the group name is the backup set:
            // 'a\b\c' gives 'b', while a name with no backslash gives an empty string, which makes
            // the caller use the bare target name.
            string[] groupParts = backupData.groupname.Split('\\');
            int partCount = groupParts.Length;
            if (partCount > 1)
            {
                name = groupParts[partCount - 2];
            }

            return name;
        }

        /// <summary>
        /// Same extraction as the agent type lookup but without touching any group name: for marker
        /// 'Backup Level [' and message '... Backup Level [Full] ...' it returns 'Full'; it returns
        /// an empty string when the marker or the closing ']' is missing.
        /// </summary>
        private string GetPelvevelMessageTextValueFromBrakets(string valueMarker, string jobMessage)
        {
            string valueFromMessage = string.Empty;

            int index = jobMessage.IndexOf(valueMarker);
            if (index != -1)
            {
                string substring = jobMessage.Substring(index + valueMarker.Length);
                int index2 = substring.IndexOf("]");
                if (index2 != -1)
                {
                    valueFromMessage = substring.Substring(0, index2);
                }
            }

            return valueFromMessage;
        }

        /// <summary>
        /// Adds the current backup job to the backups dictionary.
        /// </summary>
        private void AddBackupJob(PelveVelBackupData backupData)
        {
            // Builds the job from the row, gives it the events gathered for its key in jobEvents,
            // adds the synthetic status events, then stores it in BackupJobs. Events are sorted,
            // numbered and possibly cleared of errors in place, so the objects held in jobEvents
            // change too.
            Logger.LogInfo("Adding a backup job to the backups dictionary...");

            // Create a new backup job using the data in the current row.
            BackupJob job = PopulateBackupJob(backupData);

            /*
             * Ahora que estamos indexando las operaciones de AuxCopy tenemos que hacer 
             * un ajuste de la llave del job, ya que PelvevelJobKey puede repetirse en las
             * replicas
             */
            string pelvevelJobKey = job.Key;
            if (CollectCopyDetails() && !string.IsNullOrEmpty(backupData.CopyName))
            {
                // The events were stored under the key without the copy name, so the lookup below
                // uses the stripped key while the job itself keeps its full key.
                pelvevelJobKey = Utility.RemoveCopyName(job.Key, backupData.CopyName);
            }

            // Ordinal counter: regular events get 1, 2, 3 in date order, success-override events
            // get the counter value at that moment plus 100, and the status events from
            // GetJobStatusEvents continue after the last regular ordinal. With no events it stays
            // 0, so the first status event gets ordinal 1.
            long lastSequence = 0;
            // Get the associated Job error events...
            if (jobEvents.ContainsKey(pelvevelJobKey) && jobEvents[pelvevelJobKey].Count > 0)
            {
                Logger.LogDebug("Adding an event to backup job: " + job.Key);

                // Sorted by EventDate ascending. Events with no date come first, and equal dates
                // keep their stored order because OrderBy is stable. The sorted list is new, but
                // it holds the same event objects.
                List<BackupEvent> currentJobEvents = jobEvents[pelvevelJobKey].OrderBy(je => je.EventDate).ToList();

                if (CollectCopyDetails() && pelvevelJobKey != job.Key && currentJobEvents?.Count > 0)
                {
                    // For a copy job its events become clones carrying the copy key, and the
                    // clones are registered in jobEvents under that key, so the edits below touch
                    // the copy's own events and not those shared with the base job.
                    currentJobEvents = CloneBackupEventsList(currentJobEvents, job.Key, true);
                }

                // The completion event is the earliest one whose text contains 'completed.'
                // (case-sensitive), and the override event is the earliest whose code was listed
                // in IgnoreFailedCount during stages 4 and 5; both lookups run on raw codes,
                // before CollectBackupData rewrites them.
                BackupEvent completedEvent = currentJobEvents.FirstOrDefault(x => x.MessageText.Contains(CompletedEventMarker));
                BackupEvent successOvewrideEvent = currentJobEvents.FirstOrDefault(x => successOverrideCode.ContainsKey(x.ProprietaryErrorCode));
                bool removeSuccessJob = false;
                
                if (completedEvent != null)
                {
                    // A completion message containing 'Failed [0]' makes the later steps clear the
                    // error counts on the job's events.
                    if (completedEvent.MessageText.Contains("Failed [0]"))
                    {
                        removeSuccessJob = true;
                    }

                    // Only a job without a size (negative ByteCount) whose completion message also
                    // contains 'Failed [0]' takes its size from the 'Total Size [...]' text.
                    if (job.ByteCount < 0 && completedEvent.MessageText.Contains("Failed [0]"))
                    {
                        string marker = "Total Size [";
                        int index = completedEvent.MessageText.IndexOf(marker);
                        if (index != -1)
                        {
                            string substring = completedEvent.MessageText.Substring(index + marker.Length);
                            int index2 = substring.IndexOf("]");
                            if (index2 != -1)
                            {
                                string valueWitUnityOfMeasure = substring.Substring(0, index2);
                                double result = 0;
                                // Units are tried from largest to smallest by stripping each
                                // suffix and parsing the rest with the current culture. Trace:
                                // '2.5 GB' becomes '2.5 ' and parses, giving 2.5 * 1024^3 =
                                // 2,684,354,560 bytes; '512 MB' fails the GB step and gives
                                // 536,870,912. KB must be tried before B, because removing only
                                // 'B' from '10 KB' leaves '10 K', which does not parse.
                                if (double.TryParse(valueWitUnityOfMeasure.Replace("GB",""), out double GB) && GB > 0)
                                {
                                    result = GB * 1024 * 1024 * 1024;
                                }
                                else if (double.TryParse(valueWitUnityOfMeasure.Replace("MB", ""), out double MB) && MB > 0)
                                {
                                    result = MB * 1024 * 1024;
                                }
                                else if (double.TryParse(valueWitUnityOfMeasure.Replace("KB", ""), out double KB) && KB > 0)
                                {
                                    result = KB * 1024;
                                }
                                else if (double.TryParse(valueWitUnityOfMeasure.Replace("B", ""), out double B) && B > 0)
                                {
                                    result = B;
                                }

                                // A size that parses to zero, or does not parse at all, leaves the
                                // job's negative counts as they were.
                                if (result > 0)
                                {
                                    // All three size fields get the same rounded value, since the
                                    // message gives a single total.
                                    job.ByteCount = (long)Math.Round(result, 0);
                                    job.BytesBackedUp = job.ByteCount;
                                    job.BytesProtected = job.ByteCount;
                                }
                            }
                        }
                    }

                    // In the Legacy format the completion message's agent type is appended to the
                    // group name and prefixed to the target name.
                    if (TargetFormat.Legacy == this.Plugin.IndexingTargetFormat)
                    {
                        job.GroupName = GetJobGroupWithAgentTypeFromJobMessage(job.GroupName, completedEvent.MessageText, out string agentType);
                        // For the four listed agent types the client name is inserted first, so
                        // agent 'SQL Server', client 'db1' and target 'inst\sales' end as 'SQL
                        // Server\db1\inst\sales' after the next line; other agent types get only
                        // the agent prefix.
                        job.TargetName = (agentType == "SQL Server" || agentType == "Oracle" || agentType == "Virtual Server" || agentType == "Exchange Database") && !string.IsNullOrEmpty(job.ClientName) ? job.ClientName + "\\" + job.TargetName : job.TargetName; 
                        job.TargetName = !string.IsNullOrEmpty(agentType) ? agentType + "\\" + job.TargetName : job.TargetName;
                    }

                    // The level is read from the message only when the row's level name found no
                    // match in BackupLevels. Trace: 'Backup Level [Incremental]' with a row level
                    // code of 2 sets LevelCode 2, LevelName 'Incremental' and canonical
                    // 'Incremental'; a bracketed name the table lacks leaves the canonical value
                    // Unknown.
                    if (job.CanonicalLevel == "Unknown")
                    {
                        string levelString = GetPelvevelMessageTextValueFromBrakets(BackupLevelMarker, completedEvent.MessageText);
                        if (!string.IsNullOrEmpty(levelString))
                        {
                            Level levelByMessage = GetCanonicalLevelName(backupData.levelcode, levelString);
                            job.LevelCode = levelByMessage.LevelCode;
                            job.LevelName = levelString;
                            job.CanonicalLevel = levelByMessage.CanonicalName;
                        }
                    }
                }
                else
                {
                    // Without a completion message the latest event stands in for it; the size,
                    // naming and level steps above are then skipped, but the code check below and
                    // the dates of override events still use it.
                    completedEvent = currentJobEvents[currentJobEvents.Count - 1];
                }


                // Starts true only for a job whose ByteCount is exactly zero; if it survives the
                // checks below, the job's size and file count become -1.
                bool removeTotalSizeInJobEvent = job.ByteCount == 0;

                // An event with code 318768157 chosen as the completion event gets the same
                // 'Failed [0]' check, and unless its message contains 'Total Size [Not
                // Applicable]' the zero size is kept.
                if (completedEvent.ProprietaryErrorCode == "318768157")
                {
                    if (completedEvent.MessageText.Contains("Failed [0]"))
                    {
                        removeSuccessJob = true;
                    }

                    if (!completedEvent.MessageText.Contains("Total Size [Not Applicable]"))
                    {
                        removeTotalSizeInJobEvent = false;
                    }
                }

                // Any event whose code was listed as a success override makes the whole job's
                // event errors be cleared.
                if (successOvewrideEvent != null)
                {
                    removeSuccessJob = true;
                }

                bool clearBackupErrorInJobEvent = false;
                foreach (BackupEvent be in currentJobEvents)
                {
                    // For VMWare job we have a start event and then we override some events with others using an error comment
                    if (backupData.IsVMWareJob() && !string.IsNullOrEmpty(backupData.jobstatus))
                    {
                        if (be.ErrorCount > 0)
                        {
                            // SUCCESS, we have to ignore all successes events because we just have a single success event
                            if (backupData.jobstatus == "0")
                            {
                                continue;
                            }

                            // Trace for status '3': closingStatus is '3)'; an error event whose
                            // text lacks '3' is skipped, one whose text contains '3)' is skipped,
                            // and one containing '3' but not '3)' is kept. Statuses other than '0'
                            // and '3' skip nothing here.
                            string closingStatus = backupData.jobstatus + ")";
                            // COMPLETE WTH ERROR, CANCELED, KILLED, FAILED, ...
                            //  we have to ignore all success events
                            //  and events that have Completed With Errors or  Canceled or Killed or Failed but not our status
                            if (backupData.jobstatus == "3" && (!be.MessageText.Contains(backupData.jobstatus) || be.MessageText.Contains(closingStatus)))
                            {
                                continue;
                            }
                        }
                    }

                    clearBackupErrorInJobEvent = (clearBackupErrorInJobEvent || be.ErrorCount > 0);

                    // Error counts are cleared before the size check below, so when the job is
                    // treated as successful its events no longer stop the zero size from being
                    // reset.
                    if (removeSuccessJob && be.ErrorCount > 0)
                    {
                        be.ErrorSet = null;
                        be.ErrorCount = 0;
                    }

                    if (removeTotalSizeInJobEvent && be.ErrorCount > 0)
                    {
                        removeTotalSizeInJobEvent = false;
                    }

                    // Override events are set apart: the +100 offset places them after the regular
                    // events numbered so far, their date moves to the completion event's date, and
                    // they are not attached to the job inside this loop.
                    if (successOverrideCode.ContainsKey(be.ProprietaryErrorCode))
                    {
                        be.Ordinal = lastSequence + 100;
                        be.EventDate = completedEvent.EventDate;
                    }
                    else
                    {
                        be.Ordinal = ++lastSequence;
                        // Each regular event is linked to the job. It is added to a job's event
                        // collection only when a job with this key is already in BackupJobs, that
                        // is, for a repeated key; for a first-seen job this loop sets only the
                        // BackupJob link.
                        be.BackupJob = job;
                        if (BackupJobs.ContainsKey(job.Key))
                        {
                            BackupJobs[job.Key].BackupEvent.Add(be);
                        }
                    }
                }

                if (successOvewrideEvent != null)
                {
                    // Done once, after the loop, so a job with several override events attaches
                    // only the earliest one here.
                    successOvewrideEvent.BackupJob = job;
                    if (BackupJobs.ContainsKey(job.Key))
                    {
                        BackupJobs[job.Key].BackupEvent.Add(successOvewrideEvent);
                    }
                }

                if (removeTotalSizeInJobEvent)
                {
                    // A zero-size job with no error events and no usable total size gets -1 for
                    // both size and file count.
                    job.ByteCount = -1;
                    job.FileCount = -1;
                }
            }

            // Status events built from the row's failure reasons and status are numbered after the
            // last regular event.
            List<BackupEvent> backupEventJobStatus = GetJobStatusEvents(backupData, job, lastSequence);
            if (backupEventJobStatus.Count > 0)
            {
                job.BackupEvent.AddRange(backupEventJobStatus);
            }

            // This runs after the status events are appended, so the "use Pelvevel status" option
            // also clears errors on those synthetic events when the job succeeded.
            SetJobStatusBasedOnPelvevelJob(backupData, job.BackupEvent.ToList());

            // Add the job to the backup jobs dictionary, if it isn't already there.
            if (!BackupJobs.ContainsKey(job.Key))
            {
                // A first-seen key is stored and its client recorded in jobClients, which
                // AddMissingErrorJobs later checks before creating per-client error jobs.
                Logger.LogInfo($"Adding backup job {job.Key} to the job dictionary...");
                BackupJobs.Add(job.Key, job);

                AddJobClient(job);
            }
            else
            {
                // When the vm copies address a SQL database job, the job status is received by the metadata association, but sometimes this job
                // is the same of the base, and we don't have the details of errors/job status. This validation adds the job status when they are receveid from the metada
                if (backupEventJobStatus.Count > 0 && !BackupJobs[job.Key].BackupEvent.Any(x => backupEventJobStatus.Any(y => y.MessageText == x.MessageText)))
                {
                    // The check compares message texts: if any one of the new status texts already
                    // exists on the stored job, the whole batch is dropped, and the newly built
                    // job object is not stored either way.
                    BackupJobs[job.Key].BackupEvent.AddRange(backupEventJobStatus.ToArray());
                }
            }

            // The completion date is checked for every row, including rows whose key was already
            // stored.
            DateTime lastBackupCompletedDateTime = PelveVelPlugin.ConvertEpochTime(backupData.completedate);
            if (lastBackupCompletedDateTime > latestCompletionDate)
            {
                Logger.LogInfo("Updating LCD (latestcompletiondate) to: {0}", lastBackupCompletedDateTime);
                latestCompletionDate = lastBackupCompletedDateTime;
            }
        }

        /// <summary>
        /// Clears errors only when the option is on and the row reports success. The list passed in
        /// may be a copy, as with the ToList call in AddBackupJob, but it holds the job's own event
        /// objects, so their error fields change.
        /// </summary>
        private void SetJobStatusBasedOnPelvevelJob(PelveVelBackupData pelvevelJob, List<BackupEvent> backupEvents)
        {
            if (this.UsePelvevelJobStatus() && pelvevelJob.IsJobSuccess())
            {
                foreach(BackupEvent backupEvent in backupEvents)
                {
                    backupEvent.ErrorCount = 0L;
                    // The GetHashCode of the enum member is what is stored, the same way as for
                    // every ErrorSet value in this class.
                    backupEvent.ErrorSet = ErrorSet.BACKUP_NOT_AN_ERROR.GetHashCode();
                }
            }
        }

        /// <summary>
        /// Builds up to three synthetic events, in this order: the failure reason, the VM child
        /// failure reason and the status description. Each is dated at start plus duration in
        /// milliseconds, or left undated if either is missing; StartDate 1,700,000,000,000 and
        /// JobDuration 90,000 give 1,700,000,090,000. Ordinals continue from the given value, so 5
        /// yields 6, 7, 8.
        /// </summary>
        private List<BackupEvent> GetJobStatusEvents(PelveVelBackupData backupData, BackupJob job, long ordinal)
        {
            List<BackupEvent> events = new List<BackupEvent>();

            // The failure-reason event counts as an error only when the row does not report
            // success.
            if (!string.IsNullOrEmpty(backupData.jobfailedreason))
            {
                events.Add(new BackupEvent()
                {
                    EventDate = !(job.StartDate.HasValue && job.JobDuration.HasValue) ? default(long?) : job.StartDate.GetValueOrDefault() + job.JobDuration.GetValueOrDefault(),
                    ProprietaryErrorCode = backupData.GetPelvevelJobStatusId(),
                    Ordinal = ++ordinal,
                    MessageText = "Job Failed reason: \n" + backupData.jobfailedreason,
                    ErrorCount = backupData.IsJobSuccess() ? 0L : 1L,
                    ErrorSet = backupData.GetErrorSetCode()
                });
            }

            // A VM child's own failure reason is always a software-type error whatever the job
            // status says, until the final call below possibly clears it.
            if (backupData.IsVMChildJob() && !string.IsNullOrEmpty(backupData.VMChildJobFailureReason))
            {
                events.Add(new BackupEvent()
                {
                    EventDate = !(job.StartDate.HasValue && job.JobDuration.HasValue) ? default(long?) : job.StartDate.GetValueOrDefault() + job.JobDuration.GetValueOrDefault(),
                    ProprietaryErrorCode = backupData.GetPelvevelJobStatusId(),
                    Ordinal = ++ordinal,
                    MessageText = "Job Failed reason: \n" + backupData.VMChildJobFailureReason,
                    ErrorCount = 1L,
                    ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR.GetHashCode()
                });
            }

            if (!string.IsNullOrEmpty(backupData.jobstatus))
            {
                BackupEvent jobStatus = new BackupEvent()
                {
                    EventDate = !(job.StartDate.HasValue && job.JobDuration.HasValue) ? default(long?) : job.StartDate.GetValueOrDefault() + job.JobDuration.GetValueOrDefault(),
                    ProprietaryErrorCode = backupData.GetPelvevelJobStatusId()
                };

                // The status text comes from the row's status description, and its error count
                // again follows IsJobSuccess.
                string messageText = "Job Status from Pelvevel: " + backupData.GetPelvevelJobStatusDescription();

                jobStatus.MessageText = messageText;
                jobStatus.ErrorCount = backupData.IsJobSuccess() ? 0L : 1L;
                jobStatus.Ordinal = ++ordinal;
                jobStatus.ErrorSet = backupData.GetErrorSetCode();
                events.Add(jobStatus);
            }

            // Applied here as well because AddRestoreOrReplicationJob stores these events without
            // clearing them itself; with the option on and a successful row, all three lose their
            // errors.
            SetJobStatusBasedOnPelvevelJob(backupData, events);

            return events;
        }

        /// <summary>
        /// Adds the current server event to the server events list.
        /// </summary>
        private void AddServerEvent(PelveVelServerMessage serverEvent)
        {
            // Converts one server message and appends it to serverEvents.
            Logger.LogInfo("Adding a server event to the events list...");

            ServerEvent serverMessage = PopulateServerEvent(serverEvent);
            serverEvents.Add(serverMessage);
        }

        /// <summary>
        /// Adds the current restore job to the backups dictionary.
        /// </summary>
        private void AddRestoreOrReplicationJob(PelveVelBackupData backupData)
        {
            // Unlike AddBackupJob, no events from jobEvents are attached; a failed replication
            // gets events built from messageCache instead.
            Logger.LogInfo("Adding a restore or replication job to the backups dictionary...");

            if (backupData.jobstatus == null) // table outer join, so let's just pretend everything didn't exist...
            {
                return;
            }
            // Create a new restore job using the data in the current row.
            BackupJob job = PopulateBackupJob(backupData);

            // Only failed rows whose level name is exactly 'Replication' get message events.
            if (backupData.levelname == "Replication" && !backupData.IsJobSuccess())
            {
                BackupEvent newEvent = new BackupEvent();
                // Start plus duration, which is null when either value is null.
                newEvent.EventDate = job.StartDate + job.JobDuration;

                // The failure reason is read as a comma-separated list of message ids, looked up
                // in messageCache under this job's key. Trace: '12,abc,0,15' tries 12 and 15;
                // 'abc' parses to 0 and, like 0 itself, is skipped. Each id found adds one error
                // event with the expanded text and its code.
                string[] messageCodes = (backupData.jobfailedreason ?? string.Empty).Split(',');
                bool haveError = false;
                foreach (string messages in messageCodes)
                {
                    int messageId = 0;
                    int.TryParse(messages, out messageId);

                    if (messageId > 0 && messageCache.ContainsKey(job.Key) && messageCache[job.Key].ContainsKey(messageId))
                    {
                        haveError = true;
                        BackupEvent newMessageEvent = new BackupEvent();
                        newMessageEvent.EventDate = job.StartDate + job.JobDuration;
                        newMessageEvent.MessageText = messageCache[job.Key][messageId].Message;
                        newMessageEvent.ProprietaryErrorCode = messageCache[job.Key][messageId].EventCode;
                        newMessageEvent.ErrorSet = backupData.GetErrorSetCode();
                        newMessageEvent.ErrorCount = 1;
                        job.BackupEvent.Add(newMessageEvent);
                    }
                }

                // When no id matched, a single software-error event carries the raw status text
                // instead.
                if (!haveError)
                {
                    newEvent.MessageText = backupData.jobstatus;
                    newEvent.ErrorCount = 1;
                    newEvent.ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR.GetHashCode();
                    job.BackupEvent.Add(newEvent);
                }
            }

            // Status events here start at ordinal 2 because 1 is passed as the starting value; the
            // message events above get no ordinal.
            List<BackupEvent> backupEventJobStatus = GetJobStatusEvents(backupData, job, 1);
            if (backupEventJobStatus.Count() > 0)
            {
                job.BackupEvent.AddRange(backupEventJobStatus);
            }

            // Add the job to the backup jobs dictionary, if it isn't already there.
            if (!BackupJobs.ContainsKey(job.Key))
            {
                Logger.LogInfo($"Adding a restore job to the job dictionary...");
                BackupJobs.Add(job.Key, job);

                AddJobClient(job);
                // Update the latest backup completion date.
                DateTime lastBackupCompletedDateTime = PelveVelPlugin.ConvertEpochTime(backupData.completedate);
                if (lastBackupCompletedDateTime > latestCompletionDate)
                {
                    Logger.LogInfo("Updating LCD (latestcompletiondate) to: {0}", lastBackupCompletedDateTime);
                    latestCompletionDate = lastBackupCompletedDateTime;
                }
            }
        }

        /// <summary>
        /// Maps a level name to a Level. Trace: ('Aux Copy', 5) gives canonical Replication Write
        /// with code 5; ('Weekly', null) finds no entry and gives canonical Unknown with code -1.
        /// LevelName always ends as the passed name.
        /// </summary>
        public Level GetCanonicalLevelName(int? levelCode, string levelName)
        {
            Level level = null;
            // Exact, case-sensitive name match; 'full' would not match 'Full'.
            if (BackupLevels.Exists(x => x.LevelName == levelName))
            {
                level = BackupLevels?.First(x => x.LevelName == levelName);
            }

            if(level == null)
            {
                level = new Level() {
                    LevelCode = levelCode.GetValueOrDefault(-1),
                    LevelName = levelName,
                    CanonicalName = CanonicalLevels.Unknown() };
            }

            level.LevelCode = levelCode.GetValueOrDefault(-1);
            level.LevelName = levelName;

            return level;
        }

        /// <summary>
        /// True when a Targets entry has this subclient and either its ClientName or its
        /// DisplayName equals the client; both tests are exact and case-sensitive.
        /// </summary>
        private bool ExistsPlanForClient(string clientName, string targetName) => 
             cvPlanClientsAndTargets.Any(x => x.ClientName == clientName && x.SubClientName.Equals(targetName)) ||
                cvPlanClientsAndTargets.Any(x => x.DisplayName == clientName && x.SubClientName.Equals(targetName));
        /// <summary>
        /// Uses the same two criteria in order, so a ClientName match wins over a DisplayName
        /// match; it returns non-null whenever ExistsPlanForClient is true for the same arguments.
        /// </summary>
        private CvPlanClients GetPlanClient(string clientName, string targetName)
        {
            CvPlanClients findClient = cvPlanClientsAndTargets.FirstOrDefault(x => x.ClientName == clientName && x.SubClientName == targetName);
            if(findClient != null)
            {
                return findClient;
            }
            return cvPlanClientsAndTargets.FirstOrDefault(x => x.DisplayName == clientName && x.SubClientName == targetName);
        }

        /// <summary>
        /// Overrides the row's policy and schedule with plan data when the job's client and
        /// subclient belong to a plan, and otherwise returns the job unchanged. It runs before
        /// PopulateBackupJob replaces GroupSession, so GroupSession here still holds the row's
        /// session name.
        /// </summary>
        private BackupJob GetPlanAndSchedule(BackupJob job, PelveVelBackupData backupData)
        {
            if(!this.CollectPlans())
            {
                return job;
            }

            try
            {
                string clientName = backupData.clientname;
                string targetName = backupData.targetnameV2;
                // The subclient is the second backslash segment of targetnameV2: 'Default\sales'
                // gives 'sales', 'a\b\c' gives 'b', and a name with no backslash is used whole.
                string[] targetNameSplit = backupData.targetnameV2.Split('\\');
                if (targetNameSplit != null && targetNameSplit.Length > 1)
                {
                    targetName = targetNameSplit[1];
                }

                // For a VMware child job the VM name stands in for the client: groupsessionVM
                // 'x_vm01_y' gives 'vm01'.
                if (job.GroupSession == "Virtual Server" && backupData.ParentJobId != backupData.jobid && !string.IsNullOrEmpty(backupData.groupsessionVM))
                {
                    string[] vmSplit = backupData.groupsessionVM.Split('_');
                    if (vmSplit.Length > 1)
                    {
                        clientName = vmSplit[1];
                    }
                }
                
                // Database sessions are matched on the instance name when a plan exists for that
                // client and instance.
                if (PelveVelConstants.DataBaseJobs.Exists(x => x.Equals(job.GroupSession)) && this.ExistsPlanForClient(clientName, backupData.instance))
                {
                    targetName = backupData.instance;
                }

                if (this.ExistsPlanForClient(clientName, targetName))
                {
                    CvPlanClients client = GetPlanClient(clientName, targetName);
                    // A schedule must belong to the plan and have a backup type equal to the level
                    // name; the fallbacks below apply only when that fails.
                    CvPlanSchedules schedule = cvPlanSchedules.FirstOrDefault(x => x.PlanId == client.PlanId && x.SchedBackupType == backupData.levelname);

                    // Full jobs fall back to the plan's Synthetic Full schedule, Transaction Log
                    // jobs to the 'Log schedule policy' attribute, and Differential jobs to an
                    // Incremental entry of 'Schedule policy'.
                    if (schedule == null && backupData.levelname == "Full")
                    {
                        schedule = cvPlanSchedules.FirstOrDefault(x => x.PlanId == client.PlanId && x.SchedBackupType == "Synthetic Full");
                    }

                    if (schedule == null && backupData.levelname.Equals("Transaction Log", StringComparison.OrdinalIgnoreCase))
                    {
                        schedule = cvPlanSchedules.FirstOrDefault(x => x.PlanId == client.PlanId && x.Attrname.Equals("Log schedule policy", StringComparison.OrdinalIgnoreCase));
                    }

                    if (schedule == null && backupData.levelname.Equals("Differential", StringComparison.OrdinalIgnoreCase))
                    {
                        schedule = cvPlanSchedules.FirstOrDefault(x => x.PlanId == client.PlanId && x.Attrname.Equals("Schedule policy", StringComparison.OrdinalIgnoreCase) && x.SchedBackupType.Equals("Incremental", StringComparison.OrdinalIgnoreCase));
                    }

                    // With a plan but no schedule, the policy is still named after the plan and
                    // the schedule becomes 'Unknown'. Policy names take the form 'name (id)', e.g.
                    // 'Gold (7)'.
                    if (client != null && schedule == null)
                    {
                        job.PolicyName = string.Format("{0} ({1})", client.PlanName, client.PlanId);
                        job.PolicyType = "Plan";
                        job.ScheduleName = "Unknown";
                    }

                    if (schedule != null)
                    {
                        job.PolicyName = string.Format("{0} ({1})", schedule.PlanName, schedule.PlanId);
                        job.PolicyType = "Plan";
                        job.ScheduleName = Utility.GetScheduleNameFromPlanSchedule(schedule);
                    }
                }
            }
            catch (Exception exf)
            {
                // An exception only logs a warning; fields already set on the job stay, and the
                // job is still returned.
                Logger.LogWarn(string.Format("Error getting the plan for Job Id: {0}", backupData.jobid), exf);
            }

            return job;
        }
        /// <summary>
        /// Method to populate selrifen job with pelvevel backup/ restore data.
        /// </summary>
        /// <param name="backupData"></param>
        /// <returns></returns>
        private BackupJob PopulateBackupJob(PelveVelBackupData backupData)
        {
            Level backupLevel;

            // Rows without a host name add no client entry but still produce a job.
            if (!string.IsNullOrWhiteSpace(backupData.hostname))
            {
                Client cl = new Client();
                cl.ClientName = (this.Plugin.ClientNameSource == ClientNameSourceSelection.Name) ? backupData.clientname : backupData.clientdisplayname;
                cl.ClientKey = backupData.hostname;
                Clients[cl.ClientName] = cl;
            }
            BackupJob job = new BackupJob();
            // The row's key becomes the dictionary key in BackupJobs and the base for copy keys
            // and client-error keys.
            job.Key = backupData.key.ToString();

            backupLevel = GetCanonicalLevelName(backupData.levelcode, backupData.levelname);

            job.LevelCode = backupLevel.LevelCode;
            job.LevelName = backupLevel.LevelName;
            job.CanonicalLevel = backupLevel.CanonicalName;

            job.ClientName = (this.Plugin.ClientNameSource == ClientNameSourceSelection.Name) ? backupData.clientname : backupData.clientdisplayname;
            job.Description = backupData.description;

            // Only the V2 and Legacy formats are handled; any other format value throws
            // NotImplementedException, which propagates out of CollectBackupData.
            if (this.Plugin.IndexingTargetFormat == TargetFormat.V2Indexing_Default)
            {
                job.TargetName = backupData.targetnameV2;
            }
            else if(TargetFormat.Legacy == this.Plugin.IndexingTargetFormat)
            {
                string jobGroupName = GetBackupSetFromJobGroupName(backupData);
                // Legacy targets are prefixed with the backup set: group 'x\Default\y' and target
                // 'C:' give 'Default\C:'.
                job.TargetName = !string.IsNullOrEmpty(jobGroupName) ? jobGroupName + "\\" + backupData.targetname : backupData.targetname;
            }
            else
            {
                throw new NotImplementedException(string.Format("Pelvevel: missing handler for new target format {0}", this.Plugin.IndexingTargetFormat.ToString()));
            }
            
            // Dates are milliseconds since 1970. Subtracting Epoch.Ticks cancels Epoch, so a value
            // of 1,700,000,000,000 comes back as 1,700,000,000,000, and dividing by 10,000 turns
            // 100-nanosecond ticks into milliseconds. Values outside DateTime's range throw.
            job.StartDate = ((Epoch.AddMilliseconds(backupData.startdate)).Ticks - Epoch.Ticks) / 10000;
            job.ExpirationDate = ((Epoch.AddMilliseconds(backupData.expirationdate)).Ticks - Epoch.Ticks) / 10000;
            job.QueuedDate = ((Epoch.AddMilliseconds(backupData.queueddate)).Ticks - Epoch.Ticks) / 10000;
            // Durations arrive in seconds and are stored in milliseconds: 90 becomes 90,000.
            job.JobDuration = backupData.jobduration * 1000;
            job.Description = backupData.description.ToString();
            job.ByteCount = backupData.bytecount;


            //we have two values one get it from first event "bytebackedup" and other one is byte protected
            if (backupData.bytebackedup != 0 && backupData.bytebackedup != -1)
            {
                job.BytesBackedUp = backupData.bytebackedup; // this metric is coming as accumalated for all copies even if copies are not success, see the job name
            }
            else if (backupData.bytebackedup == 0) // for replication job, now we are taking allocated size value for the bytebackedup, thats why replication job with bytebackedup =0 was showing as 0 size.
            {
                job.BytesBackedUp = backupData.bytecount;

                if(job.CanonicalLevel != "Replication Write" && job.GroupSession == "Aux Copy")
                {
                    job.ByteCount = backupData.bytebackedup;
                }
            }
            else
            {
                job.BytesBackedUp = backupData.bytecount;
            }
            // Group duration is converted from seconds to milliseconds like the job duration.
            job.BytesProtected = backupData.byteprotected;
            job.FileCount = backupData.filecount;
            job.GroupDate = ((Epoch.AddMilliseconds(backupData.groupdate)).Ticks - Epoch.Ticks) / 10000;
            job.GroupDuration = backupData.groupduration * 1000;
            job.GroupName  = backupData.groupname;

            // The row's session name is used by GetPlanAndSchedule, by the V2 naming and by the
            // Backup Type extension below, and is replaced near the end of this method.
            job.GroupSession = backupData.groupsession;
            job.Note = backupData.note;

            job.PolicyName = backupData.PolicyName;
            job.ScheduleName = backupData.ScheduleName;

            // May replace PolicyName and ScheduleName with plan values, setting PolicyType to
            // 'Plan' when it does.
            job = GetPlanAndSchedule(job, backupData);

            job.ProprietaryType = Utility.GetProprietaryType(backupData.ProprietaryType);
            job.CanonicalType = Utility.GetCanonicalType(job.ProprietaryType);

            // V2 naming. Trace for client 'db1', instance 'inst', target 'sales' and a session S
            // listed in PelveVelConstants.DataBaseJobs: the group name gets ' S' appended, and the
            // target becomes 'db1\inst\sales' and then 'S\db1\inst\sales'. Restore sessions change
            // neither name, and Disaster Recovery, Aux Copy and Replication sessions get no target
            // prefix.
            if(this.Plugin.IndexingTargetFormat == TargetFormat.V2Indexing_Default)
            {
                if (!string.IsNullOrEmpty(job.GroupSession) && job.GroupSession != "Restore")
                {
                    job.GroupName = job.GroupName + " " + job.GroupSession;
                }

                // For Oracle, SQL, Exchange and NAS Jobs we have different backupset to make cleaner the presentation of the jobs
                if (PelveVelConstants.DataBaseJobs.Exists(x => x.Equals(job.GroupSession)))
                {
                    string instance = string.Empty;
                    if (!string.IsNullOrEmpty(backupData.instance))
                    {
                        instance = "\\" + backupData.instance;
                    }

                    if (!string.IsNullOrEmpty(job.ClientName))
                    {
                        job.TargetName = job.ClientName + instance + "\\" + job.TargetName;
                    }
                }

                if (!string.IsNullOrEmpty(job.GroupSession) && job.GroupSession != "Disaster Recovery" && job.GroupSession != "Aux Copy" && job.GroupSession != "Restore" && job.GroupSession != "Replication")
                {
                    job.TargetName = job.GroupSession + "\\" + job.TargetName;
                }
            }

            // Captured here because GroupSession is overwritten with a grouping id before the
            // method ends.
            string backupType = job.GroupSession;
            // With a node name and the cluster option on for this backup type, the original client
            // name is kept in the Cluster Name extension and the node becomes the client. The
            // Clients registry was filled before this point, so it keeps the original name.
            if(!string.IsNullOrEmpty(backupData.NodeName) && this.UseDBClusterInstance(backupType))
            {
                Utility.AddJobExtension(ref job, "Cluster Name", job.ClientName);
                job.ClientName = backupData.NodeName;
            }

            // These four extensions are added for every job, with whatever value the row holds.
            Utility.AddJobExtension(ref job, "Instance", backupData.instance);
            Utility.AddJobExtension(ref job, "Host Name", backupData.hostname);
            Utility.AddJobExtension(ref job, "Media Agent", backupData.mediaAgent);
            Utility.AddJobExtension(ref job, "Backup Type", backupType);

            if (!string.IsNullOrEmpty(backupData.OperationType))
            {
                Utility.AddJobExtension(ref job, "Operation Type", backupData.OperationType);
            }
            
            if (!string.IsNullOrEmpty(backupData.StoragePolicy))
            {
                Utility.AddJobExtension(ref job, "Storage Policy", backupData.StoragePolicy);
            }
            
            // The Plan extension appears only when GetPlanAndSchedule set PolicyType to 'Plan'.
            if (!string.IsNullOrEmpty(job.PolicyName) && !string.IsNullOrEmpty(job.PolicyType) && job.PolicyType.Equals("Plan"))
            {
                Utility.AddJobExtension(ref job, "Plan", job.PolicyName);
            }

            // Encryption and immutability values of 'Unavailable' are left out.
            if (!string.IsNullOrEmpty(backupData.Encryption) && backupData.Encryption != "Unavailable")
            {
                Utility.AddJobExtension(ref job, "Encrypted", backupData.Encryption);
            }

            if(!string.IsNullOrEmpty(backupData.Immutable) && backupData.Immutable != "Unavailable")
            {
                Utility.AddJobExtension(ref job, "Immutable", backupData.Immutable);
            }

            if (backupData.DataVerificationStatusId != null)
            {
                Utility.AddJobExtension(ref job, "Data Verification Status", backupData.GetDataVerificationStatus());
            }
        
            if (!string.IsNullOrWhiteSpace(backupData.PhysicalNode))
            {
                Utility.AddJobExtension(ref job, "Active Physical Node", backupData.PhysicalNode);
            }


            // Media operations come from three comma lists paired by position, and all three must
            // be non-empty. Trace: libraries 'L1,L2', devices 'D1' and volumes 'V1,V2,V3' give
            // three operations, (L1,D1,V1), (L2,-,V2) and (-,-,V3), keyed '0', '1', '2' from the
            // current count. Each carries the job's full duration and byte count.
            if (!string.IsNullOrEmpty(backupData.librarynames) && !string.IsNullOrEmpty(backupData.devicenames) && !string.IsNullOrEmpty(backupData.volumenames))
            {
                string[] librarys = backupData.librarynames.Split(new [] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                string[] devices = backupData.devicenames.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                string[] volumes = backupData.volumenames.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < librarys.Length || i < devices.Length || i < volumes.Length; i++)
                {
                    var mediaOperation = new MediaOperation();
                    mediaOperation.JobKey = job.Key;
                    mediaOperation.StartDate = job.StartDate;
                    mediaOperation.MediaServerName = this.Plugin.Server;
                    if (i < librarys.Length)
                    {
                        mediaOperation.LibraryName = librarys[i];
                    }
                    if (i < devices.Length)
                    {
                        mediaOperation.DeviceName = devices[i];
                    }
                    if (i < volumes.Length)
                    {
                        mediaOperation.VolumeName = volumes[i];
                    }
                    mediaOperation.Duration = job.JobDuration;
                    mediaOperation.ByteCount = job.ByteCount;
                    mediaOperation.Operation = "WRITE";
                    job.MediaOps.Add(job.MediaOps.Count.ToString(), mediaOperation);
                }
            }
            else if (pelveVelJobMediaInfoHistories != null && pelveVelJobMediaInfoHistories.Exists(x => x.JobId.Equals(backupData.jobid)))
            {
                PelveVelJobMediaInfoHistory jobMedia = pelveVelJobMediaInfoHistories.FirstOrDefault(x => x.JobId.Equals(backupData.jobid));
                var mediaOperation = new MediaOperation();
                mediaOperation.JobKey = job.Key;
                mediaOperation.StartDate = job.StartDate;
                mediaOperation.MediaServerName = this.Plugin.Server;
                mediaOperation.LibraryName = jobMedia.LibrayName;
                mediaOperation.DeviceName = jobMedia.DeviceName;
                mediaOperation.VolumeName = jobMedia.VolumenName;
                job.MediaOps.Add("0", mediaOperation);
            }

            //for VM jobs we added the groupsession to have the same name of the group and can use the dictionary here
            job.GroupSession = backupData.IsVMWareJob() ? backupData.groupsessionVM : backupData.IsVMChildJob() ? backupData.ParentJobId.ToString() : backupData.jobid.ToString();
            
            if (backupData.IsVMWareJob() && backupData.IsVMChildJob())
            {
                //for VM jobs we have one child job and one parent job, we get the file count from the WFStatusEvents and the byteprotected from the metadata association
                job.BytesProtected = backupData.VMSizeBytes;
            }

            // With copy details on, the description gains '_' plus the copy name ('weekly' and
            // copy 'Secondary' give 'weekly_Secondary'), and a positive retention with an expiry
            // date replaces the expiration, converted the same way as the other dates.
            if (this.CollectCopyDetails())
            {
                Utility.AddJobExtension(ref job, "Copy Name", backupData.CopyName);
                job.Description += !string.IsNullOrEmpty(backupData.CopyName) ? "_" + backupData.CopyName : string.Empty;
                if(backupData.CopyRetention != null && backupData.CopyRetention > 0)
                {
                    if(backupData.CopyExpireDate != null)
                    {
                        job.ExpirationDate = ((Epoch.AddMilliseconds((double)backupData.CopyExpireDate)).Ticks - Epoch.Ticks) / 10000;
                    }
                }
            }
            return job;
        }

        /// <summary>
        /// Method to populate selrifen ServerEvent with pelvevel ServerMessage data.
        /// </summary>
        /// <param name="serverMessage"></param>
        /// <returns></returns>
        private ServerEvent PopulateServerEvent(PelveVelServerMessage serverMessage)
        {
            var serverEvent = new ServerEvent()
            {
                Comment = serverMessage.comment,
                ErrorCount = serverMessage.errorcount,
                ErrorSet = serverMessage.errorset,
                EventDate = serverMessage.eventdate,
                MessageText = serverMessage.message,
                Ordinal = 0,
                ProprietaryErrorCode = "",
            };
            return serverEvent;
        }

        /// <summary>
        /// Meaningful only after CollectBackupData; before that it returns the field's starting
        /// value.
        /// </summary>
        public DateTime GetLatestCompletionDate()
        {
            return latestCompletionDate;
        }

        /// <summary>
        /// Returns a new list on each call, holding the same Client objects.
        /// </summary>
        public List<Client> GetClients()
        {
            return Clients.Values.ToList();
        }

        /// <summary>
        /// Extracts the bracketed name after the disk-open prefix. Trace: '&lt;prefix&gt; [ vm01 ]'
        /// gives 'vm01' after trimming. It returns null when the prefix is absent, no '[' follows
        /// it, that '[' is the last character, no ']' follows, or the name is empty or exactly
        /// '^1%s'.
        /// </summary>
        private string GetClientNameFromErrorOpeningDisk(BackupEvent backupEvent)
        {
            if (backupEvent != null && backupEvent.MessageText != null)
            {
                int errorIndex = backupEvent.MessageText.IndexOf(ErrorOpeningDiskForVM);

                if(errorIndex >= 0)
                {
                    errorIndex += ErrorOpeningDiskForVM.Length;

                    // The '[' is searched from the end of the prefix, so any text between the two
                    // is passed over.
                    errorIndex = backupEvent.MessageText.IndexOf('[', errorIndex);
                    if (errorIndex >= 0)
                    {
                        ++errorIndex;
                        if (errorIndex < backupEvent.MessageText.Length)
                        {
                            int errorIndex2 = backupEvent.MessageText.IndexOf(']', errorIndex);

                            if (errorIndex2 >= 0)
                            {
                                string clientName = backupEvent.MessageText.Substring(errorIndex, errorIndex2 - errorIndex).Trim();

                                // if the vm name / client is empty then assume the general error and don't detect the error by itself
                                if (!string.IsNullOrEmpty(clientName) && string.Compare(clientName, "^1%s") != 0)
                                {
                                    return clientName;
                                }
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Only disk-open messages yield a client name; every other event gives null, which
        /// ProcessJobWithError then ignores.
        /// </summary>
        private string GetClientNameFromEvent(BackupEvent backupEvent)
        {
            return GetClientNameFromErrorOpeningDisk(backupEvent);
        }

        /// <summary>
        /// Copies eight fields into a new event; the BackupJob link is not copied, and null input
        /// gives null.
        /// </summary>
        private static BackupEvent CloneBackupEvent(BackupEvent backupEvent)
        {
            if(backupEvent == null)
            {
                return null;
            }

           return new BackupEvent()
            {
                Comment = backupEvent.Comment,
                ErrorSet = backupEvent.ErrorSet,
                ErrorCount = backupEvent.ErrorCount,
                EventDate = backupEvent.EventDate,
                JobKey = backupEvent.JobKey,
                MessageText = backupEvent.MessageText,
                Ordinal = backupEvent.Ordinal,
                ProprietaryErrorCode = backupEvent.ProprietaryErrorCode
            };
        }

        /// <summary>
        /// Create one independent list of BackupEvents objects, this is done because if not Selrifen Indexer client doesn't have backups events.
        /// </summary>
        /// <param name="backupEventList"></param>
        /// <returns></returns>
        private List<BackupEvent> CloneBackupEventsList(List<BackupEvent> backupEventList, string newKey, bool addToJobEvents)
        {
            List<BackupEvent> newBackupEventsList = new List<BackupEvent>();
            foreach (BackupEvent backupEvent in backupEventList)
            {
                BackupEvent newBackupEvent = CloneBackupEvent(backupEvent);
                // Every clone carries the new key, whatever key its source held.
                newBackupEvent.JobKey = newKey;
                newBackupEventsList.Add(newBackupEvent);
            }

            // Clones are registered only under a key not yet present and only if there are any;
            // when the key exists, the existing list is kept while the new clones are still
            // returned.
            if(addToJobEvents && !jobEvents.ContainsKey(newKey) && newBackupEventsList.Count > 0)
            {
                jobEvents.Add(newKey, newBackupEventsList);
            }

            return newBackupEventsList;
        }

        /// <summary>
        /// Records each disk-open event once per client and event date. It returns true only for a
        /// message that starts with the prefix, has a date, and whose date is new for that client,
        /// so the same failure seen in several jobs goes to whichever job ProcessJobWithError
        /// enumerates first.
        /// </summary>
        private bool AddErrorToClient(string clientName, BackupEvent backupEvent)
        {
            // Este caso no es tan comun, los eventos siempre vienen con el nombre del cliente
            bool clientFound = false;

            // The client entry is created even when the event is then rejected.
            if (!clientWithSameError.ContainsKey(clientName))
            {
                clientWithSameError.Add(clientName, new Dictionary<string, HashSet<long>>());
            }

            if (backupEvent.MessageText.StartsWith(ErrorOpeningDiskForVM))
            {
                if (backupEvent.EventDate.HasValue)
                {
                    if (!clientWithSameError[clientName].ContainsKey(ErrorOpeningDiskForVM))
                    {
                        clientWithSameError[clientName].Add(ErrorOpeningDiskForVM, new HashSet<long>());
                    }

                    if (!clientWithSameError[clientName][ErrorOpeningDiskForVM].Contains(backupEvent.EventDate.Value))
                    {
                        clientWithSameError[clientName][ErrorOpeningDiskForVM].Add(backupEvent.EventDate.Value);
                        clientFound = true;
                    }
                }
            }
            return clientFound;
        }

        /// <summary>
        /// Runs between the message stages and FetchBackupData. For each disk-open event queued by
        /// UpdateErrorSetFromMessage it extracts the VM name and, when AddErrorToClient accepts it,
        /// files a clone under that client in the job's ClientEvents, which AddMissingErrorJobs
        /// later turns into jobs.
        /// </summary>
        private void ProcessJobWithError()
        {
            foreach (string key in jobWithError.Keys)
            {
                foreach (BackupEvent backupEvent in jobWithError[key].EventList)
                {
                    string clientName = GetClientNameFromEvent(backupEvent);
                    if (!string.IsNullOrEmpty(clientName))
                    {
                        if (AddErrorToClient(clientName, backupEvent))
                        {
                            if (!jobWithError[key].ClientEvents.ContainsKey(clientName))
                            {
                                jobWithError[key].ClientEvents.Add(clientName, new List<BackupEvent>());
                            }

                            BackupEvent eventClone = CloneBackupEvent(backupEvent);
                            if (eventClone != null)
                            {
                                jobWithError[key].ClientEvents[clientName].Add(eventClone);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps, per job key, the client names that already have a job; the name recorded is the
        /// final one, after any cluster node replacement.
        /// </summary>
        private void AddJobClient(BackupJob job)
        {
            if (job == null)
            {
                return;
            }

            if (!jobClients.ContainsKey(job.Key))
            {
                jobClients.Add(job.Key, new HashSet<string>());
            }

            jobClients[job.Key].Add(job.ClientName);
        }

        /// <summary>
        /// Builds the base for a per-client error job: scalar fields and extensions are copied,
        /// media operations are not, and of the events only the synthetic status and failure-reason
        /// ones are kept, as new objects without JobKey.
        /// </summary>
        private BackupJob CloneBackupJob(BackupJob backupJob)
        {
            if(backupJob == null)
            {
                return null;
            }

            BackupJob cloneBackupJob = new BackupJob()
            {
                ByteCount = backupJob.ByteCount,
                BytesBackedUp = backupJob.BytesBackedUp,
                BytesCompressed = backupJob.BytesCompressed,
                BytesPostDedup = backupJob.BytesPostDedup,
                BytesProtected = backupJob.BytesProtected,
                CanonicalLevel = backupJob.CanonicalLevel,
                CanonicalType = backupJob.CanonicalType,
                ClientName = backupJob.ClientName,
                Comment = backupJob.Comment,
                Description = backupJob.Description,
                ErrorCount = backupJob.ErrorCount,
                ErrorSet = backupJob.ErrorSet,
                ExpirationDate = backupJob.ExpirationDate,
                FileCount = backupJob.FileCount,
                GroupDate = backupJob.GroupDate,
                GroupDuration = backupJob.GroupDuration,
                GroupID = backupJob.GroupID,
                GroupName = backupJob.GroupName,
                GroupSession = backupJob.GroupSession,
                JobDuration = backupJob.JobDuration,
                JobSession = backupJob.JobSession,
                Key = backupJob.Key,
                LevelCode = backupJob.LevelCode,
                LevelName = backupJob.LevelName,
                PolicyName = backupJob.PolicyName,
                ProprietaryType = backupJob.ProprietaryType,
                QueuedDate = backupJob.QueuedDate,
                ScheduleName = backupJob.ScheduleName,
                StartDate = backupJob.StartDate,
                TargetName = backupJob.TargetName,
                VMInstanceUuid = backupJob.VMInstanceUuid,
            };

            foreach(BackupJobExtension jobExtension in backupJob.BackupJobExtension)
            {
                cloneBackupJob.BackupJobExtension.Add(new BackupJobExtension()
                { 
                    ColumnName = jobExtension.ColumnName,
                    ColumnValue = jobExtension.ColumnValue,
                    JobKey = jobExtension.JobKey
                });
            }

            foreach (BackupEvent backupEvent in backupJob.BackupEvent)
            {
                // These are the texts produced by GetJobStatusEvents, so the client job shows the
                // same job status as its base job.
                if (backupEvent.MessageText.Contains("Job Status from Pelvevel:") || backupEvent.MessageText.Contains("Job Failed reason:"))
                {
                    cloneBackupJob.BackupEvent.Add(new BackupEvent()
                    {
                        EventDate = backupEvent.EventDate,
                        ProprietaryErrorCode = backupEvent.ProprietaryErrorCode,
                        Ordinal = backupEvent.Ordinal,
                        MessageText = backupEvent.MessageText,
                        ErrorCount = backupEvent.ErrorCount,
                        ErrorSet = backupEvent.ErrorSet
                    });
                }
            }

            return cloneBackupJob;
        }

        /// <summary>
        /// Creates one job per missing client with key '&lt;job key&gt;_&lt;client&gt;', e.g.
        /// '1234_vm01'. Client and target are set to the VM name and all counts are zeroed, so the
        /// job reports only its disk-open errors. It returns false when the base job is absent or
        /// the client job already exists.
        /// </summary>
        private bool AddErrorJob(string jobKey, string client, List<BackupEvent> backupEvents)
        {
            if (!BackupJobs.ContainsKey(jobKey))
            {
                return false;
            }
            BackupJob originJob = BackupJobs[jobKey];

            string clientJobKey = jobKey + "_" + client;
            if (!BackupJobs.ContainsKey(clientJobKey))
            {
                BackupJob newJob = CloneBackupJob(originJob);
                newJob.Key = clientJobKey;
                newJob.ClientName = client;
                newJob.TargetName = client;
                newJob.FileCount = 0;
                newJob.ByteCount = 0L;
                newJob.BytesBackedUp = 0L;
                newJob.BytesProtected = 0L;
                newJob.BytesCompressed = 0L;
                newJob.BytesPostDedup = 0L;
                newJob.BackupEvent.AddRange(backupEvents);
                BackupJobs.Add(clientJobKey, newJob);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs after FetchBackupData so that BackupJobs and jobClients are complete; a client that
        /// already has a job under the same key gets no extra job.
        /// </summary>
        private void AddMissingErrorJobs()
        {
            foreach (string key in jobWithError.Keys)
            {
                foreach (string client in jobWithError[key].ClientEvents.Keys)
                {
                    if (jobClients.ContainsKey(key))
                    {
                        if (!jobClients[key].Contains(client))
                        {
                            AddErrorJob(key, client, jobWithError[key].ClientEvents[client]);
                        }
                    }
                    else
                    {
                        AddErrorJob(key, client, jobWithError[key].ClientEvents[client]);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the internal BackupJobs dictionary itself, so later calls on this instance keep
        /// changing what the caller holds.
        /// </summary>
        public Dictionary<string, BackupJob> CollectBackupData(CvRepository CvRep)
        {
            string[] ignoreMessages = null;

            // IgnoreFailedCount lists message ids as 'subsystem:number' pairs; an empty value or
            // 'no' in any case turns it off. Trace: ' 12:34 , 56:7' gives {'12:34', '56:7'} after
            // trimming.
            if (!string.IsNullOrEmpty(this.Plugin.IgnoreFailedCount) && !this.Plugin.IgnoreFailedCount.Trim().ToLower().Equals("no"))
            {
                ignoreMessages = this.Plugin.IgnoreFailedCount?.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            }

            HashSet<string> successOverrideList = new HashSet<string>();
            if (ignoreMessages != null)
            {
                foreach (string message in ignoreMessages)
                {
                    successOverrideList.Add(message.Trim());
                }
            }

            // Only these two maps are emptied; BackupJobs, Clients and the plan lists carry over
            // from earlier calls.
            jobWithError.Clear();
            jobClients.Clear();
            // Stage 1

            Logger.LogInfo("PelveVelSQL: Stage 1: Reading CvErrorCacheMessagesNoParams result set...");
            // Per job id, maps a message id to a MessageData whose Message is used later as the
            // failure type. Stage 1 keys entries by ErrorType and stores the message text, with
            // later rows overwriting earlier ones; stage 3 adds entries keyed by message id.
            Dictionary<string, Dictionary<int, MessageData>> eventIdMap = new Dictionary<string, Dictionary<int, MessageData>>();
            foreach (CvErrorCacheMessagesNoParams row in CvRep.CvErrorCacheMessagesNoParams)
            {
                string jobid = row.JobID;
                if (!eventIdMap.ContainsKey(jobid))
                {
                    eventIdMap.Add(jobid, new Dictionary<int, MessageData>());
                }
                int ErrorType = row.ErrorType;
                // The event code is the pair 'SubsystemID:MessageNum', the same form
                // IgnoreFailedCount uses.
                eventIdMap[jobid][ErrorType] = new MessageData($"{row.SubsystemID}:{row.MessageNum}", row.Message);
            }

            // Stage 2
            Logger.LogInfo("PelveVelSQL: Stage 2: Reading CvErrorCacheMessagesWithParams result set...");
            // messageCache holds, per job id and message id, a template expanded one argument per
            // row. Trace: 'Client [%s] on [%d]' with a row giving '%s' as 'vm01', then a row
            // giving '%d' as '5', ends as 'Client [vm01] on [5]'.
            messageCache = new Dictionary<string, Dictionary<int, MessageData>>();
            foreach (CvErrorCacheMessagesWithParams row in CvRep.CvErrorCacheMessagesWithParams)
            {
                string jobid = row.JobID;
                if (!messageCache.ContainsKey(jobid))
                {
                    messageCache.Add(jobid, new Dictionary<int, MessageData>());
                }

                int EvMsgID = row.EvMsgID;
                if (!messageCache[jobid].ContainsKey(EvMsgID))
                {
                    messageCache[jobid].Add(EvMsgID, new MessageData($"{row.SubsystemID}:{row.MessageNum}", row.Message));
                }
                string messaage = messageCache[jobid][EvMsgID].Message;
                if (!string.IsNullOrEmpty(row.FullFmtSpec) && !string.IsNullOrEmpty(row.Data))
                {
                    messaage = messaage.Replace(row.FullFmtSpec ?? "", row.Data);
                }
                // The entry is rebuilt with the first row's event code and the updated text.
                messageCache[jobid][EvMsgID] = new MessageData(messageCache[jobid][EvMsgID].EventCode, messaage);
            }

            // Stage 3
            Logger.LogInfo("PelveVelSQL: Stage 3: Reading CvErrorCacheMessagesFailure result set...");
            // Failure rows are expanded into the same cache, so a failure message id equal to an
            // event message id for the same job continues that same entry.
            foreach (CvErrorCacheMessagesFailure row in CvRep.CvErrorCacheMessagesFailure)
            {
                string jobid = row.JobID;
                if (!messageCache.ContainsKey(jobid))
                {
                    messageCache.Add(jobid, new Dictionary<int, MessageData>());
                }

                int MsgID = row.MsgID;
                if (!messageCache[jobid].ContainsKey(MsgID))
                {
                    messageCache[jobid].Add(MsgID, new MessageData($"{row.SubsystemID}:{row.MessageNum}", row.Message));
                }
                string messaage = messageCache[jobid][MsgID].Message;
                if (!string.IsNullOrEmpty(row.FullFmtSpec) && !string.IsNullOrEmpty(row.Data))
                {
                    messaage = messaage.Replace(row.FullFmtSpec ?? "", row.Data);
                }
                messageCache[jobid][MsgID] = new MessageData(messageCache[jobid][MsgID].EventCode, messaage);

                if (!eventIdMap.ContainsKey(jobid))
                {
                    eventIdMap.Add(jobid, new Dictionary<int, MessageData>());
                }

                // Only the row for the last argument records the failure type, so each message
                // gets one entry however many arguments it has.
                if (row.ArgPos == row.ArgCount)
                {
                    eventIdMap[jobid][MsgID] = new MessageData($"{row.SubsystemID}:{row.MessageNum}", row.ErrorType.ToString());
                }
            }

            // Stage 4
            jobEvents = new Dictionary<string, List<BackupEvent>>();
            Logger.LogInfo("PelveVelSQL: Stage 4: Reading CvMessagesMetadata result set...");
            // Stage 4: each metadata row with text becomes an event of its job, unless it is
            // filtered, skipped or withheld below.
            foreach (CvMessagesMetadata row in CvRep.CvMessagesMetadata)
            {
                if (!string.IsNullOrEmpty(row.MessageText))
                {
                    string jobid = row.JobID;
                    if (!jobEvents.ContainsKey(jobid))
                    {
                        jobEvents.Add(jobid, new List<BackupEvent>());
                    }
                    int messageId = row.MessageID;
                    string messageText = row.MessageText;

                    // The expanded text from messageCache replaces the row's own text when one
                    // exists for this job and message.
                    if (messageCache.ContainsKey(jobid) && messageCache[jobid].ContainsKey(messageId))
                    {
                        messageText = messageCache[jobid][messageId].Message;
                    }
                    // Texts made only of digits, such as '12345', produce no event; an empty text
                    // after expansion also passes this test and is skipped.
                    if (messageText.All(c => Char.IsDigit(c)))
                    {
                        continue;
                    }

                    // The failure type from eventIdMap, when present, overrides the row's own
                    // value; it is what ExtractErrorSetFromMessage treats as the failure code.
                    string failureType = row?.FailureType.ToString() ?? string.Empty;

                    BackupEvent backupEvent = new BackupEvent();

                    if (eventIdMap.ContainsKey(jobid) && eventIdMap[jobid].ContainsKey(messageId))
                    {
                        failureType = eventIdMap[jobid][messageId].Message;
                    }
                    // The raw message type is the working code until the rewrite at the end of
                    // CollectBackupData replaces it.
                    backupEvent.ProprietaryErrorCode = row.MessageType.ToString();

                    if(backupEvent.ProprietaryErrorCode == "318767703")
                    {
                        // this is the Job Status event and it is already added to the events, we have to avoid duplicated
                        continue;
                    }

                    // Only events already stored for this job are removed, so error events read
                    // after this one are kept; this event itself continues through the steps
                    // below.
                    if (backupEvent.ProprietaryErrorCode == "318768160")
                    {
                        // remove "DataProtectionJobWithSuccessWithWarnings" message if the job has more errors, if the job only have this message then show it
                        jobEvents[jobid].RemoveAll(x => x.ErrorSet > 0);
                    }

                    // Listed ids record the event code in successOverrideCode, which AddBackupJob
                    // checks to treat the whole job as successful.
                    string messageIDHash = $"{row.SubsystemID}:{row.MessageNum}";
                    if (successOverrideList.Contains(messageIDHash))
                    {
                        successOverrideCode[backupEvent.ProprietaryErrorCode] = messageIDHash;
                    }
                    

                    /* 
                     * Pelvevel asigna el mismo ID numerico para el mismo mensaje en cada uno de los servidores,
                     * Eso cambia cuando se recibe respuesta del servidor (que se envia con la opcion -jobURL)
                     *  entonces si en el evento tenemos la palabra Virtual Machine haremos el remplazo (espero y no nos lo escriban
                     *  de formas distintas porque entonces no estaremos juntando los eventos en un mismo job)
                     */

                    if(UpdateErrorSetFromMessage(jobid, messageText, failureType, ref backupEvent, jobWithError))
                    {
                        // Agregar el ID del mensaje en la llave de Itinerate para qe sea consistente el ingreso al CDB,
                        // dejando el ID en el mensaje podemos tener varios palabras tal como el logfile para la descripcion del mensaje
                        messageIdToCode[backupEvent.ProprietaryErrorCode] = messageIDHash;
                    }
                    else
                    {
                        // Agregar el ID del mensaje en la llave de Itinerate para qe sea consistente el ingreso al CDB,
                        // dejando el ID en el mensaje podemos tener varios palabras tal como el logfile para la descripcion del mensaje
                        messageIdToCode[backupEvent.ProprietaryErrorCode] = messageIDHash;

                        // A true result above withholds the event from jobEvents while still
                        // mapping its code; otherwise it is dated and stored here. TimeSource is
                        // in seconds, so 1,700,000,000 becomes 1,700,000,000,000 ms before
                        // conversion. The code map keeps the last id seen for a code, and codes
                        // suffixed by UpdateErrorSetFromMessage map separately.
                        backupEvent.EventDate = PelveVelPlugin.ConvertEpochTime(row.TimeSource * 1000).ToSelrifenDate();

                        backupEvent.JobKey = jobid.ToString();
                        backupEvent.MessageText = messageText;
                        backupEvent.Comment = messageText;
                        jobEvents[jobid].Add(backupEvent);
                    }
                }
            }

            // Stage 5
            Logger.LogInfo("PelveVelSQL: Stage 5: Reading CvFailureMessages result set...");
            // Stage 5 repeats stage 4 for failure messages, dates them by ServEndDate, and merges
            // them with matching stage 4 events.
            foreach (CvFailureMessages row in CvRep.CvFailureMessages)
            {
                string jobid = row.JobID;
                if (!jobEvents.ContainsKey(jobid))
                {
                    jobEvents.Add(jobid, new List<BackupEvent>());
                }

                int messageId = row.MessageID;
                string messageText = row.MessageText;

                if (messageCache.ContainsKey(jobid) && messageCache[jobid].ContainsKey(messageId))
                {
                    messageText = messageCache[jobid][messageId].Message;
                }
                if (messageText.All(c => Char.IsDigit(c)))
                {
                    continue;
                }

                BackupEvent backupEvent;
                
                string failureType = row?.FailureType.ToString() ?? string.Empty;
                backupEvent = new BackupEvent();

                if (eventIdMap.ContainsKey(jobid) && eventIdMap[jobid].ContainsKey(messageId))
                {
                    failureType = eventIdMap[jobid][messageId].Message;
                }
                backupEvent.ProprietaryErrorCode = row.MessageType.ToString();

                if(backupEvent.ProprietaryErrorCode == "318767703")
                {
                    // this is the Job Status event and it is already added to the events, we have to avoid duplicated
                    continue;
                }

                if (backupEvent.ProprietaryErrorCode == "318768160")
                {
                    // remove "DataProtectionJobWithSuccessWithWarnings" message if the job has more errors, if the job only have this message then show it
                    jobEvents[jobid].RemoveAll(x => x.ErrorSet > 0);
                }

                string messageIDHash = $"{row.SubsystemID}:{row.MessageNum}";
                if (successOverrideList.Contains(messageIDHash))
                {
                    successOverrideCode[backupEvent.ProprietaryErrorCode] = messageIDHash;
                }


                /* 
                 * Pelvevel asigna el mismo ID numerico para el mismo mensaje en cada uno de los servidores,
                 * Eso cambia cuando se recibe respuesta del servidor (que se envia con la opcion -jobURL)
                 *  entonces si en el evento tenemos la palabra Virtual Machine haremos el remplazo (espero y no nos lo escriban
                 *  de formas distintas porque entonces no estaremos juntando los eventos en un mismo job)
                 */

                if (UpdateErrorSetFromMessage(jobid, messageText, failureType, ref backupEvent, jobWithError))
                {
                    // Agregar el ID del mensaje en la llave de Itinerate para qe sea consistente el ingreso al CDB,
                    // dejando el ID en el mensaje podemos tener varios palabras tal como el logfile para la descripcion del mensaje
                    messageIdToCode[backupEvent.ProprietaryErrorCode] = messageIDHash;
                }
                else
                {
                    // Agregar el ID del mensaje en la llave de Itinerate para qe sea consistente el ingreso al CDB,
                    // dejando el ID en el mensaje podemos tener varios palabras tal como el logfile para la descripcion del mensaje
                    messageIdToCode[backupEvent.ProprietaryErrorCode] = messageIDHash;

                    backupEvent.EventDate = PelveVelPlugin.ConvertEpochTime(row.ServEndDate * 1000).ToSelrifenDate();

                    backupEvent.JobKey = jobid.ToString();
                    backupEvent.MessageText = messageText;
                    backupEvent.Comment = messageText;

                    // A failure message with the same text dated exactly 1,000 ms after a stored
                    // event is merged: with the stored event at 1,700,000,000,000 and this one at
                    // 1,700,000,001,000, the stored event takes this one's error fields and this
                    // one is dropped. Equal times do not match, and both are kept.
                    if(jobEvents[jobid].Exists(x => x.MessageText == backupEvent.MessageText && (x.EventDate + 1000) == backupEvent.EventDate))
                    {
                        BackupEvent previousError = jobEvents[jobid].Find(x => x.MessageText == backupEvent.MessageText && (x.EventDate + 1000) == backupEvent.EventDate);
                        previousError.ErrorCount = backupEvent.ErrorCount;
                        previousError.ErrorSet = backupEvent.ErrorSet;
                    }
                    else
                    {
                        jobEvents[jobid].Add(backupEvent);
                    }
                }
            }

            // ProcessJobWithError needs the disk-open events queued in stages 4 and 5,
            // FetchBackupData needs jobEvents and successOverrideCode, and AddMissingErrorJobs
            // needs the jobs and jobClients that FetchBackupData fills.
            ProcessJobWithError();
            int retValue = FetchBackupData(CvRep);
            AddMissingErrorJobs();

            // The client-error jobs carry copies of the disk-open events, so their codes are
            // rewritten too.
            foreach(List<BackupEvent> events in jobEvents.Values.Concat(jobWithError.Values.SelectMany(x => x.ClientEvents.Values)))
            {
                foreach(BackupEvent be in events)
                {
                    // Codes become 'subsystem:number' only now, after AddBackupJob has compared
                    // the raw codes with successOverrideCode and the fixed codes; the status
                    // events built by GetJobStatusEvents are not in these lists and keep their
                    // codes.
                    if(this.messageIdToCode.ContainsKey(be.ProprietaryErrorCode))
                    {
                        be.ProprietaryErrorCode = messageIdToCode[be.ProprietaryErrorCode];
                    }
                }
            }

            Logger.LogInfo("PelveVel: Backup Job Count = {0}", retValue);

            // Restores and replications run after the rewrite, and replication failures read their
            // texts from messageCache.
            int retValue2 = FetchRestoreOrRepllicationData(CvRep);
            Logger.LogInfo("PelveVel: Restore/Replication Job Count = {0}", retValue2);

            Logger.LogInfo("Reading backup clients result set...");

            // Clients was filled while the jobs were built, so the plugin receives every client
            // seen in this run and in earlier ones.
            Plugin.GatherClientInfo(CvRep, Clients);

            Logger.LogInfo("Finished reading backup clients result set.");

            return BackupJobs;
        }

        /// <summary>
        /// Builds in-progress jobs from CvRestoreData rows, keeping the first row for each key.
        /// Unlike PopulateBackupJob, durations stay in seconds and the target is the row's plain
        /// targetname.
        /// </summary>
        public List<InProgressBackupJob> CollectInProgressData(CvRepository CvRep)
        {
            List<InProgressBackupJob> inProgressJobs = new List<InProgressBackupJob>();
            HashSet<string> inProgressJobsKeys = new HashSet<string>();

            Logger.LogInfo("-------------------------------------------------------------");
            Logger.LogInfo("Reading InProgress data result set...");
            foreach(CvRestoreData row in CvRep.CvRestoreData)
            {
                PelveVelBackupData backupData = new PelveVelBackupData();
                backupData.Populate(row, this.TimeZone);
                backupData.Dump();

                string jobKey = backupData.key.ToString();
                if (!inProgressJobsKeys.Contains(jobKey))
                {

                    InProgressBackupJob job = new InProgressBackupJob();
                    job.Key = jobKey;

                    Level backupLevel = GetCanonicalLevelName(backupData.levelcode, backupData.levelname);

                    job.LevelCode = backupLevel.LevelCode;
                    job.ProprietaryLevel = backupLevel.LevelName;
                    job.CanonicalLevel = backupLevel.CanonicalName;
                    job.ClientName = (this.Plugin.ClientNameSource == ClientNameSourceSelection.Name) ? backupData.clientname : backupData.clientdisplayname;
                    job.Description = backupData.description;
                    job.TargetName = backupData.targetname;
                    job.StartDateTime = ((Epoch.AddMilliseconds(backupData.startdate)).Ticks - Epoch.Ticks) / 10000;
                    job.ExpirationDate = ((Epoch.AddMilliseconds(backupData.expirationdate)).Ticks - Epoch.Ticks) / 10000;
                    job.QueuedDateTime = ((Epoch.AddMilliseconds(backupData.queueddate)).Ticks - Epoch.Ticks) / 10000;
                    job.BackupDurationSeconds = backupData.jobduration;
                    job.Description = backupData.description.ToString();

                    // Counts and group date are filled for any status other than exactly 'Pending'
                    // (case-sensitive), and the group duration only when it is positive.
                    if (string.Compare(backupData.jobstatus, "Pending") != 0)
                    {
                        job.ByteCount = backupData.bytecount;
                        job.FileCount = backupData.filecount;
                        job.GroupDateTime = ((Epoch.AddMilliseconds(backupData.groupdate)).Ticks - Epoch.Ticks) / 10000;

                        if (backupData.groupduration > 0)
                        {
                            job.GroupDuration = backupData.groupduration;
                        }
                    }
                    // The raw status text is passed through unchanged.
                    job.Status = backupData.jobstatus;
                    job.ProprietaryType = Utility.GetProprietaryType(backupData.ProprietaryType);
                    job.CanonicalType = Utility.GetCanonicalType(job.ProprietaryType);
                    
                    inProgressJobs.Add(job);
                    inProgressJobsKeys.Add(job.Key);
                }
            }
            Logger.LogInfo("Finished reading InProgress data result set.");

            return inProgressJobs;
        }

        /// <summary>
        /// Presents every stored job as an in-progress job. The duration is turned from
        /// milliseconds back to seconds, so 90,000 gives 90, and the status is 'FailedIP' when the
        /// job has errors, otherwise 'SuccessIP'.
        /// </summary>
        public List<InProgressBackupJob> GetInProgressBackupJobs()
        {
            List<InProgressBackupJob> inProgressJobs = new List<InProgressBackupJob>();

            foreach (BackupJob job in BackupJobs.Values)
            {
                InProgressBackupJob progressJob = new InProgressBackupJob();
                
                progressJob.Key = job.Key;
                progressJob.LevelCode = job.LevelCode;
                progressJob.ProprietaryLevel = job.LevelName;
                progressJob.CanonicalLevel = job.CanonicalLevel;
                progressJob.ByteCount = job.ByteCount;
                progressJob.FileCount = job.FileCount;
                progressJob.ClientName = job.ClientName;
                progressJob.Description = job.Description;
                progressJob.StartDateTime = job.StartDate;
                progressJob.BackupDurationSeconds = job.JobDuration / 1000;
                progressJob.QueuedDateTime = job.QueuedDate;
                progressJob.QueuedDurationSeconds = 0;
                progressJob.ExpirationDate = job.ExpirationDate;
                progressJob.Status = job.ErrorCount > 0 ? "FailedIP" : "SuccessIP";
                progressJob.GroupDateTime = job.GroupDate;
                progressJob.GroupDuration = job.GroupDuration;
                progressJob.ProprietaryType = job.ProprietaryType;
                progressJob.CanonicalType = job.CanonicalType;
                
                inProgressJobs.Add(progressJob);
            }
            return inProgressJobs;
        }

        /// <summary>
        /// Each row's error set comes from its failure code and message id, and a row gets error
        /// count 1 only when an error set was found. Rows are appended to serverEvents, so the
        /// returned list also holds the rows from earlier calls.
        /// </summary>
        public List<ServerEvent> CollectServerMessages(CvRepository CvRep)
        {
            Logger.LogInfo("PelveVel: Fetching server messages...\n");

            foreach(CvServerMessage row in CvRep.CvServerMessage)
            {
                PelveVelServerMessage serverMessage = new PelveVelServerMessage();
                serverMessage.Populate(row, this.TimeZone);
                serverMessage.errorset = ExtractErrorSetFromMessage(serverMessage.failurecode, serverMessage.messageid);
                serverMessage.errorcount = serverMessage.errorset.HasValue ? 1 : 0;
                ServerEvent serverEvent = PopulateServerEvent(serverMessage);
                this.serverEvents.Add(serverEvent);
            }
            return serverEvents;
        }

        /// <summary>
        /// Reads plans, media history and backup rows, completes keyless rows, drops duplicate
        /// synthetic-full rows, then adds each remaining row as a job. The count returned is the
        /// number of rows passed to AddBackupJob.
        /// </summary>
        private int FetchBackupData(CvRepository CvRep)
        {
            if (this.CollectPlans())
            {
                PopulatePlans(CvRep);
            }

            int attempts = 0;

            Logger.LogInfo("PelveVelSQL: Reading CvBackupJobMediaInfoHistory result set...");
            // History rows with no library, device or volume name are skipped, and missing names
            // are stored as empty strings; PopulateBackupJob uses this list only when a row lacks
            // any of its own three media lists.
            if (CvRep?.CvBackupJobMediaInfoHistory != null)
            {
                foreach (CvBackupJobMediaInfoHistory row in CvRep.CvBackupJobMediaInfoHistory)
                {
                    if (string.IsNullOrEmpty(row?.LibraryName) && string.IsNullOrEmpty(row?.DeviceName) && string.IsNullOrEmpty(row?.VolumenName))
                    {
                        continue;
                    }

                    pelveVelJobMediaInfoHistories.Add(new PelveVelJobMediaInfoHistory()
                    {
                        JobId = row.JobId,
                        LibrayName = row?.LibraryName ?? string.Empty,
                        PoolName = row?.PoolName ?? string.Empty,
                        DrivePoolName = row?.DrivePoolName ?? string.Empty,
                        DeviceName = row?.DeviceName ?? string.Empty,
                        VolumenName = row?.VolumenName ?? string.Empty
                    });
                }
            }

            Logger.LogInfo($"PelveVelSQL: Finished CvBackupJobMediaInfoHistory result set {pelveVelJobMediaInfoHistories?.Count()}.");

            attempts = 0;
            Logger.LogInfo("-------------------------------------------------------------");

            List<PelveVelBackupData> backupJobs = new List<PelveVelBackupData>();
            
            Logger.LogInfo("Reading backup data result set...");
            
            // All rows are read into memory first, because the steps below need the whole set
            // before any job is built.
            foreach(CvBackupData row in CvRep.CvBackupData)
            {
                PelveVelBackupData backupData = new PelveVelBackupData();
                backupData.Populate(row, this.TimeZone);
                backupData.Dump();
                backupJobs.Add(backupData);
            }

            Logger.LogInfo("Finished reading backup data result set.");

            /*
             * Para los casos cuando es posible tardaron en procesar la orden para guardar el registro
             */
            if (backupJobs.Exists(x => string.IsNullOrEmpty(x.key)))
            {
                foreach (PelveVelBackupData cvbd in backupJobs.FindAll(x => string.IsNullOrEmpty(x.key)))
                {

                    IQueryable<CvOrphanedJobInfo> infoList = CvRep.CvOrphanedJobInfo.Where(jobInfo => jobInfo.JobID == cvbd.jobid);

                    StringBuilder sourceAndMessage = new StringBuilder();
                    foreach (CvOrphanedJobInfo info in infoList)
                    {
                        sourceAndMessage.Append(info.Message);
                    }
                    cvbd.PostProcess(sourceAndMessage.ToString());
                }
            }

            // Cuando en el VMWare/HyperV/HyperX la copia esta en progreso pero el Auxiliary Copy (Dash) es exitoso tenemos que eliminar esa
            // parte del job principal para que no indique que la copia es la exitosa, como solo podemos ver el nombre del job en la parte visual
            RemoveDuplicatedJobsforVMSyntheticFull(backupJobs);

            // AddBackupJob runs in list order, so for a repeated key the first row builds the
            // stored job and later rows only add events or status events to it.
            foreach (PelveVelBackupData backupData in backupJobs)
            {
                AddBackupJob(backupData);
                attempts++;
            }

            return attempts;
        }

        /// <summary>
        /// Finds job ids with exactly two synthetic-full rows, under either spelling of the level
        /// name. Among all rows of such a job, a row that shares its job id and parent id with
        /// exactly one other row and has a file count other than -1 is removed. Rows with a file
        /// count of -1 take the first synthetic-full row's count when that count is not -1.
        /// </summary>
        private void RemoveDuplicatedJobsforVMSyntheticFull(List<PelveVelBackupData> jobList)
        {
            if (jobList == null || jobList?.Count == 0)
            {
                return;
            }

            var duplicatedJobs =
                jobList.Where(x => x.levelname == ProprietaryLevel.SyntheticFull || x.levelname == ProprietaryLevel.SyntheticFullLong)
                .GroupBy(s => s.jobid)
                .Where(x => x.Count() == 2).ToList();

            // Sin el Synthetic Full dentro de los jobs no podremos efectuar la validacion y no tendremos el agrupamiento del Auxiliary Copy (Dash) con el job principal
            if (duplicatedJobs == null || duplicatedJobs?.Count == 0)
            {
                return;
            }

            List<PelveVelBackupData> guessJobDeletedByNoFileCount = new List<PelveVelBackupData>();
            // Trace with rows A (file count 500) and B (file count -1), both synthetic full with
            // parent 9 and A listed first: A is marked and removed, while B takes 500 and remains.
            // Removal waits until all groups are scanned, so the list is not changed while it is
            // being read.
            foreach (var jobDup in duplicatedJobs)
            {
                IEnumerable<PelveVelBackupData> jobsVmLevel = jobList.Where(x => x.jobid == jobDup.Key);

                foreach (PelveVelBackupData job in jobsVmLevel)
                {
                    if (jobList.Count(x => x.jobid == job.jobid && x.ParentJobId == job.ParentJobId) == 2 && job.filecount != -1)
                    {
                        guessJobDeletedByNoFileCount.Add(job);
                    }

                    if (jobDup.First().filecount != -1 && job.filecount == -1)
                    {
                        job.filecount = jobDup.First().filecount;
                    }
                }
            }

            if (guessJobDeletedByNoFileCount != null && guessJobDeletedByNoFileCount.Count() > 0)
            {
                guessJobDeletedByNoFileCount.ForEach(x => jobList.Remove(x));
            }
        }

        /// <summary>
        /// Every CvRestoreData row is counted, including those that AddRestoreOrReplicationJob
        /// skips for a null status.
        /// </summary>
        private int FetchRestoreOrRepllicationData(CvRepository CvRep)
        {
            int attempts = 0;

            Logger.LogInfo("-------------------------------------------------------------");
            Logger.LogInfo("Reading restore or replication data result set...");

            foreach(CvRestoreData row in CvRep.CvRestoreData)
            {
                PelveVelBackupData backupData = new PelveVelBackupData();
                backupData.Populate(row, this.TimeZone);
                backupData.Dump();
                AddRestoreOrReplicationJob(backupData);
                attempts++;
            }
            
            Logger.LogInfo("Finished reading restore or replication data result set.");

            return attempts;
        }

        /// <summary>
        /// Checks in order: code 1375731870 gives no error set, a code in
        /// PelveVelConstants.errorMappings gives its mapped value, and otherwise any failure code
        /// other than empty or '0' gives the software-error set. Trace: ('0', '999') with 999
        /// unmapped gives null, while ('5', '999') gives the software error.
        /// </summary>
        private static long? ExtractErrorSetFromMessage(string failureCode, string proprietaryErrorCode)
        {
            if (proprietaryErrorCode == "1375731870") // ignored ... indexing
            {
                return null;
            }
            else if(PelveVelConstants.errorMappings.ContainsKey(proprietaryErrorCode))
            {
                return PelveVelConstants.errorMappings[proprietaryErrorCode].GetHashCode();
            }
            else if (failureCode != "0" && !string.IsNullOrEmpty(failureCode))
            {
                return (ErrorSet.BACKUP_SOFTWARE_ERROR).GetHashCode();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// This returns true when the message names a VM that does not appear in the job key, so
        /// the event is left off this job. Keys that contain "_P_" never skip. A VM marker without
        /// a following "]" does not skip.
        /// </summary>
        private static bool IsDifferentVMandContinue(string key, string messageText, string matchVM)
        {
            // mejorar el manejo del job error con agentes para que se asocien solo a los eventos sin el VM en el job, solo cuando son backups, no aux copies
            if(key.Contains("_P_"))
            {
                // Keys containing '_P_' never cause an event to be withheld.
                return false;
            }

            // Trace: key '1234_vm01' and text '... VM [vm02] ...' extract 'vm02', which is absent
            // from the key, so the result is true; with 'VM [vm01]' it is false. The search is
            // case-sensitive, and an empty name from 'VM []' is found in any key, giving false.
            int clientIndex = messageText.IndexOf(matchVM);
            if (clientIndex >= 0)
            {
                int count = messageText.IndexOf("]", clientIndex);
                if (count < 0)
                {
                    return false;
                }
                string vmname = messageText.Substring(clientIndex + matchVM.Length, (count - clientIndex - matchVM.Length));

                if (key.IndexOf(vmname) < 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Sets an event's error fields from its code and text, and tells the caller whether to
        /// withhold it: true means the event stays out of jobEvents. The suffixes '_1' to '_5'
        /// split code 1207959658 by message text, so each variant maps to its own id later.
        /// </summary>
        private static bool UpdateErrorSetFromMessage(string key, string messageText, string failurecode, ref BackupEvent backupEvent, IDictionary<string, JobErrorContainer> jobErrorMap)
        {
            if (backupEvent.ProprietaryErrorCode == "1207959658") // Snap Prepare
            {
                // This variant reaches the final return false, so it is always kept, while the
                // other variants of this code return the VM check below.
                if (messageText.StartsWith("There are no virtual machines in the subclient content."))
                {
                    backupEvent.ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR.GetHashCode();
                    backupEvent.ErrorCount = 1;
                    backupEvent.ProprietaryErrorCode += "_1";
                }
                else
                {
                    if (messageText.IndexOf("skipped on ignored") >= 0)
                    {
                        // Ignore this events
                        backupEvent.ErrorSet = null;
                        backupEvent.ErrorCount = 0;
                        backupEvent.ProprietaryErrorCode += "_2";
                    }
                    else if (messageText.IndexOf("File system cluster size is not supported for") >= 0)
                    {
                        backupEvent.ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR.GetHashCode();
                        backupEvent.ErrorCount = 1;
                        backupEvent.ProprietaryErrorCode += "_3";
                    }
                    else if (messageText.IndexOf("failed on volume") >= 0)
                    {
                        // Only the code is suffixed; the event's error fields keep their current
                        // values.
                        backupEvent.ProprietaryErrorCode += "_4";
                    }
                    else if (messageText.IndexOf("File system metadata collection is not supported for") >= 0)
                    {
                        backupEvent.ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR.GetHashCode();
                        backupEvent.ErrorCount = 1;
                        backupEvent.ProprietaryErrorCode += "_5";
                    }
                    else
                    {
                        backupEvent.ErrorSet = ExtractErrorSetFromMessage(failurecode, backupEvent.ProprietaryErrorCode);
                        backupEvent.ErrorCount = (backupEvent.ErrorSet == null ? 0 : 1);
                    }
                    // For these variants the event is withheld when it names a VM after 'VM ['
                    // that is missing from the job key.
                    return IsDifferentVMandContinue(key, messageText, "VM [");
                }
            }
            else if (backupEvent.ProprietaryErrorCode == "1526727105" && messageText.StartsWith(ErrorOpeningDiskForVM)) // Snap Process
            {
                // Tenemos que leer cada mensaje que tenemos y asociar el mensaje al Cliente, el mensaje con el nombre del VM no esta completo
                // cuando aparece el mensaje de cliente desconocido tenemos que repetir este mensaje de salida como un error que podamos incluir a la lista
                if (!jobErrorMap.ContainsKey(key))
                {
                    // The event is queued for this job id and, because the method then returns
                    // false, it also stays in the job's own event list.
                    jobErrorMap.Add(key, new JobErrorContainer());
                }

                backupEvent.ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR.GetHashCode();
                backupEvent.ErrorCount = 1;

                // Vamos a no eliminar aun este elemento del job, primero tenemos que buscar por clientes con error
                jobErrorMap[key].EventList.Add(backupEvent);
            }
            else
            {
                // These two codes are withheld, with no error set assigned, when the message names
                // a virtual machine absent from the key; otherwise they fall through to the
                // general mapping.
                if (backupEvent.ProprietaryErrorCode == "1526726711" || backupEvent.ProprietaryErrorCode == "1526726918") // VM_BackupTask_0003, VM_BackupTask_0020
                {
                    // The message of this event could have any VM inside of a container, so if the job has paths with machine it is possible to have different events without the machine that was overrided
                    if (IsDifferentVMandContinue(key, messageText, "virtual machine ["))
                    {
                        return true;
                    }
                }

                // General case: the error set comes from the failure code and the event code, and
                // the count is 1 exactly when a set was found.
                backupEvent.ErrorSet = ExtractErrorSetFromMessage(failurecode, backupEvent.ProprietaryErrorCode);
                backupEvent.ErrorCount = (backupEvent.ErrorSet == null ? 0 : 1);
            }

            return false;
        }

        /// <summary>
        /// Tags come only from newer versions. Rows without a tag key or client name are skipped,
        /// and the result keeps only tags whose client appears in Clients.
        /// </summary>
        public List<ClientTag> CollectClientTags(CvRepository CvRep)
        {
            Dictionary<string, ClientTag> returnList = new Dictionary<string, ClientTag>();

            Logger.LogInfo("PelveVel: Fetching client tags...\n");
            
            if (isOlderPelvevelVersion == false && CvRep?.CvClientTags != null)
            {
                foreach (CvClientTags row in CvRep.CvClientTags)
                {
                    if (row?.TagKey == null || string.IsNullOrEmpty(row?.ClientName))
                    {
                        continue;
                    }

                    string tagkey = row.TagKey;
                    string clientName = row.ClientName.ToLower();
                    string slotKey = string.Format(dictionaryTagKey, clientName, tagkey);
                    // Repeated "Pelvevel_Group" tags for one client get numbered keys. Other
                    // repeated tags keep their first value. Client names are lower-cased, and the
                    // client-list match below ignores case.
                    if (returnList.ContainsKey(slotKey) && tagkey == "Pelvevel_Group")
                    {
                        // Trace for a client with three 'Pelvevel_Group' rows: the first is stored
                        // as is, the second finds one existing group tag and becomes
                        // 'Pelvevel_Group2', and the third finds two and becomes
                        // 'Pelvevel_Group3'.
                        int newKey = returnList.Values.ToList().Where(x => x.ClientName == clientName && x.TagKey.StartsWith("Pelvevel_Group")).ToList().Count + 1;
                        tagkey = row.TagKey + newKey.ToString();
                        slotKey = string.Format(dictionaryTagKey, clientName, tagkey);
                    }

                    if (!returnList.ContainsKey(slotKey))
                    {
                        ClientTag newClientTag = new ClientTag
                        {
                            ClientName = clientName,
                            TagKey = tagkey,
                            TagValue = row.TagValue ?? string.Empty,
                            ResourceType = (int)this.resourceOrigin
                        };
                        returnList.Add(slotKey, newClientTag);
                    }
                }
                // Clients is filled only by PopulateBackupJob, so when this runs before
                // CollectBackupData the filter keeps no tags.
                List<string> clientlist = Clients.Values.Select(cl => cl.ClientName).ToList();

                return returnList.Values.Where(x => x.ClientName.Any(c => clientlist.Contains(x.ClientName, StringComparer.OrdinalIgnoreCase))).ToList();
            }
            else
            {
                return new List<ClientTag>();
            }
        }
        #endregion Methods

        /// <summary>
        /// Fixed canonical level names. Code elsewhere compares against the same literals, such as
        /// 'Unknown' in AddBackupJob, so these texts must stay in step with those comparisons.
        /// </summary>
        public static class CanonicalLevels
        {
            public static string Full()
            {
                return "Full";
            }

            public static string Incremental()
            {
                return "Incremental";
            }

            public static string Differential()
            {
                return "Differential";
            }

            public static string Restore()
            {
                return "Restore";
            }

            public static string SyntheticFull()
            {
                return "Synthetic Full";
            }

            public static string ReplicationWrite()
            {
                return "Replication Write";
            }

            public static string TransactionLog()
            {
                return "Transaction Log";
            }

            public static string Maintenance()
            {
                return "Maintenance";
            }

            public static string Unknown()
            {
                return "Unknown";
            }
        }

        /// <summary>
        /// The two spellings of the synthetic-full level name that
        /// RemoveDuplicatedJobsforVMSyntheticFull treats as one level.
        /// </summary>
        public static class ProprietaryLevel
        {
            public static string SyntheticFull = "SyntheticFull";
            public static string SyntheticFullLong = "Synthetic Full";
        }
    }
}
