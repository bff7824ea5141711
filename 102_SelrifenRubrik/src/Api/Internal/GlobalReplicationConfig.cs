#nullable enable

namespace Selrifen.Rubrik.Api.Internal {
    #nullable enable


    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GlobalReplicationConfig
    {
        /// <summary>
        /// Max retries to attempt to pull data from another node till a max value is reached.
        /// In that case, it will pick another source node and pull content from there.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("maxPullContentRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxPullContentRetries { get; set; }
    
        /// <summary>
        /// Delay in seconds between retries of pulling content.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("delayPullContentRetryInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DelayPullContentRetryInSeconds { get; set; }
    
        /// <summary>
        /// Max retries when trying to create buffers on target cluster (which involves doing
        /// a RPC call on another cluster) before giving up.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("updateReplNodesMaxRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? UpdateReplNodesMaxRetries { get; set; }
    
        /// <summary>
        /// When there is no work, snapshot replication job will explicitly sleep for this much time before
        /// doing other useful actions.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("snapshotReplicationJobNoWorkDelayInMillis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SnapshotReplicationJobNoWorkDelayInMillis { get; set; }
    
        /// <summary>
        /// When there is no work, log replication job will explicitly sleep for this much time before
        /// doing other useful actions.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("logReplicationJobNoWorkDelayInMillis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LogReplicationJobNoWorkDelayInMillis { get; set; }
    
        /// <summary>
        /// When the snapshot replication job is throttled, replication task will explicitly sleep for this time before
        /// receiving new data. This is on top of the estimated time as computed based on the data that had
        /// to be sent before being throttled.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("snapshotReplicationThrottlingMessageExtraDelayInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SnapshotReplicationThrottlingMessageExtraDelayInSeconds { get; set; }
    
        /// <summary>
        /// When the log replication job is throttled, replication task will explicitly sleep for this time before
        /// receiving new data. This is on top of the estimated time as computed based on the data that had
        /// to be sent before being throttled.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("logReplicationThrottlingMessageExtraDelayInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LogReplicationThrottlingMessageExtraDelayInSeconds { get; set; }
    
        /// <summary>
        /// Physical objects that are marked deallocated in our system may not be visible in the remote DFS
        /// due to flushing buffers, metadata updates, etc. To allow for that, we relay this number as the number
        /// of hours we allow for in a remote cluster before we try issuing a deleteBlob against it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("remoteBlobStoreHandleGracePeriodInHours", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RemoteBlobStoreHandleGracePeriodInHours { get; set; }
    
        /// <summary>
        /// This value controls how many sub-objects upto can be pulled in parallel from a remote cluster
        /// as part of replication.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("maxParallelSubObjPullsPerNodeInMemSemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxParallelSubObjPullsPerNodeInMemSemShares { get; set; }
    
        /// <summary>
        /// This config controls the number of sub objects allowed to be pulled per job irrespective
        /// of the cluster size.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("maxParallelSubObjPullsPerJob", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxParallelSubObjPullsPerJob { get; set; }
    
        /// <summary>
        /// This config controls the number of sub objects allowed to be pulled per job based on
        /// the size of cluster. This is used with min of maxParallelSubObjPullsPerJob to decide
        /// the parallel sub-object pulls.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("maxParallelSubObjPullsPerNodePerJob", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxParallelSubObjPullsPerNodePerJob { get; set; }
    
        /// <summary>
        /// Max retries for releasing replicated resources before quiting snapshot replication.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("releaseReplicateResourceMaxRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ReleaseReplicateResourceMaxRetries { get; set; }
    
        /// <summary>
        /// A boolean flag to enable/disable network throttling.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("enableNetworkThrottle", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableNetworkThrottle { get; set; }
    
        /// <summary>
        /// In minutes. This controls how often Network Throttle Daemon (NTD) runs to update cluster-level network throttle logic.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("networkThrottleFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NetworkThrottleFrequencyInMinutes { get; set; }
    
        /// <summary>
        /// NTD will try to add an additional fraction of the bandwidth as specified by this value.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("networkBandwidthOverheadFraction", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? NetworkBandwidthOverheadFraction { get; set; }
    
        /// <summary>
        /// Max retries for updating tokens on each node before giving up and letting the next `NetworkThrottleFrequencyInMinutes`
        /// do it again.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("maxNetworkThrottleUpdateRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxNetworkThrottleUpdateRetries { get; set; }
    
        /// <summary>
        /// Number of milliseconds NTD sleeps before retrying its throttle computation.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("manageNetworkThrottleDelayInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ManageNetworkThrottleDelayInMs { get; set; }
    
        /// <summary>
        /// Number of tokens for pull replication as defined by NTD.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("pullReplicateNetworkThrottleNumOfTokens", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PullReplicateNetworkThrottleNumOfTokens { get; set; }
    
        /// <summary>
        /// Number of tokens for MSSQL log replication as defined by NTD.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("mssqlLogReplicateNetworkThrottleNumOfTokens", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MssqlLogReplicateNetworkThrottleNumOfTokens { get; set; }
    
        /// <summary>
        /// This much bandwidth is needed to be reserved from the available bandwidth for replication.
        /// This allows snapshot replication to use bandwidth when log replication is ongoing parallely.
        /// Set to 0, to disable either snapshot or log replication using all available bandwidth.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("minBandwidthForReplicationInMbps", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? MinBandwidthForReplicationInMbps { get; set; }
    
        /// <summary>
        /// This is the minimum bandwidth needed for each replication job. This needs to be same for both
        /// source and target cluster
        /// </summary>
        [Newtonsoft.Json.JsonProperty("minBandwidthPerReplicationJobInMbps", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? MinBandwidthPerReplicationJobInMbps { get; set; }
    
        /// <summary>
        /// This controls the frequency after which master checks if it is able to communicates with
        /// each of the node in the replicated pair.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("remoteClusterConnectivityCheckFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RemoteClusterConnectivityCheckFrequencyInMinutes { get; set; }
    
        /// <summary>
        /// How many times to retry when communicating to all nodes of the replciated pair.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("remoteClusterConnectivityCheckNumRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RemoteClusterConnectivityCheckNumRetries { get; set; }
    
        /// <summary>
        /// How many times to ping each node in the replicated pair.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("remoteClusterConnectivityCheckPingRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RemoteClusterConnectivityCheckPingRetries { get; set; }
    
        /// <summary>
        /// Number of milliseconds to wait between two successive pings to the node in the replicated pair.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("remoteClusterConnectivityCheckWaitBeforeRetryInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RemoteClusterConnectivityCheckWaitBeforeRetryInMs { get; set; }
    
        /// <summary>
        /// Frequency in minutes of connectivity failure notifications for the replicated pair.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("remoteClusterConnectivityFailureNotificationFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RemoteClusterConnectivityFailureNotificationFrequencyInMinutes { get; set; }
    
        /// <summary>
        /// Number of retries when communicating with a remote cluster.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("remoteClusterRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RemoteClusterRetries { get; set; }
    
        /// <summary>
        /// This config value refers to the sleep time in milliseconds before the first retry is attempted.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("remoteClusterRetryInitialIntervalInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RemoteClusterRetryInitialIntervalInMs { get; set; }
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static GlobalReplicationConfig FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GlobalReplicationConfig>(data);
        }
    }
}
