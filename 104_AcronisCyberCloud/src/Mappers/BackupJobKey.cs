using System;

namespace AcronisCyberCloud.Mappers
{
    /// <summary>
    /// TaskId identifies a job; the start time, client, target and group act as the fallback
    /// identity.
    /// </summary>
    public class BackupJobKey
    {
        public string TaskId { get; set; }
        public long? StartTime { get; set; }

        public string Client { get; set; }
        public string Target { get; set; }
        public string Group { get; set; }
    }

    /// <summary>
    /// Equal when the TaskIds match and are not null. Otherwise all of StartTime, Client, Target
    /// and Group must match.
    /// </summary>
    public class BackupJobKeyComparer : System.Collections.Generic.IEqualityComparer<BackupJobKey>
    {
        /// <summary>
        /// This method determines which BackupJobKey objects are equal for the purpose of dictionary lookup.
        /// </summary>
        public bool Equals(BackupJobKey lhs, BackupJobKey rhs)
        {
            // null handling here
            if (lhs == null || rhs == null)
            {
                // Both null counts as equal; exactly one null counts as not equal.
                if (lhs == null && rhs == null)
                    return true;

                if (lhs != null || rhs != null)
                    return false;
            }

            if (lhs.TaskId != null && string.Equals(lhs.TaskId, rhs.TaskId))
                return true;

            return lhs.StartTime == rhs.StartTime
                   && string.Equals(lhs.Client, rhs.Client)
                   && string.Equals(lhs.Target, rhs.Target)
                   && string.Equals(lhs.Group, rhs.Group);
        }

        public int GetHashCode(BackupJobKey jobKey)
        {
            return (jobKey.TaskId + ":" + jobKey.Client + ":" + jobKey.Target + ":" + jobKey.Group).GetHashCode();
        }

    }
}
