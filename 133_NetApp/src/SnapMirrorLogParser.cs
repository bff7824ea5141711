/*
 * Reads snapmirror.log from the repository working directory and turns its lines into backup jobs,
 * backup events and server events. Parse times each line with TryParseLogTime and uses its first
 * three characters as the line type. It sends the text from column 28 to ParseTargetActivity for
 * "tgt", to ParseDestActivity for "dst", and to ParseServerMessage for any other type. Target
 * lines set or clear the schedule held for each volume in VolScheduleMap, and later destination
 * lines read it for the schedule name and expiration date, so the order of lines matters. After
 * the last line, jobs whose last event is a sufficiently old Coalesce_end are also passed to
 * AdjustAndAppendJob.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using System.Xml.Linq;

using Selrifen.ManagedAPI;
using Ionic.Zlib;
using Newtonsoft.Json;

namespace NetApp
{
    internal class SnapMirrorLogParser : Parser
    {
        /// <summary>
        /// Maps a three-character line type to its handler; types not in the map go to
        /// ParseServerMessage.
        /// </summary>
        private Dictionary<string, ParseMethod> ParseMap;

        /// <summary>
        /// Sets the base-class state (Repository, LogFilesDirectory, Filers) and empty job and
        /// event collections; no log is read until Parse runs.
        /// </summary>
        public SnapMirrorLogParser(Repository r, string logFilesDirectory)
            : base()
        {
            Repository = r;
            LogFilesDirectory = logFilesDirectory;
            Filers = GetFilers();
            ParseMap = new Dictionary<string, ParseMethod>() {
                {"tgt", ParseTargetActivity},
                {"dst", ParseDestActivity},
            };

            this.SnapmirrorJobs = new Dictionary<string, BackupJob>();
            this.ServerEvents = new HashSet<ServerEvent>();
        }

        private delegate void ParseMethod(DateTime logTime, string message);

        /// <summary>
        /// Expects a volume, a colon-separated schedule token and a status: "vol1 x:15
        /// Target_start" maps vol1 to "15" in VolScheduleMap. A status containing Target_end or
        /// Target_fail removes the volume instead. The split is on single spaces, so a doubled
        /// space yields an empty token and shifts the positions. Every line that gets past the
        /// length check is also recorded as a "tgt" server event.
        /// </summary>
        private void ParseTargetActivity(DateTime logTime, string message)
        {
            Logger.LogDebug("NetApp: Parsing " + message);

            string[] tokens = message.Split(' ');

            if (tokens.Length < 3)
            {
                Logger.LogDebug("NetApp: Unexpected message format. Message discarded.");
                return;
            }

            string volumeName = tokens[0];
            string[] tokens1 = tokens[1].Split(':');
            // Only the part after the first colon of token 1 is kept as the schedule.
            string minutes = tokens1[1];

            string newStatus = tokens[2].Trim();

            if (newStatus.Contains("Target_end") || newStatus.Contains("Target_fail"))
            {
                Logger.LogDebug("NetApp: Resetting current schedule for '{0}'", volumeName);
                VolScheduleMap.Remove(volumeName);
            }
            else
            {
                Logger.LogDebug("NetApp: Setting current schedule for '{0}' to '{1}'", volumeName, minutes);
                VolScheduleMap[volumeName] = minutes;
            }

            this.ParseServerMessage(logTime, "tgt", message);
        }

        /// <summary>
        /// Builds one server event whose text is the message prefixed with its type. ErrorCount
        /// stays 0; only ErrorSet and the proprietary code come from the pattern match in
        /// DecodeErrorSet.
        /// </summary>
        protected void ParseServerMessage(DateTime logTime, string logType, string message)
        {
            long errorSet = 0;
            long errorCount = 0;
            string errorCode = "";

            this.DecodeErrorSet(message, out errorSet, out errorCode);

            ServerEvent serverEvent = new ServerEvent()
            {
                EventDate = logTime.ToSelrifenDate(),
                ErrorCount = errorCount,
                ErrorSet = errorSet,
                ProprietaryErrorCode = errorCode,
                MessageText = $"{logType} {message}"
            };

            ServerEvents.Add(serverEvent);
        }


        /// <summary>
        /// Looks up or creates the job through GetJob, passing whether the line is a Request and
        /// whether it is a retried one; a null job drops the line. Each handled line sets
        /// JobDuration to the time from StartDate to this line, so the last line seen fixes the
        /// duration.
        /// </summary>
        private void ParseDestActivity(DateTime logTime, string message)
        {
            Logger.LogDebug("NetApp: Parsing {0}", message);

            DstMessage m = new DstMessage(message);

            BackupJob job = GetJob(logTime, m.SrcFiler, m.SrcPath, m.DestFiler, m.Operation == "Request", m.Operation == "Request" && m.Info.StartsWith("Retry"));

            if (job == null)
            {
                return;
            }
            job.JobDuration = (logTime.ToSelrifenDate() - job.StartDate);

            int errorCount = 0;
            long errorSet = 0;
            string errorCode = "";


            switch (m.Operation)
            {
                case "Request":
                    // A retry leaves the level from the first request unchanged. An "Init..."
                    // request marks a full transfer (code 1), and any other request marks an
                    // incremental one (code 2).
                    if (!m.Info.StartsWith("Retry"))
                    {
                        string levelName = "Incremental";
                        if (m.Info.StartsWith("Init"))
                        {
                            levelName = "Full";
                        }

                        job.LevelCode = levelName == "Full" ? 1 : 2;
                        job.LevelName = levelName;
                        job.CanonicalLevel = levelName;
                        Logger.LogDebug("NetApp: Job {0}, LevelName={1}, LevelCode={2}, CanonicalLevel={3}", job.Key, job.LevelName, job.LevelCode, job.CanonicalLevel);
                    }

                    break;

                case "End":
                    // The "End" info begins with the transferred size, which is decoded and
                    // recorded together with a media operation on the destination.
                    job.ByteCount = DecodeByteCount(m.Info);
                    Logger.LogDebug("NetApp: Job {0}, ByteCount={1}", job.Key, job.ByteCount);
                    AddMediaOperation(logTime, job, m.DestFiler, m.DestPath, m.Volume);
                    break;

                case "Abort":
                case "Defer":
                case "Coalesce_fail":
                case "Rollback_fail":
                case "Target_fail":
                case "Quiesce_failed":
                    // A failure operation adds one error and decodes the error code from its info
                    // text. It also hands the job to AdjustAndAppendJob before the event below is
                    // recorded.
                    errorCount = 1;
                    DecodeErrorSet($"Error: {m.Info}", out errorSet, out errorCode);
                    this.AdjustAndAppendJob(job);
                    break;

                default:
                    break;
            }

            if (this.VolScheduleMap.ContainsKey(m.Volume))
            {
                // The ?? keeps a schedule and expiration date the job already has, so only the
                // first line seen while a schedule is active fills them. StartDate must have a
                // value at this point.
                job.ScheduleName = job.ScheduleName ?? this.VolScheduleMap[m.Volume];
                job.ExpirationDate = job.ExpirationDate ?? GetExpirationDate(job.StartDate.Value.FromSelrifenDate(), m.Volume, job.ScheduleName).ToSelrifenDate();
            }

            // Errors accumulate over the job's events: counts are added and error sets are OR-ed,
            // so sets 1 and then 4 give 5.
            job.ErrorCount = job.ErrorCount + errorCount;
            job.ErrorSet = job.ErrorSet | errorSet;

            // Ordinal numbers the job's events from 1 in the order they are added.
            BackupEvent evt = new BackupEvent()
            {
                JobKey = job.Key,
                ErrorCount = errorCount,
                ErrorSet = errorSet,
                EventDate = logTime.ToSelrifenDate(),
                MessageText = message,
                Comment = m.Operation,
                ProprietaryErrorCode = errorCode,
                Ordinal = (long)(job.BackupEvent.Count + 1),

            };

            // Events dated before the job start are dropped. A null StartDate or EventDate also
            // makes this comparison false, so such an event is not added.
            if (job.StartDate <= evt.EventDate)
            {
                job.BackupEvent.Add(evt);
            }

        }

        /// <summary>
        /// Reads "amount unit ..." and cuts the unit to two characters, so "512 KBytes" is passed
        /// as "512" and "KB". Fewer than two tokens, or a failed conversion, gives 0.
        /// </summary>
        private long DecodeByteCount(string info)
        {
            string[] tokens = info.Split(' ');
            if (tokens.Length < 2)
            {
                return 0;
            }
            long size = 0;
            bool success = SelrifenUtils.TryParseFileSize(tokens[0], tokens[1].Length > 2 ? tokens[1].Substring(0, 2) : tokens[1], out size);
            return success ? size : 0;
        }

        /// <summary>
        /// The first mapping in ErrorMapping.ErrorMappings whose pattern occurs in the text wins,
        /// so list order decides between overlapping patterns. With no match the outputs are 0 and
        /// an empty code.
        /// </summary>
        protected void DecodeErrorSet(string reason, out long errorSet, out string errorCode)
        {
            errorCode = string.Empty;
            errorSet = 0;
            foreach (var e in ErrorMapping.ErrorMappings)
            {
                if (reason.Contains(e.Pattern))
                {
                    errorSet = (int)e.ErrorSet;
                    errorCode = e.ErrorCode;
                    break;
                }
            }

            if (!String.IsNullOrEmpty(errorCode))
            {
                Logger.LogDebug("NetApp: Error Assigned to the message. ErrorCode={0}, ErrorSet={1}", errorCode, errorSet);
            }
        }

        /// <summary>
        /// Sets the time window and loads the optional volume and schedule XML. It then handles
        /// every timestamped line of the log in order before checking for Coalesce_end jobs.
        /// </summary>
        public override void Parse(DateTime startDate, DateTime endDate)
        {
            Logger.LogDomInfo("NetApp: Collecting backup jobs ended between " + startDate.ToString() + " and " + endDate.ToString());
            StartDate = startDate;
            EndDate = endDate;

            try
            {
                VolumeInfo = XElement.Parse(File.ReadAllText(Repository.WorkingDir + @"\volumeinfo.xml"));
                ScheduleInfo = XElement.Parse(File.ReadAllText(Repository.WorkingDir + @"\scheduleinfo.xml"));
            }
            catch (Exception ex)
            {
                // Missing or unreadable XML is only logged; parsing continues, and expiration
                // dates are not filled.
                Logger.LogDebug(ex.ToString());
                Logger.LogDomWarn("NetApp: Volume and Schedule information are not available. Expiration date will not be populated");
            }

            string logfile = Path.Combine(Repository.WorkingDir, @"snapmirror.log");
            using (var file = new StreamReader(logfile))
            {
                while (!file.EndOfStream)
                {
                    string line = file.ReadLine();
                    DateTime logTime = DateTime.MinValue;

                    // Lines without a readable timestamp are skipped. An unknown zone abbreviation
                    // that looks valid makes TryParseLogTime throw, which stops the whole parse.
                    if (!TryParseLogTime(line, out logTime))
                    {
                        Logger.LogDebug("NetApp: Line ignored: {0}", line);
                        continue;
                    }

                    string type = line.Substring(0, 3);
                    // Column 28 is where the message starts after the type and timestamp: "tgt Mon
                    // Jan 15 10:11:12 EST vol1 ..." leaves "vol1 ...".
                    string rest = line.Substring(28);

                    if (ParseMap.ContainsKey(type))
                    {
                        ParseMap[type](logTime, rest);
                    }
                    else
                    {
                        ParseServerMessage(logTime, type, rest);
                    }
                }
            }

            ProcessJobsWithCoalesceEnd();
        }

        /// <summary>
        /// The timestamp runs from column 4 to the first space at or after column 24, and its
        /// characters from offset 20 onward are the zone abbreviation. For "tgt Mon Jan 15 10:11:12
        /// EST vol1" this gives "Mon Jan 15 10:11:12 EST" and "EST". A known abbreviation is
        /// replaced from NetAppTimeZoneAbbrs before parsing. An unknown one containing two adjacent
        /// letters throws InvalidTimeZoneException, and any other unknown one returns false.
        /// </summary>
        public static bool TryParseLogTime(string line, out DateTime logTime)
        {
            // Callers see MaxValue on every false return.
            logTime = DateTime.MaxValue;

            if (string.IsNullOrEmpty(line) || line.Length < 25)
            {
                return false;
            }

            int start = 4;
            int end = line.IndexOf(' ', 24);
            if (end < 0)
            {
                end = line.Length;
            }


            var _ds = line.Substring(start, end - start);
            var tzAbbr = _ds.Substring(20).Trim().ToUpperInvariant();

            const string ZoneAbbrRegexStr = @"[A-Z][A-Z][\w]?[\w]?";
            var zoneAbbrRegex = new Regex(ZoneAbbrRegexStr, RegexOptions.IgnoreCase);

            if (zoneAbbrRegex.Match(tzAbbr).Success && !NetAppTimeZoneAbbrs.ContainsKey(tzAbbr))
            {
                throw new InvalidTimeZoneException(
                string.Format("Unrecognized timezone {0} in NetApp log. Please contact Selrifen support.", tzAbbr));
            }

            if (NetAppTimeZoneAbbrs.ContainsKey(tzAbbr))
            {
                _ds = _ds.Replace(tzAbbr, NetAppTimeZoneAbbrs[tzAbbr]);

                if (!ParseDate(_ds, "ddd MMM d H:mm:ss zzz", out logTime))
                {
                    // Retries with a year appended, set to the year before now, for stamps whose
                    // format needs an explicit year.
                    if (ParseDate(_ds + " " + (DateTime.Now.Year - 1), "ddd MMM d H:mm:ss zzz yyyy", out logTime)
                        == false)
                    {
                        Logger.LogDebug("TryParseLogTime: Could not parse the string {0}", _ds);
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }

            }

            return false;
        }

        private void ProcessJobsWithCoalesceEnd()
        {
            // Find jobs that ended with the comment "Coalesce_end", but don't have an entry making them out of the Destination section.

            foreach (var job in IncompleteJobs.Values)
            {
                ProcessJobWithCoalesceEnd(job);
            }
        }

        /// <summary>
        /// Appends a job only when its last event is Coalesce_end and that event is at least 15
        /// minutes before EndDate. With EndDate 12:00, an event at 11:50 is skipped and one at
        /// 11:40 is appended. A missing event date counts as MinValue, so it always qualifies.
        /// </summary>
        private void ProcessJobWithCoalesceEnd(BackupJob job)
        {
            if (job == null || job.BackupEvent == null)
            {
                return;
            }

            if (job.BackupEvent.Count == 0)
            {
                return;
            }

            var lastEvent = job.BackupEvent.Last();
            if (string.Compare(lastEvent.Comment, "Coalesce_end", System.StringComparison.InvariantCulture) != 0)
            {
                return;
            }

            var eventDate = !lastEvent.EventDate.HasValue ? DateTime.MinValue : lastEvent.EventDate.Value.FromSelrifenDate();
            if (new TimeSpan(0, 15, 0) > this.EndDate - eventDate)
            {
                return;
            }
            Logger.LogDebug("NetApp: Adding a job based on Coalesce_End criteria to the list of completed job .");
            AdjustAndAppendJob(job);
        }
    }
}
