using System;
using System.Collections.Generic;

namespace Datto.Mappers
{
    public class BackupJobKey
    {
        public string TaskId
        {
            get;
            set;

        }
        public long? StartTime
        {
            get;
            set;
        }

        public string Client
        {
            get;
            set;
        }

        public string Target
        {
            get;
            set;
        }

        public string Group
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Keys that carry a TaskId are compared by TaskId alone; when neither key has a TaskId they
    /// are compared by their other fields.
    /// </summary>
    public class BackupJobKeyComparer : IEqualityComparer<BackupJobKey>
    {
        public bool Equals(BackupJobKey lhs, BackupJobKey rhs)
        {
            if (lhs == null || rhs == null)
            {
                if (lhs == null && rhs == null)
                {
                    return true;
                }

                return false;
            }

            if (lhs.TaskId != null || rhs.TaskId != null)
                return string.Equals(lhs.TaskId, rhs.TaskId);

            return
                lhs.StartTime == rhs.StartTime &&
                string.Equals(lhs.Client, rhs.Client) &&
                string.Equals(lhs.Target, rhs.Target) &&
                string.Equals(lhs.Group, rhs.Group);
        }

        /// <summary>
        /// The hash uses TaskId when present and otherwise the other fields, matching Equals.
        /// StartTime is left out of the hash.
        /// </summary>
        public int GetHashCode(BackupJobKey jobKey)
        {
            if (jobKey.TaskId != null)
                return jobKey.TaskId.GetHashCode();

            return string.Format(
                "{0}:{1}:{2}", jobKey.Client, jobKey.Target, jobKey.Group).GetHashCode();
        }
    }
}
