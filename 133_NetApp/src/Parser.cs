using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

using Selrifen.ManagedAPI;

namespace NetApp
{
    /// <summary>
    /// What the snapmirror log parsers share: the jobs being built (IncompleteJobs, keyed by relationship) and the
    /// finished ones (SnapmirrorJobs), the server events, the window, the volume and schedule XML read beside the
    /// log, and the commit of all of it to the repository.
    /// </summary>
    abstract class Parser
    {
        protected Repository Repository;
        protected string LogFilesDirectory;
        protected CLUSTER_LOG_FILE_FORMAT ClusterLogFileFormat;

        /// <summary>
        /// The filers named in snapmirror.conf (sources and destinations), when the file was copied beside the log.
        /// </summary>
        protected HashSet<string> Filers;

        public Dictionary<string, BackupJob> SnapmirrorJobs;
        public HashSet<ServerEvent> ServerEvents;

        /// <summary>
        /// Jobs whose transfer has not finished yet, keyed by IncompleteJobKey (7-mode and 8.x) or by operation id (9.x).
        /// </summary>
        protected Dictionary<string, BackupJob> IncompleteJobs = new Dictionary<string, BackupJob>();

        /// <summary>
        /// Volume → the schedule (minutes token of the "tgt" line) of its transfer in progress.
        /// </summary>
        protected Dictionary<string, string> VolScheduleMap = new Dictionary<string, string>();

        protected DateTime StartDate;
        protected DateTime EndDate;

        /// <summary>volume-list-info result (volumeinfo.xml).</summary>
        protected XElement VolumeInfo;

        /// <summary>snapvault-secondary-snapshot-schedule-list-info result (scheduleinfo.xml).</summary>
        protected XElement ScheduleInfo;

        /// <summary>
        /// Zone abbreviations the filers write in their logs, as the offsets the "zzz" format reads.
        /// </summary>
        protected static readonly Dictionary<string, string> NetAppTimeZoneAbbrs = new Dictionary<string, string>
        {
            { "UTC", "+00:00" }, { "GMT", "+00:00" }, { "WET", "+00:00" }, { "BST", "+01:00" }, { "WEST", "+01:00" },
            { "CET", "+01:00" }, { "CEST", "+02:00" }, { "MET", "+01:00" }, { "MEST", "+02:00" }, { "EET", "+02:00" }, { "EEST", "+03:00" },
            { "IST", "+05:30" }, { "SGT", "+08:00" }, { "HKT", "+08:00" }, { "JST", "+09:00" }, { "KST", "+09:00" },
            { "AEST", "+10:00" }, { "AEDT", "+11:00" }, { "NZST", "+12:00" }, { "NZDT", "+13:00" },
            { "AST", "-04:00" }, { "ADT", "-03:00" }, { "EST", "-05:00" }, { "EDT", "-04:00" }, { "CST", "-06:00" }, { "CDT", "-05:00" },
            { "MST", "-07:00" }, { "MDT", "-06:00" }, { "PST", "-08:00" }, { "PDT", "-07:00" }, { "AKST", "-09:00" }, { "AKDT", "-08:00" },
            { "HST", "-10:00" }
        };

        public abstract void Parse(DateTime startDate, DateTime endDate);

        /// <summary>
        /// Parses a log time stamp whose zone is already an offset; the result is UTC.
        /// </summary>
        public static bool ParseDate(string value, string format, out DateTime result) =>
            DateTime.TryParseExact(value, format, CultureInfo.InvariantCulture,
                DateTimeStyles.AdjustToUniversal | DateTimeStyles.AllowWhiteSpaces, out result);

        /// <summary>
        /// The job of the relationship srcFiler:srcPath → destFiler. A new request (create without retry) starts a
        /// new job, first moving a job still open for the relationship to the finished ones; any other line
        /// continues the open job, or starts one when create is set; without an open job and without create there
        /// is no job (its request was before the window).
        /// </summary>
        protected BackupJob GetJob(DateTime logTime, string srcFiler, string srcPath, string destFiler, bool create, bool retry)
        {
            string key = IncompleteJobKey(srcFiler, srcPath, destFiler);
            if (IncompleteJobs.TryGetValue(key, out BackupJob job))
            {
                if (!create || retry)
                    return job;
                AdjustAndAppendJob(job);
            }
            else if (!create)
            {
                Logger.LogDebug("NetApp: No job in progress for {0}. Message discarded.", key);
                return null;
            }

            job = new BackupJob
            {
                Key = Guid.NewGuid().ToString(),
                ClientName = srcFiler,
                TargetName = srcPath,
                Description = key,
                StartDate = logTime.ToSelrifenDate(),
                QueuedDate = logTime.ToSelrifenDate(),
                JobDuration = 0,
                FileCount = -1,
                ErrorCount = 0,
                ErrorSet = (long)ErrorSet.BACKUP_NOT_AN_ERROR,
                CanonicalType = "Unknown",
                ProprietaryType = "Unknown"
            };
            IncompleteJobs[key] = job;
            Logger.LogDebug("NetApp: Job with key {0} created for {1}", job.Key, key);
            return job;
        }

        private static string IncompleteJobKey(string srcFiler, string srcPath, string destFiler) => $"{srcFiler}:{srcPath}->{destFiler}";

        /// <summary>
        /// Moves a job to the finished jobs, its group spanning the job itself.
        /// </summary>
        protected void AdjustAndAppendJob(BackupJob job)
        {
            foreach (var open in IncompleteJobs.Where(j => j.Value == job).Select(j => j.Key).ToList())
                IncompleteJobs.Remove(open);
            job.GroupDate = job.StartDate;
            job.GroupDuration = job.JobDuration;
            SnapmirrorJobs[job.Key] = job;
        }

        /// <summary>
        /// The write of the job's transfer to the destination volume.
        /// </summary>
        public static void AddMediaOperation(DateTime logTime, BackupJob job, string destFiler, string destPath, string volume)
        {
            job.MediaOps.Add(job.MediaOps.Count.ToString(), new MediaOperation
            {
                JobKey = job.Key,
                MediaServerName = destFiler,
                DeviceName = destPath,
                VolumeName = volume,
                LibraryName = "n/a",
                Operation = "Write",
                ByteCount = job.ByteCount,
                StartDate = job.StartDate,
                Duration = logTime.ToSelrifenDate() - job.StartDate
            });
        }

        /// <summary>
        /// When the copy of a transfer of the volume expires: the secondary schedule of the volume with that name
        /// keeps retention-count copies taken every schedule (minutes), so the copy lives that many intervals.
        /// Without such a schedule the copy is taken to expire when made.
        /// </summary>
        protected DateTime GetExpirationDate(DateTime startDate, string volume, string scheduleName)
        {
            var schedule = ScheduleInfo?.Descendants()
                .FirstOrDefault(e => (string)e.Element("volume-name") == volume && (string)e.Element("schedule-name") == scheduleName);
            if (schedule != null && int.TryParse((string)schedule.Descendants("retention-count").FirstOrDefault(), out int count)
                && int.TryParse(scheduleName, out int minutes))
                return startDate.AddMinutes((double)count * minutes);
            return startDate;
        }

        /// <summary>
        /// The filers of the relationships in snapmirror.conf ("src:path dst:path arguments schedule" lines).
        /// </summary>
        protected HashSet<string> GetFilers()
        {
            var filers = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            string conf = Path.Combine(LogFilesDirectory, "snapmirror.conf");
            if (!File.Exists(conf))
                return filers;
            foreach (string line in File.ReadAllLines(conf).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                foreach (string path in line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries).Take(2).Where(p => p.Contains(':')))
                    filers.Add(path.Substring(0, path.IndexOf(':')));
            }
            return filers;
        }

        /// <summary>
        /// The end of the last finished job; the window's start when none finished.
        /// </summary>
        public long GetLatestCompletionDate() =>
            SnapmirrorJobs.Values.Select(j => (j.StartDate ?? 0) + (j.JobDuration ?? 0)).DefaultIfEmpty(StartDate.ToSelrifenDate()).Max();

        /// <summary>
        /// Writes the finished jobs, the server events and the latest completion date.
        /// </summary>
        public void Commit()
        {
            Repository.SubmitBackupJobs(SnapmirrorJobs.Values);
            Repository.SubmitServerEvents(ServerEvents);
            Repository.SetLatestCompletionDate(GetLatestCompletionDate());
        }
    }
}
