/*
 * Shapes one database restore job: the backup set and database restored, source and destination
 * servers, execution and environment details, and a remediation link. OrgEnvironmentdetails
 * follows the same pattern as the backup job's environment block but reports the disk write rate
 * instead of the read rate, again with text and numeric forms held as separate properties.
 */
namespace PhoenixREST.Api.Dto
{
    public class OracleRestoreJobDto
    {
        public long jobID { get; set; }
        public long organizationID { get; set; }
        public string organizationName { get; set; }
        public string jobType { get; set; }
        public long backupsetID { get; set; }
        public string dbName { get; set; }
        public string sourceServerName { get; set; }
        public string destinationServerName { get; set; }
        public OrjExecutiondetails executionDetails { get; set; }
        public OrgEnvironmentdetails environmentDetails { get; set; }
        public string RemediateUrl { get; set; }
    }
    public class OrgEnvironmentdetails
    {
        public string diskWriteRate { get; set; }
        public float diskWriteRateInKBps { get; set; }
        public long networkRetries { get; set; }
        public string networkRetryDuration { get; set; }
        public long networkRetryDurationInSeconds { get; set; }
    }
}
