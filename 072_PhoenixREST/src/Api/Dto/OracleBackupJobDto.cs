/*
 * Shapes one database backup job as listed by GetOracleBackupJobListRsp, covering organization,
 * backup set, server and database, policy, execution, data-transfer and environment details, and a
 * remediation link. ObjEnvironmentdetails, declared here and reused by OracleStoreBackupDto, holds
 * each rate and retry duration both as text and as a number. No constructor creates the nested
 * objects, so each is null when the payload omits it.
 */
namespace PhoenixREST.Api.Dto
{
    public class OracleBackupJobDto
    {
        public long organizationID { get; set; }
        public string organizationName { get; set; }
        public long backupsetID { get; set; }
        public long jobID { get; set; }
        public string jobType { get; set; }
        public string jobSubType { get; set; }
        public string serverName { get; set; }
        public string dbName { get; set; }
        public long backupPolicyID { get; set; }
        public string backupPolicyName { get; set; }
        public ObjExecutiondetails executionDetails { get; set; }
        public PhoenixCommonJobObj.PhoenixJobDataTransferInfoDto dataTransfer { get; set; }
        public ObjEnvironmentdetails environmentDetails { get; set; }
        public string RemediateUrl { get; set; }
    }

    public class ObjEnvironmentdetails
    {
        public string diskReadRate { get; set; }
        public float diskReadRateInKBps { get; set; }
        public long networkRetries { get; set; }
        public string networkRetryDuration { get; set; }
        public long networkRetryDurationInSeconds { get; set; }
    }
}
