/*
 * View box model: partition id, removal state text, name and stats, where stats nest an id and
 * physical usage and capacity byte counts.
 */
namespace Cohesity
{
    public class UsagePerfStats
    {
        public long TotalPhysicalUsageBytes { get; set; }
        public long PhysicalCapacityBytes { get; set; }
    }

    public class ViewBoxStats
    {
        public long Id { get; set; }
        public UsagePerfStats UsagePerfStats { get; set; }
    }

    public class ViewBox
    {
        public long ClusterPartitionId { get; set; }
        public string RemovalState { get; set; }
        public string Name { get; set; }
        public ViewBoxStats Stats { get; set; }

    }
}
