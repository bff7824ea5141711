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
    /// Two keys with equal TaskId are always treated as equal, even when both TaskIds are null, so
    /// keys without a task id all collide.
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

            if (string.Equals(lhs.TaskId, rhs.TaskId))
                return true;

            return
                lhs.StartTime == rhs.StartTime &&
                string.Equals(lhs.Client, rhs.Client) &&
                string.Equals(lhs.Target, rhs.Target) &&
                string.Equals(lhs.Group, rhs.Group);
        }

        /// <summary>
        /// The hash includes TaskId together with the other fields, but Equals can match on TaskId
        /// alone, so equal keys can hash differently and a duplicate lookup can miss. StartTime is
        /// left out of the hash.
        /// </summary>
        public int GetHashCode(BackupJobKey jobKey)
        {
            return string.Format(
                jobKey.TaskId + ":" + jobKey.Client + ":"  + jobKey.Target + ":" + jobKey.Group).GetHashCode();
        }
    }
}
