/*
 * Builds a policy record from one CvPolicyScheduleData. PopulateCvPolicyScheduleData joins the
 * schedule policy and schedule id into PolicyId, and combines task, backup type and pattern into
 * both type and description. It hands the name to Utility.GetPolicyName and marks the record
 * enabled.
 */
using Selrifen.ManagedAPI;

namespace PelveVel
{
    internal class PelveVelPolicyInfoData
    {
        public string PolicyId { get; set; }

        public string PolicyType { get; set; }

        public string PolicyDescription { get; set; }

        public string PolicyName { get; set; }

        public string PolicyClient { get; set; }

        public bool Enabled { get; set; }

        public void Dump()
        {
            Logger.LogDebug("Policy Id: {0}, Type: {1}, Description: {2}, Name: {3}, Client: {4}, Enabled: {5}", this.PolicyId, this.PolicyType, this.PolicyDescription, this.PolicyName, this.PolicyClient, this.Enabled);
        }

        public void PopulateCvPolicyScheduleData(CvPolicyScheduleData data)
        {
            var scheduleTask = data.ScheduleTask;
            var scHeDBackupType = data.SCHeDBackupType;
            var scHeDPattern = data.SCHeDPattern;
            var scheduleId = data.ScheduleID.ToString();
            var clientName = data.ClientName;
            var scHeDBackupDay = data.SCHeDBackupDay;
            var schedulePolicy = data.SchedulePolicy;
            var scheduleName = data.ScheduleName;
            // For example, schedule policy "Daily" with ScheduleID 7 gives "Daily_7".
            PolicyId = string.Format("{0}_{1}", schedulePolicy, scheduleId);
            PolicyType = string.Format("{0} {1} {2}", scheduleTask, scHeDBackupType, scHeDPattern);
            // Same three parts as PolicyType but in reverse order: pattern, backup type, then
            // task.
            PolicyDescription = string.Format("{0} {1} {2}", scHeDPattern, scHeDBackupType, scheduleTask);
            PolicyClient = clientName;
            PolicyName = Utility.GetPolicyName(scheduleName, schedulePolicy, scHeDPattern, scHeDBackupType, scheduleTask, scHeDBackupDay, scheduleId);
            // Every populated record is marked enabled, whatever the source data holds.
            Enabled = true;
        }
    }
}
