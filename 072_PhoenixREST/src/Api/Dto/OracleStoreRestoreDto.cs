/*
 * Shapes one store restore job: backup set and mount, source and destination servers, execution
 * and environment details, and a remediation link. ObsEnvironmentdetails has the same members as
 * OrgEnvironmentdetails, but the two are separate types.
 */
namespace PhoenixREST.Api.Dto
{
    public class OracleStoreRestoreDto
    {
        public long jobID { get; set; }
        public string organizationName { get; set; }
        public string jobType { get; set; }
        public long backupsetID { get; set; }
        public string backupMountName { get; set; }
        public string sourceServerName { get; set; }
        /// <summary>
        /// Spelled destServerName, unlike destinationServerName in the other restore DTOs; with no
        /// JsonProperty attribute, this spelling is the JSON key it binds to.
        /// </summary>
        public string destServerName { get; set; }
        public ObsExecutiondetails executionDetails { get; set; }
        public ObsEnvironmentdetails environmentDetails { get; set; }
        public string RemediateUrl { get; set; }
    }
    public class ObsEnvironmentdetails
    {
        public string diskWriteRate { get; set; }
        public float diskWriteRateInKBps { get; set; }
        public long networkRetries { get; set; }
        public string networkRetryDuration { get; set; }
        public long networkRetryDurationInSeconds { get; set; }
    }
}
