/*
 * Shapes one store backup job, identified by backup set and mount name rather than by database
 * name. It reuses ObjExecutiondetails and ObjEnvironmentdetails from OracleBackupJobDto together
 * with the shared data-transfer block.
 */
namespace PhoenixREST.Api.Dto
{
    public class OracleStoreBackupDto
    {
        public string organizationName { get; set; }
        public long jobID { get; set; }
        public string jobType { get; set; }
        public string jobSubType { get; set; }
        public long backupsetID { get; set; }
        public string backupMountName { get; set; }
        public string serverName { get; set; }
        public ObjExecutiondetails executionDetails { get; set; }
        public PhoenixCommonJobObj.PhoenixJobDataTransferInfoDto dataTransfer { get; set; }
        public ObjEnvironmentdetails environmentDetails { get; set; }
        public long organizationID { get; set; }
    }
}
