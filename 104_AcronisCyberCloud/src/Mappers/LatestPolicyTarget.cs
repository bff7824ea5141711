/*
 * Holds a policy name, a target name and an optional timestamp; PolicyName can only be set inside
 * the class.
 */
using System;

namespace AcronisCyberCloud.Mappers
{
    public class LatestPolicyTarget
    {
        public string PolicyName { get; private set; }
        public string TargetName { get; set; }
        public DateTime? TimeStamp { get; set; }
    }
}
