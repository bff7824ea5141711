/*
 * Wraps one Job together with its parent job, root job, pool and backup job, and derives
 * backup-record fields from them. Most fields come straight from the job. Level, group, policy and
 * schedule names are cut out of command-line or message text, searching the job first, then the
 * parent, then the root, and the first match wins. A null parent or root is skipped, and a name
 * that stays unmatched falls back to "Unknown".
 */
using System;
using Selrifen.ManagedAPI;
using Networker.RestApi.Adapters;
using Networker.RestApi.Utils;
using Selrifen.ManagedAPI.Extensions;

namespace Networker.RestApi.Models
{
    internal class JobItem
    {
        public Job Job { get; set; }

        public Job ParentJob { get; set; }

        public Job RootJob { get; set; }

        public Pool Pool { get; set; }

        public BackupJob BackupJob { get; set; }

        public string Message()
        {
            return Job.Message;
        }

        /// <summary>
        /// Passes the job's DataSize through DataSizeAdapter; the result is nullable.
        /// </summary>
        internal long? ByteCount()
        {
            return DataSizeAdapter.ParseToFixApiBug(Job.DataSize);
        }

        internal string Id()
        {
            return Job.Id.ToString();
        }

        /// <summary>
        /// For each job in turn, looks for " -l " up to the next space, then "level=" up to ";", in
        /// the Command and then in the Message. A command "save -l full -g Daily" yields "full".
        /// When nothing matches anywhere, the result is CanonicalLevel.GetOtherLevel().
        /// </summary>
        internal Selrifen.ManagedAPI.Level GetCanonicalLevel()
        {
            var lev = StringUtils.GetBetween(Job.Command, " -l ", " ")
                ?? StringUtils.GetBetween(Job.Command, "level=", ";")
                ?? StringUtils.GetBetween(Job.Message, " -l ", " ")
                ?? StringUtils.GetBetween(Job.Message, "level=", ";");
            if (lev == null && ParentJob != null)
            {
                lev = StringUtils.GetBetween(ParentJob.Command, " -l ", " ")
                    ?? StringUtils.GetBetween(ParentJob.Command, "level=", ";")
                    ?? StringUtils.GetBetween(ParentJob.Message, " -l ", " ")
                    ?? StringUtils.GetBetween(ParentJob.Message, "level=", ";");
            }

            if (lev == null && RootJob != null)
            {
                lev = StringUtils.GetBetween(RootJob.Command, " -l ", " ")
                    ?? StringUtils.GetBetween(RootJob.Command, "level=", ";")
                    ?? StringUtils.GetBetween(RootJob.Message, " -l ", " ")
                    ?? StringUtils.GetBetween(RootJob.Message, "level=", ";");
            }

            if (lev != null)
            {
                return CanonicalLevel.GetLevel(lev);
            }

            return CanonicalLevel.GetOtherLevel();
        }

        internal string Comment()
        {
            return Job.State;
        }

        /// <summary>
        /// CompareTo compares case-sensitively, so "failed" does not count. A null status gives
        /// false, because null?.CompareTo is null and null == 0 is false.
        /// </summary>
        internal bool HasFailed()
        {
            return Job.CompletionStatus?.CompareTo("Failed") == 0;
        }

        internal bool HasSucceeded()
        {
            return Job.CompletionStatus?.CompareTo("Succeeded") == 0;
        }

        internal string ClientName()
        {
            return Job.RunOnHost;
        }

        /// <summary>
        /// Type "backup", Id 42 and save-set ID 7 give "backup-42, SSID: (7)"; without a save-set
        /// ID the result is "backup-42".
        /// </summary>
        internal string Description()
        {
            return Job.Type + "-" + Job.Id.ToString() + Job.GetSSID();
        }

        internal string ObjectName()
        {
            return Job.Name;
        }

        /// <summary>
        /// A missing start time returns null before any conversion; otherwise DateTimeWithZone
        /// converts the zoned string to UTC.
        /// </summary>
        internal DateTime? StartTime()
        {
            if (Job.StartTime == null)
            {
                return null;
            }
            return DateTimeWithZone.StrWithZoneToUtc(Job.StartTime);
        }

        internal DateTime? EndTime()
        {
            return DateTimeWithZone.StrWithZoneToUtc(Job.EndTime);
        }

        /// <summary>
        /// A null or empty Command returns "Unknown" at once, even if the message or the parent job
        /// names a group. For each job the quoted form -g "..." is tried first, so a name
        /// containing spaces is taken whole, then the bare -g form up to the next space. Every
        /// match goes through GetLastFromPath.
        /// </summary>
        internal string GroupName()
        {
            if (Job.Command == null || Job.Command.Length == 0)
            {
                return "Unknown";
            }
            string group = StringUtils.GetLastFromPath(Job.Command, "-g \"", "\" ")
                ?? StringUtils.GetLastFromPath(Job.Command, "-g ", " ")
                ?? StringUtils.GetLastFromPath(Job.Message, "-g \"", "\" ")
                ?? StringUtils.GetLastFromPath(Job.Message, "-g ", " ");
            if (group == null && ParentJob != null)
            {
                group = StringUtils.GetLastFromPath(ParentJob.Command, "-g \"", "\" ")
                    ?? StringUtils.GetLastFromPath(ParentJob.Command, "-g ", " ")
                    ?? StringUtils.GetLastFromPath(ParentJob.Message, "-g \"", "\" ")
                    ?? StringUtils.GetLastFromPath(ParentJob.Message, "-g ", " ");
            }
            if (group == null && RootJob != null)
            {
                group = StringUtils.GetLastFromPath(RootJob.Command, "-g \"", "\" ")
                    ?? StringUtils.GetLastFromPath(RootJob.Command, "-g ", " ")
                    ?? StringUtils.GetLastFromPath(RootJob.Message, "-g \"", "\" ")
                    ?? StringUtils.GetLastFromPath(RootJob.Message, "-g ", " ");
            }
            return group ?? "Unknown";
        }

        internal string State()
        {
            return Job.State;
        }

        /// <summary>
        /// Always returns null; no group session is derived.
        /// </summary>
        internal string GroupSession()
        {
            return null;
        }

        /// <summary>
        /// "job-" plus the numeric ID, for example "job-42".
        /// </summary>
        internal string Key()
        {
            return "job-" + Job.Id.ToString();
        }

        /// <summary>
        /// For each job, tries a "*policy name=..." argument in the command, then the segment after
        /// "policy/" in the log file path, then the message. A log file ".../policy/Gold/..." gives
        /// "Gold".
        /// </summary>
        internal string PolicyName()
        {
            string policy = StringUtils.GetBetween(Job.Command, "\"*policy name=", "\"")
                ?? StringUtils.GetBetween(Job.LogFile, "policy/", "/")
                ?? StringUtils.GetBetween(Job.Message, "\"*policy name=", "\"");
            if (policy == null && ParentJob != null)
            {
                policy = StringUtils.GetBetween(ParentJob.Command, "\"*policy name=", "\"")
                    ?? StringUtils.GetBetween(ParentJob.LogFile, "policy/", "/")
                    ?? StringUtils.GetBetween(ParentJob.Message, "\"*policy name=", "\"");
            }
            if (policy == null && RootJob != null)
            {
                policy = StringUtils.GetBetween(RootJob.Command, "\"*policy name=", "\"")
                    ?? StringUtils.GetBetween(RootJob.LogFile, "policy/", "/")
                    ?? StringUtils.GetBetween(RootJob.Message, "\"*policy name=", "\"");
            }
            return policy ?? "Unknown";
        }

        /// <summary>
        /// For each job, reads the text after "policy action name=" up to a quote, first in the
        /// command and then in the message. Failing that, it takes the name quoted in "Starting the
        /// scheduled action '...'" in the message.
        /// </summary>
        internal string ScheduleName()
        {
            string schedule = StringUtils.GetBetween(Job.Command, "policy action name=", "\"")
                ?? StringUtils.GetBetween(Job.Message, "policy action name=", "\"")
                ?? StringUtils.GetBetween(Job.Message, "Starting the scheduled action '", "'");
            if (schedule == null && ParentJob != null)
            {
                schedule = StringUtils.GetBetween(ParentJob.Command, "policy action name=", "\"")
                    ?? StringUtils.GetBetween(ParentJob.Message, "policy action name=", "\"")
                    ?? StringUtils.GetBetween(ParentJob.Message, "Starting the scheduled action '", "'");
            }
            if (schedule == null && RootJob != null)
            {
                schedule = StringUtils.GetBetween(RootJob.Command, "policy action name=", "\"")
                    ?? StringUtils.GetBetween(RootJob.Message, "policy action name=", "\"")
                    ?? StringUtils.GetBetween(RootJob.Message, "Starting the scheduled action '", "'");
            }
            return schedule ?? "Unknown";
        }

        internal string TargetName()
        {
            return Job.Name;
        }

        /// <summary>
        /// The pool's required media type, or "Undefined" when there is no pool or no type.
        /// </summary>
        internal string ProprietaryType()
        {
            return Pool?.MediaTypeRequired ?? "Undefined";
        }

        /// <summary>
        /// Parses the pool's media type into a CanonicalType and returns its string form from the
        /// BackupJob.CanonicalTypes mapping. The media type is null when no pool is attached.
        /// </summary>
        internal string GetCanonicalTypeName()
        {
            var abv = CanonicalType.Parse(Pool?.MediaTypeRequired);
            return abv.GetStringValue<BackupJob.CanonicalTypes>();
        }

        internal long? FileCount()
        {
            return Job.ItemCount;
        }

        /// <summary>
        /// Reads the retention text from -y "..." in the command and adds it to the start time, or
        /// to the end time when there is no start time. "3 Weeks" lowers to "3 weeks", drops the
        /// unit and gives 21 days after the start. Only the plural words days, weeks, months and
        /// years are recognised, checked in that order. A number that fails to parse, an unknown
        /// unit, no retention or no base time each give 0.
        /// </summary>
        internal long ExpirationDate()
        {
            string retention = StringUtils.GetBetween(Job.Command, "-y \"", "\"");
            var start = StartTime()?.ToDotNetDate();
            if (start == null)
            {
                start = EndTime()?.ToDotNetDate();
            }
            if (retention != null && retention.Length > 0)
            {
                string retentionLc = retention.ToLower();
                if (retentionLc.Contains(" days"))
                {
                    retentionLc = retentionLc.Replace(" days", "");
                    if (long.TryParse(retentionLc, out long days))
                    {
                        return start?.AddDays(days).ToSelrifenDate() ?? 0;
                    }
                    return 0;
                }

                if (retentionLc.Contains(" weeks"))
                {
                    retentionLc = retentionLc.Replace(" weeks", "");
                    if (long.TryParse(retentionLc, out long weeks))
                    {
                        // Weeks are turned into days here so the same AddDays call serves both
                        // units.
                        weeks *= 7;
                        return start?.AddDays(weeks).ToSelrifenDate() ?? 0;
                    }
                    return 0;
                }

                if (retentionLc.Contains(" months"))
                {
                    retentionLc = retentionLc.Replace(" months", "");
                    if (int.TryParse(retentionLc, out int months))
                    {
                        return start?.AddMonths(months).ToSelrifenDate() ?? 0;
                    }
                    return 0;
                }

                if (retentionLc.Contains(" years"))
                {
                    retentionLc = retentionLc.Replace(" years", "");
                    if (int.TryParse(retentionLc, out int years))
                    {
                        return start?.AddYears(years).ToSelrifenDate() ?? 0;
                    }
                    return 0;
                }
            }
            return 0;
        }
    }
}
