/*
 * Defines a key for matching backup jobs and an equality comparer for it. Two keys are equal when
 * both have the same non-null TaskId, or else when StartTime, Client, Target and Group all match.
 * The hash is built from the TaskId and the three strings.
 */
using System;
using System.Collections.Generic;

namespace AcronisCyberProtect.Mappers
{
    public class BackupJobKey
    {
        public string TaskId { get; set; }

        /// <summary>
        /// Nullable: two keys with a null StartTime compare equal on this field under lifted ==.
        /// </summary>
        public long? StartTime { get; set; }

        public string Client { get; set; }

        public string Target { get; set; }

        public string Group { get; set; }
    }

    public class BackupJobKeyComparer : IEqualityComparer<BackupJobKey>
    {
        public bool Equals(BackupJobKey lhs, BackupJobKey rhs)
        {
            // The condition is true only when both sides are null, and two null keys are equal.
            if (((object)lhs == null || (object)rhs == null) && ((object)lhs == null && (object)rhs == null))
            {
                return true;
            }

            // Exactly one null side means the keys are not equal.
            if (((object)lhs == null && (object)rhs != null) || ((object)lhs != null && (object)rhs == null))
            {
                return false;
            }

            // Keys without a TaskId match only through the other fields.
            return lhs.TaskId != null && string.Equals(lhs.TaskId, rhs.TaskId)
                   || (lhs.StartTime == rhs.StartTime && string.Equals(lhs.Client, rhs.Client) &&
                       string.Equals(lhs.Target, rhs.Target) && string.Equals(lhs.Group, rhs.Group));
        }

        public int GetHashCode(BackupJobKey jobKey)
        {
            // Joins TaskId, Client, Target and Group with colons, with null parts turning into
            // empty text: "t1", "c", null and "g" give "t1:c::g". StartTime is not part of the
            // hash.
            return (jobKey.TaskId + ":" + jobKey.Client + ":" + jobKey.Target + ":" + jobKey.Group).GetHashCode();
        }
    }
}
