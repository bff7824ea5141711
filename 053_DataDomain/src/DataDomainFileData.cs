/*
 * Two plain property bags with no serialization attributes or logic: one holds a client's byte,
 * compression, metadata and file counts under an mtree name, the other a replication context with
 * its source and destination.
 */
namespace DataDomain
{
    class DataDomainFileData
    {
        public string ClientName { get; set; }
        public long Bytes { get; set; }
        public long g_comp { get; set; }
        public long l_comp { get; set; }
        public long meta_data { get; set; }
        public long FileCount { get; set; }
        public string MtreeName { get; set; }
    }
    class ReplicationConfigData
    {
        public string CTX { get; set; }
        public string Source { get; set; }
        public string Destination { get; set; }
    }
}
