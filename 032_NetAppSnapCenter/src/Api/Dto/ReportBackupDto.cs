/*
 * Describes one row of a backup report: the job and backup ids, timing, status, protection group,
 * policy and plugin behind it. GetReportBackupsRsp carries a list of these.
 */
namespace NetAppSnapCenter.Api.Dto
{
    public class ReportBackupDto
    {
        public int? SmBackupId { get; set; }
        public int? SmJobId { get; set; }
        /// <summary>
        /// Start, end and created times, and Duration, are strings as received, not parsed values.
        /// </summary>
        public string StartDateTime { get; set; }
        public string EndDateTime { get; set; }
        public string Duration { get; set; }
        public string CreatedDateTime { get; set; }
        public string Status { get; set; }
        public string ProtectionGroupName { get; set; }
        public int? SmProtectionGroupId { get; set; }
        public string PolicyName { get; set; }
        public int? SmPolicyId { get; set; }
        public string BackupName { get; set; }
        public string VerificationStatus { get; set; }
        public string SmJobError { get; set; }
        public string BackupType { get; set; }
        public string CatalogingStatus { get; set; }
        public string PluginCode { get; set; }
        public string PluginName { get; set; }
        public string JobHost { get; set; }
    }
}
