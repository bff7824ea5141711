namespace Selrifen.Rubrik.Api.Internal
{
    using System.ComponentModel.DataAnnotations;
    using Newtonsoft.Json;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GlobalForgeConfig
    {
        [Newtonsoft.Json.JsonPropertyAttribute("proxyConfiguration", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ProxyConfiguration { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("log4jMonitorIntervalSeconds", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Log4jMonitorIntervalSeconds { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("log4jTraceLoggers", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Log4jTraceLoggers { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("syslogAppName", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SyslogAppName { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("syslogFormat", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SyslogFormat { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("syslogHost", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SyslogHost { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("syslogMdcId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SyslogMdcId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("syslogMsgId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SyslogMsgId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("syslogNewLine", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? SyslogNewLine { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("syslogPort", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SyslogPort { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("syslogProtocol", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SyslogProtocol { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("diskCheckerMountPartitionsRate", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DiskCheckerMountPartitionsRate { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("diskCheckerPartitionMountRate", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DiskCheckerPartitionMountRate { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("brikAwareConversionEnabled", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? BrikAwareConversionEnabled { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("verifyBrikSerialsOnAdd", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? VerifyBrikSerialsOnAdd { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("blinkLedForDiskStatus", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? BlinkLedForDiskStatus { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("blockCassandraForRemovedNodes", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? BlockCassandraForRemovedNodes { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("autoRemoveJobInMemorySemShares", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AutoRemoveJobInMemorySemShares { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("autoRemoveDeadNodeJobFrequencyInMinutes", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AutoRemoveDeadNodeJobFrequencyInMinutes { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("autoRemoveDeadNodeJobNotificationFrequencyInMinutes", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AutoRemoveDeadNodeJobNotificationFrequencyInMinutes { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("autoRemoveMaxAllowed", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AutoRemoveMaxAllowed { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("autoRemoveDeadNodeResurrectionWindowMultiplier", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AutoRemoveDeadNodeResurrectionWindowMultiplier { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("autoRemoveMinNodesAtStart", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AutoRemoveMinNodesAtStart { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("autoInstallOnAddEnabled", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? AutoInstallOnAddEnabled { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("autoInstallMinVersion", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AutoInstallMinVersion { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("addNodesPollingPeriodSecs", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AddNodesPollingPeriodSecs { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("decommissionRetryAttempts", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DecommissionRetryAttempts { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("sdfsDecommissionPollingPeriodSecs", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SdfsDecommissionPollingPeriodSecs { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("subrangeRepairOnNodeRemoval", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? SubrangeRepairOnNodeRemoval { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("cassandraNumThreadsForRepair", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CassandraNumThreadsForRepair { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("cassandraDefaultThroughputForCompaction", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CassandraDefaultThroughputForCompaction { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("cassandraRepairThroughputForCompaction", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CassandraRepairThroughputForCompaction { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("cassandraDefaultThroughputForStreaming", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CassandraDefaultThroughputForStreaming { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("cassandraRepairThroughputForStreaming", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CassandraRepairThroughputForStreaming { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("preferForceRebootByDefault", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? PreferForceRebootByDefault { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("preferForceRebootForKeyRotation", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? PreferForceRebootForKeyRotation { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("runRepairBeforeDecommission", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? RunRepairBeforeDecommission { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("platformsSkippingSetChassisInfoOnReplaceNode", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PlatformsSkippingSetChassisInfoOnReplaceNode { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("hardwareCheckCmd", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string HardwareCheckCmd { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("hardwareCheckPeriod", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? HardwareCheckPeriod { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("hardwareCheckDedupeWindow", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? HardwareCheckDedupeWindow { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("diskUnhealthyDedupeWindow", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DiskUnhealthyDedupeWindow { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("networkInterfaceForIpv6Config", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string NetworkInterfaceForIpv6Config { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("stalenessThresholdInMillisForLowSeverityNodeDownNotification", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? StalenessThresholdInMillisForLowSeverityNodeDownNotification { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("stalenessThresholdInMillisForHighSeverityNodeDownNotification", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? StalenessThresholdInMillisForHighSeverityNodeDownNotification { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("stalenessThresholdInMillisForRepeatedNodeDownNotifications", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? StalenessThresholdInMillisForRepeatedNodeDownNotifications { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("repeatedNodeDownNotificationFrequencyInMillis", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RepeatedNodeDownNotificationFrequencyInMillis { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("performNodeHealthChecksFromBadNodes", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? PerformNodeHealthChecksFromBadNodes { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("nodeUpNotificationsEnabled", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? NodeUpNotificationsEnabled { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("lowSeverityNodeDownNotificationsEnabled", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? LowSeverityNodeDownNotificationsEnabled { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("highSeverityNodeDownNotificationsEnabled", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HighSeverityNodeDownNotificationsEnabled { get; set; }
        
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static GlobalForgeConfig FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GlobalForgeConfig>(data);
        }
    }
}
