namespace AzureREST.Api.Dto
{
    /// <summary>
    /// Flexible PostgreSQL LTR backup operation properties (ltrBackupOperations). Times stay the raw
    /// strings of the response; status is "Running" while the backup is still being taken.
    /// </summary>
    public class PostgresLtrBackupProperties
    {
        public string backupName { get; set; }
        public long? datasourceSizeInBytes { get; set; }
        public string status { get; set; }
        public string startTime { get; set; }
        public string endTime { get; set; }
        public string errorCode { get; set; }
        public string errorMessage { get; set; }
    }
}
