/*
 * Holds a job's start and end times, status, error code and text, scan mode and restore figures;
 * restored size comes both as text and as a nullable byte count, and fileSizeDistribution is null
 * until set.
 */
namespace PhoenixREST.Api.Dto.PhoenixCommonJobObj
{
    public class PhoenixJobExecutionDetailsDto
    {
        public string startTime { get; set; }
        public string endTime { get; set; }
        public string status { get; set; }
        public string errorCode { get; set; }
        public string errorMessage { get; set; }
        public string scanMode { get; set; }
        public string restoredData { get; set; }
        public long? restoredDataInBytes { get; set; }
        public string restoredItems { get; set; }
        public PhoenixJobFileSizeDistributionDto fileSizeDistribution { get; set; }
    }
}
