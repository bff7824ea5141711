/*
 * Cluster and remote cluster info models. ClusterStats.UsagePerfStats is typed UsageStats, a
 * separate class from UsagePerfStats in ViewBox.cs with the same two properties, so one cannot be
 * assigned to the other.
 */
namespace Cohesity
{
    
    public class UsageStats
    {
        public long TotalPhysicalUsageBytes { get; set; }
        public long PhysicalCapacityBytes { get; set; }

    }

    public class ClusterStats
    {
        public UsageStats UsagePerfStats { get; set; }
    }

    public class ClusterInfo
    {
        public string Name { get; set; }
        public string ClusterSoftwareVersion { get; set; }
        public ClusterStats Stats { get; set; }
    }
    
    public class RemoteClusterInfo
    {
        public long ClusterId { get; set; }
        public string Name { get; set; }
    }
}
