/*
 * Describes one row of a clone report, tying the clone job to its host, policy and plugin and
 * listing the resources it was cloned from and to. GetReportCloneRsp carries a list of these.
 */
namespace NetAppSnapCenter.Api.Dto
{
    public class ReportCloneDto
    {
        public int? SmCloneId { get; set; }
        public int? SmJobId { get; set; }
        public string StartDateTime { get; set; }
        public string EndDateTime { get; set; }
        public string Duration { get; set; }
        public string Status { get; set; }
        public int? SmProtectionGroupId { get; set; }
        public string PolicyName { get; set; }
        public int? SmPolicyId { get; set; }
        public int? SmBackupPolicyId { get; set; }
        public string CloneHostName { get; set; }
        public string PluginCode { get; set; }
        public string PluginName { get; set; }
        public int? CloneHostId { get; set; }
        public string CloneName { get; set; }
        /// <summary>
        /// Both resource collections are arrays, not lists, and they stay null when never set.
        /// </summary>
        public Sourceresource[] SourceResources { get; set; }
        public Clonedresource[] ClonedResources { get; set; }
        public string SmJobError { get; set; }
    }
}
