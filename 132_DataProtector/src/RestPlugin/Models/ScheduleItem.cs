/*
 * Bundles the schedule, policy, specification and job objects gathered for one scheduled item and
 * exposes null-tolerant accessors over them. Most accessors return null when the object they read
 * is unset. CanonicalName falls back to "unknown", and CanonicalLevel looks the schedule type up
 * in BackupJobHelper.LevelDict.
 */
namespace DataProtector.RestPlugin.Models
{
    using Selrifen.ManagedAPI;
    using DataProtector.BackupCollection;
    using DataProtector.Api.ResponseModels;
    using System;

    internal class ScheduleItem
    {
        public PolicySchedule PolicySchedule { get; set; }
        public TimeIntervalSchedule TimeIntervalSchedule { get; set; }
        public Schedule Schedule { get; set; }

        /// <summary>
        /// Alias for PolicySchedule.PolicyCopy.Add
        /// </summary>
        /// <param name="policyCopy"></param>
        internal void AddPolicyCopy(PolicyCopy policyCopy)
        {
            // PolicySchedule is dereferenced directly, so a null PolicySchedule throws
            // NullReferenceException, unlike AddPolicySchedule, which does nothing when any link
            // is null.
            PolicySchedule.PolicyCopy.Add(policyCopy);
        }

        public Specification Specification { get; set; }
        public ScheduleSpecification ScheduleSpecification { get; set; }
        public PolicyItem PolicyItem { get; set; }
        public Job Job { get; set; }

        internal string ClientName()
        {
            return Specification?.ClientName;
        }

        internal string PolicyId()
        {
            return PolicyItem?.PolicyInfo?.PolicyID;
        }

        internal PolicyInfo PolicyInfo()
        {
            return PolicyItem?.PolicyInfo;
        }

        internal string CanonicalName()
        {
            // A null from CanonicalLevel, meaning the schedule type matched no key, becomes
            // "unknown".
            return CanonicalLevel()?.CanonicalName ?? "unknown";
        }

        /// <summary>
        /// Alias for PolicyInfo().PolicySchedule.Add
        /// </summary>
        /// <param name="policySchedule"></param>
        internal void AddPolicySchedule(PolicySchedule policySchedule)
        {
            PolicyInfo()?.PolicySchedule?.Add(policySchedule);
        }

        internal string ScheduleName()
        {
            return Schedule?.ScheduleDescription;
        }

        internal bool? ScheduleEnabled()
        {
            // Null means no schedule is attached; otherwise the result is true only when Disabled
            // equals false.
            return (Schedule == null) ? (bool?)null : (Schedule?.Disabled == false);
        }

        internal string ScheduleId()
        {
            return Schedule?.ScheduleId;
        }

        internal string ScheduleDescription()
        {
            return Schedule?.ScheduleDescription;
        }

        internal Level CanonicalLevel()
        {
            if (Schedule == null)
            {
                // Without a schedule the "other" level is used rather than null.
                return BackupJobHelper.LevelDict["other"];
            }
            string level = Schedule.ScheduleType;
            // Keys are compared with culture-sensitive String.CompareTo. Null keys are skipped,
            // and a null ScheduleType matches no key, so the method then returns null.
            foreach (string scheduleLevel in BackupJobHelper.LevelDict.Keys)
            {
                if (scheduleLevel?.CompareTo(level) == 0)
                {
                    return BackupJobHelper.LevelDict[scheduleLevel];
                }
            }
            return null;
        }
    }
}
