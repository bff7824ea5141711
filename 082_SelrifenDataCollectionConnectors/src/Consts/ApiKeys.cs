/*
 * Metric key strings in dotted lowercase form, grouped into cluster file system byte counts,
 * cluster data-reduction figures, and per-node health, capacity, SSD capacity and CPU count.
 */
using RestSharp;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.Consts
{
    public static class ApiKeys
    {
        /// <summary>
        /// The member names IfsBytesAvail, IfsBytesFree and the four Cluster members reappear in
        /// StorageUnitAttributeConsts, where they hold label text instead of key text.
        /// </summary>
        public const string IfsBytesAvail = "ifs.bytes.avail";
        public const string IfsBytesFree = "ifs.bytes.free";
        public const string IfsBytesUsed = "ifs.bytes.used";
        public const string IfsBytesTotal = "ifs.bytes.total";


        public const string ClusterPhysicalUsage = "cluster.data.reduce.physical";
        public const string ClusterLogicalUsage = "cluster.data.reduce.logical";
        public const string ClusterStorageEfficiencyRatio = "cluster.data.reduce.ratio.efficiency";
        public const string ClusterEstimatedSpaceAvailable = "cluster.data.reduce.available";

        /// <summary>
        /// Every node key shares the "node." prefix, and the SSD trio mirrors the plain ifs byte
        /// trio.
        /// </summary>
        public const string NodeHealth = "node.health";
        public const string NodeIfsBytesTotal = "node.ifs.bytes.total";
        public const string NodeIfsBytesUsed = "node.ifs.bytes.used";
        public const string NodeIfsBytesFree = "node.ifs.bytes.free";
        public const string NodeIfsSSDBytesTotal = "node.ifs.ssd.bytes.total";
        public const string NodeIfsSSDBytesUsed = "node.ifs.ssd.bytes.used";
        public const string NodeIfsSSDBytesFree = "node.ifs.ssd.bytes.free";
        public const string NodeCPUCount = "node.cpu.count";
    }
}
