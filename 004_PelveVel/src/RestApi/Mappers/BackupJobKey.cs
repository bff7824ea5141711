/*
 * Identifies a backup job by start time, client, target and group, and supplies a comparer so
 * these keys can be used in hash-based collections; JobId is carried but never compared.
 */
using System;
using System.Collections.Generic;

namespace PelveVel.RestApi.Mappers
{
    public class BackupJobKey
    {
        public long JobId { get; set; }
        public long? StartTime { get; set; }
        public string Client { get; set; }
        public string Target { get; set; }
        public string Group { get; set; }
    }

    public class BackupJobKeyComparer : IEqualityComparer<BackupJobKey>
    {
        public bool Equals(BackupJobKey lhs, BackupJobKey rhs)
        {
            if (lhs == null || rhs == null)
            {
                if (lhs == null && rhs == null)
                    return true;

                if (lhs != null || rhs != null)
                    return false;
            }

            return lhs.StartTime == rhs.StartTime &&
                   String.Equals(lhs.Client, rhs.Client) &&
                   String.Equals(lhs.Target, rhs.Target) &&
                   String.Equals(lhs.Group, rhs.Group);
        }

        public int GetHashCode(BackupJobKey jobKey)
        {
            // StartTime is left out of the hash, which still agrees with Equals: keys that are
            // equal share client, target and group, so they always hash alike.
            return String.Format("{0}:{1}:{2}", jobKey.Client, jobKey.Target, jobKey.Group).GetHashCode();
        }
    }
}
