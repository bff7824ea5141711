using System;
using System.Collections.Generic;

namespace Nutanix.Mappers
{
    /// <summary>
    /// Treats keys as equal when they have the same task id, or else when start time, client,
    /// target and group are all equal.
    /// </summary>
    public class BackupJobKeyComparer : IEqualityComparer<BackupJobKey>
    {
        /// <summary>
        /// returns equality of the 2 objects based on Task/Job id, Start time, client, target and group
        /// </summary>
        /// <param name="lhs"></param>
        /// <param name="rhs"></param>
        /// <returns></returns>
        public bool Equals(BackupJobKey lhs, BackupJobKey rhs)
        {
            if (lhs == null || rhs == null)
            {
                //If both are null equals is true otherwise its false
                if (lhs == null && rhs == null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            //If task/job Id are set and equal no need to check further
            if (lhs.TaskId != null && string.Equals(lhs.TaskId, rhs.TaskId))
            {
                return true;
            }

            //Otherwise the logic is the combination of start time, client, target and group
            return lhs.StartTime == rhs.StartTime &&
                   string.Equals(lhs.Client, rhs.Client) &&
                   string.Equals(lhs.Target, rhs.Target) &&
                   string.Equals(lhs.Group, rhs.Group);
        }

        /// <summary>
        /// Create a hashcode
        /// </summary>
        /// <param name="jobKey"></param>
        /// <returns></returns>
        public int GetHashCode(BackupJobKey jobKey)
        {
            // Keys can be equal through their task id alone or through the other fields alone,
            // so no single field is shared by all equal keys; a constant hash keeps every
            // candidate in the same bucket so Equals decides.
            return 0;
        }
    }
}
