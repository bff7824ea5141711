/*
 * Turns a completed job record, its event log entries and its policy XML into report data.
 * AddJobMessages walks the event logs and then the job status, and appends timed messages to a
 * BackupJob through EventMessageHelper, which gives each one a message code and an error set.
 * CollectPolicyInfo parses the policy XML, strips namespaces from each schedule element before
 * deserializing it, and picks a schedule with FindClosestSchedule. When no single schedule fits,
 * FindClosestSchedule builds a description from event log phrases and GetJobDescription. The other
 * helpers pull the VM name, volume letters and compressed or deduplicated sizes out of the same
 * job and log data.
 */
using RenveVel.Dto;
using Selrifen.ManagedAPI;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace RenveVel.Common
{
    public static class BackupJobServiceHelper
    {
        /// <summary>
        /// Returns the first of the four name fields, in the order listed, that is not null, empty
        /// or whitespace. If all four are blank, the result is null.
        /// </summary>
        public static string GetVMName(CompletedJob job)
        {
            return new[] {
                job.HypervVmName,
                job.HyperVisorName,
                job.VCenterName,
                job.ConversionProxyName
            }
            .FirstOrDefault(value => !string.IsNullOrWhiteSpace(value));
        }

        /// <summary>
        /// Appends messages to backupJob in a fixed order: one start message, then one or two per
        /// event log entry, then one for the job status, then one finish message. eventLogs must be
        /// non-null because it is enumerated directly. Each message is stamped with the converted
        /// UTC time of the job or of the log entry.
        /// </summary>
        public static void AddJobMessages(BackupJob backupJob, CompletedJob job, List<JobEventLog> eventLogs)
        {
            // Job started event
            EventMessageHelper.AddMessage(backupJob, $"{job.GetJobTypeName()} - {job.GetJobMethodName()} - Started at {job.JobUTCStartTime} ", SelrifenUtils.ToSelrifenDate(job.JobUTCStartTime));

            // Track if there are error events
            var hasErrorLogs = false;

            // Add job event messages to the event messages
            foreach (var eventLog in eventLogs)
            {
                // Severity codes 2, 4 and 6 become an error message followed by a documentation
                // pointer. Any other severity is added as a plain message carrying the original
                // text.
                switch (eventLog.Severity)
                {
                    case 2: // SeverityMajor
                    case 4: // SeveritySerious
                    case 6: // SeverityCritical
                        hasErrorLogs = true;
                        // The message id is passed on so that a text matching no known phrase gets
                        // the code UDP_<id>, e.g. id 20100 gives UDP_20100. The error set comes
                        // from matching known phrases in the text and defaults to
                        // BACKUP_GROUP_ERROR.
                        EventMessageHelper.AddErrorMessage(backupJob, $"{eventLog.GetSeverityName()}: " + $"{eventLog.MessageText}", SelrifenUtils.ToSelrifenDate(eventLog.LogUtcTime), EventMessageHelper.GetErrorSetForPhrase(eventLog.MessageText), eventLog.MessageId);
                        var actionableMessage = string.Empty;
                        // Ids inside the configured specific ranges get a page for that exact id.
                        // All other ids get the general error-guide page.
                        if (IsErrorMessageSpecific(eventLog.MessageId))
                        {
                            actionableMessage = $"Please find more information about the error code '{eventLog.MessageId}' at the following link: " + $"https://documentation.pellara.com/Pellara-UDP/Available/ErrorGuide/ENU/HTML/EMG/default.htm#Error_Message_{eventLog.MessageId}.htm";
                        }
                        else
                        {
                            actionableMessage = $"We couldn't find documentation for the error code '{eventLog.MessageId}'. Usually, in such cases, the error is treated as a 'Common Error or Warning Message.' Please visit the documentation link below for more information: " + "https://documentation.pellara.com/Pellara-UDP/Available/ErrorGuide/ENU/HTML/EMG/default.htm#EMG/udp_intro_EM.htm";
                        }
                        // Add actionable message
                        EventMessageHelper.AddMessage(backupJob, actionableMessage, SelrifenUtils.ToSelrifenDate(eventLog.LogUtcTime));
                        break;

                    default:
                        EventMessageHelper.AddMessage(backupJob, eventLog.MessageText, SelrifenUtils.ToSelrifenDate(eventLog.LogUtcTime));
                        break;
                }
            }

            // The status text is appended to every status message, so the phrase matching in
            // EventMessageHelper sees wording such as 'completed successfully' at the start.
            var jobStatusMsg = " with Status " + job.GetJobStatusName();
            var jobEndTime = SelrifenUtils.ToSelrifenDate(job.JobUTCEndTime);
            switch (job.JobStatus)
            {
                case 1: // Success
                    // getMsgCode is true here, so 'completed successfully' matches a known phrase
                    // (case is ignored) and the event gets code BOC_UDP0002 instead of the
                    // default.
                    EventMessageHelper.AddMessage(backupJob, $"The requested operation completed successfully{jobStatusMsg}", jobEndTime, true);
                    break;
                case 4: // Partial
                    EventMessageHelper.AddErrorMessage(backupJob, $"The requested operation completed partially{jobStatusMsg}", jobEndTime, ErrorSet.BACKUP_SOFTWARE_ERROR);
                    break;
                case 0: // Active
                case 5: // Cancelled
                case 6: // InDoubt
                    // No known phrase contains 'is still'. With no message id and a set other than
                    // BACKUP_NOT_AN_ERROR, this event gets the generic code BOC_UDP0001.
                    EventMessageHelper.AddErrorMessage(backupJob, $"The requested operation is still{jobStatusMsg}", jobEndTime, ErrorSet.BACKUP_SOFTWARE_ERROR);
                    break;
                case 3: // Failed
                case 7: // CrashConsistentSuccess
                case 9: // FailedToCancel
                case 10: // MissedRun
                case 12: // Paused
                    // 'has failed' matches the known failure phrase, which gives code BOC_UDP0004.
                    EventMessageHelper.AddErrorMessage(backupJob, $"The requested operation has failed{jobStatusMsg}", jobEndTime, ErrorSet.BACKUP_SOFTWARE_ERROR);
                    break;
                case 2: // Cancel
                case 11: // Cancelling
                case 10000: // been throttled
                    // 'was aborted' matches the known abort phrase, which gives code BOC_UDP0005
                    // together with the aborted error set.
                    EventMessageHelper.AddErrorMessage(backupJob, $"The requested operation was aborted{jobStatusMsg}", jobEndTime, ErrorSet.BACKUP_ABORTED_ERROR);
                    break;
                case 8: // CrashConsistentBackupFailed
                default:
                    // Status 8 and any status not listed above land here. 'finished' matches no
                    // known phrase, so the code falls to BOC_UDP0001.
                    EventMessageHelper.AddErrorMessage(backupJob, $"The requested operation finished{jobStatusMsg}", jobEndTime, ErrorSet.BACKUP_GROUP_ERROR);
                    break;
            }

            // Job end event
            if (hasErrorLogs)
            {
                // Recorded as an error event with BACKUP_NOT_AN_ERROR, so its error count is 1.
                // Unless the text matches a known phrase, its code falls through to BOC_UDP0000.
                EventMessageHelper.AddErrorMessage(backupJob, $"{job.GetJobTypeName()}: Finished with errors at {job.JobUTCEndTime}", jobEndTime, ErrorSet.BACKUP_NOT_AN_ERROR);
            }
            else
            {
                EventMessageHelper.AddMessage(backupJob, $"{job.GetJobTypeName()}: Finished at {job.JobUTCEndTime}", jobEndTime);
            }
        }

        /// <summary>
        /// Each range is a two-element array of inclusive bounds, and equal bounds mean a single
        /// id. For example, with the range {100, 200}, 150 returns true, while 201 returns false
        /// unless another range covers it.
        /// </summary>
        public static bool IsErrorMessageSpecific(int number)
        {
            foreach (int[] range in Constants.SpecificErrorMessageRanges)
            {
                if (range[0] == range[1])
                {
                    if (number == range[0])
                        return true;
                }
                else
                {
                    if (number >= range[0] && number <= range[1])
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Keys are looked up without regard to case, so a unit captured in any case (e.g. 'kb')
        /// still resolves. TB needs a long literal because 1024^4 overflows int, while GB's 1024^3
        /// still fits.
        /// </summary>
        static readonly Dictionary<string, long> UnitMultiplier = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase)
        {
            { "B", 1 },
            { "Bytes", 1 },
            { "KB", 1024 },
            { "MB", 1024 * 1024 },
            { "GB", 1024 * 1024 * 1024 },
            { "TB", 1024L * 1024 * 1024 * 1024 }
        };

        /// <summary>
        /// Group 1 captures the reduced size and group 2 its unit. The size must contain a decimal
        /// point, so a line ending in '5 GB' does not match.
        /// </summary>
        static readonly Regex CompressionRegex = new Regex(
            @"Compression further reduced the size by \d+\.\d+% to (\d+\.\d+) (B|Bytes|KB|MB|GB|TB)",
            RegexOptions.IgnoreCase);

        static readonly Regex DeduplicationRegex = new Regex(
            @"Deduplication reduced the size by \d+\.\d+% to (\d+\.\d+) (B|Bytes|KB|MB|GB|TB)",
            RegexOptions.IgnoreCase);

        /// <summary>
        /// Scans every log entry, and when several entries match, the last match wins for each
        /// value. A value stays null when no entry matches it. eventLogs must be non-null, but null
        /// entries and null texts are skipped.
        /// </summary>
        public static (long? compressionBytes, long? deduplicationBytes) GetCompressionAndDeduplicationBytes(List<JobEventLog> eventLogs)
        {
            long? compression = null;
            long? deduplication = null;

            foreach (var log in eventLogs)
            {
                if (log?.MessageText == null)
                    continue;

                var compressionMatch = CompressionRegex.Match(log.MessageText);
                if (compressionMatch.Success)
                    compression = ConvertToBytes(compressionMatch.Groups[1].Value, compressionMatch.Groups[2].Value);

                var deduplicationMatch = DeduplicationRegex.Match(log.MessageText);
                if (deduplicationMatch.Success)
                    deduplication = ConvertToBytes(deduplicationMatch.Groups[1].Value, deduplicationMatch.Groups[2].Value);
            }

            return (compression, deduplication);
        }

        /// <summary>
        /// Case-insensitive substring test. Returns false for a null list or an empty search text
        /// rather than treating the empty text as matching everything.
        /// </summary>
        public static bool EventLogContainsText(List<JobEventLog> eventLogs, string searchText)
        {
            if (eventLogs == null || string.IsNullOrEmpty(searchText))
                return false;

            foreach (var log in eventLogs)
            {
                if (log?.MessageText != null && log.MessageText.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns an empty string when there are no logs or no matches.
        /// </summary>
        public static string GetVolumesFromEventLogs(List<JobEventLog> eventLogs)
        {
            var volumes = new HashSet<string>();
            if (eventLogs == null)
                return string.Empty;

            // The letter right after the phrase and a single whitespace is captured, so 'Including
            // volume c:' yields 'C:'.
            var patterns = new[]
            {
                new Regex(@"(?:Including volume|Will perform File Archive for Volume|for Volume)\s([A-Z]):", RegexOptions.IgnoreCase),
            };

            foreach (var log in eventLogs)
            {
                if (log?.MessageText == null)
                    continue;

                foreach (var pattern in patterns)
                {
                    var matches = pattern.Matches(log.MessageText);
                    foreach (Match match in matches)
                    {
                        if (match.Success)
                        {
                            // Upper-casing before adding to the set makes 'c:' and 'C:' count
                            // once. The joined order follows the set's enumeration order.
                            volumes.Add(match.Groups[1].Value.ToUpper() + ":");
                        }
                    }
                }
            }

            return string.Join(", ", volumes);
        }


        /// <summary>
        /// Holds the values CollectPolicyInfo reads from the policy XML. String fields stay null
        /// when the XML is empty, and only the extension list starts non-null.
        /// </summary>
        public class PolicyExtractionResult
        {
            public string ScheduleName { get; set; }
            public string PolicyName { get; internal set; }
            public string TargetName { get; set; }
            public string ProprietaryType { get; set; }
            public string HostName { get; internal set; }
            public long? ExpirationDate { get; set; }
            public List<BackupJobExtension> BackupExtensions { get; set; } = new();
        }

        /// <summary>
        /// Converts a captured number and unit to bytes, truncating any fraction. Returns 0 when
        /// the number does not parse under the invariant culture. The unit must be a dictionary
        /// key, which the two regexes ensure.
        /// </summary>
        private static long ConvertToBytes(string value, string unit)
        {
            if (double.TryParse(value,
                System.Globalization.NumberStyles.Float,
                System.Globalization.CultureInfo.InvariantCulture,
                out double numericValue))
            {
                return (long)(numericValue * UnitMultiplier[unit.ToUpper()]);
            }
            return 0;
        }

        /// <summary>
        /// An empty list gives an 'Unknown' entry, and a single schedule is returned without
        /// checks. Otherwise schedules are filtered by replication flag and backup type, and
        /// exactly one survivor is returned. Zero or several survivors produce a new entry whose
        /// description is built from the event logs and GetJobDescription.
        /// </summary>
        public static ScheduleEntry FindClosestSchedule(List<ScheduleEntry> schedules, CompletedJob job, List<JobEventLog> eventLogs)
        {
            if (schedules.Count == 0) return new ScheduleEntry { Description = "Unknown" };
            if (schedules.Count == 1) return schedules.First();

            var jobMethod = job.GetJobMethod();
            var jobType = job.GetJobType();

            bool isJobReplication = job.JobType == 24 || job.JobType == 22;

            var candidates = new List<ScheduleEntry>();

            // Match schedules by job method and schedule type
            foreach (var schedule in schedules)
            {
                bool isScheduleReplication = schedule.IsReplication;

                // Only match replication schedules to replication jobs
                if (!isJobReplication && isScheduleReplication)
                {
                    continue;
                }

                if (isJobReplication && isScheduleReplication)
                {
                    candidates.Add(schedule); // replication jobs only matched with replication schedule entries
                    continue;
                }

                if (!isJobReplication && !isScheduleReplication)
                {
                    // A non-replication schedule is kept only when its backup type agrees with the
                    // job method, e.g. an Incremental schedule for an incremental job.
                    if (schedule.BackupType == ScheduleExtractor.BackupType.Full && jobMethod == Constants.JobMethod.FullBackupJob) candidates.Add(schedule);
                    else if (schedule.BackupType == ScheduleExtractor.BackupType.Incremental && jobMethod == Constants.JobMethod.IncrementalBackupJob) candidates.Add(schedule);
                    else if (schedule.BackupType == ScheduleExtractor.BackupType.Verify && jobMethod == Constants.JobMethod.VerifyBackupJob) candidates.Add(schedule);
                    else if (schedule.BackupType == ScheduleExtractor.BackupType.Unknown && jobMethod == Constants.JobMethod.Unknown) candidates.Add(schedule);
                }

            }

            // Example: an incremental job checked against one Full and one Incremental schedule
            // leaves a single candidate, which is returned here. Two Incremental schedules would
            // instead fall through to the generated description.
            if (candidates.Count == 1)
            {
                return candidates.First();
            }

            // Match schedule type in event logs
            string title = string.Empty;
            // Phrases are tested in this order, so logs that mention both daily and weekly backup
            // give 'Daily'.
            if (EventLogContainsText(eventLogs, "daily backup")) title = "Daily";
            else if (EventLogContainsText(eventLogs, "weekly backup")) title = "Weekly";
            else if (EventLogContainsText(eventLogs, "monthly backup")) title = "Monthly";
            else if (EventLogContainsText(eventLogs, "annual backup") || EventLogContainsText(eventLogs, "yearly backup")) title = "Annual";

            // E.g. a daily incremental backup job gives 'Daily Incremental Backup Job'. With no
            // phrase found, the result is just 'Incremental Backup Job'.
            var generatedDescription = (title == string.Empty ? string.Empty : title + " ") + GetJobDescription(job);


            return new ScheduleEntry { Description = generatedDescription };
        }

        /// <summary>
        /// Replication types take precedence over the method, and the copy, file-copy and verify
        /// methods have their own wording. Every other case joins the method text and the type
        /// text, e.g. a full restore gives 'Full Restore Job'.
        /// </summary>
        public static string GetJobDescription(CompletedJob job)
        {
            string methodText = GetJobMethodText(job);
            string typeText = GetJobTypeText(job);

            var jobType = job.GetJobType();
            var jobMethod = job.GetJobMethod();
            if (jobType == Constants.JobType.InboundReplicationJob)
            {
                return $"{methodText} Replication (In)";
            }
            else if (jobType == Constants.JobType.OutboundReplicationJob)
            {
                return $"{methodText} Replication (Out)";
            }
            else if (jobMethod == Constants.JobMethod.CopyRecoveryPointBackupJob)
            {
                if (jobType == Constants.JobType.CopyRecoveryPointJob)
                {
                    return $"Copy Recovery Point Job";
                }
                return $"Copy {typeText}";
            }
            else if (jobMethod == Constants.JobMethod.FileCopyBackupJob)
            {
                if (jobType == Constants.JobType.FileCopyBackupJob)
                {
                    return $"File Copy Backup Job";
                }
                return $"File Copy {typeText}";
            }
            else if (jobMethod == Constants.JobMethod.VerifyBackupJob)
            {
                if (jobType == Constants.JobType.BackupJob)
                {
                    return $"Verify Backup Job";
                }
                if (jobType == Constants.JobType.BareMetalRecoveryJob)
                {
                    return $"Verify Bare Metal Recovery";
                }

                return $"Verify {typeText}";
            }

            return $"{methodText} {typeText}";
        }

        private static string GetJobMethodText(CompletedJob job)
        {
            // Any method without an entry, including a null method, maps to 'Unknown'.
            string GetJobMethodText(Constants.JobMethod? method)
            {
                return method switch
                {
                    Constants.JobMethod.FullBackupJob => "Full",
                    Constants.JobMethod.IncrementalBackupJob => "Incremental",
                    Constants.JobMethod.VerifyBackupJob => "Verify",
                    Constants.JobMethod.FileCopyBackupJob => "File Copy",
                    Constants.JobMethod.CopyRecoveryPointBackupJob => "Copy Recovery Point",

                    _ => "Unknown"
                };
            }
            return GetJobMethodText(job.GetJobMethod());
        }

        private static string GetJobTypeText(CompletedJob job)
        {
            // Types without a fixed text fall back to the job's own type name.
            string GetJobTypeText(Constants.JobType? type)
            {
                return type switch
                {
                    Constants.JobType.BackupJob => "Backup Job",
                    Constants.JobType.RestoreJob => "Restore Job",
                    Constants.JobType.CopyRecoveryPointJob => "Recovery Point Job",
                    Constants.JobType.BareMetalRecoveryJob => "Bare Metal Recovery Job",
                    Constants.JobType.FileCopyBackupJob => "File Copy Backup Job",
                    Constants.JobType.VirtualConversionJobForVirtualStandby => "Virtual Standby Job",
                    _ => job.GetJobTypeName()
                };
            }
            return GetJobTypeText(job.GetJobType());
        }

        /// <summary>
        /// Returns a result with only the extension list filled when PolicyXML is null or empty,
        /// while XDocument.Parse throws on malformed XML. All element lookups compare local names,
        /// so namespace prefixes in the policy do not affect matching.
        /// </summary>
        public static PolicyExtractionResult CollectPolicyInfo(CompletedJob job, List<JobEventLog> eventLogs)
        {
            var result = new PolicyExtractionResult();

            if (string.IsNullOrEmpty(job.PolicyXML))
                return result; // XML is null or empty, return default result

            var doc = XDocument.Parse(job.PolicyXML);

            // Try to find "backupConfiguration" first; if not found, fallback to "vSphereBackupConfiguration"
            var backupConfig = GetElements(doc.Root, "backupConfiguration").FirstOrDefault()
                               ?? GetElements(doc.Root, "vSphereBackupConfiguration").FirstOrDefault();

            // Takes the first 'name' element at any depth of the document.
            result.PolicyName = GetElements(doc.Root, "name").FirstOrDefault()?.Value ?? "Unknown";

            var schedules = new List<ScheduleEntry>();

            // Extract Backup Schedules
            var advanceSchedules = backupConfig?.Descendants().Where(e => e.Name.LocalName == "advanceSchedule").ToList()
                                   ?? new List<XElement>();
            foreach (var advanceSchedule in advanceSchedules)
            {
                var advanceScheduleInstance = DeserializeAdvanceSchedule(advanceSchedule);
                schedules.AddRange(ScheduleExtractor.ExtractSchedules(advanceScheduleInstance));
            }

            // Extract Replication Schedules
            var replicationAdvanceSchedules = doc.Descendants().Where(e => e.Name.LocalName == "rpsPolices")
                                              .Descendants().Where(e => e.Name.LocalName == "replicationAdvanceSchedule")
                                              .ToList();
            foreach (var replicationSchedule in replicationAdvanceSchedules)
            {
                var replicationScheduleInstance = DeserializeReplicationAdvanceSchedule(replicationSchedule);
                schedules.AddRange(ScheduleExtractor.ExtractSchedules(replicationScheduleInstance));
            }

            // Find closest schedule
            var closestSchedule = FindClosestSchedule(schedules, job, eventLogs);
            result.ScheduleName = closestSchedule?.Description ?? "Unknown";

            // Extract Volumes to Backup
            var volumes = GetElements(backupConfig, "backupVolumes")
                .Descendants()
                .Where(e => e.Name.LocalName == "volumes")
                .Select(e => e.Value);
            // When the policy lists no volumes, or there is no backup configuration at all, the
            // volume letters found in the event logs are used instead.
            var volumesText = string.Join(", ", volumes);
            if (string.IsNullOrWhiteSpace(volumesText))
            {
                volumesText = GetVolumesFromEventLogs(eventLogs) ?? "Unknown";
            }
            result.TargetName = volumesText;

            // Proprietary Repository Type
            result.ProprietaryType = backupConfig?.Descendants()
                                     .Where(e => e.Name.LocalName == "d2dOrRPSDestType")
                                     .Select(e => e.Value == "true" ? "Local disk or shared folder" : "Pellara UDP Recovery Point Server")
                                     .FirstOrDefault() ?? "Unknown";

            // Try parsing the value
            if (int.TryParse(GetElementValue(doc, "unifiedPolicy", "backupConfiguration", "retentionCount"), out int retentionDays))
            {
                // retentionCount is added to the job start as days. ExpirationDate stays unset
                // when that element is missing or is not an integer.
                result.ExpirationDate = SelrifenUtils.ToSelrifenDate(job.JobUTCStartTime.AddDays(retentionDays));
            }

            // Extract Encryption
            var encryptionText = doc.Descendants().FirstOrDefault(e => e.Name.LocalName == "enableEncryption")?.Value == "true" ? "Yes" : "No";

            // Extract Compression
            var compressionText = doc.Descendants().FirstOrDefault(e => e.Name.LocalName == "enableCompression")?.Value == "true" ? "Yes" : "No";

            // Only the encryption flag is recorded as an extension column.
            result.BackupExtensions.Add(new BackupJobExtension { ColumnName = "Encrypted", ColumnValue = encryptionText });

            // Extract Hostname
            var hostNameText = doc.Descendants()
                            .Where(e => e.Name.LocalName == "rhostname")
                            .Select(e => e.Value)
                            .FirstOrDefault() ?? "Unknown";

            result.HostName = hostNameText;

            return result;
        }

        /// <summary>
        /// Returns null when no element matches the path.
        /// </summary>
        static string GetElementValue(XDocument doc, string rootElement, string parentElement, string targetElement)
        {
            return GetElement(doc, rootElement, parentElement, targetElement)?.Value;
        }

        /// <summary>
        /// Finds the first target element under a parent element under a root element. Each level
        /// is matched by local name at any depth, so other elements may sit in between.
        /// </summary>
        static XElement GetElement(XDocument doc, string rootElement, string parentElement, string targetElement)
        {
            return doc.Descendants()
                .Where(e => e.Name.LocalName == rootElement)
                .Descendants()
                .Where(e => e.Name.LocalName == parentElement)
                .Descendants()
                .FirstOrDefault(e => e.Name.LocalName == targetElement);
        }

        /// <summary>
        /// Returns an empty sequence for a null element, so callers can keep chaining even when the
        /// backup configuration is absent. Matches come from descendants only, never from the
        /// starting element itself.
        /// </summary>
        static IEnumerable<XElement> GetElements(XElement element, params string[] elementHierarchy)
        {
            if (element == null || elementHierarchy == null || elementHierarchy.Length == 0)
                return Enumerable.Empty<XElement>();

            IEnumerable<XElement> result = element.Descendants().Where(e => e.Name.LocalName == elementHierarchy[0]);
            for (int i = 1; i < elementHierarchy.Length; i++)
            {
                result = result.Descendants().Where(e => e.Name.LocalName == elementHierarchy[i]);
            }

            return result;
        }

        public static AdvanceSchedule DeserializeAdvanceSchedule(XElement element)
        {
            return DeserializeWithoutNamespaces<AdvanceSchedule>(element);
        }

        public static ReplicationAdvanceSchedule DeserializeReplicationAdvanceSchedule(XElement element)
        {
            // The replication root name is passed because the serializer only accepts XML whose
            // root element name matches its configured root.
            return DeserializeWithoutNamespaces<ReplicationAdvanceSchedule>(element, root: "replicationAdvanceSchedule");
        }

        // One serializer per type and root name, reused across calls.
        private static readonly ConcurrentDictionary<(Type, string), System.Xml.Serialization.XmlSerializer> SerializerCache = new();

        /// <summary>
        /// Namespaces are stripped first so that the element matches a serializer whose root has an
        /// empty namespace. The root name must equal the element's local name, otherwise
        /// Deserialize throws.
        /// </summary>
        public static T DeserializeWithoutNamespaces<T>(XElement element, string root = "advanceSchedule")
        {
            // Remove namespaces from the element
            string xmlContent = RemoveAllNamespaces(element).ToString();

            // Create XmlSerializer without namespaces
            var serializer = SerializerCache.GetOrAdd((typeof(T), root), key => new System.Xml.Serialization.XmlSerializer(key.Item1,
                new System.Xml.Serialization.XmlRootAttribute(key.Item2) { Namespace = "" }));

            // DTDs are prohibited, and whitespace and processing instructions are skipped, so the
            // serializer reads only element content.
            var xmlReaderSettings = new System.Xml.XmlReaderSettings
            {
                DtdProcessing = System.Xml.DtdProcessing.Prohibit,
                IgnoreWhitespace = true,
                IgnoreProcessingInstructions = true
            };

            // Parse and deserialize the modified XML
            using (var stringReader = new System.IO.StringReader(xmlContent))
            using (var xmlReader = System.Xml.XmlReader.Create(stringReader, xmlReaderSettings))
            {
                return (T)serializer.Deserialize(xmlReader);
            }
        }

        /// <summary>
        /// Recursive function to remove all namespaces (including prefixes and default namespaces)
        /// </summary>
        static XElement RemoveAllNamespaces(XElement xmlDocument)
        {
            // Leaf elements keep their text and attributes under the bare local name.
            if (!xmlDocument.HasElements)
            {
                XElement element = new XElement(xmlDocument.Name.LocalName);
                element.Value = xmlDocument.Value;

                foreach (XAttribute attribute in xmlDocument.Attributes())
                {
                    element.Add(attribute);
                }

                return element;
            }
            else
            {
                // Elements with children are rebuilt from their child elements alone, so their own
                // attributes and any text between children are not carried over.
                XElement element = new XElement(xmlDocument.Name.LocalName, xmlDocument.Elements().Select(el => RemoveAllNamespaces(el)));
                return element;
            }
        }
    }
}
