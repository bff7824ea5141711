/*
 * Deserializes one session record from JSON and decides whether it needs processing. NeedProcess
 * passes only when both NeedProcessByType and NeedProcessByStatus accept the raw integer codes.
 * Those codes are matched against the two nested enums by their implicit values, which follow
 * declaration order from zero.
 */
namespace DataProtector.RestPlugin.Models
{
    using Newtonsoft.Json;
    using System;

    public class BackupSession
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("datalist")]
        public string Datalist { get; set; }

        [JsonProperty("sessionType")]
        public int? SessionType { get; set; }

        [JsonProperty("status")]
        public int? Status { get; set; }

        [JsonProperty("backupType")]
        public int? BackupType { get; set; }

        /// <summary>
        /// Unlike EndTime this is not nullable, so a record without startTime deserializes with 0.
        /// </summary>
        [JsonProperty("startTime")]
        public long StartTime { get; set; }

        [JsonProperty("endTime")]
        public long? EndTime { get; set; }

        [JsonProperty("owner")]
        public string Owner { get; set; }

        [JsonProperty("num_of_errors")]
        public int? NumOfErrors { get; set; }

        [JsonProperty("num_of_warnings")]
        public int? NumOfWarnings { get; set; }

        [JsonProperty("flags")]
        public int? Flags { get; set; }

        /// <summary>
        /// Implicit values run from 0 in this order (Running 0, Completed 2, Failed 5,
        /// CompletedWithFailures 13), so inserting or reordering members changes which status codes
        /// pass the filters.
        /// </summary>
        public enum SessionStatus { Running, RunningWithErrors, Completed, CompletedWithErrors, AbortedWithFailure, Failed, Aborted, AbortedWithErrors, Mounted, MountedWithErrors, Queueing, QueueingWithErrors, RunningWithFailures, CompletedWithFailures, MountedWithFailures, QueueingWithFailures, CompletedMirrorWithFailures, SessionStatusNo };
        /// <summary>
        /// Values likewise come from position (Backup 0, Restore 1, Copy 16, Consolidation 17), and
        /// this order is what maps incoming codes to names.
        /// </summary>
        public enum SessionTypeEnum { Backup, Restore, DatabaseQuery, MediaManagement, Backuppreview, Restorepreview, Test, BARsessionBackup, BARsessionRestore, Mediamanagementdaemon, Purge, Restart, Adminsession, AdminUDP, Adminpurge, BackupDiskonly, Copy, Consolidation, Keymanagementdaemon, Objectverification };

        /// <summary>
        /// Returns the member whose integer value equals SessionType, or null when SessionType is
        /// null or matches no member.
        /// </summary>
        private SessionTypeEnum? getTypeEnum()
        {
            var sessType = SessionType;
            foreach (SessionTypeEnum type in Enum.GetValues(typeof(SessionTypeEnum)))
            {
                if (((int)type) == sessType)
                {
                    return type;
                }
            }
            return null;
        }

        /// <summary>
        /// Same lookup as getTypeEnum, applied to Status.
        /// </summary>
        private SessionStatus? getSessionStatus()
        {
            var backupStatus = Status;
            foreach (SessionStatus status in Enum.GetValues(typeof(SessionStatus)))
            {
                if (((int)status) == backupStatus)
                {
                    return status;
                }
            }
            return null;
        }

        /// <summary>
        /// Example: sessionType 16 (Copy) with status 3 (CompletedWithErrors) passes, but the same
        /// session with status 6 (Aborted) fails.
        /// </summary>
        public bool NeedProcess()
        {
            return (NeedProcessByType()
                && NeedProcessByStatus()
            );
        }

        public bool NeedProcessByStatus()
        {
            // Lifted comparisons make a null Status unequal to every code, so a session without a
            // status is rejected.
            return (Status == ((int)SessionStatus.Completed))
                || (Status == ((int)SessionStatus.CompletedWithErrors))
                || (Status == ((int)SessionStatus.CompletedWithFailures))
                || (Status == ((int)SessionStatus.Failed))
                || (Status == ((int)SessionStatus.Running));
        }

        public bool NeedProcessByType()
        {
            // A null SessionType is likewise rejected.
            return (SessionType == ((int)SessionTypeEnum.Backup))
                || (SessionType == ((int)SessionTypeEnum.Consolidation))
                || (SessionType == ((int)SessionTypeEnum.Copy))
                || (SessionType == ((int)SessionTypeEnum.Restore));
        }
    }
}
