/*
 * Nested holders for disk pool data. The response lists pool definitions, each with attributes
 * that carry pool-wide byte counts and a list of volumes with their own raw and free sizes.
 */
using System.Collections.Generic;


namespace NetbackupREST
{
    public class NetbackupDiskPoolVolume
    {
        public string Name { get; set; }
        public string DiskMediaId { get; set; }
        public long RawSizeBytes { get; set; }
        public long FreeSizeBytes { get; set; }
    }
    public class NetbackupDiskPoolAttributes
    {
        public string Name { get; set; }
        public string SType { get; set; }
        public string StorageCategory { get; set; }
        public long UsableSizeBytes { get; set; }
        /// <summary>
        /// Only this property starts in lower case, so any name matching that is sensitive to case
        /// treats it differently from its siblings.
        /// </summary>
        public long availableSpaceBytes { get; set; }
        public long UsedCapacityBytes { get; set; }
        public List<NetbackupDiskPoolVolume> DiskVolumes { get; set; }
    }

    public class NetbackupDiskPoolDefinition
    {
        public string Type { get; set; }

        public string Id { get; set; }

        public NetbackupDiskPoolAttributes Attributes { get; set; }
    }

    public class GetNetbackupDiskPoolResponse
    {

        public List<NetbackupDiskPoolDefinition> Data { get; set; }
        public Meta Meta { get; set; }
    }
}
