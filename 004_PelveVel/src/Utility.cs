/*
 * Normalizes media type strings into Disk, Tape or Unknown, and builds display names for policies
 * and schedules from schedule fields. It also attaches non-empty extension columns to a backup
 * job, strips a copy suffix from job keys, and splits plan-client rows into a deduplicated client
 * list and a full target list. The only shared state is the static label strings and the
 * exact-match mapping table that GetCanonicalType consults.
 */
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PelveVel
{
    public static class Utility
    {
        private static string Undefined = "Undefined";
        private static string Disk = "Disk";
        private static string Tape = "Tape";
        public static string Unknown = "Unknown";

        /// <summary>
        /// Exact keys are matched case-sensitively before any substring fallback, so "ULTRIUM-V5"
        /// resolves directly to Tape, while "ultrium-v5" misses here and is caught later by the
        /// lowercase "ultrium" check.
        /// </summary>
        private static readonly IDictionary<string,string> CanonicalTypeMappings = new Dictionary<string, string>
        {
            {"1", Tape},
            {"2", Disk},
            {"3", Disk},
            {"Tape", Tape},
            {"ULTRIUM-V5", Tape},
            {"Disk", Disk},
            {"Magnetic", Disk},
            {Undefined, Undefined},
            {Unknown, Unknown}
        };

        public static string GetProprietaryType(string proprietaryType)
        {
            // A blank type becomes "Undefined", which the mapping table maps to itself if the
            // result is later passed to GetCanonicalType.
            return string.IsNullOrWhiteSpace(proprietaryType) ? Undefined : proprietaryType;
        }

        public static string GetCanonicalType(string mediaType)
        {
            if(string.IsNullOrWhiteSpace(mediaType) || mediaType == string.Empty)
            {
                return Unknown;
            }

            if (CanonicalTypeMappings.ContainsKey(mediaType))
            {
                return CanonicalTypeMappings[mediaType];
            }

            // Disk substrings are tested before tape substrings, so a value such as "Disk Tape
            // Library" lowers to "disk tape library" and returns Disk; "LTO Tape Drive" contains
            // only "tape" and returns Tape.
            mediaType = mediaType.ToLower();

            if (mediaType.Contains("disk") || mediaType.Contains("disc") || mediaType.Contains("magnetic"))
            {
                return Disk;
            }
            return mediaType.ToLower().Contains("ultrium") || mediaType.ToLower().Contains("tape") ? Tape : Unknown;
        }

        public static string GetPolicyName(string scheduleName, string schedulePolicy, string schedulePattern, string scheduleBackupType, string scheduleTask, string scheduleBackupDay, string scheduleId)
        {
            var stringBuilder = new StringBuilder();

            // A named schedule uses its name, backup day and id; an unnamed one falls back to its
            // pattern, backup type, task, day and id.
            if (string.IsNullOrEmpty(scheduleName))
            {
                //if there is no name then build the policy name from the schedule parameters
                stringBuilder.Append($"{schedulePolicy} - ({schedulePattern} {scheduleBackupType} {scheduleTask} {scheduleBackupDay} {scheduleId})");
            }
            else
            {
                //concatenate Name, Day, Policy and Id to get a unique and meaniful policy name ... 
                stringBuilder.Append($"{schedulePolicy} - ({scheduleName} {scheduleBackupDay} {scheduleId})");
            }

            // Setting Length keeps only the first 255 characters, so on a long name the trailing
            // schedule id may be cut off.
            if (stringBuilder.Length > 255)
            {
                // trim it down to fit 255 varchar column
                Logger.LogInfo("Exceed policy name limit (255 chars) target:{0}", stringBuilder.ToString());
                stringBuilder.Length = 255;
            }
            return stringBuilder.ToString();
        }

        public static void AddJobExtension(ref BackupJob job, string columnName, string columnValue)
        {
            if (!string.IsNullOrEmpty(columnValue))
            {
                // The extension takes the job's Key as it is at call time; null or empty values
                // add nothing.
                var jobExtention = new BackupJobExtension
                {
                    JobKey = job.Key,
                    ColumnName = columnName,
                    ColumnValue = columnValue
                };

                job.BackupJobExtension.Add(jobExtention);
            }
        }

        public static string RemoveCopyName(string fulljobKey, string copyName)
        {
            // For key "123_C_Primary" and copyName "Primary", the suffix "_C_Primary" is 10
            // characters, so the first 3 characters, "123", are returned; keys without that exact
            // ending come back unchanged.
            var copyPartKey = "_C_"+ copyName;

            if(fulljobKey.EndsWith(copyPartKey))
            {
                return fulljobKey.Substring(0, fulljobKey.Length - (copyPartKey.Length));
            }
            return fulljobKey;
        }

        // returns Clients , Targets
        public static Dictionary<string, List<CvPlanClients>> GetCvPlanClients(CvRepository cvRepository)
        {
            var dictionary = new Dictionary<string, List<CvPlanClients>>();
            var listOfClients = new List<CvPlanClients>();
            var listOfTargetsFirst = new List<CvPlanClients>();

            // Rows with an empty ClientName go into neither list. Targets keeps every remaining
            // row, while Clients keeps only the first row for each PlanId, ClientName,
            // AssociationLevel and AssociationName combination, found by a linear scan of the list
            // so far.
            foreach (var planClient in cvRepository.CvPlanClients)
            {
                if (!string.IsNullOrEmpty(planClient.ClientName))
                {
                    listOfTargetsFirst.Add(planClient);

                    if (!listOfClients.Any(x => x.PlanId == planClient.PlanId &&
                        x.ClientName == planClient.ClientName &&
                        x.AssociationLevel == planClient.AssociationLevel &&
                            x.AssociationName == planClient.AssociationName))
                    {
                        listOfClients.Add(planClient);
                    }
                }
            }

            dictionary.Add("Clients", listOfClients);
            dictionary.Add("Targets", listOfTargetsFirst);

            return dictionary;
        }

        public static string GetScheduleNameFromPlanSchedule(CvPlanSchedules schedule)
        {
            if (schedule == null) return "Unknown";
            var name = schedule.ScheduleName;
            // An unnamed schedule is named from its pattern and backup type, such as "Weekly -
            // Full".
            if (string.IsNullOrEmpty(name))
                name = schedule.SchedPattern + " - " + schedule.SchedBackupType;

            return name ?? "Unknown";
        }

        public static string GetScheduleDescriptionFromPlanSchedule(CvPlanSchedules schedule)
        {
            if (schedule == null) return "Unknown";
            // A pattern containing "Automatic" in any case yields just the interval; otherwise
            // fields combine as in "Daily (1)-Mon- 22:00".
            return !schedule.SchedPattern.Contains("Automatic", System.StringComparison.OrdinalIgnoreCase) ?
                $"{schedule.SchedPattern} ({schedule.SchedInterval})-{schedule.SchedBackupDay}- {schedule.SchedBackupTime}" : schedule.SchedInterval;
        }
    }
}
