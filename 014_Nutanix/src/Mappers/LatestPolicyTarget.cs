/*
 * Pairs a policy name with a target name and an optional time stamp.
 */
using System;

namespace Nutanix.Mappers
{
    public class LatestPolicyTarget
    {
        public string PolicyName { get; private set; }
        public string TargetName { get; set; }
        public DateTime? TimeStamp { get; set; }
    }
}
