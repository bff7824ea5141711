namespace PhoenixREST.Api.Dto
{
    /// <summary>
    /// Execution details of an Oracle backup job (direct to cloud or to a backup store).
    /// </summary>
    public class ObjExecutiondetails
    {
        public string startTime { get; set; }
        public string endTime { get; set; }
        public string status { get; set; }
        public string errorCode { get; set; }
        public string errorMessage { get; set; }
    }

    /// <summary>
    /// Execution details of an Oracle direct to cloud restore job: the restored data comes as text
    /// and in bytes, the restored items as text.
    /// </summary>
    public class OrjExecutiondetails
    {
        public string startTime { get; set; }
        public string endTime { get; set; }
        public string status { get; set; }
        public string errorCode { get; set; }
        public string errorMessage { get; set; }
        public string restoredData { get; set; }
        public long? restoredDataInBytes { get; set; }
        public string restoredItems { get; set; }
    }

    /// <summary>
    /// Execution details of an Oracle backup store restore job, same fields as the direct to cloud
    /// one.
    /// </summary>
    public class ObsExecutiondetails
    {
        public string startTime { get; set; }
        public string endTime { get; set; }
        public string status { get; set; }
        public string errorCode { get; set; }
        public string errorMessage { get; set; }
        public string restoredData { get; set; }
        public long? restoredDataInBytes { get; set; }
        public string restoredItems { get; set; }
    }
}
