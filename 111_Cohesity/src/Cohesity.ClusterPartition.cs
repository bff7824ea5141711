/*
 * Holds a cluster partition's id, name and removal state text.
 */
namespace Cohesity
{
    public class ClusterPartition
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string RemovalState { get; set; }
    }
}
