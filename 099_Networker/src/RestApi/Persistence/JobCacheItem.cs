namespace Networker.RestApi.Persistence
{
    /// <summary>
    /// A cached job: its name (the job id) is the key of the cache table.
    /// </summary>
    public class JobCacheItem
    {
        public string JobName { get; set; }
        public JobState JobState { get; set; }

        /// <summary>The NetWorker job id the name holds; null when it is not a number.</summary>
        public long? JobId() => long.TryParse(JobName, out long id) ? id : (long?)null;
    }
}
