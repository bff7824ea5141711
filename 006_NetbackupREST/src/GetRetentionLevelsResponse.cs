using System.Collections.Generic;

namespace NetbackupREST
{
    public class RetentionLevelDetails
    {
        /// <summary>
        /// retention period value in seconds.
        /// </summary>
        public long RetentionPeriodInSeconds { get; set; }
        /// <summary>
        /// value of retentionPeriod label.
        /// </summary>
        public string RetentionPeriodLabel { get; set; }
    }
    /// <summary>
    /// Id is the retention level number that jobs report in their RetentionLevel field.
    /// </summary>
    public class RetentionLevelData
    {
        /// <summary>
        /// Id is retention Level.
        /// </summary>
        public long Id { get; set; }
        public RetentionLevelDetails Attributes { get; set; }
    }
    public class GetRetentionLevelsResponse
    {
        public List<RetentionLevelData> Data { get; set; }
    }
}
