namespace PhoenixREST.Api.Dto
{
    /// <summary>
    /// Flat Hyper-V job record of the common jobs report. Times are strings and are passed through
    /// as-is.
    /// </summary>
    public class HyperVJobDto
    {
        public long jobID { get; set; }
        public string jobType { get; set; }
        public string startTime { get; set; }
        public string endTime { get; set; }
        public string status { get; set; }
        public string vmName { get; set; }
        public string organizationName { get; set; }
        public string errorCode { get; set; }
        public string errorMessage { get; set; }
    }
}
