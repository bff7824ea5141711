namespace Selrifen.Rubrik.Api.Internal {
    #nullable enable

    using System;

    /// <summary>
    /// A set of global runtime configurable config used by QS to control job ingestion, scheduling.
    /// and monitoring related behaviors.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GlobalQuicksilverConfig
    {
        /// <summary>
        /// True if Blackout Window is enabled in the Rubrik CDM cluster. False otherwise.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("enableBlackoutWindow", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableBlackoutWindow { get; set; }
    
        /// <summary>
        /// This value controls the sleep time of each request processed by QS JobFetcher thread.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("jobFetcherSleepTimeSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? JobFetcherSleepTimeSeconds { get; set; }
    
        /// <summary>
        /// In milliseconds. If the age of cached QS state exceeds this value, then its deemed stale.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("maxJobFetcherStalenessMillis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxJobFetcherStalenessMillis { get; set; }
    
        /// <summary>
        /// Number of thread in the JobFetcher. Increase it proportionally to the number of job
        /// categories we can serve at a time.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("jflServerThreadCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? JflServerThreadCount { get; set; }
    
        /// <summary>
        /// Number of milliseconds to sleep between dequeuing requests from the JobFetcher's
        /// request queue.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("jflSleepBetweenDequeuesInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? JflSleepBetweenDequeuesInMs { get; set; }
    
        /// <summary>
        /// JobFetcherLibServer regularly fetches list of job categories, TenantIds, and SlaDomain
        /// info.  This value controls that refresh interval.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("jobCategoriesRefreshIntervalSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? JobCategoriesRefreshIntervalSeconds { get; set; }
    
        /// <summary>
        /// This value controls the sleep between two successive attempts of the periodic upgrade
        /// logic in QuicksilverService.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("upgradeSleepTimeMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? UpgradeSleepTimeMs { get; set; }
    
        /// <summary>
        /// Controls the GC frequency used by quicksilver to discard old state information.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("gcJobFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GcJobFrequencyInMinutes { get; set; }
    
        /// <summary>
        /// Controls how frequently QS runs the job table pruning.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("pruneJobFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PruneJobFrequencyInMinutes { get; set; }
    
        /// <summary>
        /// Controls the table age used by quicksilver to age the current DB to magically recreated
        /// table as a brand-new table.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("pruneJobPruningAgeInDays", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PruneJobPruningAgeInDays { get; set; }
    
        /// <summary>
        /// Number of jobs after which jobs in the table gets aged (current table pruning).
        /// </summary>
        [Newtonsoft.Json.JsonProperty("pruneJobPruningCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PruneJobPruningCount { get; set; }
    
        /// <summary>
        /// Controls how often the audit job process runs.
        /// This job will identify jobs that are stalled or failing consecutively for N times and
        /// take appropriate actions.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("auditJobFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AuditJobFrequencyInMinutes { get; set; }
    
        /// <summary>
        /// This value controls the maximum time in minutes a job may run before the AuditJob
        /// process takes it up.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("auditJobMaxTimeInMinsForJobToRun", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AuditJobMaxTimeInMinsForJobToRun { get; set; }
    
        /// <summary>
        /// This value controls the number of threshold (consecutive failed count) above which
        /// jobs will be stopped with an ERROR or WARNING event. Failed consecutive count is set
        /// to a value greater than (or equal) this value.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("auditJobContinuousFailedCountThreshold", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AuditJobContinuousFailedCountThreshold { get; set; }
    
        /// <summary>
        /// This value controls the number of hours a job will be examined for failure before being
        /// retried or stopped in QS.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("auditJobConsiderationPeriodInHours", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AuditJobConsiderationPeriodInHours { get; set; }
    
        /// <summary>
        /// In hours. If the job run has staled (i.e. not progressed) for this length of time,
        /// we retry/cancel the job.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("auditJobStagnationThresholdInHours", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AuditJobStagnationThresholdInHours { get; set; }
    
        /// <summary>
        /// In hours. If the job has failed consecutively (for so many times above), cancel the
        /// failing job from QS's POV.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("auditJobCancelationThresholdInHours", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AuditJobCancelationThresholdInHours { get; set; }
    
        /// <summary>
        /// This controls how frequently JobMaintainer should run as a background thread to perform
        /// various job maintenance tasks.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("jobMaintainerFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? JobMaintainerFrequencyInMinutes { get; set; }
    
        /// <summary>
        /// This is the frequency at which the JobMaintainer is rolled out to all the nodes.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("perNodeJobMaintainerFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PerNodeJobMaintainerFrequencyInMinutes { get; set; }
    
        /// <summary>
        /// This is the base directory inside which each job creates its ScanCache.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("jobScanCacheBaseDir", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? JobScanCacheBaseDir { get; set; }
    
        /// <summary>
        /// This is the maximum age after which data inside ScanCache is not true.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("jobScanCacheStalenessThresholdMillis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? JobScanCacheStalenessThresholdMillis { get; set; }
    
        /// <summary>
        /// This is the number of milliseconds to sleep in between read shards retries in case
        /// the state of a shard is currently being updated.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("jobScanCacheReadRetrySleepMillis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? JobScanCacheReadRetrySleepMillis { get; set; }
    
        /// <summary>
        /// This is the number of threads that we should use when one read all the shard files
        /// in parallel.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("jobMaintainerScanCacheNumThreads", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? JobMaintainerScanCacheNumThreads { get; set; }
    
        /// <summary>
        /// This is the minimum number of the shard files that each JobIdRecord will be stored
        /// in.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("jobMaintainerScanCacheMinNumShards", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? JobMaintainerScanCacheMinNumShards { get; set; }
    
        /// <summary>
        /// This is the target of jobs that each shard file is supposed to take in.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("jobMaintainerScanCacheTargetJobsPerShard", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? JobMaintainerScanCacheTargetJobsPerShard { get; set; }
    
        /// <summary>
        /// How many times to retry reading a shard before skipping the shard.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("jobMaintainerScanCacheMaxRetriesPerShard", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? JobMaintainerScanCacheMaxRetriesPerShard { get; set; }
    
        /// <summary>
        /// Number of milliseconds to sleep in between read shard retries.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("jobMaintainerScanCacheRetryDelayInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? JobMaintainerScanCacheRetryDelayInMs { get; set; }
    
        /// <summary>
        /// This is the maximum number of shards a record of job-id can go in.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("jobMaintainerScanCacheMaxNumShards", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? JobMaintainerScanCacheMaxNumShards { get; set; }
    
        /// <summary>
        /// Number of times to retry throttling callbacks from QS.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("throttleRetryMaxAttempts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ThrottleRetryMaxAttempts { get; set; }
    
        /// <summary>
        /// Max sleep time in milliseconds with exponential backoff between retries.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("throttleRetryInitialMaxSleepTimeMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ThrottleRetryInitialMaxSleepTimeMs { get; set; }
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static GlobalQuicksilverConfig FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GlobalQuicksilverConfig>(data);
        }
    }
}
