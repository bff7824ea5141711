namespace AzureREST.Api.Dto
{
    /// <summary>
    /// One row of the AddonAzureBackupJobs table of a Log Analytics workspace. ConvertLogAnalyticsRspToDtoList
    /// sets each property from the column of the same name, as text, so every column property is a string.
    /// </summary>
    public class LogAnalyticsAzureBackupJobsDto
    {
        public string ResourceId { get; set; }
        public string Category { get; set; }
        public string OperationName { get; set; }
        public string VaultName { get; set; }
        public string BackupManagementType { get; set; }
        public string BackupItemUniqueId { get; set; }
        public string ProtectedContainerUniqueId { get; set; }
        public string JobUniqueId { get; set; }
        public string JobOperation { get; set; }
        public string JobOperationSubType { get; set; }
        public string JobStatus { get; set; }
        public string JobFailureCode { get; set; }
        public string JobStartDateTime { get; set; }
        public string JobDurationInSecs { get; set; }
        public string DataTransferredInMB { get; set; }

        /// <summary>
        /// Not a column: the portal link LinkFactory builds from ResourceId.
        /// </summary>
        public string RemediateUrl { get; set; }
    }
}
