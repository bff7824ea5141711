/*
 * Turns one CvPolicyScheduleData into a schedule record. Its id is prefixed with the first
 * non-empty value among the schedule policy, schedule name and client name. The backup day, backup
 * type and pattern fill the remaining fields.
 */
using Selrifen.ManagedAPI;

namespace PelveVel
{
    internal class PelveVelPolicyScheduleData
    {
        public string ScheduleId { get; set; }

        public string ScheduleName { get; set; }

        public string Description { get; set; }

        public string CanonicalLevel { get; set; }

        public string ScheduleType { get; set; }

        public void Dump()
        {
            Logger.LogDebug("PelveVel Policy Schedule: Id {0}, Name {1}, Description {2}", ScheduleId, ScheduleName, Description);
        }

        public void Populate(CvPolicyScheduleData data)
        {
            var policyName = data.SchedulePolicy;
            var schedName = data.ScheduleName;
            // For example, an empty policy with schedule name "Nightly" and ScheduleID 3 gives
            // "Nightly_3". If both are empty, the client name is used instead.
            var name = string.IsNullOrEmpty(policyName) ? schedName : policyName;
            {
                if (string.IsNullOrEmpty(name))
                {
                    name = data.ClientName;
                }
            }
            ScheduleId = string.Format("{0}_{1}", name, data.ScheduleID);
            // Both name and description take the backup day.
            ScheduleName = data.SCHeDBackupDay;
            Description = data.SCHeDBackupDay;
            CanonicalLevel = data.SCHeDBackupType;
            ScheduleType = data.SCHeDPattern;
        }
    }
}
