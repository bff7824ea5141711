/*
 * Nested holders for one policy's full detail. SinglePolicyData wraps SinglePolicyDetails, whose
 * SinglePolicyInfo lists clients, schedules and backup selections. Each schedule carries its
 * copies through BackupCopy, along with its start windows. The policy name appears on the policy
 * and again on each client and schedule, and nothing here keeps those copies in step.
 */
using System.Collections.Generic;

namespace NetbackupREST
{
    public class PolicyScheduleCopy
    {
        /// <summary>
        /// This is the only int property in these files, while every other number is a long.
        /// </summary>
        public int RetentionLevel { get; set; }
        public string Storage { get; set; }
        /// <summary>
        /// Only this property in the class starts in lower case.
        /// </summary>
        public string volumePool { get; set; }
    }

    public class BackupCopy
    {
        public List<PolicyScheduleCopy> Copies { get; set; }
    }
    public class StartWindow
    {
        /// <summary>
        /// DayOfWeek, StartSeconds and DurationSeconds are plain longs, and no range is enforced
        /// here.
        /// </summary>
        public long DayOfWeek { get; set; }
        public long StartSeconds { get; set; }
        public long DurationSeconds { get; set; }
    }

    public class PolicySchedule
    {
        public string PolicyName { get; set; }
        public string ScheduleName { get; set; }
        public string ScheduleType { get; set; }
        public long FrequencySeconds { get; set; }
        public bool SyntheticBackup { get; set; }
        public bool StorageIsSLP { get; set; }
        public string BackupType { get; set; }
        public BackupCopy BackupCopies { get; set; }

        public List<StartWindow> StartWindow { get; set; }
    }
    public class PolicyClient
    {
        public string PolicyName { get; set; }
        public string Hardware { get; set; }
        public string HostName { get; set; }
        public string OS { get; set; }
    }

    // for protocol details
    public class SinglePolicyInfo
    {
        public string PolicyName { get; set; }
        public string PolicyType { get; set; }
        public List<PolicyClient> Clients { get; set; }
        public List<PolicySchedule> Schedules { get; set; }
        public SiglePolicyInfoBackupSelections BackupSelections { get; set; }
    }
    public class SiglePolicyInfoBackupSelections
    {
        public List<string> Selections { get; set; }
    }

    // for protocol details
    public class SinglePolicyDetails
    {
        public SinglePolicyInfo Policy { get; set; }
    }

    // for Data object
    public class SinglePolicyData
    {
        public string Id { get; set; }

        public string Type { get; set; }

        public SinglePolicyDetails Attributes { get; set; }
    }
}
