/*
 * Holds a single NAS job in flat form, with its own content classes rather than the
 * NasJobBackupContentDto that NasAllJobsDto uses.
 */
namespace PhoenixREST.Api.Dto
{
    public class NasJobDto
    {
        public string endTime { get; set; }
        public string hostName { get; set; }
        public long jobID { get; set; }
        public string jobType { get; set; }
        public string organizationName { get; set; }
        public string proxyName { get; set; }
        public string shareName { get; set; }
        public string startTime { get; set; }
        public string status { get; set; }
        public string errorCode { get; set; }
        public string errorMessage { get; set; }
        /// <summary>
        /// No constructor creates this, so backupContent is null until set.
        /// </summary>
        public NasBackupContent backupContent { get; set; }
    }

    public class NasBackupContent
    {
        public string organizationName { get; set; }
        public string ruleType { get; set; }
        public NasBackupContentInternal backupContent { get; set; }
    }

    /// <summary>
    /// Unlike NasJobInternalBackupContentDto, backupFolders is a string array here and backupOnly
    /// adds a fourth list; all four start null.
    /// </summary>
    public class NasBackupContentInternal
    {
        public string[] backupAllFilesExcept { get; set; }
        public string[] backupFolders { get; set; }
        public string[] backupOnly { get; set; }
        public string[] excludeSubfolders { get; set; }
    }
}
