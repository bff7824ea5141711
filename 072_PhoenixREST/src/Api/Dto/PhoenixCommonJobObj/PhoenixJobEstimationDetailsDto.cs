/*
 * Holds scan and file-change estimates for a job, with counts as nullable longs and a file size
 * distribution whose buckets are strings.
 */
namespace PhoenixREST.Api.Dto.PhoenixCommonJobObj
{

    public class PhoenixJobEstimationDetailsDto
    {
        public string sourceDataScanned { get; set; }
        public long? sourceDataScannedInBytes { get; set; }
        public long? filesScanned { get; set; }
        public long? filesChanged { get; set; }
        public long? filesAdded { get; set; }
        public long? filesRemoved { get; set; }
        /// <summary>
        /// No constructor creates this, so it is null unless set; PhoenixJobExecutionDetailsDto
        /// reuses the same type.
        /// </summary>
        public PhoenixJobFileSizeDistributionDto fileSizeDistribution { get; set; }
        public string estimationTimeTaken { get; set; }
        public string estimationTimeTakenInSeconds { get; set; }
    }

    /// <summary>
    /// Each member name starts with an underscore because a C# identifier cannot begin with a
    /// digit.
    /// </summary>
    public class PhoenixJobFileSizeDistributionDto
    {
        public string _01KB { get; set; }
        public string _110KB { get; set; }
        public string _116MB { get; set; }
        public string _10100KB { get; set; }
        public string _100KB1MB { get; set; }
        public string _16MB { get; set; }
    }
}
