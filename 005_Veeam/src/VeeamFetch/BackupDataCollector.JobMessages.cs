/*
 * Turns one collected VeeamBackupData row into a BackupJob with its events, registers the job's
 * client, and advances the collector's latest completion date. AddBackupJob drives the flow. It
 * copies fields and extensions, then has AnnotateWithJobMessages turn the job's log XML and SQL
 * database XML into deduplicated events, and may add session log lines. It then picks a reason
 * message with FindDescriptiveLogMessage, renumbers ordinals around a final reason event, and
 * appends file-based error lines with AddDetailedErrorLogsFromFile. The order matters because
 * later steps read the ordinals and event lists that earlier steps left in beList and
 * job.BackupEvent.
 */
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

namespace Veeam.VeeamFetch
{
    partial class BackupDataCollector
    {
        /// <summary>
        /// Appends events built from backupData's log XML to beList, merging repeats so each
        /// distinct text or error key yields a single event. SQL database rows go in first, then
        /// filtered Log elements, then an optional non-zero-byte message. Error events are always
        /// emitted before informational ones.
        /// </summary>
        void AnnotateWithJobMessages(string jobKey, VeeamBackupData backupData, List<BackupEvent> beList)
        {
            // When LogMessages is blank, the method returns before the SQL database XML and
            // NonZeroByteLogErrorMessage are read, so neither produces events.
            if (string.IsNullOrWhiteSpace(backupData.LogMessages))
            {
                return;
            }

            // processedSet is keyed by the exact message text, while errors is keyed by a
            // classification text, so different raw messages that share one key merge into a
            // single error entry.
            IDictionary<string, MessageContainer> processedSet = new Dictionary<string, MessageContainer>(); // info level messages
            IDictionary<string, MessageContainer> errors = new Dictionary<string, MessageContainer>(); // warninig or error level messages

            // Holds the highest numeric Log Id seen; the trailing non-zero-byte event is given
            // lastOrdinal + 1 so it sorts after them.
            long lastOrdinal = 0; // stores last ordinal between all events

            XmlDocument xmlSqlDocument;
            // A null result means the log XML could not be parsed even after trimming; only SQL
            // rows and the trailing message can then be produced.
            XmlDocument xml = LoadLogMessageXML(backupData.LogMessages);

            string errorString = "Error:";
            int nonErrorCounter = 0; // cnt are processed set
            // totalCounter grows only when a new dictionary entry is created, never for a repeat,
            // and it is what the size cap in the loop compares against.
            int totalCounter = 0; // total messages processed

            bool hasDatabaseResultData = false;
            if (!string.IsNullOrEmpty(backupData.SqlTransactionLogsDatabasesXml))
            {
                // A successfully parsed database document sets hasDatabaseResultData even when it
                // holds no db elements, and that flag alone turns on the time-window filter below.
                xmlSqlDocument = LoadLogMessageXML(backupData.SqlTransactionLogsDatabasesXml);
                if (xmlSqlDocument != null)
                {
                    hasDatabaseResultData = true;
                    XmlNodeList sqlLogs = xmlSqlDocument.SelectNodes("/dbs/db");
                    if (sqlLogs != null)
                    {
                        if (sqlLogs.Count > 0)
                        {
                            // These ordinals start at 0 and are independent of Log Ids, so a
                            // database row and a log entry can share an ordinal value.
                            long sqlLogOrdinal = 0;

                            foreach (XmlElement x in sqlLogs)
                            {
                                // Each db element must carry friendlyName, result, read and
                                // transf; a missing attribute yields a null and its Value access
                                // throws, which nothing here catches.
                                string dbName = x.Attributes["friendlyName"].Value; // "Databases" List
                                string dbResult = x.Attributes["result"].Value;
                                string read = x.Attributes["read"].Value;
                                string transferred = x.Attributes["transf"].Value;

                                // For example, a db named Sales with result Success, read 10 MB
                                // and transf 2 MB produces "Database Sales - Result: Success -
                                // Read: 10 MB - Transf : 2 MB".
                                string message = "Database " + dbName + " - Result: " + dbResult + " - Read: " + read + " - Transf : " + transferred;
                                MessageContainer mc = new MessageContainer
                                {
                                    Message = message,
                                    ErrorCode = string.Empty,
                                    Ordinal = sqlLogOrdinal++,
                                    UtcDateTime = backupData.EndDatetime,
                                    Count = 0
                                };
                                // Dictionary.Add throws on a duplicate key, so two db elements
                                // producing the same text raise an exception out of this method.
                                processedSet.Add(message, mc);
                                totalCounter++;
                                nonErrorCounter++;
                            }
                        }
                    }
                }
            }

            if (xml != null)
            {

                // Each Log element is expected to have a Title child and a Status attribute;
                // UtcTime and Id are optional because their failures are caught below.
                XmlNodeList list = xml.SelectNodes("/Root/Log"); // loop throw all messages from Veeam job

                if (list != null)
                {
                    if (list.Count > 0)
                    {
                        foreach (XmlElement x in list) // for each message
                        {
                            string message = x["Title"].InnerText;
                            string status = x.Attributes["Status"].Value;

                            //ignore messages and logging for:
                            // - comfirming every VM: "Processed VMName [2281.5 MB] (100% 2.3 GB)" => "[4.59 MB] Confirmation: 50% of VMs are successfully processed
                            // - removing old files VBK xxx.vbk and old VMs in legacy infrastructure

                            if (string.IsNullOrWhiteSpace(message)) continue;
                            // "Processing " messages are dropped unless the job is not a file copy
                            // job and the text contains "Error:". For example, "Processing VM1
                            // Error: timeout" survives for a VM job but is dropped for a file copy
                            // job.
                            if (message.StartsWith("Processing ") && !(!backupData.IsFileCopyJob && message.Contains(errorString))) continue;
                            if (regexRemovingPolicy.Match(message).Success) continue;

                            DateTime utcDateTime;

                            try
                            {
                                // AssumeUniversal reads the text as UTC but returns it converted
                                // to local time, and ConvertTimeToUtc turns that local value back
                                // into UTC.
                                utcDateTime = DateTime.Parse(x.Attributes["UtcTime"].Value, null, DateTimeStyles.AssumeUniversal);
                                utcDateTime = TimeZoneInfo.ConvertTimeToUtc(utcDateTime);
                            }
                            catch (Exception)
                            {
                                // A missing or unparsable UtcTime falls back to the job start.
                                // When the window filter below is active, that value fails its "<=
                                // StartDatetime" test and the message is dropped.
                                utcDateTime = backupData.StartDatetime;
                            }

                            // Filter to only include messages within the backup window (with 1 minute grace)
                            if (hasDatabaseResultData)
                            {
                                // Status "3" keeps only messages strictly after the start and
                                // before end plus one minute. For other statuses, ESucceeded
                                // messages must fall strictly inside start to end, and any other
                                // status gets the one-minute grace. For example, with an end of
                                // 10:00, an EFailed message at 10:00:30 is kept and an ESucceeded
                                // one at the same time is dropped.
                                if (backupData.Status == "3") // warning
                                {
                                    if (utcDateTime <= backupData.StartDatetime || utcDateTime >= backupData.EndDatetime.AddMinutes(1))
                                        continue;
                                }
                                else if (backupData.Status != "3")
                                {
                                    // Success = 0 or = 1
                                    if (status == "ESucceeded" && (utcDateTime <= backupData.StartDatetime || utcDateTime >= backupData.EndDatetime))
                                    {
                                        continue;
                                    }
                                    if (status != "ESucceeded" && (utcDateTime <= backupData.StartDatetime || utcDateTime >= backupData.EndDatetime.AddMinutes(1)))
                                    {
                                        continue;
                                    }
                                }
                            }

                            string id;
                            try
                            {
                                id = x.Attributes["Id"].Value;
                            }
                            catch (Exception)
                            {
                                // A missing Id becomes "0", and TryParse also leaves the ordinal
                                // at 0 for non-numeric text, so such messages get ordinal 0.
                                id = "0";
                            }

                            long ordinalNumber;
                            long.TryParse(id, out ordinalNumber);

                            if (lastOrdinal < ordinalNumber)
                            {
                                lastOrdinal = ordinalNumber;
                            }

                            // All messages matching regexSkippingHost collapse under the single
                            // key skippingHost. The first match supplies the text, time and
                            // ordinal, and later matches only raise Count.
                            if (regexSkippingHost.Match(message).Success)
                            {
                                // skipping host
                                if (!errors.ContainsKey(skippingHost))
                                {
                                    // Error entries start at Count 1, so Count equals the number
                                    // of occurrences; "N messages with similar error" appears from
                                    // the second occurrence on.
                                    MessageContainer mc = new MessageContainer
                                    {
                                        Message = message,
                                        ErrorSet = ErrorSet.BACKUP_NOT_AN_ERROR,
                                        ErrorCode = "MBOCE007",
                                        Ordinal = ordinalNumber,
                                        UtcDateTime = utcDateTime,
                                        Count = 1
                                    };
                                    errors.Add(skippingHost, mc);
                                    totalCounter++;
                                }
                                else
                                {
                                    errors[skippingHost].Count++;
                                }
                            }
                            else
                            {
                                // handling of other job messages
                                Veeam.MessageHandler.VeeamJobMessage veeamJobMessage = Veeam.MessageHandler.VeeamJobMessage.GetInstance(status, message, backupData, _warningMessagesHandling);
                                // GetInstance may return null; a null result, or one not flagged
                                // HandleAsError, sends the message down the informational branch.
                                if (veeamJobMessage != null && veeamJobMessage.HandleAsError)
                                {
                                    if (!errors.ContainsKey(veeamJobMessage.ErrorMessage))
                                    {
                                        // Ordinal is not assigned here, so these entries keep
                                        // whatever default MessageContainer gives Ordinal.
                                        MessageContainer mc = new MessageContainer
                                        {
                                            Message = message,
                                            ErrorSet = veeamJobMessage.ErrorSet,
                                            ErrorCode = veeamJobMessage.ErrorCode,
                                            UtcDateTime = utcDateTime,
                                            Count = 1
                                        };
                                        errors.Add(veeamJobMessage.ErrorMessage, mc);
                                        totalCounter++;
                                    }
                                    else
                                    {
                                        errors[veeamJobMessage.ErrorMessage].Count++;
                                    }
                                }
                                else
                                {
                                    // non error info
                                    string errorCode = "MBOC000"; // Not an Error
                                    // These defaults apply only when GetInstance returned null;
                                    // otherwise the handler's own code and set are used even
                                    // though the message is not treated as an error.
                                    ErrorSet errorSet = 0; // Not an Error

                                    if (veeamJobMessage != null)
                                    {
                                        //Check other messages same as Langugage code in Veeam UI
                                        errorCode = veeamJobMessage.ErrorCode;
                                        errorSet = veeamJobMessage.ErrorSet;
                                    }

                                    if (!processedSet.ContainsKey(message))
                                    {
                                        // Informational entries start at Count 0, so Count records
                                        // repeats after the first occurrence, and the "appear N
                                        // times" text is used only once Count exceeds 1.
                                        MessageContainer mc = new MessageContainer
                                        {
                                            Message = message,
                                            ErrorSet = errorSet,
                                            ErrorCode = errorCode,
                                            Ordinal = ordinalNumber,
                                            UtcDateTime = utcDateTime,
                                            Count = 0
                                        };
                                        processedSet.Add(message, mc);
                                        totalCounter++;
                                        nonErrorCounter++;
                                    }
                                    else
                                    {
                                        processedSet[message].Count++;
                                    }
                                }
                            }
                            // The cap is checked after every Log element, including ones that only
                            // raised a Count. For example, with thresholds of 10 and 5, the loop
                            // stops right after the 16th new entry.
                            if (totalCounter > (nonErrorCountThreshold + errorCountThreshold))
                            {
                                break;
                            }
                        }
                    }
                }
            }

            if (totalCounter > 0)
            {
                Logger.LogDebug(
                        string.Format("Processed {0} message(s) for job:{1}.",
                        totalCounter, jobKey)
                    );
            }

            // The aggregate wording "N messages with similar error:'X'" is the form that
            // FindDescriptiveLogMessage later unpacks to recover X.
            foreach (string m in errors.Keys)
            {
                BackupEvent be = new BackupEvent()
                {
                    JobKey = jobKey,
                    MessageText = errors[m].Count > 1 ? string.Format("{0} messages with similar error:'{1}'", errors[m].Count, errors[m].Message) : (errors[m].Message ?? ""),
                    ErrorSet = (int)errors[m].ErrorSet,
                    EventDate = SelrifenUtils.ToSelrifenDate(errors[m].UtcDateTime),
                    Ordinal = errors[m].Ordinal,
                    ErrorCount = errors[m].Count
                };
                // ProprietaryErrorCode is set only when the stored code is non-blank;
                // informational events below fall back to "MBOC000" instead.
                if (!string.IsNullOrWhiteSpace(errors[m].ErrorCode))
                {
                    be.ProprietaryErrorCode = errors[m].ErrorCode;
                }
                beList.Add(be);
            }

            foreach (string m in processedSet.Keys)
            {
                BackupEvent be = new BackupEvent()
                {
                    MessageText = processedSet[m].Count > 1 ? string.Format("Message:'{0}' appear {1} times", processedSet[m].Message, processedSet[m].Count) : (processedSet[m].Message ?? ""),
                    JobKey = jobKey,
                    EventDate = SelrifenUtils.ToSelrifenDate(processedSet[m].UtcDateTime),
                    Ordinal = processedSet[m].Ordinal,
                    ErrorCount = 0,
                    ErrorSet = (int)processedSet[m].ErrorSet,
                    ProprietaryErrorCode = (string.IsNullOrEmpty(processedSet[m].ErrorCode) ? "MBOC000" : processedSet[m].ErrorCode)
                };
                beList.Add(be);
            }

            // This event uses the job end time and lastOrdinal + 1; AddBackupJob may later
            // renumber all ordinals by date anyway.
            if (!string.IsNullOrWhiteSpace(backupData.NonZeroByteLogErrorMessage))
            {
                BackupEvent be = new BackupEvent()
                {
                    MessageText = backupData.NonZeroByteLogErrorMessage,
                    JobKey = jobKey,
                    EventDate = SelrifenUtils.ToSelrifenDate(backupData.EndDatetime),
                    Ordinal = lastOrdinal + 1,
                    ErrorCount = 0,
                    ErrorSet = 0,
                    ProprietaryErrorCode = "MBOC000"
                };
                beList.Add(be);
            }
        }

        /// <summary>
        /// Parses text into an XmlDocument, retrying once after stripping wrapping characters, and
        /// returns null after logging when both attempts fail.
        /// </summary>
        XmlDocument LoadLogMessageXML(string logmessages)
        {
            XmlDocument xml = new XmlDocument();
            try
            {
                xml.LoadXml(logmessages);
            }
            catch (Exception)
            {
                // TrimStart and TrimEnd remove any run of the listed characters. For example,
                // "('<Root/>')" becomes "<Root/>" on the second attempt.
                logmessages = logmessages.TrimStart('(', '\'');
                logmessages = logmessages.TrimEnd(')', '\'');
                try
                {
                    xml.LoadXml(logmessages);
                }
                catch (Exception e)
                {
                    // A short notice goes to LogDomWarn and the full input text plus exception
                    // goes to LogError, so large payloads appear only in the error log.
                    Logger.LogDomWarn("Failed to parse job log message XML, job messages will not be available for this job.");
                    Logger.LogError(string.Format("Failed to parse job log message XML: {0}\n" +
                                "Failed with error: {1}", logmessages, e.ToString()));
                    return null;
                }
            }
            return xml;
        }

        /// <summary>
        /// Returns the earliest message, ordered by EventDate, whose text matches a template
        /// flagged HandleAsError, or null if none does. Aggregated error texts are unwrapped so
        /// their inner message can also be matched.
        /// </summary>
        string FindDescriptiveLogMessage(List<BackupEvent> beList)
        {
            foreach (BackupEvent be in beList.OrderBy(be => be.EventDate))
            {
                if (string.IsNullOrWhiteSpace(be.MessageText))
                {
                    continue;
                }

                string message = be.MessageText;
                Veeam.MessageHandler.VeeamJobMessageTemplate template;
                // The whole text is tested first, so a plain single-occurrence message matches
                // without any unwrapping.
                if (Veeam.MessageHandler.VeeamJobMessage.TryGetMessageTemplate(message, out template) && template.HandleAsError)
                {
                    return message;
                }

                const string prefix = "messages with similar error:'";
                int idx = message.IndexOf(prefix, StringComparison.Ordinal);
                // Only texts containing the aggregate prefix and ending with a quote are
                // unwrapped; "appear N times" texts never pass this test.
                if (idx < 0 || !message.EndsWith("'", StringComparison.Ordinal))
                {
                    continue;
                }

                // The start index skips the prefix and the length drops the closing quote. For
                // example, "3 messages with similar error:'Disk full'" yields "Disk full".
                string extracted = message.Substring(idx + prefix.Length, message.Length - (idx + prefix.Length) - 1);
                if (Veeam.MessageHandler.VeeamJobMessage.TryGetMessageTemplate(extracted, out template) && template.HandleAsError)
                {
                    return extracted;
                }
            }

            return null;
        }

        /// <summary>
        /// Adds one informational event per "|||"-separated piece of sessionLogs, dated at
        /// jobEndTime and without an ordinal. When applyPatternFilter is set, only the
        /// backed-up/skipped summary line is kept. Any exception is logged and ends processing, so
        /// events added before the failure remain in beList.
        /// </summary>
        private void AddSessionLogs(BackupJob job, DateTime jobEndTime, string sessionLogs, ref List<BackupEvent> beList, bool applyPatternFilter)
        {
            if (string.IsNullOrEmpty(sessionLogs))
            {
                return;
            }

            try
            {
                // StringSplitOptions.None keeps empty pieces. For example, "a||||||b" gives "a",
                // "", "b", and the empty piece is skipped below.
                string[] logs = sessionLogs.Split(new string[] { "|||" }, StringSplitOptions.None);

                foreach (string log in logs)
                {
                    if (string.IsNullOrEmpty(log))
                    {
                        continue;
                    }

                    // A line such as "Backed up 120 files and 8 folders (1.5 GB); skipped 2
                    // inaccessible" matches. A match running past 5 seconds throws
                    // RegexMatchTimeoutException, which lands in the catch.
                    if (applyPatternFilter &&
                        !System.Text.RegularExpressions.Regex.IsMatch(log, @".*Backed up \d+ files and \d+ folders \([\d.]+ [A-Z]+\); skipped \d+ inaccessible.*", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(5000)))
                    {
                        continue; // Skip messages that don't match the pattern
                    }

                    BackupEvent be = new BackupEvent
                    {
                        JobKey = job.Key,
                        MessageText = log,
                        EventDate = SelrifenUtils.ToSelrifenDate(jobEndTime),
                        ErrorCount = 0,
                        ErrorSet = 0,
                        ProprietaryErrorCode = "MBOC000" // Not an Error
                    };
                    beList.Add(be);
                }
            }
            catch (Exception ex)
            {
                // Only the first 1000 characters of sessionLogs are logged, which keeps the
                // warning bounded for long inputs.
                Logger.LogWarn(string.Format("Error adding session logs to job {0}. Error: {1}. SessionLogs(length {2}): {3}.",
                    job.Key, ex.Message, sessionLogs.Length, sessionLogs.Substring(0, Math.Min(sessionLogs.Length, 1000))));
            }
        }

        /// <summary>
        /// Appends error and context lines from Veeam log files to both beList and job.BackupEvent,
        /// continuing ordinals after the current maximum. It runs only when the option is on, the
        /// log folder exists and the job's ErrorSet marks an error. Extraction failures are logged
        /// as warnings and leave any events already added in place.
        /// </summary>
        private void AddDetailedErrorLogsFromFile(ref BackupJob job, VeeamBackupData backupData, ref List<BackupEvent> beList)
        {
            // Check if detailed error logs are enabled
            if (_enableDetailedErrorLog != YesNoSelection.Yes)
            {
                Logger.LogInfo("AddDetailedErrorLogsFromFile: _enableDetailedErrorLog is off");
                return;
            }

            // Check if Veeam log path is configured
            if (string.IsNullOrEmpty(_veeamLogPath))
            {
                Logger.LogInfo("AddDetailedErrorLogsFromFile: _veeamLogPath is null");
                return;
            }

            // Check if the directory exists
            if (!System.IO.Directory.Exists(_veeamLogPath))
            {
                Logger.LogInfo("AddDetailedErrorLogsFromFile: _veeamLogPath "+ _veeamLogPath + " doesn't exists");
                return;
            }

            // Check if the job has an error or doesn't have an error
            if (backupData.ErrorSet == ErrorSet.BACKUP_NOT_AN_ERROR)
            {
                // Jobs whose ErrorSet is BACKUP_NOT_AN_ERROR are skipped, so successful jobs never
                // scan the log files.
                Logger.LogInfo(string.Format("AddDetailedErrorLogsFromFile: the job {0} of the resource {1} has no error settled {2}", job.Key, job.ClientName, backupData.ErrorSet));
                return;
            }

            try
            {
                // Extract computer name from job ClientName
                string computerName = job.ClientName;
                if (string.IsNullOrEmpty(computerName))
                {
                    Logger.LogInfo("AddDetailedErrorLogsFromFile: Cannot extract error logs: client name not available");
                    return;
                }

                // Use the most recent available timestamp for the job
                DateTime jobDateTime = backupData.StartDatetime > backupData.EndDatetime ? backupData.StartDatetime : backupData.EndDatetime;
                // The later of start and end anchors the search; if both are DateTime.MinValue,
                // the current UTC time is used instead.
                jobDateTime = jobDateTime == DateTime.MinValue ? DateTime.UtcNow : jobDateTime;

                // Create error extractor and get error context entries (error + context lines since last successful backup)
                LogErrorExtractor errorExtractor = new LogErrorExtractor(5, LevelTransactionLog, 6d);
                // Entries are looked up by the job's client name and anchor time inside
                // _veeamLogPath; a null or empty result ends the method with only an info log.
                List<LogErrorExtractor.LogEntry> errorContexEntries = errorExtractor.GetErrorContextEntries(computerName, jobDateTime, _veeamLogPath);

                // No detailed error to add
                if (errorContexEntries == null || errorContexEntries.Count == 0)
                {
                    Logger.LogInfo("AddDetailedErrorLogsFromFile: No detailed error logs found to the resource "+ computerName);
                    return;
                }

                Logger.LogInfo(string.Format("AddDetailedErrorLogsFromFile: Total of {0} detailed errors found to the resource {1}", errorContexEntries.Count, computerName));

                // Ordinal is nullable here: Max skips nulls and "?? 0" covers a list whose
                // ordinals are all null, so new events continue at max + 1.
                long lastOrdinal = beList.Count > 0 ? beList.Max(be => be.Ordinal) ?? 0 : 0;

                // Add each error line as a backup event
                foreach (LogErrorExtractor.LogEntry entry in errorContexEntries)
                {
                    // Error lines get ErrorCount and ErrorSet 1 and context lines get 0. A line
                    // without a timestamp takes the job anchor time, and the source file is
                    // recorded in Comment.
                    BackupEvent be = new BackupEvent
                    {
                        JobKey = job.Key,
                        MessageText = entry.Message,
                        EventDate = SelrifenUtils.ToSelrifenDate(entry.Timestamp != DateTime.MinValue ? entry.Timestamp : jobDateTime),
                        ErrorCount = entry.IsError ? 1 : 0,
                        ErrorSet = entry.IsError ? 1 : 0, // Not specifically categorized
                        ProprietaryErrorCode = "Stacktrace", 
                        Ordinal = ++lastOrdinal,
                        Comment = "Source: " + entry.SourceFile,
                        BackupJob = job,
                    };
                    beList.Add(be);
                    job.BackupEvent.Add(be);
                }
            }
            catch (Exception ex)
            {
                Logger.LogWarn("Failed to extract error to the resource "+ job.ClientName +" from Veeam logs. Exception: "+ ex.Message + ".");
            }
        }

        /// <summary>
        /// Builds and stores a BackupJob for one backupData row, skipping rows with no client or
        /// ones ShouldBeIgnored rejects. The resulting job is added to BackupJobs under its Guid
        /// key, its client is recorded in backupJobClients, and LatestCompletionDate advances when
        /// this job ended later.
        /// </summary>
        private void AddBackupJob(VeeamBackupData backupData, bool isFileCopyJob, ref Dictionary<string, Client> backupJobClients)
        {
            if (string.IsNullOrEmpty(backupData.Client))
            {
                return; // skip the job with no client
            }

            if (VeeamBackupDataExtensions.ShouldBeIgnored(backupData, _collectingLocalhostJobs))
            {
                return;
            }

            BackupJob job = new BackupJob();

            // The indexer throws when backupData.Level is missing from BackupLevelNameMap, and
            // nothing in this method catches that.
            job.LevelCode = BackupLevelNameMap[backupData.Level].LevelCode; // LevelName
            job.LevelName = backupData.Level; // Level
            job.CanonicalLevel = VeeamBackupDataExtensions.BackupJobCanonicalName(backupData, _considerSyntheticFullBackupsAsIncremental);
            job.ClientName = backupData.Client;
            job.TargetName = backupData.Target;
            job.StartDate = SelrifenUtils.ToSelrifenDate(backupData.StartDatetime); // StartDateTime
            job.JobDuration = backupData.JobDuration;
            job.Description = backupData.Description;
            job.FileCount = backupData.FileCount;

            // for key calculate
            job.GroupDate = SelrifenUtils.ToSelrifenDate(backupData.GroupDatetime); // GroupDateTime
            job.GroupDuration = backupData.GroupDuration;
            job.GroupName = backupData.GetJobGroup();

            // For product versions from 9.5 onward, "Copy" jobs use SessionID as key and all
            // others use ID. The key is later parsed with new Guid, so it must be Guid text.
            if (!VeeamCollectionUtility.ProductVersionPriorTo95(productVersion) && job.LevelName == "Copy")
            {
                job.Key = backupData.SessionID.ToString();
            }
            else
            {
                job.Key = backupData.ID.ToString(); 
            }
            

            job.PolicyName = backupData.PolicyName;
            job.PolicyType = "n/a";
            job.ScheduleName = VeeamBackupData.NormalizeScheduleNameForReport(backupData.ScheduleName);
            job.ProprietaryType = backupData.ProprietaryType;
            job.CanonicalType = backupData.CanonicalType;

            // Store the full job chain ID in extensions (RootJobId for VM Copy Job, SessionID for standard jobs)
            // Primary Key of the report is just "VendorPolicyId" + "ClientName" so we can't use other extension to link these jobs
            Guid jobChainId = backupData.RootJobId != Guid.Empty ? backupData.RootJobId : backupData.SessionID;
            // An empty Guid means neither RootJobId nor SessionID was available, so no
            // VendorPolicyId extension is written.
            if (jobChainId != Guid.Empty)
            {
                Selrifen.ManagedAPI.CommonPluginHelper.AddJobExtension(ref job, "VendorPolicyId", jobChainId.ToString());
            }

            if (!string.IsNullOrEmpty(backupData.VendorClientNameRaw))
            {
                Selrifen.ManagedAPI.CommonPluginHelper.AddJobExtension(ref job, "VendorClientName", backupData.VendorClientNameRaw);
            }
            if (!string.IsNullOrEmpty(backupData.VendorTargetNameRaw))
            {
                Selrifen.ManagedAPI.CommonPluginHelper.AddJobExtension(ref job, "VendorTargetName", backupData.VendorTargetNameRaw);
            }

            job.ByteCount = backupData.ByteCount;
            job.BytesBackedUp = backupData.BytesBackedup;
            job.BytesProtected = backupData.BytesProtected;

            // A positive RetainDays takes precedence over ExpirationDate; for example, a start
            // plus 14 retain days sets expiry 14 days after the start.
            if (backupData.RetainDays > 0)
            {
                job.ExpirationDate = SelrifenUtils.ToSelrifenDate(backupData.StartDatetime.AddDays(backupData.RetainDays));
            }else if(backupData.ExpirationDate != null)
            {
                job.ExpirationDate = SelrifenUtils.ToSelrifenDate(backupData.ExpirationDate); // ExpirationDate
            }

            string errorMessage = backupData.Error;

            // Get messages from job logs when available
            List<BackupEvent> beList = new List<BackupEvent>(); // this is local variable beList  not same from the veam object backupData.BackupEvent

            // From here on, beList holds the log-derived events that the session-log, reason and
            // detailed-error steps add to or renumber.
            AnnotateWithJobMessages(job.Key, backupData, beList);

            // Get warning jobs with ZERO BYTE COUNT for utility (supporting information)
            if (backupData.Status == "3" && backupData.ByteCount == 0)
            {
                // Add throws on an ID already present; the exception is swallowed, so the first
                // group name recorded for an ID is kept.
                try
                {
                    WarningJobsZeroByteCount.Add(backupData.ID, job.GroupName);
                }
                catch { }
            }

            // Add session logs if configured or for failed/warning transaction log jobs with no messages
            if (backupData.CollectSessionLogs ||
                (backupData.Status == "0" &&
                 backupData.ByteCount == 0))
            {
                // The pattern filter applies only when logs are pulled in because of status "0"
                // with zero bytes, not because CollectSessionLogs is set. In that case only the
                // summary line is kept.
                AddSessionLogs(job, backupData.EndDatetime, backupData.SessionLogs, ref beList, (backupData.Status == "0" && backupData.ByteCount == 0 && !backupData.CollectSessionLogs));
            }

            // Find the first error message if no error has been specified
            if (string.IsNullOrWhiteSpace(errorMessage))
            {
                // Find first message that is a warning or error
                if ((backupData.Status == "2") ||
                    (backupData.Status == "3"))
                {
                    // Looking for messages that represent job activities logs and handling of them
                    errorMessage = FindDescriptiveLogMessage(beList);
                }
            }

            // Builds a final reason event whose set, code and count come from the matched
            // template, the job's own error fields, or the warning defaults. All other events are
            // renumbered by date so that the reason event gets the highest ordinal.
            if (appendErrorReasonMessage)
            {
                // create reason message
                BackupEvent reasonEvent = new BackupEvent();
                Veeam.MessageHandler.VeeamJobMessageTemplate template;

                if (Veeam.MessageHandler.VeeamJobMessage.TryGetMessageTemplate(errorMessage, out template))
                {
                    // Here the job reports errors but the template does not, so the job's ErrorSet
                    // and count win while the template still supplies the code.
                    if (backupData.ErrorCount > 0 && !template.HandleAsError)
                    {
                        // Collector message has more weaight than template message
                        reasonEvent.ErrorSet = (int)backupData.ErrorSet;
                        reasonEvent.ProprietaryErrorCode = template.GetProprietaryCode();
                        reasonEvent.ErrorCount = backupData.ErrorCount;
                    }
                    else if (backupData.ErrorCount == 0 && template.HandleAsError)
                    {
                        // Template message is error only (with handle as error)
                        if (backupData.Status == "3")
                        {
                            // Status "3" here means a warning job with no errors whose message
                            // matches an error template; the set comes from the template under the
                            // current warning handling, and the code and count come from the
                            // generic handler.
                            reasonEvent.ErrorSet = (int)template.GetErrorSet(_warningMessagesHandling);
                            reasonEvent.ProprietaryErrorCode = Veeam.MessageHandler.VeeamJobMessage.GenericMessageHandler.GetErrorCode("EFailed");
                            reasonEvent.ErrorCount = Veeam.MessageHandler.VeeamJobMessage.GenericMessageHandler.GetWarningErrorCount(GalveDex.WarningMessagesHandling.X1ErrorSet);
                        }
                        else
                        {
                            // For other statuses the job's own ErrorSet and count are kept, and
                            // "_JG" is appended to the template code to mark this mismatch.
                            reasonEvent.ErrorSet = (int)backupData.ErrorSet;
                            // if template is error but not handled by error as result, i.e. RESULT SUCCESS
                            reasonEvent.ProprietaryErrorCode = template.GetProprietaryCode() + "_JG";
                            reasonEvent.ErrorCount = backupData.ErrorCount;
                        }
                    }
                    else
                    {
                        // Covers both the case where the job and template agree the message is an
                        // error and the case where both say it is not.
                        reasonEvent.ErrorSet = (int)template.GetErrorSet(_warningMessagesHandling);
                        reasonEvent.ProprietaryErrorCode = template.GetProprietaryCode();
                        reasonEvent.ErrorCount = backupData.ErrorCount;
                    }
                }
                else if (backupData.Status == "3" && backupData.ErrorSet == ErrorSet.BACKUP_NOT_AN_ERROR)
                {
                    // Without a template match, a warning job recorded as not-an-error takes the
                    // generic warning set, code and count for the configured warning handling.
                    reasonEvent.ErrorSet = (int)Veeam.MessageHandler.VeeamJobMessage.GenericMessageHandler.GetWarningErrorSet(_warningMessagesHandling);
                    reasonEvent.ProprietaryErrorCode = Veeam.MessageHandler.VeeamJobMessage.GenericMessageHandler.GetErrorCode("EWarning");
                    reasonEvent.ErrorCount = Veeam.MessageHandler.VeeamJobMessage.GenericMessageHandler.GetWarningErrorCount(_warningMessagesHandling);
                }
                else
                {
                    reasonEvent.ErrorSet = (int)backupData.ErrorSet;
                    reasonEvent.ProprietaryErrorCode = backupData.ProprietaryError;
                    reasonEvent.ErrorCount = backupData.ErrorCount;
                }
                // A missing message still yields reason text. For example, status "2" with nothing
                // found gives "Job finished with status code 2".
                if (string.IsNullOrWhiteSpace(errorMessage))
                {
                    errorMessage = "Job finished with status code " + backupData.Status;
                }
                reasonEvent.EventDate = SelrifenUtils.ToSelrifenDate(backupData.EndDatetime);
                reasonEvent.JobKey = job.Key;
                reasonEvent.MessageText = errorMessage;
                // Every branch's code passes through GetReasonCode last, including the "_JG" and
                // job-supplied codes.
                reasonEvent.ProprietaryErrorCode = Veeam.MessageHandler.VeeamJobMessage.GenericMessageHandler.GetReasonCode(reasonEvent.ProprietaryErrorCode);

                // An event in job.BackupEvent equal to the reason event is removed from beList,
                // and the job's collection is then emptied before the reason event is added back.
                BackupEvent toRemove = job.BackupEvent.Where(x => x.Equals(reasonEvent)).FirstOrDefault();
                if (toRemove != null)
                {
                    // prevent double logging
                    beList.Remove(toRemove);
                }
                job.BackupEvent.Clear();

                // Add message file such that it is first message in order and order the remaining messages
                List<BackupEvent> list = beList.OrderBy(be => be.EventDate).ToList(); // List<BackupEvent>
                // Ordinals restart at 1 in EventDate order; for example, three events become 1, 2
                // and 3, and the reason event gets 4.
                long ordinal = 0;
                foreach (BackupEvent be in list)
                {
                    be.Ordinal = ++ordinal;
                    be.BackupJob = job;
                }
                reasonEvent.Ordinal = ++ordinal;
                Logger.LogDebug(
                        string.Format("Adding reason event to backup job {0} - ordinal: {1} - event text: {2}",
                        job.Key, ordinal, reasonEvent.MessageText)
                    );
                // Max over an empty sequence of nullable values returns null, so the reason keeps
                // its end date when job.BackupEvent is empty. Otherwise a latest date of 5000
                // against a reason date of 4000 moves the reason to 6000.
                long? maxBackupEvent = job.BackupEvent.Max(x => x.EventDate);
                if (maxBackupEvent != null && maxBackupEvent >= reasonEvent.EventDate)
                {
                    reasonEvent.EventDate = maxBackupEvent.Value + 1000;
                }
                reasonEvent.BackupJob = job;
                beList.Add(reasonEvent);
                job.BackupEvent.Add(reasonEvent);
            }

            // veeam orginal status
            string nativeStatus = "N/A";
            // A status missing from VeeamStatusMap is reported as "N/A" rather than failing.
            if (GalveDex.GalveDex.VeeamStatusMap.ContainsKey(backupData.Status))
            {
                nativeStatus = GalveDex.GalveDex.VeeamStatusMap[backupData.Status];
            }

            // added reporting variables
            AddJobExtension(ref job, "Backup Type", backupData.BackupJobType);
            AddJobExtension(ref job, "Job Target Type", backupData.JobTargetType);
            AddJobExtension(ref job, "Restore Reason", backupData.RestoreReason);
            AddJobExtension(ref job, "Initiated By", backupData.InitiatedBy);
            AddJobExtension(ref job, "Object Created Date", backupData.RestoreOIBCreation);
            AddJobExtension(ref job, "Long-Term Retention Policy", backupData.LongTermRetentionPolicy);
            AddJobExtension(ref job, "SQL Transaction Log Options", backupData.TransactionLogsOption);
            AddJobExtension(ref job, "Native Status", nativeStatus);
            AddJobExtension(ref job, "Immutable", backupData.ImmutableBackup);
            AddJobExtension(ref job, "Encrypted", backupData.EncryptedBackup);
            // "1" or "true" in any letter case counts as enabled; every other value, including
            // null, becomes "No".
            AddJobExtension(ref job, "Schedule Enabled", backupData.ScheduleEnabled == "1" || string.Equals(backupData.ScheduleEnabled, "true", StringComparison.OrdinalIgnoreCase) ? "Yes" : "No");

            // Extract error logs from Veeam flat files and made atomic information
            AddDetailedErrorLogsFromFile(ref job, backupData, ref beList);

            // Detailed error lines were added just before this, after the reason event, so their
            // ordinals continue past it. Any exception here, from a duplicate key or key text that
            // is not a Guid, skips both the job and its client registration.
            try
            {
                BackupJobs.Add(new Guid(job.Key), job); // no add if exits,  if Duplicate key
                // The client name is lowercased so that case variants of one client share a single
                // dictionary entry.
                AddClientInTempDic(ref backupJobClients, job.ClientName?.ToLower(), backupData.CanonicalClientType, backupData.ProprietaryClientType, backupData.Vm_Key);
            }
            catch
            {
                // skip the job adding that already exists
                Logger.LogWarn(string.Format("Job with ID: {0} already exists, skipping", job.Key));
            }

            // save the max value among the completion date that will be sent to servicehost. see ServiceHostConnector.cs: request.LastCompletionDate.
            if (backupData.EndDatetime > LatestCompletionDate)
            {
                // LatestCompletionDate only ever moves forward, ending at the maximum EndDatetime
                // across all jobs added.
                Logger.LogDebug("Updating LCD (latestcompletiondate) to: {0}", backupData.EndDatetime);
                LatestCompletionDate = backupData.EndDatetime;
            }
        }

        /// <summary>
        /// Adds a Client for clientName unless the name is null, empty or already present, so the
        /// first job seen for a client fixes its types and Vm_Key. Blank types fall back to
        /// ClientTypeDefault and a blank vm_key becomes an empty string.
        /// </summary>
        private void AddClientInTempDic(ref Dictionary<string, Client> tempClients,string clientName, string canonicalType, string proprietaryType, string vm_key)
        {
            if (!string.IsNullOrEmpty(clientName))
            {
                if (!tempClients.ContainsKey(clientName))
                {
                    //ADD Clients
                    Client client = new Client();
                    client.ClientName = clientName; // job.ClientName may be varying case.. we need to standardize it
                    //Add "vendors client type" & "Selrifen client type" value to client
                    client.CanonicalClientType = string.IsNullOrEmpty(canonicalType) ? GalveDex.GalveDex.ClientTypeDefault : canonicalType;
                    client.ProprietaryClientType = string.IsNullOrEmpty(proprietaryType) ? GalveDex.GalveDex.ClientTypeDefault : proprietaryType;
                    // Add client related extensions
                    client.Vm_Key = string.IsNullOrEmpty(vm_key) ? "" : vm_key;
                    tempClients.Add(clientName, client);
                }
            }
        }
    }
}
