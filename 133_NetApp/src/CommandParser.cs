/*
 * Reads text files holding saved cluster command output and turns them into a version string and a
 * list of snapshot backup jobs. GetClusterVersion scans the 'version' output with one regular
 * expression. GetSnapshotJobs walks the 'snapshot show' output line by line, building one job per
 * snapshot block and handing each finished job both to the result list and to
 * Parser.AddMediaOperation. Its private helpers derive a schedule name from the snapshot name and
 * turn the cluster's date text into a DateTime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Selrifen.ManagedAPI;

namespace NetApp
{
    class CommandParser
    {
        /// <summary>
        /// A missing file only logs a warning and yields an empty string, unlike GetSnapshotJobs,
        /// which throws.
        /// </summary>
        public static string GetClusterVersion(string versionCommandOutputPath)
        {
            if (!File.Exists(versionCommandOutputPath))
            {
                Logger.LogDomWarn(string.Format(@"Could not determine Cluster (Server) version, 'version' command output file '{0}' not found", versionCommandOutputPath));
                return string.Empty;
            }

            string output = File.ReadAllText(versionCommandOutputPath);

            //NetApp Release 9.6P3: Wed Jun 12 04:43:58 UTC 2019
            Regex pattern = new Regex("NetApp Release (?<version>([\\d][.]?)+)");
            // For "NetApp Release 9.6P3: ..." the repeated digit-plus-optional-dot group takes
            // "9", then "6", and stops at "P", so the captured version is "9.6".
            var match = pattern.Match(output);
            if (match.Success)
            {
                var group = match.Groups["version"];
                if (group != null)
                {
                    return group.Value;
                }
                else
                {
                    Logger.LogDomWarn(string.Format(@"Could not parse Cluster (Server) version"));
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// A job is started by each Vserver line, filled in by the lines that follow, and completed
        /// at its Expiry Time line, so the output must list Vserver first and Creation Time and
        /// Snapshot before Expiry Time.
        /// </summary>
        public static List<BackupJob> GetSnapshotJobs(string snapshotShowCommandOutputPath)
        {
            if (!File.Exists(snapshotShowCommandOutputPath))
            {
                throw new CollectBackupException(string.Format(@"Could not mine snapshot jobs, 'snapshot show' command output file '{0}' not found", snapshotShowCommandOutputPath));
            }

            List<BackupJob> backupJobs = new List<BackupJob>();

            // The shared aJob, creationTime and description carry values from earlier lines to
            // later ones, and all three survive from one snapshot block into the next.
            BackupJob aJob = new BackupJob();
            long creationTime = 0L;

            string description = "";
            using (StreamReader sr = new StreamReader(snapshotShowCommandOutputPath))
            {
                while (!sr.EndOfStream)
                {
                    string line = sr.ReadLine().Trim();

                    if (line != string.Empty)
                    {
                        // Creation and expiry lines are handled before the generic split because
                        // their values contain the colons of the time, which would give more than
                        // two parts.
                        if (line.StartsWith("Creation Time:"))
                        {
                            // i is the index just past the first colon and j the length of the
                            // rest, so "Creation Time: Wed Dec  5 17:01:45 2018" yields "Wed Dec
                            // 5 17:01:45 2018".
                            int i = line.IndexOf(":") + 1;
                            int j = line.Length - i;
                            string value = line.Substring(line.IndexOf(":") + 1, j).Trim();

                            creationTime = SelrifenUtils.ToSelrifenDate(ParseDateTimeString(value));
                            // A snapshot is a point in time, so group, queued and start dates all
                            // take the creation time and both durations are zero.
                            aJob.GroupDate = aJob.QueuedDate = aJob.StartDate = creationTime;
                            aJob.GroupDuration = aJob.JobDuration = 0L;
                        }
                        else if (line.StartsWith("Expiry Time:"))
                        {
                            // omit snapshots starting with "snapmirror."
                            if (!description.StartsWith("snapmirror.", StringComparison.InvariantCultureIgnoreCase))
                            {
                                int i = line.IndexOf(":") + 1;
                                int j = line.Length - i;
                                string value = line.Substring(line.IndexOf(":") + 1, j).Trim();

                                // A "-" expiry leaves ExpirationDate at whatever value the job
                                // already had.
                                if (value != "-")
                                {
                                    aJob.ExpirationDate = SelrifenUtils.ToSelrifenDate(ParseDateTimeString(value));
                                }

                                aJob.LevelCode = 3L;
                                aJob.LevelName = "snapshot-copy";
                                aJob.CanonicalLevel = "Full";
                                aJob.CanonicalType = "Unknown";
                                aJob.ProprietaryType = "Unknown";
                                aJob.GroupName = "Unknown";
                                aJob.Description = description;
                                aJob.Key = Guid.NewGuid().ToString();

                                // StartDate.Value relies on this block's Creation Time line having
                                // been read first.
                                Parser.AddMediaOperation(SelrifenUtils.FromSelrifenDate(aJob.StartDate.Value), aJob, aJob.ClientName, aJob.TargetName, aJob.TargetName);

                                // Finished with Volume-Snapshot job
                                backupJobs.Add(aJob);
                            }
                        }
                        else
                        {
                            // Only "name : value" lines with exactly one colon are used; other
                            // lines, including headers, are ignored.
                            string[] splitLine = line.Split(':');
                            if (splitLine.Length == 2)
                            {
                                string rightSide = splitLine[0].Trim();
                                string leftSide = splitLine[1].Trim();

                                // The left part is held in rightSide and the right part in
                                // leftSide; a Vserver line replaces aJob, so later lines fill the
                                // new job.
                                if (rightSide.Equals("Vserver", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // New job
                                    aJob = new BackupJob() { ClientName = leftSide };
                                }
                                else if (rightSide.Equals("Volume", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // Volume    : aggr_STDC001
                                    aJob.TargetName = leftSide;
                                }
                                else if (rightSide.Equals("Snapshot", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // Snapshot  : daily. 04-07-2021_0707
                                    description = leftSide; // <-- "daily. 04-07-2021_0707"
                                    // Example: "daily. 04-07-2021_0707" gives schedule "daily"
                                    // through GetScheduleName.
                                    aJob.PolicyName = "Unknown";
                                    aJob.ScheduleName = GetScheduleName(leftSide);
                                }
                                else if (rightSide.Equals("Snapshot Size", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // Snapshot Size: 96KB
                                    IDictionary<string, string> definition = null;

                                    // split name value pairs
                                    RegExUtility.GetNamedGroup(leftSide, "(?<size>[0-9]*([.0-9]*)?)(?<unit>\\w+)", out definition);

                                    // For "96KB" the pattern captures size "96" and unit "KB",
                                    // which TryParseFileSize turns into the byte count.
                                    long size = 0L;
                                    SelrifenUtils.TryParseFileSize(definition["size"], definition["unit"], out size);

                                    aJob.ByteCount = size;
                                    aJob.FileCount = 1L;
                                }
                                else if (rightSide.Equals("Comment", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // continue moves on to the next line, so "-" adds no event.
                                    if (leftSide == "-")
                                    {
                                        continue;
                                    }
                                    // Comment: weeklyexpire
                                    // Comment: age=1 month
                                    // Comment: age=1.052 week
                                    // Comment: age=4.439 day
                                    // Comment: created via UI
                                    BackupEvent aBackupEvent = new BackupEvent()
                                    {
                                        MessageText = leftSide,
                                        EventDate = creationTime,
                                        ErrorCount = 0L,
                                        ProprietaryErrorCode = null,
                                        ErrorSet = 0L
                                    };
                                    
                                    // Because the job is already in backupJobs once its Expiry
                                    // Time line has been read, a Comment line read after that and
                                    // before the next Vserver still reaches the listed job.
                                    aJob.BackupEvent.Add(aBackupEvent);
                                }
                            }
                        }
                    }

                }
            }
            return backupJobs;
        }

        /// <summary>
        /// Yields the text before the only dot, as "daily" from "daily.2021-04-07_0707"; names
        /// without a dot or with more than one dot yield an empty string.
        /// </summary>
        private static string GetScheduleName(string snapshotName)
        {
            if (!snapshotName.Contains("."))
            {
                return string.Empty;
            }

            string[] splitName = snapshotName.Split('.');
            if (splitName.Length == 2)
            {
                return splitName[0];
            }

            return string.Empty;
        }


        /// <summary>
        /// First tries the current culture's DateTime.TryParse, and falls back to splitting the
        /// text into words and recognising each word by its shape.
        /// </summary>
        private static DateTime ParseDateTimeString(string date)
        {
            DateTime result;
            if (DateTime.TryParse(date, out result))
            {
                return result;
            }
            // input: Wed Dec  5 17:01:45 2018
            /*NetApp
             * snapshot value: Wed Dec  5 17:01:45 2018 
             * mirror/vault value: Wed Feb 05 04:00:15 PST 2020 
             * 
             */

            string[] monthAbbr = new string[] { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };
            // "May" is the same in both arrays, so the ContainsKey check below stops a
            // duplicate-key exception when the full names are added.
            string[] longMonthAbbr = new string[] { "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December" };

            Dictionary<string, int> months = new Dictionary<string, int>();

            string day = "";
            string year = "";
            string time = "";
            string apm = "";
            int month = 0;

            //Load up month information
            for (int i = 0; i < monthAbbr.Length; i++)
            {
                months.Add(monthAbbr[i], (i + 1));
                if(!months.ContainsKey(longMonthAbbr[i]))
                    months.Add(longMonthAbbr[i], (i + 1));
            }

            //Parse out month/day,time, and year
            string[] dateParts = date.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);

            Regex numberMatch = new Regex(@"\d+");
            Regex timeMatch = new Regex(@"\d+:\d+:\d+");

            // Tracing "Wed Feb 05 04:00:15 PST 2020": "Wed" and "PST" match nothing, "Feb" gives
            // month 2, "05" is a day, "04:00:15" is the time and "2020" the year, giving
            // 2020-02-05 04:00:15 with the zone dropped.
            for (int i = 0; i < dateParts.Length; i++)
            {
                string currentDatePart = dateParts[i];
                // The day test runs first, so any one- or two-digit word becomes the day, and the
                // last such word wins.
                if (currentDatePart.Length <= 2 && numberMatch.IsMatch(currentDatePart))
                {
                    day = currentDatePart;
                    continue;
                }

                if (months.ContainsKey(currentDatePart))
                {
                    month = months[currentDatePart];
                    continue;
                }

                if (currentDatePart.Length == 4 && numberMatch.IsMatch(currentDatePart))
                {
                    year = currentDatePart;
                    continue;
                }

                if (timeMatch.IsMatch(currentDatePart))
                {
                    time = currentDatePart;
                    continue;
                }

                if (currentDatePart.Equals("AM", StringComparison.InvariantCultureIgnoreCase) || currentDatePart.Equals("PM", StringComparison.InvariantCultureIgnoreCase))
                {
                    apm = currentDatePart;
                    continue;
                }
            }

            try
            {
                if (!string.IsNullOrEmpty(apm))
                {
                    time = time + " " + apm;
                }
                // Only the time word goes through DateTime.Parse, with AM or PM appended when
                // present, and just its hour, minute and second are kept.
                var parsedTimeDate = DateTime.Parse(time);
                int dayNumber = Int32.Parse(day);
                int yearNumber = Int32.Parse(year);
                int hourNumber = parsedTimeDate.Hour;
                int minuteNumber = parsedTimeDate.Minute;
                int secondNumber = parsedTimeDate.Second;
                return new DateTime(yearNumber, month, dayNumber, hourNumber, minuteNumber, secondNumber);
            }
            catch (Exception e)
            {
                Logger.LogError(string.Format("Could not parse Date and Time string {0}, {1}", date, e));
                // On any failure, such as a missing day or year or a month left at 0, the error is
                // logged and DateTime's default value is returned instead of throwing.
                return new DateTime();
            }
        }
    }
}
