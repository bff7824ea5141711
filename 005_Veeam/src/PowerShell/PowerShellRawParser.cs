/*
 * Turns the pipe-delimited text lines produced by the PowerShell collection script into one
 * PowerShellParsedOutput. ParseRawOutput splits the text into trimmed lines and splits each line
 * on '|'. ParseRawLine dispatches on the first field's tag to a per-record parser. Each parser
 * fills a map or list on the shared parsed object, and most skip short or duplicate records rather
 * than throwing. The static helpers ParseInt, ParseLong and ParseDateTime fall back to 0, null and
 * DateTime.MinValue on bad text, so one malformed field never aborts the whole parse.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Selrifen.ManagedAPI;

namespace Veeam.PowerShell
{
    internal sealed class PowerShellRawParser
    {
        /// <summary>
        /// Collector that ParseOutput forwards to. It is set once by the constructor and is not
        /// null-checked, so a null owner only fails when ParseOutput is called.
        /// </summary>
        private readonly VeeamPowerShellCollector _owner;

        internal PowerShellRawParser(VeeamPowerShellCollector owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Does no parsing itself: every argument goes unchanged to the owner's ParseOutputCore, so
        /// any results land in the caller-supplied jobs and ipJobs dictionaries.
        /// </summary>
        internal void ParseOutput(
            string output,
            string serverName,
            DateTime startDate,
            DateTime endDate,
            bool inProgressOnly,
            Dictionary<Guid, BackupJob> jobs,
            Dictionary<string, InProgressBackupJob> ipJobs)
        {
            _owner.ParseOutputCore(output, serverName, startDate, endDate, inProgressOnly, jobs, ipJobs);
        }

        /// <summary>
        /// Builds a fresh result on each call. extendedDebugLogging only gates the DB* record
        /// types. A null output throws at the Split below.
        /// </summary>
        internal PowerShellParsedOutput ParseRawOutput(string output, bool extendedDebugLogging)
        {
            var parsed = new PowerShellParsedOutput();
            // Splitting on both '\r' and '\n' handles CRLF and LF alike; the empty entry between a
            // CR and LF pair is dropped by RemoveEmptyEntries.
            string[] lines = output.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string rawLine in lines)
            {
                string line = rawLine.Trim();
                // A one-character line cannot hold a tag plus a separator, so it is skipped before
                // splitting.
                if (line.Length < 2)
                    continue;

                // Split keeps empty fields, so "J|id||x" gives p[2] == "" and every later field
                // stays at its fixed position.
                string[] p = line.Split('|');
                ParseRawLine(parsed, line, p, extendedDebugLogging);
            }

            return parsed;
        }

        private static void ParseRawLine(
            PowerShellParsedOutput parsed,
            string line,
            string[] p,
            bool extendedDebugLogging)
        {
            // p[0] always exists because Split returns at least one element. Tags match
            // case-sensitively, and any unknown tag is ignored without logging.
            switch (p[0])
            {
                case "V":
                    ParseVersionRecord(parsed, p);
                    break;
                case "R":
                    ParseRepositoryRecord(parsed, p);
                    break;
                case "J":
                    ParseJobRecord(parsed, p);
                    break;
                case "S":
                    ParseSessionRecord(parsed, p);
                    break;
                case "L":
                    ParseLogRecord(parsed, p);
                    break;
                case "T":
                    ParseTaskRecord(parsed, p);
                    break;
                // ERR and DIAG only write to the log and leave the parsed result untouched; DIAG
                // logs the whole trimmed line, not the split fields.
                case "ERR":
                    ParseErrorRecord(p);
                    break;
                case "DIAG":
                    ParseDiagnosticRecord(line);
                    break;
                case "DBJOB":
                    ParseDebugJobRecord(parsed, p, extendedDebugLogging);
                    break;
                case "DBREPO":
                    ParseDebugRepositoryRecord(parsed, p, extendedDebugLogging);
                    break;
                case "DBSESS":
                    ParseDebugSessionRecord(parsed, p, extendedDebugLogging);
                    break;
                case "DBTASK":
                    ParseDebugTaskRecord(parsed, p, extendedDebugLogging);
                    break;
                case "BZ":
                    ParseRestorePointBytesRecord(parsed, p);
                    break;
            }
        }

        /// <summary>
        /// Each V record overwrites ProductVersion, so the last one in the output wins.
        /// </summary>
        private static void ParseVersionRecord(PowerShellParsedOutput parsed, string[] p)
        {
            if (p.Length > 1)
                parsed.ProductVersion = p[1];
        }

        private static void ParseRepositoryRecord(PowerShellParsedOutput parsed, string[] p)
        {
            if (p.Length < 4)
                return;

            string repoId = p[1].Trim();
            string repoName = p[2];
            // A type name in field 4 takes precedence over the number in field 3.
            // "R|id|Repo|3|LinuxLocal" yields 1, not 3. With field 4 empty, ParseInt("3") yields
            // 3. An unrecognised name yields 0 even when field 3 holds a number.
            int repoType = p.Length >= 5 && !string.IsNullOrEmpty(p[4])
                ? ParseRepoTypeByName(p[4])
                : ParseInt(p[3]);
            // Only the exact text "1" counts as reliable; "True" or "yes" give false.
            bool isTargetTypeReliable = p.Length >= 6 && p[5] == "1";
            string target = p.Length >= 7 ? p[6] : string.Empty;

            // An empty id, the all-zero GUID string, or an id already seen is ignored, so the
            // first R record for each id is the one kept.
            if (!string.IsNullOrEmpty(repoId)
                && repoId != "00000000-0000-0000-0000-000000000000"
                && !parsed.RepoById.ContainsKey(repoId))
            {
                parsed.RepoById[repoId] = new RepoInfo(repoName, repoType, isTargetTypeReliable, target);
            }
        }

        private static void ParseJobRecord(PowerShellParsedOutput parsed, string[] p)
        {
            if (p.Length < 3)
                return;

            string jobId = p[1];
            string repoId = p[2].Trim();
            // JobToRepoId also serves as the seen-set: a repeated job id skips the whole record,
            // so every job map holds values from the first record only. An empty repo id is still
            // stored.
            if (string.IsNullOrEmpty(jobId) || parsed.JobToRepoId.ContainsKey(jobId))
                return;

            parsed.JobToRepoId[jobId] = repoId;

            // BuildScheduleName falls back to "None" rather than an empty string, so a disabled or
            // schedule-less job is stored as "None".
            string scheduleName = BuildScheduleName(p);
            if (!string.IsNullOrEmpty(scheduleName))
                parsed.JobScheduleMap[jobId] = scheduleName;

            bool scheduleEnabled;
            // Accepts True/False in any case as well as 1/0. Any other text adds no entry, so a
            // missing key means the enabled state is unknown.
            if (p.Length >= 15 && TryParseBool(p[14], out scheduleEnabled))
                parsed.JobScheduleEnabledMap[jobId] = scheduleEnabled;

            // Any text other than "True" (in any case), including "1", stores false.
            if (p.Length >= 5)
                parsed.JobEncryptedMap[jobId] = string.Equals(p[4], "True", StringComparison.OrdinalIgnoreCase);
            if (p.Length >= 6 && !string.IsNullOrEmpty(p[5]))
                parsed.JobIdMap[jobId] = p[5];
            if (p.Length >= 7 && !string.IsNullOrEmpty(p[6]))
                parsed.JobTypeIntMap[jobId] = p[6];

            // Only a positive count is stored, so a missing key means no usable retention value
            // was found.
            int retention = ParseRetentionDays(p);
            if (retention > 0)
                parsed.JobRetainDaysMap[jobId] = retention;

            if (p.Length >= 19 && !string.IsNullOrEmpty(p[18]))
                parsed.JobCompressionMap[jobId] = p[18];
            if (p.Length >= 20 && !string.IsNullOrEmpty(p[19]))
                parsed.JobDedupMap[jobId] = p[19];
            if (p.Length >= 21 && !string.IsNullOrEmpty(p[20]))
                parsed.JobAlgoMap[jobId] = p[20];

            // Classification needs at least field 22; BuildJobClassification fills any later
            // missing fields with empty strings.
            if (p.Length >= 23)
                parsed.JobClassificationMap[jobId] = BuildJobClassification(p);
        }

        /// <summary>
        /// Precedence: a "False" in field 14 gives "None"; otherwise the template name in field 13
        /// beats the recurrent text in field 3; a parsable time in field 15 is appended. Example:
        /// p[13]="Everyday", p[15]="22:00" gives "Every day at 10:00 PM".
        /// </summary>
        private static string BuildScheduleName(string[] p)
        {
            string recurrentSchedule = p.Length >= 4 ? p[3] : string.Empty;
            string scheduleTemplateName = p.Length >= 14 ? p[13] : string.Empty;
            string scheduleEnabledText = p.Length >= 15 ? p[14] : string.Empty;
            string scheduleTimeText = p.Length >= 16 ? p[15] : string.Empty;

            // Only the literal text False short-circuits here. A "0" in the same field still
            // yields a schedule name, while TryParseBool records false in JobScheduleEnabledMap.
            if (string.Equals(scheduleEnabledText, "False", StringComparison.OrdinalIgnoreCase))
                return "None";

            string formattedSchedule = !string.IsNullOrWhiteSpace(scheduleTemplateName)
                ? NormalizeScheduleName(scheduleTemplateName)
                : NormalizeScheduleName(recurrentSchedule);
            if (string.IsNullOrWhiteSpace(formattedSchedule))
                return "None";

            string formattedTime = FormatScheduleTime(scheduleTimeText);
            if (!string.IsNullOrEmpty(formattedTime))
                return formattedSchedule + " at " + formattedTime;

            return formattedSchedule;
        }

        /// <summary>
        /// bool.TryParse accepts True and False case-insensitively and tolerates surrounding
        /// whitespace; "1" and "0" are added on top. A null value returns false, with result false.
        /// </summary>
        private static bool TryParseBool(string value, out bool result)
        {
            if (bool.TryParse(value, out result))
                return true;

            if (string.Equals(value, "1", StringComparison.OrdinalIgnoreCase))
            {
                result = true;
                return true;
            }

            if (string.Equals(value, "0", StringComparison.OrdinalIgnoreCase))
            {
                result = false;
                return true;
            }

            result = false;
            return false;
        }

        /// <summary>
        /// Only a known prefix is rewritten and the rest is kept: "WeekDays (Mon-Fri)" becomes
        /// "Weekdays (Mon-Fri)". Matching ignores case, but the replacement always has the fixed
        /// casing shown.
        /// </summary>
        private static string NormalizeScheduleName(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return string.Empty;

            string trimmed = value.Trim();

            if (trimmed.StartsWith("Everyday", StringComparison.OrdinalIgnoreCase))
                return "Every day" + trimmed.Substring("Everyday".Length);
            if (trimmed.StartsWith("WeekDays", StringComparison.OrdinalIgnoreCase))
                return "Weekdays" + trimmed.Substring("WeekDays".Length);
            if (trimmed.StartsWith("Week Days", StringComparison.OrdinalIgnoreCase))
                return "Weekdays" + trimmed.Substring("Week Days".Length);
            if (trimmed.StartsWith("SelectedDays", StringComparison.OrdinalIgnoreCase))
                return "Selected days" + trimmed.Substring("SelectedDays".Length);
            if (trimmed.StartsWith("Selected Days", StringComparison.OrdinalIgnoreCase))
                return "Selected days" + trimmed.Substring("Selected Days".Length);

            return trimmed;
        }

        /// <summary>
        /// Tries the invariant culture first, then the current culture. The output is always
        /// 12-hour with AM/PM, so "14:30" gives "2:30 PM". Unparsable text returns an empty string,
        /// so no " at" suffix is added.
        /// </summary>
        private static string FormatScheduleTime(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return string.Empty;

            DateTime parsed;
            if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out parsed) ||
                DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out parsed))
            {
                return parsed.ToString("h:mm tt", CultureInfo.InvariantCulture);
            }

            return string.Empty;
        }

        /// <summary>
        /// Four rules are tried in order and the first positive count wins. Example: p[6]="12003",
        /// p[7]="Cycles", p[8]="14" returns 14 even if p[21]="7". A zero, negative or non-numeric
        /// count falls through to the next rule, and 0 means none applied.
        /// </summary>
        private static int ParseRetentionDays(string[] p)
        {
            int retentionCount;
            if (p.Length >= 9 &&
                string.Equals(p[6], "12003", StringComparison.OrdinalIgnoreCase) &&
                string.Equals(p[7], "Cycles", StringComparison.OrdinalIgnoreCase) &&
                int.TryParse(p[8], out retentionCount) &&
                retentionCount > 0)
            {
                return retentionCount;
            }

            int syntheticCycleRetention;
            // All three text comparisons must match these literals exactly (case aside). The first
            // rule needs only nine fields, but this one needs twenty-seven.
            if (p.Length >= 27 &&
                string.Equals(p[7], "Cycles", StringComparison.OrdinalIgnoreCase) &&
                string.Equals(p[20], "Syntethic", StringComparison.OrdinalIgnoreCase) &&
                string.Equals(p[26], "VMware Backup", StringComparison.OrdinalIgnoreCase) &&
                int.TryParse(p[8], out syntheticCycleRetention) &&
                syntheticCycleRetention > 0)
            {
                return syntheticCycleRetention;
            }

            int weeklyWithDowCount;
            // The field 21 and field 17 fallbacks ignore the unit text in field 7.
            if (p.Length >= 22 && int.TryParse(p[21], out weeklyWithDowCount) && weeklyWithDowCount > 0)
                return weeklyWithDowCount;

            int primaryCount;
            if (p.Length >= 18 && int.TryParse(p[17], out primaryCount) && primaryCount > 0)
                return primaryCount;

            return 0;
        }

        /// <summary>
        /// Fields 22 to 28 map in order to the seven properties, and any that are missing become
        /// empty strings. The caller only invokes this with at least 23 fields, so JobTypeName is
        /// always taken from the record.
        /// </summary>
        private static JobClassification BuildJobClassification(string[] p)
        {
            return new JobClassification
            {
                JobTypeName = p.Length >= 23 ? p[22] : string.Empty,
                JobSourceType = p.Length >= 24 ? p[23] : string.Empty,
                BackupPlatform = p.Length >= 25 ? p[24] : string.Empty,
                JobTargetType = p.Length >= 26 ? p[25] : string.Empty,
                TypeToString = p.Length >= 27 ? p[26] : string.Empty,
                MetaFileName = p.Length >= 28 ? p[27] : string.Empty,
                RepositoryType = p.Length >= 29 ? p[28] : string.Empty
            };
        }

        /// <summary>
        /// Fields 0 to 11 are required; fields 12 to 19 are optional and read only when present, so
        /// shorter lines still parse. Sessions are not deduplicated, and a repeated id is added
        /// again.
        /// </summary>
        private static void ParseSessionRecord(PowerShellParsedOutput parsed, string[] p)
        {
            if (p.Length < 12)
                return;

            // ParseInt turns bad text into 0, while ParseLong turns it into null. So an optional
            // ratio is null when its field is absent but 0 when the field is present and
            // unparsable. AvgSpeed and InfoRead are null in both cases.
            var session = new SessionRecord
            {
                Id = p[1].Trim(),
                Name = p[2],
                CreationTime = ParseDateTime(p[3]),
                EndTime = ParseDateTime(p[4]),
                State = p[5],
                Result = p[6],
                JobType = ParseInt(p[7]),
                Algorithm = ParseInt(p[8]),
                InfoProcessed = ParseLong(p[9]),
                InfoTotal = ParseLong(p[10]),
                InfoTransferred = ParseLong(p[11]),
                Progress = p.Length >= 13 ? ParseInt(p[12]) : 0,
                DedupRatio = p.Length >= 14 ? (int?)ParseInt(p[13]) : null,
                CompressRatio = p.Length >= 15 ? (int?)ParseInt(p[14]) : null,
                AvgSpeed = p.Length >= 16 ? ParseLong(p[15]) : null,
                TotalObjects = p.Length >= 17 ? (int?)ParseInt(p[16]) : null,
                IsActiveFull = p.Length >= 18 && p[17] == "1",
                SessionRepoId = p.Length >= 19 ? p[18].Trim() : string.Empty,
                InfoRead = p.Length >= 20 ? ParseLong(p[19]) : null
            };

            parsed.Sessions.Add(session);
        }

        /// <summary>
        /// Groups log rows by trimmed session id, creating each list on first use. A row with no
        /// session id, or with both title and description empty, is dropped.
        /// </summary>
        private static void ParseLogRecord(PowerShellParsedOutput parsed, string[] p)
        {
            if (p.Length < 5)
                return;

            string sessionId = p[1].Trim();
            if (string.IsNullOrEmpty(sessionId))
                return;

            var log = new LogRecord
            {
                SessionId = sessionId,
                Time = ParseDateTime(p[2]),
                Status = p[3],
                Title = p[4],
                Description = p.Length >= 6 ? p[5] : string.Empty
            };

            if (string.IsNullOrEmpty(log.Title) && string.IsNullOrEmpty(log.Description))
                return;

            List<LogRecord> list;
            if (!parsed.LogsBySession.TryGetValue(sessionId, out list))
            {
                list = new List<LogRecord>();
                parsed.LogsBySession[sessionId] = list;
            }
            list.Add(log);
        }

        /// <summary>
        /// Task rows need 15 fields and are not deduplicated. An empty session id is not rejected,
        /// so such tasks are grouped under the "" key.
        /// </summary>
        private static void ParseTaskRecord(PowerShellParsedOutput parsed, string[] p)
        {
            if (p.Length < 15)
                return;

            string sessionId = p[1].Trim();
            var task = new TaskRecord
            {
                SessionId = sessionId,
                Id = p[2].Trim(),
                Name = p[3],
                VmDisplayName = p[4],
                ObjectName = p[5],
                HostNameCandidate = p[6],
                StartTime = ParseDateTime(p[7]),
                StopTime = ParseDateTime(p[8]),
                Status = p[9],
                IsFullMode = string.Equals(p[10], "True", StringComparison.OrdinalIgnoreCase),
                ProcessedSize = ParseLong(p[11]),
                TotalSize = ParseLong(p[12]),
                TransferredSize = ParseLong(p[13]),
                Reason = p[14],
                VmUuid = p.Length >= 16 ? p[15].Trim() : string.Empty
            };

            // Lists are created lazily, so TasksBySession only has keys for sessions that had at
            // least one task row.
            List<TaskRecord> list;
            if (!parsed.TasksBySession.TryGetValue(sessionId, out list))
            {
                list = new List<TaskRecord>();
                parsed.TasksBySession[sessionId] = list;
            }
            list.Add(task);
        }

        /// <summary>
        /// A bare "ERR" line with no further fields logs nothing. With three or more fields, only
        /// fields 1 and 2 are logged.
        /// </summary>
        private static void ParseErrorRecord(string[] p)
        {
            if (p.Length >= 3)
                Logger.LogDomWarn("Veeam PS script error [{0}]: {1}", p[1], p[2]);
            else if (p.Length >= 2)
                Logger.LogDomWarn("Veeam PS script error: {0}", p[1]);
        }

        private static void ParseDiagnosticRecord(string line)
        {
            Logger.LogDomInfo("Veeam PS timing: {0}", line);
        }

        /// <summary>
        /// Stored only when extended debug logging is on. The key is the untrimmed field 1, unlike
        /// the other debug records, and a later record with the same key overwrites the earlier
        /// one.
        /// </summary>
        private static void ParseDebugJobRecord(
            PowerShellParsedOutput parsed,
            string[] p,
            bool extendedDebugLogging)
        {
            if (!extendedDebugLogging || p.Length < 3 || string.IsNullOrEmpty(p[1]))
                return;

            // The stored value is whatever TryDecodeBase64 returns for field 2.
            parsed.DebugJobJsons[p[1]] = PowerShellCacheDebugService.TryDecodeBase64(p[2]);
        }

        private static void ParseDebugRepositoryRecord(
            PowerShellParsedOutput parsed,
            string[] p,
            bool extendedDebugLogging)
        {
            if (!extendedDebugLogging || p.Length < 3 || string.IsNullOrEmpty(p[1].Trim()))
                return;

            parsed.DebugRepoJsons[p[1].Trim()] = PowerShellCacheDebugService.TryDecodeBase64(p[2]);
        }

        private static void ParseDebugSessionRecord(
            PowerShellParsedOutput parsed,
            string[] p,
            bool extendedDebugLogging)
        {
            if (!extendedDebugLogging || p.Length < 3 || string.IsNullOrEmpty(p[1].Trim()))
                return;

            parsed.DebugSessionJsons[p[1].Trim()] = PowerShellCacheDebugService.TryDecodeBase64(p[2]);
        }

        /// <summary>
        /// Unlike the other debug records, several entries per session are kept, appended in output
        /// order.
        /// </summary>
        private static void ParseDebugTaskRecord(
            PowerShellParsedOutput parsed,
            string[] p,
            bool extendedDebugLogging)
        {
            if (!extendedDebugLogging || p.Length < 3 || string.IsNullOrEmpty(p[1].Trim()))
                return;

            string sessionId = p[1].Trim();
            List<string> list;
            if (!parsed.DebugTaskJsonsBySession.TryGetValue(sessionId, out list))
            {
                list = new List<string>();
                parsed.DebugTaskJsonsBySession[sessionId] = list;
            }
            list.Add(PowerShellCacheDebugService.TryDecodeBase64(p[2]));
        }

        /// <summary>
        /// Needs fields 0 to 8 and a non-blank job id; field 9 is optional. The three size fields
        /// become 0 when missing or unparsable, so a stored 0 may mean either an empty size or bad
        /// input.
        /// </summary>
        private static void ParseRestorePointBytesRecord(PowerShellParsedOutput parsed, string[] p)
        {
            if (p.Length < 9 || string.IsNullOrEmpty(p[1].Trim()))
                return;

            string jobId = p[1].Trim();
            List<RpBytesRecord> list;
            if (!parsed.RpBytesByJobId.TryGetValue(jobId, out list))
            {
                list = new List<RpBytesRecord>();
                parsed.RpBytesByJobId[jobId] = list;
            }
            list.Add(new RpBytesRecord(
                jobId,
                p[2],
                ParseDateTime(p[3]),
                ParseLong(p[4]).GetValueOrDefault(),
                ParseLong(p[5]).GetValueOrDefault(),
                ParseLong(p[6]).GetValueOrDefault(),
                ParseInt(p[7]),
                ParseInt(p[8]),
                p.Length >= 10 ? p[9] : string.Empty));
        }

        /// <summary>
        /// Null-safe through ?. and trims before parsing. " 42 " gives 42; "4.2", "" and
        /// "3000000000" (overflow) give 0.
        /// </summary>
        internal static int ParseInt(string s)
        {
            int v;
            return int.TryParse(s?.Trim(), out v) ? v : 0;
        }

        /// <summary>
        /// Returns null rather than 0 for blank or unparsable text, so callers can tell a missing
        /// value from a real zero. Overflow also yields null.
        /// </summary>
        internal static long? ParseLong(string s)
        {
            if (string.IsNullOrWhiteSpace(s))
                return null;
            long v;
            return long.TryParse(s.Trim(), out v) ? v : (long?)null;
        }

        /// <summary>
        /// Returns DateTime.MinValue for blank or unparsable text. A null format provider means the
        /// current culture is used. RoundtripKind keeps the zone marker: a "Z" value stays Utc, a
        /// "+02:00" value is read as Local and then converted, so two hours are subtracted. A value
        /// without any zone keeps its clock time and is only relabelled as Utc.
        /// </summary>
        internal static DateTime ParseDateTime(string s)
        {
            if (string.IsNullOrWhiteSpace(s))
                return DateTime.MinValue;

            DateTime value;
            if (!DateTime.TryParse(s.Trim(), null, DateTimeStyles.RoundtripKind, out value))
                return DateTime.MinValue;

            if (value.Kind == DateTimeKind.Local)
                return value.ToUniversalTime();
            if (value.Kind == DateTimeKind.Unspecified)
                return DateTime.SpecifyKind(value, DateTimeKind.Utc);
            return value;
        }

        /// <summary>
        /// The input is trimmed and matched case-sensitively. An empty or unknown name returns 0,
        /// the same value as "WinLocal", so 0 alone cannot tell them apart.
        /// </summary>
        private static int ParseRepoTypeByName(string typeName)
        {
            if (string.IsNullOrEmpty(typeName)) return 0;
            switch (typeName.Trim())
            {
                case "WinLocal":                  return 0;
                case "LinuxLocal":                return 1;
                case "CifsShare":                 return 2;
                case "DDBoost":                   return 3;
                case "Cloud":                     return 4;
                case "HPStoreOnce":               return 5;
                case "ExaGrid":                   return 6;
                case "Foreign":                   return 7;
                case "SanSnapshotOnly":           return 8;
                case "HPStoreOnceIntegration":    return 9;
                case "ExtendableRepository":      return 10;
                case "AmazonS3":                  return 11;
                case "AzureStorage":              return 12;
                case "AmazonS3Glacier":           return 13;
                case "AmazonS3Compatible":        return 14;
                case "Tape":                      return 15;
                case "AmazonS3External":          return 16;
                case "AzureStorageExternal":      return 17;
                case "Quantum":                   return 18;
                case "IbmCosS3":                  return 19;
                case "Nfs":                       return 20;
                case "AzureDataBox":              return 21;
                case "PlatformServiceExternal":   return 22;
                case "GoogleCloudStorage":        return 23;
                case "AzureArchiveStorage":       return 24;
                case "AmazonSnowball":            return 25;
                case "GoogleCloudStorageExternal":return 26;
                case "SmartObjectS3":             return 27;
                case "Infinidat":                 return 28;
                case "Fujitsu":                   return 29;
                case "PlatformServiceVmbApi":     return 30;
                case "AmazonS3GlacierExternal":   return 31;
                case "GoogleArchiveStorageExternal": return 32;
                case "AzureArchiveStorageExternal":  return 33;
                case "HPStoreOnceCloudBank":      return 34;
                case "LinuxHardened":             return 35;
                case "WasabiS3":                  return 36;
                default:                          return 0;
            }
        }
    }
}
