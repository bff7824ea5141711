/*
 * Reads SnapMirror logs from a cluster and turns them into BackupJob records, per-job BackupEvents
 * and server-level ServerEvents. GetLogFileFormat picks the log layout by looking for an
 * Operation-Uuid= marker, and the format given to the constructor decides which state is built and
 * which line parser Parse calls. For the 9.x layout, the constructor loads the relationship table
 * from snapmirror_show.out. ParseActivityLogV9 then follows each operation id from its Start line
 * through its Info lines to its End line, keeping open jobs in IncompleteJobs and moving finished
 * ones to SnapmirrorJobs with policy, schedule, level and lag taken from that table. For the 8.x
 * layout, ParseActivityLog handles snapmirror.log, and ParseErrorLog then reads
 * snapmirrorerror.log, grouping multi-line entry sets and attaching decoded errors to jobs. Every
 * log line must first pass TryParseLogTime, which can also throw on an unknown time-zone
 * abbreviation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

using Selrifen.ManagedAPI;

namespace NetApp
{
    /// <summary>
    /// Parser for clustered SnapMirror logs; the state it fills (SnapmirrorJobs, IncompleteJobs,
    /// ServerEvents) comes from the Parser base and is filled line by line during Parse.
    /// </summary>
    class SnapMirrorClusteredLogParser : Parser
    {
        /// <summary>
        /// Relationship rows from snapmirror_show.out, keyed "source-&gt;destination" by
        /// GetSnapMirrorConfigurationKey; only set in 9.x mode.
        /// </summary>
        Dictionary<string, SnapMirrorConfigItem> SnapMirrorConfigItemsDict;

        /// <summary>
        /// Operation ids of StorageEfficientSnapshotRotation operations whose Start line has been
        /// seen; an id is removed when its End line is handled, and its Info and End lines go to
        /// ServerEvents instead of to a job.
        /// </summary>
        HashSet<string> StorageEfficientSnapshotRotationOps;

        /// <summary>
        /// Operation ids of CreateSnapshotDest operations seen at Start; on End, a failed one with
        /// no open job becomes a failed empty job, and the id is then removed.
        /// </summary>
        HashSet<string> CreateSnapshotDestOps;

        /// <summary>
        /// The constructor's work depends on the format: 8.x loads Filers, and 9.x loads the
        /// configuration table and creates both operation-id sets. Those 9.x members stay null in
        /// 8.x mode, so the V9 code paths rely on Parse dispatching on the same
        /// ClusterLogFileFormat.
        /// </summary>
        public SnapMirrorClusteredLogParser(Repository r, string logFilesDirectory, CLUSTER_LOG_FILE_FORMAT clusterLogFileFormat)
        {
            Repository              = r;
            LogFilesDirectory       = logFilesDirectory;
            ClusterLogFileFormat    = clusterLogFileFormat;
            if (ClusterLogFileFormat == CLUSTER_LOG_FILE_FORMAT.VERSION_8_X)
            {
                Filers    = GetFilers();
            }
            else//CLUSTER_LOG_FILE_FORMAT.VERSION_9_X
            {
                // Reads snapmirror_show.out at construction time, so that file must exist under
                // the repository's working directory before the parser is created.
                SnapMirrorConfigItemsDict       = GetSnapMirrorConfiguration();
                StorageEfficientSnapshotRotationOps = new HashSet<string>();
                CreateSnapshotDestOps = new HashSet<string>();
            }
            SnapmirrorJobs          = new Dictionary<string, BackupJob>();
            ServerEvents            = new HashSet<ServerEvent>();
        }

        /// <summary>
        /// Reads the whole log into memory and returns 9.x if the text "Operation-Uuid=" appears
        /// anywhere in it, and 8.x otherwise; an empty file therefore counts as 8.x.
        /// </summary>
        public static CLUSTER_LOG_FILE_FORMAT GetLogFileFormat(string snapMirrorLog)
        {
            string SnapMirrorLogContents     = File.ReadAllText(snapMirrorLog);
            Regex SnapMirrorLogRegex         = new Regex("Operation-Uuid=");
            if(!SnapMirrorLogRegex.IsMatch(SnapMirrorLogContents))
            {
                return CLUSTER_LOG_FILE_FORMAT.VERSION_8_X;
            }
            else
            {
                return CLUSTER_LOG_FILE_FORMAT.VERSION_9_X;
            }
        }

        /// <summary>
        /// Parses the tabular snapmirror_show.out output. Lines are skipped until the dashed
        /// separator line under the header, and each later non-empty line is one relationship row
        /// until the closing line that ends in "displayed.". When a source-&gt;destination key
        /// appears twice, the later row replaces the earlier one.
        /// </summary>
        Dictionary<string, SnapMirrorConfigItem> GetSnapMirrorConfiguration()
        {
            Dictionary<string, SnapMirrorConfigItem> snapMirrorConfigItems  = new Dictionary<string, SnapMirrorConfigItem>();
            // The path is built from the working directory of the Repository, cast to
            // SelrifenDataContext, not from LogFilesDirectory.
            using(StreamReader reader = new StreamReader(Path.Combine(((SelrifenDataContext)Repository).WorkingDir, @"LogFiles", @"snapmirror_show.out")))
            {
                bool isDataReached = false;

                while (!reader.EndOfStream)
                {
                    
                    string line = reader.ReadLine();
                    if(string.IsNullOrEmpty(line))
                        continue;
                    // Any line starting with '-' switches to data mode; header lines before it are
                    // never parsed as rows.
                    if (line.StartsWith("-"))
                    {
                        isDataReached   = true;
                        continue;//reached the data chunk.
                    }
                    if(isDataReached)
                    {
                        if (line.EndsWith("displayed."))
                            break;

                        // Trimming the end first makes the last space in the line the one just
                        // before the lag-time column.
                        line                = line.TrimEnd();
                        // healthEndIndex points just past the " true " or " false " health column.
                        // The +6 is computed before the check, so when " true " is absent, the
                        // value is replaced by the " false " position plus 7.
                        int healthEndIndex  = line.IndexOf(" true ")+6;
                        if(line.IndexOf(" true ") < 0)
                        {
                            healthEndIndex  = line.IndexOf(" false ")+7;
                        }
                        // Example: in "s:v d:v hourly XDP p1 true 0:10:00", the first part is up
                        // to and including "true ", the lag time is "0:10:00", and the unhealthy
                        // reason between them is empty. In a "false" row, the words between
                        // "false" and the lag become the reason.
                        int lagTimeIndex    = line.LastIndexOf(" ") + 1;

                        // Splitting on spaces with empty entries removed copes with column
                        // padding, giving source, destination, schedule, policy type, policy and
                        // health flag at indexes 0 to 5.
                        string[] firstPartColumns   = line.Substring(0, healthEndIndex).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        string unhealthyReason      = line.Substring(healthEndIndex, lagTimeIndex - healthEndIndex).Trim();
                        string lagTime              = line.Substring(lagTimeIndex).Trim();

                        string configKey            = GetSnapMirrorConfigurationKey(firstPartColumns[0], firstPartColumns[1]);
                        snapMirrorConfigItems[configKey]
                                                    = new SnapMirrorConfigItem
                                                    {
                                                        SourcePath      = firstPartColumns[0],
                                                        DestinationPath = firstPartColumns[1],
                                                        Schedule        = firstPartColumns[2],
                                                        PolicyType      = firstPartColumns[3],
                                                        Policy          = firstPartColumns[4],
                                                        UnhealthyReason = firstPartColumns[5] == "true"?null:unhealthyReason,
                                                        LagTime         = lagTime
                                                    };
                    }
                }
            }
            return snapMirrorConfigItems;
        }

        /// <summary>
        /// The same key format is used when reading the table and when looking up a job's source
        /// and destination from the log, so both sides must produce identical path text.
        /// </summary>
        private string GetSnapMirrorConfigurationKey(string sourcePath, string destPath)
        {
            return sourcePath + "->" + destPath;
        }

        /// <summary>
        /// Returns the value after the first '=' of the first token whose name matches
        /// case-insensitively, or an empty string when no token matches. A value that itself
        /// contains '=' is cut at that next '='.
        /// </summary>
        private string GetParameterByName(string[] messageParts, string parameterName)
        {
            for (int i = 0; i < messageParts.Length; ++i)
            {
                if (messageParts[i].StartsWith(parameterName + "=", StringComparison.InvariantCultureIgnoreCase))
                    return messageParts[i].Split(new char[] { '=' })[1];
            }
            return string.Empty;
        }
        /// <summary>
        /// Attaches an error event to the job, with its ErrorSet chosen by matching the message
        /// against KnownMessages.
        /// </summary>
        static void AddErrorMessage(BackupJob backupJob, string message, long eventDate, long errorCount, string proprietaryErrorCode)
        {
            ErrorSet errorSet = GetErrorSetForErrorMessage(message);
            backupJob.BackupEvent.Add(CreateBackupEvent(message, eventDate, errorCount, proprietaryErrorCode, errorSet));
        }
        /// <summary>
        /// Attaches an informational event with zero errors and no error code.
        /// </summary>
        static void AddInfoMessage(BackupJob backupJob, string message, long eventDate)
        {
            backupJob.BackupEvent.Add(CreateBackupEvent(message, eventDate, 0, "", ErrorSet.BACKUP_NOT_AN_ERROR));
        }

        /// <summary>
        /// Convenience overload for an informational server event that is not an error.
        /// </summary>
        void AddServerMessage(string message, long eventDate)
        {
            AddServerMessage(message, eventDate, 0, string.Empty, ErrorSet.BACKUP_NOT_AN_ERROR);
        }

        /// <summary>
        /// Server events are not tied to any job. The message text is prefixed with the event date
        /// rendered as a DateTime string, and events go into the ServerEvents set.
        /// </summary>
        void AddServerMessage(string message, long eventDate, long errorCount, string proprietaryErrorCode, ErrorSet errorSet)
        {
            ServerEvent serverEvent         = new ServerEvent();
            serverEvent.EventDate           = eventDate;
            serverEvent.ErrorCount          = errorCount;
            serverEvent.ErrorSet            = (long)errorSet;
            serverEvent.ProprietaryErrorCode= proprietaryErrorCode;
            serverEvent.MessageText         = SelrifenUtils.FromSelrifenDate(eventDate).ToString() + " " + message;
            ServerEvents.Add(serverEvent);
        }

        static BackupEvent CreateBackupEvent(string message, long eventDate, long errorCount, string proprietaryErrorCode, ErrorSet errorSet)
        {
            return new BackupEvent
            {
                MessageText             = message,
                EventDate               = eventDate,
                ErrorCount              = errorCount,
                ProprietaryErrorCode    = proprietaryErrorCode,
                ErrorSet                = (long)errorSet
            };
        }

        /// <summary>
        /// Handles one 9.x snapmirror.log line. The leading timestamp is stripped, the text before
        /// the first '[' is the operation type, and the relation GUID after the bracket is skipped.
        /// The remaining space-separated tokens carry key=value pairs, with the status at token
        /// index 3. Only ScheduledUpdate, ManualUpdate, StorageEfficientSnapshotRotation and
        /// CreateSnapshotDest lines are kept, and matching is case-insensitive.
        /// </summary>
        void ParseActivityLogV9(DateTime logTime, string line)
        {
            // Replace removes every match of the timestamp pattern (weekday, month, day, time,
            // zone, four-digit year) anywhere in the line, leaving the packed record text.
            string packedLog    = LineStartRegex.Replace(line, string.Empty);
            int firstColonIndex = packedLog.IndexOf(":");
            int firstBraceIndex = packedLog.IndexOf("[");
            int curIndex        = firstBraceIndex;
            // A '[' at position 0 or a ':' at position 0, or either one missing, gives no
            // operation type to read, so the line is dropped.
            if(firstBraceIndex <= 0 || firstColonIndex <= 0)
                return;
            if (firstColonIndex < firstBraceIndex)
                return;//These records have ZapiVersion in square brackets. SrcVserver, SrcVolume, Destl are null. These can be skipped.

            string logType = packedLog.Substring(0, firstBraceIndex);

            // Moves curIndex past the bracket, the 36-character GUID and the separators around it,
            // so the split below starts at the key=value tokens.
            ParseRelationGuid(packedLog, ref curIndex);
            //Clustered log file has more job types, scheduled update and manual update are of concern to us.
            if (!"ScheduledUpdate".Equals(logType, StringComparison.InvariantCultureIgnoreCase) 
                && !"ManualUpdate".Equals(logType, StringComparison.InvariantCultureIgnoreCase) 
                && !"StorageEfficientSnapshotRotation".Equals(logType, StringComparison.InvariantCultureIgnoreCase)
                && !"CreateSnapshotDest".Equals(logType, StringComparison.InvariantCultureIgnoreCase))
                return;
            string[] activityLogLine        = packedLog.Substring(curIndex).Split(new char[] { ' ' });
            // At least four tokens are needed, because the status is read from index 3.
            if (activityLogLine.Length < 4)
            {
                Logger.LogDebug("NetApp: Unexpected message format. Message discarded.");
                return;
            }
            int len                         = 3;
            string operationId              = GetParameterByName(activityLogLine, "Operation-Uuid");
            // The status token's value is the text after its '='; a status token without '=' would
            // throw here.
            string status                   = activityLogLine[len].Split(new char[] { '=' })[1];
            switch (status)
            {
                case "Start":
                    {
                    // Rotation operations are only remembered at Start; they never create a
                    // BackupJob, and their later lines are reported as server events.
                    if ("StorageEfficientSnapshotRotation".Equals(logType, StringComparison.InvariantCultureIgnoreCase))//No need to consider information messages
                    {
                        StorageEfficientSnapshotRotationOps.Add(operationId);
                        return;
                    }
                    else if ("CreateSnapshotDest".Equals(logType, StringComparison.InvariantCultureIgnoreCase))//No need to consider information messages
                    {
                        // CreateSnapshotDest ids are remembered so that a failed End line can be
                        // turned into a job even without a job-creating Start.
                        CreateSnapshotDestOps.Add(operationId);
                        return;
                    }

                    string sourcePath               = GetParameterByName(activityLogLine, "source");
                    string destPath                 = GetParameterByName(activityLogLine, "destination");
                    // The source must be in "client:target" form: the part before the first ':'
                    // becomes the client and the part after it becomes the target.
                    string client                   = sourcePath.Split(new char[] { ':' })[0];
                    string target                   = sourcePath.Split(new char[] { ':' })[1];

                    BackupJob snapmirrorJob         = new BackupJob();
                    snapmirrorJob.Key               = operationId;
                    snapmirrorJob.ClientName        = client;
                    snapmirrorJob.TargetName        = target;
                    snapmirrorJob.StartDate         = SelrifenUtils.ToSelrifenDate(logTime);
                    snapmirrorJob.QueuedDate        = snapmirrorJob.StartDate;
                    // FileCount -1 is the value used for jobs whose file count is not reported in
                    // this log.
                    snapmirrorJob.FileCount         = -1;
                    snapmirrorJob.ErrorSet          = (long)ErrorSet.BACKUP_NOT_AN_ERROR;
                    snapmirrorJob.ErrorCount        = 0;
                    snapmirrorJob.CanonicalType     = "Unknown";
                    snapmirrorJob.ProprietaryType   = "Unknown";
                    string snapMirrorConfigurationKey
                                                    = GetSnapMirrorConfigurationKey(sourcePath, destPath);
                    // Fills in policy, schedule, group, level, a Lag-Time extension and a target
                    // media operation from the relationship table, or "Unknown" values when the
                    // key is missing.
                    SetJobPropertiesFromSnapmirrorConfiguration(snapmirrorJob, snapMirrorConfigurationKey);
                    snapmirrorJob.Description = snapmirrorJob.Comment = "Operation Uuid: " + operationId;
                    Logger.LogDebug("NetApp: Job with key {0} created. Client={1}, Target={2}", snapmirrorJob.Key, snapmirrorJob.ClientName, snapmirrorJob.TargetName);
                    // The job stays in IncompleteJobs until its End line arrives; a Start with an
                    // id already present replaces the earlier open job.
                    IncompleteJobs[operationId]     = snapmirrorJob;
                    break;
                    }
                case "Info":
                    operationId                     = GetParameterByName(activityLogLine, "Operation-Uuid");
                    if (StorageEfficientSnapshotRotationOps.Contains(operationId))
                    {
                        // Tokens from index 4 onward are the free-text part of an Info line,
                        // joined back with single spaces.
                        string message      = string.Join(" ", activityLogLine.Skip(4));
                        AddServerMessage(message, SelrifenUtils.ToSelrifenDate(logTime));
                    }
                    else if (IncompleteJobs.ContainsKey(operationId))
                    {
                        BackupJob parentJob = IncompleteJobs[operationId];
                        string message      = string.Join(" ", activityLogLine.Skip(4));
                        // Info events on a job are dated at the job's start time, not at the Info
                        // line's own time.
                        AddInfoMessage(parentJob, message, parentJob.StartDate.Value);
                    }
                    break;
                case "End":
                    operationId     = GetParameterByName(activityLogLine, "Operation-Uuid");
                    // The branches are tried in order, so a rotation id is handled before any
                    // CreateSnapshotDest or open-job check, even if the same id also appears
                    // there.
                    if (StorageEfficientSnapshotRotationOps.Contains(operationId))
                    {
                        string result = GetParameterByName(activityLogLine, "status");
                        if ("Failure".Equals(result, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // The greedy ".+" captures everything after the first "message=" to
                            // the end of the line, including any later key=value text.
                            Regex messageRegex              = new Regex(@"message=(?<messageText>.+)");
                            Match captureMessage            = messageRegex.Match(packedLog);
                            if (captureMessage.Success)
                            {
                                Group stderrMessageGroup = captureMessage.Groups["messageText"];
                                if (stderrMessageGroup != null)
                                {
                                    // A failed rotation is recorded as a server-level error with
                                    // count 1 in BACKUP_GROUP_ERROR.
                                    AddServerMessage(stderrMessageGroup.Value, SelrifenUtils.ToSelrifenDate(logTime), 1, string.Empty, ErrorSet.BACKUP_GROUP_ERROR);
                                }
                            }
                        }
                        // The id is removed whether the rotation succeeded or failed, so a
                        // repeated End line for it falls through to the other branches.
                        StorageEfficientSnapshotRotationOps.Remove(operationId);
                    }
                    else if(CreateSnapshotDestOps.Contains(operationId) && !IncompleteJobs.ContainsKey(operationId))//there is no start message for createSnapshotDest job
                    {
                        string result = GetParameterByName(activityLogLine, "status");
                        if ("Failure".Equals(result, StringComparison.InvariantCultureIgnoreCase))
                        {
                            Regex messageRegex      = new Regex(@"message=(?<messageText>.+)");
                            Match captureMessage    = messageRegex.Match(packedLog);
                            if (captureMessage.Success)
                            {
                                Group stderrMessageGroup = captureMessage.Groups["messageText"];
                                if (stderrMessageGroup != null)
                                {
                                    string sourcePath               = GetParameterByName(activityLogLine, "source");
                                    string destPath                 = GetParameterByName(activityLogLine, "destination");
                                    string client                   = sourcePath.Split(new char[] { ':' })[0];
                                    string target                   = sourcePath.Split(new char[] { ':' })[1];
                                    string snapMirrorConfigurationKey = GetSnapMirrorConfigurationKey(sourcePath, destPath);
                                    // A failed CreateSnapshotDest without a Start job becomes a
                                    // zero-duration, zero-byte job that carries one error; a
                                    // successful one records nothing.
                                    BackupJob failedEmptyJob        = CreateFailedEmptyJob(SelrifenUtils.ToSelrifenDate(logTime), operationId, client, target, stderrMessageGroup.Value, snapMirrorConfigurationKey);
                                    SnapmirrorJobs[operationId]     = failedEmptyJob;
                                }
                            }
                        }
                        CreateSnapshotDestOps.Remove(operationId);
                    }
                    else if (IncompleteJobs.ContainsKey(operationId))
                    {
                        BackupJob snapmirrorJob         = IncompleteJobs[operationId];
                        // Duration is the End line's time minus the job's start, both in the
                        // Selrifen date representation.
                        snapmirrorJob.JobDuration       = SelrifenUtils.ToSelrifenDate(logTime) - snapmirrorJob.StartDate;
                        snapmirrorJob.GroupDate         = snapmirrorJob.StartDate;
                        snapmirrorJob.GroupDuration     = snapmirrorJob.JobDuration;
                        string secondsElapsed           = GetParameterByName(activityLogLine, "bytes_transferred");
                        // bytes_transferred becomes ByteCount, and an absent value counts as 0. A
                        // non-numeric value makes long.Parse throw, which stops the whole parse.
                        snapmirrorJob.ByteCount         = long.Parse(string.IsNullOrEmpty(secondsElapsed) ? "0" : secondsElapsed);
                        string result                   = GetParameterByName(activityLogLine, "status");
                        if("Failure".Equals(result, StringComparison.InvariantCultureIgnoreCase))
                        {
                            Regex messageRegex              = new Regex(@"message=(?<messageText>.+)");
                            Match captureMessage            = messageRegex.Match(packedLog);
                            if(captureMessage.Success)
                            {
                                Group stderrMessageGroup = captureMessage.Groups["messageText"];
                                if (stderrMessageGroup != null)
                                {
                                    // Only a Failure status adds an error event, and that event is
                                    // dated at the job's start time.
                                    AddErrorMessage(snapmirrorJob, stderrMessageGroup.Value, snapmirrorJob.StartDate.Value, 1, string.Empty);
                                }
                            }
                        }
                        string destPath                 = GetParameterByName(activityLogLine, "destination");
                        // The destination is split on ':' into filer and path; the path part is
                        // passed twice to AddMediaOperation.
                        AddMediaOperation(logTime, snapmirrorJob, destPath.Split(new char[] { ':' })[0], destPath.Split(new char[] { ':' })[1], destPath.Split(new char[] { ':' })[1]);
                        // Completing a job moves it from IncompleteJobs to SnapmirrorJobs under
                        // the same operation id; a job whose End line never appears stays in
                        // IncompleteJobs.
                        SnapmirrorJobs[snapmirrorJob.Key]       = snapmirrorJob;
                        IncompleteJobs.Remove(snapmirrorJob.Key);
                    }
                    break;
            }
        }

        /// <summary>
        /// Copies relationship settings onto a job. On a hit, the group name is
        /// Policy_Schedule_PolicyType; for example, policy "p1", schedule "hourly" and type "XDP"
        /// give "p1_hourly_XDP", and the level comes from the policy type. On a miss, every name
        /// becomes "Unknown" and the level comes from "unknown".
        /// </summary>
        void SetJobPropertiesFromSnapmirrorConfiguration(BackupJob job, string snapMirrorConfigurationKey)
        {
            if(SnapMirrorConfigItemsDict.ContainsKey(snapMirrorConfigurationKey))
            {
                SnapMirrorConfigItem configItem     = SnapMirrorConfigItemsDict[snapMirrorConfigurationKey];
                job.PolicyName                      = configItem.Policy;
                job.ScheduleName                    = configItem.Schedule;
                job.GroupName                       = configItem.Policy + "_" + configItem.Schedule +"_" + configItem.PolicyType;
                var level                           = SnapMirrorUtils.GetBackupLevel(configItem.PolicyType);
                job.LevelName                       = configItem.PolicyType;
                job.LevelCode                       = level.LevelCode;
                job.CanonicalLevel                  = level.CanonicalName;
                
                BackupJobExtension backupJobExtension   = new BackupJobExtension();
                backupJobExtension.ColumnName       = "Lag-Time";
                backupJobExtension.JobKey           = job.Key;
                // Lag time is reported only for healthy relationships; an unhealthy one gets an
                // empty Lag-Time value.
                if(string.IsNullOrEmpty(configItem.UnhealthyReason))
                {
                    backupJobExtension.ColumnValue  = configItem.LagTime;
                }
                else
                {
                    backupJobExtension.ColumnValue  = "";//Safe in the false scenario
                }
                job.BackupJobExtension.Add(backupJobExtension);

                //Add target media op
                job.MediaOps.Add(job.MediaOps.Count.ToString(), new MediaOperation
                {
                    JobKey              = job.Key,
                    DeviceName          = configItem.DestinationPath,
                    MediaServerName     = job.GroupName,
                    LibraryName         = "n/a",
                    VolumeName          = "n/a",
                    Operation           = "Write",
                    StartDate           = job.StartDate,
                    Duration            = job.JobDuration,
                });
                if(!string.IsNullOrEmpty(configItem.UnhealthyReason))
                {
                    // An unhealthy relationship adds one error event to the job, but this method
                    // does not change the job's own ErrorCount or ErrorSet.
                    BackupEvent unhealthyEvent      = new BackupEvent
                    {
                        MessageText                 = "Unhealthy reason: " + configItem.UnhealthyReason,
                        EventDate                   = job.StartDate,
                        ErrorCount                  = 1,
                        ProprietaryErrorCode        = string.Empty,
                        ErrorSet                    = (long)ErrorSet.BACKUP_GROUP_ERROR,
                    };
                    job.BackupEvent.Add(unhealthyEvent);
                }
            }
            else
            {
                Logger.LogError("NetApp: SnapMirror configuration with key " + snapMirrorConfigurationKey + " not found");
                job.PolicyName                      = "Unknown";
                job.ScheduleName                    = "Unknown";
                job.GroupName                       = "Unknown";
                var level                           = SnapMirrorUtils.GetBackupLevel("unknown");
                job.LevelName                       = level.LevelName;
                job.LevelCode                       = level.LevelCode;
                job.CanonicalLevel                  = level.CanonicalName;

                BackupJobExtension backupJobExtension   = new BackupJobExtension();
                backupJobExtension.ColumnName       = "Lag-Time";
                backupJobExtension.JobKey           = job.Key;
                backupJobExtension.ColumnValue      = "";
                job.BackupJobExtension.Add(backupJobExtension);

                //Add target media op
                job.MediaOps.Add(job.MediaOps.Count.ToString(), new MediaOperation
                {
                    JobKey              = job.Key,
                    DeviceName          = "n/a",
                    MediaServerName     = job.GroupName,
                    LibraryName         = "n/a",
                    VolumeName          = "n/a",
                    Operation           = "Write",
                    StartDate           = job.StartDate,
                    Duration            = job.JobDuration
                });
            }
        }

        /// <summary>
        /// Builds a finished job for an operation that only failed: error set BACKUP_GROUP_ERROR,
        /// error count 1, duration 0, byte count 0, configuration applied, and one error event
        /// carrying the failure text.
        /// </summary>
        private BackupJob CreateFailedEmptyJob(long jobStartDate, string jobKey, string client, string target, string errorMessage, string snapMirrorConfigurationKey)
        {
            BackupJob newJob                    = new BackupJob();
            newJob.Key                          = jobKey;
            newJob.ClientName                   = client;
            newJob.TargetName                   = target;
            newJob.StartDate                    = jobStartDate;
            newJob.QueuedDate                   = newJob.StartDate;
            newJob.FileCount                    = -1;
            newJob.ErrorSet                     = (long)ErrorSet.BACKUP_GROUP_ERROR;
            newJob.ErrorCount                   = 1;
            newJob.CanonicalType                = "Unknown";
            newJob.ProprietaryType              = "Unknown";
            // Configuration is applied before JobDuration is set to 0, so the media operation
            // added by it reads the job's duration as it stands at that moment.
            SetJobPropertiesFromSnapmirrorConfiguration(newJob, snapMirrorConfigurationKey);
            newJob.Description = newJob.Comment = "Operation Uuid: " + jobKey;
            newJob.JobDuration                  = 0;
            newJob.GroupDate                    = newJob.StartDate;
            newJob.GroupDuration                = newJob.JobDuration;
            newJob.ByteCount                    = 0;
            // The event's ErrorSet comes from KnownMessages, so it can differ from the job-level
            // BACKUP_GROUP_ERROR set above.
            AddErrorMessage(newJob, errorMessage, newJob.StartDate.Value, 1, string.Empty);
            return newJob;

        }

        /// <summary>
        /// Handles one 8.x snapmirror.log line. After the fixed-width 29-character timestamp, it
        /// expects "Type[...] GUID" followed by status=, source=, destination=, a result and an
        /// optional byte count as space-separated key=value tokens. Any job it touches gets the raw
        /// line as an event.
        /// </summary>
        void ParseActivityLog(DateTime logTime, string line)
        {
            string activityLogMessage               = line.Substring(29);

            Logger.LogDebug("NetApp: Parsing " + activityLogMessage);
            int firstColonIndex     = activityLogMessage.IndexOf(":");
            int firstBraceIndex     = activityLogMessage.IndexOf("[");
            int curIndex            = firstBraceIndex;

            //ignore create, enable and delete lines
            if (activityLogMessage.Contains("Create") || activityLogMessage.Contains("enable") || activityLogMessage.Contains("Delete"))
            {
                    return;
            }

            // When a ':' comes before the first '[', the line has no bracketed type and produces
            // no job.
            if (firstColonIndex < firstBraceIndex)
            //There are activity log lines without V formatted type part
            {
                string messageType          = activityLogMessage.Substring(0, firstColonIndex);
                ParseServiceJob();
                return;
            }

            string logType                  = activityLogMessage.Substring(0, firstBraceIndex);
            
            ParseRelationGuid(activityLogMessage, ref curIndex);

            string[] activityLogLine = activityLogMessage.Substring(curIndex).Split(' ');
            if(activityLogLine.Length < 3)
            {
                Logger.LogDebug("NetApp: Unexpected message format. Message discarded.");
                return;
            }

            // Token 0 holds the status; tokens 1 and 2 hold the source and destination values
            // after '='.
            string status       = activityLogLine[0].Split(new char[] { '=' })[1];
            BackupJob Job       = null;
            switch (status)
            {
                case "Start":
                    {
                        string sourcePath       = activityLogLine[1].Split(new char[] { '=' })[1];
                        string destPath         = activityLogLine[2].Split(new char[] { '=' })[1];
                        // At Start, the source splits into filer and path, and GetJob is given the
                        // full destination string.
                        Job                     = GetJob(logTime, sourcePath.Split(new char[] { ':' })[0], sourcePath.Split(new char[] { ':' })[1], destPath, true, false);
                        if (Job == null)
                            return;
                        Job.JobDuration         = SelrifenUtils.ToSelrifenDate(logTime) - Job.StartDate;
                        break;
                    }
                case "Info":
                    break;
                case "End":
                    {
                        // End lines need at least four tokens, because the result is read from
                        // index 3.
                        if (activityLogLine.Length < 4)
                            break;
                        string result = activityLogLine[3].Split(new char[] { '=' })[1];
                        // Only successful ScheduledUpdate ends produce a job here; the type
                        // comparison is case-sensitive, and failures are left to the error log.
                        if ("ScheduledUpdate".Equals(logType) && !"Failure".Equals(result))
                        {
                            string sourcePath   = activityLogLine[1].Split(new char[] { '=' })[1];
                            string destPath     = activityLogLine[2].Split(new char[] { '=' })[1];
                            // The optional fifth token holds the transferred byte count; when it
                            // is absent the empty string fails to convert, which is caught and
                            // logged, and ByteCount is left unchanged.
                            string errorCode    = activityLogLine.Length > 4 ? activityLogLine[4].Split(new char[] { '=' })[1] : "";
                            Job                 = GetJob(logTime, sourcePath.Split(new char[] { ':' })[0], sourcePath.Split(new char[] { ':' })[1], destPath.Split(new char[] { ':' })[0], true, false);
                            if (Job == null)
                                return;
                            Job.JobDuration     = SelrifenUtils.ToSelrifenDate(logTime) - Job.StartDate;

                            try
                            {
                                Job.ByteCount   = Convert.ToInt64(errorCode);
                            }
                            catch (FormatException)
                            {
                                Logger.LogError("Failed to parse bytecount");
                            }
                            AddMediaOperation(logTime, Job, destPath.Split(new char[] { ':' })[0], destPath.Split(new char[] { ':' })[1], destPath.Split(new char[] { ':' })[1]);
                        }
                        break;
                    }
                default:
                    break;
            }
            // Every line that produced a job adds an event holding the raw message, with the
            // status as its comment and a 1-based ordinal that continues the job's existing
            // events.
            if (Job != null)
            {
                BackupEvent BackupEvent = new BackupEvent();
                BackupEvent.JobKey      = Job.Key;
                BackupEvent.EventDate   = SelrifenUtils.ToSelrifenDate(logTime);
                BackupEvent.MessageText = activityLogMessage;
                BackupEvent.Comment     = status;
                BackupEvent.Ordinal     = Job.BackupEvent.Count + 1;
                Job.BackupEvent.Add(BackupEvent);
            }
        }
        /// <summary>
        /// Reads the 36-character GUID starting two characters past the first ']' at or after
        /// curIndex, then moves curIndex past it. Example: with ']' at 20, the GUID spans 22 to 57
        /// and curIndex becomes 59, skipping one separator after the GUID.
        /// </summary>
        string ParseRelationGuid(string message, ref int curIndex)
        {
            int relationIndex   = message.IndexOf("]", curIndex);
            string relationGuid = message.Substring(relationIndex + 2, 36);
            curIndex            = relationIndex + 37 + 2;
            return relationGuid;
        }

        void ParseServiceJob()
        {
        }

        /// <summary>
        /// Reads snapmirrorerror.log after the activity log. A line tagged "k of N log entries"
        /// starts a set: it and the next N-1 lines are read together and handled by ParseEntrySet,
        /// and untagged lines are handled one at a time. Lines whose timestamp does not parse are
        /// skipped.
        /// </summary>
        void ParseErrorLog()
        {
            using (var reader = new StreamReader(Path.Combine(LogFilesDirectory, "snapmirrorerror.log")))
            {
                while (!reader.EndOfStream)
                {
                    // Each message or entry set gets its own ClusteredErrorMessage, so nothing
                    // parsed from one set carries over to the next.
                    ClusteredErrorMessage msg   = new ClusteredErrorMessage();
                    string line                 = reader.ReadLine();
                    DateTime logTime;
                    if (!TryParseLogTime(line, out logTime))
                    {
                        Logger.LogDebug("NetApp: Line ignored: {0}", line);
                        continue;
                    }
                    // FindEntrySet returns N from the tag, or -1 without one. For example, "1 of 7
                    // log entries" gives 6 here, so six more lines are read for a seven-line set.
                    // No tag gives -2, which is handled as a single message.
                    int entrysetno = FindEntrySet(line) - 1;
                    if (entrysetno < 0)
                    {
                        ParseSingleMessage(logTime, line, msg);
                    }
                    else
                    {
                        List<string> entrySet   = new List<string>();
                        entrySet.Add(line);
                        // The loop also stops at end of file, so a truncated last set can hold
                        // fewer lines than its tag says.
                        for (; entrysetno > 0 && !reader.EndOfStream; entrysetno--)
                            entrySet.Add(reader.ReadLine());
                        ParseEntrySet(logTime, entrySet, msg);
                    }
                }
            }
        }

        /// <summary>
        /// Regex.Split with a capturing group keeps the captured "k of N log entries" text at index
        /// 1, and its third space-separated word is N.
        /// </summary>
        int FindEntrySet(string line)
        {
            int messageNumber = -1;
            Regex MultiEntrySetCheckRegex = new Regex("([0-9]+ of [0-9]+ log entries)");
            if (MultiEntrySetCheckRegex.IsMatch(line))
            {
                messageNumber   = Convert.ToInt32(MultiEntrySetCheckRegex.Split(line)[1].Split(' ')[2]);
            }
            return messageNumber;
        }
        /// <summary>
        /// Failed to update relationship information since it does not exist in a quiesced or broken-off state
        /// </summary>
        /// <param name="logTime"></param>
        /// <param name="line"></param>
        /// <param name="msg"></param>
        void ParseSingleMessage(DateTime logTime, string line, ClusteredErrorMessage msg)
        {
            string logType, relationGuid;
            ParseStandardInfo(line, out logType, out relationGuid);
            string message          = "";
            long errorSet           = 0;
            string errorCode        = "";
            int failureIndex        = -1;
            char msgKeyValueDelim   = '=';
            // The relationship-update failure text is taken after "Reason:" using ':' as the
            // separator; other messages are taken after "Msg=" using '='. In both cases the text
            // stops at the next separator character.
            if (line.Contains("Failed to update relationship information."))
            {
                failureIndex        = line.IndexOf("Reason: ");
                msgKeyValueDelim    = ':';
            }
            else
            {
                failureIndex        = line.IndexOf("Msg=");
            }
            // The marker must be found past position 0; otherwise the message stays empty and
            // msg.Info is not set.
            if (failureIndex > 0)
            {
                message             = line.Substring(failureIndex).Split(msgKeyValueDelim)[1];
                msg.Info            = message;
                Logger.LogDomError(message);
            }
            // The "Error: " prefix is added before matching against ClusteredErrorMapping
            // patterns; with no match, the set stays BACKUP_NOT_AN_ERROR.
            DecodeErrorSet("Error: " + msg.Info, out errorSet, out errorCode);
            int errorCount          = 1;
            BackupJob Job           = GetJob(logTime, msg.SrcFiler, msg.SrcPath, msg.DestFiler, true, false);
            AdjustAndAppendJob(Job);
            // The error count and error set accumulate on the job: the count is incremented and
            // the set is OR-ed in, so repeated errors add up.
            Job.ErrorCount          = Job.ErrorCount + errorCount;
            Job.ErrorSet            = Job.ErrorSet | errorSet;
            BackupEvent be          = new BackupEvent();
            be.JobKey               = Job.Key;
            be.ErrorCount           = errorCount;
            be.ErrorSet             = errorSet;
            be.EventDate            = SelrifenUtils.ToSelrifenDate(logTime);
            be.MessageText          = message;
            be.Comment              = msg.Operation;
            be.ProprietaryErrorCode = errorCode;
            be.Ordinal              = Job.BackupEvent.Count + 1;
            Job.BackupEvent.Add(be);
        }

        /// <summary>
        /// Recognises an entry set by its line count alone. A seven-line set is an aborted transfer
        /// whose source and destination come from the first two lines; a five-line set fills msg
        /// but links no job, and every other count is ignored.
        /// </summary>
        void ParseEntrySet(DateTime logTime, List<string> EntrySet, ClusteredErrorMessage msg)
        {
            string firstLine = EntrySet[0];
            Logger.LogDebug("NetApp: Parsing " + firstLine);
            string logType, relationGuid;
            ParseStandardInfo(firstLine, out logType, out relationGuid);
            BackupJob job   = null;
            int errorCount  = 0;
            long errorSet   = 0;
            string errorCode = "";
            switch(EntrySet.Count)
            {
                case 7://SnapMirror aborted
                    {
                        ParseWithSrcDstInfo(EntrySet, msg);
                        // The aborted case uses a fixed info text as the lookup key for
                        // DecodeErrorSet, so its error set and code come from that mapping.
                        msg.Info        = "SM_REF_SNAP_UNKNOWN";
                        DecodeErrorSet("Error: " + msg.Info, out errorSet, out errorCode);
                        job             = GetJob(logTime, msg.SrcFiler, msg.SrcPath, msg.DestFiler, true, false);
                        errorCount      = 1;
                        AdjustAndAppendJob(job);
                        break;
                    }
                case 5:
                    {
                        msg.Operation   = "REPL_DATA";
                        msg.Info        = "couldn't take volume reference";
                        errorCount      = 1;
                        break;
                    }
                case 1://All REPL-REL messages
                    break;
                case 15://All REPL-DEL messages
                    break;
                case 19://Breaking a relation
                    break;
                default://We don't know if there are other message formats
                    break;

            }
            // Only the seven-line case assigns a job, so only aborted transfers add an error
            // event.
            if(job != null)
            {
                job.ErrorCount          = job.ErrorCount + errorCount;
                job.ErrorSet            = job.ErrorSet | errorSet;
                BackupEvent be          = new BackupEvent();
                be.JobKey               = job.Key;
                be.ErrorCount           = errorCount;
                be.ErrorSet             = errorSet;
                be.EventDate            = SelrifenUtils.ToSelrifenDate(logTime);
                be.MessageText          = msg.Info;
                be.Comment              = msg.Operation;
                be.ProprietaryErrorCode = errorCode;
                be.Ordinal              = job.BackupEvent.Count + 1;
                job.BackupEvent.Add(be);
            }
        }

        /// <summary>
        /// Returns the first mapping in ClusteredErrorMappings whose pattern appears as a plain
        /// substring of the reason, so the list order decides ties. With no match, the results are
        /// BACKUP_NOT_AN_ERROR and an empty code.
        /// </summary>
        protected void DecodeErrorSet(string reason, out long errorSet, out string errorCode)
        {
            errorCode               = "";
            errorSet                = (long)ErrorSet.BACKUP_NOT_AN_ERROR;
            
            foreach (ClusteredErrorInfo errorDetail in ClusteredErrorMapping.ClusteredErrorMappings)
            {
                if (reason.Contains(errorDetail.Pattern))
                {
                    errorSet        = (int)errorDetail.ErrorSet;
                    errorCode       = errorDetail.ErrorCode;
                    break;
                }
            }
            if (!string.IsNullOrEmpty(errorCode))
                Logger.LogDebug("NetApp: Error Assigned to the message. ErrorCode={0}, ErrorSet={1}", errorCode, errorSet);
        }

        protected void ParseWithSrcDstInfo(List<string> EntrySet, ClusteredErrorMessage msg)
        {
            string[] messageParts           = EntrySet[0].Substring(110).Split();
            msg.SrcPath                     = messageParts[1].Split(new char[] { ':' })[1];
            msg.SrcFiler                    = messageParts[1].Split(new char[] { ':' })[0];
            string[] initMessageParts       = EntrySet[1].Substring(110).Split();
            msg.DestPath                    = initMessageParts[1].Split(new char[] { ':' })[1];
            msg.DestFiler                   = initMessageParts[1].Split(new char[] { ':' })[0];

            msg.Operation                   = "Initialize";
        }

        /// <summary>
        /// Reads type and GUID at fixed offsets after the 29-character timestamp. For a REPL-
        /// record, the four characters after "REPL-" are the type and the GUID starts at offset 10;
        /// for an Initialize record, the first ten characters are the type and the GUID starts at
        /// offset 11. Otherwise both results are empty. The offsets assume the marker begins the
        /// trace text.
        /// </summary>
        private void ParseStandardInfo(string line, out string type, out string relationGuid)
        {
            string traceMessage            = line.Substring(29); //Going past the timestamp
            Regex rg = new Regex("REPL-[A-Z]+");
            if (rg.IsMatch(traceMessage))
            {
                type                = traceMessage.Substring(5, 4);
                relationGuid        = traceMessage.Substring(10, 36);
            }
            else if (traceMessage.Contains("Initialize"))
            {
                type                = traceMessage.Substring(0, 10);
                relationGuid        = traceMessage.Substring(11, 36);
            }
            else
            {
                type                = "";
                relationGuid        = "";
            }
        }

        /// <summary>
        /// Entry point. It stores the date range, loads the volume and schedule XML, then feeds
        /// each timestamped line of snapmirror.log to the parser for the detected format. In 8.x
        /// mode it then runs the error-log pass, which relies on the jobs built by the first pass.
        /// </summary>
        public override void Parse(DateTime startDate, DateTime endDate)
        {
            Logger.LogDomInfo("NetApp: Collecting backup jobs ended between " + startDate.ToString() + " and " + endDate.ToString());

            StartDate               = startDate;
            EndDate                 = endDate;
            try
            {
                // Missing or malformed XML only logs a warning, and parsing continues without
                // expiration data.
                VolumeInfo          = XElement.Parse(File.ReadAllText(Path.Combine(LogFilesDirectory, @"volumeinfo.xml")));
                ScheduleInfo        = XElement.Parse(File.ReadAllText(Path.Combine(LogFilesDirectory, @"scheduleinfo.xml")));
            }
            catch(Exception ex)
            {
                Logger.LogDebug(ex.ToString());
                Logger.LogDomWarn("NetApp: Volume and Schedule information are not available. Expiration date will not be populated");
            }

            using (var reader       = new StreamReader(Path.Combine(LogFilesDirectory, @"snapmirror.log")))
            {
                while (!reader.EndOfStream)
                {
                    string line             = reader.ReadLine();
                    DateTime logTime;
                    if (!TryParseLogTime(line, out logTime))
                    {
                        Logger.LogDebug("NetApp: Line ignored: {0}", line);
                        continue;
                    }
                    if (ClusterLogFileFormat == CLUSTER_LOG_FILE_FORMAT.VERSION_8_X)
                        ParseActivityLog(logTime, line);
                    else
                        ParseActivityLogV9(logTime, line);
                }
            }
            if (ClusterLogFileFormat == CLUSTER_LOG_FILE_FORMAT.VERSION_8_X)
                ParseErrorLog();
        }
        /// <summary>
        /// Parses the leading timestamp of a log line. On failure it returns false with logTime set
        /// to DateTime.MaxValue. It throws InvalidTimeZoneException when the zone token looks like
        /// an abbreviation but is not in NetAppTimeZoneAbbrs.
        /// </summary>
        public static bool TryParseLogTime(string line, out DateTime logTime)
        {
            logTime             = System.DateTime.MaxValue;
            // Lines shorter than 26 characters cannot hold a full timestamp.
            if (string.IsNullOrEmpty(line) || line.Length < 26)
                return false;
            int adjIndex        = 0;
            // The timestamp is taken to end at the first space at or after index 25. In a line
            // like "Fri Feb 21 04:16:37 PST 2020 info ...", that space is at index 28, giving the
            // first 28 characters.
            int timestampEnd    = line.IndexOf(" ", adjIndex + 25);
            if (timestampEnd < 0)
                timestampEnd    = line.Length;
            string timeStamp    = line.Substring(adjIndex, timestampEnd - adjIndex);
            // From index 20 the text is "zone year" in that example, so the first word is the zone
            // abbreviation, upper-cased before lookup.
            string tzData       = timeStamp.Substring(20);
            string tz           = tzData.Split()[0].ToUpperInvariant();
            string hostName     = tzData.Split()[1];

            Regex rg            = new Regex("[A-Z][A-Z][\\w]?[\\w]?", RegexOptions.IgnoreCase);
            // A token of two to four word characters that starts with two letters but has no
            // mapping is an error for the whole parse, not a skipped line.
            if(rg.Match(tz).Success && !NetAppTimeZoneAbbrs.ContainsKey(tz))
                throw new InvalidTimeZoneException(string.Format("Unrecognized timezone {0} in NetApp log. Please contact Selrifen support.", tz));
            
            if (!NetAppTimeZoneAbbrs.ContainsKey(tz))
                return false;
            // The abbreviation is replaced with its mapped value so that the zzz field of the
            // format can parse it.
            timeStamp = timeStamp.Replace(tz, NetAppTimeZoneAbbrs[tz]);

            //Example            Fri Feb 21 04:16:37 PST 2020 info scsi_passthrough_retries: scsi_passthrough_retries = 0x00000001, scsi_passthrough_max_retries = 0x00000002
            if (Parser.ParseDate(timeStamp, @"ddd MMM d H:mm:ss zzz yyyy", out logTime))
                return true;
            //Cluster logs don't contain year. we can add last year to it(always the previous year) to mitigate
            else if (Parser.ParseDate(timeStamp + " " + (DateTime.Now.Year - 1).ToString(), @"ddd MMM d H:mm:ss zzz yyyy", out logTime))
                return true;
            Logger.LogDebug("TryParseLogTime: Could not parse the string {0}", timeStamp);
            return false;
        }

        /// <summary>
        /// Matches weekday, month, day, hh:mm:ss, zone word, four-digit year and the following
        /// whitespace, which is the timestamp prefix of 9.x lines.
        /// </summary>
        private static readonly Regex LineStartRegex         = new Regex(@"\w+\s+\w+\s+\d+\s+\d{2}:\d{2}:\d{2}\s\w+\s\d{4}\s", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// Keys are regular expressions, not literal text, so '.' matches any character and "(.+)"
        /// matches any volume name. Messages that match none of them default to BACKUP_GROUP_ERROR.
        /// </summary>
        private static Dictionary<string, ErrorSet> KnownMessages = new Dictionary<string, ErrorSet>
        {
            { "Scheduled update was delayed because another SnapMirror operation for the relationship is in progress.", ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR},
            { "Source volume (.+) was not found. It may have been moved.", ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR },
        };

        /// <summary>
        /// Returns the ErrorSet of the first KnownMessages pattern that matches anywhere in the
        /// message, or BACKUP_GROUP_ERROR when none match; each call compiles a new Regex per key.
        /// </summary>
        static ErrorSet GetErrorSetForErrorMessage(string message)
        {
            ErrorSet errorSet = ErrorSet.BACKUP_GROUP_ERROR;

            foreach (var key in KnownMessages.Keys)
            {
                Regex regex     = new Regex(key);
                if (regex.IsMatch(message))
                {
                    errorSet    = KnownMessages[key];
                    break;
                }
            }
            return errorSet;
        }

        /// <summary>
        /// One parsed row of snapmirror_show.out; UnhealthyReason is null for a healthy
        /// relationship, and LagTime is the row's last column.
        /// </summary>
        class SnapMirrorConfigItem
        {
            public string SourcePath {get;set;}
            public string DestinationPath {get;set;}
            public string LagTime {get;set;}
            public string UnhealthyReason {get;set;}
            public string Policy {get;set;}
            public string PolicyType {get;set;}
            public string Schedule {get;set;}
        }
    }
}
