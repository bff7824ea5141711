/*
 * Describes one NAS job record: proxy, host and share names for the source and for a destination,
 * plus the shared execution, environment, estimation and data-transfer objects. The constructor
 * creates those five nested objects. NasJobBackupContentDto has no constructor, so
 * backupContent.backupContent stays null on a new instance and must be assigned before its fields
 * are set.
 */
using PhoenixREST.Api.Dto.PhoenixCommonJobObj;

namespace PhoenixREST.Api.Dto
{
    public class NasAllJobsDto
    {
        public NasAllJobsDto()
        {
            this.backupContent = new NasJobBackupContentDto();
            this.executionDetails = new PhoenixJobExecutionDetailsDto();
            this.environmentDetails = new PhoenixJobEnvironmentDetailsDto();
            this.estimationDetails = new PhoenixJobEstimationDetailsDto();
            this.dataTransfer = new PhoenixJobDataTransferInfoDto();
        }
        public long jobID { get; set; }
        public string proxyName { get; set; }
        public string organizationName { get; set; }
        public string jobType { get; set; }
        public string hostName { get; set; }
        public string shareName { get; set; }
        public NasJobBackupContentDto backupContent { get; set; }
        public PhoenixJobExecutionDetailsDto executionDetails { get; set; }
        public PhoenixJobEnvironmentDetailsDto environmentDetails { get; set; }
        public string RemediateUrl { get; set; }

        public string backupPolicyName { get; set; }

        public PhoenixJobEstimationDetailsDto estimationDetails { get; set; }
        public PhoenixJobDataTransferInfoDto dataTransfer { get; set; }

        /// <summary>
        /// The destination host, share and proxy sit beside the source ones as separate strings;
        /// nothing here links or checks them.
        /// </summary>
        public string destinationHostName { get; set; }
        public string destinationShareName { get; set; }
        public string destinationProxyName { get; set; }
    }

    public class NasJobBackupContentDto
    {
        public string organizationName { get; set; }
        public string ruleType { get; set; }
        public NasJobInternalBackupContentDto backupContent { get; set; }
    }

    public class NasJobInternalBackupContentDto
    {
        /// <summary>
        /// Typed as object rather than string[], so code reading it must check its runtime type
        /// before treating it as a list.
        /// </summary>
        public object backupFolders { get; set; }
        public string[] excludeSubfolders { get; set; }
        /// <summary>
        /// This exclusion list is named backupAllFilesExcept, where file server content uses
        /// excludeBackupFiles.
        /// </summary>
        public string[] backupAllFilesExcept { get; set; }
    }
}
