/*
 * Holds a single file server job in flat form, with timing, status and error text as strings, plus
 * a backup content branch that the constructors build two levels deep.
 */
namespace PhoenixREST.Api.Dto
{
    public class FileServerJobDto
    {
        /// <summary>
        /// Building FileServerBackupContent here also runs that class's constructor, so
        /// backupContent.backupContent is non-null right after construction.
        /// </summary>
        public FileServerJobDto()
        {
            this.backupContent = new FileServerBackupContent();
        }
        public string organizationName { get; set; }
        public long jobID { get; set; }
        public string jobType { get; set; }
        /// <summary>
        /// Times are kept as text; this type applies no parsing or format.
        /// </summary>
        public string startTime { get; set; }
        public string endTime { get; set; }
        public string status { get; set; }
        public FileServerBackupContent backupContent { get; set; }
        public string serverName { get; set; }
        public string errorCode { get; set; }
        public string errorMessage { get; set; }
    }
    public class FileServerBackupContent
    {
        public FileServerBackupContent()
        {
            this.backupContent = new FileServerBackupContentInternal();
        }
        public string ruleName { get; set; }
        public FileServerBackupContentInternal backupContent { get; set; }
    }

    /// <summary>
    /// Its arrays are left null until assigned.
    /// </summary>
    public class FileServerBackupContentInternal
    {
        public string[] backupFolders { get; set; }
        public string[] excludeSubfolders { get; set; }
        public string[] excludeBackupFiles { get; set; }
    }
}
