/*
 * Describes one file server job record as a tree of plain properties: job identity and server
 * names at the top, with nested objects for backup content, execution, environment, estimation and
 * data-transfer details that the other job shapes share. The constructor creates all five nested
 * objects, and FsJobBackupContentDto creates its own inner object in turn. Callers can therefore
 * set nested fields on a new instance without null checks, though the strings and folder arrays
 * start null.
 */
using PhoenixREST.Api.Dto.PhoenixCommonJobObj;

namespace PhoenixREST.Api.Dto
{
    public class FileServerAllJobsDto
    {
        /// <summary>
        /// Creating the nested objects here gives a fresh instance non-null branches, but any
        /// setter can still replace one of them with null.
        /// </summary>
        public FileServerAllJobsDto()
        {
            this.backupContent = new FsJobBackupContentDto();
            this.executionDetails = new PhoenixJobExecutionDetailsDto();
            this.environmentDetails = new PhoenixJobEnvironmentDetailsDto();
            this.estimationDetails = new PhoenixJobEstimationDetailsDto();
            this.dataTransfer = new PhoenixJobDataTransferInfoDto();
        }
        public long jobID { get; set; }
        public string organizationName { get; set; }
        public string jobType { get; set; }
        public string serverName { get; set; }
        public FsJobBackupContentDto backupContent { get; set; }
        public PhoenixJobExecutionDetailsDto executionDetails { get; set; }
        public PhoenixJobEnvironmentDetailsDto environmentDetails { get; set; }
        public string RemediateUrl { get; set; }
        public string backupPolicyName { get; set; }
        public PhoenixJobEstimationDetailsDto estimationDetails { get; set; }
        public PhoenixJobDataTransferInfoDto dataTransfer { get; set; }
        public string destinationServerName { get; set; }
    }

    /// <summary>
    /// Its constructor builds the inner content object, so a new FileServerAllJobsDto already has
    /// backupContent.backupContent ready to fill.
    /// </summary>
    public class FsJobBackupContentDto
    {
        public FsJobBackupContentDto()
        {
            this.backupContent = new FsJobInternalBackupContentDto();
        }
        public string ruleName { get; set; }
        public FsJobInternalBackupContentDto backupContent { get; set; }
    }

    public class FsJobInternalBackupContentDto
    {
        /// <summary>
        /// The three arrays are never allocated in this type and stay null until assigned.
        /// </summary>
        public string[] backupFolders { get; set; }
        public string[] excludeSubfolders { get; set; }
        public string[] excludeBackupFiles { get; set; }
    }
}
